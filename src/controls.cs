using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class controls : MonoBehaviour
{
	public GameObject ace_f, ace_r,  B_false, D_true, H_false, Dou_false, L_false, R_false, Head_Lights;

	int indicator;

	int l, r, d;

	public Light left, right;

	public AudioSource btn_click;

	public AudioSource indicator_sound, horn_sound;

	public GameObject pause_panel;

	public Text timer;

	/// <summary>
	/// Seconds left on the clock. decide sets it when a drive starts, restart sets it back, and Update
	/// counts it down.
	/// </summary>
	public static float t1;

	/// <summary>
	/// Whole seconds left, truncated from t1. check.fn reads it to choose the reward.
	/// </summary>
	public static int t2;

	public Animator hurry;

	public AudioSource beat;

	public GameObject fail;

	public string gameId;

	IEnumerator showAds()
	{
		while (!Advertisement.isInitialized || !Advertisement.IsReady ()) {
			yield return new WaitForSeconds (0.5f);
		}
		Advertisement.Show ();
	}
	public void forwardGEAR()
	{
		D_true.SetActive (true);
		ace_r.transform.localScale = new Vector3 (0f, 0f, 0f);
		ace_f.transform.localScale = new Vector3 (0.9f, 0.9f, 0.9f);
		B_false.SetActive (true);
		btn_click.Play ();
	}

	public void reverseGEAR()
	{
		D_true.SetActive (false);
		ace_f.transform.localScale = new Vector3 (0f, 0f, 0f);
		ace_r.transform.localScale = new Vector3 (0.9f, 0.9f, 0.9f);
		B_false.SetActive (false);
		btn_click.Play ();
	}

	public void headightsON()
	{
		H_false.SetActive (false);
		Head_Lights.SetActive (true);
		btn_click.Play ();
	}

	public void headightsOFF()
	{
		H_false.SetActive (true);
		Head_Lights.SetActive (false);
		btn_click.Play ();
	}

	public void hornON()
	{
		horn_sound.loop = true;
		horn_sound.Play ();
	}

	public void hornOFF()
	{
		horn_sound.loop = false;
		horn_sound.Stop ();
	}

	public void pause()
	{
		btn_click.Play ();
		pause_panel.SetActive (true);
		Time.timeScale = 0;
	}

	public void resume()
	{
		Time.timeScale = 1;
		btn_click.Play ();
		pause_panel.SetActive (false);
	}

	public void restart()
	{
		Time.timeScale = 1;
		btn_click.Play ();
		// Sets the clock back to the drive's start. Reloads the current scene only when it is build
		// index 1 or 2; any other scene only gets its timeScale and clock reset.
		t1 = decide.clock;
		if (SceneManager.GetActiveScene().buildIndex == 1) {
			SceneManager.LoadScene(1);
		}
		if (SceneManager.GetActiveScene().buildIndex == 2) {
			SceneManager.LoadScene(2);
		}
	}

	public void menu()
	{
		Time.timeScale = 1;
		btn_click.Play ();
		SceneManager.LoadScene (0);
	}

	public void conti()
	{
		btn_click.Play ();
		Time.timeScale = 1;
		PlayerPrefs.SetString ("rcc", "cont");
		SceneManager.LoadScene (0);
	}

	public void leftINDICATOR()
	{
		btn_click.Play ();
		indicator = 1;
		// Counts presses. Only the first press (l == 1) starts blinking, and a second press sets l
		// to 0 and stops it.
		l = l + 1;
		Invoke ("lStart", 1);
	}

	void lStart()
	{
		// indicator holds the last button pressed: 1 for left, 2 for right, 3 for both. Pressing
		// another indicator ends this blink loop on its next tick and resets its count.
		if (indicator == 0 || ( indicator != 2 && indicator != 3 && l == 1)) {
			indicator_sound.Play ();
			R_false.SetActive (true);
			Dou_false.SetActive (true);
			L_false.SetActive (false);
			left.intensity = 5;
			Invoke ("lBlink", 0.3f);
		} 
		if (l != 1 || indicator != 1) {
			l = 0;
			Invoke ("lStop", 0.3f);
		}
	}

	void lStop()
	{
		indicator_sound.Stop ();
		left.intensity = 0;
		L_false.SetActive (true);

	}

	void lBlink()
	{
		indicator_sound.Stop ();
		left.intensity = 0;
		L_false.SetActive (true);
		Invoke ("lStart", 0.3f);
	}

	public void rightINDICATOR()
	{
		btn_click.Play ();
		indicator = 2;
		r = r + 1;
		Invoke ("rStart", 1);
	}

	void rStart()
	{
		if (indicator == 0 || (indicator != 1 && indicator != 3 && r == 1)) {
			indicator_sound.Play ();
			R_false.SetActive (false);
			L_false.SetActive (true);
			Dou_false.SetActive (true);
			right.intensity = 5;
			Invoke ("rBlink", 0.3f);
		} 
		if (r != 1 || indicator != 2) {
			r = 0;
			Invoke ("rStop", 0.3f);
		}
	}

	void rStop()
	{
		indicator_sound.Stop ();
		right.intensity = 0;
		R_false.SetActive (true);
	}

	void rBlink()
	{
		indicator_sound.Stop ();
		right.intensity = 0;
		R_false.SetActive (true);
		Invoke ("rStart", 0.3f);
	}

	public void doubleINDICATOR()
	{
		btn_click.Play ();
		indicator = 3;
		d = d + 1;
		Invoke ("dStart", 1);
	}

	void dStart()
	{
		if (indicator != 1 && indicator != 2 && d == 1) {
			indicator_sound.Play ();
			L_false.SetActive (false);
			R_false.SetActive (false);
			Dou_false.SetActive (false);
			left.intensity = 5;
			right.intensity = 5;
			Invoke ("dBlink", 0.3f);
		}
		if (d != 1 || indicator != 3) {
			d = 0;
			Invoke ("dStop", 0.3f);
		}
	}

	void dStop()
	{
		indicator_sound.Stop ();
		right.intensity = 0;
		left.intensity = 0;
		R_false.SetActive (true);
		L_false.SetActive (true);
	}

	void dBlink()
	{
		indicator_sound.Stop ();
		L_false.SetActive (true);
		R_false.SetActive (true);
		Dou_false.SetActive (true);
		left.intensity = 0;
		right.intensity = 0;
		Invoke ("dStart", 0.3f);
	}

	void Start () {
		if(Advertisement.isSupported)
		{
			Advertisement.Initialize(gameId);
		}
		indicator = 0;
	}

	// Update is called once per frame
	void Update () {
		t1 -= Time.deltaTime;
		t2 = (int) t1;
		timer.text = string.Empty + t2;
		// Vibrates on every frame while 16 whole seconds remain, not just once.
		if (t2 == 16) {
			Handheld.Vibrate ();
		}
		// Under 15 s the beat plays, and starts again only once it has ended.
		if(t2 < 15)
		{
			if (!beat.isPlaying) {
				beat.Play ();
			}
			hurry.SetBool ("hurry", true);
		}
		// Only career mode fails at zero, once. Free mode keeps counting into negatives.
		if (t2 <= 0 && PlayerPrefs.GetString ("mode") == "career" && !fail.activeSelf) {
			fail.SetActive (true);
			StartCoroutine (showAds ());
			Time.timeScale = 0;
		}
	}
}
