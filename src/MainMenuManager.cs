/*
 * Drives the main menu screens. Awake counts menu loads, restores time scale, numbers the menus
 * and sets the prefs salt. GoToMenu runs a white flash, swaps the hidden and shown menus, and sets
 * the lower-bar buttons from the target menu's flags; menuAllowed blocks overlapping transitions.
 * Update refreshes the coin and diamond labels every frame and quits on Escape.
 */
using UnityEngine;
using System.Collections;

public class MainMenuManager : MonoBehaviour {
	public Menu[] Menus;
	public MenuButton[] menuButtons;
	public bool menuAllowed;
	
	int previousMenu;
	public int currentMenu;
	
	public GameObject nextButton;
	public GameObject backButton;
	public GameObject lowerBar;
	public GameObject shadeButton;
	public GameObject moreGamesButton;
	public tk2dSprite backGround;
	public GameObject whiteSreen;
	public GameInformation gi;
	public float transtionInSpeed;
	public float transtionOutSpeed;
	public tk2dTextMesh coinsYouHave;
	public tk2dTextMesh diamondsYouHave;
	
	public GameObject notEnoughMsgBox;
	public GameObject isSureMsgBox;
	public GameObject promoBannerMsgBox;
	public GameObject missionDoneBannerMsgBox;
	public GameObject rateUsBannerMsgBox;
	public GameObject connectFbBannerMsgBox;
	public GameObject newCarBannerMsgBox;
	
	private Vector3 HideMenuLocation = new Vector3(0, 1000, 0);
	bool isPromo;
	/// <summary>
	/// One flag serves both popups, so each call flips it whichever box it touches.
	/// </summary>
	bool isMsgBoxShown;
	void Awake(){
		GlobalData.Instance.MenuLoaded++;
		Time.timeScale = 1;
		AssignMenuIds();
		CryptoPlayerPrefs.setSalt(1982);
	}
	
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Scans ids 0 and up and takes the first car that needs a level and has an id above
	/// CarLevelLocked. With CarLevelLocked 2, the first such car with id 3 or more becomes the new
	/// value.
	/// </summary>
	void GetNextLevelLockedCar()
	{
		for(int i = 0; i < gi.carInformation.Length ; i++)
		{
			if(gi.carInformation[GameInformation.IndexAtId(i, gi.carInformation)].levelNeeded > 0 && i > GlobalData.Instance.CarLevelLocked)
			{
				GlobalData.Instance.CarLevelLocked = gi.carInformation[GameInformation.IndexAtId(i, gi.carInformation)].carID;
				break;
			}
		}
	}
	
	public void ConfirmationPopUp()
	{
		if (!isMsgBoxShown) 
		{
			isSureMsgBox.SetActive (true);
			isMsgBoxShown = true;
		} else {
			isSureMsgBox.SetActive (false);
			isMsgBoxShown = false;
		}
	}
	
	public void NotEnoughPopUp()
	{
		if (!isMsgBoxShown) {
			notEnoughMsgBox.SetActive (true);
			isMsgBoxShown = true;
		} else {
			notEnoughMsgBox.SetActive (false);
			isMsgBoxShown = false;
		}
	}
	
	public void ShowPromoBanner()
	{
		if (!GlobalData.Instance.promoBannerShown && !isPromo) 
		{
			GlobalData.Instance.promoBannerShown = true;
			promoBannerMsgBox.SetActive (true);
			isPromo = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		coinsYouHave.text = GlobalData.Instance.Coins.ToString ();
		diamondsYouHave.text = GlobalData.Instance.Diamonds.ToString ();
		if (Input.GetKey(KeyCode.Escape))
			Application.Quit ();
	}
	
	void AssignMenuIds()
	{
		int i = 0;
		foreach(Menu m in Menus){
			if(m!=null){
				// Null slots are skipped and the ids close up, so [A, null, B] gives A id 0 and B
				// id 1.
				m.menuId = i;
				i ++;
			}
		}
	}
	
	public void GoToMenuNoEnum(int gotoMenu, bool force = false)
	{
		StartCoroutine(GoToMenu(gotoMenu, force));
	}
	
	public IEnumerator GoToMenu(int menuNo, bool force = false)
	{
		if(menuAllowed)
		{
			// While a transition runs, further calls do nothing until menuAllowed is set back.
			menuAllowed = false;
			Transform middleAnchor = Menus[menuNo].transform.FindChild("MiddleMenuObjects");
			int fromMenu = currentMenu;
			if(menuNo >= 0 && menuNo <= Menus.Length && menuNo != currentMenu)
			{
				
				
				// Fades the white screen to full alpha over 0.3 seconds and back, calling
				// DoneShowing when done. The 0.3 second wait places the menu swap at the fully
				// white moment.
				LeanTweenExtension.setSprite(LeanTween.alpha(whiteSreen, 1, 0.3f).setLoopPingPong().setLoopCount(2).setEase(LeanTweenType.easeInOutQuad)).setOnComplete(Menus[menuNo].DoneShowing);
				yield return new WaitForSeconds(0.3f);
				
				if(Menus[currentMenu]){
					Menus[currentMenu].HideMenu();
				}
				else{
					menuAllowed = true;
					yield return 0;
				}
				
				// SetLowerBar reads currentMenu, so it must be assigned before that call.
				currentMenu = menuNo;
				if(menuButtons[menuNo] != null){
					menuButtons[menuNo].ShowMenuShade();
				}
				SetLowerBar(currentMenu);
				
				if(Menus[currentMenu]){
					// Records the menu the transition came from on the target menu.
					Menus[currentMenu].prevMenuId = fromMenu;
					Menus[currentMenu].ShowMenu();
				}
				else{
					currentMenu = fromMenu;
					Menus[currentMenu].ShowMenu();
				}
			}
			menuAllowed = true;
			yield return 0;
		}
	}
	
	
	void SetLowerBar(int menuId)
	{
		// Next appears only if the menu allows it and the current car is unlocked.
		if(Menus[currentMenu].hasNext && gi.unlockedCarsID.Contains(gi.currentCarID))
			nextButton.SetActive(true);
		else
			nextButton.SetActive(false);
		
		// The back and more-games buttons are mutually exclusive, and the shade renderer follows
		// the back button.
		if(Menus[currentMenu].hasBack){
			backButton.SetActive(true);
			moreGamesButton.SetActive(false);
			shadeButton.renderer.enabled = true;
		}
		else{
			shadeButton.renderer.enabled = false;
			backButton.SetActive(false);
			moreGamesButton.SetActive(true);
		}
		
		if(Menus[currentMenu].hasBackground)
			backGround.gameObject.SetActive(true);
		else
			backGround.gameObject.SetActive(false);
		
		// Note the inversion: hasLowerBar true deactivates lowerBar.
		if(Menus[currentMenu].hasLowerBar)
			lowerBar.SetActive(false);
		else
			lowerBar.SetActive(true);
	}
}
