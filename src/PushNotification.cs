/*
 * Wraps an Android Java notification plugin. On Android, the constructor gets the current Unity
 * activity, fetches the plugin's singleton and hands it the activity as context. It then asks the
 * plugin to send the given strings after the given interval in seconds; on other platforms it does
 * nothing. getSend and currentMessage repeat the same lookup and return the plugin's flag or
 * message.
 */
using UnityEngine;

public class PushNotification {
	public string[] strings;

	private AndroidJavaObject playerActivityContext;
	private AndroidJavaObject notificationObject;

    public PushNotification(string[] notificationStrings, int timeIntervalSeconds) {
        if (Application.platform == RuntimePlatform.Android) {
            // The using blocks dispose the Java class handles, while the activity and plugin
            // objects are kept in fields.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                playerActivityContext = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
                
            using (AndroidJavaClass jc = new AndroidJavaClass("com.prilavo.pushnotifications.PushNotifications")) {
                if (jc != null) {
                    notificationObject = jc.CallStatic<AndroidJavaObject>("instance");
                    notificationObject.Call("setContext", playerActivityContext);
                    notificationObject.Call("SendNotification", notificationStrings, timeIntervalSeconds);
                }
            }
        }
    }

    public bool getSend() {
        // Unlike the constructor, this has no platform check and redoes the activity and plugin
        // lookup on every call.
        bool send = false;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            playerActivityContext = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        using (AndroidJavaClass jc = new AndroidJavaClass("com.prilavo.pushnotifications.PushNotifications")) {
            if (jc != null) {
                notificationObject = jc.CallStatic<AndroidJavaObject>("instance");
                notificationObject.Call("setContext", playerActivityContext);
                send = notificationObject.Call<bool>("getSend");
            }
        }
        return send;
    }

    public string currentMessage() {
        string message = string.Empty;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            playerActivityContext = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        using (AndroidJavaClass jc = new AndroidJavaClass("com.prilavo.pushnotifications.PushNotifications")) {
            if (jc != null) {
                notificationObject = jc.CallStatic<AndroidJavaObject>("instance");
                notificationObject.Call("setContext", playerActivityContext);
                message = notificationObject.Call<string>("currentMessage");
            }
        }
        return message;
    }
}
