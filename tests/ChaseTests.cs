/*
 * Runs a loaded stage to check the police chase and the free-road power-up. The first test holds
 * the brake and expects the police to stay behind for maxTimeTillBusting, then close in and catch
 * the car. The second presses the power-up button before and after enough road blocks are passed,
 * then times the effect.
 */
using UnityEngine;
using Xunit;

public class ChaseTests : GameTest
{
	[Fact]
	public void ACarTooSlowForTooLongIsReachedByThePoliceAndCaught()
	{
		StageScene stage = StageScene.Load();
		stage.Go();
		Transform car = stage.Car.transform, police = stage.Police.transform;
		Assert.InRange(car.position.z - police.position.z, 40, 60);
		StageScene.Touch("Brake.png").TouchDown();
		Host.RunSeconds(stage.Chase.maxTimeTillBusting);
		Assert.Equal(0, stage.Vehicle.forwardSpeed);
		// After the full allowed slow time the police is still expected 40 to 60 units behind, and
		// then to reach the car within 3 more seconds.
		Assert.InRange(car.position.z - police.position.z, 40, 60);
		Assert.True(Host.RunUntil(() => Vector3.Distance(police.position, car.position) < 1, 3));
		stage.Hit(stage.Police);
		Assert.True(stage.Damage.isCrashed);
		Assert.True(stage.Damage.crashRenderer.enabled);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheFreeRoadPowerUpClearsThePoliceBlocksForItsTimeOnceEnoughArePassed()
	{
		StageScene stage = StageScene.Load();
		DifficultyControlledPoliceBlocks blocks = stage.PoliceBlocks;
		FreeRoadPowerup freeRoad = stage.FreeRoad;
		Host.RunFrames(1);
		stage.FreeRoadButton.Press();
		// Pressing before enough blocks are passed is expected to leave the blocks active.
		Assert.True(blocks.RoadBlocksActive);
		Assert.True(Host.RunUntil(() => blocks.totalBlocksPassed >= freeRoad.totalBlocksNeeded, 30));
		Host.RunFrames(1);
		Assert.True(freeRoad.powerUpReadyText.activeSelf);

		stage.FreeRoadButton.Press();
		Assert.False(blocks.RoadBlocksActive);
		Assert.True(stage.Vehicle.policePowerupEffect.isPlaying);
		Assert.True(stage.Vehicle.policePowerUpSound.isPlaying);
		Assert.False(freeRoad.policePowerUpBtn.activeSelf);
		Host.RunSeconds(10);
		Assert.All(blocks.RoadBlock, b => Assert.Equal(-1000, b.position.z));
		// During the effect every block sits at z -1000. 10 seconds in, the timer reads 4, and 5.1
		// seconds later the blocks are active again, with one over 150 ahead of the car.
		Assert.Equal("4", freeRoad.powerUptimer.text);
		Host.RunSeconds(5.1f);
		Assert.True(blocks.RoadBlocksActive);
		Assert.Contains(blocks.RoadBlock, b => b.position.z > stage.Car.transform.position.z + 150);
		Assert.True(freeRoad.policePowerUpBtn.activeSelf);
		Assert.False(freeRoad.policePowerUpTextHolder.activeSelf);
		Assert.Empty(Host.Errors);
	}
}
