/*
 * Drives a Host through scripted player commands ("click", "key", "tap", "drag", "send", "wait",
 * "level") and checks the outcome on scene objects looked up by name, on PlayerPrefs keys and on
 * GameHandler or LevelScreen state. Each test builds its own Host, either bare for the title
 * screen or through Run.Game, which loads a level and presses start first. Some steps show objects
 * directly with SetActive, so that a button on them can be tested without first reaching the state
 * that opens them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Run;

public class JobTests
{
	/// <summary>
	/// Counts the clips played so far on the AudioSource of "ADSExtra". Tests read it before and
	/// after clicks to find out which clicks added a sound.
	/// </summary>
	static int Taps()
	{
		return O("ADSExtra").GetComponent<AudioSource>().Played.Count;
	}

	[Fact]
	public void TitleJobs()
	{
		Host h = new Host();
		// The Settings button opens an object named "SettingScreen", while the Shop button opens
		// one named "Shop", hence the ternary; each pass checks that the panel opens and then
		// closes.
		foreach (string screen in new[] { "Settings", "Shop" })
		{
			h.Do("click Action_" + screen + "_Open");
			Assert.True(O(screen == "Shop" ? "Shop" : "SettingScreen").activeSelf);
			h.Do("click Action_" + screen + "_Close");
			Assert.False(O(screen == "Shop" ? "Shop" : "SettingScreen").activeSelf);
		}
		// One click on Sound stores 0 under "SoundStateBG", stops "BGMusic" and swaps the icon
		// sprite; Music works the same way with "SoundStateMusic".
		h.Do("click Action_Sound");
		Assert.Equal(0, PlayerPrefs.GetInt("SoundStateBG"));
		Assert.False(O("BGMusic").GetComponent<AudioSource>().isPlaying);
		Assert.Equal("SoundOff", O("Sound").GetComponent<Image>().sprite.name);
		// The count taken here tracks the music setting: once Music is off, neither that click nor
		// Exit_No adds a clip, and turning Music back on adds exactly one. For example, n clips
		// stay at n, then become n + 1.
		int taps = Taps();
		h.Do("click Action_Music");
		Assert.Equal(0, PlayerPrefs.GetInt("SoundStateMusic"));
		Assert.Equal("MusicOff", O("Music").GetComponent<Image>().sprite.name);
		h.Do("click Action_Exit_No");
		Assert.Equal(taps, Taps());
		h.Do("click Action_Music");
		Assert.Equal(taps + 1, Taps());

		// These buttons are checked through the text that Do returns, which has to contain an
		// OpenURL line; Rate also closes its popup.
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Example+Studio", h.Do("click Action_More"));
		O("RateUSPopup").SetActive(true);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.allavio.gostrike", h.Do("click Action_Rate"));
		Assert.False(O("RateUSPopup").activeSelf);
		O("RateUSPopup").SetActive(true);
		h.Do("click Action_Rate_Cancel");
		Assert.False(O("RateUSPopup").activeSelf);
		O("ExitScreen").SetActive(true);
		h.Do("click Action_Exit_No");
		Assert.False(O("ExitScreen").activeSelf);
		h.Do("click Action_Exit_Yes");
		Assert.True(Engine.Quitting);

		// lx is static, so it is set to -800 first; otherwise Play's reset to 0 could not be told
		// apart from an untouched value.
		LevelScreen.lx = -800;
		h.Do("click Action_Play");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0, LevelScreen.lx);
	}

	[Fact]
	public void PauseFreezesTheThrownStrikerAndContinueRestoresIt()
	{
		Host h = Game(8);
		h.Do("drag 300 300 600 500");
		Rigidbody2D body = O("Striker").GetComponent<Rigidbody2D>();
		// The Pause button and the Escape key are each tried. Both must make the thrown striker
		// kinematic with x velocity 0, and Continue must bring it back to 15.
		foreach (string pause in new[] { "click Action_Pause", "key Escape" })
		{
			h.Do(pause);
			Assert.True(O("PauseScreen").activeSelf);
			Assert.True(body.isKinematic);
			Assert.Equal(0, body.velocity.x);
			h.Do("click Action_Continue");
			Assert.False(O("PauseScreen").activeSelf);
			Assert.False(body.isKinematic);
			Assert.Equal(15, body.velocity.x);
		}
	}

	[Fact]
	public void GameScreenButtonsLoadTheirScenes()
	{
		Host h = Game(8);
		// Replay reloads scene 3 without restarting play. At level 8 the active items object is
		// "Level9Items", so item names run one above the level number.
		h.Do("click Action_Replay");
		Assert.Equal(3, Application.loadedLevel);
		Assert.False(GameHandler.Instance.ISGameStart);
		Assert.True(O("Level9Items").activeSelf);
		h.Do("click Action_Next");
		Assert.Equal(9, GameHandler.CurrentLevel);
		Assert.True(O("Level10Items").activeSelf);
		h.Do("click Action_Again");
		Assert.Equal(0, GameHandler.CurrentLevel);
		// The Level button goes to scene 1 with a scroll offset taken from the level: 5 gives 0, 6
		// gives -800 and 12 gives -1600, which fits one -800 step per six levels.
		foreach (var (level, lx) in new[] { (12, -1600f), (6, -800f), (5, 0f) })
		{
			h.Do("level " + level);
			h.Do("click Action_Level");
			Assert.Equal(1, Application.loadedLevel);
			Assert.Equal(lx, LevelScreen.lx);
		}
		h.Do("level 0");
		h.Do("click Action_Music");
		Assert.Equal("MusicOff", O("Music").GetComponent<Image>().sprite.name);
		h.Do("click Action_Sound");
		Assert.Equal("SoundOff", O("Sound").GetComponent<Image>().sprite.name);
		h.Do("click Action_Home");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void PowerUpsAreCountedAndLastOneStriker()
	{
		// Each level shows a different magnet object, so the level is paired with the object its
		// magnet power must show and then hide.
		foreach (var (level, magnet) in new[] { (3, "MagnetObject0"), (6, "MagnetObjectFor70"), (14, "MagnetObjectForAir0") })
		{
			Host h = Game(level);
			// One use drops the stored count "P0" to 4 and the on-screen counter follows it. The
			// use also opens the info screen and disables every power-up button.
			h.Do("click Action_MagnetPower");
			Assert.Equal(4, PlayerPrefs.GetInt("P0"));
			Assert.Equal("4", O("PowerUpCounters0").GetComponent<Text>().text);
			Assert.True(O("PowerInfoScreen").activeSelf);
			Assert.True(O(magnet).activeSelf);
			Assert.All(GameHandler.Instance.PowerUpButtons, b => Assert.False(b.interactable));
			// While the magnet is active, a second power click is ignored and ActivePowerUp stays
			// 0.
			h.Do("click Action_StickPower");
			Assert.Equal(0, GameHandler.Instance.ActivePowerUp);
			h.Do("click HintInfoClose");
			Assert.False(O("PowerInfoScreen").activeSelf);
			// The end of the throw ends the power: its object hides, ActivePowerUp returns to -1
			// and the buttons are enabled again.
			Throw(h, true);
			Assert.False(O(magnet).activeSelf);
			Assert.Equal(-1, GameHandler.Instance.ActivePowerUp);
			Assert.All(GameHandler.Instance.PowerUpButtons, b => Assert.True(b.interactable));
		}

		Host game = Game(3);
		// Super power turns off this level collider until the throw has ended.
		game.Do("click Action_SuperPower");
		Assert.False(O("levelcolliders3.cols0").GetComponent<Collider2D>().enabled);
		game.Do("click HintInfoClose");
		Throw(game, true);
		Assert.True(O("levelcolliders3.cols0").GetComponent<Collider2D>().enabled);

		// With the dropper, a drag sends the striker straight down at (0, -5) from the bucket's x.
		// After a border hit and 2 seconds, the power is off.
		game.Do("click Action_DroperPower");
		game.Do("click HintInfoClose");
		game.Do("drag 300 300 600 500");
		Assert.Equal("(0.0, -5.0)", O("Striker").GetComponent<Rigidbody2D>().velocity.ToString());
		Assert.Equal(O("Bukets0").transform.position.x, O("Striker").transform.position.x);
		game.Do("send Striker OnCollisionEnter2D Border");
		game.Do("wait 2");
		Assert.False(GameHandler.Instance.ISDRoperPower);

		// With the stick count "P2" at 0, the click does nothing.
		PlayerPrefs.SetInt("P2", 0);
		game.Do("click Action_StickPower");
		Assert.False(GameHandler.Instance.IsStickPower);
		Assert.Equal(-1, GameHandler.Instance.ActivePowerUp);
	}

	[Fact]
	public void NoticesShopAndHandAnimation()
	{
		Host h = Game(0);
		// The hand hint shows at the start of level 0, and a tap on the background hides it.
		Assert.True(O("HandAnimationParent").activeSelf);
		h.Do("tap Bg");
		Assert.False(O("HandAnimationParent").activeSelf);

		// With "P1" at 3, the throw that ends a super power opens the out-of-power notice and
		// clears IsReady until the notice is closed. The next throw does not open it again.
		PlayerPrefs.SetInt("P1", 3);
		h.Do("click Action_SuperPower");
		h.Do("click HintInfoClose");
		Throw(h, true);
		Assert.True(O("OutOfPopwerUpNotice").activeSelf);
		Assert.False(GameHandler.Instance.IsReady);
		h.Do("click CloseOutPowerUp");
		Assert.False(O("OutOfPopwerUpNotice").activeSelf);
		Assert.True(GameHandler.Instance.IsReady);
		Throw(h, true);
		Assert.False(O("OutOfPopwerUpNotice").activeSelf);

		O("OutOfPopwerUpNotice").SetActive(true);
		h.Do("click OpenShopInPlay");
		Assert.True(O("Shop").activeSelf);
		Assert.False(O("OutOfPopwerUpNotice").activeSelf);
		h.Do("click Close_Shop");
		h.Do("click Action_ShopOpen");
		Assert.True(O("Shop").activeSelf);
	}

	[Fact]
	public void LevelObjects()
	{
		Host h = new Host();
		h.Do("level 7");
		Transform door = O("BucketDoor0").transform;
		// Tapping the door moves it to 1.5 only once play has started; a tap while paused leaves
		// it there, and a tap after Continue moves it back to 0.
		foreach (var (step, x) in new[] { ("", 0f), ("click Action_GameStart", 1.5f), ("click Action_Pause", 1.5f), ("click Action_Continue", 0f) })
		{
			h.Do(step == "" ? "wait 0" : step);
			h.Do("tap BucketDoor0");
			h.Do("wait 1");
			Assert.Equal(x, door.localPosition.x);
		}
		// The aim line at StartPos has 20 points and ends lower than it starts.
		Vector3[] line = O("StartPos").GetComponent<LineRenderer>().Positions;
		Assert.Equal(20, line.Length);
		Assert.True(line[19].y < line[0].y, "the trajectory falls");

		h.Do("level 4");
		// On level 4 the tongue is out at 0.3 s with FrogSound and back by 1.3 s, with the frog
		// moved. After ForceToCompleteLevel and 7 s the frog no longer moves.
		Transform frog = O("Frog").transform, tongue = O("Toungh").transform;
		h.Do("wait 0.3");
		Assert.Equal(1, tongue.localScale.y);
		Assert.Equal("FrogSound", O("Aus").GetComponent<AudioSource>().Played.Last().name);
		h.Do("wait 1");
		Assert.Equal(0, tongue.localScale.y);
		Assert.NotEqual(0, frog.position.x);
		h.Do("click ForceToCompleteLevel");
		h.Do("wait 7");
		string still = frog.position.ToString();
		h.Do("wait 5");
		Assert.Equal(still, frog.position.ToString());

		h.Do("level 5");
		// Two stays in PointArea count only one point. After a border hit, Drop is still shown at
		// 1.9 s and hidden by 2.1 s.
		h.Do("send Drop OnTriggerStay2D PointArea");
		h.Do("send Drop OnTriggerStay2D PointArea");
		Assert.Equal(1, GameHandler.Instance.PointCounter);
		h.Do("send Drop OnCollisionEnter2D Border");
		h.Do("wait 1.9");
		Assert.True(O("Drop").activeSelf);
		h.Do("wait 0.2");
		Assert.False(O("Drop").activeSelf);

		h = Game(10);
		// The level 10 fire plays at first and is paused and cleared after 3 s.
		ParticleSystem fire = O("Ps").GetComponent<ParticleSystem>();
		Assert.Equal("Play", fire.State);
		h.Do("wait 3");
		Assert.Equal("Pause, cleared", fire.State);
	}
}
