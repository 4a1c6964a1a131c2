/*
 * While enabled, listens to the static DailyMissionSuccess event; each success raises the
 * notification to y 0.5, enables the small renderer and lowers it to y -10 five seconds later.
 */
using UnityEngine;

public class DailyMIssionStageGUI : MonoBehaviour
{
	public DailyMissions dailyMissions;

	public Transform missionNotificationSuccess;

	public Renderer smallNotificationRenderer;

	private void OnEnable()
	{
		DailyMissions.DailyMissionSuccess += new DailyMissions.DailyMissionFinishedHandler(this.ShowNotice);
	}

	private void OnDisable()
	{
		// Removing an equal delegate unhooks this object, so the static event stops calling it.
		DailyMissions.DailyMissionSuccess -= new DailyMissions.DailyMissionFinishedHandler(this.ShowNotice);
	}

	private void ShowNotice()
	{
		this.missionNotificationSuccess.localPosition = new Vector3(0f, 0.5f, -50f);
		this.smallNotificationRenderer.enabled = true;
		base.Invoke("HideNotice", 5f);
	}

	private void HideNotice()
	{
		this.missionNotificationSuccess.localPosition = new Vector3(0f, -10f, -50f);
	}
}
