using UnityEngine;

public class newstriker : MonoBehaviour
{
	public bool PointCount;
	private bool Ended;

	// A new throw: no point yet.
	void OnEnable ()
	{
		PointCount = false;
		Ended = false;
	}

	void OnTriggerStay2D (Collider2D Col)
	{
		// Stay fires every physics step while overlapping; the flag keeps each throw to one point.
		if (Col.name == "PointArea" && !PointCount) {
			GameHandler.Instance.PointerCounter ();
			PointCount = true;
		}
	}

	void OnCollisionEnter2D (Collision2D col)
	{
		if (GameHandler.Instance.IsStickPower) {
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
			GetComponent<Rigidbody2D> ().isKinematic = true;
		}
		if (col.gameObject.tag == "Border" && !Ended) {
			Ended = true;
			Invoke ("lateOff", 2);
		}
	}

	// The dragon's fire: the throw fails at once.
	public void FireEffect ()
	{
		if (!Ended) {
			Ended = true;
			lateOff ();
		}
	}

	public void lateOff ()
	{
		gameObject.SetActive (false);
		if (!PointCount)
			GameHandler.Instance.FailCounter++;
		GameHandler.Instance.CreateStriker2 ();
	}
}
