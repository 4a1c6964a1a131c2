/*
 * Checks that finishing a rewarded video from the menu pays the currency named in
 * MsgBoxNotEnough.vr and slides in the matching info popup. The shown helper returns the index of
 * the popup sitting at y = 0, and watch plays one video and then gives it three frames to
 * complete.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuVideoTests : GameTest
{
	[Fact]
	public void AFinishedMenuVideoPaysWhatThePopupAskedForAndShowsItsNotice()
	{
		MenuScene s = MenuScene.Build(x => x.Obj<FyberInitialize>("_Fyber"));
		FyberManager fyber = s.Videos.GetComponent<FyberManager>();
		GlobalData g = GlobalData.Instance;
		Func<int> shown = () => Array.FindIndex(s.Videos.videoInfoPopups.infoPopups, p => p.transform.localPosition.y == 0);
		Action watch = () => { fyber.ShowFyberRewardedVideo(); Host.RunFrames(3); };
		Host.RunSeconds(1);
		int coins = g.Coins, gems = g.Diamonds;

		g.Keys = 0;
		MsgBoxNotEnough.vr = VirtualCurrency.keys;
		watch();
		Assert.Equal(2, g.Keys);
		Assert.Equal(0, shown());
		// A second keys video leaves Keys at 2, so it pays no further keys.
		MsgBoxNotEnough.vr = VirtualCurrency.keys;
		watch();
		Assert.Equal(2, g.Keys);

		MsgBoxNotEnough.vr = VirtualCurrency.gems;
		watch();
		Assert.Equal(new[] { gems + 3, 2 }, new[] { g.Diamonds, shown() });
		fyber.ShowVideoForOneFreeGem();
		Host.RunFrames(3);
		Assert.Equal(new[] { gems + 4, 7 }, new[] { g.Diamonds, shown() });
		// This video is played without setting vr, and it pays 150 coins; the assertion after it
		// confirms vr has fallen back to coins.
		watch();
		Assert.Equal(new[] { coins + 150, gems + 4, 1 }, new[] { g.Coins, g.Diamonds, shown() });
		Assert.Equal(VirtualCurrency.coins, MsgBoxNotEnough.vr);
		// After the manager is disabled and re-enabled it must still pay: the next video adds
		// another 150 coins.
		fyber.enabled = false;
		fyber.enabled = true;
		watch();
		Assert.Equal(coins + 300, g.Coins);
		Assert.Empty(Host.Errors);
	}
}
