using UnityEngine;

public class LevelScreen : MonoBehaviour
{
	// Where the level list is scrolled to when the level screen opens.
	public static float lx;
}
