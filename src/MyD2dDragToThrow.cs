/*
 * Throws the striker on a mouse drag. Update keeps a press only if it lands inside GameHandler's
 * ThrowRect, forgetting it whenever the game is not ready, not started or paused, and on release
 * Throw launches the striker at the drag times Power: a drag of (100, 50) pixels gives (5, 2.5).
 * Throw then places and switches on the striker, records it as GameHandler's PauseObj, hides
 * StartPos, calls back into GameHandler and, on CurrentLevel 13, fires the gun.
 */
using UnityEngine;

namespace Destructible2D
{
	public class MyD2dDragToThrow : MonoBehaviour
	{
		public static MyD2dDragToThrow Instance;
		public bool ISLevel7;
		public GameObject Striker;
		public float Power = 0.05f;
		private bool Pressed;
		private Vector3 PressPos;

		void Awake ()
		{
			Instance = this;
		}

		// A press inside the throw rect and its release throw the striker.
		void Update ()
		{
			GameHandler gh = GameHandler.Instance;
			if (!gh.IsReady || !gh.ISGameStart || gh.ISGamePaused) {
				Pressed = false;
				return;
			}
			if (Input.GetMouseButtonDown (0) && gh.ThrowRect.Contains (Input.mousePosition)) {
				Pressed = true;
				PressPos = Input.mousePosition;
			}
			if (Pressed && Input.GetMouseButtonUp (0)) {
				Pressed = false;
				Throw (Input.mousePosition - PressPos);
			}
		}

		void Throw (Vector3 drag)
		{
			GameHandler gh = GameHandler.Instance;
			Rigidbody2D body = Striker.GetComponent<Rigidbody2D> ();
			Striker.transform.position = ISLevel7 ? transform.position : gh.StartPos.transform.position;
			Striker.SetActive (true);
			body.isKinematic = false;
			body.velocity = drag * Power;
			if (gh.ISDRoperPower) {
				// The chute drops it straight into the bucket, at Droper's speed.
				GameObject bucket = (GameHandler.CurrentLevel == 6 ? gh.Bukets2 : GameHandler.CurrentLevel == 14 ? gh.Bukets3 : gh.Bukets) [ContainSelection.ContainerNo];
				Striker.transform.position = bucket.transform.position + new Vector3 (0, 5);
				body.velocity = new Vector2 (0, -5);
			}
			gh.PauseObj = Striker;
			gh.StartPos.SetActive (false);
			gh.Thrown2 ();
			if (ISLevel7)
				gh.Thrown ();
			if (GameHandler.CurrentLevel == 13)
				Level14BulletGun.Instance.Fire ();
		}

		// Level 7: a new striker waits on the thrower.
		public void CreateNew ()
		{
			// Kinematic with zero velocity, the new striker rests on the thrower until Throw
			// clears isKinematic.
			Striker.transform.position = transform.position;
			Striker.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
			Striker.GetComponent<Rigidbody2D> ().isKinematic = true;
			Striker.SetActive (true);
		}
	}
}
