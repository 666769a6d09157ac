/*
 * Turns to face the target set through the static Target property, which also shows it. It hides
 * itself once the target is gone, and the last Arrow to wake is the one used.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    public static Arrow instance;

    private Transform target;

    public static Transform Target
    {
        get { return instance.target; }
        set { instance.target = value;
            instance.gameObject.SetActive(true);
        }
            
    }

	
	void Awake () {
        instance = this;
	}
	
	
	void Update () {
        if (target != null)
        {
            transform.LookAt(target);
        }
        else {
            gameObject.SetActive(false);
        }
	}
}
