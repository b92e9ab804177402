/*
 * Holds flag true while a collider stays in this trigger; exit and Start clear it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class check1 : MonoBehaviour {

	public static bool flag = true;

	void OnTriggerStay(Collider other)
	{
		flag = true;
	}

	void OnTriggerExit(Collider other)
	{
		flag = false;
	}

	// Use this for initialization
	void Start () {
		flag = false;
	}
}
