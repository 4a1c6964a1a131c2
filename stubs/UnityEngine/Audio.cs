// Stand-in for the engine's audio (AudioSource, AudioClip, AudioListener): nothing is heard here;
// these keep what the game sets and what it asked to play.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>Seconds; the host or a test sets it on the clips it makes.</summary>
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool mute, loop, ignoreListenerPause, ignoreListenerVolume;
		/// <summary>Stand-in only: every clip PlayOneShot was given, in order.</summary>
		public readonly List<AudioClip> OneShots = new List<AudioClip>();

		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { OneShots.Add(clip); }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
		public static bool pause;

		internal static void Reset()
		{
			volume = 1;
			pause = false;
		}
	}

	public partial class Component
	{
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}

	public sealed partial class GameObject
	{
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}
}
