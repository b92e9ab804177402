// The start: does the engine's part for the scripts in src/. It builds the objects of a scene as the
// scene file would, runs frames, calls the handlers named on standard input and prints what changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example {

	/// <summary>
	/// Length of a frame in seconds.
	/// </summary>
	public const float frame = 0.1f;

	/// <summary>
	/// The loaded scene: its scripts, and the objects their public fields hold, by name.
	/// </summary>
	public static Dictionary<string, MonoBehaviour> scripts;
	public static Dictionary<string, object> objects;

	/// <summary>
	/// Seconds on each route's clock.
	/// </summary>
	const float seconds = 60;

	/// <summary>
	/// Objects that the scene files keep hidden at the start.
	/// </summary>
	static string[] hidden = { "sound_off", "music_off", "b2", "b3", "b4", "Head_Lights", "pause_panel", "fail", "pass", "pp" };

	static string[] flags = { "in", "out", "move", "hurry", "points", "points5", "points7", "points1" };

	static List<string> keys = new List<string> { "mode", "bus", "rcc" };

	public static void Load (int index)
	{
		SceneManager.loaded = index;
		scripts = new Dictionary<string, MonoBehaviour> ();
		objects = new Dictionary<string, object> ();
		if (index == 0) {
			Add ("menu", new Menu_Controller ());
			Add ("bus", new bus_selection ());
			foreach (var (letter, first, last) in new[] { ("p", 1, 4), ("r", 5, 8), ("l", 9, 11), ("b", 13, 15), ("h", 16, 17) })
				for (int route = first; route <= last; route++)
					Route ("route" + route, route, route == first ? "" : letter + "r" + (route - first + 1), 1);
			Route ("free_drive", 0, "", 2);
			// The music plays on awake.
			((Menu_Controller) scripts["menu"]).bg_music.Play ();
		} else {
			var drive = new controls ();
			Add ("controls", drive);
			Add ("stop", new check { hur = drive.hurry });
			Add ("stop_area", new check1 ());
		}
	}

	static void Route (string name, int route, string key, int scene)
	{
		if (key != "" && !keys.Contains (key))
			keys.Add (key);
		Add (name, new decide { route = route, key = key, seconds = seconds, scene = scene, locked = (GameObject) Make (name + ".lock", typeof (GameObject)) });
	}

	/// <summary>
	/// Adds a script and fills its empty public fields. A field gets the object of its name, so what
	/// two scripts share in a scene is one object.
	/// </summary>
	static void Add (string name, MonoBehaviour script)
	{
		scripts[name] = script;
		foreach (var field in script.GetType ().GetFields ())
			if (!field.IsStatic && field.FieldType.Namespace.StartsWith ("UnityEngine") && field.GetValue (script) == null)
				field.SetValue (script, Make (field.Name, field.FieldType));
	}

	static object Make (string name, Type type)
	{
		if (!objects.TryGetValue (name, out var made)) {
			objects[name] = made = Activator.CreateInstance (type);
			if (hidden.Contains (name))
				((GameObject) made).SetActive (false);
		}
		return made;
	}

	/// <summary>
	/// Runs a frame, then loads the scene that LoadScene asked for and runs its first frame.
	/// </summary>
	public static void Frame ()
	{
		MonoBehaviour.Frame (scripts.Values.ToList (), frame);
		if (SceneManager.next >= 0) {
			Load (SceneManager.next);
			SceneManager.next = -1;
			Frame ();
		}
	}

	public static void Wait (double time)
	{
		for (int i = (int) Math.Round (time / frame); i > 0; i--)
			Frame ();
	}

	/// <summary>
	/// Calls a method on the script of the named object, as a button's click or a trigger message
	/// would. Returns what was not found, or null.
	/// </summary>
	public static string Press (string name, string method)
	{
		if (!scripts.TryGetValue (name, out var script))
			return "no object " + name + " in scene " + SceneManager.loaded;
		var call = script.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (call == null)
			return "no method " + method + " on " + name;
		call.Invoke (script, call.GetParameters ().Length == 1 ? new object[] { new Collider () } : null);
		return null;
	}

	public static Dictionary<string, string> Screen ()
	{
		var screen = new Dictionary<string, string> {
			["scene"] = SceneManager.GetActiveScene ().buildIndex.ToString (),
			["timeScale"] = Time.timeScale.ToString (),
			["volume"] = AudioListener.volume.ToString (),
			["PlayerPrefs cx"] = PlayerPrefs.GetInt ("cx").ToString (),
		};
		foreach (var key in keys)
			screen["PlayerPrefs " + key] = PlayerPrefs.GetString (key);
		foreach (var (name, made) in objects)
			screen[name] = made switch {
				GameObject shown => (shown.activeSelf ? "shown" : "hidden") + (shown.transform.localScale.x != 1 ? ", scale " + shown.transform.localScale.x : ""),
				Text text => "\"" + text.text + "\"",
				Light light => "intensity " + light.intensity,
				AudioSource sound => sound.isPlaying ? "playing" : "stopped",
				Animator animator => "flags: " + string.Join (" ", flags.Where (animator.GetBool)),
				_ => ""
			};
		return screen;
	}

	public static void Main ()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		var before = new Dictionary<string, string> ();
		Load (0);
		// The first pass runs scene 0's first frame and prints its screen.
		for (string line = ""; line != null; line = Console.ReadLine ()) {
			var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0)
				Console.WriteLine ("> " + line);
			if (words.Length == 2 && words[0] == "wait")
				Wait (double.Parse (words[1]));
			else if (words.Length > 0 && (words.Length == 2 ? Press (words[0], words[1]) : "say OBJECT METHOD, or wait SECONDS") is string missing)
				Console.WriteLine (missing);
			Frame ();
			var after = Screen ();
			foreach (var changed in after.Where (shown => before.GetValueOrDefault (shown.Key) != shown.Value).GroupBy (shown => shown.Value))
				Console.WriteLine ("  " + string.Join (", ", changed.Select (shown => shown.Key)) + ": " + changed.Key);
			before = after;
		}
	}
}
