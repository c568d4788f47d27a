// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement, UnityScript.Lang): only what the game's
// scripts call, and Engine, through which the player and the tests open scenes and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityScript.Lang {

	// The namespace holds no type the scripts use; one is needed for it to exist.
	internal class Empty { }
}

namespace UnityEngine {

	public enum KeyCode { Escape, Space }

	public class GameObject {
		public string name;
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) { activeSelf = value; }
		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () where T : Component => components.OfType<T> ().ToArray ();
		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}
		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
	}

	public class Transform : Component {
		Transform parentTransform;
		List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}
		public int childCount => children.Count;
		public Transform GetChild (int index) => children [index];
		public Transform FindChild (string name) => children.FirstOrDefault (c => c.gameObject.name == name);
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class Sprite {
		public string name;
	}

	public class MonoBehaviour : Component {
		internal bool started;

		internal object Call (string method) {
			try {
				return GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
			} catch (TargetInvocationException e) {
				Engine.Report (e.InnerException);
				return null;
			}
		}
		public void StartCoroutine (IEnumerator routine) { Engine.Run (this, null, routine); }
		public void StartCoroutine (string methodName) { Engine.Run (this, methodName, Call (methodName) as IEnumerator); }
		public void StopCoroutine (string methodName) { Engine.routines.RemoveAll (r => r.owner == this && r.name == methodName); }
		public static void print (object message) { Debug.Log (message); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float timeScale = 1f;
	}

	public static class Input {
		/// <summary>
		/// In this stub GetKey is true only in the one frame Engine.Key presses the key, unlike
		/// Unity, where it stays true while the key is held.
		/// </summary>
		public static bool GetKey (KeyCode key) => string.Equals (Engine.keyDown, key.ToString (), StringComparison.OrdinalIgnoreCase);
		public static bool GetKeyUp (string name) => string.Equals (Engine.keyUp, name, StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// This stub holds only ints, in memory, and saves them as key=value lines to the file given to
	/// Load, unlike Unity, which also stores floats and strings in the platform's own storage.
	/// </summary>
	public static class PlayerPrefs {
		public static string path;
		static Dictionary<string, int> values = new Dictionary<string, int> ();

		public static int GetInt (string key) => values.TryGetValue (key, out int value) ? value : 0;
		public static void SetInt (string key, int value) { values [key] = value; }
		public static bool HasKey (string key) => values.ContainsKey (key);
		public static void DeleteAll () { values.Clear (); }
		public static void Save () { File.WriteAllLines (path, values.Select (v => v.Key + "=" + v.Value)); }
		public static void Load (string file) {
			path = file;
			DeleteAll ();
			if (!File.Exists (file)) return;
			foreach (string[] pair in File.ReadAllLines (file).Select (l => l.Split ('=')).Where (p => p.Length == 2))
				values [pair [0].Trim ()] = int.Parse (pair [1]);
		}
	}

	public static class Application {
		public static void LoadLevel (string name) { Engine.Load (name); }
		/// <summary>
		/// Only logs "open: URL", unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL (string url) { Engine.Print ("open: " + url); }
		/// <summary>
		/// Only sets the flag that ends the player's loop, unlike Unity, which closes the
		/// application.
		/// </summary>
		public static void Quit () { Engine.quit = true; }
	}

	public static class Debug {
		public static void Log (object message) { Engine.Print ("log: " + message); }
	}

	/// <summary>
	/// Does the engine's part: holds the open scene's objects, calls Awake and Start once and Update each frame on
	/// behaviours active in the hierarchy, resumes coroutines on scaled time and opens scenes at the end of a frame.
	/// </summary>
	public static class Engine {
		public static string[] scenes;
		public static Action<int> build;
		public static List<GameObject> objects = new List<GameObject> ();
		public static List<string> log = new List<string> ();
		public static bool quit;
		internal static List<Routine> routines = new List<Routine> ();
		internal static string keyDown, keyUp;
		internal static int active;
		static string pending;
		static double now;

		internal class Routine {
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public double resumeAt;
		}

		public static void Print (string line) {
			log.Add (line);
			Console.WriteLine (line);
		}
		public static void Report (Exception e) { Print ("exception: " + e.GetType ().Name + ": " + e.Message); }

		public static void Open (int index) {
			objects = new List<GameObject> ();
			routines.Clear ();
			pending = null;
			active = index;
			Print ("scene " + scenes [index]);
			build (index);
			StartAll ();
		}
		internal static void Load (string name) {
			if (scenes.Contains (name)) pending = name;
			else Print ("exception: scene " + name + " is not in the build");
		}

		public static void Frame (float seconds) {
			now += seconds * Time.timeScale;
			StartAll ();
			foreach (MonoBehaviour behaviour in Behaviours ().Where (b => b.started))
				if (behaviour.gameObject.activeInHierarchy) behaviour.Call ("Update");
			foreach (Routine routine in routines.ToList ())
				if (now + 1e-6 >= routine.resumeAt && routines.Contains (routine) && !Step (routine)) routines.Remove (routine);
			if (pending != null) Open (Array.IndexOf (scenes, pending));
		}
		public static void Key (string name) {
			keyDown = name;
			Frame (0.1f);
			keyDown = null;
			keyUp = name;
			Frame (0.1f);
			keyUp = null;
		}

		static List<MonoBehaviour> Behaviours () => objects.Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<MonoBehaviour> ()).ToList ();
		static void StartAll () {
			foreach (MonoBehaviour behaviour in Behaviours ().Where (b => !b.started)) {
				behaviour.started = true;
				// Awake and Start run back to back for each behaviour, unlike Unity, which runs
				// Awake on every active object loaded with a scene before any Start.
				behaviour.Call ("Awake");
				behaviour.Call ("Start");
			}
		}
		internal static void Run (MonoBehaviour owner, string name, IEnumerator body) {
			Routine routine = new Routine { owner = owner, name = name, body = body };
			if (body != null && Step (routine)) routines.Add (routine);
		}
		static bool Step (Routine routine) {
			try {
				if (!routine.body.MoveNext ()) return false;
			} catch (Exception e) {
				Report (e);
				return false;
			}
			routine.resumeAt = now + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
			return true;
		}
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name;
		public int buildIndex;
	}

	public static class SceneManager {
		public static void LoadScene (int buildIndex) { Engine.Load (Engine.scenes [buildIndex]); }
		public static Scene GetActiveScene () => new Scene { name = Engine.scenes [Engine.active], buildIndex = Engine.active };
	}
}
