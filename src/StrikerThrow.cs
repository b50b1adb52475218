/*
 * A script with no members, so adding it changes nothing.
 */
using UnityEngine;

public class StrikerThrow : MonoBehaviour
{
}
