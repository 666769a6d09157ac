using UnityEngine;

public class bloodPool : MonoBehaviour {

	//скрипт уничтожения кровавой лужи которая появляется после убийства зомби
		Material mat;
		float lifeTime;	
		float cutoff = 1f;
		// Use this for initialization
		void Start () {

				mat = GetComponent<MeshRenderer> ().material;
				
		}
	
		// Update is called once per frame
		void Update () {
				lifeTime += Time.deltaTime;
			// The parent is removed after 10 seconds, whether or not the fade has finished.
			if (lifeTime >= 10){
				Destroy(transform.parent.gameObject);}
			
				// Cutoff drops by 1/40 per second and stops near 0.05; after 10 s it is about
				// 0.75.
				if (cutoff > 0.05f) {
						cutoff -= Time.deltaTime/40;
				}

				mat.SetFloat ("_Cutoff", cutoff);

		}
}
