/*
 * Checks the in-stage pause and radio controls and the restart flow that spends keys. Each test
 * wires HUD buttons in the StageScene.Load callback, so that pressing a button sends its message
 * name (ShowPauseMenu, RadioPower, ResetLevel) to a stage object; it then presses them and
 * advances the host clock. A second pause press restores the time, motion and audio that the first
 * one stopped. The radio button cycles through its clips and mute, and restart spends one key per
 * reload, showing the no-keys popup once Keys reaches zero.
 */
using System;
using UnityEngine;
using Xunit;

public class PauseTests : GameTest
{
	[Fact]
	public void PauseFreezesAndMutesTheGameUntilPressedAgainAndTheRadioButtonCyclesRadioTrackAndOff()
	{
		// Each radio list holds a single distinct clip, so Assert.Same can tell which list the
		// playing clip came from.
		AudioClip fade = new AudioClip(), song = new AudioClip(), track = new AudioClip(), talk = new AudioClip { length = 2 };
		tk2dButton pause = null, radioButton = null;
		TalkSounds talker = null;
		StageScene stage = StageScene.Load(more: s =>
		{
			pause = StageScene.Button("PauseButton", s.Hud, s.Info.gameObject, "ShowPauseMenu");
			radioButton = StageScene.Button("RadioButton", s.Hud, s.Radio.gameObject, "RadioPower");
			s.Radio.buttonSprite = radioButton.gameObject.AddComponent<tk2dSprite>();
			s.Radio.fadeAudio = new[] { fade };
			s.Radio.songAudio = new[] { song };
			s.Radio.songAudio2 = new[] { track };
			talker = StageScene.Part<TalkSounds>("Talk", s.Radio.gameObject);
			talker.gameObject.AddComponent<AudioSource>();
			talker.radio = s.Radio;
			talker.talkClips = new[] { talk };
		});
		AudioSource radio = stage.Radio.audio;
		Transform car = stage.Car.transform;
		stage.Go();
		// The radio starts on the fade clip as soon as the run begins.
		Assert.Same(fade, radio.clip);

		pause.Press();
		// The car's z is sampled right after the pause press, so any movement seen afterwards
		// would have happened while paused.
		float z = car.position.z;
		Host.RunSeconds(1);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(z, car.position.z);
		Assert.True(AudioListener.pause);
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(Vector3.zero, stage.PauseMenu.transform.localPosition);
		Assert.False(stage.Control.steeringWheelSprite.activeSelf);
		pause.Press();
		Host.RunSeconds(0.5f);
		Assert.Equal(1, Time.timeScale);
		Assert.True(car.position.z > z);
		Assert.False(AudioListener.pause);
		Assert.Equal(1, AudioListener.volume);
		// Unpausing moves the pause menu back off screen to y = -1000 and shows the steering wheel
		// again.
		Assert.Equal(new Vector3(0, -1000, 0), stage.PauseMenu.transform.localPosition);
		Assert.True(stage.Control.steeringWheelSprite.activeSelf);

		// Each press waits 1.1 s before the sprite name is read, which gives the radio time to
		// switch.
		Func<string> press = () => { radioButton.Press(); Host.RunSeconds(1.1f); return stage.Radio.buttonSprite.spriteName; };
		Assert.Equal("track", press());
		Assert.Same(track, radio.clip);
		Assert.True(radio.isPlaying && !radio.mute);
		// The source is stopped twice by hand; the radio must restart the same track on its own,
		// without a press.
		for (int i = 0; i < 2; i++) { radio.Stop(); Host.RunSeconds(1.1f); }
		Assert.True(radio.isPlaying);
		Assert.Same(track, radio.clip);
		// The cycle runs track, then off (muted), then back to the song list with the sprite named
		// Radio on.
		Assert.Equal("musicoff", press());
		Assert.True(radio.mute);
		Assert.Equal("Radio on", press());
		Assert.Same(song, radio.clip);
		Assert.True(radio.isPlaying && !radio.mute);

		// The talker starts its talk clip on its own within 3 s of running time.
		Assert.True(Host.RunUntil(() => talker.audio.isPlaying, 3));
		Assert.Same(talk, talker.audio.clip);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void RestartSpendsAKeyAndReloadsTheStageAndWithNoKeysShowsTheNoKeysMessage()
	{
		PlayerPrefs.SetString("Language", "English");
		PlayerPrefs.SetString("StartCounting", DateTime.Now.AddSeconds(600).Ticks.ToString());
		// One key allows exactly one restart; the second restart below runs with none.
		GlobalData.Instance.Keys = 1;
		StageScene stage = StageScene.Load(more: s =>
		{
			StageScene.Button("Restart", s.ResetButtons, s.Control.gameObject, "ResetLevel");
			AdsPopupMsgs noKeys = s.Control.noKeysMessage = StageScene.Part<AdsPopupMsgs>("NoKeys", s.Hud);
			noKeys.message = noKeys.gameObject.AddComponent<tk2dTextMesh>();
			noKeys.messageTxt = new[] { "No keys left" };
		});
		Action restart = () => StageScene.Current.ResetButtons.GetComponentInChildren<tk2dButton>().Press();
		stage.Go();
		stage.Info.ShowPauseMenu();
		// Restart is pressed from the paused menu; it hides the reset buttons and plays the
		// ignition sound at once, then reloads the stage between 2.2 and 2.4 s later.
		restart();
		Assert.False(stage.ResetButtons.activeSelf);
		Assert.Same(stage.Control.ignitionSound, stage.Control.audio.OneShots[0]);
		Host.RunSeconds(2.2f);
		Assert.Same(stage, StageScene.Current);
		Host.RunSeconds(0.2f);
		Assert.NotSame(stage, StageScene.Current);
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Equal(0, GlobalData.Instance.Keys);
		// Time scale is back to 1 after the reload, even though the stage was paused when restart
		// was pressed.
		Assert.Equal(1, Time.timeScale);

		stage = StageScene.Current;
		// With no keys the stage is not reloaded; instead the no-keys popup slides to z = -25
		// showing the first message text.
		restart();
		Host.RunSeconds(2.5f);
		Assert.Same(stage, StageScene.Current);
		Assert.Equal("No keys left", stage.Control.noKeysMessage.message.text);
		Assert.Equal(new Vector3(0, 0, -25), stage.Control.noKeysMessage.transform.localPosition);
		Assert.Empty(Host.Errors);
	}
}
