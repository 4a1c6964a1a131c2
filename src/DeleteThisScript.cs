/*
 * Starts a stage run from the level-select UI when the player has at least one key.
 * LoadLevelDetails stores the chosen stage name in LoadDetails.levelToLoad and calls StartGame.
 * StartGame spends a key, copies the current car's bonuses into GlobalData, logs a match-start
 * event, loads the loading scene and increments a session counter. Start must run first, because
 * StartGame and SavePlayerData use the GameInformation and KeysManager references it finds by
 * object name. With no keys, the level-selection popup is closed if present and the not-enough
 * popup is shown for keys.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class DeleteThisScript : MonoBehaviour
{

	#region Attributes
	/// <summary>
	/// PlayerPrefs key read here with nothing appended, so the logged mission set is the int stored
	/// under this exact key, or 0 when it is absent.
	/// </summary>
	private const string _MISSION_CURRENTSET_KEY = "Missions_Current_Set_";

	private GameInformation gi;
	private KeysManager keyManager;
    public string[] levelsNames;
	#endregion


    void SavePlayerData()
    {

        GlobalData.Instance.playerCarPaint = Paint.GetPaintFromMaterial(gi.currentCar.paintMaterial);
        GlobalData.Instance.PlayerCarID = gi.currentCar.carID;
        GlobalData.Instance.playerDestroyBonus = gi.currentCar.destroyBonus;
        GlobalData.Instance.playerDistanceBonus = gi.currentCar.distanceBonus;
        GlobalData.Instance.playerJumpBonus = gi.currentCar.jumpBonus;
        GlobalData.Instance.playerNearMissBonus = gi.currentCar.nearMissBonus;
        GlobalData.Instance.playerSpinBonus = gi.currentCar.spinBonus;
        GlobalData.Instance.playerDriftPerSecondScore = gi.currentCar.driftScorePerSecond;

        // Analytics parameters for the match-start event: the car ID, the stage name set by
        // LoadLevelDetails, and the current mission set.
        Dictionary<string, string> Param = new Dictionary<string, string>();
        Param.Add("CarPlayer", gi.currentCar.carID.ToString());
        Param.Add("StagePlayed", LoadDetails.levelToLoad);
        Param.Add("missionSet", PlayerPrefs.GetInt(_MISSION_CURRENTSET_KEY).ToString());

        FlurryAnalytics.Instance().LogEvent("val_MatchStart", Param);
	}

	public void LoadLevelDetails(string _levelName)
	{
		// Must be set before StartGame so that SavePlayerData logs the newly chosen stage.
		LoadDetails.levelToLoad = _levelName;
		StartGame();
	}

    private void StartGame()
    {
        // One key is spent per run; at 0 or below the run is refused.
        if (GlobalData.Instance.Keys > 0)
        {
			// If no KeysManager was found in Start, the run still starts but no key is deducted.
			if(keyManager)
			{
				keyManager.TakeKey();
			}

            // save player details in data.cs
            SavePlayerData();

            // StartCoroutine runs LoadStage up to its first yield at once, which requests the
            // loading scene; the lines below still run in this same call.
            StartCoroutine(LoadStage());


            // count the game sessions played on this device
            PlayerPrefs.SetInt("TotalGameSessions", PlayerPrefs.GetInt("TotalGameSessions") + 1);
            
            // Overwrites the car ID that SavePlayerData wrote from gi.currentCar.carID with
            // gi.currentCarID.
            GlobalData.Instance.PlayerCarID = gi.currentCarID;

        }

        else
        {
            if (GameObject.Find("LevelSelectionMenu") != null)
            {
                GameObject.Find("LevelSelectionMenu").GetComponent<LevelSelectPopup>().ClosePopup();
            }

            // Set before the popup opens so that MsgBoxNotEnough.OnEnable picks the keys text,
            // icon and store tab.
            MsgBoxNotEnough.vr = VirtualCurrency.keys;
            GameObject.Find("_MainMenuManager").GetComponent<MainMenuManager>().NotEnoughPopUp();
        }

    }

	void Start()
	{
		gi = GameObject.Find("_GameInformation").GetComponent<GameInformation>();
		keyManager = GameObject.Find("_KeysManager").GetComponent<KeysManager>();
	}

	IEnumerator LoadStage()
	{

		Application.LoadLevel("0_Loading");

		yield return null;
	}
}
