using UnityEngine;

public class BotDestroyer : MonoBehaviour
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
        if (col.CompareTag("enemy"))
        {
            Destroy(col.gameObject);
        }
    }
 
}
