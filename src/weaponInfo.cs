using UnityEngine;

/// <summary>
/// enegryCount is the energy each attack costs; weaponClass becomes the animator's attackId.
/// </summary>
public class weaponInfo : MonoBehaviour {

    public int damage;
	public int enegryCount;
	public int weaponClass; 
    public float timeAttack;
    public float starCollision, endCollision;
    public float health = 8f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
