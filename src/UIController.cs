/*
 * Finds the scene's UIController on first use and switches between the game screen and the health
 * pack screen, whose bar fill it sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour {

	static UIController instance;

	public static UIController Instance {
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<UIController>();
			}

			return instance;
		}
	}

	public GameObject gameScreen;

	public GameObject healthPackScreen;
	public Image healthPackScreenBar;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void HealthPackScreen(bool on)
	{
		// Turning one screen on turns the other off.
		gameScreen.SetActive (!on);
		healthPackScreen.SetActive (on);

	}

	public void HealthPackBar(float fillAmount)
	{
		// Image fill amount runs from 0 (empty) to 1 (full).
		healthPackScreenBar.fillAmount = fillAmount;
	}
}
