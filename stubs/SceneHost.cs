// The host's side of the Unity stand-in. Unity has no twin of this class: it plays the engine's
// player loop for a program or a test. It starts a scene, loads it (Awake, then Start), runs a frame
// (Start, Update, coroutines) and sends a mouse message to one object, calling the scripts' message
// methods by name as Unity does, private ones included.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class SceneHost {
		internal static List<GameObject> roots = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static bool playing;
		static int frame;

		class Routine {
			public IEnumerator body;
			public float wake;
			public int frame;
		}

		/// An empty scene, with time, mouse and the quit request reset.
		public static void NewScene() {
			roots.Clear();
			routines.Clear();
			Resources.assets.Clear();
			playing = false;
			Time.time = Time.deltaTime = 0;
			Input.mousePosition = Vector3.zero;
			Application.quitRequested = false;
		}

		/// An asset for Resources.Load, such as a prefab; a prefab leaves the scene.
		public static void AddAsset(string path, Object asset) {
			if (asset is GameObject prefab) roots.Remove(prefab);
			Resources.assets[path] = asset;
		}

		/// Every active object's Awake, then every Start, as when Unity loads a scene.
		public static void Load() {
			playing = true;
			List<MonoBehaviour> behaviours = Behaviours(roots).ToList();
			foreach (MonoBehaviour behaviour in behaviours) Wake(behaviour);
			foreach (MonoBehaviour behaviour in behaviours) StartIfReady(behaviour);
		}

		public static void Frame(float deltaTime) {
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<MonoBehaviour> behaviours = Behaviours(roots).ToList();
			foreach (MonoBehaviour behaviour in behaviours) StartIfReady(behaviour);
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour.started && Ready(behaviour)) Send(behaviour, "Update");
			}
			foreach (Routine routine in routines.ToList()) {
				if (routine.frame < frame && Time.time >= routine.wake) {
					routines.Remove(routine);
					Step(routine);
				}
			}
		}

		/// OnMouseDown, OnMouseDrag or OnMouseUp to the enabled scripts of one active object.
		public static void Mouse(GameObject target, string message, Vector3 screenPosition) {
			Input.mousePosition = screenPosition;
			if (!target.activeInHierarchy) return;
			foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList()) {
				if (behaviour.enabled) Send(behaviour, message);
			}
		}

		internal static IEnumerable<GameObject> Live() {
			return Tree(roots.Where(o => o.activeSelf), o => o.activeSelf);
		}

		/// Awake, at once, for the scripts under an object that are active now, while playing.
		internal static void Awaken(GameObject target) {
			GameObject root = target;
			while (root.transform.parent != null) root = root.transform.parent.gameObject;
			if (playing && roots.Contains(root)) {
				foreach (MonoBehaviour behaviour in Behaviours(new[] { target }).ToList()) Wake(behaviour);
			}
		}

		internal static void Run(IEnumerator body) {
			Step(new Routine { body = body });
		}

		static void Step(Routine routine) {
			if (!routine.body.MoveNext()) return;
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.wake = Time.time + (wait == null ? 0 : wait.seconds);
			routine.frame = frame;
			routines.Add(routine);
		}

		static IEnumerable<GameObject> Tree(IEnumerable<GameObject> tops, Func<GameObject, bool> enter) {
			foreach (GameObject top in tops.ToList()) {
				yield return top;
				foreach (GameObject below in Tree(top.transform.children.Select(c => c.gameObject).Where(enter), enter)) yield return below;
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours(IEnumerable<GameObject> tops) {
			return Tree(tops, o => true).SelectMany(o => o.components.OfType<MonoBehaviour>());
		}

		static bool Ready(MonoBehaviour behaviour) {
			return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		static void Wake(MonoBehaviour behaviour) {
			if (behaviour.awoken || !behaviour.gameObject.activeInHierarchy) return;
			behaviour.awoken = true;
			Send(behaviour, "Awake");
		}

		static void StartIfReady(MonoBehaviour behaviour) {
			if (behaviour.started || !behaviour.awoken || !Ready(behaviour)) return;
			behaviour.started = true;
			Send(behaviour, "Start");
		}

		static void Send(MonoBehaviour behaviour, string message) {
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
				MethodInfo method = type.GetMethod(message, flags, null, Type.EmptyTypes, null);
				if (method != null) {
					method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}
	}
}
