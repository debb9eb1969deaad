// The game engine's stand-in (UnityEngine): its services, and the host side (Engine) through which
// the example and the tests make scenes, run frames and play the player's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Time {
		public static float timeScale = 1f;
		/// <summary>
		/// Each frame lasts exactly timeScale/60 seconds here, where Unity measures the real frame
		/// time. At timeScale 0, Time.time and every timer stand still.
		/// </summary>
		public static float deltaTime => timeScale / 60f;
		internal static float time;
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
		public static float Range (float min, float max) { return min + (float)random.NextDouble () * (max - min); }
	}

	public enum KeyCode { Escape }

	public static class Input {
		/// <summary>
		/// The button argument is ignored: any button reports the one simulated finger, where Unity
		/// tells buttons apart.
		/// </summary>
		public static bool GetMouseButton (int button) { return Engine.fingerDown; }
		public static bool GetKeyUp (KeyCode key) { return Engine.keyUp == key; }
	}

	public static class Handheld {
		public static void Vibrate () { Console.WriteLine ("vibrate"); }
	}

	// Orthographic, size 5, aspect 9:16, at (0, 0, -10); viewport z is the distance from it.
	public class Camera {
		public static readonly Camera main = new Camera ();
		const float size = 5f, width = size * 9f / 16f, z = -10f;

		public Vector3 ViewportToWorldPoint (Vector3 point) {
			return new Vector3 ((point.x * 2f - 1f) * width, (point.y * 2f - 1f) * size, z + point.z);
		}

		public Vector3 WorldToViewportPoint (Vector3 point) {
			return new Vector3 ((point.x / width + 1f) / 2f, (point.y / size + 1f) / 2f, point.z - z);
		}
	}

	// Kept in playerprefs.txt in the working directory, one KEY=VALUE a line.
	public static class PlayerPrefs {
		const string file = "playerprefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs => prefs ??= File.Exists (file)
			? File.ReadAllLines (file).Select (l => l.Split ('=')).Where (p => p.Length == 2).ToDictionary (p => p [0], p => int.Parse (p [1]))
			: new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue) { return Prefs.TryGetValue (key, out int value) ? value : defaultValue; }

		/// <summary>
		/// Each SetInt writes the file at once, where Unity keeps changes in memory until
		/// PlayerPrefs.Save or quitting.
		/// </summary>
		public static void SetInt (string key, int value) {
			Prefs [key] = value;
			Save ();
		}

		public static void DeleteAll () {
			Prefs.Clear ();
			Save ();
		}

		static void Save () { File.WriteAllLines (file, Prefs.Select (p => p.Key + "=" + p.Value)); }
	}

	public static class Application {
		public static void LoadLevel (string name) { Engine.nextScene = name; }

		public static void Quit () {
			Console.WriteLine ("quit");
			Engine.quit = true;
		}
	}

	public static class Engine {
		internal class Timer {
			internal MonoBehaviour owner;
			internal string method;
			internal float due, repeat;
			internal IEnumerator routine;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<GameObject> doomed = new List<GameObject> ();
		internal static readonly List<Timer> timers = new List<Timer> ();
		static readonly List<Timer> routines = new List<Timer> ();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static bool fingerDown, pressed, quit;
		internal static KeyCode? keyUp;
		internal static string nextScene;
		static Vector3? pointer;
		static List<Collider2D> hovered = new List<Collider2D> ();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		public static IEnumerable<GameObject> Objects => objects;
		public static bool HasQuit => quit;

		public static void Register (string scene, Action build) { scenes [scene] = build; }

		// A new scene: everything of the last one goes, then the scene's builder makes its objects.
		// Prefabs that a builder marks with Asset stay out of the scene.
		public static void Reset () {
			foreach (GameObject o in objects.ToList ())
				Kill (o);
			timers.Clear ();
			routines.Clear ();
			Time.time = 0f;
			Time.timeScale = 1f;
			fingerDown = pressed = quit = false;
			keyUp = null;
			nextScene = null;
			pointer = null;
		}

		public static void Build (string scene) { scenes [scene] (); }

		public static void Asset (GameObject prefab) { objects.Remove (prefab); }

		public static void Down (float x, float y) {
			Move (x, y);
			fingerDown = pressed = true;
		}

		public static void Move (float x, float y) { pointer = Camera.main.ViewportToWorldPoint (new Vector3 (x, y, 10f)); }

		public static void Up () { fingerDown = false; }

		public static void Key (KeyCode key) { keyUp = key; }

		public static void Pause (bool paused) {
			foreach (GameObject o in objects.ToList ())
				Send (o, "OnApplicationPause", paused);
		}

		public static void Run (float seconds) {
			for (int i = 0; i < Math.Round (seconds * 60f); i++)
				Frame ();
		}

		public static void Frame () {
			Time.time += Time.deltaTime;
			List<MonoBehaviour> fresh;
			while ((fresh = Behaviours ().Where (b => !b.started).ToList ()).Count > 0) {
				foreach (MonoBehaviour b in fresh.Where (b => !b.awoken)) {
					b.awoken = true;
					Call (b, "Awake");
				}
				foreach (MonoBehaviour b in fresh) {
					b.started = true;
					Call (b, "Start");
				}
			}
			Collide ();
			Point ();
			foreach (MonoBehaviour b in Behaviours ().ToList ())
				Call (b, "Update");
			foreach (Timer t in timers.ToList ()) {
				while (timers.Contains (t) && t.due <= Time.time) {
					if (t.owner == null) {
						timers.Remove (t);
						break;
					}
					t.due += t.repeat;
					Call (t.owner, t.method);
				}
			}
			foreach (Timer t in routines.ToList ()) {
				if (t.due <= Time.time) {
					routines.Remove (t);
					if (t.owner != null)
						Resume (t.owner, t.routine);
				}
			}
			keyUp = null;
			foreach (GameObject o in doomed.ToList ())
				Kill (o);
			doomed.Clear ();
			if (nextScene != null) {
				string scene = nextScene;
				nextScene = null;
				foreach (GameObject o in objects.ToList ())
					Kill (o);
				Console.WriteLine ("scene " + scene);
				Build (scene);
			}
		}

		/// <summary>
		/// Coroutines go on even when their owner's object is inactive, where Unity stops them when
		/// the object is deactivated.
		/// </summary>
		internal static void Resume (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext ())
				routines.Add (new Timer { owner = owner, routine = routine, due = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f) });
		}

		static IEnumerable<MonoBehaviour> Behaviours () {
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ());
		}

		static List<Collider2D> Colliders () {
			return objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Collider2D> ()).Where (c => c != null).ToList ();
		}

		static float Distance (Vector3 a, Vector3 b) { return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }

		// Two circles that start to overlap both get OnTriggerEnter2D.
		static void Collide () {
			List<Collider2D> all = Colliders ();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider2D a = all [i], b = all [j];
					// Any two overlapping colliders trigger here, by centre distance alone. Unity
					// needs a Rigidbody2D and an isTrigger collider for OnTriggerEnter2D.
					if (Distance (a.transform.position, b.transform.position) >= a.radius + b.radius)
						continue;
					now.Add ((a, b));
					if (!touching.Contains ((a, b))) {
						Send (a.gameObject, "OnTriggerEnter2D", b);
						Send (b.gameObject, "OnTriggerEnter2D", a);
					}
				}
			}
			touching = now;
		}

		// The finger going down touches the collider under it nearest the camera; each collider
		// that comes under the pointer gets OnMouseEnter.
		static void Point () {
			if (pointer == null)
				return;
			List<Collider2D> under = Colliders ().Where (c => Distance (c.transform.position, pointer.Value) <= c.radius).ToList ();
			if (pressed) {
				pressed = false;
				Collider2D top = under.OrderBy (c => c.transform.position.z).FirstOrDefault ();
				if (top != null)
					Send (top.gameObject, "OnMouseDown");
			}
			foreach (Collider2D c in under.Except (hovered))
				Send (c.gameObject, "OnMouseEnter");
			hovered = under;
		}

		static void Kill (GameObject o) {
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour> ().Where (b => b.awoken).ToList ())
				Call (b, "OnDestroy");
			o.destroyed = true;
			objects.Remove (o);
			o.transform.parent = null;
			foreach (Transform child in o.transform.children.ToList ())
				Kill (child.gameObject);
		}

		internal static void Send (GameObject o, string method, params object[] args) {
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour> ().ToList ())
				Call (b, method, args);
		}

		// Messages go by name to public and private methods alike.
		static void Call (MonoBehaviour b, string method, params object[] args) {
			b.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke (b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
