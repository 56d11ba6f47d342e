// A plain stand-in for the Unity engine (4.x API): only the members that src/ calls, written from those callers.
// Engine is the engine's own side: scenes built by name, frames, and the player's input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public const float Step = 1f / 32;
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static List<string> screen = new List<string>();
		public static List<KeyCode> keys = new List<KeyCode>();
		public static string click, pending;
		public static int clickIndex;
		public static bool quit;

		// Start once, then Update and OnGUI of the behaviours on active objects; a LoadLevel takes effect at the end.
		public static void Frame () {
			Time.deltaTime = Step * Time.timeScale;
			screen.Clear();
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.active) live.AddRange(go.components.OfType<MonoBehaviour>());
			foreach (MonoBehaviour b in live)
				if (!b.started) { b.started = true; Call(b, "Start"); }
			foreach (string method in new[] { "Update", "OnGUI" })
				foreach (MonoBehaviour b in live)
					if (b.gameObject.active && objects.Contains(b.gameObject)) Call(b, method);
			keys.Clear();
			click = null;
			if (pending == null) return;
			string name = pending;
			pending = null;
			if (!scenes.ContainsKey(name)) { Debug.Log("Level '" + name + "' couldn't be loaded"); return; }
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keep) Object.Destroy(go);
			Application.loadedLevelName = name;
			scenes[name]();
		}

		// A contact of two active objects: OnTriggerEnter on the behaviours of both.
		public static bool Touch (GameObject a, GameObject b) {
			if (!a.active || !b.active || !objects.Contains(a) || !objects.Contains(b)) return false;
			foreach (Component c in a.components.ToArray()) Call(c, "OnTriggerEnter", b.collider);
			foreach (Component c in b.components.ToArray()) Call(c, "OnTriggerEnter", a.collider);
			return true;
		}

		public static void Call (object target, string method, params object[] args) {
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				if (m != null) m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
		}

		public static void Draw (string kind, object content) {
			if (content + "" != "") screen.Add(kind + ": " + content);
		}

		public static bool Button (string text) {
			Draw("button", text);
			if (text != click || --clickIndex > 0) return false;
			click = null;
			return true;
		}
	}

	public class Object {
		public string name;

		public override string ToString () { return name; }

		/// <summary>
		/// Removes the object and its children at once; Unity delays destruction until after the
		/// current Update loop.
		/// </summary>
		public static void Destroy (GameObject go) {
			Engine.objects.Remove(go);
			foreach (Transform child in go.transform.children) Destroy(child.gameObject);
		}

		public static void DontDestroyOnLoad (Object o) {
			(o is Component ? ((Component)o).gameObject : (GameObject)o).keep = true;
		}

		public static Object FindObjectOfType (Type type) {
			foreach (GameObject go in Engine.objects)
				if (go.active)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		/// <summary>
		/// Copies only name, tag and position into a bare object, whereas Unity clones every
		/// component and child as well.
		/// </summary>
		public static Object Instantiate (Object original) {
			GameObject o = (GameObject)original;
			GameObject clone = new GameObject(o.name + "(Clone)");
			clone.tag = o.tag;
			clone.transform.position = o.transform.position;
			return clone;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool active = true;
		public bool keep;
		public List<Component> components = new List<Component>();
		public Transform transform;
		public Collider collider;
		public Rigidbody rigidbody;

		/// <summary>
		/// Every new object also gets a Collider here; in Unity, new GameObject(name) carries only
		/// a Transform.
		/// </summary>
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			collider = AddComponent<Collider>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is Rigidbody) rigidbody = c as Rigidbody;
			Engine.Call(c, "Awake");
			return c;
		}

		public static GameObject FindWithTag (string tag) {
			return FindGameObjectWithTag(tag);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// A tag that is not defined just finds nothing here, unlike Unity, which throws for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.objects.FindAll(go => go.active && go.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class Transform : Component {
		public Vector3 position;
		public List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			// Unlike Unity, the old parent keeps this child in its list, and a null parent throws.
			set { parentTransform = value; value.children.Add(this); }
		}

		public int GetChildCount () { return children.Count; }
		public Transform GetChild (int index) { return children[index]; }
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public class Collider : Component {
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 zero = new Vector3(0, 0, 0);

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public static int RoundToInt (float f) { return (int)Math.Round(f); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public static class Screen {
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime;
	}

	public enum KeyCode { None, Space, Return, Escape }

	public static class Input {
		public static bool anyKeyDown { get { return Engine.keys.Count > 0; } }
		public static bool GetKeyDown (KeyCode key) { return Engine.keys.Contains(key); }
	}

	public static class Application {
		public static string loadedLevelName;
		public static void LoadLevel (string name) { Engine.pending = name; }
		public static void Quit () { Engine.quit = true; }
	}

	public class GUIStyle { }
	public class GUISkin : Object { }
	public class Texture2D : Object { }
	public class AudioClip : Object { }
	public class AudioSource : Component { }
	public class GUILayoutOption { }

	public static class GUI {
		public static GUISkin skin;
		public static void Label (Rect position, object content, GUIStyle style = null) { Engine.Draw("label", content); }
		public static bool Button (Rect position, string text) { return Engine.Button(text); }
	}

	public static class GUILayout {
		public static void BeginArea (Rect screenRect, GUIStyle style = null) { }
		public static void EndArea () { }
		public static void BeginHorizontal () { }
		public static void EndHorizontal () { }
		public static void Label (string text, params object[] options) { Engine.Draw("label", text); }
		public static bool Button (string text, params object[] options) { return Engine.Button(text); }
		public static GUILayoutOption Height (float height) { return new GUILayoutOption(); }
	}
}
