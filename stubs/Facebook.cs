// Stand-in for the Facebook SDK (namespaces Facebook.Unity and Facebook.MiniJSON). No network and no real
// account: signing in signs in this machine's local user, and the Graph calls that FaceBookManager makes are
// answered from what this run was given (the scores posted, a blank picture). Json hands on to System.Text.Json.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod
	{
		GET,
		POST
	}

	public interface IResult
	{
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
		string RawResult { get; }
	}

	public interface IGraphResult : IResult
	{
		Texture2D Texture { get; }
	}

	public interface IAppLinkResult : IResult
	{
		string Url { get; }
	}

	public interface IAppRequestResult : IResult
	{
	}

	class Result : IGraphResult, IAppLinkResult, IAppRequestResult
	{
		public string Error { get; set; }
		public IDictionary<string, object> ResultDictionary { get; } = new Dictionary<string, object>();
		public string Raw;
		public Texture2D Texture { get; set; }
		public string Url { get; set; }

		public string RawResult
		{
			get { return Raw ?? JsonSerializer.Serialize(ResultDictionary); }
		}
	}

	class Account
	{
		public bool initialized, loggedIn;
		public Dictionary<string, int> scores = new Dictionary<string, int>();
	}

	public static class FB
	{
		static Account State
		{
			get { return Engine.Service<Account>(); }
		}

		static string User
		{
			get { return Environment.UserName; }
		}

		public static bool IsInitialized
		{
			get { return State.initialized; }
		}

		public static bool IsLoggedIn
		{
			get { return State.loggedIn; }
		}

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			State.initialized = true;
			// Init completes at once and never calls onHideUnity, unlike the SDK, whose Init
			// completes asynchronously.
			onInitComplete();
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<IResult> callback)
		{
			if (!State.initialized)
				throw new InvalidOperationException("FB.Init() has not been called");
			State.loggedIn = true;
			Engine.Print("Facebook: signed in as " + User);
			// Signs in at once with an empty result and no login dialog or permission prompt,
			// unlike the SDK.
			callback(new Result());
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData = null)
		{
			Result r = new Result();
			if (!State.loggedIn)
				r.Error = "not signed in";
			else if (query.StartsWith("/me?fields=first_name"))
				r.ResultDictionary["first_name"] = User;
			else if (query.Contains("/picture"))
				r.Texture = new Texture2D(128, 128, TextureFormat.RGB24, false) { name = query.Split('?')[0] };
			else if (method == HttpMethod.POST && query == "me/scores")
				State.scores[User] = int.Parse(formData.fields["score"]);
			else if (query.StartsWith("app/scores"))
				r.Raw = JsonSerializer.Serialize(new { data = State.scores.OrderByDescending(s => s.Value).Select(s => new { score = s.Value, user = new { name = s.Key, id = s.Key } }) });
			else
				r.Error = "unknown query " + query;
			// The callback runs before API returns, with answers made from this run's state; the
			// SDK sends a Graph request and calls back when the answer arrives.
			callback(r);
		}

		/// <summary>This machine has no app link.</summary>
		public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
		{
			callback(new Result());
		}

		public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IResult> callback)
		{
			Engine.Print("Facebook: shared " + linkName + " " + link);
			callback(new Result());
		}

		public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
		{
			Engine.Print("Facebook: request \"" + title + "\": " + message);
			callback(new Result());
		}

		public static class Mobile
		{
			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IResult> callback)
			{
				Engine.Print("Facebook: invite to " + appLinkUrl);
				callback(new Result());
			}
		}
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		/// <summary>Objects as Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;, numbers as long or double.</summary>
		public static object Deserialize(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
				return Value(doc.RootElement);
		}

		static object Value(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					return e.EnumerateObject().ToDictionary(p => p.Name, p => Value(p.Value));
				case JsonValueKind.Array:
					return e.EnumerateArray().Select(Value).ToList();
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
				case JsonValueKind.True:
				case JsonValueKind.False:
					return e.GetBoolean();
				default:
					return null;
			}
		}
	}
}
