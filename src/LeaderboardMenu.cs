/*
 * Shows a leaderboard of up to six players under root. The menu button calls StartLeaderBoard,
 * which logs in through fbManager when needed and shows the board one second later.
 * ShowLeaderBoard clears the old rows and asks fbManager for players, which DrawLeaderBoard draws,
 * fetching each profile picture through FB.API. DrawLeaderBoardGameCenter draws the same rows
 * without pictures.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeaderboardMenu : MonoBehaviour {

	public FacebookManager fbManager;

	public Transform root;
	public tk2dButton leaderboardMenuButton;
	public GameObject leaderobject;


	void OnEnable()
	{
		leaderboardMenuButton.ButtonDownEvent += StartLeaderBoard;

	}
	void OnDisable()
	{
		leaderboardMenuButton.ButtonDownEvent -= StartLeaderBoard;
	}

	void StartLeaderBoard(tk2dButton b)
	{
		// Both branches wait one second; if login has not finished by then, ShowLeaderBoard draws
		// nothing.
		if(FB.IsLoggedIn)
		{
			Invoke ("ShowLeaderBoard",1f);
		}
		else{

			StartCoroutine(GameObject.Find("_MainMenuManager").GetComponent<MainMenuManager>().GoToMenu(0, true));
			fbManager.LogIn();

			Invoke ("ShowLeaderBoard",1f);
		}

	}

	public void ShowLeaderBoard()
	{
		if(FB.IsLoggedIn)
		{
			ClearLeaderboard();

			fbManager.GetLeaderboard(DrawLeaderBoard);
		}
	}


	public void ClearLeaderboard()
	{
		int lastChild = root.childCount -1 ;
		// Children are destroyed from the last index down to the first.
		for(int i = lastChild; i >= 0;i--)
		{
			Destroy(root.GetChild(i).gameObject);
		}
	}

	public void DrawLeaderBoard(List<LeadboardPlayer> players)
	{

		for(int i = 0; i < players.Count; i++)
		{
			GameObject go = Instantiate(leaderobject, Vector3.zero, Quaternion.identity) as GameObject;
			go.transform.parent = root;
			// Row i goes at local (-0.1, -i, -z), one unit below the row before it: row 0 at y 0,
			// row 2 at y -2.
			go.transform.localPosition = Vector3.zero - new Vector3(0.1f, i, go.transform.localPosition.z);

			go.GetComponent<LeaderboardObject>().rankText.text = (i+1).ToString();
			go.GetComponent<LeaderboardObject>().nameText.text = players[i].name;
			go.GetComponent<LeaderboardObject>().scoreText.text = players[i].score;

			// The picture request returns later, and its callback fills in this row's picture.
			FB.API(players[i].id + "/picture", Facebook.HttpMethod.GET, go.GetComponent<LeaderboardObject>().setProfilePicture);

			// The break comes after row i is drawn, so at most six rows (ranks 1 to 6) appear.
			if(i == 5) break;
		}
	}

	public void DrawLeaderBoardGameCenter(List<LeadboardPlayer> players)
	{
		
		for(int i = 0; i < players.Count; i++)
		{
			GameObject go = Instantiate(leaderobject, Vector3.zero, Quaternion.identity) as GameObject;
			go.transform.parent = root;
			go.transform.localPosition = Vector3.zero - new Vector3(0.1f, i, go.transform.localPosition.z);
			
			go.GetComponent<LeaderboardObject>().rankText.text = (i+1).ToString();
			go.GetComponent<LeaderboardObject>().nameText.text = players[i].name;
			go.GetComponent<LeaderboardObject>().scoreText.text = players[i].score;
			
			if(i == 5) break;
		}
	}
	
}
