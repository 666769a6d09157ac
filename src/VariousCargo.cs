/*
 * On Awake keeps one randomly chosen cargo group and destroys the objects of every other group.
 */
using UnityEngine;
using System;

[Serializable]
public class Cargo
{
	public GameObject[] objects;
}

public class VariousCargo : MonoBehaviour {

	public Cargo[] cargos;

	void Awake()
	{
		// Integer Range excludes the maximum, so num is an index from 0 to Length-1.
		int num = UnityEngine.Random.Range (0, cargos.Length);

		for (int i = 0; i < cargos.Length; i++)
		{
			if (i != num)
			{
				for (int j = 0; j < cargos[i].objects.Length; j++)
				{
					Destroy(cargos[i].objects[j]);
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
