/*
 * Draws a button that, when pressed, calls a static method on an Android Java class to post a
 * notification, passing 5 as the delay.
 */
using UnityEngine;

public class TestGUI : MonoBehaviour {

	void OnGUI () {
		if (GUI.Button(new Rect(5,5,300,100), "Send Notification in 5 seconds")) {
			AndroidJavaObject androidJavaObject = new AndroidJavaObject("com.zeljkosassets.notifications.Notifier");
			androidJavaObject.CallStatic("sendNotification", "Test Name", "Test Title", "Test Label", 5);
			androidJavaObject.Dispose();
		}
	}
}
