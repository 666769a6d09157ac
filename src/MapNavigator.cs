/*
 * A radar marker that follows a target. On Start it takes its parent as the target, moves under a
 * shared container object, and doubles its size when the target is a boss AI. Each Update places
 * it on the target or, with followRadar on, clamps it to IconDistance from the player along the
 * direction to the target. It destroys itself once the target is gone.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MapNavigator : MonoBehaviour
{
    public bool followRadar;

    private static MapNavigator instance;

    public static MapNavigator Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<MapNavigator>();

                if (instance == null)
                {
                    // If the scene has no MapNavigator, one is created on a new GameObject.
                    instance = new GameObject("MapNavigator", typeof(MapNavigator)).GetComponent<MapNavigator>();
                }
            }

            return instance;
        }
    }

    public Transform player;
    private Transform target;
    public Transform arrow;
    private static Transform parent;

    public static Transform Parent
    {
        get
        {
            if (parent == null)
            {
                // The shared container is created on first use and recreated if it has been
                // destroyed.
                parent = new GameObject("RadarPointsContainer").transform;
            }

            return parent;
        }
    }

    public Transform Target
    {
        get
        {
            return target;
        }

        set
        {
            target = value;
        }
    }

    private NavMeshPath path;

    public static float IconDistance;

    private void Awake()
    {
    }

    private void Start()
    {
        // The original parent must be read before the reparenting below replaces it.
        target = transform.parent;
        player = playerControl.Instance.transform;
        // Once detached from the target, the marker no longer moves with it, so Update sets the
        // position every frame.
        transform.parent = Parent;

        var aiController = target.GetComponent<AiController>();
        if (aiController != null && aiController.isBoss)
        {
            transform.localScale *= 2f;
        }
    }

    private void Update()
    {
        if (target == null)
        {
            Destroy(gameObject);
            return;
        }

        // Without radar following, a marker whose target is inactive stays where it was last
        // placed.
        if (!followRadar && !target.gameObject.activeSelf)
        {
            return;
        }

        var dir = target.position - player.position;
        var mag = dir.magnitude;

        // Example: with IconDistance 10, a target 25 units away puts the marker 10 units from the
        // player toward it; a target 6 units away gets the marker placed on it.
        if (followRadar && mag > IconDistance)
        {
            transform.position = player.position + dir.normalized * IconDistance;
        }
        else
        {
            transform.position = target.position;
        }
    }

    private IEnumerator CalculatePath()
    {
        while (true)
        {
            if (target != null)
            {
                NavMesh.CalculatePath(player.position, target.position, 8, path);
            }

            yield return new WaitForSeconds(1f);
        }
    }
}
