/*
 * Calls SetupDelegates on each enable and schedules ShowAds half a second after Start; those
 * methods, ShowAdMob and OnDisable have empty bodies, and TrackIAP only logs its name.
 */
using UnityEngine;



public class MenuAdsManager : MonoBehaviour
{
	private bool ageGate;
	private bool activeAgeGate;
	
	private bool autocache = true;
	private bool showInterstitial = true;
	private bool showMoreApps = true;
	private bool showRewardedVideo = true;
	
	public string admobIOS = "YOUR_ADMOB_IOS_AD_UNIT_ID";
	public string admobAndroid = "YOUR_ADMOB_ANDROID_AD_UNIT_ID";
	
	
	void ShowAds(){
	}
	
	void OnEnable()
	{		
		SetupDelegates();
	}
	// Use this for initialization
	void Start()
	{		
		Invoke("ShowAds", .5f);
		
		
	}
	
	
	
	void SetupDelegates()
	{

	}
	
	void OnDisable(){

	}
	
	void ShowAdMob(){
		
		
	}
	
	void TrackIAP(){
		Debug.Log("TrackIAP");
	}
}
