/*
 * Runs the in-game continue popup, where the player can watch a rewarded video or spend gems to
 * keep playing, and shows interstitials when they load. ShowRewardedVideo stores the reward kind
 * in the static FyberManager.videoRewardType, asks the manager for a video and hides the popup
 * buttons. The manager later calls back by SendMessage with VideoDone, VideoFinishedSuccess or
 * ShowMsg. VideoStarted blocks a second request until VideoDone clears it.
 */
using UnityEngine;

public class FyberInGameAdsControl : MonoBehaviour {

	public FyberManager fyberManager;
	public ResultMenu resultMenu;
	public GameInfo gameInfo;
	public ControlScript controlScript;
	public bool VideoStarted = false;
	public GameObject QuitSaveMeButton;
	public GameObject videoButton, gemsButton;
	public GameObject msgNoVideos, msgNoGems;
	public GameObject savemegemObj;
	public int SaveMePrice = 3;
	// Use this for initialization
	void Start () {
		// Replaces any Inspector value with the FyberManager on this GameObject, or null if there
		// is none; the null checks below cover that case.
		fyberManager = gameObject.GetComponent<FyberManager>();
	}

	void OnEnable(){
		// The event is static, so unsubscribing in OnDisable stops it from calling this object
		// once it is disabled.
		FyberManager.FyberReadyToShow += ViewAd;
	}

	void OnDisable(){
		FyberManager.FyberReadyToShow -= ViewAd;
	}


	public void ShowAd(){
		if(fyberManager != null){
			fyberManager.ShowFyberInterstitial();
		}
	}
	
	public void ViewAd(){
		fyberManager.DisplayFyberAd();
		
	}
	
	public void ShowRewardedVideo(){
		if(!VideoStarted && fyberManager != null){
			// A crashed car gets the ContinueWithCrash reward kind and any other state gets
			// ContinueWithTime; VideoFinishedSuccess continues play for either.
			if (gameInfo.carDamageDetect.isCrashed)
			{
				ShowCrashRewardedVideo();
			}
			else
			{
				FyberManager.videoRewardType = RewardedVideoTypes.ContinueWithTime;
				fyberManager.ShowFyberRewardedVideo();
			}
			VideoStarted = true;
			videoButton.SetActive(false);
			gemsButton.SetActive(false);
			QuitSaveMeButton.SetActive(false);
		}
	
	}
	
	public void ShowCrashRewardedVideo(){
		if(fyberManager != null){
			FyberManager.videoRewardType = RewardedVideoTypes.ContinueWithCrash;
			fyberManager.ShowFyberRewardedVideo();
		}
	}

	public void GemsContinuePlay(){
		//if gems are higher than the required, allow continue play and subtract gems amount
		if(GlobalData.Instance.Diamonds >= SaveMePrice){
			savemegemObj.SetActive (false);
			// Any reward kind other than DoubleCoins makes VideoFinishedSuccess call ContinuePlay;
			// for example, a price of 3 with 5 diamonds leaves 2 and resumes play.
			GlobalData.Instance.Diamonds-=SaveMePrice;
			FyberManager.videoRewardType = RewardedVideoTypes.ContinueWithCrash;
			VideoFinishedSuccess();
		}else{
			msgNoVideos.SetActive(false);
			msgNoGems.SetActive(true);
		}
	}

	public void DoubleCoinsVideo(){
		if(!VideoStarted){
			if(fyberManager != null){
				
				FyberManager.videoRewardType = RewardedVideoTypes.DoubleCoins;
				fyberManager.ShowFyberRewardedVideo();
			}
			VideoStarted = true;
		}
	}

	public void resetPopup(){
		QuitSaveMeButton.SetActive(true);
		videoButton.SetActive(true);
		gemsButton.SetActive(true);
		msgNoVideos.SetActive(false);
		msgNoGems.SetActive(false);
	}


	public void VideoFinishedSuccess()
	{
		if (FyberManager.videoRewardType == RewardedVideoTypes.DoubleCoins)
		{

			resultMenu.BuyDoubleCoins();
		}
		else
		{
			controlScript.ContinuePlay();
		}
	}

	public void ShowMsg(){
		gemsButton.SetActive(true);
		msgNoGems.SetActive(false);
		msgNoVideos.SetActive(true);
		QuitSaveMeButton.SetActive(true);

	}
	
	public void VideoDone(){
		System.GC.Collect();
		videoButton.SetActive(true);
		gemsButton.SetActive(true);
		VideoStarted = false;
	}
}
