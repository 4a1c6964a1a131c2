/*
 * Fetches the server time from the Parse cloud function GetCurrentTime, then looks up that day's
 * mission. Each Parse task is polled from a coroutine every 0.2 s until it completes. On success
 * the time is stored and GetDailyMission queries, every five seconds, for the first
 * DailyMissionsDev row whose missionTime equals that day's midnight, copying its fields into
 * currentMissionInfo. If the time call fails, the errors are logged and the lookup never starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public class DailyMissionIssue : MonoBehaviour
{
	private DailyMissionsDetails currentMissionInfo;

	private DateTime currentServerTime;

	public DateTime ServerTime
	{
		get
		{
			return this.currentServerTime;
		}
	}

	private void Start()
	{
		this.StartDailyMissions();
	}

	private void StartDailyMissions()
	{
		base.StartCoroutine(this.CallServerTime());
	}

	private IEnumerator CallServerTime()
	{
		IDictionary<string, object> paramsToSend = new Dictionary<string, object>();
		Task<object> parseCall = Parse.ParseCloud.CallFunctionAsync<object>("GetCurrentTime", paramsToSend);
		// Polling from the coroutine keeps the code after it on Unity's main thread, where Unity
		// APIs may be called.
		while (!parseCall.IsCompleted)
		{
			yield return new WaitForSeconds(0.2f);
		}
		if (parseCall.IsFaulted || parseCall.IsCanceled)
		{
			// A cancelled call has no exception, and only a Parse error has a code.
			foreach (Exception ex in (parseCall.Exception ?? new AggregateException()).InnerExceptions)
			{
				Parse.ParseException e = ex as Parse.ParseException;
				Debug.Log("Error message " + ex.Message);
				if (e != null) Debug.Log("Error code: " + e.Code);
			}
			Debug.LogError("Error: Did not get server time");
		}
		else
		{
			// The cast requires the cloud function to return a DateTime; any other type throws
			// here.
			this.currentServerTime = (DateTime)parseCall.Result;
			this.StartGetDailyMission();
			Debug.Log("GOT SERVER TIME");
			Debug.Log(parseCall.Result);
		}
		yield break;
	}

	private void AddMission()
	{
		Parse.ParseObject parseObject = new Parse.ParseObject("DailyMissionsDev");
		parseObject["missionTime"] = DateTime.Today;
		parseObject["missionType"] = 0;
		parseObject["missionDesc"] = "قم بفعل ١٠  تصادم قريب";
		parseObject["missionActive"] = true;
		parseObject["missionRewardType"] = 0;
		parseObject["missionRewardAmount"] = 100;
		parseObject["missionGoal"] = 10;
		Task saveTask = parseObject.SaveAsync();
	}

	private void StartGetDailyMission()
	{
		base.StartCoroutine(this.GetDailyMission());
	}

	private IEnumerator GetDailyMission()
	{
		// Computed once, so every pass of the loop queries the same day, even after midnight
		// passes.
		DateTime today = this.ConvertDateTimeToDay(this.ServerTime);
		for (;;)
		{
			Parse.ParseQuery<Parse.ParseObject> query = Parse.ParseObject.GetQuery("DailyMissionsDev").WhereEqualTo("missionTime", today);
			Task<Parse.ParseObject> firstCall = query.FirstAsync();
			while (!firstCall.IsCompleted)
			{
				yield return new WaitForSeconds(0.2f);
			}
			// A failed or cancelled query keeps the previous mission info and retries after five
			// seconds.
			if (!firstCall.IsFaulted && !firstCall.IsCanceled)
			{
				Parse.ParseObject missionData = firstCall.Result;
				this.currentMissionInfo = new DailyMissionsDetails();
				this.currentMissionInfo.missionId = missionData.ObjectId;
				this.currentMissionInfo.missionTime = missionData.Get<DateTime>("missionTime");
				// Stored as ints and cast to the enums, so the stored numbers must match the enum
				// values.
				this.currentMissionInfo.missionType = (DailyMissionTypes)missionData.Get<int>("missionType");
				this.currentMissionInfo.missionDescription = missionData.Get<string>("missionDesc");
				this.currentMissionInfo.active = missionData.Get<bool>("missionActive");
				this.currentMissionInfo.missionReward = (DailyMissionReward)missionData.Get<int>("missionRewardType");
				this.currentMissionInfo.missionRewardAmount = missionData.Get<int>("missionRewardAmount");
				this.currentMissionInfo.missionGoal = missionData.Get<int>("missionGoal");
				Debug.Log(this.currentMissionInfo.missionType);
			}
			Debug.Log("Fire Mission Get");
			yield return new WaitForSeconds(5f);
		}
	}

	private DateTime ConvertDateTimeToDay(DateTime sTime)
	{
		// Keeps year, month and day and zeroes the time: 14:37:05 becomes 00:00:00 on the same
		// day, with Kind Unspecified.
		return new DateTime(sTime.Year, sTime.Month, sTime.Day, 0, 0, 0);
	}
}
