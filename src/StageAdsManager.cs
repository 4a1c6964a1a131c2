/*
 * ShowAd alternates between two ad routines through a static counter shared by every instance. The
 * routines and the lifecycle hooks have empty bodies.
 */
using UnityEngine;

public class StageAdsManager : MonoBehaviour
{
	private bool ageGate;
	private bool activeAgeGate;

	public string admobIOS = "YOUR_ADMOB_IOS_AD_UNIT_ID";
	public string admobAndroid = "YOUR_ADMOB_ANDROID_AD_UNIT_ID";
	
	private bool autocache = true;
	private bool showInterstitial = true;
	private bool showMoreApps = true;
	private bool showRewardedVideo = true;
	
	static private int currentlyShownAd = 0;
	
	void Start () {

	}
	
	public void ShowAd(){
		// The first call sees 0, runs ShowAdMob and stores 1; the next call runs ShowChartBoostAds
		// and stores 0.
		if(currentlyShownAd == 0)
		{
			ShowAdMob();
			currentlyShownAd = 1;
		}
		else
		{
			ShowChartBoostAds();
			currentlyShownAd = 0;
		}
	}
	
	void OnEnable() {

	}
	
	void OnDisable()
	{		

	}
	
	void ShowAdMob(){

	}
	
	void ShowChartBoostAds(){
	}
	
	void SetupDelegates()
	{

	}
	
	void TrackIAP()
	{

		Debug.Log("TrackIAP");
	}
}
