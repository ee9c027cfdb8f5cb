// Stand-in for the Unity engine, which cannot run here: only what the game's scripts call.
// Nothing is drawn, heard or opened; Engine plays the editor's gizmo pass and the frames.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NV = System.Numerics.Vector3;
using NQ = System.Numerics.Quaternion;

namespace UnityEngine {
	public class ExecuteInEditMode : System.Attribute {}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static implicit operator NV (Vector3 v) { return new NV(v.x, v.y, v.z); }
		public static implicit operator Vector3 (NV v) { return new Vector3(v.X, v.Y, v.Z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return (NV)a - (NV)b; }
		public static float Distance (Vector3 a, Vector3 b) { return NV.Distance(a, b); }
		public static Vector3 MoveTowards (Vector3 from, Vector3 to, float step) {
			float distance = Distance(from, to);
			return distance <= step ? to : (Vector3)((NV)from + ((NV)to - (NV)from) * (step / distance));
		}
		public override string ToString () { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Quaternion {
		internal NQ q;
		public static Quaternion LookRotation (Vector3 forward) {
			// +z is forward and +y up, as in Unity.
			var world = System.Numerics.Matrix4x4.CreateWorld(NV.Zero, -(NV)forward, NV.UnitY);
			return new Quaternion { q = NQ.CreateFromRotationMatrix(world) };
		}
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			return new Quaternion { q = NQ.Slerp(a.q, b.q, System.Math.Clamp(t, 0, 1)) };
		}
	}

	public struct Color {
		public float r, g, b;
		public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
		public static Color cyan { get { return new Color(0, 1, 1); } }
		public override string ToString () { return string.Format("RGB({0}, {1}, {2})", r, g, b); }
	}

	public static class Mathf {
		public static float Abs (float f) { return System.Math.Abs(f); }
		public static int FloorToInt (float f) { return (int)System.Math.Floor(f); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * System.Math.Clamp(t, 0, 1); }
	}

	public static class Time {
		public static float timeScale = 1, deltaTime, timeSinceLevelLoad;
	}

	public static class Application {
		public static bool isPlaying;
		public static void OpenURL (string url) { Debug.Log("OpenURL " + url); }
	}

	public static class Debug {
		public static void Log (object message) { System.Console.WriteLine(message); }
		public static void LogError (object message) { System.Console.Error.WriteLine(message); }
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { Log("DrawLine " + start + " -> " + end + " " + color); }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory for this process, unlike Unity, which keeps them between
		/// runs.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt (string key, int defaultValue) { return ints.GetValueOrDefault(key, defaultValue); }
		public static void SetInt (string key, int value) { ints[key] = value; }
	}

	public static class AudioListener {
		public static bool pause;
	}

	public static class Resources {
		// No prefab assets exist here: a prefab is a GameObject with the game's script named as
		// the path's last part, or null where there is none.
		public static Object Load (string path) {
			string name = path.Substring(path.LastIndexOf('/') + 1);
			System.Type script = System.Type.GetType(name);
			if (script == null)
				return null;
			var prefab = new GameObject(name);
			GameObject.scene.Remove(prefab);
			prefab.AddComponent(script);
			return prefab;
		}
		public static void UnloadUnusedAssets () {}
	}

	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// Unity delays destruction to the end of the frame and also takes components; here a
		/// GameObject and its children leave the scene at once, and any other Object fails the
		/// cast.
		/// </summary>
		public static void Destroy (Object obj) {
			var gameObject = (GameObject)obj;
			GameObject.scene.Remove(gameObject);
			foreach (Transform child in gameObject.transform.children)
				Destroy(child.gameObject);
		}

		/// <summary>
		/// Unity copies the whole hierarchy with its transform; here only the root's non-Transform
		/// components are copied, onto a new object at the origin with no children.
		/// </summary>
		public static Object Instantiate (Object original) {
			var prefab = (GameObject)original;
			var copy = new GameObject(prefab.name) { tag = prefab.tag };
			foreach (Component component in prefab.components.Skip(1)) {
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			return copy;
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform { get; private set; }

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public void SetActive (bool value) { activeSelf = value; }
		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent (System.Type type) {
			var component = (Component)System.Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// Calls the method, private ones too, on every script of this object.
		public void SendMessage (string method) {
			bool received = false;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
				received |= script.Run(method);
			if (!received)
				Debug.LogError("SendMessage " + method + " has no receiver on " + name);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return scene.Find(g => g.tag == tag && g.activeSelf);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }

		// This object's components first, then its children's, depth first.
		public T[] GetComponentsInChildren<T> () {
			return gameObject.components.OfType<T>()
				.Concat(transform.children.SelectMany(child => child.GetComponentsInChildren<T>())).ToArray();
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		NV localPosition;
		NQ localRotation = NQ.Identity;

		public Transform parent {
			get { return parentTransform; }
			// Unity keeps the world position on reparenting, accepts null and removes the child
			// from its old parent; this setter keeps the local position, throws on null and leaves
			// the old parent's list unchanged.
			set { parentTransform = value; value.children.Add(this); }
		}
		public Transform root { get { return parent == null ? this : parent.root; } }

		public Vector3 position {
			get { return parent == null ? localPosition : (NV)parent.position + NV.Transform(localPosition, parent.rotation.q); }
			set { localPosition = parent == null ? value : NV.Transform((NV)value - (NV)parent.position, NQ.Inverse(parent.rotation.q)); }
		}

		public Quaternion rotation {
			get { return new Quaternion { q = parent == null ? localRotation : parent.rotation.q * localRotation }; }
			set { localRotation = parent == null ? value.q : NQ.Inverse(parent.rotation.q) * value.q; }
		}

		public Transform GetChild (int index) { return children[index]; }
		public Transform FindChild (string name) { return children.Find(child => child.name == name); }
		public void LookAt (Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
	}

	public class Renderer : Component {
		public Material sharedMaterial;
	}

	public class Material : Object {
		public Color color;
	}

	public class MonoBehaviour : Component {
		internal bool started;

		internal bool Run (string method) {
			var found = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			found?.Invoke(this, null);
			return found != null;
		}
	}

	// The host's loop: the editor's gizmo pass, and the player's frames: Start on each new script,
	// then FixedUpdate (not while time is stopped) and Update on each active object.
	public static class Engine {
		static IEnumerable<MonoBehaviour> Scripts () {
			foreach (GameObject gameObject in GameObject.scene.ToArray())
				foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToArray())
					if (gameObject.activeSelf && GameObject.scene.Contains(gameObject))
						yield return script;
		}

		public static void DrawGizmos () {
			foreach (MonoBehaviour script in Scripts())
				script.Run("OnDrawGizmos");
		}

		public static void Play (int frames = 1) {
			Application.isPlaying = true;
			for (int i = 0; i < frames; i++) {
				Time.deltaTime = 0.02f * Time.timeScale;
				Time.timeSinceLevelLoad += Time.deltaTime;
				foreach (MonoBehaviour script in Scripts())
					if (!script.started) {
						script.started = true;
						script.Run("Start");
					}
				if (Time.timeScale > 0)
					foreach (MonoBehaviour script in Scripts())
						script.Run("FixedUpdate");
				foreach (MonoBehaviour script in Scripts())
					script.Run("Update");
			}
		}
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public int buildIndex;
	}

	public static class SceneManager {
		static Scene active;

		public static Scene GetActiveScene () { return active; }

		// Takes every object out of the scene and restarts the level clock.
		public static void LoadScene (int sceneBuildIndex) {
			GameObject.scene.Clear();
			Time.timeSinceLevelLoad = 0;
			active.buildIndex = sceneBuildIndex;
		}
	}
}
