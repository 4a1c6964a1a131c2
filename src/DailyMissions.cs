using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Parse;
using System.Threading.Tasks;
using System.Linq.Expressions;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Type of Daily Missions
/// </summary>
public enum DailyMissionTypes
{
    COLLECT,
    NEARMISS,
    JUMPS,
    DISTANCE,
    DESTROY
}

/// <summary>
/// The Reward Type
/// </summary>
public enum DailyMissionReward
{
    GEMS,
    GOLD
}

/// <summary>
/// Controls Daily Missions and all of its processes
/// </summary>
public class DailyMissions : MonoBehaviour
{
    /// <summary>
    /// The name of the parse table for player missions
    /// </summary>
    private string playerMissionsTable = "PlayerMissions";

    /// <summary>
    /// Is Player on Online
    /// </summary>
    private bool connectedOnline;

    /// <summary>
    /// Is the Mission Details ready to be distrgubuted
    /// </summary>
    private bool missionDetailsAvailble;

    /// <summary>
    /// Does current player have pending rewards
    /// </summary>
    private bool playerRewardPending;

    /// <summary>
    /// Has the player started to play the daily mission, will let daily mission start
    /// </summary>
    private bool dailyMissionStartedPlay;

    /// <summary>
    /// Is the Mission Done
    /// </summary>
    private bool dailyMissionFinished;

    /// <summary>
    /// Store Current Server time after we recieved
    /// </summary>
    private DateTime currentServerTime;

    /// <summary>
    /// Device ID
    /// </summary>
    private string deviceID;

    /// <summary>
    /// The single instance of this class
    /// </summary>
    private static DailyMissions _dailyMissionsInstance;

    /// <summary>
    /// To Send datas regarding current Mission Info back in the original object.
    /// </summary>
    [NonSerialized]
    public DailyMissionsDetails currentMissionInfo;

    /// <summary>
    /// To send data regarding the user active mission info back in the original object
    /// </summary>
    [NonSerialized]
    public DailyMissionsUserDetails currentUserActiveMissioninfo;

    /// <summary>
    /// Return if the reward is ready
    /// </summary>
    public bool RewardReady
    {
        get { return playerRewardPending; }
    }

    ///<summary>
    /// The time of the server
    /// </summary>
    public DateTime ServerTime
    {
        get { return currentServerTime; }
    }

    /// <summary>
    /// Server Time call action
    /// </summary>
    public static event DailyMissionServerTimeHandler DailyMissionServerTimeRecieved;

    public delegate void DailyMissionServerTimeHandler();

    /// <summary>
    /// Daily Mission Data call action
    /// </summary>
        public static event DailyMissionDataHandler DailyMissionRecieved;

    public delegate void DailyMissionDataHandler();

    /// <summary>
    /// Daily Mission Pending Reward call action
    /// </summary>
        public static event DailyMissionPendingRewardsHandler DailyPendingRewardRecieved;

    public delegate void DailyMissionPendingRewardsHandler();

    /// <summary>
    /// Daily Mission Exists in Player table call action
    /// </summary>
        public static event DailyMissionExistsHandler DailyMissionExistsRecieved;

    public delegate void DailyMissionExistsHandler();

    /// <summary>
    /// Daily Mission doesnt Exists in Player table call action
    /// </summary>
        public static event DailyMissionDoesntExistsHandler DailyMissionDoesntExistsRecieved;

    public delegate void DailyMissionDoesntExistsHandler();

    /// <summary>
    /// Daily Mission Reward Collected call action
    /// </summary>
        public static event DailyMissionRewardClickedHandler DailyMissionRewardCollected;

    public delegate void DailyMissionRewardClickedHandler();

    /// <summary>
    /// If Daily Mission is Finished call action
    /// </summary>
        public static event DailyMissionFinishedHandler DailyMissionSuccess;

    public delegate void DailyMissionFinishedHandler();

    /// <summary>
    /// Awake Function: Maintain only One Instance of this class
    /// </summary>
    private void Awake()
    {

        // The first instance to wake becomes the persistent singleton; any later copy, such as one
        // in a reloaded scene, destroys its whole GameObject so only one set of event handlers and
        // coroutines runs.
        if (_dailyMissionsInstance == null)
        {
            _dailyMissionsInstance = this;
            DontDestroyOnLoad(_dailyMissionsInstance);
        }
        else
        {
            Destroy(this.gameObject);
        }

    }

    /// <summary>
    /// Start Function
    /// </summary>
    private void Start()
    {

        Debug.Log("Current Goal Reached "+CurrentReachedGoal().ToString());

        deviceID = SystemInfo.deviceUniqueIdentifier;

        Debug.Log(deviceID);

        //Show Notification if we have any
        DailyMissionNotification();

    }

    /// <summary>
    /// When the game level has loaded
    /// </summary>
    private void OnLevelWasLoaded(int level)
    {
        // Daily missions only start when build index 2 loads, and they start again on every load
        // of that scene, refetching server time and the mission each time.
        if (level == 2)
        {
            StartDailyMissions();
        }
    }

    /// <summary>
    /// When this script is enabled
    /// </summary>
    private void OnEnable()
    {
        // These handlers chain the startup steps: server time, then today's mission, then the
        // pending reward or existence check, then the active row. Each step only raises its event
        // on success, so a failure stops the chain there.
        DailyMissionServerTimeRecieved += StartGetDailyMission;
        DailyMissionRecieved += CheckUserTodaysMissionFinished;
        DailyMissionExistsRecieved += GetActivePlayerDailyMissionData;
        // Both the exists and the newly created paths end by loading the active player row, so
        // both events share one handler.
        DailyMissionDoesntExistsRecieved += GetActivePlayerDailyMissionData;
    }

    /// <summary>
    /// When the script is disabled
    /// </summary>
    private void OnDisable()
    {
        DailyMissionServerTimeRecieved -= StartGetDailyMission;
        DailyMissionRecieved -= CheckUserTodaysMissionFinished;
        DailyMissionExistsRecieved -= GetActivePlayerDailyMissionData;
        DailyMissionDoesntExistsRecieved -= GetActivePlayerDailyMissionData;
    }

    /// <summary>
    /// To check if the daily mission server is working.
    /// </summary>
    /// <returns></returns>
    private IEnumerator CheckServerAlive()
    {
        IDictionary<string, object> paramsToSend = new Dictionary<string, object>();

        Task<object> parseCall = ParseCloud.CallFunctionAsync<object>("ServerAlive", paramsToSend);

        // Parse tasks are polled every 0.2 seconds so the coroutine yields to the main thread
        // instead of blocking a frame on the task.
        while (!parseCall.IsCompleted) { yield return new WaitForSeconds(0.2f); }

        if (parseCall.IsFaulted || parseCall.IsCanceled)
        {
            // A cancelled call has no exception, and only a Parse error has a code.
            foreach (var e in (parseCall.Exception ?? new AggregateException()).InnerExceptions)
            {
                ParseException error = e as ParseException;
                Debug.Log("Error message " + e.Message);
                if (error != null) Debug.Log("Error code: " + error.Code);
            }
            Debug.LogError("Error: Did not get server time");

        }
        else
        {
            Debug.Log("Server Is Alive");

            // The server's reply is cast to bool, so a reply of another type throws here and
            // StartDailyMissions is never reached.
            connectedOnline = (bool)parseCall.Result;

            StartDailyMissions();
        }

        yield return null;
    }

    /// <summary>
    /// To Notify if there are any pending rewards
    /// </summary>
    private void DailyMissionNotification()
    {
    }

    /// <summary>
    /// Start Daily Missions
    /// </summary>
    private void StartDailyMissions()
    {
        StartCoroutine(CallServerTime());
    }

    /// <summary>
    /// To Call Server Time and present time is updated
    /// </summary>
    /// <returns></returns>
    private IEnumerator CallServerTime()
    {
        IDictionary<string, object> paramsToSend = new Dictionary<string, object>();

        Task<object> parseCall = ParseCloud.CallFunctionAsync<object>("GetCurrentTime", paramsToSend);

        while (!parseCall.IsCompleted) { yield return new WaitForSeconds(0.2f); }

        if (parseCall.IsFaulted || parseCall.IsCanceled)
        {
            // A cancelled call has no exception, and only a Parse error has a code.
            foreach (var e in (parseCall.Exception ?? new AggregateException()).InnerExceptions)
            {
                ParseException error = e as ParseException;
                Debug.Log("Error message " + e.Message);
                if (error != null) Debug.Log("Error code: " + error.Code);
            }
            Debug.LogError("Error: Did not get server time");

        }
        else
        {
            // The cloud function's result must unbox to DateTime; any other type throws before the
            // time is stored or the event is raised.
            currentServerTime = (DateTime)parseCall.Result;

            // Getting the server time is what marks the player online; the reward and progress
            // paths all check this flag.
            connectedOnline = true;

            if (DailyMissionServerTimeRecieved != null)
            {
                DailyMissionServerTimeRecieved();
            }

            Debug.Log("GOT SERVER TIME");
            Debug.Log(parseCall.Result);

        }

        yield return null;
    }

    /// <summary>
    /// To start Get Daily Mission
    /// </summary>
    private void StartGetDailyMission()
    {
        StartCoroutine(GetDailyMission());
    }

    /// <summary>
    /// Get Daily Mission
    /// </summary>
    /// <returns></returns>
    private IEnumerator GetDailyMission()
    {

        // Missions are stored per calendar day, so the time of day is cut off. For example 14:37
        // on a given day becomes 00:00:00 of that same day.
        DateTime today = ConvertDateTimeToDay(ServerTime);

        //Get Daily Mission Query based on Daily Day
        ParseQuery<ParseObject> query = ParseObject.GetQuery("DailyMissions")
								.WhereEqualTo("missionTime", today);

        Task<ParseObject> parseCall = query.FirstAsync();

        while (!parseCall.IsCompleted) { yield return new WaitForSeconds(0.2f); }

        // If no mission row matches today or the query fails, nothing is assigned and
        // DailyMissionRecieved never fires, so progress tracking stays off for the session.
        if (!parseCall.IsFaulted && !parseCall.IsCanceled)
        {
            ParseObject missionData = parseCall.Result;

			//Assign Daily Mission Data back in the original class
            currentMissionInfo = new DailyMissionsDetails();

            currentMissionInfo.missionId = missionData.ObjectId;
            currentMissionInfo.missionTime = missionData.Get<DateTime>("missionTime");
            currentMissionInfo.missionType = (DailyMissionTypes)missionData.Get<int>("missionType");
            currentMissionInfo.missionDescription = missionData.Get<string>("missionDesc");
            currentMissionInfo.active = missionData.Get<bool>("missionActive");
            currentMissionInfo.missionReward = (DailyMissionReward)missionData.Get<int>("missionRewardType");
            currentMissionInfo.missionRewardAmount = missionData.Get<int>("missionRewardAmount");
            currentMissionInfo.missionGoal = missionData.Get<int>("missionGoal");

            Debug.Log(currentMissionInfo.missionType);

            missionDetailsAvailble = true;
			
			//Just set the current day to this
			SetDailyMissionDay(currentMissionInfo.missionId);

            //When this is finished, call next action
            if (DailyMissionRecieved != null)
            {
                DailyMissionRecieved();
            }

        }

        yield return null;

    }


    /// <summary>
    /// To Check if the user has finished any mission today
    /// </summary>
    private void CheckUserTodaysMissionFinished()
    {
        StartCoroutine(GetUserFinishedMissionRewardInfo());
    }

    /// <summary>
    /// To Check if the user has finished any mission today
    /// </summary>
    private IEnumerator GetUserFinishedMissionRewardInfo()
    {
        //Get the User Finished Mission Data
        ParseQuery<ParseObject> query = ParseObject.GetQuery(playerMissionsTable)
								.WhereEqualTo("missionSuccess", true)
			.WhereEqualTo("deviceId", deviceID)
			.WhereEqualTo("rewardCollected", false);

        Task<ParseObject> parseCall = query.FirstAsync();

        while (!parseCall.IsCompleted) { yield return new WaitForSeconds(0.2f); }

        if (!parseCall.IsFaulted && !parseCall.IsCanceled)
        {
            ParseObject playerMissionData = parseCall.Result;

            currentUserActiveMissioninfo = new DailyMissionsUserDetails();

            currentUserActiveMissioninfo.rowId = playerMissionData.ObjectId;
            currentUserActiveMissioninfo.deviceId = playerMissionData.Get<string>("deviceId");
            currentUserActiveMissioninfo.missionId = playerMissionData.Get<string>("missionId");
            currentUserActiveMissioninfo.missionStarted = playerMissionData.Get<bool>("missionStarted");
            currentUserActiveMissioninfo.missionSuccess = playerMissionData.Get<bool>("missionSuccess");
            currentUserActiveMissioninfo.rewardCollected = playerMissionData.Get<bool>("rewardCollected");

            // The row may be an earlier day's mission: its reward type and amount are the ones paid.
            Task<ParseObject> rewardCall = ParseObject.GetQuery("DailyMissions").GetAsync(currentUserActiveMissioninfo.missionId);

            while (!rewardCall.IsCompleted) { yield return new WaitForSeconds(0.2f); }

            if (!rewardCall.IsFaulted && !rewardCall.IsCanceled)
            {
                currentMissionInfo.missionReward = (DailyMissionReward)rewardCall.Result.Get<int>("missionRewardType");
                currentMissionInfo.missionRewardAmount = rewardCall.Result.Get<int>("missionRewardAmount");
            }

            missionDetailsAvailble = true;


            Debug.Log(currentUserActiveMissioninfo.rowId);
            Debug.Log("Collect Reward");

            playerRewardPending = true;

            if (DailyPendingRewardRecieved != null)
            {
                DailyPendingRewardRecieved();
            }

        }
        else
        {
            //since not pending rewards, we check if the daily mission exists in the players table
            StartCheckPlayerMissionExists();

        }

        yield return null;
    }

    /// <summary>
    /// Check if player mission exists
    /// </summary>
    private void StartCheckPlayerMissionExists()
    {
        StartCoroutine(CheckPlayerMissionExists());
    }

    /// <summary>
    /// To check if we have the player mission in the player's mission
    /// </summary>
    private IEnumerator CheckPlayerMissionExists()
    {

        // When this device has already finished today's mission, nothing is fetched or created, so
        // progress tracking stays off.
        if (!TodaysDailyMissionFinished())
        {
            // Today's mission is not finished: a finish of an earlier day or a failed finish save
            // no longer stops its progress.
            dailyMissionFinished = false;

            //Get User Table, Daily Mission for Today and Device ID is the requriments.
            ParseQuery<ParseObject> query = ParseObject.GetQuery(playerMissionsTable).WhereEqualTo("deviceId", deviceID)
                                    .WhereEqualTo("missionId", currentMissionInfo.missionId);

            Task<int> parseCall = query.CountAsync();

            while (!parseCall.IsCompleted) { yield return new WaitForSeconds(0.2f); }

            if (!parseCall.IsFaulted && !parseCall.IsCanceled)
            {
                int missionCount = parseCall.Result;

                if (missionCount > 0)
                {
                    //We Have a Mission for this user

					Debug.Log("Mission Already Started");

					// This flag is set before the events fire because every ProcessMission method
					// requires it.
					dailyMissionStartedPlay = true;

                    //Call Event to check for mission
                    if (DailyMissionExistsRecieved != null)
                    {
                        DailyMissionExistsRecieved();
                    }

                }
                else
                {
                    //No Mission for this user so we create one

					Debug.Log("Create a new mission");

					dailyMissionStartedPlay = true;

                    //With this object name
                    ParseObject currentMission = new ParseObject(playerMissionsTable);

                    //Mission Id
                    currentMission["deviceId"] = deviceID;
                    currentMission["missionId"] = currentMissionInfo.missionId;
                    currentMission["missionSuccess"] = false;
                    currentMission["missionStarted"] = true;
                    currentMission["rewardCollected"] = false;
                    currentMission["deviceType"] = "Android";

                    //now lets make it save
                    Task savetask = currentMission.SaveAsync();

					//Whenever first started to play, reset the goal reached
					ResetReachedGoal();

					//Reset the Todays Daily Mission Finish
					ResetTodayMissionFinished();

                    //too show the goal bar first.
                    yield return new WaitForSeconds(1f);

                    // The active row is read only once the save that creates it has finished.
                    while (!savetask.IsCompleted) { yield return new WaitForSeconds(0.2f); }

                    //Now we assign the active mission data
                    if (DailyMissionDoesntExistsRecieved != null)
                    {
                        DailyMissionDoesntExistsRecieved();
                    }

                }
            }

        }

        yield return null;
    }



    /// <summary>
    /// Start Get User Player Mission Data
    /// </summary>
    private void GetActivePlayerDailyMissionData()
    {

        //Get Player Mission Data
        ParseQuery<ParseObject> query = ParseObject.GetQuery(playerMissionsTable).WhereEqualTo("missionSuccess", false)
                                .WhereEqualTo("deviceId", deviceID)
                                .WhereEqualTo("rewardCollected", false)
                                .WhereEqualTo("missionId", currentMissionInfo.missionId);
        // This continuation runs on a task thread, not Unity's main thread, so the row is filled
        // first and handed over whole. If the query faults, the error is logged and
        // currentUserActiveMissioninfo stays as it was.
        query.FirstAsync().ContinueWith(t =>
        {
            if (t.IsFaulted || t.IsCanceled)
            {
                Debug.LogError("Error: Did not get player mission data " + t.Exception);
                return;
            }

            ParseObject playerMissionData = t.Result;

            DailyMissionsUserDetails activeMissionInfo = new DailyMissionsUserDetails();
            activeMissionInfo.rowId = playerMissionData.ObjectId;
            activeMissionInfo.deviceId = playerMissionData.Get<string>("deviceId");
            activeMissionInfo.missionId = playerMissionData.Get<string>("missionId");
            activeMissionInfo.missionStarted = playerMissionData.Get<bool>("missionStarted");
            activeMissionInfo.missionSuccess = playerMissionData.Get<bool>("missionSuccess");
            activeMissionInfo.rewardCollected = playerMissionData.Get<bool>("rewardCollected");
            currentUserActiveMissioninfo = activeMissionInfo;

            Debug.Log("Player Mission Data Ready");

        });

    }

    /// <summary>
    /// To Convert the Date time to a proper day we need
    /// </summary>
    /// <param name="sTime"></param>
    /// <returns></returns>
    private DateTime ConvertDateTimeToDay(DateTime sTime)
    {
        // Kind is left unspecified, so the midnight value matches the server's missionTime only if
        // both sides use the same clock.
        return new System.DateTime(sTime.Year, sTime.Month, sTime.Day, 0, 0, 0);
    }

    /// <summary>
    /// Call this function to collect reward
    /// </summary>
    private void CollectReward()
    {
        StartCoroutine(RewardCollectProcess());
    }

    /// <summary>
    /// Reward collect Process
    /// </summary>
    private IEnumerator RewardCollectProcess()
    {
        // All three flags must be set: a pending reward, an online connection, and loaded mission
        // details.
        if (playerRewardPending && connectedOnline && missionDetailsAvailble)
        {
            ParseQuery<ParseObject> query = ParseObject.GetQuery(playerMissionsTable).WhereEqualTo("missionSuccess", true)
                                    .WhereEqualTo("deviceId", deviceID)
                                    .WhereEqualTo("rewardCollected", false)
                                    .WhereEqualTo("missionId", currentUserActiveMissioninfo.missionId);

            Task<ParseObject> parseCall = query.FirstAsync();

            while (!parseCall.IsCompleted) { yield return new WaitForSeconds(0.2f); }

            if (!parseCall.IsFaulted && !parseCall.IsCanceled)
            {
                ParseObject missionData = parseCall.Result;

                //Collect the reward
                missionData["rewardCollected"] = true;

                // The save is not awaited, so the currency is granted even if marking the row
                // collected fails later; GetReward pays a pending reward once.
                missionData.SaveAsync();

                GetReward();

                Debug.Log("Reward Collected for Mission");
            }

        }

        yield return null;
    }

    /// <summary>
    /// Actual function to get the reward
    /// </summary>
    private void GetReward()
    {
        if (playerRewardPending && connectedOnline && missionDetailsAvailble)
        {
            // The type and amount were set from the collected row's mission when it was found.
            switch (currentMissionInfo.missionReward)
            {
                case DailyMissionReward.GEMS:
                    GlobalData.Instance.Diamonds += currentMissionInfo.missionRewardAmount;
                    if (DailyMissionRewardCollected != null)
                    {
                        DailyMissionRewardCollected();
                    }
                    break;
                case DailyMissionReward.GOLD:
                    GlobalData.Instance.Coins += currentMissionInfo.missionRewardAmount;
                    if (DailyMissionRewardCollected != null)
                    {
                        DailyMissionRewardCollected();
                    }
                    break;
            }
            playerRewardPending = false;

        }
        Debug.Log("Give Reward Logic ");
    }

    /// <summary>
    /// PAssing the variables we need to check for
    /// In the end we will check if The user has currently done any mission
    /// </summary>
    /// <param name="missionToCheck"></param>
    /// <param name="addValue"></param>
    public void PlayerDailyMissionProcess(DailyMissionTypes missionToCheck, int addValue)
    {
        // Progress counts only after today's mission has loaded and before it has been marked
        // finished in this session.
        if (currentMissionInfo != null && dailyMissionFinished==false)
        {

            if(currentMissionInfo.missionType == missionToCheck)
            {
                if(currentUserActiveMissioninfo != null)
                {

					// The first event of a session with an unstarted row clears the stored count,
					// then marks the row as started locally only.
					if(currentUserActiveMissioninfo.missionStarted == false)
					{

						ResetReachedGoal();

						//update missionStarted has been started
						if (currentUserActiveMissioninfo != null && currentUserActiveMissioninfo.missionStarted == false)
						{
							currentUserActiveMissioninfo.missionStarted = true;
						}

					}

					// All five mission types share the same counting logic; only the log message
					// differs.
					if(currentUserActiveMissioninfo.missionStarted == true){

					//Okay the active mission is the same as we checking. So lets check
						switch (missionToCheck)
						{
							case DailyMissionTypes.COLLECT:

								ProcessMissionCOLLECT(addValue);

								Debug.Log("Check Collect Mission");

								break;


							case DailyMissionTypes.NEARMISS:

								ProcessMissionNEARMISS(addValue);

								Debug.Log("Check Near Miss Mission");

								break;


							case DailyMissionTypes.JUMPS:

								ProcessMissionJUMPS(addValue);

								Debug.Log("Check Jump Mission");

								break;


							case DailyMissionTypes.DISTANCE:

								ProcessMissionDISTANCE(addValue);

								Debug.Log("Check Distance Mission");

								break;


							case DailyMissionTypes.DESTROY:

								ProcessMissionDESTROY(addValue);

								Debug.Log("Check Destroy Mission");

								break;
						}

					}

                }
            }

        }
    }

    /// <summary>
    /// Process To calculate the mission COLLECT we need to check
    /// </summary>
    private void ProcessMissionCOLLECT(int addedValue)
    {
        //init a finalgoal var
        int finalGoalReached = 0;

        // The stored count increases even when a goal is reached, and the dailyMissionFinished
        // flag stops double counting until the coroutine below completes.
        if (connectedOnline && missionDetailsAvailble && dailyMissionStartedPlay && dailyMissionFinished==false)
        {

			UpdateReachedGoal(addedValue);

			finalGoalReached = CurrentReachedGoal();

			Debug.Log("Final Goal " + finalGoalReached.ToString() + " Mission Goal " + currentMissionInfo.missionGoal);

            // Reaching or passing the goal finishes the mission. For example with a goal of 10, a
            // count of 8 plus 3 gives 11 and finishes it.
            if (finalGoalReached >= currentMissionInfo.missionGoal)
            {
                // The flag is set before the coroutine starts so further events in the same frame
                // cannot start a second finish.
                dailyMissionFinished = true;

                //Mission Is Done!
                StartCoroutine(DailyMissionFinished());


				Debug.Log("Daily Mission Finished");
                
            }

        }
    }

    /// <summary>
    /// Process To calculate the mission NEARMISS we need to check
    /// </summary>
    private void ProcessMissionNEARMISS(int addedValue)
    {
        //init a finalgoal var
        int finalGoalReached = 0;

		if (connectedOnline && missionDetailsAvailble && dailyMissionStartedPlay && dailyMissionFinished==false)
        {

			UpdateReachedGoal(addedValue);

			finalGoalReached = CurrentReachedGoal();

			Debug.Log("Final Goal " + finalGoalReached.ToString() + " Mission Goal " + currentMissionInfo.missionGoal);

			if (finalGoalReached >= currentMissionInfo.missionGoal)
            {
                dailyMissionFinished = true;

                //Mission Is Done!
                StartCoroutine(DailyMissionFinished());

                Debug.Log("Daily Mission Finished");

            }

        }
    }

    /// <summary>
    /// Process To calculate the mission JUMPS we need to check
    /// </summary>
    private void ProcessMissionJUMPS(int addedValue)
    {
        //init a finalgoal var
        int finalGoalReached = 0;

		if (connectedOnline && missionDetailsAvailble && dailyMissionStartedPlay && dailyMissionFinished==false)
        {

			UpdateReachedGoal(addedValue);

			finalGoalReached = CurrentReachedGoal();

			Debug.Log("Final Goal " + finalGoalReached.ToString() + " Mission Goal " + currentMissionInfo.missionGoal);

			if (finalGoalReached >= currentMissionInfo.missionGoal)
            {
                dailyMissionFinished = true;

                //Mission Is Done!
                StartCoroutine(DailyMissionFinished());

                Debug.Log("Daily Mission Finished");

            }

        }
    }

    /// <summary>
    /// Process To calculate the mission DISTANCE we need to check
    /// </summary>
    private void ProcessMissionDISTANCE(int addedValue)
    {
        //init a finalgoal var
        int finalGoalReached = 0;

		if (connectedOnline && missionDetailsAvailble && dailyMissionStartedPlay && dailyMissionFinished==false)
        {

            UpdateReachedGoal(addedValue);

			finalGoalReached = CurrentReachedGoal();

			Debug.Log("Final Goal " + finalGoalReached.ToString() + " Mission Goal " + currentMissionInfo.missionGoal);

			if (finalGoalReached >= currentMissionInfo.missionGoal)
            {
                dailyMissionFinished = true;

                //Mission Is Done!
                StartCoroutine(DailyMissionFinished());

                Debug.Log("Daily Mission Finished");

            }

        }
    }

    /// <summary>
    /// Process To calculate the mission DESTROY we need to check
    /// </summary>
    private void ProcessMissionDESTROY(int addedValue)
    {
        //init a finalgoal var
        int finalGoalReached = 0;

        if (connectedOnline && missionDetailsAvailble && dailyMissionStartedPlay && dailyMissionFinished==false)
        {

            UpdateReachedGoal(addedValue);

			finalGoalReached = CurrentReachedGoal();

			Debug.Log("Final Goal " + finalGoalReached.ToString() + " Mission Goal " + currentMissionInfo.missionGoal);

			if (finalGoalReached >= currentMissionInfo.missionGoal)
            {
                dailyMissionFinished = true;

                //Mission Is Done!
                StartCoroutine(DailyMissionFinished());

                Debug.Log("Daily Mission Finished");

            }

        }
    }

    /// <summary>
    /// when the daily mission is actually done
    /// </summary>
    private IEnumerator DailyMissionFinished()
    {

		// This runs only after a process method has set dailyMissionFinished to true.
		if (connectedOnline && missionDetailsAvailble && dailyMissionStartedPlay && dailyMissionFinished)
        {
            //Update the details and 
            ParseQuery<ParseObject> query = ParseObject.GetQuery(playerMissionsTable).WhereEqualTo("missionSuccess", false)
                                    .WhereEqualTo("deviceId", deviceID)
                                    .WhereEqualTo("rewardCollected", false)
                                    .WhereEqualTo("missionId", currentMissionInfo.missionId);

            Task<ParseObject> parseCall = query.FirstAsync();

            while (!parseCall.IsCompleted) { yield return new WaitForSeconds(0.2f); }

            // If no unfinished row exists or the save fails, the finished marker is not stored, so
            // a later session can count progress again.
            if (!parseCall.IsFaulted && !parseCall.IsCanceled)
            {
                ParseObject missionData = parseCall.Result;

                missionData["missionSuccess"] = true;

                Task saveCall = missionData.SaveAsync();

                while (!saveCall.IsCompleted) { yield return new WaitForSeconds(0.2f); }

                if (!saveCall.IsFaulted && !saveCall.IsCanceled && currentUserActiveMissioninfo != null)
                {
					//update missionStarted has been started
					if (currentUserActiveMissioninfo.missionStarted == false)
					{
					    currentUserActiveMissioninfo.missionStarted = true;
					}

                    if (DailyMissionSuccess != null)
                    {
                        DailyMissionSuccess();
                    }

					// The finished marker is written only after the server save succeeds. Its
					// value is today's mission id, which TodaysDailyMissionFinished compares with
					// DailyMissionToday.
					SetTodayMissionFinished(true);

                    Debug.Log("Update Record Mission Finished");

                }

            }

        }

        yield return null;
    }

    /// <summary>
    /// To update the mission start
    /// </summary>
    private void UpdatePlayerDailyMissionStart()
    {
        if (connectedOnline && missionDetailsAvailble && dailyMissionStartedPlay && dailyMissionFinished==false)
        {
            //Update the details and 
            ParseQuery<ParseObject> query = ParseObject.GetQuery(playerMissionsTable).WhereEqualTo("missionSuccess", false)
                                    .WhereEqualTo("deviceId", deviceID)
                                    .WhereEqualTo("rewardCollected", false)
                                    .WhereEqualTo("missionId", currentMissionInfo.missionId);
            query.FirstAsync().ContinueWith(t =>
            {
                if (t.IsFaulted || t.IsCanceled)
                {
                    Debug.LogError("Error: Did not get player mission data " + t.Exception);
                    return;
                }

                ParseObject missionData = t.Result;

                //Mission started
                missionData["missionStarted"] = true;

                //save the query
                missionData.SaveAsync();

            });

            Debug.Log("Update Record Mission Finished");

        }
    }

    /// <summary>
    /// To Reset Total Goal.
    /// </summary>
    private void ResetReachedGoal()
    {
        PlayerPrefs.DeleteKey("DailyGoal");

        Debug.Log("Goal Reached Reseted");
    }

    /// <summary>
    /// To Update the Total Goal with each achievment
    /// </summary>
    /// <param name="dailyGoal"></param>
    private void UpdateReachedGoal(int dailyGoal)
    {
        // A missing key reads as 0, so the first update stores just the added value. This is a
        // plain int sum with no overflow check.
        PlayerPrefs.SetInt("DailyGoal",PlayerPrefs.GetInt("DailyGoal") + dailyGoal);
    }

    /// <summary>
    /// Returns the Total Goal reached so far
    /// </summary>
    public int CurrentReachedGoal()
    {
        return PlayerPrefs.GetInt("DailyGoal",0);
    }

	/// <summary>
	/// To check if the player finished todays daily mission. Tried to avoid multiple times we finish a daily mission
	/// </summary>
	/// <returns><c>true</c>, if daily mission finished was todayse, <c>false</c> otherwise.</returns>
	public bool TodaysDailyMissionFinished()
	{
		if(PlayerPrefs.HasKey("DailyMissionFinished")){

			// The mission counts as finished only if the stored finished id equals today's stored
			// mission id, so a finish from an earlier day no longer matches once a new day's id is
			// stored.
			if(PlayerPrefs.GetString("DailyMissionFinished") == PlayerPrefs.GetString("DailyMissionToday")){

				return true;

			}else{

				return false;

			}

		}else{

			return false;

		}
	}

	/// <summary>
	/// Sets the daily misssion finished for today
	/// </summary>
	/// <param name="success">If set to <c>true</c> success.</param>
	public void SetTodayMissionFinished(bool success)
	{
		if(success == true){
			PlayerPrefs.SetString("DailyMissionFinished",currentMissionInfo.missionId);
		}
	}

	/// <summary>
	/// Resets the today mission finished for todays day.
	/// </summary>
	public void ResetTodayMissionFinished()
	{
		PlayerPrefs.DeleteKey("DailyMissionFinished");
	}

	/// <summary>
	/// Determines if this is daily mission day the specified missionDay.
	/// </summary>
	/// <returns><c>true</c> if this instance is daily mission day the specified missionDay; otherwise, <c>false</c>.</returns>
	/// <param name="missionDay">Mission day.</param>
	public bool IsDailyMissionDay(DateTime missionDay)
	{
		if(PlayerPrefs.HasKey("DailyMissionToday")){

			// The missionDay argument is ignored; only the stored id is compared with the loaded
			// mission id, so currentMissionInfo must not be null.
			if(PlayerPrefs.GetString("DailyMissionToday") == currentMissionInfo.missionId){

				return true;

			}else{

				return false;
			}

		}else{
			return false;
		}
	}

	/// <summary>
	/// Sets the daily mission day.
	/// </summary>
	/// <param name="mId">M identifier.</param>
	public void SetDailyMissionDay(string mId)
	{
		if(mId != string.Empty){
			// The argument only guards the call; the value stored is always
			// currentMissionInfo.missionId.
			PlayerPrefs.SetString("DailyMissionToday",currentMissionInfo.missionId);
		}
	}

	/// <summary>
	/// Resets the daily mission day for testing purposes only. should not be used for any productionpurposes.
	/// </summary>
	public void ResetDailyMissionDay()
	{
		PlayerPrefs.DeleteKey("DailyMissionToday");
	}

}

public class DailyMissionsDetails
{
    /// <summary>
    /// Daily Mission Id
    /// </summary>
    public string missionId;

    /// <summary>
    /// Daily Mission Time
    /// </summary>
    public DateTime missionTime;

    /// <summary>
    /// The Type of Mission
    /// </summary>
    public DailyMissionTypes missionType;

    /// <summary>
    /// Mission Description
    /// </summary>
    public string missionDescription;

    /// <summary>
    /// If Mission is Active
    /// </summary>
    public bool active;

    /// <summary>
    /// To See if the Mission is done
    /// </summary>
    public bool activeUserFinished;

    /// <summary>
    /// The Reward for this Daily Mission
    /// </summary>
    public DailyMissionReward missionReward;

    /// <summary>
    /// The amount of reward the user will get
    /// </summary>
    public int missionRewardAmount;

    /// <summary>
    /// The goal the player needs to reach
    /// </summary>
    public int missionGoal;
}
