/*
 * Runs the title screen. Start initialises the ad and social singletons, shows a banner, sets the
 * sound and music button sprites from SoundManager's stored flags, and counts visits in
 * PlayerPrefs to decide when to show the rate popup. The button handlers play a tap sound, then
 * open or close panels, load the next scene, switch audio, share a screenshot or open links.
 * Pressing Escape closes one open panel, checked in a fixed order, or opens the exit prompt when
 * no panel is open.
 */
using System;
using System.Collections;
using SA.Common.Data;
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class TitleManager : MonoBehaviour
{
	public GameObject ShopScreen;

	public GameObject SettingScreen;

	public GameObject ExitScreen;

	public GameObject LeaderBoard;

	public Button Music;

	public Button Sound;

	public Sprite SoundOn;

	public Sprite SoundOff;

	public Sprite MusicOn;

	public Sprite MusicOff;

	public string SHARETEXT = "Go Strike!";

	public string APPURL = "https://play.google.com/store/apps/details?id=com.allavio.gostrike";

	public string MORELINK = "https://play.google.com/store/apps/developer?id=Example+Studio";

	public GameObject RateUSPopup;

	/// <summary>
	/// Runs before Start and forces landscape-left orientation as soon as the scene loads.
	/// </summary>
	private void Awake()
	{
		Screen.autorotateToLandscapeLeft = true;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}

	/// <summary>
	/// Start runs as a coroutine. The button sprites are set right away, and the rate check waits
	/// 0.8 seconds.
	/// </summary>
	private IEnumerator Start()
	{
		SHARETEXT = "Go Strike !";
		APPURL = "https://play.google.com/store/apps/details?id=com.allavio.gostrike";
		VMAXAll.Instance.Init();
		FaceBookManager.Instance.Init();
		VMAXAll.Instance.ShowBanner();
		if (SoundManager.SoundStateBG)
		{
			Sound.image.sprite = SoundOn;
		}
		else
		{
			Sound.image.sprite = SoundOff;
		}
		if (SoundManager.SoundStateMusic)
		{
			Music.image.sprite = MusicOn;
		}
		else
		{
			Music.image.sprite = MusicOff;
		}
		yield return new WaitForSeconds(0.8f);
		// The counter cycles 0, 1, 2. With a fresh install the first visit stores 1, the second
		// stores 2, and the third shows the popup and resets to 0, so the popup appears on every
		// third start of this scene.
		if (PlayerPrefs.GetInt("RateCount", 0) == 2)
		{
			RateUSPopup.gameObject.SetActive(true);
			PlayerPrefs.SetInt("RateCount", 0);
			PlayerPrefs.Save();
		}
		else
		{
			int value = PlayerPrefs.GetInt("RateCount", 0);
			value++;
			PlayerPrefs.SetInt("RateCount", value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Only one branch runs per Escape press, so the shop closes before settings, then exit,
	/// leaderboard and rate popup. Further presses close the remaining panels one at a time.
	/// </summary>
	private void Update()
	{
		if (!Input.GetKeyDown(KeyCode.Escape))
		{
			return;
		}
		if (ShopManager.Instance.Shop.activeSelf)
		{
			Action_Shop_Close();
		}
		else if (SettingScreen.activeSelf)
		{
			Action_Settings_Close();
		}
		else if (ExitScreen.activeSelf)
		{
			ExitScreen.SetActive(false);
			SoundManager.Instance.PlayTapSound();
		}
		else if (LeaderBoard.activeSelf)
		{
			LeaderBoard.SetActive(false);
			SoundManager.Instance.PlayTapSound();
		}
		else if (RateUSPopup.activeSelf)
		{
			RateUSPopup.gameObject.SetActive(false);
			SoundManager.Instance.PlayTapSound();
		}
		else
		{
			ExitScreen.SetActive(true);
			SoundManager.Instance.PlayTapSound();
		}
	}

	public void Action_LeaderBoard()
	{
		SoundManager.Instance.PlayTapSound();
	}

	public void Action_Play()
	{
		SoundManager.Instance.PlayTapSound();
		LevelScreen.lx = 0f;
		// Loads the scene whose build index follows this one, so the build order decides what Play
		// opens.
		Application.LoadLevel(Application.loadedLevel + 1);
	}

	public void ActionShowPlayLB()
	{
		SoundManager.Instance.PlayTapSound();
		// When not signed in, this tap only starts a connection, and a later tap is needed to show
		// the leaderboard.
		if (Singleton<GooglePlayConnection>.Instance.IsConnected)
		{
			Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById("YOUR_LEADERBOARD_ID");
		}
		else
		{
			Singleton<GooglePlayConnection>.Instance.Connect();
		}
	}

	public void Action_Share()
	{
		SoundManager.Instance.PlayTapSound();
		StartCoroutine(PostScreenshot());
	}

	public void Action_Settings_Open()
	{
		SoundManager.Instance.PlayTapSound();
		SettingScreen.SetActive(true);
	}

	public void Action_Settings_Close()
	{
		SoundManager.Instance.PlayTapSound();
		SettingScreen.SetActive(false);
	}

	public void Action_Sound()
	{
		// Flips the background-sound flag through SoundManager and mirrors it in the button
		// sprite. The tap sound plays after the change.
		if (SoundManager.SoundStateBG)
		{
			SoundManager.SetSoundStateBG(false);
			Sound.image.sprite = SoundOff;
		}
		else
		{
			SoundManager.SetSoundStateBG(true);
			Sound.image.sprite = SoundOn;
		}
		SoundManager.Instance.PlayTapSound();
	}

	/// <summary>
	/// Works the same way for the music flag and the music button sprite.
	/// </summary>
	public void Action_Music()
	{
		if (SoundManager.SoundStateMusic)
		{
			SoundManager.SetSoundStateMusic(false);
			Music.image.sprite = MusicOff;
		}
		else
		{
			SoundManager.SetSoundStateMusic(true);
			Music.image.sprite = MusicOn;
		}
		SoundManager.Instance.PlayTapSound();
	}

	public void Action_Shop_Open()
	{
		SoundManager.Instance.PlayTapSound();
		ShopManager.Instance.Active_Shop();
	}

	public void Action_Shop_Close()
	{
		SoundManager.Instance.PlayTapSound();
		ShopManager.Instance.Close_Shop();
	}

	public void Action_Exit_Yes()
	{
		SoundManager.Instance.PlayTapSound();
		Application.Quit();
	}

	public void Action_Exit_No()
	{
		SoundManager.Instance.PlayTapSound();
		ExitScreen.SetActive(false);
	}

	public void Action_More()
	{
		SoundManager.Instance.PlayTapSound();
		Application.OpenURL(MORELINK);
	}

	/// <summary>
	/// Waiting for the end of the frame lets ReadPixels copy the fully rendered screen into an
	/// RGB24 texture. Apply uploads it before the texture is handed to the share call, and the
	/// texture is destroyed once that call returns.
	/// </summary>
	private IEnumerator PostScreenshot()
	{
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		Texture2D texture2D = new Texture2D(width, height, TextureFormat.RGB24, false);
		texture2D.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
		texture2D.Apply();
		// The score is read from PlayerPrefs "TotalScore" and defaults to 0 when the key is unset.
		string message = "WOW! My score is \"" + PlayerPrefs.GetInt("TotalScore", 0).ToString() + "\" in #GoStrike!\nCheck it out on Google Play Games. See if you can beat my score! ";
		UM_ShareUtility.ShareMedia(SHARETEXT, message + "\n" + APPURL, texture2D);
		Destroy(texture2D);
	}

	public void Action_Rate()
	{
		SoundManager.Instance.PlayTapSound();
		Application.OpenURL(APPURL);
		RateUSPopup.gameObject.SetActive(false);
	}

	public void Action_Rate_Cancel()
	{
		SoundManager.Instance.PlayTapSound();
		RateUSPopup.gameObject.SetActive(false);
	}

	/// <summary>
	/// Encodes the texture as PNG and saves it under persistentDataPath, named by local time to the
	/// second, so two shares within the same second write the same file. On device it builds an
	/// Android ACTION_SEND intent with the file URI, score text, subject and image/png type, and
	/// starts it from Unity's current activity.
	/// </summary>
	private void MyShare(Texture2D screenTexture)
	{
		byte[] bytes = screenTexture.EncodeToPNG();
		string destination = System.IO.Path.Combine(Application.persistentDataPath, DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
		System.IO.File.WriteAllBytes(destination, bytes);
		// In the editor only the PNG file is written.
		if (!Application.isEditor)
		{
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "WOW! My score is \"" + PlayerPrefs.GetInt("TotalScore", 0).ToString() + "\" in #GoStrike!\nCheck it out on Google Play Games. See if you can beat my score! " + APPURL);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "#" + SHARETEXT);
			intentObject.Call<AndroidJavaObject>("setType", "image/png");
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity", intentObject);
		}
	}
}
