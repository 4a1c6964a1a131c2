/*
 * Runs the store's tabs and purchases. processPurchase routes an item by what it buys: gems go to
 * the in-app purchase store, while coins and keys cost diamonds and need a confirmation popup. The
 * popup's callback applies the saved price and quantity. The tab methods swap the free and normal
 * panels, set every StoreButton to the tab's type, move the shade marker and log the screen to
 * analytics.
 */
using UnityEngine;

public class StoreMenu : MonoBehaviour {

	
	public enum StoreType {Gems, Coins, Keys};
	StoreType storeType;

	private GoogleAnalyticsV3 gav3;

    public IAPStoreManager IAPStore;

	public Transform[] shadeButtonPositions;
	public Transform shadeButton;

	public Transform freeStore;
	public Transform normalStore;

	private MainMenuManager mmm;
	
	/// <summary>
	/// Price and quantity saved when a popup opens and read by the matching confirm callback.
	/// </summary>
	private int confirmedPrice;
	private int confirmedQuantity;

	public GameObject twitterText;
	public GameObject FacebookText;
	public GameObject InstagramText;
	public GameObject RateUsText;

	// Use this for initialization
	void Start () {
		
		// Start needs objects named "_MainMenuManager" and "_GAv3" in the scene, and it opens the
		// gems tab.
		mmm = GameObject.Find("_MainMenuManager").GetComponent<MainMenuManager>();
		
		gav3 = GameObject.Find("_GAv3").GetComponent<GoogleAnalyticsV3>();
		
		SetStoreGems();
	}

	public void processPurchase(StoreItem s_item)
	{
		switch(s_item.toBuy)
		{
		case StoreType.Coins:
			BuyCoins(s_item.paymentValue, s_item.boughtValue);
			break;
		case StoreType.Keys:
			BuyKeys(s_item.paymentValue, s_item.boughtValue);
			break;
		case StoreType.Gems:		
			BuyGems(s_item);
			break;
		default:
			break;
		}
	}	
	
	void BuyGems(StoreItem s_item)
	{
        // Without an IAPStore assigned, a gem purchase does nothing.
        if (IAPStore)
        {
            IAPStore.BuyPackage(s_item);
        }
	}	

	void BuyCoins(float price, int quantity)
	{
		// The float price is compared here but truncated when saved, so 9.9 is stored as 9.
		if(GlobalData.Instance.Diamonds >= price)
		{
			MsgBoxIsSure.okFuntion= ConfirmedBuyCoins;
			confirmedPrice = (int)price;
			confirmedQuantity = quantity;
			mmm.ConfirmationPopUp();

		}
		else{
			MsgBoxNotEnough.vr = VirtualCurrency.gems;
			mmm.NotEnoughPopUp();
		}
	}

	void ConfirmedBuyCoins()
	{
		// The balance is checked again on confirm. Nothing changes if it is now short or the
		// quantity is not positive.
		if(GlobalData.Instance.Diamonds >= confirmedPrice)
		{
			if(confirmedQuantity >0)//just in case
			{	
				GlobalData.Instance.Coins += confirmedQuantity;
				GlobalData.Instance.Diamonds -= Mathf.FloorToInt(confirmedPrice);
			}
		}
	}

	void BuyKeys(float price, int quantity)
	{
		if(GlobalData.Instance.Diamonds >= price)
		{
			MsgBoxIsSure.okFuntion= ConfirmedBuyKeys;
			confirmedPrice = (int)price;
			confirmedQuantity = quantity;
			mmm.ConfirmationPopUp();
		}
		else{
			MsgBoxNotEnough.vr = VirtualCurrency.gems;
			mmm.NotEnoughPopUp();
		}
	}
	void ConfirmedBuyKeys()
	{
		if(GlobalData.Instance.Diamonds >= confirmedPrice)
		{
			if(confirmedQuantity >0)//just in case
			{
				GlobalData.Instance.Keys += confirmedQuantity;
				GlobalData.Instance.Diamonds -= Mathf.FloorToInt(confirmedPrice);
			}
		}
	}
	
	public void SetStoreGems()
	{
		// A panel moved up 100 units is hidden; the shown tab sits at the origin.
		freeStore.localPosition = Vector3.up * 100f;
		normalStore.localPosition = Vector3.zero;

		FlurryAnalytics.Instance().LogEvent("nav_Shop_diamond");

		gav3.LogScreen("Shop_Diamond");

		foreach(StoreButton s_bt in GetComponentsInChildren<StoreButton>())
		{
			s_bt.SetStore(StoreType.Gems);
		}
		// The shade marker goes 0.26 to the right of this tab's position; indexes 0 to 3 are gems,
		// coins, keys and free.
		shadeButton.localPosition = new Vector3(shadeButtonPositions[0].localPosition.x+0.26f, shadeButton.localPosition.y, shadeButton.localPosition.z);
	}
	
	public void SetStoreCoins()
	{
		freeStore.localPosition = Vector3.up * 100f;
		normalStore.localPosition = Vector3.zero;

		FlurryAnalytics.Instance().LogEvent("nav_Shop_coins");

		gav3.LogScreen("Shop_Coins");
		foreach(StoreButton s_bt in GetComponentsInChildren<StoreButton>())
		{
			s_bt.SetStore(StoreType.Coins);
		}
		shadeButton.localPosition = new Vector3(shadeButtonPositions[1].localPosition.x+0.26f, shadeButton.localPosition.y, shadeButton.localPosition.z);
	}
	
	public void SetStoreKeys()
	{	
		freeStore.localPosition = Vector3.up * 100f;
		normalStore.localPosition = Vector3.zero;

		FlurryAnalytics.Instance().LogEvent("nav_Shop_keys");

		gav3.LogScreen("Shop_Keys");
		foreach(StoreButton s_bt in GetComponentsInChildren<StoreButton>())
		{
			s_bt.SetStore(StoreType.Keys);
		}
		shadeButton.localPosition = new Vector3(shadeButtonPositions[2].localPosition.x+0.26f, shadeButton.localPosition.y, shadeButton.localPosition.z);
	}


	/// <summary>
	/// The free tab shows the social and rating labels and logs nothing to analytics.
	/// </summary>
	public void SetStoreFree()
	{
		twitterText.SetActive(true);
		FacebookText.SetActive(true);
		InstagramText.SetActive(true);
		RateUsText.SetActive(true);
		
		shadeButton.localPosition = new Vector3(shadeButtonPositions[3].localPosition.x+0.26f, shadeButton.localPosition.y, shadeButton.localPosition.z);
		
		freeStore.localPosition = Vector3.zero;
		normalStore.localPosition = Vector3.up * 100f;
	}
}
