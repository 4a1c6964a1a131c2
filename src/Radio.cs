/*
 * Plays a radio from one AudioSource. The PlayRadio coroutine matches the volume to the global
 * music setting every frame. When the source is idle, it plays a random clip for the current
 * state, stepping FadeIn, Song, Static, Song. In track mode it plays random songAudio2 clips
 * instead. RadioPower cycles the modes, and FadeRadio lowers the volume for a time.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class Radio : MonoBehaviour {
	public bool trackOn = false;
	public tk2dSprite buttonSprite;
	public AudioClip soundTrack;
	public AudioClip[] fadeAudio;
	public AudioClip[] talkAudio;
	public AudioClip[] songAudio;
	public AudioClip[] commercialAudio;
	public AudioClip[] staticAudio;
	public AudioClip[] songAudio2;
	public bool radioOn = true;
	private float originalVolume;
	AudioSource _audio;
	public BroadCast radioState = BroadCast.FadeIn;
	
	private int currentPlayedSong;

	public enum BroadCast{
		Talk,
		Commercial,
		Song,
		Static,
		FadeIn,
		FadeOut
	}
	
	private void Awake(){
		_audio = audio;

	}
	
	void Start () {
		// The cast keeps the low 32 bits of the tick count; TalkSounds reseeds the same shared
		// generator.
		UnityEngine.Random.seed = (int)DateTime.Now.Ticks;

		originalVolume = _audio.volume;

		StartCoroutine(PlayRadio());

		// The source keeps playing while AudioListener is paused and ignores the listener's
		// volume, so only this script sets its loudness.
		_audio.ignoreListenerPause = true;
		_audio.ignoreListenerVolume = true;
		
	}
	
	IEnumerator PlayRadio(){
		string playChance= string.Empty;
		ProportionValue<string> [] list = new ProportionValue<string> [] {
			ProportionValue.Create (.5, "s"),
			ProportionValue.Create (.2, "t"),
			ProportionValue.Create (.2, "i"),
			ProportionValue.Create (.1, "c")
		};


		yield return new WaitForSeconds(1);
		while(true) {

			if(!GlobalData.Instance.IsMusicOn){
				_audio.volume = 0;
			}else{
				_audio.volume = originalVolume;
			}

			// While a clip plays, the loop just waits a frame; a muted clip still counts as
			// playing.
			if(_audio.isPlaying){
				yield return new WaitForEndOfFrame();
				continue;
			}
			
			if (trackOn) {
				yield return new WaitForSeconds(1);
				Debug.Log("Hello World");
				PlayRadioAudio (songAudio2);
				continue;
			}

			// The loop ends when the radio and the track are off. RadioOn starts a new coroutine.
			if(!radioOn){
				break;
			}

			trackOn = false;
			// Talk, Commercial and FadeOut have no case, so in those states nothing plays and the
			// state stays put.
			switch(radioState) {
			case BroadCast.FadeIn:

				PlayRadioAudio(fadeAudio);
				radioState = BroadCast.Song;
				
				break;
			case BroadCast.Song:
				PlayRadioAudio(songAudio);
				radioState = BroadCast.Static;
				break;
			case BroadCast.Static:
				yield return new WaitForSeconds(1);
				PlayRadioAudio(staticAudio);
				radioState = BroadCast.Song;
				
				break;
			}
			yield return new WaitForEndOfFrame();
		}
		
		yield return new WaitForEndOfFrame();
	}
	
	public void PlayRadioAudio(AudioClip[] sounds){
		int randInt = 0;
		// Range excludes its upper bound, so 4 clips give 0 to 3; an empty array gives 0, and the
		// Length check then skips playing.
		randInt = UnityEngine.Random.Range(0, sounds.Length);
		
		// PlayRadio changes the state only after this call, so songAudio picks are remembered for
		// PlayNextSong and fade or static picks are not.
		if(radioState == BroadCast.Song){
			currentPlayedSong = randInt;
			
		}
		if(sounds.Length > 0 && !_audio.isPlaying){
			_audio.clip = sounds[randInt];
			_audio.Play();
		}
		
	}
	
	public void PlayNextSong(){
		AudioClip [] list;
		
		if(radioOn){
			list = songAudio;
		}
		else {
			list = songAudio2;
		}
		
		currentPlayedSong++;
		// Wraps to the start: with 3 songs, index 2 steps to 0.
		if(currentPlayedSong >= list.Length){
			currentPlayedSong = 0;
		}
		
		_audio.clip = list[currentPlayedSong];
		_audio.Play();
	}
	
	public void RadioOff(){
		radioOn = false;
		_audio.mute = true;
		if (buttonSprite) {
			buttonSprite.spriteId = buttonSprite.GetSpriteIdByName("Radio off");
		}
	}
	
	public void RadioOn(){
		radioOn = true;
		_audio.mute = false;
		if (buttonSprite) {
			buttonSprite.spriteId = buttonSprite.GetSpriteIdByName("Radio on");
		}
		StartCoroutine(PlayRadio());
	}
	
	public void CommercialMusicOn(){
		_audio.mute = false;
		if(!GlobalData.Instance.IsMusicOn){
			_audio.volume = 0;
		}else{
			_audio.volume = originalVolume;
		}
		PlayRadioAudio(songAudio2);
	}
	
	public void RadioPower(){
		// Cycles from radio to track, from track to off, and from off back to radio. Radio mode
		// switches to track mode, track mode mutes into off, and any other state restarts the
		// radio with a new PlayRadio coroutine.
		if(radioOn && !trackOn){
			trackOn = true;
			radioOn = false;
			Debug.Log("enter Here");
			if (buttonSprite) {
				buttonSprite.spriteId = buttonSprite.GetSpriteIdByName("track");
			}
			gameObject.audio.Stop();
			CommercialMusicOn();
		}
		else if(trackOn && !radioOn){
			trackOn = false;
			radioOn = false;
			gameObject.audio.loop = false;
			gameObject.audio.mute = true;
			if (buttonSprite) {
				buttonSprite.spriteId = buttonSprite.GetSpriteIdByName("musicoff");
			}
		}
		else{
			trackOn = false;
			gameObject.audio.Stop();
			RadioOn();
		}
	}
	
	public IEnumerator FadeRadio(float fadeLength){
		while(true){
			// Lowers the volume by 0.05 per frame until it is 0.1 or less, holds for fadeLength
			// seconds, then restores originalVolume; starting from 0.5, the dip takes about eight
			// frames.
			if(_audio.volume > .1f){
				_audio.volume -= .05f;
			}
			else{
				break;
			}
			yield return null;
		}
		yield return new WaitForSeconds(fadeLength);
		_audio.volume = originalVolume;
	}
}
