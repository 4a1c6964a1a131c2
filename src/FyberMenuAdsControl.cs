/*
 * Handles ads on the menu screens. Start requests an interstitial after half a second, and
 * DisplayAd shows it when FyberManager raises FyberReadyToShow. After a rewarded video,
 * VideoFinishedSuccess pays out according to the static MsgBoxNotEnough.vr and the OneGemVideo
 * flag set through SetOneGemVideoToTrue. Most branches then reset vr to coins.
 */
using UnityEngine;

public class FyberMenuAdsControl : MonoBehaviour {
	
	public bool OneGemVideo = false;

	public FyberManager fyberManager;
	public VideoSeenPopup videoInfoPopups;
	public GameObject carSelectMenuObject;

	public int keysRewardPerVideo = 2;
	// Use this for initialization
	void Start () {
		if(fyberManager == null){
			fyberManager = gameObject.GetComponent<FyberManager>();
		}
		Invoke ("ShowAd", .5f);
	}
	
	void OnEnable(){
		FyberManager.FyberReadyToShow += DisplayAd;
	}
	
	void OnDisable(){
		FyberManager.FyberReadyToShow -= DisplayAd;
	}

	void RequestAd(){
		if(fyberManager != null){
			fyberManager.ShowFyberInterstitial();
		}
	}
	public void SetOneGemVideoToTrue()
	{
		Debug.Log ("setting OneGemVideo to treu");

		MsgBoxNotEnough.vr = VirtualCurrency.gems;
		OneGemVideo = true;
	}
	
	public void ShowAd(){
		if(fyberManager != null){
			fyberManager.ShowFyberInterstitial();
		}
	}
	
	public void DisplayAd(){
		if(fyberManager != null){
			fyberManager.DisplayFyberAd();
		}
		
	}
	
	public void VideoFinishedSuccess()
	{

		if (MsgBoxNotEnough.vr == VirtualCurrency.keys) {
			OneGemVideo = false;
			// Keys are only topped up when none remain: 0 keys become 2 with the default reward,
			// while 1 key stays 1 and no popup shows.
			if(GlobalData.Instance.Keys <= 0){
				GlobalData.Instance.Keys += keysRewardPerVideo;
				// With no saved Language the default is Arabic, which picks the Arabic popup
				// index.
				if(PlayerPrefs.GetString("Language", "Arabic") == "Arabic"){
					videoInfoPopups.ShowPopup(5);
				}else{
					videoInfoPopups.ShowPopup(0);
				}
				
			}
			MsgBoxNotEnough.vr = VirtualCurrency.coins;
		} else if (MsgBoxNotEnough.vr == VirtualCurrency.gems) {
			// A normal gem video pays 3 diamonds; one marked by SetOneGemVideoToTrue pays 1 and
			// clears the mark.
			if (!OneGemVideo) {
				GlobalData.Instance.Diamonds += 3;
				if(PlayerPrefs.GetString("Language", "Arabic") == "Arabic"){
					videoInfoPopups.ShowPopup(3);
				}else{
					videoInfoPopups.ShowPopup(2);
				}
				Debug.Log("Video Gems Given");
				
			} else {
				GlobalData.Instance.Diamonds += 1;
				OneGemVideo = false;
				if(PlayerPrefs.GetString("Language", "Arabic") == "Arabic"){
					videoInfoPopups.ShowPopup(7);
				}else{
					videoInfoPopups.ShowPopup(7);
				}
				Debug.Log("Video Gems Given");
	
			}
			MsgBoxNotEnough.vr = VirtualCurrency.coins;
		} else if (MsgBoxNotEnough.vr == VirtualCurrency.coins) {
			OneGemVideo = false;
			GlobalData.Instance.Coins += 150;
			if(PlayerPrefs.GetString("Language", "Arabic") == "Arabic"){
				videoInfoPopups.ShowPopup(4);
			}else{
				videoInfoPopups.ShowPopup(1);
			}
		} else {
			// Any other vr counts an ad view for the player's car and moves the selection to the
			// current car. Once AdsNumber divided by GetAdsNumberKey() equals AdsCheck for
			// carToBuy, the current car is unlocked and its availability is rechecked two seconds
			// later.
			GlobalData.Instance.SetAdsCheck(GlobalData.Instance.PlayerCarID);
			carSelectMenuObject.GetComponent<CarSelectMenu>().GoToCar(carSelectMenuObject.GetComponent<CarSelectMenu>().gi.currentCarID);
			if (carSelectMenuObject.GetComponent<CarSelectMenu>().gi.carInformation[carSelectMenuObject.GetComponent<CarSelectMenu>().carToBuy].AdsNumber /
			    carSelectMenuObject.GetComponent<CarSelectMenu>().gi.carInformation[carSelectMenuObject.GetComponent<CarSelectMenu>().carToBuy].GetAdsNumberKey() ==
			    GlobalData.Instance.AdsCheck(carSelectMenuObject.GetComponent<CarSelectMenu>().carToBuy)) {
				carSelectMenuObject.GetComponent<CarSelectMenu>().gi.UnlockCar(carSelectMenuObject.GetComponent<CarSelectMenu>().gi.currentCarID);
				Invoke ("unlockCarWithAdsNow", 2f);
			}
			MsgBoxNotEnough.vr = VirtualCurrency.coins;
		}
	}

	void unlockCarWithAdsNow(){
		carSelectMenuObject.GetComponent<CarSelectMenu>().CheckCarAvailability(carSelectMenuObject.GetComponent<CarSelectMenu>().gi.currentCarID);
	}

	void NoVideosAvailable()
	{
		Debug.Log ("setting OneGemVideo to fals");
		// Clearing the mark keeps a later gem video from paying only one diamond.
		if (OneGemVideo) {
			OneGemVideo = false;
		}
	}


}
