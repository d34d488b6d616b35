// A plain stand-in for the Unity engine: only what the game's scripts call, plus Engine.frame(),
// by which a host runs the game one 1/60 s step at a time. It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static HashSet<GameObject> kept = new HashSet<GameObject>();
		internal static double now;
		internal static int levelToLoad = -1;

		/// <summary>Awake and Start for new behaviours, Update, due coroutines, then destroys and a level load.</summary>
		public static void frame() {
			now += Time.deltaTime;
			Input.next();
			foreach(MonoBehaviour b in behaviours.ToArray()) {
				// Awake runs here, on the first frame after a behaviour is added, whereas Unity
				// calls Awake inside AddComponent when the object is active.
				if(!b.awoken && b.running) {
					b.awoken = true;
					b.send("Awake");
				}
			}
			foreach(MonoBehaviour b in behaviours.ToArray()) {
				if(b.awoken && !b.started && b.running) {
					b.started = true;
					b.send("Start");
				}
			}
			foreach(MonoBehaviour b in behaviours.ToArray()) {
				if(b.started && b.running) {
					b.send("Update");
				}
			}
			// Coroutines are stepped even when their owner's object has been set inactive, unlike
			// Unity, which stops a behaviour's coroutines when its object is deactivated.
			foreach(Coroutine c in coroutines.ToArray()) {
				if(now >= c.wake) {
					c.step();
				}
			}
			while(toDestroy.Count > 0) {
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				o.destroyNow();
			}
			if(levelToLoad >= 0) {
				int level = levelToLoad;
				levelToLoad = -1;
				foreach(GameObject o in objects.ToArray()) {
					if(o.transform.parent == null && !kept.Contains(o)) {
						o.destroyNow();
					}
				}
				Application.loadedLevel = level;
				if(Application.levels.ContainsKey(level)) {
					Application.levels[level]();
				}
			}
		}

		/// <summary>Destroys every object and forgets the levels and the PlayerPrefs read so far.</summary>
		public static void reset() {
			foreach(GameObject o in objects.ToArray()) {
				o.destroyNow();
			}
			toDestroy.Clear();
			now = 0;
			levelToLoad = -1;
			Time.timeScale = 1;
			Application.levels.Clear();
			Application.loadedLevel = 0;
			PlayerPrefs.values = null;
		}
	}

	public class Object {
		public string name { get; set; }
		internal bool dying;
		internal bool destroyed;

		public static void Destroy(Object o) {
			o.dying = true;
			Engine.toDestroy.Add(o);
		}

		public static void DontDestroyOnLoad(Object o) {
			Engine.kept.Add(o as GameObject ?? ((Component)o).gameObject);
		}

		/// <summary>The components of type T on active objects, in the order the objects were made.</summary>
		public static T[] FindObjectsOfType<T>() where T : Component {
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}

		internal virtual void destroyNow() {
			destroyed = true;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf { get { return active; } }
		internal bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public static GameObject Find(string name) {
			// The name is compared whole, unlike Unity, where a name with '/' is read as a path
			// through the hierarchy.
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public void SetActive(bool value) {
			// Only the flag changes, unlike Unity, which also calls OnEnable or OnDisable.
			active = value;
		}

		public T AddComponent<T>() where T : Component {
			return (T)add(typeof(T));
		}

		Component add(Type type) {
			foreach(RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if(!components.Any(c => required.type.IsInstanceOfType(c))) {
					add(required.type);
				}
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if(component is MonoBehaviour behaviour) {
				Engine.behaviours.Add(behaviour);
			}
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		internal override void destroyNow() {
			if(destroyed) {
				return;
			}
			foreach(Transform child in transform.children.ToArray()) {
				child.gameObject.destroyNow();
			}
			foreach(Component c in components.ToArray()) {
				c.destroyNow();
			}
			transform.parent = null;
			Engine.objects.Remove(this);
			Engine.kept.Remove(this);
			base.destroyNow();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		internal override void destroyNow() {
			gameObject.components.Remove(this);
			base.destroyNow();
		}
	}

	public class Transform : Component, IEnumerable {
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 position { get; set; }

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		/// <summary>The children, inactive ones too.</summary>
		public IEnumerator GetEnumerator() {
			return children.ToList().GetEnumerator();
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken;
		internal bool started;
		internal bool running { get { return !dying && !gameObject.dying && gameObject.activeInHierarchy; } }

		internal void send(string message) {
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, null);
		}

		/// <summary>Runs the routine up to its first yield; the frame resumes it when its wait is over.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(coroutine);
			coroutine.step();
			return coroutine;
		}

		internal override void destroyNow() {
			if(destroyed) {
				return;
			}
			Engine.behaviours.Remove(this);
			Engine.coroutines.RemoveAll(c => c.owner == this);
			send("OnDestroy");
			base.destroyNow();
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double wake;

		internal void step() {
			if(!routine.MoveNext()) {
				Engine.coroutines.Remove(this);
				return;
			}
			wake = Engine.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public Type type;

		public RequireComponent(Type type) {
			this.type = type;
		}
	}

	public class HideInInspector : Attribute {
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf {
		public static float Abs(float f) {
			return Math.Abs(f);
		}

		public static float Floor(float f) {
			return (float)Math.Floor(f);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		/// <summary>An int from min up to max, max excluded.</summary>
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Time {
		public static float timeScale = 1;

		/// <summary>One frame's step, 1/60 s, times timeScale.</summary>
		public static float deltaTime { get { return timeScale / 60f; } }
	}

	public enum KeyCode { Escape }

	public static class Input {
		static KeyCode? pressed, down;

		/// <summary>The host's key press: GetKeyDown sees it during the next frame only.</summary>
		public static void press(KeyCode key) {
			pressed = key;
		}

		internal static void next() {
			down = pressed;
			pressed = null;
		}

		public static bool GetKeyDown(KeyCode key) {
			return down == key;
		}
	}

	public static class Application {
		/// <summary>What builds each level's objects, by level index; the host fills it.</summary>
		public static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		public static int loadedLevel;

		/// <summary>At the end of the frame, destroys all that DontDestroyOnLoad doesn't keep and builds the level.</summary>
		public static void LoadLevel(int index) {
			Engine.levelToLoad = index;
		}

		public static float GetStreamProgressForLevel(int index) {
			return levels.ContainsKey(index) ? 1 : 0;
		}
	}

	/// <summary>Kept as lines of "type, key, value" in a file, so a later launch reads what an earlier one saved.</summary>
	public static class PlayerPrefs {
		public static string path = "playerprefs.txt";
		internal static Dictionary<string, object> values;

		static Dictionary<string, object> all() {
			if(values == null) {
				values = new Dictionary<string, object>();
				foreach(string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0]) {
					string[] part = line.Split('\t', 3);
					values[part[1]] = part[0] == "i" ? int.Parse(part[2]) : part[0] == "f" ? float.Parse(part[2], CultureInfo.InvariantCulture) : part[2];
				}
			}
			return values;
		}

		static T get<T>(string key, T missing) {
			return all().TryGetValue(key, out object value) && value is T found ? found : missing;
		}

		public static int GetInt(string key) {
			return get(key, 0);
		}

		public static float GetFloat(string key) {
			return get(key, 0f);
		}

		public static string GetString(string key) {
			return get(key, "");
		}

		public static void SetInt(string key, int value) {
			all()[key] = value;
		}

		public static void SetFloat(string key, float value) {
			all()[key] = value;
		}

		public static void SetString(string key, string value) {
			all()[key] = value;
		}

		public static void Save() {
			File.WriteAllLines(path, all().Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}

	public class AudioClip : Object {
	}

	/// <summary>Plays nothing: it prints what would play.</summary>
	public class AudioSource : Component {
		public AudioClip clip;

		public void Play() {
			Console.WriteLine(gameObject.name + " plays " + clip.name);
		}

		public void PlayOneShot(AudioClip sound) {
			Console.WriteLine(gameObject.name + " plays " + sound.name);
		}

		public static void PlayClipAtPoint(AudioClip sound, Vector3 point) {
			Console.WriteLine("plays " + sound?.name + " at " + point);
		}
	}

	public class Animation : Component {
		/// <summary>The clip now playing.</summary>
		public string playing;

		public void CrossFade(string animation) {
			// The new clip counts as playing at once, unlike Unity, which blends into it over a
			// fade time.
			playing = animation;
		}
	}

	public class Canvas : Component {
	}

	public class Collider : Component {
	}

	public class CapsuleCollider : Collider {
	}

	public class SphereCollider : Collider {
	}

	public struct RaycastHit {
		public Vector3 point;
		public Collider collider;
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}

	public class Image : Component {
	}
}
