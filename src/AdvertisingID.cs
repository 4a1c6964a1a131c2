/*
 * Reads the device's advertising identifier on Android through the Java bridge. It takes the
 * current Unity activity, passes it to the AdvertisingIdClient for an info object and returns that
 * object's id string. The static method needs no instance, and the component's Start and Update
 * are empty.
 */
using UnityEngine;

public class AdvertisingID : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	public static string GetAndroidAdvertiserID()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
		
		AndroidJavaClass clientClass = new AndroidJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient");
		AndroidJavaObject adInfo = clientClass.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo", new object[] { currentActivity });
		string advertId = adInfo.Call<string>("getId");
		// Each AndroidJavaObject and AndroidJavaClass holds a Java reference, so all five are
		// released once the id string has been copied out.
		adInfo.Dispose();
		clientClass.Dispose();
		contentResolver.Dispose();
		currentActivity.Dispose();
		unityClass.Dispose();
		
		return advertId;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
