/*
 * A trigger that reports one Leave step to the current mission task when an object tagged Player
 * enters it.
 */
using UnityEngine;

public class LeavePoint : MonoBehaviour
{
    public GameObject[] doors;

    private Rigidbody rb;

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            Mission.Progress(TaskType.Leave, 1);
        }
    }
}
