// Stand-in for the engine's web and platform services (WWW, WWWForm, Application's links and quit,
// network reachability, Android's Java bridge, SystemInfo): there is no network or device here;
// requests complete at once with no error and empty text, and links and quits are recorded.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		public WWW(string url) { }

		public bool isDone { get { return true; } }
		public string error { get { return null; } }
		public string text { get { return ""; } }
		public override bool keepWaiting { get { return false; } }
	}

	public class WWWForm
	{
		/// <summary>Stand-in only: the fields added, by name (numbers as text).</summary>
		public readonly Dictionary<string, string> Fields = new Dictionary<string, string>();
		/// <summary>Stand-in only: the binary data added, by field name.</summary>
		public readonly Dictionary<string, byte[]> BinaryData = new Dictionary<string, byte[]>();

		public void AddField(string fieldName, string value) { Fields[fieldName] = value; }
		public void AddField(string fieldName, int i) { Fields[fieldName] = i.ToString(); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { BinaryData[fieldName] = contents; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static partial class Application
	{
		/// <summary>Stand-in only: every URL OpenURL was given, in order.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();
		/// <summary>Stand-in only: true once the game called Quit.</summary>
		public static bool QuitCalled { get; private set; }
		/// <summary>Settable here: the host or a test takes the device off the network.</summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void OpenURL(string url)
		{
			OpenedURLs.Add(url);
			Debug.Log("OpenURL: " + url);
		}
		public static void Quit()
		{
			QuitCalled = true;
			Debug.Log("Quit");
		}

		static partial void ResetServices()
		{
			OpenedURLs.Clear();
			QuitCalled = false;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Physics.Reset();
			Input.Reset();
			TouchScreenKeyboard.Reset();
			AudioListener.Reset();
			Social.Reset();
		}
	}

	/// <summary>The Java bridge: no Java runs here, so calls answer default values (an empty
	/// object where an object is asked for).</summary>
	public class AndroidJavaObject : IDisposable
	{
		static T Answer<T>()
		{
			return typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)) ? (T)(object)new AndroidJavaObject() : default(T);
		}
		public T Call<T>(string methodName, params object[] args) { return Answer<T>(); }
		public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(); }
		public void CallStatic(string methodName, params object[] args) { }
		public T GetStatic<T>(string fieldName) { return Answer<T>(); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}

	public static class SystemInfo
	{
		/// <summary>Fixed for this machine: a hash of its name.</summary>
		public static readonly string deviceUniqueIdentifier =
			Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
	}
}
