/*
 * Regenerates keys over real time. The Timer coroutine checks once a second against a tick
 * deadline stored in PlayerPrefs, adds the keys that are due and shows an mm:ss countdown. TakeKey
 * spends a key and moves the deadline. Label updates come through GlobalData's KeysChanged event,
 * which is subscribed while the object is enabled.
 */
using UnityEngine;
using System.Collections;
using System;

public class KeysManager : MonoBehaviour
{
	public tk2dTextMesh[] keyCount;
	public tk2dTextMesh keyCounter;

	DateTime dt;
	TimeSpan ts;
	
	long TimeLefTicks;
	long TimeOnClosing;

	const string _KEY_COUNTER = "StartCounting";
	const int _MAXIMUM_COUNTER_KEYS = 1000000;
	
	float timeToGiveKey = 600f;
	int keysAdd;

	// Use this for initialization
	void Start ()
	{
		if (keyCount != null) 
		{
			for (int i = 0; i < keyCount.Length; i++) 
			{
				keyCount [i].text = GlobalData.Instance.Keys.ToString ();
			}
		}
		StartTimer ();
	}
	
	void OnEnable ()
	{
		GlobalData.Instance.KeysChanged += OnKeysChanged;
	}
	
	void StartTimer()
	{
		StartCoroutine (Timer ());
	}
	
	float startTime;
	float delayTime;
	long counterTime;
	long timeDifference;
	TimeSpan elapsedTime;
	float TotalGiveKeys;
	int keyToAdd;
	IEnumerator Timer()
	{
		startTime = Time.realtimeSinceStartup;
		delayTime = 1f;
		// A missing entry reads as tick 0, so on first run regeneration is already due.
		counterTime = long.Parse (PlayerPrefs.GetString (_KEY_COUNTER, "0"));
		while (GlobalData.Instance.Keys < _MAXIMUM_COUNTER_KEYS) 
		{
			counterTime = long.Parse (PlayerPrefs.GetString (_KEY_COUNTER, "0"));
			if (DateTime.Now.Ticks > counterTime) 
			{
				timeDifference = DateTime.Now.Ticks - counterTime;
				elapsedTime = new TimeSpan (timeDifference);
				// 1500 seconds past the deadline gives 1500 / 600 = 2.5, which rounds up to 3
				// keys, then is clamped so Keys never passes the maximum.
				TotalGiveKeys = (float)elapsedTime.TotalSeconds / timeToGiveKey;
				keyToAdd = Mathf.CeilToInt(TotalGiveKeys);
				keyToAdd = keyToAdd  > _MAXIMUM_COUNTER_KEYS - GlobalData.Instance.Keys ? _MAXIMUM_COUNTER_KEYS - GlobalData.Instance.Keys : keyToAdd;
				if(keyToAdd >= 1)
				{
					GlobalData.Instance.Keys += keyToAdd;
					// After a grant, the next deadline is set 600 seconds from now.
					PlayerPrefs.SetString(_KEY_COUNTER, DateTime.Now.AddSeconds(timeToGiveKey).Ticks.ToString ());
				}
			}

			// Paces the loop to one pass per delayTime, which is one second.
			while (Time.realtimeSinceStartup < startTime) 
			{
				yield return null;
			}
			startTime = Time.realtimeSinceStartup + delayTime;
			if (DateTime.Now.Ticks < counterTime && GlobalData.Instance.Keys < _MAXIMUM_COUNTER_KEYS && keyCounter != null) 
			{
				if(!keyCounter.gameObject.activeInHierarchy)
					keyCounter.gameObject.SetActive(true);
				long countDownTimeDifference = counterTime - DateTime.Now.Ticks;
				TimeSpan timeLeft = new TimeSpan(countDownTimeDifference);
				// Dropping the fractional seconds keeps ToString at "hh:mm:ss". Remove(0,3) then
				// strips the hours, so 00:07:30 shows as "07:30".
				timeLeft = TimeSpan.FromSeconds((int)timeLeft.TotalSeconds);
				keyCounter.text = timeLeft.ToString().Remove(0,3);
			}
			yield return null;
		}
		// The loop ends only when Keys reaches the maximum; deleting the deadline makes the next
		// TakeKey start a fresh 600 seconds.
		PlayerPrefs.DeleteKey (_KEY_COUNTER);
		keyCounter.gameObject.SetActive (false);
	}
	
	void OnDisable()
	{
		GlobalData.Instance.KeysChanged -= OnKeysChanged;
	}
	
	void GiveKey(int i)
	{
		GlobalData.Instance.Keys += i;
	}
	
	public void TakeKey()
	{
		if (GlobalData.Instance.Keys > 0)
		{
			GlobalData.Instance.Keys -=  1;
			long counter = long.Parse (PlayerPrefs.GetString (_KEY_COUNTER, "0"));
			// A future deadline is kept when it falls within the next 600 seconds; otherwise the
			// deadline becomes now plus 600 seconds.
			if(counter > DateTime.Now.Ticks){
				if(DateTime.Now.AddSeconds(timeToGiveKey).Ticks > counter)
					PlayerPrefs.SetString (_KEY_COUNTER,  counter.ToString());
				else 
					PlayerPrefs.SetString (_KEY_COUNTER, DateTime.Now.AddSeconds(timeToGiveKey).Ticks.ToString ());
			} else {
				PlayerPrefs.SetString (_KEY_COUNTER, DateTime.Now.AddSeconds(timeToGiveKey).Ticks.ToString ());
			}
			if(!keyCounter.gameObject.activeInHierarchy)
				keyCounter.gameObject.SetActive(true);
			// Keys just fell below the maximum, where the timer had stopped, so it starts again.
			if(GlobalData.Instance.Keys == _MAXIMUM_COUNTER_KEYS - 1)
				StartTimer();
		}
	}
	
	public void ReplenishKeys()
	{
		RepalishKeys ();
	}
	void RepalishKeys()
	{
		// Fills keys straight to the maximum, and leaves them unchanged when they are already
		// there.
		if (GlobalData.Instance.Keys < _MAXIMUM_COUNTER_KEYS) 
		{
			GlobalData.Instance.Keys = _MAXIMUM_COUNTER_KEYS;
		}
	}
	
	void OnKeysChanged()
	{
		if (keyCount != null) 
		{
			for (int i = 0; i < keyCount.Length; i++) 
			{
				keyCount [i].text = GlobalData.Instance.Keys.ToString ();
			}
		}
	}
}
