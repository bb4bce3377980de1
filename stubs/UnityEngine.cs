// Stand-in for the parts of Unity's engine (UnityEngine) that src/ calls. Unity can't be had here.
// Objects, components and transforms hold their data, textures hold real pixels, the camera is
// orthographic; nothing is drawn. Screen, Input, Time and Application are set by the host (SceneHost).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 operator *(Vector2 v, float f) { return new Vector2(v.x * f, v.y * f); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator *(float f, Vector3 a) { return a * f; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color32(Color c) {
			return new Color32((byte)Math.Round(Mathf.Clamp01(c.r) * 255), (byte)Math.Round(Mathf.Clamp01(c.g) * 255), (byte)Math.Round(Mathf.Clamp01(c.b) * 255), (byte)Math.Round(Mathf.Clamp01(c.a) * 255));
		}
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect {
		public float x, y, width, height;
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		public void Set(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Bounds {
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 min { get { return center - size * 0.5f; } }
		public Vector3 max { get { return center + size * 0.5f; } }
	}

	public struct Plane {
		public Vector3 normal;
		public float distance;
		public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal; distance = -Vector3.Dot(inNormal, inPoint); }
		public float GetDistanceToPoint(Vector3 point) { return Vector3.Dot(normal, point) + distance; }
	}

	public static class Mathf {
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Clamp01(float f) { return Math.Clamp(f, 0f, 1f); }
	}

	public class Object {
		public string name;

		/// A copy of a GameObject with its children and components, live in the scene.
		public static Object Instantiate(Object original) {
			// Only a GameObject can be copied here, and any other Object throws on this cast,
			// while Unity's Instantiate copies any Object, components included.
			GameObject copy = ((GameObject)original).Copy(null);
			copy.name += "(Clone)";
			SceneHost.Awaken(copy);
			return copy;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		bool _active = true;
		public string tag = "Untagged";

		public GameObject(string name) {
			this.name = name;
			Attach(new Transform());
			SceneHost.roots.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			_active = value;
			// Only Awake can follow here. No OnEnable or OnDisable is sent, unlike Unity, which
			// sends them when activity changes.
			SceneHost.Awaken(this);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public T AddComponent<T>() where T : Component, new() {
			T component = Attach(new T());
			SceneHost.Awaken(this);
			return component;
		}

		T Attach<T>(T component) where T : Component {
			component.owner = this;
			components.Add(component);
			return component;
		}

		internal GameObject Copy(Transform parent) {
			GameObject copy = new GameObject(name) { tag = tag, _active = _active };
			copy.transform.SetParent(parent, false);
			copy.transform.CopyFrom(transform);
			foreach (Component component in components.Skip(1)) {
				// Each component is a shallow member copy, so a field that points into the
				// original's hierarchy still points at the original, while Unity repoints it to
				// the copy's counterpart.
				copy.Attach(component.Clone());
			}
			foreach (Transform child in transform.children.ToList()) {
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}

		/// Active scene objects only, as in Unity.
		public static GameObject Find(string name) { return SceneHost.Live().FirstOrDefault(o => o.name == name); }
		/// <summary>
		/// A tag that no object carries gives null here, while Unity throws for a tag not defined
		/// in its tag list.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return SceneHost.Live().FirstOrDefault(o => o.tag == tag); }
	}

	public class Component : Object {
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }

		internal Component Clone() {
			Component copy = (Component)MemberwiseClone();
			if (copy is MonoBehaviour behaviour) {
				behaviour.awoken = behaviour.started = false;
			}
			return copy;
		}
	}

	/// Position, scale and rotation about z, relative to the parent.
	public class Transform : Component {
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		float _angle;

		/// Setting the parent keeps the world position, rotation and scale, as in Unity.
		public Transform parent {
			get { return _parent; }
			set { SetParent(value, true); }
		}

		internal void SetParent(Transform value, bool keepWorld) {
			Vector3 world = position, scale = lossyScale;
			float angle = worldAngle;
			if (_parent != null) _parent.children.Remove(this); else SceneHost.roots.Remove(gameObject);
			_parent = value;
			if (value != null) value.children.Add(this); else SceneHost.roots.Add(gameObject);
			if (keepWorld) {
				position = world;
				_angle = angle - (value == null ? 0 : value.worldAngle);
				localScale = Unscale(scale, value == null ? Vector3.one : value.lossyScale);
			}
		}

		internal void CopyFrom(Transform other) {
			localPosition = other.localPosition;
			localScale = other.localScale;
			_angle = other._angle;
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Matches direct children by exact name only, while Unity also follows a path with
		/// slashes.
		/// </summary>
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }

		float worldAngle { get { return _angle + (_parent == null ? 0 : _parent.worldAngle); } }
		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(localScale, _parent.lossyScale); } }

		public Vector3 eulerAngles {
			get { return new Vector3(0, 0, worldAngle); }
			// Only rotation about z is kept: a set x and y are dropped and read back as 0, unlike
			// Unity's full rotation.
			set { _angle = value.z - (_parent == null ? 0 : _parent.worldAngle); }
		}

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		/// Moves in the object's own rotated axes.
		public void Translate(Vector3 translation) {
			position = position + Rotate(translation, worldAngle);
		}

		Vector3 TransformPoint(Vector3 point) {
			Vector3 inParent = localPosition + Rotate(Vector3.Scale(point, localScale), _angle);
			return _parent == null ? inParent : _parent.TransformPoint(inParent);
		}

		Vector3 InverseTransformPoint(Vector3 point) {
			Vector3 inParent = _parent == null ? point : _parent.InverseTransformPoint(point);
			return Unscale(Rotate(inParent - localPosition, -_angle), localScale);
		}

		static Vector3 Rotate(Vector3 v, float degrees) {
			double r = degrees * Math.PI / 180;
			float cos = (float)Math.Cos(r), sin = (float)Math.Sin(r);
			return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}

		static Vector3 Unscale(Vector3 v, Vector3 scale) {
			return new Vector3(scale.x == 0 ? 0 : v.x / scale.x, scale.y == 0 ? 0 : v.y / scale.y, scale.z == 0 ? 0 : v.z / scale.z);
		}
	}

	/// <summary>
	/// A plain extra component here, while in Unity a RectTransform takes the place of the object's
	/// Transform.
	/// </summary>
	public class RectTransform : Component {
		public Vector2 anchoredPosition;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		/// Runs the routine up to its first yield; the frame loop resumes it.
		public void StartCoroutine(IEnumerator routine) {
			SceneHost.Run(routine);
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Texture2D : Object {
		Color[] pixels;
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>
		/// Out-of-range coordinates are always clamped here, while Unity clamps or repeats them by
		/// the texture's wrapMode.
		/// </summary>
		public Color GetPixel(int x, int y) { return pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)]; }

		public void SetPixel(int x, int y, Color color) {
			if (x >= 0 && x < width && y >= 0 && y < height) pixels[y * width + x] = color;
		}

		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] colors) { colors.CopyTo(pixels, 0); }
		public Color32[] GetPixels32() { return pixels.Select(c => (Color32)c).ToArray(); }
		public void SetPixels32(Color32[] colors) { SetPixels(colors.Select(c => (Color)c).ToArray()); }
		/// <summary>
		/// Empty here: GetPixels reads edits at once, and nothing is sent to the GPU as Unity does
		/// on Apply.
		/// </summary>
		public void Apply() { }
	}

	public class Sprite : Object {
		public Texture2D texture;
		public float pixelsPerUnit;
		public Sprite(Texture2D texture, float pixelsPerUnit = 100) { this.texture = texture; this.pixelsPerUnit = pixelsPerUnit; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingLayerID;
		public int sortingOrder;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);

		/// The sprite's world size times the lossy scale, centred on the position.
		public override Bounds bounds {
			// Rotation is ignored and the box is centred on the position, while Unity's bounds
			// enclose the rotated sprite around its pivot.
			get {
				if (sprite == null) return base.bounds;
				Vector3 size = new Vector3(sprite.texture.width / sprite.pixelsPerUnit, sprite.texture.height / sprite.pixelsPerUnit, 0);
				return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));
			}
		}
	}

	public class Mesh : Object {
		public Vector3[] vertices;
		public Vector2[] uv;
		public int[] triangles;
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class MeshRenderer : Renderer { }

	public class Rigidbody2D : Component {
		/// <summary>
		/// Only stored: there is no physics step here to move the body, as Unity's would.
		/// </summary>
		public Vector2 velocity;
	}

	public class BoxCollider2D : Component { }

	public class TextAsset : Object {
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}

	/// Text assets from Resources/ in the program's folder; other assets as the host put them.
	public static class Resources {
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path) {
			if (assets.TryGetValue(path, out Object asset)) return asset;
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : new TextAsset(File.ReadAllText(file));
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	/// Orthographic: orthographicSize is half the view's height, its width follows the screen's aspect.
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			get { return SceneHost.Live().Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 point) {
			float height = orthographicSize * 2, width = height * Screen.width / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (point.x / Screen.width - 0.5f) * width, centre.y + (point.y / Screen.height - 0.5f) * height, centre.z + point.z);
		}
	}

	public static class GeometryUtility {
		/// The four sides of the camera's view, normals inward.
		public static Plane[] CalculateFrustumPlanes(Camera camera) {
			Vector3 min = camera.ScreenToWorldPoint(Vector3.zero), max = camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));
			// Returns four planes here, while Unity returns six, adding near and far.
			return new[] { new Plane(new Vector3(1, 0), min), new Plane(new Vector3(-1, 0), max), new Plane(new Vector3(0, 1), min), new Plane(new Vector3(0, -1), max) };
		}

		/// False when the box lies wholly outside one of the planes.
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds) {
			foreach (Plane plane in planes) {
				Vector3 farthest = new Vector3(plane.normal.x >= 0 ? bounds.max.x : bounds.min.x, plane.normal.y >= 0 ? bounds.max.y : bounds.min.y, plane.normal.z >= 0 ? bounds.max.z : bounds.min.z);
				if (plane.GetDistanceToPoint(farthest) < 0) return false;
			}
			return true;
		}
	}

	public static class Screen {
		/// <summary>
		/// Plain fields that the host sets, while in Unity they are read-only and report the real
		/// screen.
		/// </summary>
		public static int width = 1280, height = 720;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Input {
		public static Vector3 mousePosition;
	}

	public static class Time {
		public static float deltaTime, time;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		/// Set once the player asked to quit; nothing else happens here.
		public static bool quitRequested;
		public static void Quit() { quitRequested = true; }
	}

	public static class Debug {
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}
}
