using UnityEngine;
using UnityEngine.UI;

public class toGame : MonoBehaviour {
    float alpha;
    Image im;

	// Use this for initialization
	void Start () {
        im = GetComponent<Image>();
	}
	// Update is called once per frame
	void Update () {
        // Alpha rises 0.5 per second, so the screen is opaque after two seconds, and then the game
        // loads.
        alpha += Time.deltaTime / 2;
        im.color = new Color(0, 0, 0, alpha);
        if (alpha >= 1) {
            Application.LoadLevel(1);
        }
	}
}
