/*
 * On Awake spawns every non-null prefab, plus one random non-null entry from randomSpawn when it
 * has items, then removes this component.
 */
using UnityEngine;


public class WorldInit : MonoBehaviour
{
	public GameObject[] prefabs;

	public GameObject[] randomSpawn;

	void Awake()
	{
		for (int i = 0; i < prefabs.Length; i++)
		{
			if (prefabs[i] != null)
			{
				Instantiate (prefabs[i]);
			}
		}

		if (randomSpawn != null && randomSpawn.Length > 0)
		{
			GameObject randomGO = randomSpawn.RandomItem ();
			
			if (randomGO != null)
			{
				Instantiate(randomGO);
			}
		}

		// Destroying this removes only the script, not its GameObject.
		Destroy (this);
	}

	bool Contains (int[] array, int number)
	{
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i] == number)
			{
				return true;
			}
		}

		return false;
	}

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
