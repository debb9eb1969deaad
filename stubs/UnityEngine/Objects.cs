// The game engine's stand-in (UnityEngine): its objects, components and value types, with only the
// members that the scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;
		internal virtual bool dead => false;

		// A destroyed object compares equal to null, as the engine's objects do.
		public static bool operator == (Object a, Object b) {
			if (a is null || a.dead)
				return b is null || b.dead;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return ReferenceEquals (this, other); }
		public override int GetHashCode () { return base.GetHashCode (); }

		/// <summary>
		/// Only the object and its components are copied, shallowly. Children are not cloned and
		/// fields keep pointing at the prefab's objects, where Unity copies the hierarchy and
		/// remaps such references. Passing a component throws here.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject (source.name + "(Clone)");
			clone.SetActive (source.activeSelf);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.transform.localScale = source.transform.localScale;
			foreach (Component component in source.components.Where (c => !(c is Transform)))
				clone.components.Add (component.CloneFor (clone));
			return clone;
		}

		// The object and its children go at the end of the frame.
		public static void Destroy (Object obj) {
			// A component passed here throws on the cast, where Unity would remove just that
			// component.
			Engine.doomed.Add ((GameObject)obj);
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool destroyed;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		internal override bool dead => destroyed;
		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component, new () {
			// Awake waits for the next Engine.Frame, where Unity calls it during AddComponent or
			// Instantiate on an active object.
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public void SendMessage (string methodName) { Engine.Send (this, methodName); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		internal override bool dead => gameObject.destroyed;
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }

		internal Component CloneFor (GameObject owner) {
			Component clone = (Component)MemberwiseClone ();
			clone.gameObject = owner;
			return clone;
		}
	}

	// Positions are kept in world space: children follow their parent, and setting a parent keeps
	// the world position.
	public class Transform : Component {
		Vector3 worldPosition;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Quaternion rotation;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);

		public Vector3 position {
			get { return worldPosition; }
			set { Shift (value - worldPosition); }
		}

		void Shift (Vector3 offset) {
			worldPosition = worldPosition + offset;
			foreach (Transform child in children)
				child.Shift (offset);
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public int childCount => children.Count;

		// Along the object's own axes, turned by its rotation about z.
		public void Translate (float x, float y, float z) {
			double angle = rotation.z * Math.PI / 180;
			position += new Vector3 ((float)(x * Math.Cos (angle) - y * Math.Sin (angle)), (float)(x * Math.Sin (angle) + y * Math.Cos (angle)), z);
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.timers.Add (new Engine.Timer { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke () { Engine.timers.RemoveAll (t => ReferenceEquals (t.owner, this)); }

		public void StartCoroutine (IEnumerator routine) { Engine.Resume (this, routine); }
	}

	public class AudioClip : Object { }

	public class Sprite : Object { }

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class TextMesh : Component {
		public string text;
	}

	// A circle, in world units.
	public class Collider2D : Component {
		public float radius = 0.4f;
	}

	public class AudioSource : Component {
		public bool loop, playOnAwake;
		public float volume = 1f;
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop, where Unity clears it when the clip ends.
		/// </summary>
		public void Play () {
			isPlaying = true;
			Console.WriteLine ("sound " + clip.name + " (volume " + volume + ")");
		}

		public void Stop () { isPlaying = false; }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	}

	// Only the rotation about z, in degrees.
	public struct Quaternion {
		internal float z;
		public static Quaternion identity => default (Quaternion);
		public static Quaternion Euler (float x, float y, float z) { return new Quaternion { z = z }; }
	}
}
