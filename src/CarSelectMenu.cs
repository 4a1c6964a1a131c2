/*
 * Drives the car selection screen: it shows one car at a time from gi.carInformation, steps
 * through cars by ID, fills in prices and bonus bars, and switches between owned, buyable and
 * level-locked layouts. Every navigation path (InitialCar, GoToCar, NextCar, PrevCar) sets
 * gi.currentCarID, gi.currentCar and GlobalData.Instance.PlayerCarID, activates only the chosen
 * car and rebuilds the paint panel. Each path then calls SetState and CheckCarAvailability. Coin
 * and diamond purchases go through confirmation popups whose callbacks re-read the shown car when
 * accepted. Money purchases finish later through the IAPStore carPurchaseVerified event.
 */
using UnityEngine;
using ArabicSupport;
using UnityEngine.UI;

public class CarSelectMenu : MonoBehaviour {
    #region variables
    public GameObject[] nextSprites;
    public GameObject lockSprite;
    public ShowOrHidePlatesMenu platesMenu;
    public tk2dTextMesh levelLockedText;
    public tk2dTextMesh diamondPriceText;
    public tk2dTextMesh coinsPriceText;
    public tk2dTextMesh AdsNumberText;
    public Transform MoneyPriceText;
    public IAPStoreManager IAPStore;
    public tk2dTextMesh orText;
    public tk2dTextMesh orTextVideo;

	public GameInformation gi;
	private MainMenuManager mmm;
	public GameObject buyFrame;
 
	public tk2dSprite distanceBounsSprite;
	public tk2dSprite spinBounsSprite;
	public tk2dSprite driftBounsSprite;
	public tk2dSprite jumpBounsSprite;
	public tk2dSprite nearMissBounsSprite;
	public tk2dSprite destroyBounsSprite;
    
	bool isShowingStates;

    public string arTxtOwned;
    public string arTxtLevelNeeded;

    /// <summary>
    /// Index of the car a coin or ad unlock was started for; -1 means none is pending, and
    /// ConfirmedUnlockWithCoins only acts while this matches the shown car.
    /// </summary>
    private int carToBuyIdHolder;
    public GameObject fyberManagerObject;

    public int carToBuy;

    /// <summary>
    /// Bar divisors in SetState: spin, jump, near-miss and destroy bonuses are scaled against the
    /// high value, distance and drift against the low one.
    /// </summary>
    public int _MAXIMUM_BONUS_HIGH =250;
    public int _MAXIMUM_BONUS_LOW = 10;
    #endregion

    private Vector3 tempOrVideoText = new Vector3();
    void Start ()
    {
        
       fyberManagerObject = GameObject.Find("FyberMenu");

        // Looked up by GameObject name, so those scene objects must exist with exactly these names
        // when Start runs.
        gi = GameObject.Find("_GameInformation").GetComponent<GameInformation>();
        mmm = GameObject.Find("_MainMenuManager").GetComponent<MainMenuManager>();
      
        // Overwritten straight away by InitialCar from GlobalData.Instance.PlayerCarID, so the
        // last chosen car is shown again.
        gi.currentCarID = 0;
        carToBuyIdHolder = -1;
        InitialCar();
	}

    void OnEnable()
    {
        // Subscribed only while enabled and removed in OnDisable, so a verified purchase refreshes
        // this menu only while it is active and the handler is not attached twice on re-enable.
        IAPStore.carPurchaseVerified += ConfirmedUnlockPremuimCarWithMoney;
    }

    void OnDisable()
    {
        IAPStore.carPurchaseVerified -= ConfirmedUnlockPremuimCarWithMoney;
    }

    /// <summary>
    /// Runs once from Start; unlike GoToCar it also instantiates the car's preview prefab from
    /// Resources at CarsInMenuHHT/&lt;carNameInResources&gt;Res. A negative index from IndexAtId is
    /// taken as no matching car and leaves the screen unchanged.
    /// </summary>
    private void InitialCar()
    {
        gi.currentCarID = GlobalData.Instance.PlayerCarID;
        int cIndex = GameInformation.IndexAtId(gi.currentCarID, gi.carInformation);
        if (cIndex >= 0)
        {
            gi.currentCar = gi.carInformation[cIndex];
            DisableAllCars();
            gi.carInformation[cIndex].gameObject.SetActive(true);
            GlobalData.Instance.PlayerCarID = gi.currentCarID;
            gi.customizationMenu.CreateColorPanel(gi.carInformation[cIndex].paints);
             SetState(cIndex);
			Object.Instantiate(Resources.Load("CarsInMenuHHT/"+gi.carInformation[gi.currentCarID].carNameInResources + "Res") as GameObject);
			CheckCarAvailability(gi.currentCarID);
        }

    }

    /// <summary>
    /// Jumps to a car by ID without loading or destroying any preview prefab; an unknown ID does
    /// nothing.
    /// </summary>
    public void GoToCar(int carID)
    {
        int cIndex = GameInformation.IndexAtId(carID, gi.carInformation);
        if (cIndex >= 0)
        {
            gi.currentCarID = carID;
            gi.currentCar = gi.carInformation[cIndex];
            DisableAllCars();
            gi.carInformation[cIndex].gameObject.SetActive(true);
            GlobalData.Instance.PlayerCarID = gi.currentCarID;
            gi.customizationMenu.CreateColorPanel(gi.carInformation[cIndex].paints);
            SetState(cIndex);
			CheckCarAvailability(gi.currentCarID);
        }

    }


    public void NextCar()
    {

        // The neighbour is found by ID + 1, so when no car has the next ID the lookup is negative
        // and the button does nothing.
        int nextCarIndex = GameInformation.IndexAtId(gi.currentCarID + 1, gi.carInformation);
        if (nextCarIndex >= 0)
        {
            Resources.UnloadUnusedAssets();
            // Unity names instantiated objects with a (Clone) suffix, so the current preview is
            // found by that name and removed before the next car's preview is loaded.
            Destroy(GameObject.Find(gi.carInformation[gi.currentCarID].carNameInResources + "Res(Clone)"));
            Object.Instantiate(Resources.Load("CarsInMenuHHT/"+gi.carInformation[nextCarIndex].carNameInResources + "Res") as GameObject);
			
            DisableAllCars();
            gi.carInformation[nextCarIndex].gameObject.SetActive(true);
            gi.currentCarID = nextCarIndex;
            GlobalData.Instance.PlayerCarID = gi.currentCarID;
            gi.currentCar = gi.carInformation[nextCarIndex];
            gi.customizationMenu.CreateColorPanel(gi.carInformation[nextCarIndex].paints);
            SetState(nextCarIndex);
			CheckCarAvailability(gi.currentCarID);
        }

    }

    /// <summary>
    /// Displayed prices and ad counts are the stored value divided by the matching key, for example
    /// diamondPrice 500 with key 5 shows 100. A result of 0 means that way to buy is not offered
    /// and its panel is hidden.
    /// </summary>
    private void SetState(int c_id)
    {
        //price and bonus-statistics

        diamondPriceText.text = (gi.carInformation[c_id].diamondPrice / gi.carInformation[c_id].GetDiamondPriceKey()).ToString();
        coinsPriceText.text = (gi.carInformation[c_id].coinPrice / gi.carInformation[c_id].GetCoinPriceKey()).ToString();
        // Shows progress as watched/required, for example 2/5 when AdsCheck gives 2 and AdsNumber
        // over its key is 5.
        AdsNumberText.text = GlobalData.Instance.AdsCheck(c_id).ToString() + "/" + (gi.carInformation[c_id].AdsNumber / gi.carInformation[c_id].GetAdsNumberKey()).ToString();
        // Everything is made visible first so the checks below only have to hide what does not
        // apply.
        orText.gameObject.SetActive(true);

        orTextVideo.gameObject.SetActive(true);
        tempOrVideoText = orTextVideo.transform.position;
        coinsPriceText.transform.parent.gameObject.SetActive(true);
        diamondPriceText.transform.parent.gameObject.SetActive(true);
        AdsNumberText.transform.parent.gameObject.SetActive(true);

        // The blocks inside run in order and later ones override earlier ones: with coins and
        // diamonds both 0 the diamond block shows orTextVideo again and the last block hides it.
        if (gi.carInformation[c_id].coinPrice / gi.carInformation[c_id].GetCoinPriceKey() == 0 ||
            gi.carInformation[c_id].diamondPrice / gi.carInformation[c_id].GetDiamondPriceKey() == 0 ||
            gi.carInformation[c_id].AdsNumber / gi.carInformation[c_id].GetAdsNumberKey() == 0
            )
        {
            orText.gameObject.SetActive(false);
            orTextVideo.transform.localPosition = new Vector3(-1.9f, -1.22f, orTextVideo.transform.position.z);
            orTextVideo.gameObject.SetActive(false);

            // Coins 0 with diamonds set: the separator moves to the diamond text so it stands
            // between the diamond and video options.
            if ((gi.carInformation[c_id].coinPrice / gi.carInformation[c_id].GetCoinPriceKey() == 0) &&
                (gi.carInformation[c_id].diamondPrice / gi.carInformation[c_id].GetDiamondPriceKey() != 0)
                )
            {
                coinsPriceText.transform.parent.gameObject.SetActive(false);
                orTextVideo.transform.position = diamondPriceText.transform.position;
                orTextVideo.gameObject.SetActive(true);
            }

            if ((gi.carInformation[c_id].coinPrice / gi.carInformation[c_id].GetCoinPriceKey() == 0) &&
            (gi.carInformation[c_id].diamondPrice / gi.carInformation[c_id].GetDiamondPriceKey() == 0)
                )
            {
                coinsPriceText.transform.parent.gameObject.SetActive(false);
                orTextVideo.transform.localPosition = new Vector3(-1.9f, -1.22f, orTextVideo.transform.position.z);
                orTextVideo.gameObject.SetActive(false);
            }

            if ((gi.carInformation[c_id].diamondPrice / gi.carInformation[c_id].GetDiamondPriceKey() == 0))
            {
                diamondPriceText.transform.parent.gameObject.SetActive(false);
                orTextVideo.gameObject.SetActive(true);
                orTextVideo.gameObject.transform.position = diamondPriceText.gameObject.transform.position;
            }

            if ((gi.carInformation[c_id].AdsNumber / gi.carInformation[c_id].GetAdsNumberKey() == 0))
            {
                AdsNumberText.transform.parent.gameObject.SetActive(false);
                orTextVideo.gameObject.SetActive(false);
            }

            if (gi.carInformation[c_id].diamondPrice / gi.carInformation[c_id].GetDiamondPriceKey() == 0 && gi.carInformation[c_id].coinPrice / gi.carInformation[c_id].GetCoinPriceKey() == 0)
            {
                orTextVideo.gameObject.SetActive(false);
            }
        }
        else
        {
            Debug.Log("non");
            orTextVideo.transform.localPosition = new Vector3(-1.9f, -1.22f, orTextVideo.transform.position.z);
            orTextVideo.gameObject.SetActive(true);
        }


          // Each bar's x scale is bonus / maximum clamped to 0..1; distanceBonus 5 over 10 gives
          // 0.5, spinBonus 300 over 250 gives 1.25, which clamps to 1.
          distanceBounsSprite.scale = new Vector2(Mathf.Clamp(gi.carInformation[c_id].distanceBonus / (float)_MAXIMUM_BONUS_LOW,0,1), 1);
          driftBounsSprite.scale = new Vector2(Mathf.Clamp(gi.carInformation[c_id].driftScorePerSecond / (float)_MAXIMUM_BONUS_LOW, 0, 1), 1);
          spinBounsSprite.scale = new Vector2(Mathf.Clamp(gi.carInformation[c_id].spinBonus / (float)_MAXIMUM_BONUS_HIGH,0,1), 1);
          jumpBounsSprite.scale = new Vector2(Mathf.Clamp(gi.carInformation[c_id].jumpBonus / (float)_MAXIMUM_BONUS_HIGH, 0, 1), 1);
          nearMissBounsSprite.scale = new Vector2(Mathf.Clamp(gi.carInformation[c_id].nearMissBonus / (float)_MAXIMUM_BONUS_HIGH, 0, 1), 1);
          destroyBounsSprite.scale = new Vector2(Mathf.Clamp(gi.carInformation[c_id].destroyBonus / (float)_MAXIMUM_BONUS_HIGH, 0, 1), 1);
        
    }

    public void PrevCar()
    {
        // Mirror of NextCar using ID - 1; when no car has the previous ID the lookup is negative
        // and nothing changes.
        int nextCarIndex = GameInformation.IndexAtId(gi.currentCarID - 1, gi.carInformation);
        if (nextCarIndex >= 0)
        {
            DisableAllCars();
            Resources.UnloadUnusedAssets();
            Destroy(GameObject.Find(gi.carInformation[gi.currentCarID].carNameInResources + "Res(Clone)"));
			Object.Instantiate(Resources.Load("CarsInMenuHHT/"+gi.carInformation[nextCarIndex].carNameInResources + "Res") as GameObject);
            gi.carInformation[nextCarIndex].gameObject.SetActive(true);
            gi.currentCarID = nextCarIndex;
            GlobalData.Instance.PlayerCarID = gi.currentCarID;
            gi.currentCar = gi.carInformation[nextCarIndex];
            gi.customizationMenu.CreateColorPanel(gi.carInformation[nextCarIndex].paints);
            SetState(nextCarIndex);
			CheckCarAvailability(gi.currentCarID);
        }

    }
	
	#region unlock cars region
	
	public void UnlockCarWithAds()
	{
        // The car's index is stored both as carToBuy and as the pending holder before the rewarded
        // video starts.
        carToBuy = GameInformation.IndexAtId(gi.currentCarID, gi.carInformation);
	    carToBuyIdHolder = carToBuy;
        MsgBoxNotEnough.vr = VirtualCurrency.cars;
        fyberManagerObject.GetComponent<FyberManager>().ShowFyberRewardedVideo();
	}
	
	public void UnlockCarWithCoins(){
        int cID = GameInformation.IndexAtId(gi.currentCarID, gi.carInformation);
         Debug.Log("CArID: " + cID);
	    carToBuyIdHolder = cID;
		// Affordability uses <=, so exactly enough coins passes: coinPrice 1000 with key 2 costs
		// 500, and 500 coins is enough.
		if (gi.carInformation[cID].coinPrice/gi.carInformation[cID].GetCoinPriceKey() <= GlobalData.Instance.Coins )
		{
			// The delegate runs only when the player accepts the popup, so nothing is spent here.
			MsgBoxIsSure.okFuntion = ConfirmedUnlockWithCoins;
			mmm.ConfirmationPopUp();
		}
		else
		{
			MsgBoxNotEnough.vr = VirtualCurrency.coins;
			mmm.NotEnoughPopUp();
		}
		
		
	}
	
	#region unlockwithcoins function
	void ConfirmedUnlockWithCoins(){
        int cID = GameInformation.IndexAtId(gi.currentCarID, gi.carInformation);
	    // If the player browsed to a different car between asking and confirming, the indexes
	    // differ and nothing is unlocked or charged.
	    if (cID == carToBuyIdHolder)
	    {
            gi.UnlockCar(gi.currentCarID);
            // Charges the same price the affordability check used; the holder is then reset to -1,
            // so a repeated confirmation does nothing.
            GlobalData.Instance.Coins -= gi.carInformation[cID].coinPrice / gi.carInformation[cID].GetCoinPriceKey();
	        CheckCarAvailability(gi.currentCarID);
	        carToBuyIdHolder = -1;
	    }
		
	}
	#endregion
	
	public void UnlockCarWithDiamond()
	{
        int cID = GameInformation.IndexAtId(gi.currentCarID, gi.carInformation);

        if (gi.carInformation[cID].diamondPrice/ gi.carInformation[cID].GetDiamondPriceKey() <= GlobalData.Instance.Diamonds)
		{
			MsgBoxIsSure.okFuntion = ConfirmedUnlockWithDiamond;
			mmm.ConfirmationPopUp();
		}
		else
		{
			MsgBoxNotEnough.vr = VirtualCurrency.gems;
			mmm.NotEnoughPopUp();
		}
		
		
	}
    /// <summary>
    /// Only starts the store purchase with the car's package ID; the unlock happens later in
    /// ConfirmedUnlockPremuimCarWithMoney when IAPStore raises carPurchaseVerified.
    /// </summary>
    public void UnlockPremiumCarWithMoney()
    {
        int cID = GameInformation.IndexAtId(gi.currentCarID, gi.carInformation);
        StoreItem x = new StoreItem();
        x.packgeID = gi.carInformation[cID].PackageID;
        IAPStore.BuyPackage(x);
    }

    public void ConfirmedUnlockPremuimCarWithMoney(string _packagePrice, int _carID)
    {
        Debug.Log("unlocking Car : " + _packagePrice);
        // Unlocks the purchased car even if the player has since moved to another car; the screen
        // is refreshed only when the bought car is the one shown.
        gi.UnlockCar(_carID);
        if (_carID == gi.currentCarID)
        {
            // Invoke calls UnlockBoughtCar by name after one second, so renaming that method would
            // stop the refresh without a compile error.
            Invoke("UnlockBoughtCar", 1);
            
        }
    }

    public void UnlockBoughtCar()
    {
        CheckCarAvailability(gi.currentCarID);
    }
	
	
	#region unlock with diamond functiom
	/// <summary>
	/// There is no pending-car check here, unlike the coin path: it charges for and unlocks
	/// whatever car is shown when the popup is accepted.
	/// </summary>
	void ConfirmedUnlockWithDiamond(){
        int cID = GameInformation.IndexAtId(gi.currentCarID, gi.carInformation);
		
		gi.UnlockCar(gi.currentCarID);
		GlobalData.Instance.Diamonds -= gi.carInformation[cID].diamondPrice/ gi.carInformation[cID].GetDiamondPriceKey() ;
		CheckCarAvailability(gi.currentCarID);
		
		
	}
	#endregion
	#endregion

    /// <summary>
    /// Ownership sets the layout first, then the level check can override it: an owned car whose
    /// levelNeeded is above the player's level still shows the lock and hides the next sprites. The
    /// level test reads gi.currentCar, not carId, so callers set currentCar first.
    /// </summary>
    public void CheckCarAvailability(int carId)
    {
        //if car is Unlocked or not show buy button or "next" button and also check if text is required.
        if (gi.unlockedCarsID.Contains(carId))
        {
            Debug.Log("inside unlocked cars");
            foreach (GameObject item in nextSprites)
            {
                item.gameObject.SetActive(true);
            }
            buyFrame.SetActive(false);

            lockSprite.SetActive(false);
            levelLockedText.gameObject.SetActive(true);
            levelLockedText.text = ArabicFixer.Fix(arTxtOwned);
        }
        else
        {
            Debug.Log("inside locked cars");
            foreach (GameObject item in nextSprites)
            {
                item.gameObject.SetActive(false);
            }
            lockSprite.SetActive(false);
            levelLockedText.gameObject.SetActive(false);
            buyFrame.SetActive(true);
        }

        // Strictly greater: levelNeeded 10 is locked at level 9 and open at level 10.
        if (gi.currentCar.levelNeeded > GlobalData.Instance.Level)
        {
            Debug.Log("inside locked level");
            //show level needed text
            //show lock sprite
            //Disable Next button
            //Disable buy button
            foreach (GameObject item in nextSprites)
            {
                item.gameObject.SetActive(false);
            }

            lockSprite.SetActive(true);
            levelLockedText.gameObject.SetActive(true);
            // With no saved Language the default is Arabic, so the Arabic text is shown until
            // another language is stored.
            if (PlayerPrefs.GetString("Language", "Arabic") == "Arabic")
            {
                levelLockedText.text = ArabicFixer.Fix(arTxtLevelNeeded + gi.currentCar.levelNeeded);
            }
            else
            {
                levelLockedText.text = "Level needed " + gi.currentCar.levelNeeded;
            }
            buyFrame.gameObject.SetActive(false);
        }
        
    }
    private void DisableAllCars()
    {
        foreach (CarInformation item in gi.carInformation)
        {
            item.gameObject.SetActive(false);
        }
    }




    public void OnMenuReady()
    {
        // Reads flags on the Animator of the main camera's root; the plate menu is closed before
        // its animator flag is cleared.
        if (Camera.main.transform.root.GetComponent<Animator>().GetBool("Plate Customization"))
        {

            if (platesMenu.PlatesShown)
                platesMenu.showOrHidePlatesMenu();
            Camera.main.transform.root.GetComponent<Animator>().SetBool("Plate Customization", false);
        }
        if (Camera.main.transform.root.GetComponent<Animator>().GetBool("Camera Text"))
        {
            Camera.main.transform.root.GetComponent<Animator>().SetBool("Camera Text", false);
        }


    }




}
