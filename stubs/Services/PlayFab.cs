// Stand-in for the PlayFab client (a game's server, not reached here): a plain in-process server
// with only the calls the game makes. Sign-in with a custom id always succeeds and makes that id
// the player; the server time is the machine's clock; the "DailyReward" cloud script records the
// player's claim in their read-only data ("DailyReward", its LastUpdated the claim's time) and
// answers an Error for a second claim on the same server day. Each answer comes on the engine
// stand-in's next frame, as a server's reply would. Errors come back in the result, never through
// the error callback.
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
	public class PlayFabError { }

	public static class PlayFabClientAPI
	{
		static readonly Dictionary<string, Dictionary<string, UserDataRecord>> readOnlyData = new Dictionary<string, Dictionary<string, UserDataRecord>>();
		static string player;

		/// <summary>Stand-in only: a fresh server, no player and no data.</summary>
		public static void ResetForTest()
		{
			readOnlyData.Clear();
			player = null;
		}

		public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			player = request.CustomId;
			if (!readOnlyData.ContainsKey(player)) readOnlyData[player] = new Dictionary<string, UserDataRecord>();
			Reply(resultCallback, new LoginResult());
		}

		public static void GetTime(GetTimeRequest request, Action<GetTimeResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			Reply(resultCallback, new GetTimeResult { Time = DateTime.UtcNow });
		}

		public static void GetUserReadOnlyData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			Reply(resultCallback, new GetUserDataResult { Data = new Dictionary<string, UserDataRecord>(readOnlyData[player]) });
		}

		public static void ExecuteCloudScript(ExecuteCloudScriptRequest request, Action<ExecuteCloudScriptResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			ExecuteCloudScriptResult result = new ExecuteCloudScriptResult();
			Dictionary<string, UserDataRecord> data = readOnlyData[player];
			UserDataRecord last;
			DateTime now = DateTime.UtcNow;
			if (request.FunctionName != "DailyReward")
				result.Error = new ScriptExecutionError { Message = "No cloud script function " + request.FunctionName };
			else if (data.TryGetValue("DailyReward", out last) && last.LastUpdated.Date == now.Date)
				result.Error = new ScriptExecutionError { Message = "The daily reward was already collected today" };
			else
				data["DailyReward"] = new UserDataRecord { LastUpdated = now };
			Reply(resultCallback, result);
		}

		static void Reply<T>(Action<T> resultCallback, T result) { Host.NextFrame(() => resultCallback(result)); }
	}
}

namespace PlayFab.ClientModels
{
	public class LoginWithCustomIDRequest
	{
		public string CustomId;
		public bool? CreateAccount;
	}

	public class LoginResult { }

	public class GetTimeRequest { }

	public class GetTimeResult
	{
		public DateTime Time;
	}

	public class GetUserDataRequest { }

	public class GetUserDataResult
	{
		public Dictionary<string, UserDataRecord> Data;
	}

	public class UserDataRecord
	{
		public DateTime LastUpdated;
	}

	public class ExecuteCloudScriptRequest
	{
		public string FunctionName;
	}

	public class ExecuteCloudScriptResult
	{
		public ScriptExecutionError Error;
	}

	public class ScriptExecutionError
	{
		public string Message;
	}
}
