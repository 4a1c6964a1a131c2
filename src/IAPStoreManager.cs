/*
 * Sets up in-app purchasing on Google Play and grants what was bought. Start builds a price map
 * for the product ids, starts the billing plugin and queries owned items. The inventory reply
 * re-grants owned car items and consumes every other owned item. UI calls reach BuyPackage, which
 * checks the network and hands off to the matching PackageInformation entry. BuyInAppPackage runs
 * the store purchase, and its callback calls GivePackage to add gems or raise carPurchaseVerified.
 * GivePackage reads productIdPrices, so Start must have run first.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


public class IAPStoreManager : MonoBehaviour 
{
	/// <summary>
	/// Order matters: Start copies entry i into packages[i].packId, so packages must be laid out in
	/// the same order.
	/// </summary>
	private string[] androidSkus = new string[]
	{
		"co.velsavia.hazalhadeedtatweef.50gems",
		"co.velsavia.hazalhadeedtatweef.150gems",
		"co.velsavia.hazalhadeedtatweef.350gems",
		"co.velsavia.hazalhadeedtatweef.800gems",
		"co.velsavia.hazalhadeedtatweef.3000gems",
		"co.velsavia.hazalhadeedtatweef.5000gems",
		"co.velsavia.hazalhadeedtatweef.car1",
		"co.velsavia.hazalhadeedtatweef.car2",
	};
	
	private string[] iosProductIds = new string[]
	{
		"co.velsavia.hazalhadeedtatweef.50gems",
		"co.velsavia.hazalhadeedtatweef.150gems",
		"co.velsavia.hazalhadeedtatweef.350gems",
		"co.velsavia.hazalhadeedtatweef.800gems",
		"co.velsavia.hazalhadeedtatweef.3000gems",
		"co.velsavia.hazalhadeedtatweef.5000gems",
		"co.velsavia.hazalhadeedtatweef.car1",
		"co.velsavia.hazalhadeedtatweef.car2",
	};



	public PackageInformation[] packages;

	/// <summary>
	/// Gem counts by package index, copied into packages[i].Coins by Start and UpdateAmounts.
	/// </summary>
	public int[] packageAmount = {
		50,
		150,
		350,
		800,
		2250,
		5000
	};

	/// <summary>
	/// Paired by index with iosProductIds. For example, the third id maps to 9.99.
	/// </summary>
	private float[] packagePrices = 
	{
		1.99f,
		4.99f,
		9.99f,
		19.99f,
		49.99f,
		99.99f,
		99.99f,
		49.99f
	};

	/// <summary>
	/// Product id to price. GivePackage and the purchase callback turn the price into a string for
	/// the analytics "IAP" event and for carPurchaseVerified.
	/// </summary>
	Dictionary<string, float> productIdPrices = new Dictionary<string, float> ();

	public enum IAPStoreState
	{
		IAPStoreMenu,
		IAPTillShop
	}

	/// <summary>
	/// Static, so the value is shared by every instance and survives scene loads. Start resets it
	/// to the menu state.
	/// </summary>
	public static IAPStoreState currentIAPState = IAPStoreState.IAPStoreMenu;
	private string bundleID;
	private string bundleIDCurrentlyPurchased;

	public Transform restorePurchasesPopup;

	/// <summary>
	/// Raised by GivePackage for a successful car purchase or restore, with the price string and a
	/// number fixed per car (21 or 19).
	/// </summary>
	public event System.Action<string,int> carPurchaseVerified;

	public bool enableTestSku = false;

	void Start () 
	{

		/*Loop throug the ios Skus
		 * Create the productIdPrices for those products.
		 * we need this for kochava integration
		 */
		foreach (string sku in this.iosProductIds) 
		{
			// Dictionary.Add throws on a duplicate key, so each entry in iosProductIds must be
			// distinct.
			productIdPrices.Add(sku, packagePrices [Array.IndexOf (iosProductIds, sku)]);
		}


		string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
		
		IAP.init(key);
		// The plugin now checks purchase signatures itself before reporting results.
		GoogleIAB.setAutoVerifySignatures(true);
		
		string[] skusArray = this.androidSkus;
		
		// The result arrives asynchronously through queryInventorySucceededEvent, which is only
		// handled while this component is enabled.
		GoogleIAB.queryInventory(skusArray);
		
		// Fills the inspector-assigned packages with ids and gem amounts by index. This is skipped
		// entirely if there are more packages than SKUs.
		if(packages.Length <= androidSkus.Length)
		{
			for(int i = 0; i < packages.Length; i++)
			{
				if(i <= androidSkus.Length)
				{
					packages[i].packId = androidSkus[i];
					packages[i].Coins = packageAmount[i];
				}
			}
		}
		currentIAPState = IAPStoreState.IAPStoreMenu;
		
	}

	
	private void OnEnable()
	{
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
	}
	
	private void OnDisable()
	{
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
	}
	
	/// <summary>
	/// Handles both the startup query and the restore query.
	/// </summary>
	void queryInventorySucceededEvent (List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		
		
		Debug.Log ( string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ));
		
		
		// Check for previous purchases
		foreach( var purchase in purchases )
		{
			// The two car items are non-consumable, so owning one means it was bought. The car is
			// granted again with didSucceed true, which raises carPurchaseVerified.
			if (purchase.productId == "co.velsavia.hazalhadeedtatweef.car1")
			{
				GivePackage(purchase.productId, 0, true);
			}
			else if (purchase.productId == "co.velsavia.hazalhadeedtatweef.car2")
			{
				GivePackage(purchase.productId, 0, true);
			}
			else
			{
				Debug.Log("consuming Product Id = " + purchase.productId);
				// Owned gem items are consumed so they can be bought again. Consuming here does
				// not add gems.
				GoogleIAB.consumeProduct(purchase.productId);
			}
		}
	}

	/// <summary>
	/// Makes a real web request, because reachability alone does not prove a working connection.
	/// The callback gets false when the request reports an error.
	/// </summary>
	IEnumerator checkInternetConnection(Action<bool> action){
		WWW www = new WWW ("http://google.com");
		yield return www;
		if (www.error != null) {
			action (false);
		} else {
			action(true);
		}
	}

	private void UpdateAmounts()
	{
		if(packages.Length <= androidSkus.Length)
		{
			for(int i = 0; i < packages.Length; i++)
			{
				if(i <= androidSkus.Length)
				{
					packages[i].packId = androidSkus[i];
					packages[i].Coins = packageAmount[i];
				}
			}
		}
	}


	public void BuyPackage(StoreItem storeItem)
	{
		// The quick offline check comes first. The coroutine below runs only when some network is
		// reported.
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log("Please make sure that you are connected to the internet.");
		}
		else
		{

            // The package is looked up only after the connection test succeeds. bundleID is set
            // even when the id is empty.
            StartCoroutine(checkInternetConnection((isConnected) =>
			{
                if (isConnected)
				{
                    Debug.Log(storeItem.packgeID);
                    bundleID = storeItem.packgeID;
                    if (!string.IsNullOrEmpty(storeItem.packgeID))
					{
                        for (int i = 0; i < packages.Length; i++)
						{
                            // The first package whose packId matches gets the call. No match means
                            // nothing happens.
                            if (packages[i].packId == storeItem.packgeID)
							{
                                packages[i].GetPackage();
                                break;
                            }
                        }
                    }
				}

                else
				{
                    Debug.Log("Not connected");
                }
            }));

		}



    }


	/// <summary>
	/// Re-running the inventory query makes queryInventorySucceededEvent re-grant owned cars.
	/// </summary>
	public void RestorePurchases()
	{
		Debug.Log("Retreiving Purchases from Restore Purchases");
		GoogleIAB.queryInventory(androidSkus);
		restorePurchasesPopup.GetComponent<HideRestorePerchasesPopup>().showPopup();
    }

	public void BuyInAppPackage(string packageId = "", int Amount = 0)
	{
		Debug.Log ("purchasing product " + packageId + " Amount: " + Amount);
        if (!string.IsNullOrEmpty(packageId))
		{
			// Cars go through the non-consumable purchase path. Every other id is bought as a
			// consumable.
			if (packageId == "co.velsavia.hazalhadeedtatweef.car1" || packageId == "co.velsavia.hazalhadeedtatweef.car2") 
			{
				Debug.Log("purchasing non Consumable product " + packageId);
				IAP.purchaseNonconsumableProduct (packageId, (didSucceed, SomeValue) =>
				{
					// For cars the analytics event is sent here, because GivePackage only sends it
					// for non-car ids.
					if (didSucceed)
						Kochava.FireEvent("IAP", productIdPrices[packageId].ToString());

					Debug.Log ("Sending Kotcahava IAP Event from buyINApp Package for cars");
					Debug.Log ("purchasing non Consumable product " + packageId + " result: " + didSucceed);
					// GivePackage is called even on failure. It then adds nothing and only logs.
					GivePackage(packageId, Amount, didSucceed);
				});
			} 
			else 
			{
				IAP.purchaseConsumableProduct (packageId, (didSucceed, SomeValue) =>
				{
					Debug.Log ("purchasing Consumable product " + packageId + " result: " + didSucceed);
					GivePackage(packageId, Amount, didSucceed);
                });
			}
		}
	}


	/// <summary>
	/// Precondition: when didSucceed is true, packageId must be a key of productIdPrices, or the
	/// lookup throws.
	/// </summary>
	public void GivePackage(string packageId = "", int Amount = 0, bool didSucceed = false)
	{
		// This analytics event fires before the empty-id check.
		if (didSucceed && packageId != "co.velsavia.hazalhadeedtatweef.car1" && packageId != "co.velsavia.hazalhadeedtatweef.car2")
		{
			Debug.Log ("kotchava logging eevent not for a car");
			Kochava.FireEvent("IAP", productIdPrices[packageId].ToString());
		}
		Debug.Log ("package id in givepackage =" + packageId);

		if (!string.IsNullOrEmpty(packageId))
		{
			// Out-of-range amounts become 0. For example, 8000 or -5 adds no gems.
			if(Amount < 0)
			{
				Amount = 0;
			}
			else if(Amount > 7500)
			{
				Amount = 0;
			}
			bundleID = string.Empty;
			switch (packageId)
			{
			case "co.velsavia.hazalhadeedtatweef.50gems":
				if (didSucceed){
					Debug.Log ("Purchased Package : " + packageId);
					GlobalData.Instance.Diamonds += Amount;
				}
				break;
			
			case "co.velsavia.hazalhadeedtatweef.150gems":
				if (didSucceed){
					Debug.Log ("Purchased Package : " + packageId);
					GlobalData.Instance.Diamonds += Amount;
				}
				break;
			
			case "co.velsavia.hazalhadeedtatweef.350gems":
				if (didSucceed){
					Debug.Log ("Purchased Package : " + packageId);
					GlobalData.Instance.Diamonds += Amount;
				}
				break;
			
			case "co.velsavia.hazalhadeedtatweef.800gems":
				if (didSucceed) {
					Debug.Log ("Purchased Package : " + packageId);
					GlobalData.Instance.Diamonds += Amount;
				}
				break;
			
			case "co.velsavia.hazalhadeedtatweef.3000gems":
				if (didSucceed){
					Debug.Log ("Purchased Package : " + packageId);
					GlobalData.Instance.Diamonds += Amount;
				}
				break;
			
			case "co.velsavia.hazalhadeedtatweef.5000gems":
				if (didSucceed){
					Debug.Log ("Purchased Package : " + packageId);
					GlobalData.Instance.Diamonds += Amount;
				}
				break;

			// No gem amount applies to cars. Subscribers to carPurchaseVerified grant the car
			// instead.
			case "co.velsavia.hazalhadeedtatweef.car1":
				if (didSucceed){
						carPurchaseVerified(productIdPrices[packageId].ToString(), 21);
						Debug.Log ("Purchased Package : " + packageId);
				
				}
				break;
			
			case "co.velsavia.hazalhadeedtatweef.car2":
				if (didSucceed){
						carPurchaseVerified(productIdPrices[packageId].ToString(), 19);
						Debug.Log ("Purchased Package : " + packageId);
				}
				break;
			}
		}
	}


	/// <summary>
	/// Decodes a base64 receipt whose body is a brace-wrapped list of key = value pairs separated
	/// by semicolons. It reads the base64 "purchase-info" value, decodes that the same way, and
	/// returns its "product-id". A missing key or a repeated key throws.
	/// </summary>
	private string GetPurchasedProductCode(string encoded64String)
    {
        Byte[] decodedresult = Convert.FromBase64String(encoded64String);
        string decodedString = System.Text.Encoding.UTF8.GetString(decodedresult);
        
        Dictionary<string, string> jsonEncodedString = new Dictionary<string, string>();
        // For example, after decoding, {"a" = "b"; "c" = "d";} yields the pieces "a" = "b" and "c"
        // = "d". The trailing empty piece is skipped because it has no '='.
        string[] decodedSplitted = decodedString.Trim().TrimStart('{').TrimEnd('}').Split(';');
        
        foreach (string strSplitted in decodedSplitted)
        {
            if (strSplitted.Contains("="))
            {
                // The split is limited to two parts so the '=' padding at the end of a base64
                // value stays in the value.
                string[] keyValue = strSplitted.Split(new char[] { '=' }, 2);
                jsonEncodedString.Add(keyValue[0].Trim().TrimStart('\"').TrimEnd('\"'), keyValue[1].Trim().TrimStart('\"').TrimEnd('\"'));
            }
        }
        
        // The second level is itself base64, so it must be decoded before it is parsed.
        Byte[] PurchaseInfoencodedresult = Convert.FromBase64String(jsonEncodedString["purchase-info"]);
        decodedString = System.Text.Encoding.UTF8.GetString(PurchaseInfoencodedresult);
        string[] purchaseInfoSplitted = decodedString.Trim().TrimStart('{').TrimEnd('}').Split(';');

        jsonEncodedString.Clear();
        foreach (string strSplitted in purchaseInfoSplitted)
        {
            if (strSplitted.Contains("="))
            {
                string[] keyValue = strSplitted.Split(new char[] { '=' }, 2);
                jsonEncodedString.Add(keyValue[0].Trim().TrimStart('\"').TrimEnd('\"'), keyValue[1].Trim().TrimStart('\"').TrimEnd('\"'));
            }
        }
        
        return jsonEncodedString["product-id"];
	}
}
