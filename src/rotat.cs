using UnityEngine;

public class rotat : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // Spins about its local up axis at 20 degrees per second.
        transform.Rotate(Vector3.up * Time.deltaTime * 20);
	}
}
