/*
 * Each click moves this door to its other position over one second using DOTween, but only while
 * the game is started and not paused.
 */
using DG.Tweening;
using UnityEngine;

public class UserDoor : MonoBehaviour
{
	public Transform tx;

	public bool IsOpen;

	public float OpenPos;

	public float ClosePos;

	public float Speed;

	public bool IsCrossMove;

	public Vector3 StartPos;

	public Vector3 EndPos;

	private void OnMouseDown()
	{
		if (GameHandler.Instance.ISGameStart && !GameHandler.Instance.ISGamePaused)
		{
			// IsOpen flips at click time, before the move ends. Plain doors slide on local X,
			// while cross-moving doors move between StartPos (open) and EndPos (closed).
			if (IsOpen)
			{
				IsOpen = false;
				if (!IsCrossMove)
				{
					transform.DOLocalMoveX(ClosePos, 1f);
				}
				else
				{
					transform.DOLocalMove(EndPos, 1f);
				}
			}
			else
			{
				IsOpen = true;
				if (!IsCrossMove)
				{
					transform.DOLocalMoveX(OpenPos, 1f);
				}
				else
				{
					transform.DOLocalMove(StartPos, 1f);
				}
			}
		}
	}
}
