/*
 * Plays a fire particle burst with a sound in a repeating on/off cycle, and tells any newstriker
 * hit by the particles to show its fire effect.
 */
using UnityEngine;
using System.Collections;
using System;

public class DragonParticles : MonoBehaviour
{
	public static DragonParticles Instance;
	public ParticleSystem Ps;
	public AudioClip FireSound;

	// Use this for initialization
	void Start ()
	{
		Ps.Pause ();
		Ps.Clear ();
		Instance = this;
		
	}

	void OnParticleCollision (GameObject other)
	{
		// The fire effect is skipped while ActivePowerUp equals 1.
		if(GameHandler.Instance.ActivePowerUp!=1)
		if (other.GetComponent<newstriker>())
			other.GetComponent<newstriker> ().FireEffect ();
	}


	public void StartDragonparticles ()
	{
		// Each call starts a further loop, so two calls give two overlapping fire cycles.
		StartCoroutine ("FireFromDragon");
	}

	IEnumerator FireFromDragon ()
	{
		Ps.gameObject.SetActive (true);
		while (true) {
			Ps.Play ();
			SoundManager.Instance.ADSExtra.PlayOneShot (FireSound); 
			// Each cycle fires for 2 to 3 seconds, then rests for 2 to 5 seconds.
			yield return new WaitForSeconds (UnityEngine.Random.Range (2f, 3f));
			Ps.Pause ();
			Ps.Clear ();
			yield return new WaitForSeconds (UnityEngine.Random.Range (2f, 5f));
			
		}
	}

}
