using UnityEngine;

public class MoveBucket : MonoBehaviour
{
	public float maxValueX = 2.8f;
	public float minValueX = -2.8f;
	public float direction = 1f;

	// Moves along x at the speed of the slider while the game runs, turning at each end.
	void Update ()
	{
		if (!GameHandler.Instance.ISGameStart || GameHandler.Instance.ISGamePaused)
			return;
		Vector3 pos = transform.position;
		pos.x += direction * GameHandler.Instance.MoveSpeed * Time.deltaTime;
		if (pos.x >= maxValueX || pos.x <= minValueX) {
			pos.x = direction > 0 ? maxValueX : minValueX;
			direction = -direction;
		}
		transform.position = pos;
	}
}
