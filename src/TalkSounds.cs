/*
 * Every playInterval seconds, after initialWait, plays a random talk clip on its own AudioSource
 * and dips the radio's volume for that clip's length through Radio.FadeRadio.
 */
using UnityEngine;
using System;

public class TalkSounds : MonoBehaviour {
	public AudioClip[] talkClips;
	public Radio radio;
	public int initialWait = 10;
	public int playInterval = 10;

	private int clipId;
	private int randClip;
	
	void Start () {
		UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
		InvokeRepeating("PlayTalkClip", initialWait, playInterval);
	}

	void PlayTalkClip(){
		randClip = UnityEngine.Random.Range (0, talkClips.Length);
		// Without a radio nothing plays, though the timer keeps firing.
		if(radio != null)
		{
			StartCoroutine(radio.FadeRadio(talkClips[randClip].length));
			this.GetComponent<AudioSource>().clip = talkClips[randClip];
			this.GetComponent<AudioSource>().Play();
		}
	}
}
