using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

#region Обвертки для классов

/// <summary>
/// Этот контейнер содержит действия
/// </summary>
[System.Serializable]
public class ActionsContainer
{
    public CharacterAction attack;
}


#endregion

/// <summary>
/// Этот контроллер отвечает за ИИ персонажей
/// </summary>
public class AiController : MonoBehaviour
{
    /// <summary>
    /// Какие модели могут иметь ИИ
    /// </summary>
    public GameObject[] models;

    /// <summary>
    /// Текущее количество здоровья
    /// </summary>
    public float healthCurrent;
    /// <summary>
    /// Максимальное количество здоровья
    /// </summary>
    public float healthMaximum;
    /// <summary>
    /// Количество урона
    /// </summary>
    public int damage;

    /// <summary>
    /// Контроллер анимаций на этом боте
    /// </summary>
    public AnimationsHelper animationsHelper;
    /// <summary>
    /// Кровь
    /// </summary>
    public GameObject blood;

    /// <summary>
    /// Оружие
    /// </summary>
    public GameObject weapon;
    /// <summary>
    /// Картинка для отображения текущего состояния здоровья над головой бота
    /// </summary>
    public Image healthBar;
    /// <summary>
    /// Где будет отображаться эта картинка
    /// </summary>
    public Transform canvasBot;

    /// <summary>
    /// Является ли бот союзником для игрока
    /// </summary>
    public bool isAlly;
    /// <summary>
    /// Является ли бот недружелюбным для игрока
    /// </summary>
    public bool isAgressive;
    /// <summary>
    /// Является ли бот мирным
    /// </summary>
    public bool isPeaceful;
    /// <summary>
    /// Является ли бот неподвижным
    /// </summary>
    public bool isStanding;
    /// <summary>
    /// Был ли бот неподвижным с самого начала
    /// </summary>
    public bool wasStanding;
    /// <summary>
    /// Является ли бот боссом
    /// </summary>
    public bool isBoss;
    /// <summary>
    /// Точка, куда должен убегать бот
    /// </summary>
    public Transform runawayPoint;
    
    /// <summary>
    /// Какая награда будет за убийство бота
    /// </summary>
    public int reward;

    /// <summary>
    /// Точка бота на миникарте
    /// </summary>
    public GameObject radarPoint;

    /// <summary>
    /// Кровь на ковре
    /// </summary>
    public GameObject bloodPref;
    /// <summary>
    /// Переменная для хранения времени, определяющего интервалы между появлениями крови на ковре
    /// </summary>
    private float bloodTime = 0f;

    /// <summary>
    /// Оружие бота
    /// </summary>
    public GameObject[] weaponsAi;
    /// <summary>
    /// Ручной способ установить урон
    /// Параметры траектории атаки
    /// </summary>
    public botAttack bA;
    /// <summary>
    /// При добавлении нового оружия нужно будет увеличить это число
    /// </summary>
    public int[] wpDamage;

    /// <summary>
    /// Набор действий
    /// </summary>
    public ActionsContainer actions;
    //переменные в приватном доступе
    #region Приватные переменные

    /// <summary>
    /// Умер ли бот
    /// </summary>
    private bool died;
    /// <summary>
    /// Сколько он стоит
    /// </summary>
    private int rand;

    /// <summary>
    /// Игрок
    /// </summary>
    private playerControl player;
    /// <summary>
    /// Переменная для рандомного боя и особенности частоты ударов
    /// </summary>
    private float randomAttack;
    /// <summary>
    /// Переменные для настройки частоты атак
    /// </summary>
    private float t;
    private float tForAttack;
    /// <summary>
    /// Настройка коллайдеров удара
    /// </summary>
    private CapsuleCollider caps;

    /// <summary>
    /// Переменная для позиции крови на объекте
    /// </summary>
    private Vector3 bloodPos;

    /// <summary>
    /// Переменная для рандомного посыла бота
    /// </summary>
    private Vector3 randomPos;
    /// <summary>
    /// Переменная для хранения информации о том, жив ли игрок
    /// </summary>
    private bool playerIsAlive = true;
    #endregion
    //Проект Бота
    #region Агент бота

    /// <summary>
    /// Переменная для доступа к компоненту NaVMeshAgent
    /// </summary>
    private NavMeshAgent agent;
    /// <summary>
    /// Список с точками для бота в виде массива
    /// </summary>
    private static GameObject[] wayPoints;
    /// <summary>
    /// Список точек, в которые может убежать бот
    /// </summary>
    private static GameObject[] runawayPoints;

    /// <summary>
    /// Безопасный доступ к для точек маршрута бота
    /// </summary>
    public static GameObject[] WayPoints
    {
        get
        {
            return wayPoints = wayPoints == null || wayPoints[0] == null ? GameObject.FindGameObjectsWithTag("botWayPoint") : wayPoints;
        }
    }

    /// <summary>
    /// Безопасный доступ к точкам убегания бота
    /// </summary>
    public static GameObject[] RunawayPoints
    {
        get
        {
            return runawayPoints = runawayPoints == null || runawayPoints[0] == null ? GameObject.FindGameObjectsWithTag("runawayPoint") : runawayPoints;
        }
    }
    #endregion
    //добавление нужного здоровья, бота, точки на миникарту, проигрывание мелодии
    #region Евенты стандартных функций

    /// <summary>
    /// Функция, запускаемая в самом начале
    /// </summary>
    void Awake()
    {
        if (!isPeaceful)
        {
            radarPoint = Instantiate(GamePrefabs.Instance.radarPointRed);
        }
        else
        {
            radarPoint = Instantiate(GamePrefabs.Instance.radarPointYellow);
        }

        bA = GetComponentInChildren<botAttack>();

        radarPoint.transform.parent = transform;

        if (!isStanding && !isBoss)
        {
            BotSpawner.Instance.AddBot(this);
        }
        else
        {
            wasStanding = true;
        }

        if (models != null && models.Length > 0)
        {
            var go = Instantiate(models.RandomItem());
            go.transform.parent = transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
        }
        
        CheckEvents();
    }

    /// <summary>
    /// Функция, которая отключает бота, если он больше не нужен
    /// </summary>
    void OnDestroy()
    {
        if (!wasStanding && BotSpawner.Instance != null)
        {
            BotSpawner.Instance.RemoveBot(this);
        }
    }

    /// <summary>
    /// Функция для правильной идентификации анимации
    /// </summary>
    void Start()
    {
        animationsHelper = GetComponentInChildren<AnimationsHelper>();

        if (bA != null) {
            bA.Damage = wpDamage[0];
        }

        player = playerControl.Instance;
        randomAttack = Random.Range(0.8f, 1f);
        caps = GetComponent<CapsuleCollider>();
        agent = GetComponent<NavMeshAgent>();
        healthCurrent = healthMaximum;
        transform.parent = GameObject.FindGameObjectWithTag("enemyBox").transform;

        if (isPeaceful && !isStanding)
        {
            transform.position = WayPoints.RandomItem().transform.position;
            StartCoroutine(RandomWalk());
        }

        if (playerControl.Instance != null)
            blood = playerControl.Instance.blood;
    }

    /// <summary>
    /// Функция, запускаемая каждый кадр
    /// </summary>
    void Update()
    {
        if (healthCurrent > 0)
        {
            healthBar.fillAmount = healthCurrent / healthMaximum;
            Rotate();
        }
        else
        {
            Die();
            bloodTime += Time.deltaTime;
            if (bloodTime >= 1)
            {
                GameObject bloodClone = Instantiate(bloodPref, new Vector3(transform.position.x, 61.869f, transform.position.z), Quaternion.identity) as GameObject;
                bloodClone.transform.parent = transform;
                this.enabled = false;
            }
        }

        if (!caps.enabled && healthCurrent > 0)
        {
            t += Time.deltaTime;
            if (t > 0.5f)
            {
                caps.enabled = true;
                t = 0f;
            }
        }

        if (!agent.isOnNavMesh)
        {
            isStanding = true;
        }
    }

    /// <summary>
    /// Функция, запускаемая через установленный интервал
    /// А именно - выполняется после Update()
    /// </summary>
    void FixedUpdate()
    {
        if (!isStanding)
        {
            if (!isPeaceful || runawayPoint != null)
            {
                if (animationsHelper.animator != null)
                {
                    animationsHelper.animator.SetFloat("Speed", agent.velocity.magnitude / agent.speed);
                }
                else
                {
                    var speed = agent.velocity.magnitude / agent.speed;
                    if (speed > 0.1f)
                    {
                        animationsHelper.SetTrigger("Walk");
                        if (speed > 0.5f)
                        {
                            animationsHelper.SetTrigger("Run");
                        }
                    }
                    else
                    {
                        animationsHelper.SetTrigger("Idle");
                    }
                }
            }
            else if (animationsHelper.animator != null)
            {
                animationsHelper.animator.SetFloat("Speed", agent.velocity.magnitude / agent.speed * 0.4f);
            }
        }

        if (!isAlly && isAgressive)
        {
            if (!isPeaceful)
            {
                if ((playerIsAlive && !player.isImmunity) && player.healthCurrent > 0)
                {
                    if (Vector3.Distance(transform.position, player.transform.position) < 5f)
                    {
                        if (Vector3.Distance(transform.position, player.transform.position) > 2f)
                        {
                            agent.SetDestination(player.transform.position);
                            tForAttack = 0;
                        }
                        else
                        {
                            var dir = player.transform.position - transform.position;
                            dir.y = 0;
                            var rotation = Quaternion.LookRotation(dir);
                            transform.rotation = Quaternion.Slerp(transform.rotation, rotation,
                                Time.fixedDeltaTime * 10);
                            tForAttack += Time.fixedDeltaTime;
                            if (tForAttack >= randomAttack)
                            {
                                // here player will be attacked
                                if (actions.attack != null && actions.attack.events != null &&
                                    actions.attack.events.Length > 0)
                                {
                                    actions.attack.Act();
                                }
                                animationsHelper.SetTrigger("Attack");
                                tForAttack = 0;
                                randomAttack = Random.Range(0.8f, 2f);
                            }
                        }
                    }
                }
            }
            else
            {
                RunAway();
            }
        }
    }

    /// <summary>
    /// Функция, которая будет вызвана, когда объекту, на котором этот скрипт, будет нанесен удар
    /// </summary>
    /// <param name="coll">Объект</param>
    void OnTriggerEnter(Collider coll)
    {
        if (!isAlly)
        {
            if (coll.CompareTag("weapon"))
            {
                player.gc.PlaySound(UnityEngine.Random.Range(6, 9), 0.7f);
                isAgressive = true;
                bloodPos = new Vector3(transform.position.x, transform.position.y + 1.25f, transform.position.z);
                // Create blood from the blood prefab
                GameObject bloodClone = Instantiate(blood, bloodPos, Quaternion.identity) as GameObject;
                // Destroy blood after 5 seconds
                Destroy(bloodClone, 5.0f);

                healthCurrent -= player.currentWeapon.damage + player.damage;
                if (healthCurrent <= 0f)
                {
                    Die();
                    if (!isBoss)
                    {
                        playerControl.Instance.AddMoney((int)((reward + rand * 5) * 0.5f));
                    }
                    else
                    {
                        playerControl.Instance.AddMoney((int)((reward + rand * 5) * 1.5f));
                    }

                    if (!FindObjectOfType<MissionManager>().needRun)
                    {
                        FindObjectOfType<MissionManager>().currentKill++;
                    }

                    animationsHelper.SetBool("isDeath", true);
                    agent.enabled = false;
                    caps.enabled = false;
                    canvasBot.gameObject.SetActive(false);
                    radarPoint.SetActive(false);
                    FindObjectOfType<ShopManager>().SavePlayerPrefs();
                    this.enabled = false;
                    Destroy(gameObject, 5f);
                }
                
                caps.enabled = false;
                t = 0f;
                // sound
                if (GamePrefabs.Instance.swordSound != null)
                {
                    GamePrefabs.Instance.swordSource.PlayOneShot(GamePrefabs.Instance.swordSound);
                }
            }
            else if (coll.CompareTag("door"))
            {
                coll.GetComponent<Animator>().SetBool("isOpen", true);
                player.gc.PlaySound(2, 1);
            }
        }
        else
        {
            // if hitted bot
            if (coll.CompareTag("enemyWeapon"))
            {
                animationsHelper.SetTrigger("Hit");
                bloodPos = new Vector3(transform.position.x, transform.position.y + 1.25f, transform.position.z);
                // Create blood from the blood prefab
                GameObject bloodClone = Instantiate(blood, bloodPos, Quaternion.identity) as GameObject;
                // Destroy blood after 5 seconds
                Destroy(bloodClone, 5.0f);

                healthCurrent -= coll.GetComponent<policeBaton>().Papa.damage;
                if (healthCurrent <= 0f)
                {
                    Die();
                    animationsHelper.SetBool("isDeath", true);
                    agent.enabled = false;
                    caps.enabled = false;
                    canvasBot.gameObject.SetActive(false);
                    this.enabled = false;
                }

                caps.enabled = false;
                t = 0f;
            }
        }
    }

    #endregion

    /// <summary>
    /// Функция, определяющая, в какую сторону бежать
    /// </summary>
    void RunAway()
    {
        if (runawayPoint == null)
        {
            agent.speed *= 2f;
            runawayPoint = RunawayPoints.RandomItem().transform;
            agent.SetDestination(runawayPoint.position);
        }
    }

    /// <summary>
    /// Функция, определяющая точку текущего маршрута
    /// </summary>
    /// <returns></returns>
    IEnumerator RandomWalk()
    {
        while (runawayPoint == null)
        {
            if (agent.isOnNavMesh)
            {
                if (Random.value < 0.1f)
                {
                    agent.SetDestination(RunawayPoints.RandomItem().transform.position);
                    yield break;
                }

                if (agent.remainingDistance < 2)
                {
                    agent.SetDestination(WayPoints.RandomItem().transform.position);
                }
                yield return new WaitForSeconds(5 + Random.value * 5);
            }
            else
            {
                yield return new WaitForSeconds(1 + Random.value);
            }
        }
    }

    /// <summary>
    /// Функция, срабатывающая когда бот умирает
    /// </summary>
    void Die()
    {
        if (!died)
        {
            died = true;

            if (isPeaceful)
            {
                if (!wasStanding)
                {
                    Mission.Progress(TaskType.KnockoutCustomer, 1);
                }
                else
                {
                    Mission.Progress(TaskType.Rob, 1);
                }
            }
            else
            {
                if (!isBoss)
                {
                    Mission.Progress(TaskType.KillPolice, 1);
                }
                else
                {
                    Mission.Progress(TaskType.Boss, 1);
                }
            }
        }
    }

    /// <summary>
    /// Функция для того, чтобы правильно разворачиваться и бежать в нужную сторону
    /// </summary>
    void Rotate()
    {
        if (isPeaceful)
        {
            var dir = playerControl.Instance.transform.position.XZ(transform.position) - transform.position;
            transform.forward = Vector3.Lerp(transform.forward, dir, Time.deltaTime);
        }

    }

    /// <summary>
    /// Установка событий
    /// </summary>
    void CheckEvents()
    {
        if (actions.attack == null || actions.attack.events == null || bA == null)
        {
            return;
        }

        foreach (var evt in actions.attack.events)
        {
            if (evt != null && evt.go == null)
            {
                evt.go = bA.gameObject;
            }
        }
    }
}
