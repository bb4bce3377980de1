// Stand-in for Unity's UI package (UnityEngine.UI): a Button whose onClick calls its listeners, and
// an Image that only marks its object. Nothing is drawn; the host invokes onClick for a click.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI {

	public class Button : MonoBehaviour {
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent {
			List<Action> listeners = new List<Action>();
			public void AddListener(Action call) { listeners.Add(call); }
			public void Invoke() { foreach (Action call in listeners.ToList()) call(); }
		}
	}

	public class Image : MonoBehaviour { }
}
