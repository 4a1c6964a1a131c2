using UnityEngine;
using System.Collections.Generic;
using Facebook;

/// <summary>
/// Follows the next friend above the player in a race, with ldp assumed sorted so the last entry is
/// the lowest score to beat and index 0 the highest.
/// </summary>
public class TopFriendViewer : MonoBehaviour 
{
	private FacebookManager fm;
	private List<LeadboardPlayer> ldp =new List<LeadboardPlayer>();
	public GameObject profilePic;
	public Texture2D defaultProfilePic;
	private int friendindex=-1;
	public tk2dTextMesh scoreDifferance;
	private bool hasHighestScore = false;
	void Start ()
	{
		if (FB.IsLoggedIn) 
		{
			profilePic.transform.parent.parent.gameObject.SetActive (true);
			fm=GameObject.Find("_Facebook").GetComponent<FacebookManager>();
			fm.GetLeaderboard(new FacebookManager.LeaderboardReciver(SetLeaderboardScores));
		}
		else
		{
			profilePic.transform.parent.parent.gameObject.SetActive (false);
		}
	}
	
	public void SetLeaderboardScores(List<LeadboardPlayer> players)
	{   
		ldp.AddRange(players);
		// Start at the last entry; with an empty list this is -1 and the player is on top.
		friendindex=ldp.Count-1;
		// The player's own picture shows once every friend of this list is passed.
		hasHighestScore=false;
		if (friendindex<0)
			return;
		Debug.Log("Get Picture For : "+ldp[friendindex].name +" and it id : "+ldp[friendindex].id);
		ChangeProfilePic(ldp[friendindex].id);
	}

	public int CheckUserScore(int dScore,int sScore)
	{
		int runScore=dScore+sScore;
		// CeilToInt(Level*0.01) is 0 at level 0 and 1 for levels 1-100, so the bonus doubles the
		// score; e.g. level 5, 900 points gives 1800.
		int levelBonus=runScore * Mathf.CeilToInt(GlobalData.Instance.Level*0.01f);
		return runScore+levelBonus;
	}

	public void ChangeProfilePic(string playerID)
	{
		profilePic.renderer.material.SetTexture("_MainTex",defaultProfilePic);
		FB.API(playerID+"/picture", Facebook.HttpMethod.GET, SetProfilePic);
	}
	
	private void SetProfilePic(FBResult result) 
	{
		profilePic.renderer.material.SetTexture("_MainTex",result.Texture);
	}
	void FixedUpdate()
	{
		if (friendindex>=0) 
		{
			// Once the score reaches this friend's, the index moves up one friend and the picture
			// switches to that next friend; it changes at most one friend per FixedUpdate.
			if(CheckUserScore(gameInfo.distanceScore,gameInfo.GetCurrentStuntsScore())>=int.Parse(ldp[friendindex].score))
			{
				friendindex--;
				if (friendindex>=0)
					ChangeProfilePic(ldp[friendindex].id);
			}
			if (friendindex>=0)
				scoreDifferance.text=(int.Parse(ldp[friendindex].score)-CheckUserScore(gameInfo.distanceScore,gameInfo.GetCurrentStuntsScore())).ToString();
		}
		else if(!hasHighestScore)
		{
			hasHighestScore=true;
			ChangeProfilePic(FB.UserId);
		}
		else if(hasHighestScore)
		{
			scoreDifferance.text=CheckUserScore(gameInfo.distanceScore,gameInfo.GetCurrentStuntsScore()).ToString();
		}
	}
	public GameInfo gameInfo;
}
