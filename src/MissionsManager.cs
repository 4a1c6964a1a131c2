/*
 * Tracks the three missions of the active mission set and persists their progress in PlayerPrefs.
 * Awake keeps a single instance across scenes, and Start loads the saved flags and totals, picks
 * the set through Utils.GetMissionsSet and checks whether it is already complete. StartChecking
 * snapshots the stored totals and runs a per-frame coroutine. It tests each unfinished mission
 * against the distance, time and action counters written by other code. When all three are
 * finished the set is flagged and checking stops, and RewardSet then pays the reward and moves to
 * the next set.
 */
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MissionsManager : MonoBehaviour {

   
    private const string _MISSION_FINSHED_KEY = "Mission_Finished_";
    private const string _MISSION_CURRENTSET_KEY = "Missions_Current_Set_";
    private const string _MISSION_FINISHED_SET = "Missnions_Set_Is_Finished";
    private const string _MISSION_TOTAL_KEY = "Missions_Total_";
    /// <summary>
    /// Per-mission finished flags for indexes 0..2, mirrored in PlayerPrefs under the finished key
    /// plus the index.
    /// </summary>
    private bool[] missionFinished = new bool[3];
    /// <summary>
    /// Cumulative counts for Total missions by action, holding only actions that have a saved key;
    /// GetMissionTotal reads a missing action as -1.
    /// </summary>
    private Dictionary<M_Action, int> missionTotal = new Dictionary<M_Action, int>();
    private Dictionary<M_Action, int> runStartTotals = new Dictionary<M_Action, int>();
    private int missionCurrentSet;
    public int MissionCurrentSet
    {
        get
        {
            return missionCurrentSet;
        }
        set
        {
            PlayerPrefs.SetInt(_MISSION_CURRENTSET_KEY, value);
            missionCurrentSet = value;
        }
    }
    /// <summary>
    /// Uses Add to fill missionTotal, so it must run only once per instance; a second call would
    /// throw on an existing key.
    /// </summary>
    private void InitKeysValyes()
    {
        PlayerPrefs.Save();
        missionCurrentSet = PlayerPrefs.GetInt(_MISSION_CURRENTSET_KEY, 0);
        isMissionSetFinished = _MISSION_FINISHED_SET.GetBool(false);
        for (int i = 0; i < 3; i++)
        {
            missionFinished[i] = (_MISSION_FINSHED_KEY + i).GetBool(false);
        }
        foreach (M_Action _action in Enum.GetValues(typeof(M_Action)))
        {
            if (PlayerPrefs.HasKey(_MISSION_TOTAL_KEY + _action))
            {
                missionTotal.Add(_action, PlayerPrefs.GetInt(_MISSION_TOTAL_KEY + _action));
            }
        }

    }
    private bool GetMissionFinished(int index)
    {
        return missionFinished[index];
    }
    private void SetMissionFinished(int index, bool valueToSet)
    {
        missionFinished[index] = valueToSet;
        (_MISSION_FINSHED_KEY + index).SetBool(valueToSet);
    }
    private int GetMissionTotal(M_Action action)
    {
        if (!missionTotal.ContainsKey(action))
        {
            // -1 stands for no stored total, both for never-saved actions and after a finished
            // Total mission resets its count.
            return -1;
        }
        return missionTotal[action];
    }
    private void SetMissionTotal(M_Action action, int valueToSet)
    {
        PlayerPrefs.SetInt(_MISSION_TOTAL_KEY + action.ToString(), valueToSet);
        missionTotal[action] = valueToSet;
    }
    private bool isMissionSetFinished;

    public bool IsMissionSetFinished
    {
        get
        {
            return isMissionSetFinished;
        }
        set
        {
            isMissionSetFinished = value;
            _MISSION_FINISHED_SET.SetBool(value);
        }
    }

    [HideInInspector]
    public int distance;

    [HideInInspector]
    public int time;

    [HideInInspector]
    public int driftScore;

    [HideInInspector]
    public int coinsCount;

    [HideInInspector]
    public int nearMissCount;

    [HideInInspector]
    public int hitCount;

    [HideInInspector]
    public int spinCount;

    [HideInInspector]
    public int JumpCount;

    [HideInInspector]
    public int crashed;

    [HideInInspector]
    public int scoreTotal;

    /// <summary>
    /// Indexes the coroutine skips; loaded from the saved flags in Start and cleared when the whole
    /// set is finished.
    /// </summary>
    List<int> finishedMissions = new List<int>();

    delegate bool M_Conditions(Mission m);



    private bool checkMissions;

    public int currentActiveSet;

    private MissionSet ms;

    /// <summary>
    /// Rebuilt and cleared on every ActionCheck call; it must be empty on entry because
    /// Dictionary.Add throws on a key already present.
    /// </summary>
    Dictionary<M_Action, int> Action_Goal = new Dictionary<M_Action, int>();

    private static MissionsManager instance;
	void Awake ()
    {
        // Any later copy, such as one in a reloaded scene, destroys itself; only the first
        // registers with GlobalData and survives scene loads.
        if (instance)
        {
            Destroy(gameObject);
            return;
        }

        else
        {
            instance = this;
            GlobalData.Instance.mm = this;
            DontDestroyOnLoad(gameObject);
        }
	}
	void Start () {
        InitKeysValyes();
        RestActionGoalValues();
        finishedMissions=  GetFinishedMissionsIDs();
        // Checking here flags a set finished in an earlier session without running the coroutine.
        ms = GetActiveMissionsSet();

        CheckForFinishedSet();
	}

    public int RewardValue
    {
        get
        {
            return ms.rewardValue;
        }
    }

    public int SetID
    {
        get
        {
            return PlayerPrefs.GetInt(_MISSION_CURRENTSET_KEY);
        }
    }
	

    public MissionSet GetActiveMissionsSet()
    {
        return Utils.GetMissionsSet(MissionCurrentSet);
    }

    public List<int> GetFinishedMissionsIDs()
    {
        List<int> finishedIds = new	List<int>();

        for (int i = 0; i < 3; i++)
        {
            if (GetMissionFinished(i))
                finishedIds.Add(i);
        }

        return finishedIds;
    }

    /// <summary>
    /// Records the mission both in the saved flags and in the in-memory list so the coroutine skips
    /// it from the next pass, then flushes PlayerPrefs.
    /// </summary>
    private void FinishMission(int mID)
    {
        SetMissionFinished(mID, true);
        finishedMissions.Add(mID);
        CheckForFinishedSet();
        PlayerPrefs.Save();
    }

    private void CheckForFinishedSet()
    {
        // Walks indexes in order and stops at the first unfinished one, so reaching index 2 means
        // all three are done; flags true, false, true break at 1 and leave the set open.
        for (int i = 0; i < 3; i++)
        {
            if (GetMissionFinished(i))
            {
                if (i >= 2)
                {
                    IsMissionSetFinished = true;
                    this.StopChecking();
                    finishedMissions.Clear();
                }
            }
            else
                break;

        }
    }

    /// <summary>
    /// MissionCurrentSet++ goes through the setter, so the new set index is saved; ms keeps the old
    /// set until StartChecking or Start reloads it.
    /// </summary>
    public void RewardSet()
    {
        GlobalData.Instance.Diamonds += ms.rewardValue;
        MissionCurrentSet++;
        IsMissionSetFinished = false;
        for (int i = 0; i < 3; i++)
        {
            SetMissionFinished(i, false);
        }
    }

    public void StartChecking()
    {
        // A copy rather than a reference, so writes to missionTotal during the run do not change
        // the base that ActionCheck adds to.
        runStartTotals = new Dictionary<M_Action, int>(missionTotal);
        checkMissions = true;
        ms = GetActiveMissionsSet();
        StartCoroutine(CheckActiveMissions());
    }

    public void StopChecking()
    {
        checkMissions = false;
    }


    IEnumerator CheckActiveMissions()
    {

        foreach (Mission m in ms.missionsInSet)
        {
            
        }
        // Order matters: distance and time are tested first and the loop breaks at the first
        // failure, so ActionCheck, which writes Total counts, runs only when both pass.
        List<M_Conditions> conditions = new List<M_Conditions>();
        conditions.Add(DistanceCheck);
        conditions.Add(TimeCheck);
        conditions.Add(ActionCheck);
        ;
        while (checkMissions)
        {
            for (int i = 0; i < 3; i++)
            {
                if (finishedMissions.Contains(i))
                {
                    continue;
                }

                // Counts down so a mission finishes only when the last condition passes; with
                // three conditions the counter reaches 0 only on ActionCheck.
                int numberOfConditions = conditions.Count;
                foreach (M_Conditions condition in conditions)
                {
                    numberOfConditions--;
                    if (condition.Invoke(ms.missionsInSet[i]))
                    {
						if(numberOfConditions<=0){
						Debug.Log("Finish Mission : " +ms.missionsInSet[i].action.ToString());
						FinishMission(i);
					}
                    }
                    else
                        break;
                }
            }
            // Yields once per frame; StopChecking takes effect when the while condition is next
            // tested.
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Bounds are strict: with distanceAfter 100 and distanceBefore 500, Both passes at 300 and
    /// fails at 100 or 500. Any other enum value falls through to false.
    /// </summary>
    bool DistanceCheck(Mission mission)
    {
        switch (mission.distanceType)
        {
            case M_Distance.Neither:
                return true;

            case M_Distance.After:
                if (distance > mission.distanceAfter)
                    return true;
                break;

            case M_Distance.Before:
                if (distance < mission.distanceBefore)
                    return true;
                break;

            case M_Distance.Both:
                if (distance < mission.distanceBefore && distance > mission.distanceAfter)
                    return true;
                break;
        }

        return false;

    }
 
    /// <summary>
    /// Same strict-bound rules as DistanceCheck, applied to time.
    /// </summary>
    bool TimeCheck(Mission mission)
    {
        switch (mission.timeType)
        {
            case M_Time.Neither:
                return true;

            case M_Time.After:
                if (time > mission.timeAfter)
                    return true;
                break;

            case M_Time.Before:
                if (time < mission.timeBefore)
                    return true;
                break;

            case M_Time.Both:
                if (time < mission.timeBefore && time > mission.timeAfter)
                    return true;
                break;
        }

        return false;
    }

    bool ActionCheck(Mission mission)
    {
       

        // Snapshot of this run's counters keyed by action; every return path below clears it
        // again.
        Action_Goal.Add(M_Action.Drift, driftScore);
        Action_Goal.Add(M_Action.NearMiss, nearMissCount);
        Action_Goal.Add(M_Action.Hit, hitCount);
        Action_Goal.Add(M_Action.Jump, JumpCount);
        Action_Goal.Add(M_Action.Spin, spinCount);
        Action_Goal.Add(M_Action.Crash, crashed);
        Action_Goal.Add(M_Action.Coins, coinsCount);
        Action_Goal.Add(M_Action.Score, scoreTotal);

        switch (mission.lifeSpawnType)
        {
            case M_LifeSpawn.Life:
                // A Life mission with no action passes as soon as distance and time pass.
                if (mission.action == M_Action.None)
                {
                    Action_Goal.Clear();
                    return true;
                }



                // Life missions count only this run: a goal of 10 near misses needs nearMissCount
                // of at least 10.
                if (mission.goal <= Action_Goal[mission.action])
                {
                    Action_Goal.Clear();
                    return true;
                }
                break;

            case M_LifeSpawn.Total:
                // The stored total is the one before this run plus this run's count, so each
                // check of the same run writes the same value.
                int totalBeforeRun;
                runStartTotals.TryGetValue(mission.action, out totalBeforeRun);
                // Mathf.Max turns the -1 marker into 0. With 40 before the run and driftScore 25
                // this stores 65, and a goal of 60 then passes.
                SetMissionTotal(mission.action, Mathf.Max(totalBeforeRun, 0) + Action_Goal[mission.action]);


                Action_Goal[mission.action] = GetMissionTotal(mission.action);

                if (mission.goal <= Action_Goal[mission.action])
                {
                    // Resets the count to -1 once the goal is met, so the next mission for this
                    // action starts from 0.
                    SetMissionTotal(mission.action, -1);
                    Action_Goal.Clear();
                    return true;
                }
                break;

        }



        Action_Goal.Clear();
        return false;
    }

    /// <summary>
    /// Clears only the action counters; distance and time are left as they are.
    /// </summary>
    void RestActionGoalValues()
    {
        driftScore = 0;
        coinsCount = 0;
        nearMissCount = 0;
        hitCount = 0;
        spinCount = 0;
        JumpCount = 0;
        crashed = 0;
        scoreTotal = 0;
    }
}
