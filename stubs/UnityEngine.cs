// Stand-in for the Unity engine, which is not rebuilt: only the members that the game's scripts call,
// plus Engine, which loads the scenes that the start registers and runs their frames. Nothing is drawn
// and there is no physics; what the scripts set is kept where it can be read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		public readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) { active = value; }
		public T GetComponent<T> () where T : class { return components.OfType<T> ().FirstOrDefault (); }

		public T AddComponent<T> () where T : Component, new ()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine (IEnumerator routine) { Engine.Start (this, routine); }
		public void StopCoroutine (IEnumerator routine) { Engine.Stop (this, routine); }
		public void StopAllCoroutines () { Engine.Stop (this); }
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);
		/// <summary>
		/// A plain field: moving a parent leaves its children's positions as they were, unlike
		/// Unity, where children move with it.
		/// </summary>
		public Vector3 position;
		public Vector3 forward = new Vector3 (0f, 0f, 1f);

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
			}
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public Transform FindChild (string name) { return children.FirstOrDefault (c => c.gameObject.name == name); }

		public void LookAt (Vector3 worldPosition)
		{
			var d = worldPosition - position;
			if (d.magnitude > 0f)
				forward = d * (1f / d.magnitude);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude { get { return MathF.Sqrt (x * x + y * y + z * z); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var d = target - current;
			return d.magnitude <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / d.magnitude);
		}

		public override string ToString () { return string.Format ("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f, time, length;
	}

	/// <summary>Holds the clips its scene gives it; playing is the state last asked to play.</summary>
	public class Animation : Component
	{
		readonly List<AnimationState> clips = new List<AnimationState> ();
		public AnimationState playing;
		/// <summary>
		/// A name that was never added throws here, unlike Unity, which gives null.
		/// </summary>
		public AnimationState this [string name] { get { return clips.First (c => c.name == name); } }
		public void AddClip (string name, float length) { clips.Add (new AnimationState { name = name, length = length }); }
		/// <summary>
		/// Playing only records the state, and its time never advances, unlike Unity.
		/// </summary>
		public void Play () { playing = clips [0]; }
		public void Play (string name) { playing = this [name]; }
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, unlike Unity, which clears it when the clip ends.
		/// </summary>
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Sprite
	{
		public string name;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public enum RuntimePlatform { Android }

	public enum KeyCode { Escape }

	public static class Application
	{
		/// <summary>
		/// Always Android here, unlike Unity, which reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel (int index) { Engine.pendingLevel = index; }
		public static void OpenURL (string url) { Console.WriteLine ("OpenURL " + url); }
		public static void Quit () { Engine.quit = true; }
	}

	public static class Input
	{
		public static KeyCode? pressed;
		public static bool GetKeyDown (KeyCode key) { return pressed == key; }
	}

	public static class Time
	{
		public static float timeScale = 1f;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	/// <summary>Reads the Resources folder that the build copies beside the program.</summary>
	public static class Resources
	{
		public static T Load<T> (string path) where T : Sprite, new ()
		{
			// Only checks that the png exists and gives a Sprite named by the path, unlike Unity,
			// which loads the asset itself.
			return File.Exists (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".png")) ? new T { name = path } : null;
		}
	}

	/// <summary>Kept as key=value lines in a text file in the working directory.</summary>
	public static class PlayerPrefs
	{
		public const string file = "PlayerPrefs.txt";

		static Dictionary<string, int> Read ()
		{
			// Every call rereads the file and SetInt rewrites it at once, unlike Unity, which
			// keeps prefs in memory until they are saved.
			return File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1])) : new Dictionary<string, int> ();
		}

		public static bool HasKey (string key) { return Read ().ContainsKey (key); }
		public static int GetInt (string key) { int v; return Read ().TryGetValue (key, out v) ? v : 0; }

		public static void SetInt (string key, int value)
		{
			var prefs = Read ();
			prefs [key] = value;
			File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
		}
	}

	/// <summary>
	/// The stand-in's own runner: the scenes by build index, the loaded scene's objects, and the frame.
	/// </summary>
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double resumeAt;
			public bool done;
		}

		public static List<Action> scenes = new List<Action> ();
		public static List<GameObject> objects = new List<GameObject> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();
		static double time;
		static string lastError;
		public static int? pendingLevel;
		public static bool quit;

		public static void Load (int index)
		{
			objects = new List<GameObject> ();
			routines.Clear ();
			started.Clear ();
			Application.loadedLevel = index;
			scenes [index] ();
		}

		/// <summary>Start on scripts not started yet, Update, the coroutines whose wait is over, then a pending LoadLevel.</summary>
		public static void Frame (float deltaTime = 0.02f)
		{
			time += deltaTime * Time.timeScale;
			var scripts = objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (var s in scripts.Where (s => started.Add (s)).ToList ())
				Call (s, "Start");
			foreach (var s in scripts.Where (s => s.gameObject.activeInHierarchy))
				Call (s, "Update");
			foreach (var r in routines.ToList ())
				if (!r.done && time >= r.resumeAt - 1e-6)
					Step (r);
			routines.RemoveAll (r => r.done);
			if (pendingLevel.HasValue) {
				int index = pendingLevel.Value;
				pendingLevel = null;
				Load (index);
			}
		}

		internal static void Start (MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			routines.Add (r);
			Step (r);
		}

		internal static void Stop (MonoBehaviour owner, IEnumerator body = null)
		{
			foreach (var r in routines.Where (r => r.owner == owner && (body == null || r.body == body)))
				r.done = true;
		}

		static void Step (Routine r)
		{
			try {
				if (!r.body.MoveNext ())
					r.done = true;
				var wait = r.body.Current as WaitForSeconds;
				r.resumeAt = time + (wait != null ? wait.seconds : 0f);
			} catch (Exception e) {
				r.done = true;
				Report (e);
			}
		}

		static void Call (MonoBehaviour script, string method)
		{
			var m = script.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try {
				if (m != null)
					m.Invoke (script, null);
			} catch (TargetInvocationException e) {
				Report (e.InnerException);
			}
		}

		/// <summary>Prints a script's exception; the same one again in a row is printed once, as a collapsed console does.</summary>
		public static void Report (Exception e)
		{
			string text = e.GetType ().Name + ": " + e.Message + " at " + e.StackTrace.Split ('\n') [0].Trim ();
			if (text != lastError)
				Console.WriteLine (text);
			lastError = text;
		}
	}
}
