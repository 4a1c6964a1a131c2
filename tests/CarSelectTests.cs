/*
 * Checks the car select menu in a fresh menu scene: stepping through cars with wrap-around, buying
 * with coins or gems through a confirm box, and unlocking by finished videos, payment or restored
 * purchase. Each test builds its own MenuScene and runs a frame so the menu has set itself up
 * before the first call. GlobalData.Instance holds the coins, gems and current car id that the
 * purchases read and change.
 */
using UnityEngine;
using Xunit;

public class CarSelectTests : GameTest
{
	[Fact]
	public void NextAndPreviousCarWrapAroundShowingPricesBonusesAndOwnedOrLevelLockedState()
	{
		MenuScene s = MenuScene.Build();
		CarSelectMenu c = s.CarSelect;
		Host.RunFrames(1);
		// Car 0 is expected owned from the start, so no buy frame shows.
		Assert.Equal("Owned", c.levelLockedText.text);
		Assert.False(c.buyFrame.activeSelf);

		// PrevCar from car 0 wraps to index 3. The previewed car's model is expected as
		// carNRes(Clone), with the previous model removed.
		c.PrevCar();
		Host.RunFrames(1);
		Assert.True(s.Cars[3].gameObject.activeSelf);
		Assert.False(s.Cars[0].gameObject.activeSelf);
		Assert.Null(GameObject.Find("car0Res(Clone)"));
		Assert.NotNull(GameObject.Find("car3Res(Clone)"));
		Assert.True(c.lockSprite.activeSelf);
		Assert.False(c.buyFrame.activeSelf || c.nextSprites[0].activeSelf);
		Assert.Equal("Level needed 5", c.levelLockedText.text);

		// Two NextCar calls from car 3 wrap to car 1 (3 → 0 → 1). Car 1 is expected priced 20
		// coins and 5 gems, with 0 of 2 videos watched and bonus bars at half scale.
		c.NextCar();
		c.NextCar();
		Assert.Equal(1, GlobalData.Instance.PlayerCarID);
		Assert.Equal(new[] { "20", "5", "0/2" }, new[] { c.coinsPriceText.text, c.diamondPriceText.text, c.AdsNumberText.text });
		Assert.Equal(0.5f, c.distanceBounsSprite.scale.x);
		Assert.Equal(0.5f, c.spinBounsSprite.scale.x);
		Assert.True(c.buyFrame.activeSelf);
		Assert.False(c.lockSprite.activeSelf || c.nextSprites[0].activeSelf || c.levelLockedText.gameObject.activeSelf);
	}

	[Fact]
	public void ACarIsBoughtWithCoinsOrGemsOnConfirmAndTooFewCoinsOpenTheCoinsStoreTab()
	{
		MenuScene s = MenuScene.Build();
		CarSelectMenu c = s.CarSelect;
		Host.RunFrames(1);
		c.NextCar();
		// 19 coins is one short of car 1's 20. The menu is expected to open the not-enough box
		// with store tab 1 selected.
		GlobalData.Instance.Coins = 19;
		c.UnlockCarWithCoins();
		Assert.True(s.NotEnough.gameObject.activeSelf);
		Assert.Equal("You don't have enough Coins", s.NotEnough.textToModify.text);
		Assert.Equal(1, s.StoreTab);
		Host.RunFrames(1);
		s.NotEnough.Hide();

		GlobalData.Instance.Coins = 1000;
		c.UnlockCarWithCoins();
		Assert.True(s.IsSure.gameObject.activeSelf);
		s.IsSure.Ok();
		Assert.False(s.IsSure.gameObject.activeSelf);
		// The confirm takes car 1's 20 from 1000, leaving 980.
		Assert.Equal(980, GlobalData.Instance.Coins);
		Assert.True(c.nextSprites[0].activeSelf);
		Assert.False(c.buyFrame.activeSelf);

		c.NextCar();
		GlobalData.Instance.Diamonds = 4;
		c.UnlockCarWithDiamond();
		s.IsSure.Ok();
		// Car 2 costs 3 gems here (4 leaves 1). Both bought cars are expected saved under
		// PlayerPrefs keys Car plus their id.
		Assert.Equal(1, GlobalData.Instance.Diamonds);
		Assert.Contains(2, s.Info.unlockedCarsID);
		Assert.True(PlayerPrefs.HasKey("Car1") && PlayerPrefs.HasKey("Car2"));
	}

	[Fact]
	public void FinishedVideosUnlockACarAndAPaidOrRestoredPurchaseUnlocksAPremiumCar()
	{
		const string car1 = "co.velsavia.hazalhadeedtatweef.car1";
		// Car 2 is given car1's package id before the scene starts. Paying for that id later is
		// expected to unlock id 21, not 2.
		MenuScene s = MenuScene.Build(scene => scene.Cars[2].PackageID = car1);
		CarSelectMenu c = s.CarSelect;
		Host.RunFrames(1);
		c.NextCar();
		// Each video call is run for three frames. After the first the counter reads 1/2 and the
		// car stays locked; the second unlocks it.
		c.UnlockCarWithAds();
		Host.RunFrames(3);
		Assert.Equal("1/2", c.AdsNumberText.text);
		Assert.DoesNotContain(1, s.Info.unlockedCarsID);
		c.UnlockCarWithAds();
		Host.RunFrames(3);
		Assert.Contains(1, s.Info.unlockedCarsID);
		Assert.True(c.buyFrame.activeSelf);
		// The buy frame is shown right after the unlock and expected gone within 2 seconds.
		Host.RunSeconds(2);
		Assert.False(c.buyFrame.activeSelf);

		c.NextCar();
		c.UnlockPremiumCarWithMoney();
		Host.RunFrames(2);
		Assert.DoesNotContain(21, s.Info.unlockedCarsID);
		// Without a payment, the premium unlock adds nothing and logs no analytics event. After
		// IAP.PayForTest the same call unlocks 21 and logs exactly one.
		Assert.Empty(AnalyticsLog.KochavaEvents);
		IAP.PayForTest(car1);
		c.UnlockPremiumCarWithMoney();
		Host.RunFrames(2);
		Assert.Contains(21, s.Info.unlockedCarsID);
		Assert.Single(AnalyticsLog.KochavaEvents);

		GoogleIAB.AddPurchaseForTest("co.velsavia.hazalhadeedtatweef.car2");
		// RestorePurchases is expected to open its popup and save car 19 at once, with no frames
		// run.
		s.Iap.RestorePurchases();
		Assert.True(s.Iap.restorePurchasesPopup.gameObject.activeSelf);
		Assert.Contains(19, s.Info.unlockedCarsID);
		Assert.True(PlayerPrefs.HasKey("Car19"));
		Assert.Empty(Host.Errors);
	}
}
