/*
 * Two independent coroutines animate a frog: one makes it hop to random x positions between Point2
 * and Point1, and the other keeps extending and retracting the tongue with a sound.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class FrogToungAniamtion : MonoBehaviour {
	public Transform Toungh;
	public float Speed  = 5f;
	public float maxValueX = 2.8f;
	public float minValueX = -2.8f;
	public float direction = 1f;
	public Transform Point1,Point2,Point3;
	public Vector3 Scale;
	public Transform Frog;
	public AudioSource Aus;
	public AudioClip FrogSound;
	public float currentValue;
	private bool TounghOut;

	// Use this for initialization
	void Start () {
		Scale = transform.localScale;
		StartCoroutine ("Jump");
		StartCoroutine ("ToungAnim");
	}
	IEnumerator Jump()
	{
		while (true) {
			if (!GameHandler.Instance.ISGamePaused && !GameHandler.Instance.IsGameComplete) {
				float RandomX = Random.Range (Point2.position.x, Point1.position.x);
				Vector3 JumpPos = Frog.position;
				JumpPos.x = RandomX;
				// The hop has jump power 4, two jumps and takes 2 seconds, while the wait before
				// the next hop is 2 to 5 seconds.
				Frog.DOJump (JumpPos, 4, 2, 2);
				yield return new WaitForSeconds(Random.Range(2f,5f));
			}
			// Yielding one frame keeps the loop from spinning while the game is paused, and the
			// loop ends once the game is complete.
			yield return null;
			if(GameHandler.Instance.IsGameComplete)
				break;

	}
	}

	IEnumerator ToungAnim()
	{
		while (true) {
			// The tongue stays out for 1 second, takes 0.2 seconds to retract, then rests 0.5 to 1
			// second; this loop ignores pause and completion.
			TounghOut=true;
			Toungh.DOScaleY (1, .1f);
			if(SoundManager.SoundStateMusic)
			{
				Aus.PlayOneShot (FrogSound);
			}
			yield return new WaitForSeconds (1);
			Toungh.DOScaleY (0, .1f);
			yield return new WaitForSeconds (.2f);
			TounghOut=false;
			yield return new WaitForSeconds(Random.Range(.5f,1f));

		}

	}
}
