/*
 * Drives the main menu: each button handler plays a click and flips Animator bools that slide
 * panels in or out, and many of them also queue a Unity Ads video and show a loaded Google Mobile
 * Ads interstitial. The chosen mode is stored under PlayerPrefs "mode". In play, that mode and the
 * "bus" key written by bus_selection decide which panel opens next. Start loads the coin total,
 * reopens the map when a level sent the player back, and creates the ads, which OnDestroy
 * releases. Update shows the saved coins and pulses eight lights.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class Menu_Controller : MonoBehaviour {

	public AudioSource click;

	public AudioSource bg_music;

	public GameObject header;

	public GameObject sound_on;

	public GameObject sound_off;

	public GameObject music_on;

	public GameObject music_off;

	/// <summary>
	/// left, right and middle are set to "in" together whenever choose, sett, exit or ab slides
	/// "out", and cleared together on the way back; cam's "move" follows the choose panel.
	/// </summary>
	public Animator left, right, middle, choose, map, free, exit, sett, ab, cam;

	/// <summary>
	/// Running coin total that check.fn adds to and saves as "cx". It starts at 500, and Start loads
	/// the saved value when there is one.
	/// </summary>
	public static int xp = 500;

	public string gameId;
	public string adUnitId;
	public string adUnitId_intrstl;
	/// <summary>
	/// Both are created and loaded in Start; handlers show the interstitial only when IsLoaded, and
	/// OnDestroy destroys both, so Start must have run first.
	/// </summary>
	private InterstitialAd interstitial;
	private BannerView bannerView;

	public void quit()
	{
		Application.Quit ();
	}

	/// <summary>
	/// Same panel reset as exi_back but without queuing any ad.
	/// </summary>
	public void quit_no()
	{
		click.Play ();
		middle.SetBool ("in", false);
		left.SetBool ("in", false);
		right.SetBool ("in", false);
		exit.SetBool ("out", false);

	}

	/// <summary>
	/// The sound pair mutes or unmutes everything through the global AudioListener volume, while
	/// the music pair only starts or stops bg_music; the on/off objects just show the current
	/// state.
	/// </summary>
	public void soundON()
	{
		click.Play ();
		AudioListener.volume = 1;
		sound_off.SetActive (false);
		sound_on.SetActive (true);
	}

	public void soundOFF()
	{
		click.Play ();
		sound_off.SetActive (true);
		sound_on.SetActive (false);
		AudioListener.volume = 0;
	}

	public void musicOFF()
	{
		click.Play ();
		bg_music.Stop ();
		music_off.SetActive (true);
		music_on.SetActive (false);
	}

	public void musicON()
	{
		click.Play ();
		bg_music.Play ();
		music_off.SetActive (false);
		music_on.SetActive (true);
	}

	/// <summary>
	/// Records career mode, which controls reads to fail a drive at zero; it opens the bus chooser
	/// and queues a Unity Ads video but shows no interstitial.
	/// </summary>
	public void careerMODE()
	{
		click.Play ();
		PlayerPrefs.SetString ("mode", "career");
		middle.SetBool ("in", true);
		left.SetBool ("in", true);
		right.SetBool ("in", true);
		choose.SetBool ("out", true);
		cam.SetBool ("move", true);
		StartCoroutine (showAds ());
	}

	public void freeMODE()
	{
		click.Play ();
		PlayerPrefs.SetString ("mode", "free");
		middle.SetBool ("in", true);
		left.SetBool ("in", true);
		right.SetBool ("in", true);
		choose.SetBool ("out", true);
		cam.SetBool ("move", true);
		StartCoroutine (showAds ());
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		}
	}

	public void busBack()
	{
		click.Play ();
		middle.SetBool ("in", false);
		left.SetBool ("in", false);
		right.SetBool ("in", false);
		choose.SetBool ("out", false);
		cam.SetBool ("move", false);
		StartCoroutine (showAds ());
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		}
	}

	/// <summary>
	/// Acts only when "bus" is "one"; bus_selection writes "two" to "four" for the other buses, and
	/// with those selected the button does nothing. Career opens the map panel, while free hides
	/// the header and opens the free panel.
	/// </summary>
	public void play()
	{
		if (PlayerPrefs.GetString ("mode") == "career" && PlayerPrefs.GetString ("bus") == "one") {
			click.Play ();
			choose.SetBool ("out", false);
			map.SetBool ("out", true);
			StartCoroutine (showAds ());
			if (interstitial.IsLoaded()) {
				interstitial.Show();
			}
		}

		if (PlayerPrefs.GetString ("mode") == "free" && PlayerPrefs.GetString ("bus") == "one") {
			click.Play ();
			header.SetActive (false);
			choose.SetBool ("out", false);
			free.SetBool ("out", true);
			StartCoroutine (showAds ());
			if (interstitial.IsLoaded()) {
				interstitial.Show();
			}
		}
	}

	public void settings()
	{
		click.Play ();
		middle.SetBool ("in", true);
		left.SetBool ("in", true);
		right.SetBool ("in", true);
		sett.SetBool ("out", true);
		StartCoroutine (showAds ());
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		}
	}

	public void sett_back()
	{
		click.Play ();
		middle.SetBool ("in", false);
		left.SetBool ("in", false);
		right.SetBool ("in", false);
		sett.SetBool ("out", false);
		StartCoroutine (showAds ());
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		}
	}

	/// <summary>
	/// Returns from the map to the bus chooser and leaves left, right and middle as they were.
	/// </summary>
	public void mapbusBack()
	{
		click.Play ();
		choose.SetBool ("out", true);
		map.SetBool ("out", false);
		StartCoroutine (showAds ());
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		}

	}

	public void exi()
	{
		click.Play ();
		middle.SetBool ("in", true);
		left.SetBool ("in", true);
		right.SetBool ("in", true);
		exit.SetBool ("out", true);
		StartCoroutine (showAds ());
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		}
	}

	public void exi_back()
	{
		click.Play ();
		middle.SetBool ("in", false);
		left.SetBool ("in", false);
		right.SetBool ("in", false);
		exit.SetBool ("out", false);
		StartCoroutine (showAds ());
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		}
	}

	public void about()
	{
		click.Play ();
		middle.SetBool ("in", true);
		left.SetBool ("in", true);
		right.SetBool ("in", true);
		ab.SetBool ("out", true);
		StartCoroutine (showAds ());
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		}
	}

	public void about_back()
	{
		click.Play ();
		middle.SetBool ("in", false);
		left.SetBool ("in", false);
		right.SetBool ("in", false);
		ab.SetBool ("out", false);
		StartCoroutine (showAds ());
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		}
	}

	/// <summary>
	/// Polls every half second of scaled time until Unity Ads is initialized and has an ad ready,
	/// then shows it; each handler call starts its own coroutine, so quick repeated presses each
	/// end in a Show call.
	/// </summary>
	IEnumerator showAds()
	{
		while (!Advertisement.isInitialized || !Advertisement.IsReady ()) {
			yield return new WaitForSeconds (0.5f);
		}
		Advertisement.Show ();
	}
	void Start () {
		// Falls back to the current xp when no "cx" key has been saved yet.
		xp = PlayerPrefs.GetInt ("cx", xp);
		// controls.conti writes "cont" before loading this scene; opening the map here and then
		// writing "not" makes that jump happen only once.
		if (PlayerPrefs.GetString ("rcc") == "cont") {
			click.Play ();
			middle.SetBool ("in", true);
			left.SetBool ("in", true);
			right.SetBool ("in", true);
			map.SetBool ("out", true);
			PlayerPrefs.SetString ("rcc", "not");
		}

		// Without initialization on unsupported platforms, showAds keeps polling.
		if(Advertisement.isSupported)
		{
			Advertisement.Initialize(gameId);
		}

		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);

		interstitial = new InterstitialAd(adUnitId_intrstl);
		AdRequest request2 = new AdRequest.Builder().Build();
		interstitial.LoadAd(request2);

	}

	void OnDestroy () {
		bannerView.Destroy ();
		interstitial.Destroy ();
	}

	public Light l1, l2, l3, l4, l5, l6, l7, l8;

	float f;

	public UnityEngine.UI.Text coins;

	// Update is called once per frame
	void Update () {
		// Forced to 1 every frame, so a timeScale of 0 left by a level does not freeze the menu's
		// lights or ad polling.
		Time.timeScale = 1;
		// Shows the saved "cx" coin count, not xp. Both agree once "cx" has been saved.
		coins.text = PlayerPrefs.GetInt ("cx").ToString();
		// Grows by 8 per second: after 0.5 s f is 4, and just past 1.5 s it exceeds 12, so the
		// lights drop to 0 and the ramp restarts.
		f += Time.deltaTime * 8;

		l1.intensity = f;
		l2.intensity = f;
		l3.intensity = f;
		l4.intensity = f;
		l5.intensity = f;
		l6.intensity = f;
		l7.intensity = f;
		l8.intensity = f;

		// The lights are set to f and then zeroed in the same frame, so no frame renders them
		// above 12.
		if (f > 12)
		{
			l1.intensity = 0;
			l2.intensity = 0;
			l3.intensity = 0;
			l4.intensity = 0;
			l5.intensity = 0;
			l6.intensity = 0;
			l7.intensity = 0;
			l8.intensity = 0;
			f = 0;
		}
	}
}
