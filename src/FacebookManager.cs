/*
 * Runs the game's Facebook features: the login button, one-time login reward, score submission,
 * leaderboard, screenshot sharing and friend invites. When scene 3 loads, the SDK is initialized
 * if needed and StartFacebook sets the button label from the login state. A score goes through
 * SubmitScore, GetScore, ReadScore and then SendScore, and is posted only when it beats the stored
 * one. GetLeaderboard keeps its receiver until LeaderboardData hands it a list sorted by the
 * deserializer. The screenshot share and its callback show and hide msgBox through the shared
 * isMsgShown toggle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ArabicSupport;
using Facebook.MiniJSON;
using System.Linq;
using System.Text;
using System;
public class FacebookManager : MonoBehaviour {
	
	public delegate void LeaderboardReciver(List<LeadboardPlayer> lbp_list);
	/// <summary>
	/// Holds only the latest receiver, so a second GetLeaderboard before the first reply arrives
	/// sends both replies to the newer receiver.
	/// </summary>
	private LeaderboardReciver OnLeaderboardDone;

	const string _FBAPI_GET_LEADERBOARD = "YOUR_FACEBOOK_APP_ID/scores?fields=user,score";
	const string _FB_API_FIRSTNAME = "me?fields=first_name";
	/// <summary>
	/// Comma-separated permission scope that LogIn passes to FB.Login.
	/// </summary>
	const string _FB_API_PERMISSIONS = "public_profile,email,user_friends,publish_actions";
	
	static FacebookManager instance;
	public static GameInformation gi;
	
	GameObject fbButton;
	public GameObject msgBox;
	/// <summary>
	/// Mirrors msgBox visibility; postedToFacebookMsg flips both together, so every call toggles
	/// the box.
	/// </summary>
	private bool isMsgShown = false;
	
	public string ar_txt_loadingFacebook;
	public string ar_txt_first_login;
	public string ar_txt_login;
	public string ar_txt_logout;
	
	void Awake()
	{
	}
	// Use this for initialization
	void Start () {
		// Found by object name; if it is absent, the label methods do nothing.
		fbButton = GameObject.Find("fb_login_button");
		if(fbButton != null)
			fbButton.GetComponent<tk2dButton>().targetObject = gameObject;
		// A value of 0 means the login reward has not been given yet; FacebookCallBack sets it to
		// 1.
		if (!PlayerPrefs.HasKey("ConnectToFacebook")){
			PlayerPrefs.SetInt("ConnectToFacebook", 0);
		}
	}
	
	void OnLevelWasLoaded(int level)
	{
		// Init calls StartFacebook once the SDK is ready; an SDK that is already initialized gets
		// the call directly.
		if (level == 3) //StartScreen
		{
			if (!FB.IsInitialized){
				FB.Init(StartFacebook);
			} else {
				StartFacebook();
			}
		}
	}
	
	void StartFacebook()
	{
		GlobalData.Instance.IsUserExist = true;
		if (FB.IsLoggedIn){
			// The first-name response is not read; the request only delays the switch to the
			// Logout label until the Graph API answers.
			FB.API(_FB_API_FIRSTNAME, Facebook.HttpMethod.GET, SetButtonLogOut, (Dictionary<string, string>)null);
		} else {
			// Invoke finds the method by name after one second, so the string must match
			// setButtonLogIn exactly.
			Invoke("setButtonLogIn",1);
		}
	}
	
	public void LogIn()
	{
		// Works as a toggle: logged out means log in, logged in means log out and restore the
		// login label.
		if(!FB.IsLoggedIn)
			FB.Login(_FB_API_PERMISSIONS, FacebookCallBack);
		else{
			FB.Logout();
			setButtonLogIn();
		}
	}
	
	void FacebookCallBack(FBResult fbresult){
		// The callback also runs after a cancelled or failed login, so the login state is checked
		// first.
		if (FB.IsLoggedIn){
			// Reward runs once: flag 0 and Diamonds 100 become flag 1 and Diamonds 150, and later
			// logins skip this block.
			if (PlayerPrefs.GetInt("ConnectToFacebook") == 0)
			{
				PlayerPrefs.SetInt("ConnectToFacebook", 1);
				GlobalData.Instance.Diamonds += 50;
			}
			FB.API("me?fields=email,name", Facebook.HttpMethod.GET, LinkFbToPlayFab, (Dictionary<string, string>)null);
			FB.API(_FB_API_FIRSTNAME, Facebook.HttpMethod.GET, SetButtonLogOut, (Dictionary<string, string>)null);
		}
	}
	
	void setButtonLogIn()
	{
		if (fbButton != null){
			// Before the first connection the label advertises the reward. When no language is
			// stored, the default is Arabic.
			if (PlayerPrefs.GetInt("ConnectToFacebook", 0) == 0){
				if(PlayerPrefs.GetString("Language","Arabic") == "Arabic"){
					fbButton.GetComponentInChildren<tk2dTextMesh>().text = ArabicFixer.Fix(ar_txt_first_login);
				} else {
					fbButton.GetComponentInChildren<tk2dTextMesh>().text = "Get 50 Gems";
				}
			} else {
				if(PlayerPrefs.GetString("Language","Arabic") == "Arabic"){
					fbButton.GetComponentInChildren<tk2dTextMesh>().text = ArabicFixer.Fix(ar_txt_login);
				} else {
					fbButton.GetComponentInChildren<tk2dTextMesh>().text = "Login";
				}
			}
		}
	}
	void SetButtonLogOut(FBResult r){
		
		if(fbButton != null){
			Debug.Log("Requesting Data From Facebook");
			if(PlayerPrefs.GetString("Language","Arabic") == "Arabic"){
				fbButton.GetComponentInChildren<tk2dTextMesh>().text = ArabicFixer.Fix(ar_txt_logout);
			} else {
				fbButton.GetComponentInChildren<tk2dTextMesh>().text = "Logout";
			}
		}
	}
	void LinkFbToPlayFab(FBResult r)
	{
		if (FB.IsLoggedIn){
			Debug.Log("Linking facebook with Parse");
			string facebookEmail = string.Empty;
			
			// The email field is optional and stays empty without it, while indexing "name" throws
			// if the response lacks it.
			if((Json.Deserialize(r.Text) as Dictionary<string, object>).ContainsKey("email"))
			{
				facebookEmail = (Json.Deserialize(r.Text) as Dictionary<string, object>)["email"].ToString();
			}
			string facebookName = (Json.Deserialize(r.Text) as Dictionary<string, object>)["name"].ToString();
		}
	}
	public void SubmitScore(int s)
	{	
		if (!FB.IsLoggedIn)
			return;
		//push score to fb

		fbScore = s;
		GetScore();
	}
	/// <summary>
	/// Holds the pending score across the asynchronous GetScore round trip; overlapping submits
	/// share it, so the latest value is the one compared.
	/// </summary>
	int fbScore;
	void GetScore()
	{
		FB.API("me/score", Facebook.HttpMethod.GET, ReadScore);
	}
	public void ReadScore(FBResult r)
	{
		Debug.Log("response " + r.Text);
		Debug.Log("error " + r.Error);
		string scoreStr;
		var dict = Json.Deserialize(r.Text) as Dictionary<string, object>;
		var scoresList = dict["data"] as List<object>;
		// An empty data list with no error means no score is stored yet, so the new score is
		// posted at once.
		if (scoresList.Count < 1 && string.IsNullOrEmpty(r.Error)){
			SendScore(fbScore);
			return;
		} else {
			scoreStr = (scoresList[0] as Dictionary<string, object>)["score"].ToString();
		}
		Debug.Log("score info : " + scoreStr);
		
		int storedScore = int.Parse(scoreStr);
		// Stored 120 with a new score of 150 posts 150; a new score of 100 posts nothing.
		if(storedScore<fbScore){
			SendScore(fbScore);
		}
	}
	void SendScore(int s)
	{
		WWWForm wf = new WWWForm();
		wf.AddField("score", s);
		FB.API("me/scores",Facebook.HttpMethod.POST,FriendInviteCallBack, wf);
	}
	public void GetLeaderboard(LeaderboardReciver callee)
	{
		OnLeaderboardDone = callee;
		FB.API(FB.AppId+"/scores", Facebook.HttpMethod.GET, LeaderboardData);
	}
	
	void LeaderboardData(FBResult r){
		OnLeaderboardDone (LeaderboardDeserializer (r.Text));
	}
	
	#region Feed
	public void ShareScore()
	{	
		FB.Feed(FB.UserId, "change me to a store link", "", "New High Score", "I Just Got A New High Score On Haz Al Hadeed", "", "", "", "", "", null, null);
	}
	
	public void ShareScreenShot()
	{
		StartCoroutine(CaptureAnImage());
	}
	
	IEnumerator CaptureAnImage()
	{
		// Waiting for the end of the frame lets ReadPixels capture the fully rendered screen.
		yield return new WaitForEndOfFrame();
		Texture2D snap = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		snap.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		snap.Apply();
		byte[] screenshot = snap.EncodeToPNG();
		Destroy(snap);
		int r = UnityEngine.Random.Range (0, 2);
		FacebookMessage.messageToSet = "جاري مشاركة إلى الفيسبوك";
		// Shows the progress message while the upload runs.
		postedToFacebookMsg();
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddBinaryData("image", screenshot, "picture.png");
		wwwForm.AddField("name", "");
		FB.API("me/photos", Facebook.HttpMethod.POST, shareCallBack, wwwForm);
	}

	public void shareCallBack(FBResult r)
	{
		// Three toggles: hide the progress box, show the result, and hide it again two seconds
		// later. This assumes the box is visible on entry.
		postedToFacebookMsg();
		if(String.IsNullOrEmpty(r.Error))
		{
			FacebookMessage.messageToSet = "تم مشاركة الصورة بنجاح";
		} else {
			FacebookMessage.messageToSet = "نعتذر , حصل خطأ أثناء المشاركة";
		}
		postedToFacebookMsg();
		Invoke("postedToFacebookMsg", 2f);
	}
	
	void postedToFacebookMsg()
	{
		if(!isMsgShown)
		{
			msgBox.SetActive(true);
			isMsgShown = true;
		} else {
			msgBox.SetActive(false);
			isMsgShown = false;
		}
	}
	#endregion
	
	#region Invite

	public void InviteFriends()
	{
		//in this method you can pass many values like in facebook's "send request" dialog. if you want you can use it.
		FB.AppRequest("Can You Beat My Score On Haz Al Hadeed ?",null,null,null,10,"","", FriendInviteCallBack);
		
	}
	
	void FriendInviteCallBack(FBResult r)
	{
		Debug.Log("Error : " + r.Error);
		Debug.Log("Text :  " + r.Text);
	}
	#endregion
	/// <summary>
	/// Each entry gives the user's id, name and score as a string. Sorting parses the scores, so
	/// 30, 120, 75 become 120, 75, 30, and a non-numeric score throws.
	/// </summary>
	List<LeadboardPlayer> LeaderboardDeserializer(string facebookResult)
	{
		List<LeadboardPlayer> myLeaderboardPlayers = new List<LeadboardPlayer> ();
		var dict = Json.Deserialize(facebookResult) as Dictionary<string, object>;
		var scoresList = dict["data"] as List<object>;
		foreach (Dictionary<string, object> score in scoresList)
		{
			LeadboardPlayer l = new LeadboardPlayer();
			l.id = (score["user"] as Dictionary<string, object>)["id"] as string;
			l.name = (score["user"] as Dictionary<string, object>)["name"] as string;
			l.score = score["score"].ToString();
			myLeaderboardPlayers.Add (l);
		}
		
		return myLeaderboardPlayers.OrderByDescending(o => int.Parse(o.score)).ToList<LeadboardPlayer> ();
	}
}
