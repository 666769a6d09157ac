using UnityEngine;

public class ClickBehaviour : MonoBehaviour
{
    public GameObject clickObject;
    public string clickFunction = "Click";
	// Use this for initialization
	void Start ()
    {
	}

    public void PerformClick()
    {
        clickObject.BroadcastMessage(clickFunction);
    }
		
	// Update is called once per frame
	void Update ()
    {
	
	}
}
