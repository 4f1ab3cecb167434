// Stand-in for the Unity engine, which can't run here: only the members that the game, the example and
// the tests call. Nothing is drawn and no physics runs; the host (example/) builds each scene, runs its
// frames through Engine.Frame and delivers clicks and triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static Object Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			// Unlike Unity, which copies the whole hierarchy and wakes the copy at once, this
			// copies only the root's components, shallowly and without children; its scripts wake
			// at the next Engine.Frame.
			var copy = new GameObject (original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (var component in original.components.Skip (1)) {
				var clone = (Component)component.MemberwiseClone ();
				clone.gameObject = copy;
				if (clone is MonoBehaviour behaviour) behaviour.woken = behaviour.started = false;
				copy.components.Add (clone);
			}
			return copy;
		}

		/// <summary>
		/// Unity destroys at the end of the frame; here the object leaves the scene at once, its
		/// children too.
		/// </summary>
		public static void Destroy (GameObject gameObject) {
			gameObject.destroyed = true;
			Engine.objects.Remove (gameObject);
			foreach (var child in gameObject.transform.children) Destroy (child.gameObject);
		}

		// As in the engine, a destroyed object, or a component of one, compares equal to null.
		static bool Dead (Object o) => o is null || o.destroyed || o is Component c && c.gameObject.destroyed;
		public static bool operator == (Object a, Object b) => ReferenceEquals (a, b) || Dead (a) && Dead (b);
		public static bool operator != (Object a, Object b) => !(a == b);
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D> ();
		public bool CompareTag (string tag) => this.tag == tag;
		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		/// <summary>
		/// Unlike Unity, only this object's own scripts are told, even under an inactive parent;
		/// its children's scripts get no OnEnable or OnDisable.
		/// </summary>
		public void SetActive (bool value) {
			if (value == activeSelf) return;
			activeSelf = value;
			foreach (var behaviour in components.OfType<MonoBehaviour> ().ToArray ())
				if (value) behaviour.Enable ();
				else if (behaviour.woken) behaviour.Call ("OnDisable");
		}

		/// <summary>
		/// Unity reports an error when no script has the method; here nothing happens.
		/// </summary>
		public void SendMessage (string method, object argument) {
			foreach (var behaviour in components.OfType<MonoBehaviour> ().ToArray ()) behaviour.Call (method, argument);
		}

		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.objects.Where (o => o.tag == tag && o.activeInHierarchy).ToArray ();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
	}

	public class MonoBehaviour : Component {
		internal bool woken, started;

		public void StartCoroutine (IEnumerator routine) {
			Engine.Resume (this, routine);
		}

		// Awake once, when the object is first active; OnEnable each time it becomes active.
		internal void Enable () {
			if (!woken) {
				woken = true;
				Call ("Awake");
			}
			Call ("OnEnable");
		}

		// The engine calls a script's own methods, private ones too, by their names.
		internal void Call (string method, object argument = null) {
			var m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke (this, m.GetParameters ().Length == 0 ? null : new[] { argument });
		}
	}

	public class Transform : Component {
		/// <summary>
		/// World position only: unlike Unity, a child does not move with its parent.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform> ();
		Transform _parent;

		public Transform parent {
			get { return _parent; }
			set {
				_parent?.children.Remove (this);
				_parent = value;
				value?.children.Add (this);
			}
		}

		public Transform Find (string name) => children.FirstOrDefault (t => t.gameObject.name == name);
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class Collider2D : Component {
		public bool enabled = true;
	}

	public class Rigidbody2D : Component {
		public Vector3 force;
		public void AddForce (Vector3 force) {
			this.force += force;
		}
	}

	public class AudioSource : Component {
		public bool mute, isPlaying;
		public void Play () {
			isPlaying = true;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 forward = new Vector3 (0, 0, 1);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		public static float Distance (Vector3 a, Vector3 b) {
			var d = a - b;
			return (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion (0, 0, 0, 1);

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			double half = angle * Math.PI / 360;
			var s = (float)Math.Sin (half);
			return new Quaternion (axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos (half));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			t = Math.Clamp (t, 0, 1);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = dot < 0 ? -1 : 1;
			double angle = Math.Acos (Math.Min (1, dot * sign)), sin = Math.Sin (angle);
			float wa = sin < 1e-6 ? 1 - t : (float)(Math.Sin ((1 - t) * angle) / sin);
			float wb = sign * (sin < 1e-6 ? t : (float)(Math.Sin (t * angle) / sin));
			return new Quaternion (a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
		}
	}

	public static class Mathf {
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Atan2 (float y, float x) => (float)Math.Atan2 (y, x);
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();
		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	// Kept in a key=value text file in the working folder, so that they last from one start to the next.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs => prefs ??= File.Exists (file)
			? File.ReadAllLines (file).Select (line => line.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1]))
			: new Dictionary<string, int> ();

		public static bool HasKey (string key) => Prefs.ContainsKey (key);
		public static int GetInt (string key) => Prefs.TryGetValue (key, out var value) ? value : 0;

		public static void SetInt (string key, int value) {
			Prefs[key] = value;
			Save ();
		}

		public static void DeleteAll () {
			Prefs.Clear ();
			Save ();
		}

		static void Save () => File.WriteAllLines (file, Prefs.Select (p => p.Key + "=" + p.Value));
	}

	public static class Application {
		public static string loadedLevelName { get; private set; }
		/// <summary>
		/// Unity swaps scenes at the end of the frame; here only the name changes, and the host
		/// builds the scene.
		/// </summary>
		public static void LoadLevel (string name) {
			loadedLevelName = name;
		}
	}

	// The host's side of the engine: the loaded scene's objects, and the frame that runs their scripts.
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, double due)> routines = new List<(MonoBehaviour, IEnumerator, double)> ();
		static double now;

		public static void Clear () {
			foreach (var o in objects) o.destroyed = true;
			objects.Clear ();
			routines.Clear ();
		}

		public static void Frame (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			foreach (var behaviour in Behaviours ()) if (!behaviour.woken) behaviour.Enable ();
			foreach (var behaviour in Behaviours ()) if (!behaviour.started) {
				behaviour.started = true;
				behaviour.Call ("Start");
			}
			foreach (var behaviour in Behaviours ()) if (behaviour != null) behaviour.Call ("Update");
			foreach (var r in routines.ToArray ()) {
				if (r.owner == null || !r.owner.gameObject.activeInHierarchy) routines.Remove (r);
				else if (now + 1e-6 >= r.due) {
					routines.Remove (r);
					Resume (r.owner, r.routine);
				}
			}
		}

		static MonoBehaviour[] Behaviours () => objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToArray ();

		// Runs a coroutine to its next yield; a WaitForSeconds makes it due after that much game time.
		internal static void Resume (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext ()) routines.Add ((owner, routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
	}
}
