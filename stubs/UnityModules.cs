// Stands in for the Unity engine's modules that the scripts use: time, input, saved prefs, log,
// gizmos, scene loading, rendering, physics bodies, camera, canvas, audio and UI. Nothing is drawn,
// played or loaded: the values are kept for the scripts and the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime;
	}

	// Set by the host; the one-frame button flags are cleared after each frame.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseUp;
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
	}

	// Kept in memory.
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void Save() { }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// The colour is kept; nothing is drawn.
	public static class Gizmos {
		public static Color color;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	// Records the scene asked for: loading it is the engine's.
	public static class Application {
		public static string loadedLevelName;
		public static void LoadLevel(string name) { loadedLevelName = name; }
	}

	// A blank placeholder of that name: the game's art and sounds are not here.
	public static class Resources {
		public static T Load<T>(string path) where T : Object, new() { return new T { name = path }; }
	}

	public class Material {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.white; }
		public void SetColor(string name, Color value) { colors[name] = value; }
		public Vector2 GetTextureOffset(string name) { return offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero; }
		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
		public Material sharedMaterial { get { return material; } }
		public Material[] materials { get { return new[] { material }; } }
		// The object's position and lossy scale.
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public class Collider : Component { }

	// Sent by the host with OnCollisionEnter and OnCollisionExit.
	public class Collision {
		public GameObject gameObject;
		public Collision(GameObject other) { gameObject = other; }
	}

	public class ParticleSystem : Component {
		public bool enableEmission = true;
	}

	public class Camera : Behaviour {
		// Plain: the camera's position plus the screen point.
		public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + position; }
	}

	public class CanvasGroup : Behaviour {
		public float alpha = 1;
		public bool interactable = true, blocksRaycasts = true;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		public void Play(ulong delay = 0) { isPlaying = true; }
	}

	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	public class HideInInspector : Attribute { }
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.UI {
	public class Selectable : Behaviour {
		public bool interactable = true;
	}

	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public Vector2 position;
	}
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}
