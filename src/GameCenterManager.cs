using UnityEngine;

/// <summary>
/// Authenticates with the platform social service and reports the stored top score once
/// authentication answers.
/// </summary>
public class GameCenterManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(!Social.localUser.authenticated)
			Social.localUser.Authenticate(UserAuthentication);
	}

	void UserAuthentication(bool isAuthenticated)
	{
		Debug.Log("isAuthenticated : " + isAuthenticated);
		// Reported regardless of whether authentication succeeded.
		Social.Active.ReportScore(GlobalData.Instance.TopScore, "lb_topscore", null);
	}
	// Update is called once per frame
	void Update () {
		
	}
	
	private void ShowLeaderboard()
	{
		Social.ShowLeaderboardUI();
	}
}
