/*
 * Keeps one checker, found in the scene or created on first use, that samples the frame rate and
 * raises a saved performance grade. Start loads the grade from PlayerPrefs, applies it, then runs
 * a loop that counts frames every 10 seconds. Under 290 frames it increments the grade, saves it
 * and reapplies it. Applying the grade sets the physics step length.
 */
using UnityEngine;
using System.Collections;

public class PerfomanceChecker : MonoBehaviour {

	private static PerfomanceChecker instance;
	public static PerfomanceChecker Instance {
		get
		{ 
			if (instance == null) 
			{
				instance = FindObjectOfType<PerfomanceChecker>();

				if (instance == null) 
				{
					instance = (new GameObject ("PerfomanceChecker", typeof (PerfomanceChecker))).GetComponent<PerfomanceChecker>();
				}
			}
			return instance; 
		}
	} 

	public bool isLowFps;
	
	public bool isVeryLowFps;

	[SerializeField]
	int perfomanceGrade;

	public static int PerfomanceGrade
	{
		get
		{
			return Instance.perfomanceGrade;
		}
	}

	// Use this for initialization
	void Start () 
	{
		transform.parent = null;
		Application.targetFrameRate = 200;
		perfomanceGrade = PlayerPrefs.GetInt ("PerfomanceGrade", 0);
		UpdatePerfomanceGrade ();
		StartCoroutine(CheckPerfomanceGrade());
	}
	
	IEnumerator CheckPerfomanceGrade()
	{
		yield return new WaitForSeconds (3);
		
		float frames = Time.frameCount;

		// Starting 10000 frames back makes the first difference about 10000, so the first check
		// cannot raise the grade.
		float lastFramesCount = Time.frameCount - 10000;
		
		while (true) 
		{
			frames = Time.frameCount;
			
			// 290 frames per 10 seconds is 29 fps, so for example 250 frames raises the grade by
			// one and waits 3 extra seconds.
			if ((frames - lastFramesCount) < 290)
			{
				Debug.Log((frames - lastFramesCount) + " frames per 10 seconds");

					perfomanceGrade++;
					PlayerPrefs.SetInt("PerfomanceGrade", perfomanceGrade);
							UpdatePerfomanceGrade();
					yield return new WaitForSeconds (3);


			}
			
			lastFramesCount = Time.frameCount;

			
			yield return new WaitForSeconds (10);
		}
	}
	
	void UpdatePerfomanceGrade()
	{
		// Each level up to the grade is applied in order, so the last matching case wins: grade 0
		// gives a 0.02 s step (50 per second), and grade 1 or higher ends at 0.03 s.
		for (int i = 0; i <= perfomanceGrade; i++)
		{
			switch (i)
			{
			case 0:
				Time.fixedDeltaTime = 0.02f;
				break;
				
			case 1:
				Time.fixedDeltaTime = 0.03f;
				break;
			}
		}
	}
}
