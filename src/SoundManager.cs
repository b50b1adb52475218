/*
 * Keeps the background-music and effects switches in PlayerPrefs and plays the music and tap sound
 * according to them. Awake stores the static Instance that SetSoundStateBG needs, so that setter
 * must not run before Awake.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;
	public AudioSource ADSExtra;
	public AudioSource BGMusic;
	public AudioClip TapSound;

	// Both on until the player switches them off.
	public static bool SoundStateBG
	{
		get { return PlayerPrefs.GetInt ("SoundStateBG", 1) == 1; }
	}

	public static bool SoundStateMusic
	{
		get { return PlayerPrefs.GetInt ("SoundStateMusic", 1) == 1; }
	}

	void Awake ()
	{
		Instance = this;
	}

	void Start ()
	{
		if (SoundStateBG)
			BGMusic.Play ();
	}

	public static void SetSoundStateBG (bool state)
	{
		PlayerPrefs.SetInt ("SoundStateBG", state ? 1 : 0);
		PlayerPrefs.Save ();
		if (state)
			Instance.BGMusic.Play ();
		else
			Instance.BGMusic.Stop ();
	}

	public static void SetSoundStateMusic (bool state)
	{
		// Only stores the switch; it stops no sound, and later PlayTapSound calls read it.
		PlayerPrefs.SetInt ("SoundStateMusic", state ? 1 : 0);
		PlayerPrefs.Save ();
	}

	// Effects play only with SoundStateMusic on, as everywhere in the game.
	public void PlayTapSound ()
	{
		if (SoundStateMusic)
			ADSExtra.PlayOneShot (TapSound);
	}
}
