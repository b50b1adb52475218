/*
 * Tests drive the game through a fresh Host using text commands such as clicks, Escape presses,
 * waits and level loads. They then check scene objects, stored PlayerPrefs and GameHandler flags.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Run;

public class StartTests
{
	[Fact]
	public void TitleShowsStoredSoundStateAndRatePopupEveryThirdStart()
	{
		Host h = new Host();
		Assert.Equal("SoundOn", O("Sound").GetComponent<Image>().sprite.name);
		h.Do("click Action_Sound");
		h.Do("wait 1");
		Assert.False(O("RateUSPopup").activeSelf);
		// Starts 2 and 3 go home from level 0, so the popup should appear only on the third start,
		// with the first Host start counting as one.
		for (int start = 2; start <= 3; start++)
		{
			h.Do("level 0");
			h.Do("click Action_Home");
			h.Do("wait 1");
			Assert.Equal(start == 3, O("RateUSPopup").activeSelf);
		}
		Assert.Equal("SoundOff", O("Sound").GetComponent<Image>().sprite.name);
		Assert.Equal("MusicOn", O("Music").GetComponent<Image>().sprite.name);
		Assert.Equal(0, PlayerPrefs.GetInt("RateCount"));
	}

	[Fact]
	public void BackKeyClosesTitlePanelsInOrderThenOpensExitPrompt()
	{
		string[] panels = { "Shop", "SettingScreen", "ExitScreen", "LeaderBoard", "RateUSPopup" };
		Host h = new Host();
		foreach (string panel in panels)
			O(panel).SetActive(true);
		for (int i = 0; i < panels.Length; i++)
		{
			h.Do("key Escape");
			// After the i-th Escape, panels close in array order; after the first press, only
			// SettingScreen through RateUSPopup remain active.
			Assert.Equal(panels.Skip(i + 1), panels.Where(p => O(p).activeSelf));
		}
		// With every panel closed, one more Escape should open ExitScreen.
		h.Do("key Escape");
		Assert.True(O("ExitScreen").activeSelf);
	}

	[Fact]
	public void GameStartsAtTheLevelPicked()
	{
		Host h = new Host();
		// The expectations below for level 3 depend on these stored values.
		PlayerPrefs.SetInt("L0", 4);
		PlayerPrefs.SetInt("L9", 5);
		string shown = h.Do("level 3");
		Assert.Contains("Level4Items: on", shown);
		Assert.Contains("Table2: on", shown);
		Assert.DoesNotContain("Table1", shown);
		Assert.Contains("HintText text: \"HintQuates3 Go Strike!\"", shown);
		Assert.Contains("HighScoretext text: \"9\"", shown);
		Assert.Contains("InstructionScreen: on", shown);
		Assert.Contains("PowerUpCounters3 text: \"5\"", shown);
		Assert.True(GameHandler.Instance.PowerUpButtons[3].interactable);
		// Level load leaves the game not ready until GameStart hides the instruction screen.
		Assert.False(GameHandler.Instance.IsReady);

		shown = h.Do("click Action_GameStart");
		Assert.Contains("InstructionScreen: off", shown);
		Assert.Contains("StartPos: on", shown);
		Assert.True(GameHandler.Instance.IsReady && GameHandler.Instance.ISGameStart);
	}
}
