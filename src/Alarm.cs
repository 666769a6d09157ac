using UnityEngine;

public class Alarm : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("peaceful"))
        {
                MissionManager.Instance.CallForPolice();
        }
    }


}
