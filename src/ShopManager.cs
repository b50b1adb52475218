/*
 * Switches the Shop object on and off; Awake stores this script in the static Instance.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour
{
	public static ShopManager Instance;
	public GameObject Shop;

	void Awake ()
	{
		Instance = this;
	}

	public void Active_Shop ()
	{
		Shop.SetActive (true);
	}

	public void Close_Shop ()
	{
		Shop.SetActive (false);
	}
}
