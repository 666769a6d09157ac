/*
 * Swaps this object for a spawned ragdoll. Load instantiates the prefab under the same parent,
 * copies each bone's pose onto it, hides this object and returns the hips bone. ExplosionLoad then
 * pushes every ragdoll body away from a point, while PunchLoad sets only the hips velocity.
 */
using UnityEngine;

public class RagdollLoader : MonoBehaviour {

	public GameObject ragdoll;
	
	public GameObject newModel;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}



	public Transform Load()
	{
		newModel = Instantiate (ragdoll, transform.position, transform.rotation) as GameObject;
		newModel.transform.parent = transform.parent;
		
		Transform[] myAllBones = GetComponentsInChildren<Transform> ();
		Transform[] allBones = newModel.GetComponentsInChildren<Transform>();
		Transform hipsPos = null;
		
		
		// Bones are paired by index in hierarchy order, so the prefab needs the same bone layout
		// and at least as many transforms as this object.
		for (int i = 0; i < myAllBones.Length; i++)
		{
			allBones[i].position = myAllBones[i].position;
			allBones[i].rotation = myAllBones[i].rotation;
			allBones[i].localScale = myAllBones[i].localScale;
			
			// If several names contain Hips or hips the last one wins, and with none the result
			// stays null.
			if (allBones[i].name.Contains("Hips") || allBones[i].name.Contains("hips"))
			{
				hipsPos = allBones[i];
			}
		}
		
		gameObject.SetActive (false);

		return hipsPos;
	}

	public void ExplosionLoad(Vector3 explosionPosition, float explosionForce)
	{
		Load ();

		Rigidbody[] rbs = newModel.GetComponentsInChildren<Rigidbody> ();

		foreach (Rigidbody rb in rbs)
		{
			rb.AddExplosionForce (explosionForce, explosionPosition, 100);
		}
	}

	public void PunchLoad(Vector3 explosionPosition, float explosionForce)
	{
		Transform hipsTransform = Load ();

		if (hipsTransform != null)
		{
			Rigidbody rb = hipsTransform.GetComponent<Rigidbody>();

			if (rb != null)
			{
				// For example hips at (0,1,2), hit at (0,1,0) and force 5 give velocity (0,0,5).
				rb.velocity = (hipsTransform.position - explosionPosition).normalized * explosionForce;
			}
		}
	}
	
}
