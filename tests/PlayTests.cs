/*
 * Checks the rules of a level: how points and throws decide the end screen, when a drag counts as
 * a throw, and how powers, hazards and level-specific objects act on the striker.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Run;

public class PlayTests
{
	[Fact]
	public void FourPointsInSixThrowsCompleteTheLevel()
	{
		Host h = Game(3);
		// Four scoring throws out of six, then 3 s, finish the level. The run also stores 4 under
		// "LNO" and 4 points under "L3".
		for (int i = 0; i < 6; i++)
			Throw(h, i < 4);
		h.Do("wait 3");
		Assert.True(O("LevelCompleteScreen").activeSelf);
		Assert.False(O("GameOverScreen").activeSelf);
		Assert.Equal(4, PlayerPrefs.GetInt("LNO"));
		Assert.Equal(4, PlayerPrefs.GetInt("L3"));
	}

	[Fact]
	public void ThreePointsEndInGameOver()
	{
		Host h = Game(3);
		// With three points, the second miss (i == 4) opens the power-up notice. It is closed so
		// that the sixth throw counts, and the level ends in game over with nothing stored under
		// "L3".
		for (int i = 0; i < 6; i++)
		{
			Throw(h, i < 3);
			if (i == 4)
				h.Do("click ClosePowerUpNotice");
		}
		h.Do("wait 3");
		Assert.True(O("GameOverScreen").activeSelf);
		Assert.False(O("LevelCompleteScreen").activeSelf);
		Assert.Equal("3", O("PointCountertxt2").GetComponent<Text>().text);
		Assert.Equal(0, PlayerPrefs.GetInt("L3"));
	}

	[Fact]
	public void ThrowNeedsThePressInsideTheAreaAndNoNotice()
	{
		Host h = Game(3);
		// A press at (10, 10) lies outside the throw area and throws nothing. Two misses open the
		// notice, and while it is up a drag uses no throw: the count stays at 4 and drops to 3
		// only once the notice is closed.
		h.Do("drag 10 10 600 500");
		Assert.False(O("Striker").activeSelf);
		Throw(h, false);
		Throw(h, false);
		Assert.True(O("PowerUpNotice").activeSelf);
		h.Do("drag 300 300 600 500");
		Assert.Equal(4, GameHandler.Instance.ThrowCounter);
		h.Do("click ClosePowerUpNotice");
		h.Do("drag 300 300 600 500");
		Assert.Equal(3, GameHandler.Instance.ThrowCounter);
		Assert.True(O("Striker").activeSelf);
	}

	[Fact]
	public void StickPowerStopsTheStrikerWhereItHits()
	{
		Host h = Game(3);
		// With stick power, a hit on PointArea makes the striker kinematic and stops it.
		h.Do("click Action_StickPower");
		h.Do("click HintInfoClose");
		h.Do("drag 300 300 600 500");
		Rigidbody2D body = O("Striker").GetComponent<Rigidbody2D>();
		Assert.NotEqual(0, body.velocity.x);
		h.Do("send Striker OnCollisionEnter2D PointArea");
		Assert.True(body.isKinematic);
		Assert.Equal(0, body.velocity.x);
	}

	[Fact]
	public void DragonFireFailsTheThrowUnlessSuperPower()
	{
		Host h = Game(10);
		// A dragon fire hit removes the striker, shows StartPos again and counts one fail. Under
		// super power the same hit is ignored.
		h.Do("drag 300 300 600 500");
		h.Do("send Dragon OnParticleCollision Striker");
		Assert.False(O("Striker").activeSelf);
		Assert.True(O("StartPos").activeSelf);
		Assert.Equal(1, GameHandler.Instance.FailCounter);

		h.Do("click Action_SuperPower");
		h.Do("click HintInfoClose");
		h.Do("drag 300 300 600 500");
		h.Do("send Dragon OnParticleCollision Striker");
		Assert.True(O("Striker").activeSelf);
		Assert.Equal(1, GameHandler.Instance.FailCounter);
	}

	[Fact]
	public void LevelSevenCountsItsSixThrowsFromTheThrower()
	{
		// At level 6 the striker starts shown with StartPos hidden, and the count falls from 5 to
		// 0 across the six throws.
		Host h = Game(6);
		Assert.True(O("Striker").activeSelf);
		Assert.False(O("StartPos").activeSelf);
		for (int i = 0; i < 6; i++)
		{
			Throw(h, i < 4);
			Assert.Equal(5 - i, GameHandler.Instance.ThrowCounter);
		}
		h.Do("wait 3");
		Assert.True(O("LevelCompleteScreen").activeSelf);
	}

	[Fact]
	public void LevelTwoBucketMovesAtTheSliderSpeed()
	{
		Host h = new Host();
		// The bucket stays still before start. At slider speed 3 it moves 3 × 0.2 = 0.6 units in
		// 0.2 s, checked to 3 decimal places; the fill turns green at 2 and red at 3.
		h.Do("level 1");
		Transform bucket = O("Bukets0").transform;
		float x = bucket.position.x;
		h.Do("wait 0.2");
		Assert.Equal(x, bucket.position.x);
		h.Do("click Action_GameStart");
		h.Do("click OnSpeedMoveChaneg 2");
		Assert.Equal(Color.green, O("FillArea").GetComponent<Image>().color);
		h.Do("click OnSpeedMoveChaneg 3");
		Assert.Equal(3, GameHandler.Instance.MoveSpeed);
		Assert.Equal(Color.red, O("FillArea").GetComponent<Image>().color);
		x = bucket.position.x;
		h.Do("wait 0.2");
		Assert.Equal(x + 0.6f, bucket.position.x, 3);
	}

	[Fact]
	public void LevelFourteenGunFiresAtTheThrowAndResetsForTheNext()
	{
		Host h = Game(13);
		// At level 13 a throw fires the bullet. After the throw ends, the bullet is hidden,
		// stopped and back at the gun's position.
		h.Do("drag 300 300 600 500");
		GameObject bullet = O("Bullet");
		Assert.True(bullet.activeSelf);
		Assert.NotEqual(0, bullet.GetComponent<Rigidbody2D>().velocity.x);
		h.Do("send Striker OnCollisionEnter2D Border");
		h.Do("wait 2");
		Assert.False(bullet.activeSelf);
		Assert.Equal(0, bullet.GetComponent<Rigidbody2D>().velocity.x);
		Assert.Equal(O("Gun").transform.position.ToString(), bullet.transform.position.ToString());
	}
}
