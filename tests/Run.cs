using UnityEngine;

/// <summary>The player's steps that the tests share.</summary>
static class Run
{
	public static GameObject O(string name)
	{
		return Host.Find(name);
	}

	public static Host Game(int level)
	{
		Host h = new Host();
		h.Do("level " + level);
		h.Do("click Action_GameStart");
		return h;
	}

	/// <summary>One throw from inside the throw area, into the bucket or not, to its end.</summary>
	public static string Throw(Host h, bool point)
	{
		string shown = h.Do("drag 300 300 600 500");
		if (point)
			shown += h.Do("send Striker OnTriggerStay2D PointArea");
		shown += h.Do("send Striker OnCollisionEnter2D Border");
		return shown + h.Do("wait 2");
	}
}
