using UnityEngine;

public class botAttack : MonoBehaviour {

	public int Damage;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Opens and closes the bot's hit window. A BoxCollider must be on this same object.
	/// </summary>
	public void enabledBox()
	{
			GetComponent<BoxCollider> ().enabled = true;
	}

	public void disabledBox()
	{
			GetComponent<BoxCollider> ().enabled = false;
	}
}
