/*
 * Drives the example's scenes from xUnit tests. Each test starts from the constructor's reset,
 * loads a scene with Example.Load and one frame, then calls handlers by name through
 * Example.Press. It reads the named objects back from Example.objects. The scripts' statics,
 * PlayerPrefs, Time, SceneManager and the frame clock are all static state, so the tests run one
 * at a time. Waits are counted in frames of Example.frame, 0.1 s, so a wait of 0.8 runs eight
 * frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scenes and presses their buttons as the start does.
/// </summary>
public class Tests {

	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every test and clears what
	/// earlier tests left in the statics that outlive a scene load.
	/// </summary>
	public Tests ()
	{
		PlayerPrefs.DeleteAll ();
		// A timeScale of 0 left by a pause or a failed drive makes deltaTime 0, so
		// MonoBehaviour.Frame's clock would never reach any invoke or coroutine wait.
		Time.timeScale = 1;
		Menu_Controller.xp = 500;
		// Sixty matches what decide.drive puts on the clock when a route starts.
		controls.t1 = 60;
	}

	/// <summary>
	/// Load only builds the objects; the frame after it calls each script's Start and first Update.
	/// </summary>
	static void Scene (int index)
	{
		Example.Load (index);
		Example.Frame ();
	}

	/// <summary>
	/// A null from Example.Press means the object and method were found. The frame after it lets
	/// Update react and carries out any LoadScene the handler asked for.
	/// </summary>
	static void Press (string name, string method)
	{
		Assert.Null (Example.Press (name, method));
		Example.Frame ();
	}

	/// <summary>
	/// Fields share objects by name, so this is the same object every script in the scene was
	/// given; a name no field used throws.
	/// </summary>
	static T Get<T> (string name) { return (T) Example.objects[name]; }

	static bool Shown (string name) { return Get<GameObject> (name).activeSelf; }

	static bool Flag (string name, string flag) { return Get<Animator> (name).GetBool (flag); }

	/// <summary>
	/// The stubs report ads, vibration and the like only by writing to Console, so the tests read
	/// those lines from here.
	/// </summary>
	static StringWriter Said ()
	{
		var said = new StringWriter ();
		Console.SetOut (said);
		return said;
	}

	[Fact]
	public void Sound ()
	{
		Scene (0);
		Press ("menu", "soundOFF");
		Assert.Equal (0, AudioListener.volume);
		Assert.True (Shown ("sound_off") && !Shown ("sound_on"));
		Press ("menu", "soundON");
		Assert.Equal (1, AudioListener.volume);
		Assert.True (Shown ("sound_on") && !Shown ("sound_off"));
	}

	[Fact]
	public void Music ()
	{
		Scene (0);
		Press ("menu", "musicOFF");
		Assert.False (Get<AudioSource> ("bg_music").isPlaying);
		Assert.True (Shown ("music_off") && !Shown ("music_on"));
		Press ("menu", "musicON");
		Assert.True (Get<AudioSource> ("bg_music").isPlaying);
		Assert.True (Shown ("music_on") && !Shown ("music_off"));
	}

	[Fact]
	public void ModeAndBusBack ()
	{
		Scene (0);
		Press ("menu", "freeMODE");
		Assert.Equal ("free", PlayerPrefs.GetString ("mode"));
		Press ("menu", "careerMODE");
		Assert.Equal ("career", PlayerPrefs.GetString ("mode"));
		Assert.True (Flag ("left", "in") && Flag ("right", "in") && Flag ("middle", "in") && Flag ("choose", "out") && Flag ("cam", "move"));
		Press ("menu", "busBack");
		Assert.False (Flag ("left", "in") || Flag ("right", "in") || Flag ("middle", "in") || Flag ("choose", "out") || Flag ("cam", "move"));
	}

	[Fact]
	public void BusChoiceWrapsBothWays ()
	{
		string[] names = { "one", "two", "three", "four" }, prices = { "Free", "$20000", "$40000", "$60000" };
		Scene (0);
		// From bus 0, right steps to 1, 2, 3 and wraps to 0; left from 0 wraps to 3 and steps back
		// down. Only the current bus's "b" object shows, and "locked" shows for every bus but the
		// first.
		foreach (var (method, bus) in new[] { ("right", 1), ("right", 2), ("right", 3), ("right", 0), ("left", 3), ("left", 2), ("left", 1), ("left", 0) }) {
			Press ("bus", method);
			Assert.Equal (names[bus], PlayerPrefs.GetString ("bus"));
			Assert.Equal (prices[bus], Get<Text> ("cash").text);
			Assert.Equal (bus > 0, Shown ("locked"));
			for (int b = 0; b < 4; b++)
				Assert.Equal (b == bus, Shown ("b" + (b + 1)));
		}
	}

	[Fact]
	public void PlayNeedsBusOne ()
	{
		Scene (0);
		Press ("menu", "careerMODE");
		// With bus index 1 chosen, play must not open the map; back on bus 0 it does.
		Press ("bus", "right");
		Press ("menu", "play");
		Assert.False (Flag ("map", "out"));
		Press ("bus", "left");
		Press ("menu", "play");
		Assert.True (Flag ("map", "out") && !Flag ("choose", "out"));
		Press ("menu", "mapbusBack");
		Assert.True (!Flag ("map", "out") && Flag ("choose", "out"));
		Press ("menu", "freeMODE");
		Press ("menu", "play");
		Assert.True (Flag ("free", "out") && !Shown ("header"));
	}

	[Fact]
	public void PanelsOpenAndClose ()
	{
		Scene (0);
		foreach (var (open, back, panel) in new[] { ("settings", "sett_back", "sett"), ("about", "about_back", "ab"), ("exi", "exi_back", "exit"), ("exi", "quit_no", "exit") }) {
			Press ("menu", open);
			Assert.True (Flag (panel, "out") && Flag ("middle", "in"));
			Press ("menu", back);
			Assert.False (Flag (panel, "out") || Flag ("middle", "in"));
		}
	}

	[Fact]
	public void MenuFrame ()
	{
		PlayerPrefs.SetInt ("cx", 1234);
		// Setting timeScale to 0 before the load shows that the menu's first frame sets it back to
		// 1.
		Time.timeScale = 0;
		Scene (0);
		Assert.Equal ("1234", Get<Text> ("coins").text);
		Assert.Equal (1, Time.timeScale);
		var lights = Enumerable.Range (1, 8).Select (i => Get<Light> ("l" + i)).ToList ();
		var seen = Enumerable.Range (0, 20).Select (i => {
			Example.Frame ();
			// Over twenty frames all eight lights must stay equal, reach 0, and peak between 11
			// and 12.
			Assert.All (lights, light => Assert.Equal (lights[0].intensity, light.intensity));
			return lights[0].intensity;
		}).ToList ();
		Assert.Contains (0, seen);
		Assert.InRange (seen.Max (), 11, 12);
	}

	[Fact]
	public void ContinueOpensTheMapOnce ()
	{
		// "cont" opens the map on load and is replaced by "not", so the second load leaves the map
		// closed.
		PlayerPrefs.SetString ("rcc", "cont");
		Scene (0);
		Assert.True (Flag ("map", "out"));
		Assert.Equal ("not", PlayerPrefs.GetString ("rcc"));
		Scene (0);
		Assert.False (Flag ("map", "out"));
	}

	[Fact]
	public void RouteChoice ()
	{
		// Route builds route2's key as "p" + "r" + (2 - 1 + 1) = "pr2", which is empty in
		// PlayerPrefs, so route2 is locked. The press is refused and cc keeps the 7 set here.
		// Route1 is the first of its group, so its key is empty and it is always open.
		decide.cc = 7;
		Scene (0);
		Assert.True (Shown ("route2.lock") && !Shown ("route1.lock"));
		Press ("route2", "drive");
		Assert.Equal (0, SceneManager.loaded);
		Assert.Equal (7, decide.cc);
		// Clearing t1 first shows that drive sets it again; the frame after the scene load may
		// already take a second off.
		controls.t1 = 0;
		Press ("route1", "drive");
		Assert.Equal (1, SceneManager.loaded);
		Assert.Equal (1, decide.cc);
		Assert.InRange (controls.t1, 59, 60);
		Scene (0);
		Press ("free_drive", "drive");
		Assert.Equal (2, SceneManager.loaded);
		Assert.Equal (0, decide.cc);
	}

	[Fact]
	public void AdsShowOnceReady ()
	{
		Scene (0);
		var said = Said ();
		// With Advertisement not initialized, IsReady is false and only the interstitial stub,
		// loaded by LoadAd, can print.
		Advertisement.isInitialized = false;
		Press ("menu", "settings");
		Assert.Contains ("interstitial", said.ToString ());
		Assert.DoesNotContain ("Unity ad", said.ToString ());
		Advertisement.Initialize (null);
		// Five frames after Initialize, the Unity ad is expected to have been shown.
		Example.Wait (0.5);
		Assert.Contains ("Unity ad", said.ToString ());
	}

	[Fact]
	public void Gears ()
	{
		Scene (1);
		Press ("controls", "reverseGEAR");
		Assert.Equal (0, Get<GameObject> ("ace_f").transform.localScale.x);
		Assert.Equal (0.9f, Get<GameObject> ("ace_r").transform.localScale.x);
		Assert.False (Shown ("D_true") || Shown ("B_false"));
		Press ("controls", "forwardGEAR");
		Assert.Equal (0.9f, Get<GameObject> ("ace_f").transform.localScale.x);
		Assert.Equal (0, Get<GameObject> ("ace_r").transform.localScale.x);
		Assert.True (Shown ("D_true") && Shown ("B_false"));
	}

	[Fact]
	public void HeadlightsAndHorn ()
	{
		Scene (1);
		Press ("controls", "headightsON");
		Assert.True (Shown ("Head_Lights") && !Shown ("H_false"));
		Press ("controls", "headightsOFF");
		Assert.True (!Shown ("Head_Lights") && Shown ("H_false"));
		Press ("controls", "hornON");
		Assert.True (Get<AudioSource> ("horn_sound").isPlaying && Get<AudioSource> ("horn_sound").loop);
		Press ("controls", "hornOFF");
		Assert.False (Get<AudioSource> ("horn_sound").isPlaying);
	}

	[Fact]
	public void Indicators ()
	{
		Scene (1);
		Light left = Get<Light> ("left"), right = Get<Light> ("right");
		Press ("controls", "leftINDICATOR");
		// Press runs a frame of its own, so this checks the light nine frames, 0.9 s, after the
		// press.
		Example.Wait (0.8);
		Assert.Equal (0, left.intensity);
		Example.Wait (0.1);
		Assert.Equal (5, left.intensity);
		Example.Wait (0.3);
		Assert.Equal (0, left.intensity);
		Example.Wait (0.3);
		Assert.Equal (5, left.intensity);
		Press ("controls", "rightINDICATOR");
		Example.Wait (1);
		Assert.Equal (5, right.intensity);
		Example.Wait (0.6);
		Assert.Equal (0, left.intensity);
		Assert.Equal (5, right.intensity);
		Press ("controls", "rightINDICATOR");
		Example.Wait (2);
		Assert.Equal (0, right.intensity);
		Press ("controls", "leftINDICATOR");
		Example.Wait (0.9);
		Assert.Equal (5, left.intensity);
		Press ("controls", "doubleINDICATOR");
		Example.Wait (1);
		Assert.True (left.intensity == 5 && right.intensity == 5 && !Shown ("Dou_false"));
	}

	[Fact]
	public void PauseFreezesWhatIsDue ()
	{
		Scene (1);
		Press ("controls", "leftINDICATOR");
		Press ("controls", "pause");
		Assert.True (Shown ("pause_panel"));
		Assert.Equal (0, Time.timeScale);
		// With timeScale 0 the twenty frames add no time, so the indicator stays dark and the
		// timer stays at "59".
		Example.Wait (2);
		Assert.Equal (0, Get<Light> ("left").intensity);
		Assert.Equal ("59", Get<Text> ("timer").text);
		Press ("controls", "resume");
		Assert.False (Shown ("pause_panel"));
		Example.Wait (1);
		Assert.Equal (5, Get<Light> ("left").intensity);
	}

	[Fact]
	public void Leave ()
	{
		PlayerPrefs.SetString ("mode", "career");
		Scene (0);
		Press ("route1", "drive");
		controls.t1 = 0;
		Example.Frame ();
		Assert.True (Shown ("fail"));
		Press ("controls", "restart");
		Assert.Equal (1, SceneManager.loaded);
		Assert.False (Shown ("fail"));
		Scene (2);
		var before = Example.objects;
		Press ("controls", "restart");
		Assert.Equal (2, SceneManager.loaded);
		// Load makes a new objects dictionary, so a restart gives fresh objects rather than the
		// old scene's.
		Assert.NotSame (before, Example.objects);
		Press ("controls", "menu");
		Assert.Equal (0, SceneManager.loaded);
		Scene (1);
		Press ("controls", "conti");
		Assert.Equal (0, SceneManager.loaded);
		Assert.True (Flag ("map", "out"));
	}

	[Fact]
	public void ClockFailsCareerAtZeroAndCountsOnInFree ()
	{
		var said = Said ();
		PlayerPrefs.SetString ("mode", "career");
		controls.t1 = 17;
		Scene (1);
		// Seventeen seconds less the first frame's tick shows as "16".
		Assert.Equal ("16", Get<Text> ("timer").text);
		Assert.Contains ("vibrates", said.ToString ());
		Example.Wait (1.5);
		Assert.False (Get<AudioSource> ("beat").isPlaying || Flag ("hurry", "hurry"));
		Example.Wait (0.5);
		Assert.True (Get<AudioSource> ("beat").isPlaying && Flag ("hurry", "hurry"));
		Example.Wait (15);
		Assert.True (Shown ("fail"));
		Assert.Equal (0, Time.timeScale);
		// Over the whole drive to the fail screen the Unity ad is expected exactly once.
		Assert.Single (said.ToString ().Split ('\n'), line => line.Contains ("Unity ad"));
		PlayerPrefs.SetString ("mode", "free");
		Time.timeScale = 1;
		controls.t1 = 1;
		Scene (2);
		Example.Wait (3);
		// In free mode the clock runs past zero, from 1 to -2 after the load frame and thirty
		// more, without a fail.
		Assert.Equal ("-2", Get<Text> ("timer").text);
		Assert.False (Shown ("fail"));
	}

	[Fact]
	public void CareerDriveUnlocksTheNextRoute ()
	{
		Scene (0);
		Press ("menu", "careerMODE");
		Press ("menu", "play");
		Press ("route1", "drive");
		Press ("stop_area", "OnTriggerStay");
		Press ("stop", "OnTriggerStay");
		Assert.True (Shown ("door_open"));
		Press ("stop_area", "OnTriggerExit");
		Press ("stop", "OnTriggerStay");
		Assert.False (Shown ("door_open"));
		Press ("stop_area", "OnTriggerStay");
		Press ("stop", "OnTriggerStay");
		Press ("stop", "close");
		Assert.False (Shown ("door_open"));
		Press ("stop", "open");
		Assert.True (Shown ("pp"));
		Example.Wait (0.8);
		Assert.Equal (0, PlayerPrefs.GetInt ("cx"));
		Example.Wait (0.1);
		Assert.False (Shown ("pp"));
		// 1500 matches the RewardTiers case that pays 1000 on top of an xp of 500.
		Assert.Equal (1500, PlayerPrefs.GetInt ("cx"));
		// Finishing route 1 is expected to open "pr2", route 2's key.
		Assert.Equal ("open", PlayerPrefs.GetString ("pr2"));
		Get<Animator> ("hurry").SetBool ("hurry", true);
		Example.Wait (2);
		Assert.True (Shown ("pass"));
		Assert.Equal (1, Time.timeScale);
		Example.Wait (2);
		Assert.False (Flag ("hurry", "hurry"));
		Assert.Equal (0, Time.timeScale);
		Menu_Controller.xp = 500;
		Press ("controls", "conti");
		Assert.Equal (1500, Menu_Controller.xp);
		Assert.False (Shown ("route2.lock"));
		Press ("route2", "drive");
		Assert.Equal (1, SceneManager.loaded);
		Assert.Equal (2, decide.cc);
	}

	[Theory]
	[InlineData (0, 0), InlineData (1, 250), InlineData (10, 500), InlineData (20, 750), InlineData (25, 1000)]
	public void RewardTiers (int left, int paid)
	{
		Scene (1);
		controls.t2 = left;
		Example.Press ("stop", "fn");
		Assert.Equal (500 + paid, Menu_Controller.xp);
		Assert.Equal (paid == 0 ? 0 : 500 + paid, PlayerPrefs.GetInt ("cx"));
	}

	[Fact]
	public void OpenedUnlocksOnlyMappedRoutes ()
	{
		string[] keys = { "pr2", "pr3", "pr4", "rr2", "rr3", "rr4", "lr2", "lr3", "br2", "br3", "hr2" };
		Scene (1);
		// Route 4 is the last of the "p" group and route 5 is open from the start, so there is no
		// key to open. For 13, the next route, 14, is the second of the "b" group, whose key is
		// "br2".
		decide.cc = 4;
		Example.Press ("stop", "opened");
		Assert.DoesNotContain (keys, key => PlayerPrefs.GetString (key) == "open");
		decide.cc = 13;
		Example.Press ("stop", "opened");
		Assert.Equal (new[] { "br2" }, keys.Where (key => PlayerPrefs.GetString (key) == "open"));
	}
}
