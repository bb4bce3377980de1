// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject). There is no Android
// device or Java VM here: a Java class name reaches the C# class of the same full name, and its
// methods and static fields are called by name. The two Java classes that PushNotification.cs names
// are played by the small C# stand-ins below: the player's current activity and the push plugin.
using System;
using System.Linq;

namespace UnityEngine {

	public class AndroidJavaObject : IDisposable {
		internal object target;
		internal Type type;

		internal AndroidJavaObject(object target, Type type) {
			this.target = target;
			this.type = type;
		}

		public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(methodName, args)); }
		public void Dispose() { }

		protected object Invoke(string methodName, object[] args) {
			object[] values = args.Select(a => a is AndroidJavaObject java ? java.target : a).ToArray();
			return type.GetMethod(methodName).Invoke(target, values);
		}

		protected static T Wrap<T>(object value) {
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(value, value.GetType());
			return (T)value;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(null, Type.GetType(className, true)) { }
		public T CallStatic<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(methodName, args)); }
		public T GetStatic<T>(string fieldName) { return Wrap<T>(type.GetField(fieldName).GetValue(null)); }
	}
}

namespace com.unity3d.player {

	/// The player: its current activity is a plain object that the plugin keeps as its context.
	public class UnityPlayer {
		public static object currentActivity = new object();
	}
}

namespace com.prilavo.pushnotifications {

	/// The push plugin: one instance that schedules one notification and tells about it.
	public class PushNotifications {
		static PushNotifications _instance;
		object context;
		string[] texts;
		int delaySeconds;
		bool scheduled;

		public static PushNotifications instance() {
			if (_instance == null) _instance = new PushNotifications();
			return _instance;
		}

		public void setContext(object activity) { context = activity; }

		public void SendNotification(string[] notificationTexts, int seconds) {
			texts = notificationTexts;
			delaySeconds = seconds;
			scheduled = true;
		}

		public bool getSend() { return scheduled; }

		/// The text of the scheduled notification: its first line.
		public string currentMessage() { return scheduled ? texts[0] : string.Empty; }
	}
}
