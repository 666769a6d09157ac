using UnityEngine;

public class policeWC : MonoBehaviour {
AudioSource aud;
bool isEnered = false;

	// Use this for initialization
	void Start () {
        aud = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider coll) {
        // The sound plays on the first player entry only. Then the collider and this component are
        // removed.
        if (coll.CompareTag("Player")&&isEnered == false) {
            aud.Play();
            isEnered = true;
            GetComponent<BoxCollider>().enabled = false;
            Destroy(this);
        }
    }
}
