using UnityEngine;

public class radar : MonoBehaviour {
    public GameObject player;

	// Use this for initialization
	void Start () {
        player = GameObject.FindGameObjectWithTag("Player");
        MapNavigator.IconDistance = GetComponent<Camera>().orthographicSize;
	}
	
	// Update is called once per frame
	void Update () {
        // Needs an object tagged Player at Start, then follows it at a fixed height.
        transform.position = new Vector3(player.transform.position.x, player.transform.position.y + 6.377497f,  player.transform.position.z);
	}
}
