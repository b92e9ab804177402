// A plain stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement)
// and Unity Ads (UnityEngine.Advertisements), which can't be had here. It holds the members the
// scripts call and the few that the example and tests read back; it draws, plays and moves nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public class Transform
	{
		public Vector3 localScale = new Vector3 (1, 1, 1);
	}

	public class GameObject
	{
		public Transform transform = new Transform ();

		public bool activeSelf { get; private set; } = true;

		public void SetActive (bool value) { activeSelf = value; }
	}

	public class Collider { }

	public class Light
	{
		public float intensity;
	}

	public class AudioSource
	{
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }

		public void Stop () { isPlaying = false; }
	}

	public class Animator
	{
		Dictionary<string, bool> flags = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) { flags[name] = value; }

		public bool GetBool (string name) { return flags.GetValueOrDefault (name); }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Time
	{
		public static float timeScale = 1;

		/// <summary>
		/// The last frame's length times timeScale.
		/// </summary>
		public static float deltaTime;
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// An in-memory store for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> store = new Dictionary<string, object> ();

		public static void SetString (string key, string value) { store[key] = value; }

		public static string GetString (string key) { return store.GetValueOrDefault (key) as string ?? ""; }

		public static void SetInt (string key, int value) { store[key] = value; }

		public static int GetInt (string key, int defaultValue = 0) { return store.GetValueOrDefault (key) is int value ? value : defaultValue; }

		public static void Save () { }

		public static void DeleteAll () { store.Clear (); }
	}

	public static class Application
	{
		public static void Quit () { Environment.Exit (0); }
	}

	public static class Handheld
	{
		public static void Vibrate () { Console.WriteLine ("(the phone vibrates)"); }
	}

	public class MonoBehaviour
	{
		/// <summary>
		/// Scaled seconds since the run began.
		/// </summary>
		static double now;

		/// <summary>
		/// Invokes and coroutines that wait, each with the time it is due at.
		/// </summary>
		List<(double due, IEnumerator routine)> waiting = new List<(double, IEnumerator)> ();

		bool started;

		public void Invoke (string methodName, float time)
		{
			StartCoroutine (Later (methodName, time));
		}

		IEnumerator Later (string methodName, float time)
		{
			yield return new WaitForSeconds (time);
			Call (methodName);
		}

		/// <summary>
		/// Runs the routine to its first wait; Frame runs it on from there once the wait is over.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext ())
				waiting.Add ((now + ((WaitForSeconds) routine.Current).seconds, routine));
		}

		void Call (string methodName)
		{
			GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
		}

		/// <summary>
		/// The host's frame of the given length: Start once on each script before its first Update,
		/// then Update on each, then the invokes and coroutine waits that are due in scaled time.
		/// </summary>
		public static void Frame (IList<MonoBehaviour> scripts, float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			foreach (var script in scripts)
				if (!script.started) {
					script.started = true;
					script.Call ("Start");
				}
			foreach (var script in scripts)
				script.Call ("Update");
			// The small margin lets a wait end on the frame that the sum of float frame lengths reaches.
			foreach (var script in scripts)
				for (int i; (i = script.waiting.FindIndex (w => w.due <= now + 1e-4)) >= 0;) {
					var routine = script.waiting[i].routine;
					script.waiting.RemoveAt (i);
					script.StartCoroutine (routine);
				}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text
	{
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		/// <summary>
		/// The build index the host has loaded, and the one LoadScene asks it to load next (-1 for none).
		/// </summary>
		public static int loaded, next = -1;

		public static Scene GetActiveScene () { return new Scene { buildIndex = loaded }; }

		public static void LoadScene (int sceneBuildIndex) { next = sceneBuildIndex; }
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isSupported = true, isInitialized;

		public static void Initialize (string gameId) { isInitialized = true; }

		public static bool IsReady () { return isInitialized; }

		public static void Show () { Console.WriteLine ("(a Unity ad is shown)"); }
	}
}
