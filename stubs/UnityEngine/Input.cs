// Stand-in for the engine's input (Input, Touch, KeyCode, TouchScreenKeyboard): there is no device
// here; the host or a test sets axes, buttons, keys, touches and the keyboard's text through the
// stand-in-only setters, and the game reads them as it would read the device.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly Dictionary<string, int> buttons = new Dictionary<string, int>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static Touch[] touchList = new Touch[0];

		public static bool simulateMouseWithTouches = true;

		/// <summary>Stand-in only: the value GetAxis gives for this axis until set again.</summary>
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		/// <summary>Stand-in only: presses or releases a button; a press counts as "down" in the
		/// next frame the loop runs.</summary>
		public static void SetButton(string buttonName, bool pressed)
		{
			if (!pressed) buttons.Remove(buttonName);
			else if (!buttons.ContainsKey(buttonName)) buttons[buttonName] = Time.frameCount + 1;
		}
		/// <summary>Stand-in only: holds or releases a key.</summary>
		public static void SetKey(KeyCode key, bool held) { if (held) keys.Add(key); else keys.Remove(key); }
		/// <summary>Stand-in only: the touches on the screen until set again.</summary>
		public static void SetTouches(params Touch[] touches) { touchList = touches ?? new Touch[0]; }

		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
		public static bool GetButton(string buttonName) { return buttons.ContainsKey(buttonName); }
		public static bool GetButtonDown(string buttonName)
		{
			int frame;
			return buttons.TryGetValue(buttonName, out frame) && frame == Time.frameCount;
		}
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static int touchCount { get { return touchList.Length; } }

		internal static void Reset()
		{
			axes.Clear(); buttons.Clear(); keys.Clear();
			touchList = new Touch[0];
			simulateMouseWithTouches = true;
		}
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, Escape = 27 }

	public class TouchScreenKeyboard
	{
		/// <summary>Stand-in only: the keyboard Open gave last, for the host or a test to type into.</summary>
		public static TouchScreenKeyboard Opened { get; private set; }

		public string text;
		/// <summary>Settable here: the host or a test closes the keyboard.</summary>
		public bool done, wasCanceled;

		public static TouchScreenKeyboard Open(string text)
		{
			return Opened = new TouchScreenKeyboard { text = text };
		}

		internal static void Reset() { Opened = null; }
	}
}
