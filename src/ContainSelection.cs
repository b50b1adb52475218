using UnityEngine;

public class ContainSelection : MonoBehaviour
{
	// The bucket that the player picked.
	public static int ContainerNo;
}
