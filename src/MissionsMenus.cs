using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds mission display fields; DisplayMissions and OnMenuReady have no body.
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
	}
	
	void DisplayMissions()
	{
	}
	
	void OnMenuReady()
	{
	}
}
