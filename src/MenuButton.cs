/*
 * Button that opens menu goToMenuId through the MainMenuManager. For ids 2, 3, 4, 6 and 8 it also
 * logs a navigation event to Flurry and a screen view to Google Analytics; other ids navigate
 * without logging. ShowMenuShade slides a shade marker to this button's x position and hides the
 * marker for id 8. Awake looks up both managers, so the tagged main menu and the _GAv3 object must
 * exist by then.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour {

	
	/// <summary>
	/// Public for other scripts, but Awake assigns it, so any inspector value is replaced.
	/// </summary>
	[HideInInspector]
    public MainMenuManager menuManager;

	private GoogleAnalyticsV3 gav3;
    public int goToMenuId;
	public Transform shadeButton;
	
	void Awake()
	{
        menuManager = GameObject.FindGameObjectWithTag("MainMenu").GetComponent<MainMenuManager>();
		gav3 = GameObject.Find("_GAv3").GetComponent<GoogleAnalyticsV3>();
	}
	
    public void ShowThisMenu()
    {
        if (menuManager != null)
        {
            switch(goToMenuId)
            {

                case 4:
                    FlurryAnalytics.Instance().LogEvent("nav_Customization");
                    gav3.LogScreen("Customization");
                    break;

                case 3:
                    FlurryAnalytics.Instance().LogEvent("nav_PowerUP");
                    gav3.LogScreen("PowerUp");
                    break;
                case 6:
                    FlurryAnalytics.Instance().LogEvent("nav_Leaderboard");
                    gav3.LogScreen("Leaderboard");
                    break;
                case 2:
                    FlurryAnalytics.Instance().LogEvent("nav_Missions");
                    gav3.LogScreen("Missions");
                    break;
                case 8:
                    FlurryAnalytics.Instance().LogEvent("nav_OtherGames");
                    gav3.LogScreen("Other Screen");
                    break;
            }
			
            StartCoroutine(menuManager.GoToMenu(goToMenuId));
        }
    }
	
	public void ShowMenuShade()
	{
		if(shadeButton != null)
		{
				// The move lasts 0.01 s after a 0.3 s delay, so it is effectively a jump. The
				// active toggle below takes effect immediately, before the move.
				LeanTween.moveLocalX(shadeButton.gameObject, this.transform.localPosition.x, 0.01f).setDelay(.3f);
		    if(goToMenuId == 8)
			{
				shadeButton.gameObject.SetActive(false);
			}
			else
			{
				shadeButton.gameObject.SetActive(true);
			}
		}
	}
}
