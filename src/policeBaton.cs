using UnityEngine;

/// <summary>
/// Holds a damage value and an AiController reference; it has no behaviour of its own.
/// </summary>
public class policeBaton : MonoBehaviour {

    public int DamageWeapon;
    public AiController Papa;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
