using System;

/// <summary>
/// Holds one mission row as read from the backend by DailyMissionIssue.
/// </summary>
public class DailyMissionsDetails
{
	public string missionId;

	public DateTime missionTime;

	public DailyMissionTypes missionType;

	public string missionDescription;

	public bool active;

	public DailyMissionReward missionReward;

	public int missionRewardAmount;

	public int missionGoal;
}
