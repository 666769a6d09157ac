/*
 * Runs the survival game mode and the mission text. Awake gathers every LeavePoint, plus the
 * objects tagged targetPos and obstaclePoints, and hides them all so later code can enable them.
 * Start picks the story or survive UI from the ShopManager game mode and shows an ad every 180
 * seconds. In mode 1, Update shows kills against needKill; once the goal is met it resets the
 * kills, raises needKill by one and calls ChangeTarget. ChangeTarget activates a random treasure
 * target, points the arrow at it and saves progress.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MissionManager : MonoBehaviour
{
    public static MissionManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<MissionManager>();
            }

            return instance;
        }
    }

    private static MissionManager instance;

    public TaskType[] availableTasks;
    public Mission currentMission;
    public GameObject[] leavePoints;
    public GameObject[] surviveTargetObjs;
    public Transform[] spawnPoints;
    public GameObject[] obstaclePoints;
    public int needKill = 1;
    public int currentKill;
    public int spawnAmountMax;
    public GameObject prisonerPrefab;
    public Text missionName;
    public Text anountKilledText;
    public bool needRun;
    public GameObject arrow;
    private int randTarget;
    public GameObject story;
    public GameObject survive;
    private ShopManager shp;
    public GameObject policeWC;

    public System.Collections.Generic.List<AiController> calledPolice;

    private void Awake()
    {
        // This local array shadows the field; the loop below turns each LeavePoint component into
        // its GameObject.
        var leavePoints = FindObjectsOfType<LeavePoint>();
        this.leavePoints = new GameObject[leavePoints.Length];

        for (int i = 0; i < this.leavePoints.Length; i++)
        {
            this.leavePoints[i] = leavePoints[i].gameObject;
        }

        foreach (var leave in this.leavePoints)
        {
            leave.SetActive(false);
        }

        calledPolice = new System.Collections.Generic.List<AiController>();

        // FindGameObjectsWithTag returns only active objects, so these are collected before being
        // hidden, keeping them reachable for ChangeTarget.
        surviveTargetObjs = GameObject.FindGameObjectsWithTag("targetPos");

        foreach (var target in surviveTargetObjs)
        {
            target.SetActive(false);
        }

        obstaclePoints = GameObject.FindGameObjectsWithTag("obstaclePoints");

        foreach (var point in obstaclePoints)
        {
            point.SetActive(false);
        }
    }

    private void Start()
    {
        // Update reads shp, so ShopManager must sit on the same object as this component.
        shp = GetComponent<ShopManager>();

        if (shp.gameMode == 0)
        {
            story.SetActive(true);
            survive.SetActive(false);
        }
        else
        {
            story.SetActive(false);
            survive.SetActive(true);
        }

        StartCoroutine(RepeatAds(180f));
    }

    private IEnumerator RepeatAds(float delay)
    {
        while (true)
        {
            yield return new WaitForSeconds(delay);
            GBNHZshow.Instance.ShowNow();
        }
    }

    private void Update()
    {
        if (shp.gameMode == 1)
        {
            if (needRun == false)
            {
                anountKilledText.text = currentKill.ToString() + "/" + needKill.ToString();
            }
            else
            {
                // randTarget is set by ChangeTarget, which also sets needRun to true.
                arrow.transform.LookAt(surviveTargetObjs[randTarget].transform);
                anountKilledText.text = null;
            }

            // Example: with needKill 1, the first kill resets currentKill to 0 and makes needKill
            // 2, so the next round needs two kills.
            if (currentKill >= needKill)
            {
                currentKill = 0;
                needKill++;
                ChangeTarget();
            }
        }
    }

    /// <summary>
    /// Устновка свойствам прогресса дани
    /// </summary>
    /// <param name="_missionName">Название</param>
    /// <param name="_progress">Прогресс в тектовой форме</param>
    public void SetProgress(string _missionName, string _progress)
    {
        missionName.text = _missionName;
        anountKilledText.text = _progress;
    }

    public void Spaw()
    {
        needRun = false;
        missionName.alignment = TextAnchor.UpperCenter;
        missionName.text = "FIND AND KILL YAKUZA:";

        // One aggressive prisoner is spawned per required kill, each at a random bot spawn point.
        for (int i = 0; i < needKill; i++)
        {
            var go = Instantiate(prisonerPrefab, GamePointsManager.Instance.botSpawns.RandomItem().position, Quaternion.identity) as GameObject;
            var ai = go.GetComponent<AiController>();
            ai.isAgressive = true;
        }
    }

    public void SaveMission()
    {
        // needKill is saved after Update has already raised it for the next round.
        PlayerPrefs.SetInt("kills", needKill);
        PlayerPrefs.SetInt("needRun", needRun ? 1 : 0);
    }

    public void ChangeTarget()
    {
        GetComponent<GameManager>().pl.thieveTimer = 8f;
        GetComponent<GameManager>().pl.isThieved = true;
        arrow.SetActive(true);
        // The integer overload of Random.Range excludes its maximum, so the index runs from 0 to
        // Length-1.
        randTarget = Random.Range(0, surviveTargetObjs.Length);
        needRun = true;
        missionName.text = "THIEVE THE \nTREASURE";
        surviveTargetObjs[randTarget].SetActive(true);
        missionName.alignment = TextAnchor.MiddleCenter;
        SaveMission();
    }

    public void CallForPolice()
    {
        calledPolice.CheckEmptyItems();

        // A new guard is spawned only while the list holds no entries after the check above, so
        // each call adds at most one guard.
        if (calledPolice.Count < 1)
        {
            var go = Instantiate(GamePrefabs.Instance.guards.RandomItem(), GamePointsManager.Instance.botSpawns.RandomItem().position, Quaternion.identity) as GameObject;
            var ai = go.GetComponent<AiController>();
            ai.isAgressive = true;
            calledPolice.Add(ai);
        }
    }
}
