using UnityEngine;
using System.Collections.Generic;
using ArabicSupport;

/// <summary>
/// The Missions menu: the current set's titles, the finished missions checked, the set's number
/// and reward. A finished set is rewarded when the menu shows it, and the next set is shown.
/// </summary>
public class MissionsMenus : MonoBehaviour {
	
	
	MissionsManager mm;
	
	public tk2dTextMesh[] missionsTitles;
	public GameObject[] missionsCheck;
	public tk2dTextMesh setNumber;
	public tk2dTextMesh setReward;
	
	MissionSet currentMissionSet;
	List<int> finished_m_id;
	// Use this for initialization
	void Start () {
		mm = GlobalData.Instance.mm;
	}
	
	void DisplayMissions()
	{
		if (mm.IsMissionSetFinished)
			mm.RewardSet();
		currentMissionSet = mm.GetActiveMissionsSet();
		finished_m_id = mm.GetFinishedMissionsIDs();
		for (int i = 0; i < missionsTitles.Length; i++)
		{
			if (PlayerPrefs.GetString("Language", "Arabic") == "Arabic")
				missionsTitles[i].text = ArabicFixer.Fix(currentMissionSet.missionsInSet[i].arabicTitle);
			else
				missionsTitles[i].text = currentMissionSet.missionsInSet[i].title;
			missionsCheck[i].SetActive(finished_m_id.Contains(i));
		}
		setNumber.text = (mm.SetID + 1).ToString();
		setReward.text = currentMissionSet.rewardValue.ToString();
	}
	
	void OnMenuReady()
	{
		DisplayMissions();
	}
}
