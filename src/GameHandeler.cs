/*
 * Runs one round of a throwing game scene. Start lays out the level picked by the static
 * CurrentLevel and the stored container choice. It also restores the sound icons, the power-up
 * counts and the summed per-level best scores, then shows an instruction screen until
 * Action_GameStart allows throwing. Each throw lowers ThrowCounter. CreateStriker2 then either
 * prepares the next throw or, at zero throws, starts LevelCompeleteAnimation, which compares
 * PointCounter with 4 to show a win or game-over screen and saves progress. Power-ups run one at a
 * time through ActivePowerUp, and DeactivePowerUp undoes each one before the next throw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.IO;
using OBTATIA;
using DG.Tweening;
using Destructible2D;

public class GameHandler : MonoBehaviour
{
    /// <summary>
    /// Set in OnEnable and cleared in OnDisable, so it is null while no handler is enabled.
    /// </summary>
    public static GameHandler Instance;
    
    /// <summary>
    /// Pool of strikers that CreateStriker switches on from the end backward, at index ThrowCounter
    /// after the decrement.
    /// </summary>
    public List<StrikerThrow> Strikers;
    public Text PointCountertxt,PointCountertxt2;
    /// <summary>
    /// Points this round; LevelCompeleteAnimation counts 4 or more as a win.
    /// </summary>
    public int PointCounter;

    public Text ThrowCountertxt;
    /// <summary>
    /// Throws left. Start sets it to 6, and it is also used as an index into TurnImages, so that
    /// list needs at least 6 entries.
    /// </summary>
    public int ThrowCounter;
    public Transform ThrowRectObj;
    public Rect ThrowRect;
    /// <summary>
    /// Static, so it survives scene reloads: Action_Next raises it and reloads, and Action_Again
    /// resets it to 0. Start handles 0 through 14 only; any other value activates no table or
    /// bucket.
    /// </summary>
    public static int CurrentLevel= 0;
    public GameObject PauseScreen, GameOverScreen, LevelCompleteScreen;
    /// <summary>
    /// Object whose Rigidbody2D is frozen on pause and restored on continue; CreateStriker sets it
    /// to the newly activated striker.
    /// </summary>
    public GameObject PauseObj;
    public Slider MoveSpeedSlider;
    public Image FillArea;
    public float MoveSpeed;

    public bool IsGameComplete = false,ISGamePaused=false;
    public List<Image> TurnImages;
    public AudioClip GameOverSound, GameCompleteSound;
    /// <summary>
    /// Bukets serves most levels, Bukets2 only level 6 and Bukets3 only level 14. Each is indexed
    /// by ContainSelection.ContainerNo, so each needs an entry for every container choice.
    /// </summary>
    public List<GameObject> Bukets;
    public List<GameObject> Bukets2;
    public List<GameObject> Bukets3;
    
    public GameObject HandAnimationParent;
    public Transform HandAnimation;
    public Transform HandStartPosition,HandEndPosition;
    public GameObject StartPos;
    public GameObject Level3Items,Level4Items, Level5Items, Level6Items, Level9Items, Level11Items;
    public GameObject Level10Items;
	public GameObject Level12Items;
	public GameObject Level13Items;
	public GameObject Level14Items;
	public GameObject PauseButton;

    public Image ScoreBuket;
    public List<Sprite> ScoreBuketsImage;
    public GameObject Bg;
    public Texture2D BgMain, ExtraBgLevel4,ExtraBgLevel10,ExtraBgLevel12,ExtraBgLevel14,ExtraBgLevel15;
    public GameObject Table1,Table2,Table3,Table4;

    /// <summary>
    /// Used only on level 7, indexed by ContainSelection.ContainerNo.
    /// </summary>
    public List<GameObject> BucketDoor;
    public GameObject FullNet, BrokenNet;

	public bool ISGameStart=false;
	public bool IsPlayingDemo=false;
	public Text HighScoretext;
	public GameObject AllLevelClearScreen;
	public Text LastHighScore;
    /// <summary>
    /// When it equals 2 and throws remain, CreateStriker2 opens the power-up notice instead of
    /// letting the player throw.
    /// </summary>
    public int FailCounter=0;

    /// <summary>
    /// True while the player may throw. It is cleared after each throw in Thrown2 and while any
    /// notice or info screen is open, and set again when those close.
    /// </summary>
    public bool IsReady=false;
    /// <summary>
    /// Keeps the out-of-power-up notice from opening more than once per scene load.
    /// </summary>
    public bool IsBuyOpenOnetime = false;
    public int NetTouchCount = 0;
    /// <summary>
    /// Velocity saved by Action_Pause and given back by Action_Continue.
    /// </summary>
    public Vector2 TempVelo;

    public string SHARETEXT = "Go Strike!";
    public string APPURL = "https://play.google.com/store/apps/details?id=com.example.gostrike";

    #region ---------------------------- Sound Settings--------------------
    [Header("------------Sound Settings---------")]
    public Button Music;
    public Button Sound;
    public Sprite SoundOn, SoundOff;

    public Sprite MusicOn, MusicOff;
    #endregion

    #region ---------------------------- Powerups----------------
    [Header("------------Powerups----------")]
    public GameObject PowerPanel;

    public List<Button> PowerUpButtons;
    public List<Text> PowerUpCounters;
    public List<Button> PowerUpButtons2;
    public List<Text> PowerUpCounters2;
    public GameObject PowerInfoScreen;
    public Image PowerUpInfoIamge;
    public Sprite[] PowerInfoSprite;
    /// <summary>
    /// -1 means none; 0 is magnet, 1 is super (level colliders off), 2 is stick and 3 is dropper.
    /// Every Action_*Power returns early unless it is -1, so only one power-up is active at a time.
    /// </summary>
    public int ActivePowerUp = -1;
    #endregion

    #region -------------------------Magnet Power----------------------
    [Header("------------Magnet Power----------")]
    public List<GameObject> MagnetObject;
    public List<GameObject> MagnetObjectForAir;
    public List<GameObject> MagnetObjectFor7;
    #endregion

    #region ------------------------------SuperPower-----------------------
    [Header("----------SuperPower----------")]
    public List<LevelColliders> levelcolliders;
    
    #endregion

    #region --------------------------Stick Power----------------------
    public bool IsStickPower=false;
    #endregion

    #region --------------------------------Chute Power-------------------
    public bool ISDRoperPower = false;
    #endregion

    #region ------------------------------Title Text----------------------
    [Header("Title Text")]
    public Text HintText;
    public List<string> HintQuates;
    public char[] quatesarray;
    public AudioSource AsKey;
    public AudioClip KeyClip;
    public GameObject InstructionScreen;

    #endregion

    public GameObject PowerUpNotice, OutOfPopwerUpNotice;

    /// <summary>
    /// Slider fill colours: MinColor for values 0 to 2, MaxColor for anything else.
    /// </summary>
    public Color MinColor=Color.green,MaxColor=Color.red;

	void OnEnable()
	{
		Instance=this;
	}
	void OnDisable()
	{
		Instance=null;
		// Frees assets that nothing references once this scene's handler goes away.
		Resources.UnloadUnusedAssets ();
	}

    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine, so the setup below finishes in the first
    /// frame and only the last assignment waits 0.1 s.
    /// </summary>
    IEnumerator Start()
    {
        ThrowCounter = 6;
        ThrowRect = ThrowRectObj.FindRectFromQuad(Camera.main);

        MoveSpeedSlider.value = MoveSpeed;

        // Score bucket icon matches the selected container, so ScoreBuketsImage needs an entry for
        // each ContainerNo.
        ScoreBuket.sprite=ScoreBuketsImage [ContainSelection.ContainerNo];

        // Started by name because Update stops it with StopCoroutine("DoHandAniamtion"), and a
        // string stop only finds coroutines started by string.
        StartCoroutine("DoHandAniamtion");

        // Each level turns on one bucket from one of the three lists, a table and, for most
        // levels, that level's extra items. Levels 3, 9, 11, 13 and 14 also swap the background
        // texture.
        if (CurrentLevel == 0)
        {
            Table1.SetActive(true);
            Bukets[ContainSelection.ContainerNo].SetActive(true);
        }
        else if (CurrentLevel == 1)
        {
            Bukets[ContainSelection.ContainerNo].SetActive(true);
            // Only level 1 moves the bucket and shows the speed slider.
            Bukets[ContainSelection.ContainerNo].GetComponent<MoveBucket>().enabled = true;

            MoveSpeedSlider.gameObject.SetActive(true);
            Table1.SetActive(true);
        }
        else if (CurrentLevel == 2)
        {
            Bukets[ContainSelection.ContainerNo].SetActive(true);
            Level3Items.SetActive(true);
            Table1.SetActive(true);
        }
        else if (CurrentLevel == 3)
        {
            Bukets[ContainSelection.ContainerNo].SetActive(true);
            Bg.GetComponent<Renderer>().material.mainTexture = ExtraBgLevel4;
            Table2.SetActive(true);
            Level4Items.SetActive(true);
        }
        else if (CurrentLevel == 4)
        {
            Bukets[ContainSelection.ContainerNo].SetActive(true);
            Table1.SetActive(true);
            Level5Items.SetActive(true);
        }
        else if (CurrentLevel == 5)
        {
            Bukets[ContainSelection.ContainerNo].SetActive(true);
            Table1.SetActive(true);
            Level6Items.SetActive(true);
        }
        else if (CurrentLevel == 6)
        {
            Table3.SetActive(true);
            Bukets2[ContainSelection.ContainerNo].SetActive(true);
        }
        else if (CurrentLevel == 7)
        {
            Bukets[ContainSelection.ContainerNo].SetActive(true);
            BucketDoor[ContainSelection.ContainerNo].SetActive(true);
            Table1.SetActive(true);
        }
        else if (CurrentLevel == 8)
        {
            Table1.SetActive(true);
            Level9Items.SetActive(true);
            Bukets[ContainSelection.ContainerNo].SetActive(true);
        }
        else if (CurrentLevel == 9)
        {
            Level10Items.SetActive(true);
            Bukets[ContainSelection.ContainerNo].SetActive(true);
            Bg.GetComponent<Renderer>().material.mainTexture = ExtraBgLevel10;
            Table1.SetActive(true);
        }
        else if (CurrentLevel == 10)
        {
            Bukets[ContainSelection.ContainerNo].SetActive(true);
            Table1.SetActive(true);
            Level11Items.SetActive(true);
        }
        else if (CurrentLevel == 11)
        {
            Bukets[ContainSelection.ContainerNo].SetActive(true);
            Table1.SetActive(true);
            Bg.GetComponent<Renderer>().material.mainTexture = ExtraBgLevel12;
			Level12Items.SetActive(true);
        }
		else if (CurrentLevel == 12)
		{
			Bukets[ContainSelection.ContainerNo].SetActive(true);
			Table1.SetActive(true);
			Level13Items.SetActive(true);
		}
		else if (CurrentLevel == 13)
		{
			Bukets[ContainSelection.ContainerNo].SetActive(true);
			Table1.SetActive(true);
			Bg.GetComponent<Renderer>().material.mainTexture = ExtraBgLevel14;
			Level14Items.SetActive(true);
		}
		else if (CurrentLevel == 14)
		{
			Bukets3[ContainSelection.ContainerNo].SetActive(true);
			Bg.GetComponent<Renderer>().material.mainTexture = ExtraBgLevel15;
			Table4.SetActive(true);
		}

		// Sums the best scores saved under "L0" to "L14". For example, bests of 3 and 5 with all
		// others missing give 8.
		int temptotalscore=0;

		for(int a=0;a<15;a++)
		{
			temptotalscore+=PlayerPrefs.GetInt ("L"+a.ToString(), 0);
		}

		HighScoretext.text=temptotalscore.ToString ();


		// Brings the toggle icons in line with the stored SoundManager states.
		if (SoundManager.SoundStateBG) {
			Sound.image.sprite = SoundOn;
		} else {
			Sound.image.sprite = SoundOff;
		}

		if (SoundManager.SoundStateMusic) {
			Music.image.sprite = MusicOn;
		} else {
			Music.image.sprite = MusicOff;
		}

		PowerUpCountOnStart();

		StartCoroutine (HintAnimation(CurrentLevel));

		// Stays up until Action_GameStart hides it.
		InstructionScreen.SetActive(true);

        yield return new WaitForSeconds(0.1f);

        APPURL = "https://play.google.com/store/apps/details?id=com.example.gostrike";
    }

    /// <summary>
    /// Called when the instruction screen is dismissed. It lets throwing begin and shows the start
    /// marker, except on level 6, where MyD2dDragToThrow creates the throwable instead and StartPos
    /// stays hidden.
    /// </summary>
    public void Action_GameStart()
	{

        if (CurrentLevel == 6)
        {

            MyD2dDragToThrow.Instance.ISLevel7=true;

            StartPos.SetActive(false);
            MyD2dDragToThrow.Instance.CreateNew();


        }
        else
        {
            StartPos.SetActive(true);
        }

        InstructionScreen.SetActive(false);
        IsReady = true;
		ISGameStart=true;
		// The hand hint runs on every level, but its parent is only made visible on level 0.
		if (CurrentLevel == 0) {
			HandAnimationParent.SetActive (true);
		}

		VMAXAll.Instance.HideBanner ();

		// Skipped when no DragonParticles instance exists in the scene.
		if (DragonParticles.Instance)
			DragonParticles.Instance.StartDragonparticles ();
	}

    void Update()
    {
		

		// Escape pauses only after the game has started and while it is neither finished nor
		// already paused.
		if(Input.GetKeyDown(KeyCode.Escape))
		{

			if(IsGameComplete==false && ISGamePaused==false && ISGameStart==true)
			Action_Pause();


		}

		// Any click ends the hand hint for the rest of this scene; nothing restarts it.
		if (Input.GetMouseButtonDown (0)) {
			StopCoroutine ("DoHandAniamtion");
			HandAnimationParent.SetActive (false);
		}

    }

    /// <summary>
    /// MoveSpeed comes from the slider itself, while the colour is chosen from f. For example, f =
    /// 1.5 gives MinColor; f = 2.5 or a negative f gives MaxColor.
    /// </summary>
    public void OnSpeedMoveChaneg(float f)
    {
        MoveSpeed = MoveSpeedSlider.value;


        if (f >= 0 && f <= 2)
        {
            FillArea.color = MinColor;
        }
        else
        {
            FillArea.color = MaxColor;
        }
    }

   

    public void PointerCounter()
    {

        PointCounter++;

        PointCountertxt.text = PointCounter.ToString();
    }

    public void PointerCounterDecrease()
    {

        PointCounter--;

        PointCountertxt.text = PointCounter.ToString();
    }

    /// <summary>
    /// Decrements first, then hides the image at the new index. Starting from 6, the first throw
    /// hides TurnImages[5]. Callers must make sure ThrowCounter is above 0.
    /// </summary>
    public void Thrown()
    {
        ThrowCounter--;
        TurnImages[ThrowCounter].enabled = false;
    }

    /// <summary>
    /// Blocks input until the next throw is prepared. On level 6 the throw is not counted or shown
    /// here.
    /// </summary>
    public void Thrown2()
    {

        IsReady = false;

        if (CurrentLevel != 6)
        {
            ThrowCounter--;
            TurnImages[ThrowCounter].enabled = false;
        }


       
    }

    /// <summary>
    /// Prepares the next throw after the last one. It clears the previous power-up, then either
    /// allows throwing again or ends the round when no throws remain.
    /// </summary>
    public void CreateStriker2()
    {
        if (CurrentLevel == 13)
        {
            // Level 13 also resets its gun before every throw.
            Level14BulletGun.Instance.Reset();
        }

        // Clearing here makes each power-up last for a single throw.
        DeactivePowerUp();

        if (ThrowCounter > 0)
        {
            IsReady = true;

            if (CurrentLevel == 6)
            {
                MyD2dDragToThrow.Instance.CreateNew();

            }
            else
            {
                StartPos.SetActive(true);
            }

           

        }
        else
        {
            IsGameComplete = true;
            StartCoroutine("LevelCompeleteAnimation");

        }

        // After two failures with throws left, the power-up notice takes over and blocks throwing.
        // Otherwise, the first time any stored count (P0 to P3) is exactly 2, the out-of-power-up
        // notice opens once.
        if(ThrowCounter>0 && FailCounter==2)
        {
            OpenPowerUpNotice();
            IsReady = false;
        }
        else
        {
            if (IsBuyOpenOnetime == false)
            {
                if (PlayerPrefs.GetInt("P0", 0) == 2 || PlayerPrefs.GetInt("P1", 0) == 2 || PlayerPrefs.GetInt("P2", 0) == 2 || PlayerPrefs.GetInt("P3", 0) == 2)
                {
                    OpenOutPowerUp();
                    IsBuyOpenOnetime = true;

                }
            }
        }

    }

  

    public void NetTouchCounter(int no)
    {
        NetTouchCount += no;
    }

    /// <summary>
    /// Ends the round at once, whatever throws remain.
    /// </summary>
    public void ForceToCompleteLevel()
    {
        IsGameComplete = true;
        StartCoroutine("LevelCompeleteAnimation");
    }

    /// <summary>
    /// Hides the power-up panel, waits 0.5 s, then shows a win or a loss. The last two calls run 2
    /// s after that, on either branch.
    /// </summary>
    IEnumerator LevelCompeleteAnimation()
    {

		PowerPanel.SetActive (false);

        yield return new WaitForSeconds(0.5f);


        if (PointCounter >= 4)
        {

           
			// Level 14 is the last level, so it shows the all-clear screen instead of the normal
			// level-complete screen.
			if (CurrentLevel == 14) {
				SetActiveAfter (AllLevelClearScreen, 0.2f, true);
			} else {
				LevelCompleteScreen.SetActive(true);
			}
            SoundManager.Instance.ADSExtra.PlayOneShot(GameCompleteSound);

			// LNO defaults to 2 and only ever rises. For example, with LNO 5, winning level 5
			// stores 6, while winning level 3 leaves it at 5.
			int unlocklevel=PlayerPrefs.GetInt ("LNO", 2);
			if (unlocklevel <= CurrentLevel) {
				PlayerPrefs.SetInt ("LNO", CurrentLevel + 1);
				PlayerPrefs.Save ();
			}

			SaveScoreFB (PointCounter);

			//---------Save Leaderboard 

			if (SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.IsConnected) {
				SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.SubmitScoreById("YOUR_LEADERBOARD_ID", PointCounter);
			}
        }
        else
        {

            // On a loss, the second score label is filled and the pause button is hidden so pause
            // can't open over the result. The game-over screen appears 1.5 s later.
            PointCountertxt2.text = PointCounter.ToString();
            SoundManager.Instance.ADSExtra.PlayOneShot(GameOverSound);
            PauseButton.SetActive(false);
            SetActiveAfter(GameOverScreen, 1.5f, true);
        }

		yield return new WaitForSeconds(2.0f);
		VMAXAll.Instance.ShowInterstital();
		VMAXAll.Instance.ShowBanner ();
    }

    /// <summary>
    /// A second way to get a throw from the Strikers pool. It takes the next striker, makes it the
    /// pause target, or ends the round when none remain.
    /// </summary>
    public void CreateStriker()
    {
        if (ThrowCounter > 0)
        {
            ThrowCounter = ThrowCounter - 1;
            Strikers[ThrowCounter].gameObject.SetActive(true);
            PauseObj =Strikers[ThrowCounter].gameObject;
        }
        else
        {
            IsGameComplete = true;
            StartCoroutine("LevelCompeleteAnimation");
        }



    }

    /// <summary>
    /// Loops until Update stops it. Each 1.1 s cycle snaps the hand to the start point, waits 0.1
    /// s, then tweens it to the end point over 1 s.
    /// </summary>
    IEnumerator DoHandAniamtion()
    {
        while (true)
        {

            HandAnimation.position = HandStartPosition.position;

            yield return new WaitForSeconds(0.1f);

            HandAnimation.DOMove(HandEndPosition.position,1.0f);

            yield return new WaitForSeconds(1.0f);
        }
    }

	/// <summary>
	/// Pauses by freezing only PauseObj (velocity saved, body made kinematic); Time.timeScale is
	/// left as is. PauseObj must carry a Rigidbody2D.
	/// </summary>
	public void Action_Pause()
	{
		SoundManager.Instance.PlayTapSound();
		if (PauseObj != null) {
			TempVelo=PauseObj.GetComponent<Rigidbody2D> ().velocity;
			PauseObj.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
			PauseObj.GetComponent<Rigidbody2D> ().isKinematic = true;
		}
		PauseScreen.SetActive (true);
		ISGamePaused = true;

		VMAXAll.Instance.ShowInterstital ();
		VMAXAll.Instance.ShowBanner ();

	}

	public void Action_Continue()
	{
		// Undoes Action_Pause in reverse: make the body dynamic again, then restore the saved
		// velocity.
		if (PauseObj != null) {
			PauseObj.GetComponent<Rigidbody2D> ().isKinematic = false;
			PauseObj.GetComponent<Rigidbody2D> ().velocity = TempVelo;
		}
		PauseScreen.SetActive (false);
		ISGamePaused = false;

		VMAXAll.Instance.HideBanner ();
	}

	public void Action_Replay()
	{
		SoundManager.Instance.PlayTapSound();

		// Reloads this scene; the static CurrentLevel keeps the same level.
		Application.LoadLevel(Application.loadedLevel);
	}

    public void Action_Share()
    {
        SoundManager.Instance.PlayTapSound();

        StartCoroutine(PostScreenshot());
    }


    /// <summary>
    /// Sets LevelScreen.lx by level group (12 to 14 give -1600, 6 to 11 give -800, 0 to 5 give 0),
    /// then loads the scene two build indices back.
    /// </summary>
    public void Action_Level()
	{
        if (CurrentLevel > 11)
        {
            LevelScreen.lx = -1600;
        }
        else if (CurrentLevel > 5)
        {
            LevelScreen.lx = -800;
        }
        else
        {
             LevelScreen.lx = 0;
        }

        

		SoundManager.Instance.PlayTapSound();
		// Resets the time scale before leaving, in case anything changed it.
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel-2);
	}
	public void Action_Home()
	{
		SoundManager.Instance.PlayTapSound();
		Time.timeScale = 1;
		// Relies on build order: the target scene sits three indices before this one.
		Application.LoadLevel(Application.loadedLevel-3);
	}
	public void Action_Next()
	{
		SoundManager.Instance.PlayTapSound();
		// The static level number is raised before the reload, so Start sets up the next level.
		CurrentLevel++;
		Application.LoadLevel(Application.loadedLevel);
	}
	public void Action_Again()
	{
		SoundManager.Instance.PlayTapSound();
		CurrentLevel = 0;
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// Starts a coroutine that sets the object's active state after the delay in seconds.
	/// </summary>
	private void SetActiveAfter(GameObject target,float delay,bool active)
	{
		StartCoroutine (SetActiveAfterDelay (target,delay,active));
	}

	IEnumerator SetActiveAfterDelay(GameObject target,float delay,bool active)
	{
		yield return new WaitForSeconds (delay);
		target.SetActive (active);
	}

	/// <summary>
	/// Acts only when the score beats this level's stored best. It saves that best, re-sums all 15
	/// level bests and, if the sum beats the stored TotalScore, saves it and sends it to Facebook
	/// when logged in. For example: level best 3, new score 5, other bests summing to 7, stored
	/// total 10 — the new sum is 12, so TotalScore becomes 12.
	/// </summary>
	public void SaveScoreFB(int score)
	{

		int levelHighScore = PlayerPrefs.GetInt ("L"+CurrentLevel.ToString(), 0);
		int totalHighScore = PlayerPrefs.GetInt ("TotalScore", 0);
		int totalscore=0;

		if (score > levelHighScore) {
			PlayerPrefs.SetInt("L"+CurrentLevel.ToString(),score);
			PlayerPrefs.Save ();

			for(int a=0;a<15;a++)
			{
				totalscore+=PlayerPrefs.GetInt ("L"+a.ToString(), 0);
			}
			if (totalscore > totalHighScore) {
				Debug.Log ("Save Score 1");

				if (Facebook.Unity.FB.IsLoggedIn) {
					Debug.Log ("Save Score 2");
					FaceBookManager.Instance.SetScore (totalscore);
				}
				PlayerPrefs.SetInt ("TotalScore", totalscore);
				PlayerPrefs.Save ();


			}
			// Updated only on the new-best path, and shows the stored total rather than the fresh
			// sum.
			LastHighScore.text=PlayerPrefs.GetInt ("TotalScore", 0).ToString();

		} else {
		}
	}

	public void Action_Sound()
	{
		// Flips the stored state, then shows the matching icon.
		if (SoundManager.SoundStateBG) {
			SoundManager.SetSoundStateBG (false);

			Sound.image.sprite = SoundOff;


		} else {
			SoundManager.SetSoundStateBG (true);
			Sound.image.sprite = SoundOn;
		}
        SoundManager.Instance.PlayTapSound();

    }
	public void Action_Music()
	{
		if (SoundManager.SoundStateMusic) {
			SoundManager.SetSoundStateMusic (false);
			Music.image.sprite = MusicOff;
		} else {
			SoundManager.SetSoundStateMusic (true);

			Music.image.sprite =MusicOn;
		}
        SoundManager.Instance.PlayTapSound();

    }

	/// <summary>
	/// Waiting for the end of the frame makes ReadPixels copy the fully rendered frame. The
	/// full-screen RGB24 capture is shared with the saved TotalScore in the text, and the texture
	/// is destroyed right after ShareMedia returns.
	/// </summary>
	IEnumerator PostScreenshot()
	{
		yield return new WaitForEndOfFrame();

		//Get the Screen.width and Screen.height and create a texture of size (Screen.width, Screen.height)
		int finalWidth= Screen.width;
		int finalHeight= Screen.height;

		Texture2D tex = new Texture2D(finalWidth, finalHeight, TextureFormat.RGB24, false);

		tex.ReadPixels(new Rect(0,0,finalWidth,finalHeight), 0, 0);
		tex.Apply();

		UM_ShareUtility.ShareMedia ( SHARETEXT,"WOW! My score is \"" + PlayerPrefs.GetInt ("TotalScore", 0).ToString() + "\" in #GoStrike!\nCheck it out on Google Play Games. See if you can beat my score! \n"+ APPURL,tex);
		Destroy(tex);
	}

	/// <summary>
	/// Saves the texture as a time-stamped PNG in persistentDataPath. Outside the editor, it builds
	/// an Android ACTION_SEND intent with the file URI, text and subject and starts it from Unity's
	/// current activity.
	/// </summary>
	void MyShare(Texture2D screenTexture)
	{
		byte[] dataToSave = screenTexture.EncodeToPNG();
		string destination = System.IO.Path.Combine(Application.persistentDataPath,System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
		File.WriteAllBytes(destination, dataToSave);

		if(!Application.isEditor)
		{
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse","file://" + destination);

			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"),uriObject);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"),"WOW! My score is \"" + PlayerPrefs.GetInt ("TotalScore", 0).ToString() + "\" in #GoStrike!\nCheck it out on Google Play Games. See if you can beat my score! "+APPURL);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"),"#"+SHARETEXT);
			intentObject.Call<AndroidJavaObject>("setType", "image/png");
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity", intentObject);
		}

	}
    #region ------------------------Power--------------------
    /// <summary>
    /// Spends one stored magnet charge (P0, default 5) and saves it before applying the effect. It
    /// then opens the info screen, which blocks throwing until HintInfoClose. The magnet variant
    /// depends on the level: the air one on 14, a special one on 6, the normal one otherwise.
    /// </summary>
    public void Action_MagnetPower()
    {
        if (ActivePowerUp > -1)
            return;

        SoundManager.Instance.PlayTapSound();

        int MagneticPower = PlayerPrefs.GetInt("P0",5);

        if (MagneticPower > 0)
        {
            MagneticPower--;
            PlayerPrefs.SetInt("P0", MagneticPower);
            PlayerPrefs.Save();
            PowerUpCounters[0].text = MagneticPower.ToString();
            PowerUpCounters2[0].text = MagneticPower.ToString();

            PowerUpNotice.SetActive(false);
            PowerInfoScreen.SetActive(true);
            IsReady = false;

            PowerUpInfoIamge.sprite = PowerInfoSprite[0];

            if(CurrentLevel==14)
            {
                MagnetObjectForAir[ContainSelection.ContainerNo].SetActive(true);
            }
            else if(CurrentLevel==6)
            MagnetObjectFor7[ContainSelection.ContainerNo].SetActive(true);
            else
            MagnetObject[ContainSelection.ContainerNo].SetActive(true);

            ActivePowerUp = 0;

            // Locks all power-up buttons while this one is active; DeactivePowerUp turns them back
            // on from the stored counts.
            PowerUpButtonsOff();

            if (MagneticPower == 0)
            {
                PowerUpButtons[0].interactable = false;
            }

        }

    }

    /// <summary>
    /// Spends one P1 charge and turns off every collider listed for the current level until
    /// DeactivePowerUp turns them back on.
    /// </summary>
    public void Action_SuperPower()
    {
        if (ActivePowerUp > -1)
            return;
        SoundManager.Instance.PlayTapSound();

        int SupperPower = PlayerPrefs.GetInt("P1",5);
        if (SupperPower > 0)
        {
            PowerUpNotice.SetActive(false);
            PowerInfoScreen.SetActive(true);
            IsReady = false;

            PowerUpInfoIamge.sprite = PowerInfoSprite[1];

            SupperPower--;
            PlayerPrefs.SetInt("P1", SupperPower);
            PlayerPrefs.Save();
            PowerUpCounters[1].text = SupperPower.ToString();
            PowerUpCounters2[1].text = SupperPower.ToString();

            for (int a = 0; a < levelcolliders[CurrentLevel].cols.Count; a++)
            {
                levelcolliders[CurrentLevel].cols[a].enabled = false;
            }
            ActivePowerUp = 1;
            PowerUpButtonsOff();

            if (SupperPower == 0)
            {
                PowerUpButtons[1].interactable = false;
            }


        }
    }

    /// <summary>
    /// Spends one P2 charge and sets IsStickPower, which DeactivePowerUp clears.
    /// </summary>
    public void Action_StickPower()
    {
        if (ActivePowerUp > -1)
            return;

        SoundManager.Instance.PlayTapSound();

        int StickPowerCount = PlayerPrefs.GetInt("P2",5);
        if (StickPowerCount > 0)
        {

            PowerUpNotice.SetActive(false);
            PowerInfoScreen.SetActive(true);
            IsReady = false;

            PowerUpInfoIamge.sprite = PowerInfoSprite[2];

            StickPowerCount--;
            PlayerPrefs.SetInt("P2", StickPowerCount);
            PlayerPrefs.Save();
            PowerUpCounters[2].text = StickPowerCount.ToString();
            PowerUpCounters2[2].text = StickPowerCount.ToString();
            IsStickPower = true;
            ActivePowerUp = 2;
            PowerUpButtonsOff();

            if (StickPowerCount == 0)
            {
                PowerUpButtons[2].interactable = false;
            }
        }
    }
    /// <summary>
    /// Spends one P3 charge and sets ISDRoperPower, which DeactivePowerUp clears.
    /// </summary>
    public void Action_DroperPower()
    {
        if (ActivePowerUp > -1)
            return;

        SoundManager.Instance.PlayTapSound();

        int DroperPowerCount = PlayerPrefs.GetInt("P3",5);
        if (DroperPowerCount > 0)
        {
            PowerUpNotice.SetActive(false);
            PowerInfoScreen.SetActive(true);
            IsReady = false;

            PowerUpInfoIamge.sprite = PowerInfoSprite[3];

            DroperPowerCount--;
            PlayerPrefs.SetInt("P3", DroperPowerCount);
            PlayerPrefs.Save();
            PowerUpCounters[3].text = DroperPowerCount.ToString();
            PowerUpCounters2[3].text = DroperPowerCount.ToString();


            ISDRoperPower = true;
            ActivePowerUp = 3;
            PowerUpButtonsOff();

            if (DroperPowerCount == 0)
            {
                PowerUpButtons[3].interactable = false;
            }
        }
    }

    #endregion

    public void Action_ShopOpen()
    {
        SoundManager.Instance.PlayTapSound();
        ShopManager.Instance.Active_Shop();
    }

    /// <summary>
    /// Refreshes both button rows and labels from the stored counts "P0" upward, defaulting to 5. A
    /// button is clickable only when its count is above 0. All four lists need at least
    /// PowerUpButtons.Count entries.
    /// </summary>
    public void PowerUpCountOnStart()
    {
        for (int a = 0; a < PowerUpButtons.Count; a++)
        {
            int peowercounter = PlayerPrefs.GetInt("P" + a.ToString(),5);
            PowerUpCounters[a].text = peowercounter.ToString();
            PowerUpCounters2[a].text = peowercounter.ToString();

            if (peowercounter > 0)
            {
                PowerUpButtons[a].interactable = true;
                PowerUpButtons2[a].interactable = true;
            }
            else
            {
                PowerUpButtons[a].interactable = false;
                PowerUpButtons2[a].interactable = false;
            }
        }
    }

    /// <summary>
    /// Only the first button row is locked; PowerUpButtons2 keeps its state.
    /// </summary>
    public void PowerUpButtonsOff()
    {
        for (int a = 0; a < PowerUpButtons.Count; a++)
        {
         
            PowerUpButtons[a].interactable = false;
            
        }
    }

    /// <summary>
    /// Undoes whichever power-up is active. The magnet case switches off all three variants,
    /// whatever the level. It then resets ActivePowerUp to -1 and unlocks buttons by count. With
    /// nothing active, it only refreshes the buttons.
    /// </summary>
    public void DeactivePowerUp()
    {
        if (ActivePowerUp == 0)
        {
            MagnetObjectForAir[ContainSelection.ContainerNo].SetActive(false);
            MagnetObjectFor7[ContainSelection.ContainerNo].SetActive(false);
            MagnetObject[ContainSelection.ContainerNo].SetActive(false);
        }
        else if (ActivePowerUp == 1)
        {
            for (int a = 0; a < levelcolliders[CurrentLevel].cols.Count; a++)
            {
                levelcolliders[CurrentLevel].cols[a].enabled = true;
            }
        }
        else if (ActivePowerUp == 2)
        {
            IsStickPower = false;
        }
        else if (ActivePowerUp == 3)
        {
            ISDRoperPower = false;
        }

        ActivePowerUp = -1;
        PowerUpCountOnStart();

    }

    /// <summary>
    /// Sets the hint for the given level and ends at once, so HintQuates needs an entry for every
    /// level.
    /// </summary>
    IEnumerator HintAnimation(int levelno)
    {
        
        
        HintText.text=HintQuates[levelno]+ " Go Strike!";

        yield break;
    }

    /// <summary>
    /// Each Open method below blocks throwing, and its matching Close method allows it again.
    /// </summary>
    public void OpenPowerUpNotice()
    {
        PowerUpNotice.SetActive(true);
        IsReady = false;
    }
    public void ClosePowerUpNotice()
    {
        SoundManager.Instance.PlayTapSound();
        PowerUpNotice.SetActive(false);
        IsReady = true;
    }

    public void OpenOutPowerUp()
    {
        OutOfPopwerUpNotice.SetActive(true);
        IsReady = false;
    }
    public void CloseOutPowerUp()
    {
        SoundManager.Instance.PlayTapSound();
        OutOfPopwerUpNotice.SetActive(false);
        IsReady = true;
    }

    /// <summary>
    /// Closes the notice but leaves IsReady as it was, so throwing stays blocked until something
    /// else sets it.
    /// </summary>
    public void OpenShopInPlay()
    {
        Debug.Log("Open");
        SoundManager.Instance.PlayTapSound();
        ShopManager.Instance.Active_Shop();
        OutOfPopwerUpNotice.SetActive(false);
    }


    /// <summary>
    /// Closing the power-up info screen is what lets the player throw after choosing a power-up.
    /// </summary>
    public void HintInfoClose()
    {
        SoundManager.Instance.PlayTapSound();
        PowerInfoScreen.SetActive(false);
        IsReady = true;
    }
}
/// <summary>
/// Per-level list of colliders that the super power switches off and DeactivePowerUp switches back
/// on.
/// </summary>
[System.Serializable]
public class LevelColliders
{
    public List<Collider2D> cols;
}
