// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems):
// the members that the scripts call, and Host, which the start uses to run frames and report contacts.
// No physics simulation and no rendering: what would reach the outside world is printed with Debug.Log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Host {
		public static List<GameObject> scene = new List<GameObject> ();
		internal static List<KeyValuePair<GameObject, float>> doomed = new List<KeyValuePair<GameObject, float>> ();
		static List<Routine> routines = new List<Routine> ();

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float at;
		}

		// One frame: key edges, Awake and Start for newly active components, FixedUpdate, Update, game time, coroutines, delayed Destroys.
		public static void Frame () {
			Input.down = new HashSet<KeyCode> (Input.held.Except (Input.last));
			Input.up = new HashSet<KeyCode> (Input.last.Except (Input.held));
			Input.last = new HashSet<KeyCode> (Input.held);
			List<MonoBehaviour> fresh = Behaviours ().Where (b => !b.started).ToList ();
			fresh.ForEach (b => b.started = true);
			// Each frame adds a fixed 0.02 seconds, scaled by timeScale, to game time and calls
			// FixedUpdate exactly once. Unity instead measures real frame time and may run
			// FixedUpdate zero or several times in a frame.
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			foreach (string message in new[] { "Awake", "Start", "FixedUpdate", "Update" }) {
				foreach (MonoBehaviour b in message.EndsWith ("Update") ? Behaviours ().Where (b => b.started) : fresh) {
					if (Live (b)) Call (b, message);
				}
			}
			Time.time += Time.deltaTime;
			foreach (Routine r in routines.ToArray ()) {
				if (r.at > Time.time) continue;
				routines.Remove (r);
				if (Live (r.owner)) Step (r);
			}
			foreach (KeyValuePair<GameObject, float> d in doomed.ToArray ()) {
				if (d.Value > Time.time) continue;
				doomed.Remove (d);
				Object.Destroy (d.Key);
			}
		}

		// A contact between a and b: OnCollisionEnter2D on every MonoBehaviour of each side.
		public static void Collide (GameObject a, GameObject b) {
			foreach (MonoBehaviour m in a.components.OfType<MonoBehaviour> ().ToList ()) Call (m, "OnCollisionEnter2D", new Collision2D (b));
			foreach (MonoBehaviour m in b.components.OfType<MonoBehaviour> ().ToList ()) Call (m, "OnCollisionEnter2D", new Collision2D (a));
		}

		// Calls a method by name, public or not, as Unity does; what it throws is logged.
		public static void Call (object target, string method, params object[] args) {
			MethodInfo m = target.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			try {
				if (m != null) m.Invoke (target, args);
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException);
			}
		}

		internal static void Step (Routine r) {
			try {
				if (!r.body.MoveNext ()) return;
			} catch (Exception e) {
				Debug.Log (e);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.at = Time.time + (wait == null ? 0 : wait.seconds);
			routines.Add (r);
		}

		static bool Live (Component c) { return scene.Contains (c.gameObject) && c.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours () { return Active ().OfType<MonoBehaviour> ().ToList (); }

		// The components of the active scene objects.
		internal static IEnumerable<Component> Active () {
			return scene.Where (g => g.activeInHierarchy).SelectMany (g => g.components);
		}
	}

	public class Object {
		public string name;

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			Dictionary<object, object> copies = new Dictionary<object, object> ();
			GameObject copy = Copy ((GameObject)original, null, copies);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in copies.Values.OfType<Component> ()) {
				for (Type t = c.GetType (); t != typeof (Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
						object value = f.GetValue (c);
						if (value is Object && copies.ContainsKey (value)) f.SetValue (c, copies[value]);
					}
				}
			}
			return copy;
		}

		static GameObject Copy (GameObject original, Transform parent, Dictionary<object, object> copies) {
			GameObject copy = new GameObject (original.name);
			copies[original] = copy;
			copy.tag = original.tag;
			copy.activeSelf = original.activeSelf;
			copy.transform.SetParent (parent);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.eulerAngles = original.transform.eulerAngles;
			foreach (Component c in original.components) {
				Component clone = c.Clone ();
				copy.components.Add (clone);
				copies[c] = clone;
			}
			foreach (Transform child in original.transform.children) Copy (child.gameObject, copy.transform, copies);
			return copy;
		}

		/// <summary>
		/// The object leaves the scene at once, and the argument must be a GameObject: passing a
		/// Component throws InvalidCastException. Unity accepts components too and destroys at the
		/// end of the frame.
		/// </summary>
		public static void Destroy (Object obj) {
			GameObject g = (GameObject)obj;
			Host.scene.Remove (g);
			foreach (Transform child in g.transform.children) Destroy (child.gameObject);
		}

		public static void Destroy (Object obj, float t) {
			Host.doomed.Add (new KeyValuePair<GameObject, float> ((GameObject)obj, Time.time + t));
		}

		public static void DontDestroyOnLoad (Object target) {
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}

		public static T FindObjectOfType<T> () {
			return Host.Active ().OfType<T> ().FirstOrDefault ();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		internal Component Clone () {
			Component c = (Component)MemberwiseClone ();
			c.started = false;
			return c;
		}
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine (IEnumerator routine) {
			Host.Step (new Host.Routine { owner = this, body = routine });
		}

		public static void print (object message) { Debug.Log (message); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		public List<Component> components = new List<Component> ();
		internal bool kept;

		public GameObject (string name, params Type[] components) {
			this.name = name;
			transform = new Transform { gameObject = this };
			foreach (Type t in components) AddComponent (t);
			Host.scene.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) { activeSelf = value; }

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		/// <summary>
		/// Children are searched whether they are active or not, whereas Unity by default skips
		/// inactive ones.
		/// </summary>
		public T[] GetComponentsInChildren<T> () {
			return components.OfType<T> ().Concat (transform.children.SelectMany (c => c.gameObject.GetComponentsInChildren<T> ())).ToArray ();
		}

		public Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public static GameObject Find (string name) {
			return Host.scene.Find (g => g.activeInHierarchy && g.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag (tag).FirstOrDefault (); }

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Host.scene.Where (g => g.activeInHierarchy && g.tag == tag).ToArray ();
		}
	}

	public class Transform {
		public GameObject gameObject;
		public Transform parent;
		public List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 eulerAngles;

		/// <summary>
		/// Parent rotation and scale are ignored here, so world position is just the sum of local
		/// offsets up the parent chain, unlike Unity.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Quaternion rotation {
			get { return new Quaternion { eulerAngles = eulerAngles }; }
			set { eulerAngles = value.eulerAngles; }
		}

		public void Translate (Vector3 translation) { position += translation; }

		/// <summary>
		/// The old parent keeps this transform in its children list, and localPosition is left as
		/// it was. Unity detaches the transform from the old parent and by default keeps its world
		/// position.
		/// </summary>
		public void SetParent (Transform p) {
			parent = p;
			if (p != null) p.children.Add (this);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 zero = new Vector3 (0, 0, 0);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }

		public static float Angle (Vector3 from, Vector3 to) {
			double lengths = Math.Sqrt ((from.x * from.x + from.y * from.y + from.z * from.z) * (to.x * to.x + to.y * to.y + to.z * to.z));
			if (lengths == 0) return 0;
			double cos = (from.x * to.x + from.y * to.y + from.z * to.z) / lengths;
			return (float)(Math.Acos (Math.Max (-1, Math.Min (1, cos))) * 180 / Math.PI);
		}
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public struct Color {
		public float r, g, b, a;
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Sin (float f) { return (float)Math.Sin (f); }
		public static float Cos (float f) { return (float)Math.Cos (f); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Max (0, Math.Min (1, t)); }
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static float Range (float min, float max) {
			return min + (float)random.NextDouble () * (max - min);
		}
	}

	public static class Time {
		public static float timeScale = 1, deltaTime, time, fixedDeltaTime = 0.02f;
	}

	public enum KeyCode { Mouse0, Escape }

	// The host holds keys in held; each frame turns their changes into key-down and key-up edges.
	public static class Input {
		public static HashSet<KeyCode> held = new HashSet<KeyCode> ();
		internal static HashSet<KeyCode> last = new HashSet<KeyCode> (), down = new HashSet<KeyCode> (), up = new HashSet<KeyCode> ();

		public static bool GetKeyDown (KeyCode key) { return down.Contains (key); }
		public static bool GetKey (KeyCode key) { return held.Contains (key); }
		public static bool GetKeyUp (KeyCode key) { return up.Contains (key); }
	}

	// Keeps its ints in PlayerPrefs.txt in the working directory, one "key=value" a line.
	public static class PlayerPrefs {
		static Dictionary<string, int> ints;

		static Dictionary<string, int> Ints {
			get {
				if (ints == null) {
					ints = File.Exists ("PlayerPrefs.txt") ? File.ReadAllLines ("PlayerPrefs.txt").Where (l => l.Contains ('=')).ToDictionary (l => l.Split ('=')[0], l => int.Parse (l.Split ('=')[1])) : new Dictionary<string, int> ();
				}
				return ints;
			}
		}

		public static int GetInt (string key) {
			int value;
			Ints.TryGetValue (key, out value);
			return value;
		}

		public static void SetInt (string key, int value) {
			Ints[key] = value;
			File.WriteAllLines ("PlayerPrefs.txt", ints.Select (kv => kv.Key + "=" + kv.Value));
		}
	}

	public static class Application {
		public static Dictionary<int, Action> levels = new Dictionary<int, Action> ();
		public static bool hasQuit;
		public static string persistentDataPath = Directory.GetCurrentDirectory ();

		public static void OpenURL (string url) { Debug.Log ("Application.OpenURL(" + url + ")"); }

		/// <summary>
		/// Writes an empty file, where Unity writes an image.
		/// </summary>
		public static void CaptureScreenshot (string filename) {
			Debug.Log ("Application.CaptureScreenshot(" + filename + ")");
			File.WriteAllBytes (filename, new byte[0]);
		}

		/// <summary>
		/// The level's registered action runs inside this call, before LoadLevel returns, whereas
		/// Unity completes the load only after the current frame.
		/// </summary>
		public static void LoadLevel (int index) {
			foreach (GameObject g in Host.scene.ToArray ()) {
				if (!g.kept && g.transform.parent == null) Object.Destroy (g);
			}
			levels[index] ();
		}

		public static void Quit () { hasQuit = true; }
	}

	public static class AudioListener {
		static bool paused;

		public static bool pause {
			get { return paused; }
			set {
				if (value != paused) Debug.Log ("AudioListener.pause = " + value);
				paused = value;
			}
		}
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public class Animator : Component {
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) { bools[name] = value; }
	}

	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component {
		/// <summary>
		/// Bodies start kinematic here, while a new Rigidbody2D in Unity is dynamic. Nothing here
		/// moves an object by velocity or angularVelocity.
		/// </summary>
		public bool isKinematic = true;
		public Vector2 velocity;
		public float angularVelocity;

		/// <summary>
		/// Mass is ignored, as if it were 1, whereas Unity divides the force by the body's mass.
		/// </summary>
		public void AddForce (Vector2 force, ForceMode2D mode = ForceMode2D.Force) {
			velocity += (mode == ForceMode2D.Impulse ? force : force * Time.fixedDeltaTime);
		}

		public void AddTorque (float torque) { angularVelocity += torque * Time.fixedDeltaTime; }
	}

	public class Collision2D {
		public GameObject gameObject;

		public Collision2D (GameObject other) { gameObject = other; }
	}

	public class Renderer : Component {
		public string sortingLayerName;
		public int sortingOrder;
	}

	public class ParticleSystem : Component { }
	public class Rigidbody : Component { }
	public class BoxCollider2D : Component { }
	public class StateMachineBehaviour { }

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	// No social platform here: sign-in through Social always fails.
	public static class Social {
		public static LocalUser localUser = new LocalUser ();
	}

	public class LocalUser {
		public void Authenticate (Action<bool> callback) { callback (false); }
	}

	// The Android device: each call prints "class.member(args)" and hands back an object named after what was asked.
	public class AndroidJavaObject {
		string className;

		public AndroidJavaObject (string className, params object[] args) { this.className = className; }
		public override string ToString () { return className; }
		public void Call (string methodName, params object[] args) { Call<AndroidJavaObject> (methodName, args); }
		public T CallStatic<T> (string methodName, params object[] args) { return Call<T> (methodName, args); }
		public T GetStatic<T> (string fieldName) { return Call<T> (fieldName); }

		public T Call<T> (string methodName, params object[] args) {
			Debug.Log (className + "." + methodName + "(" + string.Join (", ", args) + ")");
			string name = className + "." + methodName;
			return (T)(typeof (T) == typeof (string) ? (object)name : new AndroidJavaObject (name));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) { }
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}

	public class Image : Component { }

	public class Button : Component {
		public Events.UnityEvent onClick = new Events.UnityEvent ();
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction ();

	public class UnityEvent {
		UnityAction calls;

		public void AddListener (UnityAction call) { calls += call; }
		public void Invoke () { if (calls != null) calls (); }
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem {
		public static EventSystem current = new EventSystem ();
		public GameObject currentSelectedGameObject;
	}
}
