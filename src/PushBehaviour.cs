using UnityEngine;
using Parse;

public class PushBehaviour : MonoBehaviour
{
    void Awake()
    {
        // The handler is added each time Awake runs and is never removed, so extra instances
        // forward each notification more than once.
        ParsePush.ParsePushNotificationReceived += (sender, args) =>
        {
            // Forwarding notifications to the Android notification service must be done in native code
            AndroidJavaClass javaClass = new AndroidJavaClass("com.parse.ParsePushUnityHelper");
            AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
            javaClass.CallStatic("handleParsePushNotificationReceived", activity, args.StringPayload);
        };
    }
}
