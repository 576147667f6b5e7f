// Stand-in for the Unity engine (UnityEngine.dll), not the engine itself: the members the game's scripts
// call, and Engine, the player loop that runs fixed 1/60 s frames, timers, 2D contacts and taps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 right { get { return new Vector2(1, 0); } }
		public static Vector2 operator - (Vector2 v) { return new Vector2(-v.x, -v.y); }
		public static Vector2 operator * (Vector2 v, float f) { return new Vector2(v.x * f, v.y * f); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public static class Time {
		public static float time { get { return Engine.frame / 60f; } }
		public static float deltaTime { get { return 1 / 60f; } }
		public static float smoothDeltaTime { get { return 1 / 60f; } }
		/// <summary>
		/// Nothing here reads timeScale, so setting it changes no clock, while in Unity 0 stops
		/// Time.time and deltaTime.
		/// </summary>
		public static float timeScale = 1;
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range (int min, int max) { return random.Next(min, max); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public static class Application {
		public static string loadedLevelName;
		/// <summary>
		/// An unregistered name throws KeyNotFoundException from the scenes dictionary, where Unity
		/// logs an error for a level missing from the build.
		/// </summary>
		public static void LoadLevel (string name) {
			foreach (GameObject go in Engine.objects) go.destroyed = true;
			Engine.objects.Clear();
			Engine.timers.Clear();
			loadedLevelName = name;
			Engine.scenes[name]();
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Object {
		public string name;
		/// <summary>
		/// Fields of the copied components keep pointing at the template's objects, where Unity
		/// remaps references inside the copied hierarchy to the copies; anything but a GameObject
		/// fails the cast.
		/// </summary>
		public static Object Instantiate (Object original) { return ((GameObject)original).Copy(null); }
		/// <summary>
		/// Removes the object, its children and their timers at once and takes only GameObjects,
		/// where Unity destroys after the current update loop and also accepts components.
		/// </summary>
		public static void Destroy (Object obj) {
			GameObject go = (GameObject)obj;
			go.transform.parent = null;
			foreach (GameObject part in go.Tree()) {
				part.destroyed = true;
				Engine.objects.Remove(part);
				Engine.timers.RemoveAll(t => t.owner.gameObject == part);
			}
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal bool destroyed;
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject (string name, params Type[] types) {
			this.name = name;
			transform = AddComponent<Transform>();
			foreach (Type type in types) AddComponent(type);
			Engine.objects.Add(this);
		}
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }
		public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public void SetActive (bool value) {
			activeSelf = value;
			if (!value)
				foreach (GameObject part in Tree()) Engine.timers.RemoveAll(t => t.owner.gameObject == part && t.routine != null);
		}

		public void SendMessage (string methodName, object value = null) {
			foreach (Component c in components.ToArray()) Engine.Call(c, methodName, value);
		}

		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy); }
		/// <summary>
		/// Any tag string is accepted, and one that no object has gives null, where Unity throws
		/// for a tag that is not defined.
		/// </summary>
		public static GameObject FindWithTag (string tag) { return Engine.objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy); }

		internal IEnumerable<GameObject> Tree () {
			return new[] { this }.Concat(transform.children.ToArray().SelectMany(child => child.gameObject.Tree()));
		}

		internal GameObject Copy (Transform parent) {
			GameObject go = new GameObject(name);
			go.tag = tag;
			go.activeSelf = activeSelf;
			foreach (Component c in components.Where(c => !(c is Transform))) {
				Component copy = c.Clone();
				copy.gameObject = go;
				go.components.Add(copy);
			}
			go.transform.parent = parent;
			go.transform.localPosition = transform.localPosition;
			go.transform.localScale = transform.localScale;
			foreach (Transform child in transform.children) child.gameObject.Copy(go.transform);
			return go;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage (string methodName) { gameObject.SendMessage(methodName); }
		internal Component Clone () { return (Component)MemberwiseClone(); }
	}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			// Reparenting keeps localPosition, where Unity keeps the world position; position also
			// adds the parents' offsets without their scale, which Unity applies.
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}
		public Vector3 position { get { return parent == null ? localPosition : parent.position + localPosition; } }
		public void Translate (Vector3 translation) { localPosition = localPosition + translation; }
		public Transform Find (string name) { return children.FirstOrDefault(child => child.gameObject.name == name); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine (string methodName) { Engine.Call(this, methodName, null); }
		public void StopCoroutine (string methodName) { Engine.timers.RemoveAll(t => t.owner == this && t.name == methodName && t.routine != null); }
		public void Invoke (string methodName, float time) { InvokeRepeating(methodName, time, 0); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.timers.Add(new Engine.Timer { owner = this, name = methodName, due = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke (string methodName) { Engine.timers.RemoveAll(t => t.owner == this && t.name == methodName && t.routine == null); }
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public void Play () { Console.WriteLine("sound: " + clip.name); }
	}

	public class BoxCollider : Behaviour {
	}

	public class Collider2D : Behaviour {
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	/// <summary>
	/// The part of the Unity player that the start drives: scenes by name, frames, timers and taps.
	/// </summary>
	public static class Engine {
		internal class Timer {
			public MonoBehaviour owner;
			public string name;
			public IEnumerator routine;
			public float due, rate;
		}
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Timer> timers = new List<Timer>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		public static int frame;

		/// <summary>Takes the object and its children out of the scene, as a prefab.</summary>
		public static GameObject Prefab (GameObject go) {
			foreach (GameObject part in go.Tree()) objects.Remove(part);
			return go;
		}

		public static void Run (float seconds) {
			for (int i = 0; i < Math.Round(seconds * 60); i++) Frame();
		}

		public static void Frame () {
			frame++;
			List<MonoBehaviour> live = objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(mb => mb.enabled).ToList();
			foreach (MonoBehaviour mb in live.Where(mb => !mb.started).ToList()) {
				mb.started = true;
				Call(mb, "Start", null);
			}
			Contacts();
			foreach (MonoBehaviour mb in live)
				if (!mb.gameObject.destroyed && mb.gameObject.activeInHierarchy && mb.enabled) Call(mb, "Update", null);
			for (Timer next; (next = timers.Where(t => t.due <= Time.time + 1e-4f).OrderBy(t => t.due).FirstOrDefault()) != null; ) {
				timers.Remove(next);
				if (next.routine != null)
					Step(next);
				else {
					if (next.rate > 0) {
						next.due += next.rate;
						timers.Add(next);
					}
					Call(next.owner, next.name, null);
				}
			}
		}

		/// <summary>A tap reaches the object only through its enabled BoxCollider, and sends it OnClick.</summary>
		public static bool Tap (GameObject go) {
			BoxCollider box = go == null ? null : go.GetComponent<BoxCollider>();
			if (box == null || !box.enabled || !go.activeInHierarchy) return false;
			go.SendMessage("OnClick");
			return true;
		}

		internal static void Call (Component c, string methodName, object value) {
			MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			object result = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			if (result is IEnumerator routine) Step(new Timer { owner = (MonoBehaviour)c, name = methodName, routine = routine });
		}

		static void Step (Timer timer) {
			if (timer.routine.MoveNext() && timer.owner.gameObject.activeInHierarchy && !timer.owner.gameObject.destroyed) {
				// Every yielded value is read as WaitForSeconds, so yield return null, which in
				// Unity waits one frame, throws here.
				timer.due = Time.time + ((WaitForSeconds)timer.routine.Current).seconds;
				timers.Add(timer);
			}
		}

		static void Contacts () {
			foreach (Rigidbody2D body in objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<Rigidbody2D>()).Where(b => b != null))
				body.transform.Translate(body.velocity * Time.deltaTime);
			List<BoxCollider2D> boxes = objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<BoxCollider2D>()).Where(b => b != null && b.enabled).ToList();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider2D a = boxes[i], b = boxes[j];
					Vector3 d = a.transform.position - b.transform.position;
					if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
					if (Math.Abs(d.x) >= (a.size.x + b.size.x) / 2 || Math.Abs(d.y) >= (a.size.y + b.size.y) / 2) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
					b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
				}
			touching = now;
		}
	}
}
