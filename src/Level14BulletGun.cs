using UnityEngine;

public class Level14BulletGun : MonoBehaviour
{
	public static Level14BulletGun Instance;
	public Rigidbody2D Bullet;
	public float BulletSpeed = 10f;

	void Awake ()
	{
		Instance = this;
	}

	public void Fire ()
	{
		Bullet.gameObject.SetActive (true);
		Bullet.velocity = new Vector2 (-BulletSpeed, 0);
	}

	// Takes the bullet back into the gun, ready for the next striker.
	public void Reset ()
	{
		Bullet.gameObject.SetActive (false);
		Bullet.velocity = new Vector2 (0, 0);
		Bullet.transform.position = transform.position;
	}
}
