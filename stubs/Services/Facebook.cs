// Stand-in for the Facebook SDK (sign-in, Graph API calls, feed posts, app requests): Facebook is
// not reached here. One fixed fake user signs in at once; Graph API calls are answered from the
// stand-in's own in-process store of scores, and every callback is called before the call returns.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod { GET, POST }
}

public delegate void FacebookDelegate(FBResult result);
public delegate void InitDelegate();

public class FBResult
{
	public FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }
	public string Error { get; private set; }
	public Texture2D Texture { get; internal set; }
}

public static class FB
{
	/// <summary>Stand-in only: the fake user who signs in.</summary>
	public const string FakeUserId = "100000000000001", FakeUserFirstName = "Test", FakeUserName = "Test Player",
		FakeUserEmail = "test.player@example.com";

	static readonly List<KeyValuePair<string, int>> scores = new List<KeyValuePair<string, int>>();
	static readonly Dictionary<string, string> names = new Dictionary<string, string>();
	static int lastId;

	/// <summary>Stand-in only: the descriptions of the feed posts made, in order.</summary>
	public static readonly List<string> FeedsPosted = new List<string>();
	/// <summary>Stand-in only: the messages of the app requests sent, in order.</summary>
	public static readonly List<string> AppRequestsSent = new List<string>();

	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get { return IsLoggedIn ? FakeUserId : ""; } }
	public static string AppId { get { return "200000000000002"; } }

	/// <summary>Stand-in only: not initialised, signed out, no scores, no posts or requests.</summary>
	public static void ResetForTest()
	{
		IsInitialized = IsLoggedIn = false;
		scores.Clear(); names.Clear(); FeedsPosted.Clear(); AppRequestsSent.Clear();
		lastId = 0;
	}

	/// <summary>Stand-in only: stores a user's score for this app, as that user's own post would
	/// (friends of the fake user, or the fake user).</summary>
	public static void SetScoreForTest(string userId, string name, int score)
	{
		names[userId] = name;
		scores.RemoveAll(s => s.Key == userId);
		scores.Add(new KeyValuePair<string, int>(userId, score));
	}

	public static void Init(InitDelegate onInitComplete)
	{
		IsInitialized = true;
		if (onInitComplete != null) onInitComplete();
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		IsLoggedIn = true;
		Answer(callback, Json(new Dictionary<string, object> { { "is_logged_in", true }, { "user_id", FakeUserId } }), null);
	}

	public static void Logout() { IsLoggedIn = false; }

	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback)
	{
		API(query, method, callback, (Dictionary<string, string>)null);
	}

	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback, WWWForm formData)
	{
		API(query, method, callback, formData.Fields);
	}

	/// <summary>The Graph API calls the game makes: "me?fields=...", "&lt;id&gt;/picture",
	/// "me/score(s)" (GET reads the user's score, POST with "score" stores it), "&lt;app&gt;/scores"
	/// (every stored score), "me/photos" (POST).</summary>
	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData)
	{
		string path = query.TrimStart('/');
		string fields = "";
		int q = path.IndexOf('?');
		if (q >= 0)
		{
			foreach (string p in path.Substring(q + 1).Split('&'))
				if (p.StartsWith("fields=")) fields = p.Substring(7);
			path = path.Substring(0, q);
		}
		string[] parts = path.Split('/');
		if (parts[0] == "me" && !IsLoggedIn)
		{
			Answer(callback, "", "An active access token must be used to query information about the current user.");
			return;
		}
		string edge = parts.Length > 1 ? parts[1] : "";
		bool post = method == Facebook.HttpMethod.POST;

		if (path == "me" && !post) Answer(callback, Json(Me(fields.Split(','))), null);
		else if (edge == "picture" && !post)
		{
			FBResult r = new FBResult("");
			r.Texture = new Texture2D(50, 50);
			if (callback != null) callback(r);
		}
		else if (parts[0] == "me" && (edge == "scores" || edge == "score") && !post) Answer(callback, Scores(FakeUserId), null);
		else if (parts[0] == "me" && edge == "scores" && post && formData != null && formData.ContainsKey("score"))
		{
			SetScoreForTest(FakeUserId, FakeUserName, int.Parse(formData["score"]));
			Answer(callback, Json(new Dictionary<string, object> { { "success", true } }), null);
		}
		else if ((parts[0] == AppId || parts[0] == "app") && edge == "scores" && !post) Answer(callback, Scores(null), null);
		else if (path == "me/photos" && post) Answer(callback, Json(new Dictionary<string, object> { { "id", NewId() } }), null);
		else Answer(callback, "", "Unsupported " + method + " request: " + query);
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription,
		string picture, string mediaSource, string actionName, string actionLink, string reference,
		Dictionary<string, string[]> properties, FacebookDelegate callback)
	{
		FeedsPosted.Add(linkDescription);
		Debug.Log("Facebook feed post: " + linkDescription);
		Answer(callback, Json(new Dictionary<string, object> { { "id", FakeUserId + "_" + NewId() } }), null);
	}

	public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds,
		int maxRecipients, string data, string title, FacebookDelegate callback)
	{
		AppRequestsSent.Add(message);
		Debug.Log("Facebook app request: " + message);
		Answer(callback, Json(new Dictionary<string, object> { { "request", NewId() }, { "to", to ?? new string[0] } }), null);
	}

	static void Answer(FacebookDelegate callback, string text, string error)
	{
		if (callback != null) callback(new FBResult(text, error));
	}
	static string Json(object value) { return JsonSerializer.Serialize(value); }
	static string NewId() { return (++lastId).ToString(); }

	static Dictionary<string, object> Me(string[] fields)
	{
		Dictionary<string, object> me = new Dictionary<string, object>();
		foreach (string f in fields)
		{
			if (f == "name") me[f] = FakeUserName;
			else if (f == "first_name") me[f] = FakeUserFirstName;
			else if (f == "email") me[f] = FakeUserEmail;
		}
		me["id"] = FakeUserId;
		return me;
	}

	/// <summary>{"data":[{"user":{"id":..,"name":..},"score":n}, ...]}, one user's or all.</summary>
	static string Scores(string userId)
	{
		List<object> data = scores.Where(s => userId == null || s.Key == userId)
			.Select(s => (object)new Dictionary<string, object>
			{
				{ "user", new Dictionary<string, object> { { "id", s.Key }, { "name", names[s.Key] } } },
				{ "score", s.Value },
			}).ToList();
		return Json(new Dictionary<string, object> { { "data", data } });
	}
}
