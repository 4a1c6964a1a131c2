/*
 * Builds a stage with one checkpoint, its controller, the save-me ads and a next-checkpoint timer,
 * then checks the timed loop. Passing the checkpoint adds time and moves it ahead, running out
 * ends the run as time over, gems give time back, and failed video requests restore the popup. The
 * Load callback wires every reference by hand, and the controller and GameInfo point at each
 * other.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CheckPointTests : GameTest
{
	[Fact]
	public void ACheckpointPassedAddsItsTimeAndMovesAheadTheTimerRunningOutEndsTheRunAsTimeOverAndSaveMeGivesTimeBack()
	{
		CheckPointController controller = null;
		CheckPointTrigger trigger = null;
		CheckPointTimer nextTimer = null;
		FyberInGameAdsControl ads = null;
		StageScene stage = StageScene.Load(more: s =>
		{
			GameObject point = s.Root("CheckPoint", "Untagged", 300);
			StageScene.Trigger(point);
			point.AddComponent<Checkpoint>().checkpoint = point;
			trigger = point.AddComponent<CheckPointTrigger>();
			trigger.checkPointTime = 5;
			trigger.coinEffectHolder = StageScene.Child("CheckPointEffect", s.Hud).transform;
			trigger.coinPickEffect = trigger.coinEffectHolder.gameObject.AddComponent<ParticleSystem>();
			controller = trigger.checkPointController = s.Root("CheckPointController").AddComponent<CheckPointController>();
			controller.checkPoint = point.GetComponent<Checkpoint>();
			controller.obsticlePoints = s.Horizon.obsticlePoints;
			controller.deltaDistance = 150;
			controller.initialTime = 14;
			controller.timer = StageScene.Part<tk2dTextMesh>("Timer", s.Hud);
			controller.gameInfo = s.Info;
			s.Info.checkPointController = controller;
			ads = s.AddSaveMeAds();
			nextTimer = StageScene.Part<CheckPointTimer>("NextCheckPoint", s.Hud);
			nextTimer.initialTime = 20;
			nextTimer.timer = nextTimer.gameObject.AddComponent<tk2dTextMesh>();
		});
		GameInfo info = stage.Info;
		Transform point = controller.checkPoint.transform, car = stage.Car.transform;
		stage.Go();
		// Go is expected to leave the main timer at 7 and the next-checkpoint timer at 13, from
		// initial values 14 and 20.
		Assert.Equal("7", controller.timer.text);
		Assert.Equal("13", nextTimer.timer.text);

		Assert.True(Host.RunUntil(() => car.position.z > point.position.z - 10, 5));
		int left = controller.CheckPointTimer;
		Vector3 passed = point.position;
		stage.Enter(trigger);
		// Entering the trigger adds its checkPointTime of 5 to the time left. The point moves 50
		// to 250 ahead, onto the x of one of the horizon's obstacle points.
		Assert.Equal(left + 5, controller.CheckPointTimer);
		Assert.InRange(point.position.z, passed.z + 50, passed.z + 250);
		Assert.Contains(point.position.x, stage.Horizon.obsticlePoints.Select(p => p.position.x));
		// The coin effect is expected at the passed spot, 2 units up, with one particle emitted.
		Assert.Equal(passed + Vector3.up * 2, trigger.coinEffectHolder.position);
		Assert.Equal(1, trigger.coinPickEffect.particleCount);

		float next = point.position.z;
		// left + 3.5 seconds have not used up the left + 5 the pass gave, so the run goes on. 2
		// seconds more (left + 5.5) ends it.
		Host.RunSeconds(left + 3.5f);
		Assert.True(point.position.z > next);
		Assert.False(info.isGameOver);
		Host.RunSeconds(2);
		Assert.True(info.isGameOver);
		Assert.Equal("0", controller.timer.text);
		Assert.True(stage.TimeUpText.activeSelf);
		// Time over is expected to stop time fully, bring the save-me button to the origin, mute
		// the radio and turn off the police.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(Vector3.zero, stage.SaveMeButton.transform.localPosition);
		Assert.True(stage.Radio.audio.mute);
		Assert.False(stage.Chase.policeCarEnabled);

		GlobalData.Instance.Diamonds = 3;
		ads.GemsContinuePlay();
		// Gems are expected to give back between 8 and 12 seconds and restart time within a
		// second.
		Assert.InRange(controller.CheckPointTimer, 8, 12);
		Host.RunSeconds(1);
		Assert.False(info.isGameOver);
		Assert.Equal(1, Time.timeScale);

		// A failed video request, for time or for double coins, gives the popup back.
		ads.ShowRewardedVideo();
		// Calls the ads manager's error callback directly to make the video request fail.
		ads.GetComponent<FyberManager>().OnSPBrandEngageErrorReceived("error");
		Assert.True(!ads.VideoStarted && ads.QuitSaveMeButton.activeSelf && ads.msgNoVideos.activeSelf);
		ads.DoubleCoinsVideo();
		ads.GetComponent<FyberManager>().OnSPBrandEngageErrorReceived("error");
		Assert.False(ads.VideoStarted);
		Assert.Empty(Host.Errors);
	}
}
