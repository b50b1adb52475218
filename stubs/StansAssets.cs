// Stand-in for Stan's Assets' mobile plug-ins (SA.Common, Google Play games, the share sheet): there is no
// device and no Google account here, so signing in, the boards and sharing stay on this machine and print
// what they do.
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> where T : new()
	{
		public static T Instance
		{
			get { return Engine.Service<T>(); }
		}
	}
}

namespace SA.Common.Data
{
	// A namespace without types is not seen from another assembly; TitleManager only imports it.
	class Imported
	{
	}
}

public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
	public bool IsConnected { get; private set; }

	public void Connect()
	{
		IsConnected = true;
		Engine.Print("Google Play: connected");
	}
}

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
	readonly Dictionary<string, long> best = new Dictionary<string, long>();

	public void SubmitScoreById(string leaderboardId, long score)
	{
		if (!best.ContainsKey(leaderboardId) || best[leaderboardId] < score)
			best[leaderboardId] = score;
	}

	public void ShowLeaderBoardById(string leaderboardId)
	{
		Engine.Print("Google Play board " + leaderboardId + ": " + (best.ContainsKey(leaderboardId) ? "best " + best[leaderboardId] : "no scores"));
	}
}

public static class UM_ShareUtility
{
	public static void ShareMedia(string caption, string message, Texture2D texture)
	{
		Engine.Print("Share: " + caption + "\n" + message);
	}
}
