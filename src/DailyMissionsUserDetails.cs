/// <summary>
/// Plain data holder with three string ids and three status flags, and no behavior.
/// </summary>
public class DailyMissionsUserDetails
{
	public string rowId;

	public string deviceId;

	public string missionId;

	public bool missionStarted;

	public bool missionSuccess;

	public bool rewardCollected;
}
