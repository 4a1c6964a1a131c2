// Stand-in for the engine's social platform API (Social, UnityEngine.SocialPlatforms) and the
// UnityEngine.UI namespace: no platform service is reached here; sign-in always succeeds and
// reported scores are recorded.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}

	public interface ILeaderboard { }
}

namespace UnityEngine
{
	public static class Social
	{
		/// <summary>Stand-in only: every score reported, with its leaderboard's id, in order.</summary>
		public static readonly List<KeyValuePair<string, long>> ReportedScores = new List<KeyValuePair<string, long>>();

		static readonly Platform platform = new Platform();

		public static ISocialPlatform Active { get { return platform; } }
		public static ILocalUser localUser { get { return platform.localUser; } }
		public static void ShowLeaderboardUI() { Debug.Log("ShowLeaderboardUI"); }

		internal static void Reset()
		{
			ReportedScores.Clear();
			platform.user.signedIn = false;
		}

		class Platform : ISocialPlatform
		{
			internal readonly LocalUser user = new LocalUser();
			public ILocalUser localUser { get { return user; } }
			public void ReportScore(long score, string board, Action<bool> callback)
			{
				ReportedScores.Add(new KeyValuePair<string, long>(board, score));
				if (callback != null) callback(true);
			}
		}

		class LocalUser : ILocalUser
		{
			internal bool signedIn;
			public bool authenticated { get { return signedIn; } }
			public void Authenticate(Action<bool> callback)
			{
				signedIn = true;
				if (callback != null) callback(true);
			}
		}
	}
}

namespace UnityEngine.UI
{
	/// <summary>Only a placeholder: the game names this namespace in a using and uses nothing in it.</summary>
	public static class NamespacePlaceholder { }
}
