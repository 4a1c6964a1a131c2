/*
 * Decides at scene start whether the daily gem reward can be claimed, and pays it on click. Start
 * chains PlayFab calls: it logs in with the device identifier as custom ID, reads the server time,
 * then reads the player's read-only data. Each step runs only inside the previous step's success
 * callback, and failures have no handler, so the button stays hidden. Claiming runs the cloud
 * script and adds gems only when the script reports no error.
 */
using PlayFab;
using PlayFab.ClientModels;
using System;
using UnityEngine;

public class DailyRewards : MonoBehaviour
{
	public int             rewardGems;           //daily reward gems amount
	private DateTime currentServerTime; //current server time
	private bool AllowDailyReward;      //check if allow
	private string deviceID;            //device ID
    private bool gotServerTime = false;  //get out server time
    private DateTime lastCollectionTime;
	public GameObject        rewardButton;         //the reward button
	public Transform dailyRewardPopup;   //the popup panel

	public DateTime ServerTime
    {
        get { return currentServerTime; }
    }

    private void OnEnable()
    {
        
    }

    private void OnDisable()
    {
        
    }

	private void Start()
	{
        rewardButton.SetActive(false);
        deviceID = SystemInfo.deviceUniqueIdentifier;
        PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest { CustomId = deviceID, CreateAccount = true }, login =>
            PlayFabClientAPI.GetTime(new GetTimeRequest(), time =>
            {
                currentServerTime = time.Time;
                gotServerTime = true;
                PlayFabClientAPI.GetUserReadOnlyData(new GetUserDataRequest(), data =>
                {
                    UserDataRecord lastCollection;
                    // With no DailyReward entry, the field keeps its default minimum date, so the
                    // check below allows the reward.
                    if (data.Data.TryGetValue("DailyReward", out lastCollection)) lastCollectionTime = lastCollection.LastUpdated;
                    // Only calendar dates are compared: a last update at 23:50 and a server time
                    // of 00:10 the next day allows the reward.
                    AllowDailyReward = lastCollectionTime.Date < ServerTime.Date;
                    onDailyRewardChecked(AllowDailyReward);
                }, null);
            }, null), null);
    }

	private void onDailyRewardChecked(bool _dailyRewardChecked)
	{
		if(_dailyRewardChecked){
			rewardButton.SetActive(true);
		}else{
			rewardButton.SetActive(false);
		}
	}

	//the click function
	public void CollectDailyReward()
	{
		ShowPopup();
		PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest { FunctionName = "DailyReward" }, GiveDailyReward, null);
	}

	//the point where the system gives the reward
	public void GiveDailyReward(ExecuteCloudScriptResult result)
	{
		if (result.Error != null)
		{
			Debug.LogError(string.Format("{0} -- {1}", result.Error, result.Error.Message));
            HidePopup();
		}
		else
		{
			// The amount is this component's rewardGems, not a value from the script result; on
			// error the button stays up for another try.
			GlobalData.Instance.Diamonds += rewardGems;
            HidePopup();
            rewardButton.SetActive(false);
        }
	}

	//show the popup
	public void ShowPopup()
	{
		dailyRewardPopup.localPosition = new Vector3(0f, 0f, -30f);
	}

	public void HidePopup()
	{
		dailyRewardPopup.localPosition = new Vector3(0f, 2000f, -30f);
	}
}
