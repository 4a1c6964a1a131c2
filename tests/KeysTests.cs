using System;
using UnityEngine;
using Xunit;

public class KeysTests : GameTest
{
	[Fact]
	public void KeysAreGrantedForElapsedIntervalsAndTakeKeyStartsTheCountdown()
	{
		// The saved counter fell due 1300 s ago: 600 s a key, rounded up, gives 3.
		PlayerPrefs.SetString("StartCounting", DateTime.Now.AddSeconds(-1300).Ticks.ToString());
		int keysBefore = GlobalData.Instance.Keys;
		KeysManager keys = new GameObject("_KeysManager").AddComponent<KeysManager>();
		keys.keyCount = new[] { new GameObject("KeysShown").AddComponent<tk2dTextMesh>() };
		keys.keyCounter = new GameObject("Countdown").AddComponent<tk2dTextMesh>();
		Host.RunFrames(1);
		Assert.Equal(keysBefore + 3, GlobalData.Instance.Keys);
		Assert.Equal((keysBefore + 3).ToString(), keys.keyCount[0].text);

		keys.TakeKey();
		Assert.Equal(keysBefore + 2, GlobalData.Instance.Keys);
		Assert.Equal((keysBefore + 2).ToString(), keys.keyCount[0].text);
		Host.RunSeconds(1.1f);
		Assert.Matches("^(09:5[0-9]|10:00)$", keys.keyCounter.text);

		keys.ReplenishKeys();
		Host.RunSeconds(1.1f);
		Assert.Equal(1000000, GlobalData.Instance.Keys);
		Assert.False(PlayerPrefs.HasKey("StartCounting"));
		Assert.False(keys.keyCounter.gameObject.activeSelf);

		// A key spent at the maximum starts the countdown again, and the key comes back when due.
		keys.TakeKey();
		PlayerPrefs.SetString("StartCounting", DateTime.Now.AddSeconds(-1).Ticks.ToString());
		Host.RunSeconds(1.1f);
		Assert.Equal(1000000, GlobalData.Instance.Keys);
	}
}
