/*
 * Runs a four-bus carousel in which right and left step an index through 1 to 4 with wraparound.
 * Each step shows that bus, sets the price label and locked overlay, and writes "bus" as "one" to
 * "four" for Menu_Controller.play, which proceeds only on "one". Right moves m and left moves n,
 * and each copies its result to the other so both stay equal.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class bus_selection : MonoBehaviour {

	public AudioSource click;

	static int Pre = 1;

	public GameObject b1, b2, b3, b4;

	public UnityEngine.UI.Text cash;

    public GameObject locked;
	
	int m = 1, n = 1;

	void Start()
    {
        // Each scene load starts on the free bus, whatever was chosen before.
        PlayerPrefs.SetString("bus", "one");
        cash.text = "Free";
        locked.SetActive(false);
        m = Pre;
		n = Pre;
	}

	/// <summary>
	/// Each step hides only the buses next to the new one, which keeps a single bus visible as long
	/// as moves go one at a time.
	/// </summary>
	public void right()
	{
		click.Play ();
		m = m + 1;

		if (m == 1)
        {
			RightOne();
		}
		if (m == 2)
        {
			RightTwo();
		}
		if (m == 3)
        {
			RightThree();
		}
		if (m == 4)
        {
			RightFour();
		}
		// Wraps forward: at 4, right makes m 5, which shows bus 1 again and sets m to 1.
		if (m == 5)
        {
            PlayerPrefs.SetString("bus", "one");
            m = 1;
            cash.text = "Free";
            locked.SetActive(false);
            b4.SetActive(false);
            b1.SetActive(true);
            b2.SetActive(false);
		}
        n = m;
	}

    void RightOne()
    {
        PlayerPrefs.SetString("bus", "one");
        cash.text = "Free";
        locked.SetActive(true);
        b1.SetActive(true);
        b4.SetActive(false);
        b2.SetActive(false);
    }

    void RightTwo()
    {
        PlayerPrefs.SetString("bus", "two");
        cash.text = "$20000";
        locked.SetActive(true);
        b1.SetActive(false);
        b2.SetActive(true);
        b3.SetActive(false);
    }

    void RightThree()
    {
        PlayerPrefs.SetString("bus", "three");
        cash.text = "$40000";
        locked.SetActive(true);
        b2.SetActive(false);
        b3.SetActive(true);
        b4.SetActive(false);
    }

    void RightFour()
    {
        PlayerPrefs.SetString("bus", "four");
        cash.text = "$60000";
        locked.SetActive(true);
        b3.SetActive(false);
        b4.SetActive(true);
        b1.SetActive(false);
    }

    public void left()
    {
        click.Play();
        n = n - 1;

        if (n == 1)
        {
            LeftOne();
        }
        if (n == 2)
        {
            LeftTwo();
        }
        if (n == 3)
        {
            LeftThree();
        }
        if (n == 4)
        {
            LeftFour();
        }
        // Stepping left from 1 gives n 0; LeftFour then shows bus 4 and sets n to 4, so m becomes
        // 4 too.
        if (n == 0)
        {
            LeftFour();
        }
        m = n; 
    }

    void LeftOne()
    {
        PlayerPrefs.SetString("bus", "one");
        locked.SetActive(false);
        cash.text = "Free";
        b1.SetActive(true);
        b4.SetActive(false);
        b2.SetActive(false);
    }

    void LeftTwo()
    {
        PlayerPrefs.SetString("bus", "two");
        locked.SetActive(true);
        cash.text = "$20000";
        b1.SetActive(false);
        b2.SetActive(true);
        b3.SetActive(false);
    }

    void LeftFour()
    {
        PlayerPrefs.SetString("bus", "four");
        n = 4;
        locked.SetActive(true);
        cash.text = "$60000";
        b3.SetActive(false);
        b4.SetActive(true);
        b1.SetActive(false);
    }

    void LeftThree()
    {
        PlayerPrefs.SetString("bus", "three");
        locked.SetActive(true);
        cash.text = "$40000";
        b2.SetActive(false);
        b3.SetActive(true);
        b4.SetActive(false);
    }

    void Update()
    {
    }
}
