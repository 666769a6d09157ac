using UnityEngine;

public class bloodPool : MonoBehaviour {

	//скрипт уничтожения кровавой лужи которая появляется после убийства зомби
		Material mat;
		float t2;	
		float t = 1f;
		// Use this for initialization
		void Start () {

				mat = GetComponent<MeshRenderer> ().material;
				
		}
	
		// Update is called once per frame
		void Update () {
				t2 += Time.deltaTime;
			// The parent is removed after 10 seconds, whether or not the fade has finished.
			if (t2 >= 10){
				Destroy(transform.parent.gameObject);}
			
				// Cutoff drops by 1/40 per second and stops near 0.05; after 10 s it is about
				// 0.75.
				if (t > 0.05f) {
						t -= Time.deltaTime/40;
				}

				mat.SetFloat ("_Cutoff", t);

		}
}
