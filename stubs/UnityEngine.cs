// Stands in for the Unity engine, the scripts' host, which is not rebuilt here: objects, components,
// transforms, and the host's frame loop (Engine) that calls Awake, Start, Update, LateUpdate and
// Invokes, and moves rigidbodies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		/// <summary>
		/// Destruction happens at once here; Unity delays it until the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj) {
			obj.destroyed = true;
			if(obj is GameObject go) {
				Engine.objects.Remove(go);
				go.transform.parent = null;
				foreach(Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
				go.components.ForEach(c => c.destroyed = true);
			} else if(obj is Component c) {
				c.gameObject.components.Remove(c);
			}
		}

		// Null or destroyed is false, as in `if(obj)`.
		public static implicit operator bool(Object obj) { return obj != null && !obj.destroyed; }
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name = "GameObject", params Type[] components) {
			this.name = name;
			Engine.objects.Add(this);
			transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			foreach(Type t in components) if(!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		/// <summary>
		/// Only the flag changes here; Unity also calls OnEnable or OnDisable on the scripts.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			// Awake waits for the next Engine.Frame here, while Unity calls it inside AddComponent
			// on an active object.
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() {
			return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		// Calls the method, private too, on every component: the host's way to deliver
		// OnTriggerEnter, OnCollisionEnter, OnValidate and the like.
		public void SendMessage(string methodName, object value = null) {
			// A method that no component has is skipped silently here, while Unity logs an error
			// for a missing receiver by default.
			foreach(Component c in components.ToArray()) {
				MethodInfo m = c.GetType().GetMethod(methodName, Engine.Flags);
				if(m != null) Engine.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
			}
		}

		/// <summary>
		/// This matches names only; Unity's Find also takes a path with '/'.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
		/// <summary>
		/// Any tag string is accepted here; Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Engine.now + time)); }
	}

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// Set, it keeps the local values.
		public Transform parent {
			get { return parentTransform; }
			// Unity's parent setter keeps the world position instead.
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set {
				if(parent == null) { localPosition = value; return; }
				Vector3 s = parent.lossyScale, v = Quaternion.Inverse(parent.rotation) * (value - parent.position);
				localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
			}
		}
		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// This finds direct children by name only; Unity's Transform.Find also takes a path.
		/// </summary>
		public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void LookAt(Transform target) {
			Vector3 d = target.position - position;
			float deg = 180 / Mathf.PI;
			rotation = Quaternion.Euler(-MathF.Atan2(d.y, Mathf.Sqrt(d.x * d.x + d.z * d.z)) * deg, MathF.Atan2(d.x, d.z) * deg, 0);
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
	}

	// The host's part: one frame at a time, as the engine would run it.
	public static class Engine {
		internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		static readonly HashSet<Component> awoken = new HashSet<Component>(), started = new HashSet<Component>();
		internal static double now;

		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			now += deltaTime;
			Component[] live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToArray();
			MonoBehaviour[] scripts = live.OfType<MonoBehaviour>().ToArray();
			foreach(MonoBehaviour b in scripts) if(awoken.Add(b)) Call(b, "Awake");
			foreach(MonoBehaviour b in scripts) if(started.Add(b)) Call(b, "Start");
			foreach(MonoBehaviour b in scripts) if(b.enabled) Call(b, "Update");
			// Bodies move by velocity alone here, with no gravity, drag or collisions, unlike
			// Unity's Rigidbody, which applies gravity by default.
			foreach(Rigidbody body in live.OfType<Rigidbody>()) if(Runs(body)) body.transform.position += body.velocity * deltaTime;
			foreach(MonoBehaviour b in scripts) if(b.enabled) Call(b, "LateUpdate");
			foreach(var i in invokes.Where(i => i.due <= now + 1e-4).ToArray()) {
				invokes.Remove(i);
				if(i.target) Call(i.target, i.target.GetType().GetMethod(i.method, Flags), null);
			}
			Input.mouseDown = Input.mouseUp = false;
		}

		// Forgets every object, pending Invoke and PlayerPref.
		public static void Reset() {
			objects.ToList().ForEach(Object.Destroy);
			invokes.Clear();
			awoken.Clear();
			started.Clear();
			PlayerPrefs.prefs.Clear();
			now = 0;
			Input.mouseDown = Input.mouseUp = false;
		}

		static bool Runs(Component c) { return c && c.gameObject.activeInHierarchy; }

		static void Call(MonoBehaviour b, string method) {
			if(Runs(b)) Call(b, b.GetType().GetMethod(method, Flags, null, Type.EmptyTypes, null), null);
		}

		internal static void Call(object target, MethodInfo m, object[] args) {
			try { m?.Invoke(target, args); }
			catch(TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}
	}
}
