/*
 * On Android, creates a single static PushNotification shared by all instances, using the strings
 * and delay of the first instance to start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Notifications : MonoBehaviour {

	static PushNotification pushNotification;

	public int delay = 0; 
	public string[] strings;
	// Use this for initialization
	void Start () {
		
		if (Application.platform == RuntimePlatform.Android) {
			if (pushNotification == null) pushNotification = new PushNotification(strings,delay);
			
		}
	}

}
