// Plain stand-in for the Unity engine (not Unity): objects, components, the scene and its frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name { get; set; }

		/// <summary>Copies the hierarchy into the scene; fields that point into it point at the copy's parts.</summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<object, object> (ReferenceEqualityComparer.Instance);
			var copy = Copy (original, null, map);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			foreach (var pair in map) {
				if (pair.Key is not Component || pair.Key is Transform) continue;
				for (var t = pair.Key.GetType (); t != typeof (Component) && t != typeof (MonoBehaviour); t = t.BaseType) {
					foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						var v = f.GetValue (pair.Key);
						f.SetValue (pair.Value, v != null && map.TryGetValue (v, out var own) ? own : v);
					}
				}
			}
			return copy;
		}

		static GameObject Copy (GameObject o, Transform parent, Dictionary<object, object> map) {
			var copy = new GameObject (o.name) { tag = o.tag, layer = o.layer };
			if (parent != null) copy.transform.parent = parent;
			copy.transform.localPosition = o.transform.localPosition;
			copy.transform.localScale = o.transform.localScale;
			copy.transform.eulerAngles = o.transform.eulerAngles;
			map[o] = copy;
			map[o.transform] = copy.transform;
			foreach (var c in o.components.Skip (1)) map[c] = copy.Add ((Component) Activator.CreateInstance (c.GetType ()));
			foreach (var child in o.transform.children) Copy (child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>Takes the object and its children out of the scene at the end of the frame.</summary>
		public static void Destroy (Object obj) {
			Frame.destroys.Add ((obj as Component)?.gameObject ?? (GameObject) obj);
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool prefab, destroyed;
		public string tag = "Untagged";
		public int layer;

		public GameObject (string name) {
			this.name = name;
			Add (new Transform ());
			Frame.all.Add (this);
		}

		public Transform transform => (Transform) components[0];
		public GameObject gameObject => this;

		public T AddComponent<T> () where T : Component, new () => (T) Add (new T ());

		internal Component Add (Component c) {
			c.gameObject = this;
			components.Add (c);
			Frame.dirty = true;
			return c;
		}

		public T GetComponent<T> () {
			foreach (var c in components) if (c is T t) return t;
			return default;
		}

		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();

		public static GameObject Find (string name) => Frame.Scene.FirstOrDefault (o => o.name == name);

		/// <summary>Out of the scene when it or a parent is destroyed, or its root is a prefab.</summary>
		internal bool InScene => !Destroyed && !Root.prefab;
		internal bool Destroyed => destroyed || (transform.parent?.gameObject.Destroyed ?? false);
		GameObject Root => transform.parent?.gameObject.Root ?? this;
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public T[] GetComponents<T> () => gameObject.GetComponents<T> ();
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	/// <summary>A child's position is its parent's plus its local position; no rotation or scale is passed on.</summary>
	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 eulerAngles;

		public Transform parent {
			get => parentTransform;
			set { parentTransform = value; value.children.Add (this); Frame.dirty = true; }
		}

		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public void Translate (float x, float y, float z) => position = position + new Vector3 (x, y, z);
		public void Rotate (Vector3 eulers) => eulerAngles = eulerAngles + eulers;
		public Transform GetChild (int index) => children[index];
	}

	/// <summary>
	/// For the host: scene builders, prefabs and frames of 0.02 s. A frame runs Start on new behaviours,
	/// FixedUpdate, the physics step, Update, the destroys, then a scene load that a script asked for.
	/// A loaded scene's behaviours start as it loads.
	/// </summary>
	public static class Frame {
		internal static readonly List<GameObject> all = new List<GameObject> ();
		internal static readonly List<GameObject> destroys = new List<GameObject> ();
		internal static bool dirty;
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static List<GameObject> scene = new List<GameObject> ();
		static List<BoxCollider2D> boxes;
		static List<MonoBehaviour> behaviours;

		public static int count { get; private set; }

		public static void Register (string name, Action build) => builders[name] = build;

		/// <summary>An object kept out of the scene, for Instantiate: it never runs and is never found, hit or touched.</summary>
		public static GameObject Prefab (string name) => new GameObject (name) { prefab = true };

		public static IReadOnlyList<GameObject> Scene {
			get {
				if (dirty) {
					dirty = false;
					scene = all.Where (o => o.InScene).ToList ();
					boxes = scene.SelectMany (o => o.components.OfType<BoxCollider2D> ()).ToList ();
					behaviours = scene.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
				}
				return scene;
			}
		}

		internal static List<BoxCollider2D> Boxes { get { _ = Scene; return boxes; } }
		static List<MonoBehaviour> Behaviours { get { _ = Scene; return behaviours; } }

		public static void Load (string name) {
			all.Clear ();
			destroys.Clear ();
			Physics2D.contacts.Clear ();
			dirty = true;
			Application.loadedLevelName = name;
			Application.levelToLoad = null;
			Application.quit = false;
			Random.Restart ();
			builders[name] ();
			StartNew ();
		}

		public static void Step (params Touch[] touches) {
			count++;
			Input.touches = touches;
			StartNew ();
			foreach (var b in Behaviours.ToList ()) if (b.started) Call (b, "FixedUpdate");
			Physics2D.Step ();
			foreach (var b in Behaviours.ToList ()) if (b.started) Call (b, "Update");
			if (destroys.Count > 0) {
				foreach (var o in destroys) o.destroyed = true;
				destroys.Clear ();
				all.RemoveAll (o => o.Destroyed);
				dirty = true;
			}
			if (Application.levelToLoad != null) Load (Application.levelToLoad);
		}

		static void StartNew () {
			List<MonoBehaviour> todo;
			while ((todo = Behaviours.Where (b => !b.started).ToList ()).Count > 0) {
				foreach (var b in todo) { b.started = true; Call (b, "Start"); }
			}
		}

		/// <summary>Calls the named method, private or public, on every behaviour of the object.</summary>
		internal static void Send (GameObject o, string message, object arg) {
			foreach (var b in o.components.OfType<MonoBehaviour> ().ToList ()) Call (b, message, arg);
		}

		static void Call (MonoBehaviour b, string message, params object[] args) {
			var key = (b.GetType (), message);
			if (!methods.TryGetValue (key, out var m)) {
				methods[key] = m = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			m?.Invoke (b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : args, null);
		}
	}
}
