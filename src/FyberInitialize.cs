/*
 * Starts the SponsorPay plugin when the scene begins. Awake copies the Android app id, user id and
 * security token into private fields, and Start passes them to the plugin instance; Unity runs
 * every Awake before any Start, so the values are in place first.
 */
using UnityEngine;
using SponsorPay;

public class FyberInitialize : MonoBehaviour
{
	private SponsorPayPlugin sponsorPayPlugin;
	
	//IOS
	public string iosAppId = "YOUR_IOS_APP_ID";
	public string iosSecurityToken = "YOUR_IOS_SECURITY_TOKEN";
	public string iosUserId = string.Empty;
	
	//Android
	public string androidAppId = "YOUR_ANDROID_APP_ID";
	public string androidUserId = string.Empty;
	public string androidSecurityToken = "YOUR_ANDROID_SECURITY_TOKEN";
	
	private string appId = string.Empty;
	private string securityToken = string.Empty;
	private string userId = string.Empty;
	
	public string customCurrencyName = "DefaultCurrency";
	
	void Awake()
	{
		appId = androidAppId;
		securityToken = androidSecurityToken;
		userId = androidUserId;
	}

	void Start ()
	{
		sponsorPayPlugin = SponsorPayPluginMonoBehaviour.PluginInstance;
		sponsorPayPlugin.Start (appId, userId, securityToken);
	}
}
