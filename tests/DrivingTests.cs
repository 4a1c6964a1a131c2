/*
 * Loads a race stage and checks the player car from countdown to driving. It covers constraints
 * and controls while counting down, then throttle, brake, camera cycling, the speedometer needle,
 * nitrous boost, touch steering, drift grip and the flipped-car reset. StageScene.Load builds the
 * stage, optionally after a callback that edits loaded resources; the later tests call Go and
 * drive from there. Time moves only through Host's RunSeconds, RunFrames and RunUntil, and touches
 * are fed with Input.SetTouches, so each assertion reads state after a known span. Each test ends
 * by requiring an empty Host.Errors.
 */
using UnityEngine;
using Xunit;

public class DrivingTests : GameTest
{
	[Fact]
	public void TheChosenCarWaitsOutTheCountdownFrozenThenIsFreeWithTheControlsOn()
	{
		GlobalData.Instance.PlayerCarID = 1;
		// The callback edits the Car1 resource before the stage spawns it. It sets camAngleChange
		// and strips tyre 0 of both colliders and their references. The empty-error check at the
		// end shows the car still runs without them.
		StageScene stage = StageScene.Load(more: s =>
		{
			VehicleParent car1 = ((GameObject)Resources.Load("CarsIngameHH/Car1")).GetComponent<VehicleParent>();
			car1.camAngleChange = 10;
			CarWheelColScript tyre = car1.wheels[0];
			tyre.vertCol.gameObject.SetActive(false);
			tyre.wideCol.gameObject.SetActive(false);
			tyre.vertCol = tyre.wideCol = null;
		});
		Host.RunSeconds(1);
		Assert.Equal("Car1(Clone)", stage.Car.name);
		Assert.Equal(new[] { 35f, -25f }, new[] { stage.Focus.camScript.angle, stage.Focus.camScript.angle2 });
		Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationY, stage.Car.rigidbody.constraints);
		Assert.False(stage.Control.steeringWheelSprite.activeSelf);
		Assert.NotNull(GameObject.Find("Brake.png"));
		// Ready is showing 4 s after load and Go at 7 s. One second later the constraints are
		// lifted, Go is hidden and both wheel controls show.
		Host.RunSeconds(3);
		Assert.True(stage.Info.readyStart.enabled);
		Host.RunSeconds(3);
		Assert.True(stage.Info.goStart.enabled);
		Assert.False(stage.Control.steeringWheelSprite.activeSelf);

		Host.RunSeconds(1);
		Assert.Equal(RigidbodyConstraints.None, stage.Car.rigidbody.constraints);
		Assert.False(stage.Info.goStart.enabled);
		Assert.True(stage.Control.steeringWheelSprite.activeSelf);
		Assert.True(stage.Control.brakingWheelSprite.activeSelf);
		Assert.False(stage.Control.uiObj.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ThrottleDrivesTheCarTheBrakeSlowsItAndTheCamerasAndNeedleFollow()
	{
		StageScene stage = StageScene.Load();
		stage.Go();
		Host.RunSeconds(1);
		Transform car = stage.Car.transform, cam = stage.MainCamera.transform;
		// One second of throttle reaches 160. TotalDistance is z / 10 rounded, so more than 20
		// means the car has covered over 200 units.
		Assert.Equal(160, stage.Vehicle.forwardSpeed, 1);
		Assert.Equal(Mathf.RoundToInt(car.position.z / 10), stage.Info.TotalDistance);
		Assert.True(stage.Info.TotalDistance > 20);
		// The needle is linear here: 160 gives −240° and 80 gives −120°, which is 1.5° per unit of
		// speed.
		Assert.True(Quaternion.Angle(Quaternion.Euler(0, 0, -240), stage.Speedometer.speedCurser.transform.localRotation) < 1);
		Assert.InRange(cam.position.z, car.position.z - 20, car.position.z);

		// Holding the brake lights the brake flare and cuts speed to 80 within a second. Releasing
		// it switches the flare off, and throttle brings speed back to 110 a second later.
		UIContinuousButton brake = StageScene.Touch("Brake.png");
		LensFlare brakeLight = stage.Car.GetComponent<BrakeLights>().brakes[0];
		brake.TouchDown();
		Assert.True(brakeLight.enabled);
		Host.RunSeconds(1);
		Assert.Equal(80, stage.Vehicle.forwardSpeed, 1);
		Assert.True(Quaternion.Angle(Quaternion.Euler(0, 0, -120), stage.Speedometer.speedCurser.transform.localRotation) < 1);
		brake.TouchUp();
		Assert.False(brakeLight.enabled);
		Host.RunSeconds(1);
		Assert.Equal(110, stage.Vehicle.forwardSpeed, 1);

		// Each press cycles the camera and saves PreferredCamera. The order is the 360 follow
		// camera, then the hood camera with the main camera off, then the main follow camera 6 to
		// 8 units behind.
		stage.CameraButton.Press();
		Host.RunFrames(1);
		Assert.Equal((int)CameraState.FollowCam_360, PlayerPrefs.GetInt("PreferredCamera"));
		Assert.Same(car, stage.Focus.smoothFollow.target);
		stage.CameraButton.Press();
		Host.RunFrames(1);
		Assert.True(stage.Vehicle.hoodCam.enabled);
		Assert.False(stage.MainCamera.enabled);
		// An 8-unit upward kick hands the view to the follow camera within 1.5 s and back to the
		// hood camera within 3 s; the saved preference stays HoodCam.
		stage.Car.rigidbody.velocity += Vector3.up * 8;
		Assert.True(Host.RunUntil(() => stage.Focus.camScript.enabled, 1.5f));
		Assert.True(Host.RunUntil(() => stage.Vehicle.hoodCam.enabled, 3));
		Assert.Equal((int)CameraState.HoodCam, PlayerPrefs.GetInt("PreferredCamera"));
		stage.CameraButton.Press();
		Host.RunFrames(2);
		Assert.True(stage.Focus.camScript.enabled);
		Assert.InRange(cam.position.z, car.position.z - 8, car.position.z - 6);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BoostBurnsTheTankAndRefillsOnlyAfterTheDelay()
	{
		StageScene stage = StageScene.Load();
		stage.Go();
		stage.BoostButton.Press();
		Host.RunSeconds(1);
		Assert.True(stage.Vehicle.boosting);
		Assert.True(stage.Nitrous.nitrousParticle.isPlaying);
		Assert.True(stage.MainCamera.fieldOfView > 75);
		// The tank drains 0.5 per second of boost, and the nitrous bar's clip width tracks the
		// tank value.
		Assert.Equal(0.5f, stage.Vehicle.boost, 1);
		Assert.Equal(stage.Vehicle.boost, stage.Info.nitrousBar.displayBar.ClipRect.width);

		// Once the tank is empty, the boost flag clears and the flame stops. The tank stays at 0
		// for 4.8 s and has started refilling by 6 s. Two seconds later the tank and bar are full
		// and the view is back to 60.
		Assert.True(Host.RunUntil(() => stage.Vehicle.boost == 0, 2));
		Host.RunFrames(1);
		Assert.False(ControlScript.boostBtn);
		Assert.False(stage.Nitrous.nitrousParticle.isPlaying);
		Host.RunSeconds(4.8f);
		Assert.Equal(0, stage.Vehicle.boost);
		Host.RunSeconds(1.2f);
		Assert.InRange(stage.Vehicle.boost, 0.1f, 0.6f);
		Host.RunSeconds(2);
		Assert.Equal(1, stage.Vehicle.boost);
		Assert.Equal(1, stage.Info.nitrousBar.displayBar.ClipRect.width);
		Assert.Equal(60, stage.MainCamera.fieldOfView, 0);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheSteeringWheelTurnsTheCarTheDriftSwitchStiffensTheGripAndAFlippedCarIsReset()
	{
		StageScene stage = StageScene.Load();
		stage.Go();
		// This is the wheel's centre: halfway across the left 35% of the screen, a quarter of the
		// height up. A touch 100 px above it, dragged to 100 px right, turns the wheel a quarter
		// turn clockwise, giving full right steer of 1.
		Vector2 wheel = new Vector2(Screen.width * 0.35f / 2, Screen.height / 4);
		Input.SetTouches(new Touch { fingerId = 1, phase = TouchPhase.Began, position = wheel + new Vector2(0, 100) });
		Host.RunFrames(1);
		Input.SetTouches(new Touch { fingerId = 1, phase = TouchPhase.Moved, position = wheel + new Vector2(100, 0) });
		Host.RunSeconds(0.5f);
		Assert.Equal(1, ControlScript.steerAxisStatic);
		Assert.InRange(stage.Car.transform.eulerAngles.y, 20, 40);
		Assert.True(stage.Vehicle.drifting);
		Input.SetTouches(new Touch { fingerId = 1, phase = TouchPhase.Ended, position = wheel + new Vector2(100, 0) });
		Host.RunSeconds(1);
		Assert.Equal(0, ControlScript.steerAxisStatic);

		CarWheelColScript tyre = stage.Vehicle.wheels[0];
		Assert.Equal(0.2f, tyre.sideGrip, 2);
		// With drift on, side grip is 0.2. The drift button switches to Drift Off with grip 1.5,
		// and a second press restores both.
		stage.DriftButton.Press();
		Host.RunFrames(1);
		Assert.Equal("Drift Off", stage.Drift.buttonSprite.spriteName);
		Assert.Equal(1.5f, tyre.sideGrip);
		stage.DriftButton.Press();
		Host.RunFrames(1);
		Assert.Equal("Drift on", stage.Drift.buttonSprite.spriteName);
		Assert.Equal(0.2f, tyre.sideGrip, 2);

		stage.BrakeWheel.Down();
		Host.RunSeconds(3);
		Assert.Equal(0, stage.Vehicle.forwardSpeed);
		Vector3 at = stage.Car.transform.position;
		// A 1.1 s spell upside down is not reset, since x is unchanged. Five seconds upside down
		// puts the car upright at x 0, height 1.5, on the same z.
		stage.Car.transform.rotation = Quaternion.Euler(0, 0, 180);
		Host.RunSeconds(1.1f);
		stage.Car.transform.rotation = Quaternion.identity;
		Host.RunSeconds(3);
		Assert.Equal(at.x, stage.Car.transform.position.x, 1);
		stage.Car.transform.rotation = Quaternion.Euler(0, 30, 180);
		Host.RunSeconds(5);
		Assert.Equal(Quaternion.identity, stage.Car.transform.rotation);
		Assert.Equal(new Vector3(0, 1.5f, stage.Car.transform.position.z), stage.Car.transform.position);
		Assert.Empty(Host.Errors);
	}
}
