/*
 * Exercises the menu store: buying coins and keys with gems, a gem pack that is granted only after
 * payment, restore and the free tab, and levelling up a power-up. Each test builds the menu with
 * MenuScene.Build and acts through its buttons, confirm popup and GlobalData.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	static string Text(StoreButton b, string child) { return b.transform.Find(child).GetComponent<tk2dTextMesh>().text; }

	[Fact]
	public void TheStoreSellsCoinsAndKeysForGemsAGemPackOnlyWhenPaidAndShowsTheFreeTab()
	{
		MenuScene s = MenuScene.Build();
		StoreButton b = s.StoreButton;
		tk2dButton buy = b.GetComponent<tk2dButton>();
		GlobalData g = GlobalData.Instance;
		Host.RunFrames(1);
		Assert.Equal(new[] { "50 Gems", "1.99" }, new[] { Text(b, "title"), Text(b, "price") });
		s.Store.SetStoreCoins();
		// The coins item gives 500 coins for 5 gems, so 4 gems shows the not-enough popup and
		// leaves the store on tab 0.
		Assert.Equal(new[] { "500", "5" }, new[] { Text(b, "itemQuantity"), Text(b, "price") });
		g.Diamonds = 4;
		buy.Press();
		Assert.True(s.NotEnough.gameObject.activeSelf);
		Assert.Equal(0, s.StoreTab);
		Host.RunFrames(1);
		s.NotEnough.Hide();

		g.Diamonds = 30;
		s.Store.SetStoreCoins();
		buy.Press();
		s.IsSure.Ok();
		s.Store.SetStoreKeys();
		int keys = g.Keys;
		buy.Press();
		s.IsSure.Ok();
		// From 30 gems, coins cost 5 and keys cost 2, which leaves 23. Keys rise by 3.
		Assert.Equal(new[] { 1500, 23, keys + 3 }, new[] { g.Coins, g.Diamonds, g.Keys });

		s.Store.SetStoreGems();
		buy.Press();
		Host.RunFrames(1);
		// Pressing the gem pack without payment changes nothing and logs no analytics event.
		Assert.Equal(23, g.Diamonds);
		Assert.Empty(AnalyticsLog.KochavaEvents);
		IAP.PayForTest("co.velsavia.hazalhadeedtatweef.50gems");
		buy.Press();
		Host.RunFrames(1);
		buy.Press();
		Host.RunFrames(1);
		// After one payment, two presses grant 50 gems once (23 + 50 = 73), with a single
		// analytics event.
		Assert.Equal(73, g.Diamonds);
		Assert.Single(AnalyticsLog.KochavaEvents);
		GoogleIAB.AddPurchaseForTest("co.velsavia.hazalhadeedtatweef.50gems");
		s.Iap.RestorePurchases();
		Host.RunFrames(1);
		// Restoring the same purchase adds no gems. It only shows the restore popup.
		Assert.Equal(73, g.Diamonds);
		Assert.True(s.Iap.restorePurchasesPopup.gameObject.activeSelf);
		s.Store.SetStoreFree();
		Assert.Equal(Vector3.zero, s.Store.freeStore.localPosition);
		Assert.True(s.Store.RateUsText.activeSelf);
		Assert.Equal(3, s.StoreTab);
		Assert.Contains("Shop_Keys", AnalyticsLog.Screens);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void APowerUpLevelUpChargesItsPriceSavesTheLevelAndSetsTheDuration()
	{
		MenuScene s = MenuScene.Build();
		PowerUpElement coins = s.PowerUps[0], gems = s.PowerUps[1];
		Host.RunFrames(1);
		// Power-up 1 starts with a duration of 6.
		Assert.Equal(6, GlobalData.Instance.powerUpsDuration[1]);
		GlobalData.Instance.Coins = 5;
		coins.ActiveButton();
		Assert.True(s.NotEnough.gameObject.activeSelf);
		// With 5 coins the coin power-up can't be afforded, and the store switches to tab 1.
		Assert.Equal(1, s.StoreTab);
		Host.RunFrames(1);
		s.NotEnough.Hide();

		gems.ActiveButton();
		Assert.True(gems.description.activeSelf);
		Assert.False(coins.description.activeSelf);
		// The first press only shows the description. The second opens the confirm popup.
		gems.ActiveButton();
		s.IsSure.Ok();
		Assert.Equal(20, GlobalData.Instance.Diamonds);
		Assert.Equal(2, PlayerPrefs.GetInt("PowerUpLevels_1"));
		// Level 2 is saved under "PowerUpLevels_1", the duration grows from 6 to 7 and the next
		// price shows 20.
		Assert.Equal(7, GlobalData.Instance.powerUpsDuration[1]);
		Assert.Equal("20", gems.txt_price.text);
		Assert.Equal(new[] { "part 19", "part 19", "part 20", "part 20" },
			gems.transform.Find("LevelsBar").GetComponentsInChildren<tk2dSprite>().Select(x => x.spriteName).ToArray());
	}
}
