// Stand-in for the Unity engine (its 4.x API), which is the host and is not rebuilt here. It holds
// only what src/ and the example call, written from those callers, and runs the scripts plainly:
// messages by name, one fixed step a frame, bodies moved by their velocity, collisions reported by
// the host (Engine.Collide), nothing drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Destroy marks an object at once, so it compares equal to null right after the call,
		/// unlike Unity, where the object lives until the end of the frame.
		/// </summary>
		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		/// <summary>
		/// Only a GameObject can be cloned here, since other objects fail the cast, and children
		/// are not copied, unlike Unity, which clones any Object with its whole hierarchy.
		/// </summary>
		public static Object Instantiate(Object original) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform)
					continue;
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				clone.awoken = clone.started = false;
				copy.components.Add(clone);
			}
			Engine.Enable(copy);
			return copy;
		}

		/// <summary>
		/// Destroying sends no OnDisable or OnDestroy, unlike Unity, which sends both.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject go = obj as GameObject;
			obj.destroyed = true;
			if (ReferenceEquals(go, null))
				return;
			Engine.scene.Remove(go);
			foreach (Component c in go.components)
				c.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray())
				Destroy(child.gameObject);
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// The new component is not woken here, unlike Unity, which calls Awake and OnEnable at
		/// once on an active object; in this stub only Engine.Enable sends them.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.name = name;
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					return (T)c;
			return null;
		}

		public void SetActive(bool value) {
			if (value == active)
				return;
			bool was = activeInHierarchy;
			active = value;
			if (activeInHierarchy)
				Engine.Enable(this);
			else if (was)
				Engine.Disable(this);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke(string methodName, float time) {
			Engine.invokes.Add(new KeyValuePair<float, Action>(Time.time + time, () => Engine.Send(this, methodName)));
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Vector3 position {
			// Parent scale and rotation are ignored, whereas Unity applies both.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform FindChild(string name) {
			return children.FirstOrDefault(c => c.gameObject.name == name);
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *(float d, Vector2 a) { return a * d; }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x == 0 ? 0 : x, y == 0 ? 0 : y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b) : this(r, g, b, 1) {}
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a); }
	}

	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
	}

	public static class Time {
		/// <summary>
		/// Every frame advances by this fixed step, unlike Unity, where deltaTime is the measured
		/// frame time.
		/// </summary>
		public static float deltaTime = 0.02f;
		public static float time;
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>
	/// The host sets what is pressed for the frame it runs next.
	/// </summary>
	public static class Input {
		public static KeyCode keyDown;
		public static bool mouseDown, mouseHeld, mouseUp;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
	}

	public static class Screen {
		public static int width = 1080;
		public static int height = 1920;
	}

	/// <summary>
	/// Orthographic, looking along +z: the screen spans 2 * orthographicSize in height.
	/// </summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;
		/// <summary>
		/// This is the first active camera, not the one tagged MainCamera as in Unity.
		/// </summary>
		public static Camera main { get { return Engine.Active<Camera>().FirstOrDefault(); } }

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (2 * p.x / Screen.width - 1) * orthographicSize * Screen.width / Screen.height,
				c.y + (2 * p.y / Screen.height - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (orthographicSize * Screen.width / Screen.height) + 1) * Screen.width / 2,
				((p.y - c.y) / orthographicSize + 1) * Screen.height / 2, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), new Vector3(0, 0, 1)); }
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public Transform transform;
	}

	public class Collider : Component {
		internal static bool InBox(Vector2 p, Vector2 center, Vector2 size) {
			return Math.Abs(p.x - center.x) <= size.x / 2 && Math.Abs(p.y - center.y) <= size.y / 2;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public abstract class Collider2D : Collider {
		internal abstract bool Holds(Vector2 p);
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		internal override bool Holds(Vector2 p) { return InBox(p, transform.position, size); }
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		internal override bool Holds(Vector2 p) { return Vector2.Distance(p, transform.position) <= radius; }
	}

	public static class Physics {
		public static bool Raycast(Ray ray) {
			RaycastHit hit;
			return Raycast(ray, out hit, float.PositiveInfinity);
		}

		/// <summary>
		/// Hits the box collider that holds the ray's x, y and is nearest the camera.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) {
			hit = new RaycastHit();
			// Only BoxCollider counts and the ray's direction is ignored, unlike Unity, which
			// casts along the ray against every 3D collider.
			foreach (BoxCollider c in Engine.Active<BoxCollider>().OrderBy(c => c.transform.position.z))
				if (InReach(c, ray, distance)) {
					hit.transform = c.transform;
					return true;
				}
			return false;
		}

		static bool InReach(BoxCollider c, Ray ray, float distance) {
			return Collider.InBox(ray.origin, c.transform.position, c.size) && c.transform.position.z - ray.origin.z <= distance;
		}
	}

	public static class Physics2D {
		/// <summary>
		/// Returns the 2D colliders that hold the origin and ignores the direction, unlike Unity,
		/// which casts along it.
		/// </summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) {
			return Engine.Active<Collider2D>().Where(c => c.Holds(origin))
				.Select(c => new RaycastHit2D { collider = c, transform = c.transform }).ToArray();
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public bool isKinematic;
		public Vector2 position { get { return transform.position; } set { transform.position = value; } }
		public void MovePosition(Vector2 p) { position = p; }
	}

	public struct ContactPoint2D {
		public Vector2 point;
	}

	public class Collision2D {
		public Transform transform;
		public ContactPoint2D[] contacts;
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component {
		public string text = "";
		public Color color = Color.white;
	}

	public class ParticleSystem : Component {
		public Color startColor = Color.white;
	}

	public class Animation : Behaviour {
		/// <summary>
		/// Plays nothing.
		/// </summary>
		public bool Play() { return true; }
	}

	public enum SystemLanguage { English, Russian, Spanish, French }

	public static class Application {
		public static string loadedLevelName;

		/// <summary>
		/// The device's language, from the language code of LANG.
		/// </summary>
		public static SystemLanguage systemLanguage {
			get {
				string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				switch (lang.Length < 2 ? lang : lang.Substring(0, 2)) {
				case "ru": return SystemLanguage.Russian;
				case "es": return SystemLanguage.Spanish;
				case "fr": return SystemLanguage.French;
				default: return SystemLanguage.English;
				}
			}
		}

		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		public static AsyncOperation LoadLevelAsync(string name) {
			LoadLevel(name);
			return new AsyncOperation();
		}

		public static void OpenURL(string url) { Console.WriteLine("open " + url); }
	}

	public class AsyncOperation {
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// The engine's loop, which the host drives: it loads scenes through buildScene, runs frames and
	/// reports collisions.
	/// </summary>
	public static class Engine {
		public static Action<string> buildScene;
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<KeyValuePair<float, Action>> invokes = new List<KeyValuePair<float, Action>>();
		internal static string pendingLevel;
		static bool loading;

		public static IEnumerable<GameObject> objects { get { return scene; } }

		public static IEnumerable<T> Active<T>() where T : Component {
			return scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).Where(c => !c.destroyed).ToList();
		}

		/// <summary>
		/// Keeps a host-built object out of the scene, as a prefab that Instantiate clones.
		/// </summary>
		public static void Prefab(GameObject go) { scene.Remove(go); }

		/// <summary>
		/// Builds the named scene through the host, then wakes its active objects.
		/// </summary>
		public static void LoadLevel(string name) {
			foreach (GameObject go in scene.ToArray())
				Object.Destroy(go);
			invokes.Clear();
			pendingLevel = null;
			Application.loadedLevelName = name;
			loading = true;
			buildScene(name);
			loading = false;
			foreach (GameObject go in scene.ToArray())
				if (go.transform.parent == null && go.active)
					Enable(go);
		}

		public static void Frame() {
			Time.time += Time.deltaTime;
			List<MonoBehaviour> scripts = Active<MonoBehaviour>().Where(s => s.enabled).ToList();
			foreach (MonoBehaviour s in scripts)
				if (!s.started && Live(s)) {
					s.started = true;
					IEnumerator routine = Send(s, "Start") as IEnumerator;
					if (routine != null)
						Step(routine);
				}
			// Update runs before FixedUpdate, each once per frame, whereas Unity runs FixedUpdate
			// first, zero or more times per frame.
			foreach (string message in new string[] { "Update", "FixedUpdate" })
				foreach (MonoBehaviour s in scripts)
					if (Live(s))
						Send(s, message);
			// Bodies move only by their velocity, with no gravity and no contact response, unlike
			// Unity.
			foreach (Rigidbody2D body in Active<Rigidbody2D>())
				if (!body.isKinematic)
					body.position += body.velocity * Time.deltaTime;
			foreach (KeyValuePair<float, Action> call in invokes.OrderBy(i => i.Key).ToList())
				if (call.Key <= Time.time + 0.001f) {
					invokes.Remove(call);
					call.Value();
				}
			if (pendingLevel != null)
				LoadLevel(pendingLevel);
		}

		/// <summary>
		/// The physics engine's report that a touched b: OnCollisionEnter2D goes to a's scripts, then
		/// to b's, with one contact point halfway between them.
		/// </summary>
		public static void Collide(GameObject a, GameObject b) {
			Vector2 point = ((Vector2)a.transform.position + (Vector2)b.transform.position) / 2;
			Report(a, b, point);
			Report(b, a, point);
		}

		static void Report(GameObject to, GameObject other, Vector2 point) {
			Collision2D coll = new Collision2D { transform = other.transform, contacts = new ContactPoint2D[] { new ContactPoint2D { point = point } } };
			foreach (MonoBehaviour s in to.components.OfType<MonoBehaviour>().ToArray())
				Send(s, "OnCollisionEnter2D", coll);
		}

		static bool Live(Behaviour s) {
			return !s.destroyed && s.enabled && s.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Runs a coroutine to its next yield, and on again when that wait is over.
		/// </summary>
		static void Step(IEnumerator routine) {
			if (!routine.MoveNext())
				return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			float delay = wait != null ? wait.seconds : Time.deltaTime;
			invokes.Add(new KeyValuePair<float, Action>(Time.time + delay, () => Step(routine)));
		}

		internal static void Enable(GameObject go) {
			if (loading)
				return;
			foreach (MonoBehaviour s in go.components.OfType<MonoBehaviour>().ToArray()) {
				if (!s.awoken) {
					s.awoken = true;
					Send(s, "Awake");
				}
				if (s.enabled)
					Send(s, "OnEnable");
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.active)
					Enable(child.gameObject);
		}

		internal static void Disable(GameObject go) {
			foreach (MonoBehaviour s in go.components.OfType<MonoBehaviour>().ToArray())
				if (s.enabled)
					Send(s, "OnDisable");
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.active)
					Disable(child.gameObject);
		}

		/// <summary>
		/// Calls a script's message by name, private ones too. An exception in a script is printed,
		/// as the engine's console does, and the frame goes on.
		/// </summary>
		internal static object Send(MonoBehaviour s, string message, params object[] args) {
			if (s.destroyed)
				return null;
			MethodInfo m = s.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return null;
			try {
				return m.Invoke(s, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e) {
				Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
				return null;
			}
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text = "";
	}

	public class Button : Component {
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent {
			List<Action> listeners = new List<Action>();
			public void AddListener(Action call) { listeners.Add(call); }
			public void Invoke() { foreach (Action call in listeners.ToArray()) call(); }
		}
	}
}
