/*
 * Models one randomly rolled mission objective. The constructor derives goal count, guard count,
 * spawn points and display text from type and difficulty. Activate then sets up the scene for that
 * type, and SetProgress counts matching events until the goal is met, which flags completion and
 * asks Mission for the next task. It leans on shared singletons and the static Arrow target.
 */
using UnityEngine;
using System;


[Serializable]
public class Task
{
    #region Variables
    /// <summary>
    /// Set only by SetProgress and exposed read-only through Completed.
    /// </summary>
    private bool completed;
    public TaskType type;
    public int difficulty;
    public int neededProgress = 1;
    public string name;
    public Transform[] guardSpawn;
    public Transform[] goodiesSpawn;
    public GameObject targetObject;
    /// <summary>
    /// Serialized so the count shows in the Inspector while staying private.
    /// </summary>
    [SerializeField]
    private int progress;
    #endregion

    /// <summary>
    /// neededGuards stays 0 for Boss and Leave. Unity's int Random.Range excludes its upper bound,
    /// so difficulty 4 rolls a goal of 1 to 3.
    /// </summary>
    public Task(TaskType _type, int _difficulty, out int neededGuards, int setGuards)
    {
        difficulty = _difficulty;
        neededGuards = 0;
        type = _type;

        // Every type but KillPolice gets setGuards guard points here; Boss replaces them below.
        if (type != TaskType.KillPolice)
        guardSpawn = GamePointsManager.Instance.botSpawns.RandomArray(setGuards);

        switch (type)
        {
            case TaskType.KillPolice:
                // With difficulty 5 this is Range(1, 3), giving 1 or 2, which leaves 4 or 3
                // guards.
                neededProgress = UnityEngine.Random.Range(1, Mathf.Min(difficulty,3));
                neededGuards = difficulty - neededProgress;
                guardSpawn = GamePointsManager.Instance.botSpawns.RandomArray(neededProgress);
                name = "Kill " + neededProgress + " monsters";
                break;

            case TaskType.KnockoutCustomer:
                neededProgress = UnityEngine.Random.Range(1, difficulty);
                neededGuards = UnityEngine.Random.Range(1, neededProgress);
                name = "Knockout " + neededProgress + " customers";
                break;

            case TaskType.Steal:
                neededProgress = UnityEngine.Random.Range(1, difficulty);
                neededGuards = UnityEngine.Random.Range(1, neededProgress);
                // Repeats are allowed; the chosen objects' transforms become the points
                // SpawnObjects uses.
                GameObject[] goodies = MissionManager.Instance.surviveTargetObjs.RandomArray<GameObject>(neededProgress, true);
                goodiesSpawn = new Transform[goodies.Length];
                for (int i = 0; i < goodiesSpawn.Length; i++)
                {
                    goodiesSpawn[i] = goodies[i].transform;
                }
                name = "Rescue " + neededProgress + " villagers";
                break;

            case TaskType.Rob:
                neededProgress = UnityEngine.Random.Range(1, difficulty);
                neededGuards = UnityEngine.Random.Range(1, neededProgress);
                name = "Rob " + neededProgress + " cashiers";
                break;

            case TaskType.Break:
                neededProgress = UnityEngine.Random.Range(1, difficulty);
                neededGuards = UnityEngine.Random.Range(1, neededProgress);
                name = "Break " + neededProgress + " things";
                break;

            case TaskType.Boss:
                name = "Kill boss";
                neededProgress = 1;
                guardSpawn = GamePointsManager.Instance.bossSpawns.RandomArray(1);

                break;

            case TaskType.Leave:
                neededProgress = 1;
                name = "Escape the castle";
                break;
        }
    }

    #region Properties
    public bool Completed { get { return completed; } }

    #endregion Properties

    /// <summary>
    /// Only events of the task's own type add progress, but every call republishes the
    /// progress/goal text and rechecks completion.
    /// </summary>
    public void SetProgress(TaskType progressType, int count)
    {
        if (type == progressType)
        {
            progress += count;
        }

        MissionManager.Instance.SetProgress(name, progress.ToString() + "/" + neededProgress.ToString());

        if (progress >= neededProgress)
        {
            completed = true;
            Mission.Instance.NextTask();
        }
    }

    public Task Activate()
    {
        // A goal of 0 would let the zero-count SetProgress call at the end complete the task at
        // once.
        if (neededProgress < 1)
            neededProgress = 1;

        SpawnObjects();

        switch (type)
        {
            case TaskType.Leave:

                if (targetObject == null)
                {
                    targetObject = MissionManager.Instance.leavePoints.RandomItem();
                }

                targetObject.SetActive(true);

                // Doors of every other exit get a NavMeshObstacle, so agents path around them, and
                // a disabled Animator.
                foreach (GameObject leavePoint in MissionManager.Instance.leavePoints)
                {
                    if (leavePoint != targetObject)
                    {
                        GameObject[] doors = leavePoint.GetComponent<LeavePoint>().doors;
                        foreach (GameObject door in doors)
                        {
                            door.AddComponent<NavMeshObstacle>();
                            door.GetComponent<Animator>().enabled = false;
                        }
                    }
                }

                Arrow.Target = targetObject.transform;

                break;

            case TaskType.Boss:
                // The boss point is rolled afresh here, separately from the guardSpawn chosen in
                // the constructor.
                GameObject boss = GameObject.Instantiate(GamePrefabs.Instance.bosses.RandomItem<GameObject>(), GamePointsManager.Instance.bossSpawns.RandomItem().position, Quaternion.identity) as GameObject;
                Arrow.Target = boss.transform;
                break;

            case TaskType.Rob:
                AiController[] cashiers = GameObject.FindObjectsOfType<AiController>();
                System.Collections.Generic.List<AiController> standingCashiers = new System.Collections.Generic.List<AiController>();
                foreach (AiController cashier in cashiers)
                {
                    if (cashier.isStanding)
                        standingCashiers.Add(cashier);
                }

                // With no standing AiController, RandomItem indexes an empty list and throws.
                Transform cashierT = standingCashiers.RandomItem().transform;
                cashierT.Find("RadarPoint").gameObject.AddComponent<MapNavigator>();
                break;

            case TaskType.Steal:

                // Collects every object tagged targetPos in the scene as Mission's steal targets.
                Mission.Instance.stealObj = new System.Collections.Generic.List<GameObject>(GameObject.FindGameObjectsWithTag("targetPos"));

                break;
        }

        // A count of 0 adds nothing for any type; the call only publishes the initial 0/goal text.
        SetProgress(TaskType.Steal, 0);

        return this;
    }

    private void SpawnObjects()
    {
        // goodiesSpawn is filled only for Steal tasks; each point gets one random goodie prefab.
        if (goodiesSpawn != null)
        {
            foreach (Transform point in goodiesSpawn)
            {
                GameObject.Instantiate(GamePrefabs.Instance.goodies.RandomItem<GameObject>(), point.position, Quaternion.identity);
            }
        }
    }

}
