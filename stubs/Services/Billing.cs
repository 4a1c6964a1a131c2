// Stand-in for the in-app billing plugin (IAP, GoogleIAB, GoogleIABManager): no store is reached
// and nothing is paid here. Purchases fail as cancelled unless a test paid for that purchase with
// IAP.PayForTest; the inventory holds no purchase but those
// a test adds with GoogleIAB.AddPurchaseForTest. Results are reported before the call returns.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class IAP
{
	internal static readonly List<string> paid = new List<string>();

	/// <summary>Stand-in only: the next purchase of this product succeeds, as if the player paid.</summary>
	public static void PayForTest(string productId) { paid.Add(productId); }

	public static void init(string androidPublicKey) { }

	public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
	{
		Purchase(productId, completionHandler);
	}

	public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
	{
		Purchase(productId, completionHandler);
	}

	static void Purchase(string productId, Action<bool, string> completionHandler)
	{
		bool didSucceed = paid.Remove(productId);
		if (!didSucceed) Debug.Log("Billing stand-in: purchase of " + productId + " cancelled, nothing is paid here");
		if (completionHandler != null) completionHandler(didSucceed, didSucceed ? "Purchased" : "User canceled");
	}
}

public static class GoogleIAB
{
	static readonly List<string> owned = new List<string>();

	/// <summary>Stand-in only: the player owns this product from now on, as a paid purchase would
	/// leave it, until it is consumed.</summary>
	public static void AddPurchaseForTest(string productId) { owned.Add(productId); }

	/// <summary>Stand-in only: no purchase owned or paid and no subscriber to the billing events.</summary>
	public static void ResetForTest()
	{
		owned.Clear();
		IAP.paid.Clear();
		GoogleIABManager.ClearSubscribers();
	}

	public static void setAutoVerifySignatures(bool shouldVerify) { }

	/// <summary>Reports the owned purchases; no sku details are known here.</summary>
	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> purchases = owned.ConvertAll(id => new GooglePurchase(id));
		GoogleIABManager.RaiseQueryInventorySucceeded(purchases, new List<GoogleSkuInfo>());
	}

	public static void consumeProduct(string sku) { owned.Remove(sku); }
}

public static class GoogleIABManager
{
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;

	internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
	}
	internal static void ClearSubscribers() { queryInventorySucceededEvent = null; }
}

public class GooglePurchase
{
	internal GooglePurchase(string productId) { this.productId = productId; }
	public string productId { get; private set; }
}

public class GoogleSkuInfo { }
