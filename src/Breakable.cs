/*
 * Tracks hit points for an object and lowers them when a trigger tagged "weapon" enters it. At
 * zero it reports a Break step to the mission, turns off its colliders, throws the pieces apart
 * with physics and removes them after a short delay. Awake caches the Animator, colliders and
 * Rigidbody, which Die and subclasses such as Doors rely on.
 */
using UnityEngine;

public class Breakable : MonoBehaviour
{
    [SerializeField]
    private int health = 3;

    public bool destroyMainObject = true;
    public bool disableMainCollider = true;
    public Collider[] innerObjects;

    public int Health
    {
        get
        {
            return health;
        }

        set
        {
            // Changes within 0.2 seconds of the last accepted one are dropped entirely. For
            // example, a hit accepted at t=5.0 sets lastDamage to 5.0; a hit at 5.1 is ignored and
            // one at 5.3 lands.
            if (lastDamage + 0.2f < Time.time)
            {
                // Die runs before the new value is stored, so health still ends at zero or below.
                if (value <= 0)
                {
                    Die();
                }

                health = value;
                lastDamage = Time.time;
            }
        }
    }

    private float lastDamage;

    protected Animator anim;
    protected Collider[] colliders;
    protected Rigidbody rb;

    private void Awake()
    {
        anim = GetComponent<Animator>();
        colliders = GetComponents<Collider>();
        rb = GetComponent<Rigidbody>();
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Разбиение на поталы
    /// </summary>
    private void Die()
    {
        Mission.Progress(TaskType.Break, 1);

        // отключить коллайдеры
        if (disableMainCollider)
        {
            foreach (var col in colliders)
            {
                col.enabled = false;
            }
        }

        // взять все дочерние объекты, у которых есть коллайдеры
        // что бы разбить
        System.Collections.Generic.List<Collider> childrenCols;
        // Explicit innerObjects are the pieces to throw, and the main collider joins them when it
        // stays enabled. Otherwise every collider from GetComponentsInChildren is used, which
        // includes this object's own colliders.
        if (innerObjects != null && innerObjects.Length > 0)
        {
            childrenCols = new System.Collections.Generic.List<Collider>(innerObjects);
            if (!disableMainCollider)
            {
                var mainCollider = GetComponent<Collider>();
                if (!childrenCols.Contains(mainCollider))
                {
                    childrenCols.Add(mainCollider);
                }
            }
        }
        else
        {
            childrenCols = new System.Collections.Generic.List<Collider>(GetComponentsInChildren<Collider>());
        }

        // подкидываем объекты
        if (childrenCols.Count > 0)
        {
            foreach (var childCol in childrenCols)
            {
                var colRB = childCol.GetComponent<Rigidbody>();
                // A piece without a Rigidbody gets one so the explosion force can move it.
                if (colRB == null)
                {
                    colRB = childCol.gameObject.AddComponent<Rigidbody>();
                }

                // толкаем объект
                colRB.AddExplosionForce(150f, playerControl.Instance.transform.position, 100f);

                if (!destroyMainObject && childCol.transform != transform)
                {
                    // удаляем объекты
                    Destroy(childCol.gameObject, 3f); // чтобы не пыльнил так сильно
                }


                // Every piece except the root is destroyed after 2.9 seconds, just before the
                // root's 3-second destroy below.
                if (childCol.transform != transform)
                {
                    Destroy(childCol.gameObject, 2.9f); // чтобы не пыльнил так сильно
                }
            }

            if (destroyMainObject)
            {
                Destroy(gameObject, 3f); // чтобы не пыльнил так сильно
            }
        }
        else if (destroyMainObject)
        {
            // Контейнер обыкновенный, нету внтури объектов
            // с их коллайдерами, можно удалить сразу
            Destroy(gameObject);
        }

        // отключаем себя
        this.enabled = false;
    }

    private void OnTriggerEnter(Collider col)
    {
        // The Health > 0 check stops further decrements once Die has run.
        if (Health > 0 && col.CompareTag("weapon"))
        {
            Health--;
        }
    }
}
