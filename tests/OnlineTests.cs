/*
 * Checks the online features through the Host: login and the leaderboard it fills, the Google Play
 * button, the share text and the banner shown while paused.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Run;

public class OnlineTests
{
	[Fact]
	public void LoginFillsTheNameAndGivesTheLeaderboardButton()
	{
		Host h = new Host();
		// Before login there is no name. Login sets it to the account name of the machine running
		// the tests and switches the button sprite.
		Assert.Null(FaceBookManager.Instance.UserName);
		h.Do("click FBLogin");
		Assert.Equal(Environment.UserName, FaceBookManager.Instance.UserName);
		Assert.Equal("LeaderBoardImage", O("LbButton").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void LevelClearedWhileLoggedInPostsTheTotalToTheLeaderboard()
	{
		Host h = new Host();
		h.Do("click FBLogin");
		// With 4 stored for level 0, clearing level 2 with 5 points in 6 throws posts a total of 4
		// + 5 = 9, shown in the first row with every other row hidden.
		PlayerPrefs.SetInt("L0", 4);
		h.Do("level 2");
		h.Do("click Action_GameStart");
		for (int i = 0; i < 6; i++)
			Throw(h, i < 5);
		h.Do("wait 3");
		h.Do("click Action_Home");
		h.Do("click ShowLeaderBoard");
		ScoreElement first = FaceBookManager.Instance.ScoreElements[0];
		Assert.Equal(Environment.UserName, first.UserName.text);
		Assert.Equal("9", first.UserScore.text);
		Assert.True(O("ScorllViewMain").activeSelf);
		Assert.All(FaceBookManager.Instance.ScoreElements.Skip(1), row => Assert.False(row.gameObject.activeSelf));
	}

	[Fact]
	public void GooglePlayButtonConnectsFirstThenShowsTheBoard()
	{
		Host h = new Host();
		// The first click only connects; the second click opens the board.
		Assert.Contains("Google Play: connected", h.Do("click ActionShowPlayLB"));
		Assert.Contains("Google Play board YOUR_LEADERBOARD_ID", h.Do("click ActionShowPlayLB"));
	}

	[Fact]
	public void ShareTextCarriesTheTotalScoreAndTheAppUrl()
	{
		Host h = new Host();
		PlayerPrefs.SetInt("TotalScore", 37);
		// The shared text quotes TotalScore, 37 here, and contains the store link.
		string shown = h.Do("click Action_Share");
		Assert.Contains("My score is \"37\"", shown);
		Assert.Contains("https://play.google.com/store/apps/details?id=com.allavio.gostrike", shown);
	}

	[Fact]
	public void BannerShownOnPauseIsHiddenByContinue()
	{
		// Pausing shows the banner and Continue hides it.
		Host h = Game(3);
		h.Do("click Action_Pause");
		Assert.True(VMAXAll.Instance.BannerShown);
		h.Do("click Action_Continue");
		Assert.False(VMAXAll.Instance.BannerShown);
	}
}
