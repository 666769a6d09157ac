using UnityEngine;


[RequireComponent(typeof(Renderer))]
public class RandomTexture : MonoBehaviour
{
	public Material[] materials;

	public Material appliedMaterial;

	new Renderer renderer;




	// Use this for initialization
	void Awake ()
	{
		renderer = GetComponent<Renderer> ();

		// With no materials set, the renderer keeps its own material.
		if (materials != null && materials.Length > 0)
		{
			SetMaterial(materials.RandomItem ());
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void SetMaterial(Material mat)
	{
		appliedMaterial = mat;
		// Renderer.material gives this renderer its own instance, so other objects sharing the
		// material are not changed.
		renderer.material = mat;
	}
}
