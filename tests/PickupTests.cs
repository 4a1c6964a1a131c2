/*
 * Drives one stage run through the pickup triggers: a coin from the first coin shape ahead of the
 * car, the gem and the invincibility power-up, each reached with DriveTo and hit with Enter. After
 * each pickup it checks the counters, displays and hidden renderers. It then checks the
 * invincibility window from start to end, and finally that the spawner brings the power-up back
 * ahead of the car.
 */
using System;
using UnityEngine;
using Xunit;

public class PickupTests : GameTest
{
	[Fact]
	public void CoinsGemsAndTheInvincibilityPowerUpPayThroughTheCarsTriggersAndTheSpawnerShowsThePowerUpAgain()
	{
		StageScene stage = StageScene.Load();
		GameInfo info = stage.Info;
		stage.Go();
		Transform car = stage.Car.transform;
		// Every trail coin starts at z of at least 100, so the test takes its first coin from a
		// coin shape ahead of the car.
		Assert.True(Array.TrueForAll(stage.CoinTrail.coins, c => c.transform.position.z >= 100));
		Transform shape = Array.Find(stage.CoinShapes.Coins, s => s.position.z > car.position.z);
		Assert.NotNull(shape);

		Coin coin = shape.GetComponentInChildren<Coin>();
		stage.DriveTo(coin);
		stage.Enter(coin);
		Host.RunFrames(1);
		Assert.Equal(1, info.TotalCoins);
		Assert.Equal("1", info.coinsDisplay.text);
		Assert.False(coin.renderer.enabled);
		// Collecting the coin emits exactly one particle from the first coin particle system.
		Assert.Equal(1, stage.CoinParticles.coinParticles[0].particleCount);

		int diamonds = GlobalData.Instance.Diamonds;
		stage.DriveTo(stage.Gem);
		stage.Enter(stage.Gem);
		Host.RunFrames(1);
		Assert.Equal(diamonds + 1, GlobalData.Instance.Diamonds);
		Assert.Equal((diamonds + 1).ToString(), info.diamondsDisplay.text);
		Assert.False(stage.Gem.renderer.enabled);

		int vehicles = LayerMask.NameToLayer("Vehicles");
		PowerUpBar bar = info.invincibilityBar;
		stage.DriveTo(stage.Invincibility);
		stage.Enter(stage.Invincibility);
		// One second in, invincibility is on, the bar has drained to between 0.7 and 0.9 of its
		// width, and the power-up has been lifted above y = 500.
		Host.RunSeconds(1);
		Assert.True(info.invincible);
		// Damage resistance, ignored collisions with the Obsticles and Traffic layers, and forward
		// speed (190 against 160) all change together, and all revert together at the end.
		Assert.Equal(500000, stage.Damage.MaxDamageResistence);
		Assert.True(Physics.GetIgnoreLayerCollision(vehicles, LayerMask.NameToLayer("Obsticles")));
		Assert.True(Physics.GetIgnoreLayerCollision(vehicles, LayerMask.NameToLayer("Traffic")));
		Assert.Equal(190, stage.Vehicle.forwardSpeed, 0);
		Assert.Equal(Vector3.zero, bar.transform.localPosition);
		Assert.InRange(bar.displayBar.ClipRect.width, 0.7f, 0.9f);
		Assert.True(stage.Invincibility.transform.position.y > 500);

		// At 5.5 s after pickup the power-up has ended and every change has been undone.
		Host.RunSeconds(4.5f);
		Assert.False(info.invincible);
		Assert.False(Physics.GetIgnoreLayerCollision(vehicles, LayerMask.NameToLayer("Obsticles")));
		Assert.False(Physics.GetIgnoreLayerCollision(vehicles, LayerMask.NameToLayer("Traffic")));
		Assert.Equal(160, stage.Vehicle.forwardSpeed, 0);
		Assert.Equal(bar.hidePosition, bar.transform.localPosition);
		Assert.Equal(2000, stage.Damage.MaxDamageResistence);

		// Within 25 s the spawner drops the power-up back below y = 500, ahead of the car, with
		// its renderer on.
		Assert.True(Host.RunUntil(() => stage.Invincibility.transform.position.y < 500, 25));
		Assert.True(stage.Invincibility.transform.position.z > car.position.z);
		Assert.True(stage.Invincibility.renderer.enabled);
		Assert.Empty(Host.Errors);
	}
}
