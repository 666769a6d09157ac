using UnityEngine;

public class bloodDestroy : MonoBehaviour {

	//скрипт уничтожения кровавого пятна которое появляется после нанесения урона зомби

	public ParticleSystem part;
		
	// Use this for initialization
	void Start () {
				part = GetComponent<ParticleSystem> ();	
	}
	
	// Update is called once per frame
	void Update () {
			
					// Removes the effect once its particles stop playing.
					if (part.isStopped == true) {
							Destroy (this.gameObject);
					}
	}
}
