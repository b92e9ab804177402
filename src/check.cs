/*
 * Handles arrival at a stop. While a collider stays in this trigger, door_open shows only if
 * check1 reports its own trigger occupied. open shows pp, and one second later fn pays coins by
 * the seconds left on the controls clock, saves them as "cx" and unlocks a level key chosen by
 * decide.cc. Two seconds after that, rc shows the pass panel and a Unity Ads video, and t freezes
 * the game two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class check : MonoBehaviour {

	public GameObject door_open, door_close, pp;

	public Animator pop_250, pop_500, pop_750, pop_1000, hur;

	public GameObject pass;

	public AudioSource pop;

	public string gameId;

	IEnumerator showAds()
	{
		while (!Advertisement.isInitialized || !Advertisement.IsReady ()) {
			yield return new WaitForSeconds (0.5f);
		}
		Advertisement.Show ();
	}
	void OnTriggerStay(Collider other)
	{
		if (check1.flag) {
			door_open.SetActive (true);
			door_close.SetActive (false);
		} else {
			door_open.SetActive (false);
			door_close.SetActive (false);
		}
	}

	void OnTriggerExit(Collider other)
	{
        door_open.SetActive(false);

        door_close.SetActive(false);

	}

	/// <summary>
	/// Each pop Animator uses its own bool name, so all four are cleared here before the pass panel
	/// appears.
	/// </summary>
	public void allFalse()
	{
		pop_250.SetBool ("points", false);
		pop_500.SetBool ("points5", false);
		pop_750.SetBool ("points7", false);
		pop_1000.SetBool ("points1", false);
	}

	public void close()
	{
		door_open.SetActive(false);

		door_close.SetActive(false);
	}

	public void open()
	{
		pp.SetActive (true);
		Invoke ("fn", 1);
	}

	void fn()
	{
		pop.Play ();
		pp.SetActive (false);
		// Bands by t2: 1 to 9 pays 250, 10 to 19 pays 500, 20 to 24 pays 750, and 25 or more pays
		// 1000, while 0 or less pays nothing. Example: t2 of 18 with xp 500 saves 1000.
		if (controls.t2 > 0 && controls.t2 < 10) {
			pop_250.SetBool ("points", true);
			Menu_Controller.xp = Menu_Controller.xp + 250;
			PlayerPrefs.SetInt ("cx", Menu_Controller.xp);
			PlayerPrefs.Save ();
		}

		if (controls.t2 >= 10 && controls.t2 < 20) {
			pop_500.SetBool ("points5", true);
			Menu_Controller.xp = Menu_Controller.xp + 500;
			PlayerPrefs.SetInt ("cx", Menu_Controller.xp);
			PlayerPrefs.Save ();
		}

		if (controls.t2 >= 20 && controls.t2 < 25) {
			pop_750.SetBool ("points7", true);
			Menu_Controller.xp = Menu_Controller.xp + 750;
			PlayerPrefs.SetInt ("cx", Menu_Controller.xp);
			PlayerPrefs.Save ();
		}

		if (controls.t2 >= 25) {
			pop_1000.SetBool ("points1", true);
			Menu_Controller.xp = Menu_Controller.xp + 1000;
			PlayerPrefs.SetInt ("cx", Menu_Controller.xp);
			PlayerPrefs.Save ();
		}

		opened ();

		// Invoke delays run on scaled time, so a pause during these waits holds them back.
		Invoke ("rc", 2);
	}

	void rc()
	{
		allFalse ();
		pass.SetActive (true);
		StartCoroutine (showAds ());
		Invoke ("t", 2);
	}

	void t()
	{
		hur.SetBool ("hurry", false);
		// Freezes scaled time once the pass panel is up; resume, restart and menu in controls, and
		// Menu_Controller.Update, set it back to 1.
		Time.timeScale = 0;
	}

	/// <summary>
	/// Maps decide.cc to the key it opens: 1 to 3 open "pr2" to "pr4", 5 to 7 open "rr2" to "rr4",
	/// 9 and 10 open "lr2" and "lr3", 13 and 14 open "br2" and "br3", and 16 opens "hr2"; other
	/// values open nothing.
	/// </summary>
	public void opened()
	{
		if (decide.cc == 1)
		{
			PlayerPrefs.SetString ("pr2", "open");
			PlayerPrefs.Save ();
		}

		if (decide.cc == 2)
		{
			PlayerPrefs.SetString ("pr3", "open");
			PlayerPrefs.Save ();
		}

		if (decide.cc == 3)
		{
			PlayerPrefs.SetString ("pr4", "open");
			PlayerPrefs.Save ();
		}

		if (decide.cc == 5)
		{
			PlayerPrefs.SetString ("rr2", "open");
			PlayerPrefs.Save ();
		}

		if (decide.cc == 6)
		{
			PlayerPrefs.SetString ("rr3", "open");
			PlayerPrefs.Save ();
		}

		if (decide.cc == 7)
		{
			PlayerPrefs.SetString ("rr4", "open");
			PlayerPrefs.Save ();
		}
		if (decide.cc == 9)
		{
			PlayerPrefs.SetString ("lr2", "open");
			PlayerPrefs.Save ();
		}

		if (decide.cc == 10)
		{
			PlayerPrefs.SetString ("lr3", "open");
			PlayerPrefs.Save ();
		}

		if (decide.cc == 13)
		{
			PlayerPrefs.SetString ("br2", "open");
			PlayerPrefs.Save ();
		}

		if (decide.cc == 14)
		{
			PlayerPrefs.SetString ("br3", "open");
			PlayerPrefs.Save ();
		}

		if (decide.cc == 16)
		{
			PlayerPrefs.SetString ("hr2", "open");
			PlayerPrefs.Save ();
		}
	}

	void Start () {
		if(Advertisement.isSupported)
		{
			Advertisement.Initialize(gameId);
		}

		door_open.SetActive (false);
		door_close.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
		
	}
}
