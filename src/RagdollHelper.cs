/*
 * Collects the joints, rigidbodies and colliders under a root object and freezes the bodies when
 * built. TurnOn later hands the bodies to physics and pushes them with an explosion force.
 */
using UnityEngine;

[System.Serializable]
public class RagdollHelper
{

	public GameObject rootObject;

	public CharacterJoint[] joints;

	public Rigidbody[] rbs;

	public Collider[] colliders;

	public RagdollHelper(GameObject _rootObject)
	{
		rootObject = _rootObject;

		joints = rootObject.GetComponentsInChildren<CharacterJoint> ();

		rbs = rootObject.GetComponentsInChildren<Rigidbody> ();

		colliders = rootObject.GetComponentsInChildren<Collider> ();

		// Kinematic, fully constrained and without gravity, the bodies stay where their transforms
		// put them until TurnOn.
		foreach (Rigidbody rb in rbs)
		{
			rb.isKinematic = true;
			
			rb.constraints = RigidbodyConstraints.FreezeAll;
			
			rb.useGravity = false;
		}
	}

	public void TurnOn()
	{
		TurnOn (0);
	}

	public void TurnOn(Vector3 explosionPosition, float explosionForce)
	{
			foreach (Rigidbody rbp in rbs)
			{
				rbp.constraints = RigidbodyConstraints.None;
				
				rbp.isKinematic = false;
				
				rbp.useGravity = true;

			// Clearing velocity first makes every push start from rest.
			rbp.velocity = Vector3.zero;
			}

			foreach (Rigidbody rbp in rbs)
			{
				// Radius is 100 around the point, and TurnOn() passes force 0, which only releases
				// the bodies.
				rbp.AddExplosionForce(explosionForce, explosionPosition, 100);
			}

	}

	public void TurnOn(float explosionForce)
	{
		TurnOn (rootObject.transform.position, explosionForce);
	}

}
