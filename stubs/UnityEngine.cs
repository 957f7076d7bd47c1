// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI), which can't run here: only the members
// that the play-scene scripts, the example host and the tests call. Nothing is drawn or heard; physics
// is worked out from positions. Engine is the host's part: it steps frames as the engine's loop would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {

		internal static List<GameObject> objects = new List<GameObject> ();
		static List<(double due, MonoBehaviour target, string method)> invokes = new List<(double, MonoBehaviour, string)> ();
		static double now;
		static readonly string[] phases = { "Awake", "Start", "Update" };

		/// <summary>A new scene: every object and pending Invoke of the old one is gone.</summary>
		public static void Clear () {
			objects.Clear ();
			invokes.Clear ();
			Application.levelToLoad = null;
		}

		/// <summary>
		/// One frame: Awake, then Start, once on each behaviour of an active object (again for objects that
		/// a Start activates), Update on the started ones, then the Invokes that fall due.
		/// </summary>
		public static void Step (float deltaTime) {
			Time.deltaTime = deltaTime;
			now += deltaTime;
			bool started = false;
			for (int p = 0; p < phases.Length; p++) {
				foreach (MonoBehaviour b in objects.ToArray ().SelectMany (o => o.GetComponents<MonoBehaviour> ())) {
					if (b.phase == p && b.gameObject.activeInHierarchy) {
						if (p < 2) {
							b.phase++;
							started = true;
						}
						Call (b, phases [p]);
					}
				}
				if (p == 1 && started) {
					p = -1;
					started = false;
				}
			}
			foreach (var i in invokes.Where (i => i.due <= now + 0.0001).OrderBy (i => i.due).ToList ()) {
				invokes.Remove (i);
				if (!i.target.gameObject.destroyed)
					Call (i.target, i.method);
			}
		}

		internal static void Invoke (MonoBehaviour target, string method, float delay) {
			invokes.Add ((now + delay, target, method));
		}

		internal static bool IsInvoking (MonoBehaviour target, string method) {
			return invokes.Any (i => i.target == target && i.method == method);
		}

		/// <summary>Calls the method of that name and argument count, private too, converting the arguments.</summary>
		internal static bool Call (object target, string method, params object[] args) {
			MethodInfo m = target.GetType ().GetMethods (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.FirstOrDefault (x => x.Name == method && x.GetParameters ().Length == args.Length);
			if (m == null)
				return false;
			object[] values = m.GetParameters ().Select ((p, i) => Convert.ChangeType (args [i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray ();
			m.Invoke (target, BindingFlags.DoNotWrapExceptions, null, values, null);
			return true;
		}
	}

	public class Object {
		public string name;

		/// <summary>Destroys a GameObject, and with it its children.</summary>
		public static void Destroy (Object obj) {
			((GameObject)obj).destroyed = true;
		}

		public static T[] FindObjectsOfType<T> () {
			return Engine.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<T> ()).ToArray ();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal bool destroyed;
		List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }

		/// <summary>Active, not destroyed, and so are all of its parents.</summary>
		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			active = value;
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.objects.Where (o => o.tag == tag && o.activeInHierarchy).ToArray ();
		}

		/// <summary>Calls the named method on every component that has it, as the engine delivers triggers and clicks.</summary>
		public void SendMessage (string methodName, params object[] args) {
			bool received = false;
			foreach (Component c in components.ToArray ())
				received |= Engine.Call (c, methodName, args);
			if (!received)
				throw new MissingMethodException ("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {
		internal int phase;

		public void Invoke (string methodName, float time) {
			Engine.Invoke (this, methodName, time);
		}

		public bool IsInvoking (string methodName) {
			return Engine.IsInvoking (this, methodName);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Transform parent;
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion {
		public float x, y, z, w;
	}

	public class Collider : Component {
	}

	public class Rigidbody : Component {
		public Vector3 velocity;

		/// <summary>An impulse on a body of mass 1, away from the position, fading to nothing at the radius.</summary>
		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius) {
			Vector3 away = transform.position - explosionPosition;
			float distance = Math.Max (away.magnitude, 0.001f);
			velocity += away * (explosionForce * Math.Max (0, 1 - distance / explosionRadius) / distance);
		}
	}

	public static class Physics {
		public static Collider[] OverlapSphere (Vector3 position, float radius) {
			return Object.FindObjectsOfType<Collider> ().Where (c => (c.transform.position - position).magnitude <= radius).ToArray ();
		}
	}

	public class AudioSource : Component {
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class AudioListener : Component {
		public static float volume = 1;
	}

	public enum WrapMode { Default, Once, ClampForever }

	public class Animation : Component {
		public WrapMode wrapMode;
		string playing;

		public void CrossFade (string animation) {
			playing = animation;
		}

		public bool IsPlaying (string name) {
			return playing == name;
		}
	}

	public class Animator : Component {
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public void SetBool (string name, bool value) { bools [name] = value; }
		public bool GetBool (string name) { return bools.GetValueOrDefault (name); }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) { return ints.GetValueOrDefault (key); }
		public static void SetInt (string key, int value) { ints [key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}

	public static class Application {
		/// <summary>The scene that LoadLevel asked for, for the host to load.</summary>
		public static string levelToLoad;

		public static void LoadLevel (string name) {
			levelToLoad = name;
			Debug.Log ("Application.LoadLevel " + name);
		}

		public static void OpenURL (string url) {
			Debug.Log ("Application.OpenURL " + url);
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}
}
