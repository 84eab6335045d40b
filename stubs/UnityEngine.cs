// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): not Unity, only the members that the menu
// scripts call, run as the engine runs them. The host (the start program, the tests) drives it through Engine:
// frames on a game clock that only the host advances, the keys pressed, and a PlayerPrefs file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class SerializeField : Attribute {
	}

	public class Object {
		public string name;
		internal bool destroyed;

		// A destroyed object compares equal to null and tests false, as in the engine.
		public static implicit operator bool (Object o) => !(o is null) && !o.destroyed;
		public static bool operator == (Object a, Object b) => a ? (object) a == b : !b;
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object o) => base.Equals (o);
		public override int GetHashCode () => base.GetHashCode ();

		/// <summary>
		/// Unlike Unity, which destroys at the end of the frame, this removes the object and sends
		/// OnDestroy at once.
		/// </summary>
		public static void Destroy (Object o) => Engine.Destroy (o);
		public static void DestroyObject (Object o) => Engine.Destroy (o);
		public static void DontDestroyOnLoad (Object o) => ((o as Component)?.gameObject ?? (GameObject) o).kept = true;
		public static T FindObjectOfType<T> () where T : Object => (T) FindObjectOfType (typeof (T));
		/// <summary>
		/// Unlike Unity, which skips inactive objects, this also finds components on inactive game
		/// objects.
		/// </summary>
		public static Object FindObjectOfType (Type type) => Engine.Objects.SelectMany (g => g.components).FirstOrDefault (type.IsInstanceOfType);
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			Engine.Objects.Add (this);
		}
		/// <summary>
		/// Unlike Unity, no OnEnable or OnDisable is sent.
		/// </summary>
		public void SetActive (bool value) => activeSelf = value;
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();
		// The component wakes at once: Awake runs before AddComponent returns.
		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this, name = name };
			components.Add (component);
			// Awake is sent even when the object is inactive, where Unity waits until it is
			// activated.
			Engine.Send (component, "Awake");
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public static void print (object message) => Debug.Log (message);
		public void Invoke (string methodName, float time) => Engine.Schedule (time, () => Engine.Send (this, methodName), this);
		public void StartCoroutine (IEnumerator routine) => Engine.Resume (routine, this);
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Engine {
		public static readonly List<GameObject> Objects = new List<GameObject> ();
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode> ();
		public static IReadOnlyDictionary<string, object> Prefs => PlayerPrefs.values;
		internal static double time;
		public static bool quit;
		static readonly List<(double at, Action run, Object owner)> timers = new List<(double, Action, Object)> ();

		// A new launch: every object of the last one is gone, and the prefs are read from the file.
		public static void Reset (string prefsFile) {
			foreach (var g in Objects) {
				g.destroyed = true;
				g.components.ForEach (c => c.destroyed = true);
			}
			Objects.Clear ();
			timers.Clear ();
			down.Clear ();
			time = 0;
			quit = false;
			Application.loadedLevel = 0;
			AudioListener.volume = 1;
			QualitySettings.SetQualityLevel (0);
			Screen.orientation = ScreenOrientation.Portrait;
			PlayerPrefs.Open (prefsFile);
			Advertisements.Advertisement.Reset ();
			Heyzap.HeyzapAds.Reset ();
		}

		// One frame: Start once before a behaviour's first Update, Update on active objects, then what is due.
		public static void Step (float seconds) {
			time += seconds;
			var behaviours = Behaviours ();
			foreach (var b in behaviours.Where (b => b && !b.started)) {
				b.started = true;
				Send (b, "Start");
			}
			foreach (var b in behaviours.Where (b => b && b.gameObject.activeSelf))
				Send (b, "Update");
			var due = timers.Where (t => t.at <= time + 1e-4).ToList ();
			timers.RemoveAll (due.Contains);
			foreach (var t in due.Where (t => t.owner is null || t.owner))
				t.run ();
			down.Clear ();
		}

		// A key goes down: down for this frame alone, however long it is held after.
		public static void Press (KeyCode key) => down.Add (key);

		internal static List<MonoBehaviour> Behaviours () =>
			Objects.Where (g => g.activeSelf).SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList ();

		internal static void Send (Component target, string message) =>
			target.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke (target, BindingFlags.DoNotWrapExceptions, null, null, null);

		internal static void Schedule (float delay, Action run, Object owner = null) => timers.Add ((time + delay, run, owner));

		internal static void Resume (IEnumerator routine, MonoBehaviour owner) {
			if (routine.MoveNext ())
				Schedule ((routine.Current as WaitForSeconds)?.seconds ?? 0, () => Resume (routine, owner), owner);
		}

		internal static void Destroy (Object o) {
			if (!o)
				return;
			var gameObject = o as GameObject;
			var parts = gameObject ? gameObject.components.ToList () : new List<Component> { (Component) o };
			if (gameObject)
				Objects.Remove (gameObject);
			else
				parts[0].gameObject.components.Remove (parts[0]);
			o.destroyed = true;
			parts.ForEach (c => c.destroyed = true);
			parts.ForEach (c => Send (c, "OnDestroy"));
		}
	}

	public static class PlayerPrefs {
		static string file;
		internal static Dictionary<string, object> values;

		internal static void Open (string path) {
			file = path;
			values = new Dictionary<string, object> ();
			foreach (var line in File.Exists (path) ? File.ReadAllLines (path) : new string[0]) {
				var part = line.Split ('\t');
				values[part[0]] = part[1] == "int" ? int.Parse (part[2]) : (object) float.Parse (part[2]);
			}
		}
		static void Set (string key, object value) {
			values[key] = value;
			// Unlike Unity, which writes prefs to disk on Save or quit, each set rewrites the
			// whole file at once.
			File.WriteAllLines (file, values.Select (p => p.Key + (p.Value is int ? "\tint\t" : "\tfloat\t") + p.Value));
		}
		public static bool HasKey (string key) => values.ContainsKey (key);
		public static int GetInt (string key, int defaultValue = 0) => values.TryGetValue (key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat (string key, float defaultValue = 0) => values.TryGetValue (key, out var v) && v is float f ? f : defaultValue;
		public static void SetInt (string key, int value) => Set (key, value);
		public static void SetFloat (string key, float value) => Set (key, value);
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		// The scene loaded is empty: only what DontDestroyOnLoad kept stays.
		public static void LoadLevel (int index) {
			// Unlike Unity, which loads the scene at the end of the frame, the old objects are
			// destroyed at once.
			loadedLevel = index;
			Engine.Objects.Where (g => !g.kept).ToList ().ForEach (Engine.Destroy);
		}
		/// <summary>
		/// Only logs the address, where Unity opens it.
		/// </summary>
		public static void OpenURL (string url) => Debug.Log ("Open URL: " + url);
		public static void Quit () {
			Debug.Log ("Application quit");
			Engine.quit = true;
		}
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class QualitySettings {
		static int level;
		public static void SetQualityLevel (int index) => level = index;
		public static int GetQualityLevel () => level;
	}

	public static class SystemInfo {
		/// <summary>
		/// Settable so the host can choose a device; read-only in Unity.
		/// </summary>
		public static int graphicsMemorySize { get; set; }
		public static int systemMemorySize { get; set; }
	}

	public enum KeyCode {
		Escape
	}

	public static class Input {
		public static bool GetKeyDown (KeyCode key) => Engine.down.Contains (key);
	}

	public enum ScreenOrientation {
		Portrait,
		LandscapeLeft
	}

	public static class Screen {
		static ScreenOrientation current;

		// A change of orientation resizes the UI, which sends OnRectTransformDimensionsChange.
		public static ScreenOrientation orientation {
			get => current;
			set {
				if (value == current)
					return;
				current = value;
				Engine.Behaviours ().ForEach (b => Engine.Send (b, "OnRectTransformDimensionsChange"));
			}
		}
	}

	public class AudioSource : Component {
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play () => isPlaying = true;
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public struct Color {
		public float r, g, b, a;
		public static Color green => new Color (0, 1, 0, 1);
		public static Color white => new Color (1, 1, 1, 1);

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		public override string ToString () => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}

	public class Image : Component {
		public Color color = Color.white;
	}

	public class Slider : Component {
		/// <summary>
		/// A plain field: unlike Unity's slider, setting it neither clamps the value nor raises
		/// onValueChanged.
		/// </summary>
		public float value;
	}
}
