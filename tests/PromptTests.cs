/*
 * Tests of the exit prompt and the reminder notifications. The exit test builds MExit's child
 * buttons, label and backdrop by hand, then clicks No and Yes to check that the prompt hides or
 * the app quits. The notification tests set Application.platform to choose between the Android and
 * non-Android paths, and read the private list of notification texts through reflection.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// The exit prompt and the reminder notifications.
public class PromptTests {
	public PromptTests() {
		SceneHost.NewScene();
	}

	[Fact]
	public void ExitPromptQuitsThroughTheInterstitialOrHides() {
		GameObject prompt = new GameObject("Exit");
		MExit exit = prompt.AddComponent<MExit>();
		foreach (string name in new[] { "Yes", "No", "Text", "Back" }) {
			new GameObject(name).transform.parent = prompt.transform;
		}
		exit.accessBtn = prompt.transform.FindChild("Yes").gameObject.AddComponent<MButton>();
		exit.cancelBtn = prompt.transform.FindChild("No").gameObject.AddComponent<MButton>();
		exit.text = prompt.transform.FindChild("Text").gameObject.AddComponent<MLabel>();
		exit.back = prompt.transform.FindChild("Back").gameObject;
		exit.back.AddComponent<SpriteRenderer>();
		exit.back.AddComponent<MSprite>();
		// At load, the prompt sets its question text and makes the backdrop half transparent.
		SceneHost.Load();
		Assert.Equal("Are you sure?", exit.text.text);
		Assert.Equal(0.5f, exit.back.GetComponent<SpriteRenderer>().color.a);

		// No only hides the prompt. The prompt is then shown again so that Yes can be tested.
		SceneHost.Mouse(exit.cancelBtn.gameObject, "OnMouseDown", Vector3.zero);
		Assert.False(prompt.activeSelf);
		Assert.False(Application.quitRequested);
		prompt.SetActive(true);
		SceneHost.Mouse(exit.accessBtn.gameObject, "OnMouseDown", Vector3.zero);
		// Yes marks exit ads on the AdsManager and requests quit.
		Assert.True(AdsManager.Instance.exitAds);
		Assert.True(Application.quitRequested);
	}

	static void StartNotifications(params string[] texts) {
		Notifications notifications = new GameObject("Notifications").AddComponent<Notifications>();
		notifications.strings = texts;
		notifications.delay = 3600;
		SceneHost.Load();
	}

	[Fact]
	public void OnlyTheFirstNotificationsOnAndroidSchedulesAReminder() {
		// The plugin object is used to read what was scheduled.
		PushNotification plugin = new PushNotification(null, 0);
		StartNotifications("Off Android");
		Assert.False(plugin.getSend());
		try {
			Application.platform = RuntimePlatform.Android;
			StartNotifications("Paint your nails", "New colours");
			Assert.True(plugin.getSend());
			Assert.Equal("Paint your nails", plugin.currentMessage());
			// A second Notifications object on Android leaves the first reminder's message in
			// place.
			StartNotifications("A second one");
			Assert.Equal("Paint your nails", plugin.currentMessage());
		} finally {
			// The platform is restored even if an assertion fails, so later tests run off Android.
			Application.platform = RuntimePlatform.LinuxPlayer;
		}
	}

	[Fact]
	public void NotificationTextsAreTheLinesOfTheResource() {
		PushNotifications texts = new GameObject("Texts").AddComponent<PushNotifications>();
		SceneHost.Load();
		List<string> list = (List<string>)typeof(PushNotifications).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(texts);
		string file = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "notification.txt"));
		// The list is expected to hold the resource file's lines, split only on '\n'.
		Assert.Equal(file.Split('\n'), list);
		Assert.Contains("Time for a fresh manicure.", list);
	}
}
