/*
 * Checks GameHandler.SaveScoreFB on a handler built by hand after Engine.Reset, with no Host. A
 * level score is stored under "L" plus the level number only when it is better, and then
 * TotalScore and its text are the sum of the stored level scores.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in holds static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScoreTests
{
	[Fact]
	public void BetterLevelScoreIsStoredAndSummed()
	{
		Engine.Reset();
		GameHandler gh = new GameObject("GameHandler").AddComponent<GameHandler>();
		gh.LastHighScore = new GameObject("LastHighScore").AddComponent<Text>();
		PlayerPrefs.SetInt("L0", 3);
		PlayerPrefs.SetInt("L14", 4);
		GameHandler.CurrentLevel = 5;

		// Given L0 = 3 and L14 = 4, saving 4 for level 5 stores L5 = 4 and a total of 3 + 4 + 4 =
		// 11.
		gh.SaveScoreFB(4);
		Assert.Equal(4, PlayerPrefs.GetInt("L5"));
		Assert.Equal(11, PlayerPrefs.GetInt("TotalScore"));
		Assert.Equal("11", gh.LastHighScore.text);

		gh.LastHighScore.text = "";
		// A lower score of 3 changes nothing; the text was emptied first, so a rewrite would show.
		gh.SaveScoreFB(3);
		Assert.Equal(4, PlayerPrefs.GetInt("L5"));
		Assert.Equal(11, PlayerPrefs.GetInt("TotalScore"));
		Assert.Equal("", gh.LastHighScore.text);
	}
}
