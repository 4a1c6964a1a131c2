/*
 * Wraps the SponsorPay plugin for interstitials and rewarded videos. ShowFyberInterstitial sends
 * an interstitial request, and when ads are available the static FyberReadyToShow event tells
 * subscribers to call DisplayFyberAd. A rewarded video starts with an offer request; when offers
 * exist the video starts at once, and its outcome is passed to fyberControl by SendMessage.
 * Callers set the static videoRewardType before the request, and the receiver's
 * VideoFinishedSuccess reads it to choose the reward.
 */
using UnityEngine;
using SponsorPay;

public class FyberManager : MonoBehaviour {

	private SponsorPayPlugin sponsorPayPlugin;
	/// <summary>
	/// Set when an interstitial request goes out and cleared by every interstitial callback, so
	/// further requests are dropped until one of those callbacks arrives.
	/// </summary>
	private bool requestStarted;
	public static RewardedVideoTypes videoRewardType = RewardedVideoTypes.ContinueWithTime;

	public delegate void FyberAdCachedHandler();
	
	public static event FyberAdCachedHandler FyberReadyToShow;

	public MonoBehaviour fyberControl;
	
	public int watchReward = 200;
	
	public string customCurrencyName = "DefaultCurrency";
	
	
	void OnEnable ()
	{
		// The plugin is fetched on each enable, so OnDisable removes the handlers from the same
		// instance they were added to.
		sponsorPayPlugin = SponsorPayPluginMonoBehaviour.PluginInstance;
		sponsorPayPlugin.OnNativeExceptionReceived += OnNativeExceptionReceivedFromSDK;	

		sponsorPayPlugin.OnInterstitialRequestResponseReceived += OnSPInterstitialResponseReceived;
		sponsorPayPlugin.OnInterstitialRequestErrorReceived += OnSPInterstitialErrorReceived;
		sponsorPayPlugin.OnInterstitialStatusCloseReceived += OnSPInterstitialStatusCloseReceived;
		sponsorPayPlugin.OnInterstitialStatusErrorReceived += OnSPInterstitialStatusErrorReceived;
		
		sponsorPayPlugin.OnBrandEngageRequestResponseReceived += OnSPBrandEngageResponseReceived;
		sponsorPayPlugin.OnBrandEngageRequestErrorReceived += OnSPBrandEngageErrorReceived;
		sponsorPayPlugin.OnBrandEngageResultReceived += OnMBEResultReceived;
	}
	
	
	public void ShowFyberInterstitial(){
		if (!requestStarted)
		{
			sponsorPayPlugin.RequestInterstitialAds();
			requestStarted = true;
		}
		
	}
	
	public void DisplayFyberAd(){
		sponsorPayPlugin.ShowInterstitialAd();
	}
	
	public void ShowVideoForOneFreeGem()
	{
		// Marks the receiver before the request so its VideoFinishedSuccess pays the one-gem
		// reward; if no offer comes, NoVideosAvailable clears the mark.
		fyberControl.SendMessage("SetOneGemVideoToTrue", SendMessageOptions.DontRequireReceiver);
		ShowFyberRewardedVideo();
	}
	
	public void ShowFyberRewardedVideo(){
		// Only requests offers; playback starts in OnSPBrandEngageResponseReceived once offers are
		// confirmed.
		sponsorPayPlugin.RequestBrandEngageOffers(customCurrencyName, false);
	}
	

	/// <summary>
	/// Removing handlers here keeps the shared plugin from calling into a disabled manager;
	/// OnEnable adds them again.
	/// </summary>
	void OnDisable(){
		sponsorPayPlugin.OnNativeExceptionReceived -= OnNativeExceptionReceivedFromSDK;

		sponsorPayPlugin.OnInterstitialRequestResponseReceived -= OnSPInterstitialResponseReceived;
		sponsorPayPlugin.OnInterstitialRequestErrorReceived -= OnSPInterstitialErrorReceived;
		sponsorPayPlugin.OnInterstitialStatusCloseReceived -= OnSPInterstitialStatusCloseReceived;
		sponsorPayPlugin.OnInterstitialStatusErrorReceived -= OnSPInterstitialStatusErrorReceived;
		
		sponsorPayPlugin.OnBrandEngageRequestResponseReceived -= OnSPBrandEngageResponseReceived;
		sponsorPayPlugin.OnBrandEngageRequestErrorReceived -= OnSPBrandEngageErrorReceived;
		
		sponsorPayPlugin.OnBrandEngageResultReceived -= OnMBEResultReceived;
	}
	
	public void OnNativeExceptionReceivedFromSDK (string message)
	{
		Debug.Log(message);
	}
	
	public void OnSPInterstitialResponseReceived (bool adsAvailable)
	{
		if (adsAvailable)
		{
			Debug.Log (" Ad Availble ");
			// The null check skips the call when no control is subscribed.
			if (FyberReadyToShow != null)
			{
				FyberReadyToShow();
			}
			requestStarted = false;
		}
		else
		{
			Debug.Log (" No Ads Availble ");
			requestStarted = false;
		}	
	}
	
	public void OnSPInterstitialErrorReceived (string errorMessage)
	{
		requestStarted = false;
	}
	
	public void OnSPInterstitialStatusCloseReceived (string closeReason)
	{
		requestStarted = false;
		Debug.Log(closeReason);
	}
	
	public void OnSPInterstitialStatusErrorReceived (string errorMessage)
	{
		requestStarted = false;
	}
	
	public void OnSPBrandEngageResponseReceived (bool offersAvailable)
	{
		if (offersAvailable) {
			Debug.Log("Rewarded Video Available");
			sponsorPayPlugin.StartBrandEngage ();
		} else {
			Debug.Log("No Offers Available");

			// SendMessage reaches every script on fyberControl's GameObject. DontRequireReceiver
			// keeps a missing method from raising an error, since each control class shown
			// implements only some of these names.
			fyberControl.SendMessage("NoVideosAvailable", SendMessageOptions.DontRequireReceiver);
			fyberControl.SendMessage("VideoDone", SendMessageOptions.DontRequireReceiver);


			fyberControl.SendMessage("ShowMsg", SendMessageOptions.DontRequireReceiver);

		}
	}
	
	/// <summary>
	/// A failed request ends as one with no offers, whatever the video was for.
	/// </summary>
	public void OnSPBrandEngageErrorReceived (string message){
		fyberControl.SendMessage("NoVideosAvailable", SendMessageOptions.DontRequireReceiver);
		fyberControl.SendMessage("VideoDone", SendMessageOptions.DontRequireReceiver);
		fyberControl.SendMessage("ShowMsg", SendMessageOptions.DontRequireReceiver);
	}
	
	public void OnMBEResultReceived (string message)
	{
		// VideoDone runs for every result so the caller can request again; only the CLOSE_FINISHED
		// result also grants the reward.
		fyberControl.SendMessage("VideoDone", SendMessageOptions.DontRequireReceiver);
		if (message == "CLOSE_FINISHED") {
			Debug.Log("Give Video Reward");
			fyberControl.SendMessage("VideoFinishedSuccess", SendMessageOptions.DontRequireReceiver);
		}
	}
	
}
