using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The script on each route button of the map panel, and on the free panel's start button.
/// </summary>
public class decide : MonoBehaviour {

	/// <summary>
	/// The route being driven. check.opened reads it to unlock the next route.
	/// </summary>
	public static int cc;

	public AudioSource click;

	public int route;

	/// <summary>
	/// The key that check.opened sets to "open" for this route. Empty for a route that is open from
	/// the start, and for the free drive.
	/// </summary>
	public string key;

	/// <summary>
	/// Seconds on the clock (controls.t1) when the drive starts.
	/// </summary>
	public float seconds;

	/// <summary>
	/// The seconds of the drive last started, for controls.restart.
	/// </summary>
	public static float clock;

	/// <summary>
	/// Build index of the drive scene.
	/// </summary>
	public int scene;

	public GameObject locked;

	bool isLocked()
	{
		return !string.IsNullOrEmpty (key) && PlayerPrefs.GetString (key) != "open";
	}

	void Start () {
		locked.SetActive (isLocked ());
	}

	public void drive()
	{
		if (isLocked ()) {
			return;
		}
		click.Play ();
		cc = route;
		controls.t1 = clock = seconds;
		SceneManager.LoadScene (scene);
	}
}
