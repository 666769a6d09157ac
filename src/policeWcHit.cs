using UnityEngine;

public class policeWcHit : MonoBehaviour {
    public Animator anim;
    public GameObject box;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider coll) {
        if (coll.CompareTag("weapon"))
        {

            // The collider is turned off first, so each object pays 25 money only once.
            GetComponent<CapsuleCollider>().enabled = false;
			playerControl.Instance.AddMoney (25);
            anim.SetTrigger("Hit");
        }
    }
}
