/*
 * Drives a loaded stage through four stunts in turn (a jump, a near miss while drifting, breaking
 * an obstacle and a full spin) and checks after each that the stunt score, coin count and floating
 * stunt name have updated.
 */
using System;
using UnityEngine;
using Xunit;

public class ScoringTests : GameTest
{
	[Fact]
	public void AJumpANearMissWhileDriftingADestroyedObstacleAndASpinEachPayScoreCoinsAndAFloatingText()
	{
		PlayerPrefs.SetString("Language", "English");
		StageScene stage = StageScene.Load();
		GameInfo info = stage.Info;
		stage.Go();
		// Each check waits 0.6 s for the HUD. Scores add up from the GlobalData bonuses Make sets:
		// jump 50, then near miss +20 = 70, destroy +40 = 110 and spin +30 = 140.
		Action<int, string> paid = (score, text) =>
		{
			Host.RunSeconds(0.6f);
			Assert.Equal(score, info.GetCurrentStuntsScore());
			Assert.Equal(info.TotalCoins.ToString(), info.coinsDisplay.text);
			Assert.Equal(text, stage.Combos.infoText.descText.text);
		};

		stage.Car.rigidbody.velocity += Vector3.up * 8;
		paid(50, "Jump");
		Assert.Equal(10, info.TotalCoins);
		// Landing pays nothing, so the coins stay at 10.
		Host.RunSeconds(1.5f);
		Assert.True(stage.Vehicle.oneGrounded);
		Assert.Equal(10, info.TotalCoins);

		UIContinuousButton right = StageScene.Touch("Right.png");
		Assert.True(Host.RunUntil(() => Array.Exists(stage.NearMissZones, z => z.gameObject.activeInHierarchy), 10));
		right.TouchDown();
		Host.RunSeconds(0.3f);
		Assert.True(stage.Vehicle.drifting);
		stage.Leave(Array.Find(stage.NearMissZones, z => z.gameObject.activeInHierarchy));
		right.TouchUp();
		paid(70, "Near Miss");
		Assert.Single(stage.NearMisses.audio.OneShots);
		Assert.Equal(20, info.TotalCoins);

		BreakableObject obstacle = Array.Find(stage.Obstacles, o => o.gameObject.activeInHierarchy);
		stage.Enter(obstacle);
		paid(110, "Destroy");
		Assert.Equal(30, info.TotalCoins);
		Assert.Equal(obstacle.ObsticleSound, obstacle.audio.OneShots[0]);

		right.TouchDown();
		Assert.True(Host.RunUntil(() => stage.Stunts.stuntsCount == 1, 15));
		right.TouchUp();
		paid(140, "360");
		Assert.Equal(40, info.TotalCoins);
		Assert.Empty(Host.Errors);
	}
}
