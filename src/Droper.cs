/*
 * Drops an object at a fixed downward speed, scores one point in the PointArea and plays a sound
 * on each collision.
 */
using UnityEngine;
using DG.Tweening;

public class Droper : MonoBehaviour {
	public bool PointCount;
	public AudioSource AusDrop;
	public AudioClip DropSound;

	// Use this for initialization
	void Start () {
		
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, -5);
		
		
	}
	// Update is called once per frame
	void Update () {
		
		
	}
	
	void OnTriggerStay2D(Collider2D Col) {
		// OnTriggerStay2D fires on every physics step while overlapping, so PointCount limits
		// scoring to once per object.
		if (Col.name == "PointArea" && !PointCount) {
			GameHandler.Instance.PointerCounter ();
			PointCount = true;
		}
	}
	void OnCollisionEnter2D(Collision2D col)
	{
		if (SoundManager.SoundStateMusic) {
			AusDrop.PlayOneShot (DropSound);
		}
		
		if (col.gameObject.tag == "Border") {
			// The object is hidden two seconds after it touches a Border.
			Invoke ("lateOff", 2);
		}
	}
	
	
	public void lateOff()
	{
		gameObject.SetActive(false);
	}
}
