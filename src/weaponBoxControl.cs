using UnityEngine;

public class weaponBoxControl : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Writes a log line and does nothing else.
    /// </summary>
    public void EnableBoxCollider() {
        Debug.Log("enebled");
    }
}
