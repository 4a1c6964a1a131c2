/*
 * Runs the car paint picker. CreateColorPanel lays out one button per paint and marks the locked
 * ones. CheckPaintAvailability(id) previews a paint on the current car and then shows either the
 * next button or the buy frame with prices. Buying with coins or gems goes through a confirmation
 * popup whose callback spends the currency, unlocks the paint and rebuilds the panel.
 * originalPaintID is the paint to fall back to: the back buttons restore it, and next saves the
 * previewed paint as the new one.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Customization : MonoBehaviour {

	

	public tk2dSpriteCollectionData paintsCollection;
	public Transform colorPanelRoot;
	public GameObject defualtPaintButton;
	public GameObject nextButton;
	public Transform buyFrame;
	public Vector3 ShowedBuyFramePosition;
	public float buyFrameSpeed;
	public float paintButtonSpaceing = 1f;
	public Slider slider;
	/// <summary>
	/// Set in CreateColorPanel, so the handlers below expect that method to have run first.
	/// </summary>
	private GameInformation gi;

	private MainMenuManager mmm;
	private int selectedColorID;
	private int prevSelectedColorID;
	/// <summary>
	/// Ids of the paints the player owns for the current car, refreshed from GameInformation before
	/// each check.
	/// </summary>
	private List<int> unlockedpaintIDs;

	public tk2dTextMesh diamondPriceText;
	public tk2dTextMesh coinsPriceText;

	private bool atLockedColor;
	private bool panelIsMoving;
	private bool buyFrameIsMoving;
	private bool isPanelHidden;
	/// <summary>
	/// Paint on the car when the panel was built or last saved; it is restored when changes are
	/// discarded or a purchase lacks funds.
	/// </summary>
	private int originalPaintID;

	public tk2dButton back;
	public tk2dButton storeBack;
	public tk2dButton next;

	public GameObject hideButton;

	/// <summary>
	/// If the app is paused while a locked paint is being previewed, the car goes back to paint 0,
	/// so the unpaid paint does not stay applied.
	/// </summary>
	private void OnApplicationPause(bool paused)
	{
		if(gi)
		{
			if(paused)
			{
				if(!gi.GetUnlockedPaints(gi.currentCar.GetAllPaintsID()).Contains(gi.currentCar.currentPaintID))
				{
					gi.currentCar.PaintCar(0);
					CheckPaintAvailability(0);
				}
			}
		}
		
	}

	void OnMenuReady(){
		slider.ResetSliderPosition();
	}
	// Use this for initialization
	void Start () {
		mmm = GameObject.Find("_MainMenuManager").GetComponent<MainMenuManager>();

		prevSelectedColorID = 0;
		unlockedpaintIDs = new List<int>();
	}
	void OnEnable()
	{
		// Handlers are added on enable and removed on disable, so each button fires them once
		// while the menu is active.
		back.ButtonDownEvent += DiscardChanges;
		storeBack.ButtonDownEvent += DiscardChanges;
		next.ButtonDownEvent += SaveChanges;
	}

	void OnDisable()
	{
		back.ButtonDownEvent -= DiscardChanges;
		storeBack.ButtonDownEvent -= DiscardChanges;
		next.ButtonDownEvent -= SaveChanges;
	}

	void DiscardChanges(tk2dButton x)
	{
		gi.currentCar.PaintCar(originalPaintID);
	}

	void SaveChanges(tk2dButton x)
	{
		originalPaintID = gi.currentCar.currentPaintID;
	}

	public void CreateColorPanel(Paint[] pArray)
	{
		gi=  GameObject.Find("_GameInformation").GetComponent<GameInformation>();
		// Paints 0 to 3 are unlocked every time the panel is built, so the first four are always
		// owned.
		for(int i = 0;i < 4;i++)
		{
			gi.UnlockPaint(i);
		}
		Vector3 startPos = colorPanelRoot.position;

		unlockedpaintIDs = gi.GetUnlockedPaints(gi.currentCar.GetAllPaintsID());//getClient to unlocked paints to display available/ not available colors
		
		originalPaintID = gi.currentCar.currentPaintID;


		ClearPanel();

		// The first paint in the array is shown as owned even if GameInformation does not list it.
		if(!unlockedpaintIDs.Contains(pArray[0].paintID))
		{
			unlockedpaintIDs.Add(pArray[0].paintID);
		}
		
		// Buttons go in rows of four: x moves right by paintButtonSpaceing per button, then
		// resets, and y drops 0.7 per row. With 6 paints and spacing 1 from (x, y), the buttons
		// sit at x to x+3 on y, and at x and x+1 on y-0.7.
		for(int j = 0; j < pArray.Length;)
		{
			for(int i = 0; i < 4;i++)
			{	
				// Ends a row early when the paints run out; the outer loop then stops because j is
				// no longer below the length.
				if(j >= pArray.Length) break;//if you reached the end, break! 
				GameObject go = Instantiate(defualtPaintButton, startPos, Quaternion.identity) as GameObject;
				
				go.GetComponent<tk2dSprite>().SetSprite(paintsCollection, pArray[j].thumbnailName);
				
				go.GetComponent<PaintButton>().id = pArray[j].paintID;
				go.transform.parent = colorPanelRoot;
				go.GetComponent<PaintButton>().targetOject = gameObject;
				// The button's first child is shown only for paints not in the unlocked list.
				if(unlockedpaintIDs.Contains(pArray[j].paintID))
				{
					go.transform.GetChild(0).gameObject.SetActive(false);
				}
				else
				{
					go.transform.GetChild(0).gameObject.SetActive(true);
				}
				j++;
				startPos.x += paintButtonSpaceing;
			}
			startPos.x = colorPanelRoot.position.x;
			startPos.y -= 0.7f;
		}
	}

	void CheckPaintAvailability(int id)
	{
		// While panelIsMoving is set, a selection is ignored completely: the car is not painted
		// and the buttons do not change.
		if(panelIsMoving)
			return;
		unlockedpaintIDs = gi.GetUnlockedPaints(gi.currentCar.GetAllPaintsID());
		selectedColorID = id;
		// The car is painted even with a locked paint so it can be previewed; buying or discarding
		// later decides which paint stays.
		gi.currentCar.PaintCar(id);
		if(unlockedpaintIDs.Contains(id))
		{
			atLockedColor = false;
			nextButton.SetActive(true);
			buyFrame.gameObject.SetActive(false);
		}
		else
		{
			buyFrame.gameObject.SetActive(true);
			nextButton.SetActive(false);
			if(atLockedColor)//prevents the buyframe from animating when a locked paint is selected
			{
				SetPrices(id);
			}
			else{
				SetPrices(id);
				atLockedColor = true;
			}
			
		}
	}

	private void SetPrices(int id)
	{
		// A price of 0 hides that currency's text, so a paint sold only for diamonds shows no coin
		// price.
		if(gi.currentCar.paints[id].coinPrice != 0)
		{
			coinsPriceText.gameObject.SetActive(true);
			coinsPriceText.text = gi.currentCar.paints[id].coinPrice.ToString();
		}
		else {
			coinsPriceText.gameObject.SetActive(false);
		}
		
		if(gi.currentCar.paints[id].diamondPrice != 0)
		{
			diamondPriceText.gameObject.SetActive(true);
			diamondPriceText.text = gi.currentCar.paints[id].diamondPrice.ToString();
		}
		else
		{
			diamondPriceText.gameObject.SetActive(false);
		}
	}

	public void UnlockWithCoins()
	{
		// Uses selectedColorID from the last CheckPaintAvailability call. The coins are spent only
		// in the confirm callback handed to the popup.
		if(GlobalData.Instance.Coins >= gi.currentCar.paints[selectedColorID].coinPrice)//enough money
		{
			MsgBoxIsSure.okFuntion = ConfirmedUnlockWithCoins;
			mmm.ConfirmationPopUp();
		}
		else///not enough money
		{
			// When funds are short, the preview is undone by repainting the original paint before
			// the popup appears.
			gi.currentCar.PaintCar(originalPaintID);
			MsgBoxNotEnough.vr = VirtualCurrency.coins;
			GameObject.Find("_MainMenuManager").GetComponent<MainMenuManager>().NotEnoughPopUp();
		}
	}

	void ConfirmedUnlockWithCoins()
	{
		// The balance is not checked again here; the only check ran in UnlockWithCoins before the
		// popup.
		GlobalData.Instance.Coins -= gi.currentCar.paints[selectedColorID].coinPrice;
		gi.UnlockPaint(selectedColorID);
		CheckPaintAvailability(selectedColorID);
		// Rebuilding the panel also sets originalPaintID to the newly bought paint, since the car
		// already wears it.
		CreateColorPanel(gi.currentCar.paints);
	}

	public void UnlockWithGems()
	{
		if(GlobalData.Instance.Diamonds >= gi.currentCar.paints[selectedColorID].diamondPrice)//enough diamonds
		{
			MsgBoxIsSure.okFuntion = ConfirmedUnlockWithGems;
			mmm.ConfirmationPopUp();
		}	
		else///not enough diamonds
		{
			MsgBoxNotEnough.vr = VirtualCurrency.gems;
			gi.currentCar.PaintCar(originalPaintID);
			GameObject.Find("_MainMenuManager").GetComponent<MainMenuManager>().NotEnoughPopUp();
		}
	}

	void ConfirmedUnlockWithGems()
	{
		GlobalData.Instance.Diamonds -= gi.currentCar.paints[selectedColorID].diamondPrice;
		gi.UnlockPaint(selectedColorID);
		CheckPaintAvailability(selectedColorID);
		CreateColorPanel(gi.currentCar.paints);
	}

	void ClearPanel()
	{
		List<GameObject> children = new List<GameObject>();
		// GetComponentsInChildren includes the root itself, and the name test leaves it out.
		// Objects are gathered first and destroyed after the loop, so the hierarchy does not
		// change while it is being walked.
		foreach(Transform child in colorPanelRoot.GetComponentsInChildren<Transform>())
		{
			if(child.name != colorPanelRoot.name)
			{
				children.Add(child.gameObject);
			}
		}
		children.ForEach(child => Destroy(child));
	}
}
