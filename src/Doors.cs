/*
 * A breakable door whose locked state pins it in place. Locking disables its animator and the
 * colliders cached by Breakable, then adds a Rigidbody if needed with every position and rotation
 * axis frozen. Unlocking only stores the flag and undoes none of this. OnValidate pushes the
 * serialized flag through the property.
 */
using UnityEngine;

public class Doors : Breakable
{
    public bool IsLocked
    {
        get
        {
            return isLocked;
        }

        set
        {
            if (value)
            {
                anim.enabled = false;

                foreach (var col in colliders)
                {
                    col.enabled = false;
                }

                if (rb == null)
                {
                    rb = gameObject.AddComponent<Rigidbody>();
                }

                rb.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
            }

            isLocked = value;
        }
    }

    [SerializeField]
    private bool isLocked;

    private void Update()
    {
    }

    private void OnValidate()
    {
        IsLocked = isLocked;
    }
}
