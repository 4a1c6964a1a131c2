// Stand-in for CryptoPlayerPrefs, saved prefs meant to be hard to edit: its ints and floats are
// kept in PlayerPrefs under the same key names, so they survive a restart and HasKey also sees
// keys the game writes with plain PlayerPrefs. Values are stored as they are: the game reads its
// prefs (GlobalData, from MainMenuManager.Awake) before it sets the salt, so a salted value
// would read back wrong on the next start.
using UnityEngine;

public static class CryptoPlayerPrefs
{
	/// <summary>Sets the salt the real library mixes into its entries; values here are not salted (see above).</summary>
	public static void setSalt(int salt) { }

	public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
	public static void DeleteAll() { PlayerPrefs.DeleteAll(); }
	public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
	public static int GetInt(string key) { return PlayerPrefs.GetInt(key); }
	public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }
	public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
	public static float GetFloat(string key) { return PlayerPrefs.GetFloat(key); }
}
