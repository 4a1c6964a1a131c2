/*
 * Crashes the car on a loaded stage and checks the slow-motion ending, the save-me screen and both
 * ways to continue. One run is reused: a first crash continued with 3 gems, then a second with no
 * gems left, continued by a rewarded video.
 */
using UnityEngine;
using Xunit;

public class CrashTests : GameTest
{
	[Fact]
	public void ACrashEndsTheRunInSlowMotionAndSaveMeContinuesForGemsOrAFinishedVideo()
	{
		FyberInGameAdsControl ads = null;
		StageScene stage = StageScene.Load(more: s => ads = s.AddSaveMeAds());
		GameInfo info = stage.Info;
		Transform car = stage.Car.transform, saveMe = stage.SaveMeButton.transform;
		stage.Go();
		car.position += Vector3.right * 3;
		GameObject edge = new GameObject("Edge");
		edge.tag = "DamagingTrigger";
		// The car is pushed 3 to the side and enters a trigger tagged DamagingTrigger. This is
		// expected to end the run at time scale 0.3.
		stage.Enter(StageScene.Trigger(edge));
		Assert.True(info.isGameOver);
		Assert.Equal(0.3f, Time.timeScale);
		Assert.Equal(Vector3.zero, stage.DamageSprite.transform.localPosition);
		Assert.True(stage.Damage.crashRenderer.enabled);
		Assert.True(stage.Radio.audio.mute);
		Host.RunSeconds(3.2f);
		Assert.NotEqual(Vector3.zero, saveMe.localPosition);
		// The save-me button is still away after 3.2 seconds. By 3.4 it is at the origin and time
		// is stopped at 0.
		Host.RunSeconds(0.2f);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(Vector3.zero, saveMe.localPosition);
		Assert.True(ads.gemsButton.activeSelf && ads.videoButton.activeSelf && ads.QuitSaveMeButton.activeSelf);
		Assert.False(stage.Chase.policeCarEnabled);

		GlobalData.Instance.Diamonds = 3;
		ads.GemsContinuePlay();
		// Continuing takes all 3 gems and puts the car back at x 0, y 1.5.
		Assert.Equal(0, GlobalData.Instance.Diamonds);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(new Vector2(0, 1.5f), new Vector2(car.position.x, car.position.y));
		Assert.False(stage.Damage.isCrashed || info.isGameOver);
		Assert.Equal(new Vector3(0, 1000, 0), saveMe.localPosition);
		Assert.Equal(new Vector3(0, -1000, -10), stage.DamageSprite.transform.localPosition);
		Assert.True(stage.Damage.mainRenderer.enabled);
		Assert.False(stage.Radio.audio.mute);
		Host.RunSeconds(1);
		Assert.True(stage.Vehicle.forwardSpeed > 20);

		stage.Damage.CrashCar();
		Host.RunSeconds(3.4f);
		ads.GemsContinuePlay();
		// With 0 gems left, the gems continue only shows the no-gems message, and the car stays
		// crashed.
		Assert.True(ads.msgNoGems.activeSelf);
		Assert.False(ads.msgNoVideos.activeSelf);
		Assert.True(stage.Damage.isCrashed);
		Assert.Equal(0, Time.timeScale);

		ads.ShowRewardedVideo();
		Assert.False(ads.videoButton.activeSelf || ads.gemsButton.activeSelf);
		// The video is expected to finish within three frames and continue the run, with the video
		// button shown again.
		Host.RunFrames(3);
		Assert.False(stage.Damage.isCrashed || info.isGameOver);
		Assert.Equal(1, Time.timeScale);
		Assert.True(ads.videoButton.activeSelf);
		Assert.False(ads.VideoStarted);
		Assert.Empty(Host.Errors);
	}
}
