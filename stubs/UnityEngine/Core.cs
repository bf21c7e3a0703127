/*
 * Stand-in for the Unity engine: objects, components, transforms, resources and the frame loop,
 * with only the members that the game's scripts and the host call. Nothing is rendered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class SerializeField : Attribute { }

	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b) => (a is null || a.destroyed) ? (b is null || b.destroyed) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => o is Object b && this == b;
		public override int GetHashCode() => base.GetHashCode();

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only GameObjects can be instantiated here: the original is cast and its builder
			// called to make a new tree, unlike Unity, which copies any Object.
			GameObject g = ((GameObject)original).build();
			g.name += "(Clone)";
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g;
		}

		/// <summary>
		/// Takes effect at once, removing the object from the tree and from Find, unlike Unity,
		/// which destroys at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject g) {
				(g.transform.parent == null ? Engine.roots : g.transform.parent.children).Remove(g.transform);
				Kill(g);
			} else if (obj is Component c) {
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		public static void Destroy(Object obj, float t) => Engine.destroys.Add((obj, Time.time + t));

		static void Kill(GameObject g)
		{
			g.destroyed = true;
			g.components.ForEach(c => c.destroyed = true);
			g.transform.children.ForEach(t => Kill(t.gameObject));
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly Func<GameObject> build;
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<RectTransform>();
			Engine.roots.Add(transform);
		}

		internal GameObject(Func<GameObject> build) { this.build = build; }

		/// <summary>
		/// Only sets the flag, unlike Unity, which calls OnEnable or OnDisable and stops coroutines
		/// on deactivation.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			if (type == typeof(Rigidbody2D) && null != GetComponent<Rigidbody2D>()) return null;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			// Awake runs at once even under an inactive object, unlike Unity, which waits until
			// the object is active.
			if (c is MonoBehaviour) Engine.Call(c, "Awake");
			return c;
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Split('/', 2);
			foreach (GameObject g in path.Length > 1 ? Engine.roots.Select(r => r.gameObject).ToList() : Engine.All()) {
				Transform t = g.name == path[0] ? (path.Length > 1 ? g.transform.Find(path[1]) : g.transform) : null;
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool found = false;
			foreach (MonoBehaviour m in GetComponents<MonoBehaviour>()) found |= Engine.Call(m, methodName, value);
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public override string ToString() => GetType().Name;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public override string ToString() => State() + (enabled ? "" : " (off)");
		protected virtual string State() => GetType().Name;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal readonly List<Routine> routines = new List<Routine>();

		public void StartCoroutine(string methodName, object value) =>
			Begin(methodName, (IEnumerator)GetType().GetMethod(methodName, Engine.Flags).Invoke(this, new[] { value }));

		public void StartCoroutine(IEnumerator routine) => Begin(null, routine);
		public void StopCoroutine(string methodName) => routines.ForEach(r => r.stopped |= r.name == methodName);

		void Begin(string name, IEnumerator e)
		{
			Routine r = new Routine { name = name, e = e };
			routines.Add(r);
			r.Step();
		}
	}

	class Routine
	{
		public string name;
		public IEnumerator e;
		public float wakeAt;
		public bool stopped;

		public void Step()
		{
			// Any yielded value but WaitForSeconds resumes next frame, unlike Unity, which first
			// runs a yielded nested coroutine to its end.
			if (!e.MoveNext()) stopped = true;
			else wakeAt = Time.time + (e.Current is WaitForSeconds w ? w.seconds : 0.001f);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		public Vector3 eulerAngles;

		public Vector3 position {
			// Adds parent offsets only, ignoring parent rotation and scale, unlike Unity.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = value - (parent == null ? Vector3.zero : parent.position);
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			(parent == null ? Engine.roots : parent.children).Remove(this);
			parent = p;
			(p == null ? Engine.roots : p.children).Add(this);
			if (worldPositionStays) position = world;
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string n in path.Split('/')) {
				t = t.children.Find(c => c.name == n);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string path) => Find(path);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Register(string path, Object asset)
		{
			asset.name = Path.GetFileName(path);
			assets[path] = asset;
		}

		public static void Register(string path, Func<GameObject> build) => assets[path] = new GameObject(build);

		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) != typeof(TextAsset)) return assets.GetValueOrDefault(path) as T;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) } as T;
		}

		public static T[] LoadAll<T>(string path) where T : Object =>
			assets.Where(a => a.Key.StartsWith(path + "/")).Select(a => a.Value).OfType<T>().ToArray();
	}

	/// <summary>The host's loop, not Unity's API: frames of 1/60 s over the scene.</summary>
	public static class Engine
	{
		internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<Transform> roots = new List<Transform>();
		internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
		internal static int frame;

		public static GameObject[] Roots => roots.Select(r => r.gameObject).ToArray();

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds * 60); n > 0; n--) {
				frame++;
				List<MonoBehaviour> live = All().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(m => m.enabled).ToList();
				foreach (MonoBehaviour m in live.Where(m => !m.started)) {
					m.started = true;
					if (!m.destroyed) Call(m, "Start");
				}
				foreach (MonoBehaviour m in live) if (!m.destroyed) Call(m, "Update");
				foreach (MonoBehaviour m in live) {
					foreach (Routine r in m.routines.ToList()) if (!m.destroyed && !r.stopped && Time.time >= r.wakeAt) r.Step();
					m.routines.RemoveAll(r => r.stopped);
				}
				foreach (var d in destroys.Where(d => d.at <= Time.time).ToList()) {
					destroys.Remove(d);
					Object.Destroy(d.obj);
				}
			}
		}

		public static void Reset()
		{
			roots.ToList().ForEach(r => Object.Destroy(r.gameObject));
			destroys.Clear();
			frame = 0;
		}

		internal static IEnumerable<GameObject> All() => roots.ToList().SelectMany(Tree);
		static IEnumerable<GameObject> Tree(Transform t) => new[] { t.gameObject }.Concat(t.children.ToList().SelectMany(Tree));

		internal static bool Call(object o, string method, params object[] args)
		{
			MethodInfo m = o.GetType().GetMethod(method, Flags);
			if (m == null) return false;
			// Script exceptions propagate and end the current Run, unlike Unity, which logs them
			// and goes on with the frame.
			m.Invoke(o, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
			return true;
		}
	}
}
