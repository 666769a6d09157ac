/*
 * Moves this object each LateUpdate to a fixed offset from the target: height is subtracted from
 * x, distance is added to y and widht is added to z.
 */
using UnityEngine;

public class FollowIzometr : MonoBehaviour
{
    public Transform transformtomove;
    public Vector3 follow;
    private Transform cachedTransform;
    public float height;
    public float distance;
    public float widht;

    void Start()
    {
        cachedTransform = transform;
    }

    void LateUpdate()
    {
        follow = transformtomove.position;
        follow.x -= height;
        follow.y += distance;
        follow.z += widht;
        transform.position = follow;
    }
}
