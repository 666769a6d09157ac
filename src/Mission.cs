using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's ordered task list. Only the task at currentTask receives progress.
/// </summary>
public class Mission : MonoBehaviour
{
    public static Mission Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<Mission>();
            }

            return instance;
        }
    }

    private static Mission instance;

    /// <summary>
    /// Если нужно генерировать на сцене, выставить в true
    /// (в обеих сохранениях сцен)
    /// Если задания заполнины вручную вручную, то выставить false
    /// </summary>
    public bool generate = false;

    /// <summary>
    /// Задания
    /// </summary>
    public Task[] tasks;

    /// <summary>
    /// Текущее задание
    /// </summary>
    public int currentTask;

    /// <summary>
    /// Двери которые нужно заблокировать
    /// </summary>
    public Doors[] doorsToLock;
    /// <summary>
    /// Точки где можно спавнить препятсвия
    /// </summary>
    public GameObject[] obstaclesPoints;

    /// <summary>
    /// Точки где можно спавнить охрану
    /// </summary>
    public Transform[] spawnGuards;
    /// <summary>
    /// Префабы
    /// </summary>
    private GamePrefabs gamePrefabs;

    /// <summary>
    /// Объекты которые нужно украсть
    /// </summary>
    public List<GameObject> stealObj;

    public static void Progress(TaskType progressType, int count)
    {
        // Progress that arrives after the last task is dropped.
        if (Instance.currentTask < Instance.tasks.Length)
        {
            Instance.tasks[Instance.currentTask].SetProgress(progressType, count);
        }
    }

    private void Start()
    {
        gamePrefabs = GamePrefabs.Instance;

        // Generation replaces doorsToLock and obstaclesPoints, so it must run before the locking
        // and spawning below.
        if (generate)
        {
            Generate();
        }

        // заблокировать двери
        foreach (var door in doorsToLock)
        {
            // A null entry in doorsToLock throws here.
            door.IsLocked = true;
        }

        // спавнить препятсвия
        foreach (var point in obstaclesPoints)
        {
            // The obstacle keeps its prefab's own rotation.
            var obs = gamePrefabs.obstacles.RandomItem();
            Instantiate(obs, point.transform.position, obs.transform.localRotation);
        }

        foreach (var point in spawnGuards)
        {
            Instantiate(gamePrefabs.guards.RandomItem(), point.position, Quaternion.identity);
        }

        // после генерации можно действовать в миссии
        currentTask = 0;
        // tasks must not be empty.
        tasks[currentTask].Activate();
    }

    private void Update()
    {
        // During a Steal task, stealObj[0] is the current target. Destroyed entries at the front are
        // dropped, and the arrow moves on to the next.
        if (currentTask < tasks.Length
            && tasks[currentTask].type == TaskType.Steal
            && stealObj.Count > 0)
        {
            // если первый объект украден, удаляем его из списка
            while (stealObj.Count > 0 && stealObj[0] == null)
            {
                stealObj.RemoveAt(0);
            }

            // если есть объекты в списке указывать на следующий объект
            if (stealObj.Count > 0)
            {
                Arrow.Target = stealObj[0].transform;
            }
        }
    }

    /// <summary>
    /// Генерация заданий
    /// </summary>
    private void Generate()
    {
        // difficulty defaults to 1. The int Random.Range excludes its upper bound, so there are 2
        // to 4 tasks and the last is always Leave.
        int difficulty = PlayerPrefs.GetInt("difficulty", 1);
        int taskCount = Random.Range(2, 5);
        tasks = new Task[taskCount];

        // Прошлое и Текушее задание
        // что бы не было одинаковых заданий друг за другом
        var lastType = TaskType.None;
        var type = TaskType.None;

        // если есть задание босса
        bool isBossTask = false;
        int neededGuards = 0;
        // Все промежуточные задания
        for (int i = 0; i < taskCount - 1; i++)
        {
            // задание не равно пустому
            // и не равняется предыдущему заданию
            // и не равно - без босса и выходу - можно одно из них
            // и нет босса уже в списке
            while (type == TaskType.None || type == lastType || type == TaskType.Leave || (isBossTask && type == TaskType.Boss) || type == TaskType.Break)
            {
                // Rerolls until the type is not None, the previous type, Leave, Break or a second
                // Boss. availableTasks must offer enough allowed types for every middle task, or
                // this loop never ends.
                type = MissionManager.Instance.availableTasks.RandomItem();
            }

            if (type == TaskType.Boss)
            {
                isBossTask = true;
            }

            // Middle tasks get sqrt(difficulty) truncated, so difficulty 5 gives 2. neededGuards is
            // written by each Task and passed on to the next one.
            tasks[i] = new Task(type, (int)Mathf.Sqrt(difficulty), out neededGuards, neededGuards);
            lastType = type;
        }

        // последнее задание всегда выход
        tasks[tasks.Length - 1] = new Task(TaskType.Leave, difficulty, out neededGuards, neededGuards);

        var _doorsToLock = GameObject.FindObjectsOfType<Doors>();

        if (_doorsToLock != null && _doorsToLock.Length > 0)
        {
            // Picks 0 to sqrt(difficulty) - 1 items, because the upper bound is excluded.
            // Difficulty 1 to 3 picks none, and 4 picks 0 or 1. Obstacle points below follow the
            // same rule.
            doorsToLock = _doorsToLock.RandomArray<Doors>(Random.Range(0, (int)Mathf.Sqrt(difficulty)));
        }

        if (MissionManager.Instance.obstaclePoints != null
            && MissionManager.Instance.obstaclePoints.Length > 0)
        {
            obstaclesPoints = MissionManager.Instance.obstaclePoints.RandomArray<GameObject>(Random.Range(0, (int)Mathf.Sqrt(difficulty)));
        }
    }

    /// <summary>
    /// Перейти к следующему заданию
    /// </summary>
    public void NextTask()
    {
        // Moving past the last task wins the level. Otherwise the next task is activated.
        currentTask++;

        if (currentTask >= tasks.Length)
        {
            GameManager.Instance.Win();
        }
        else
        {
            tasks[currentTask].Activate();
        }
    }
}
