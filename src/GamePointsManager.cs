/*
 * A lazily found scene singleton that holds spawn points for bots and bosses, plus shop positions
 * for the player and camera. Awake fills any null spawn array from the children of the child
 * objects named "#BotPoints" and "#BossPoints". ExecuteInEditMode makes this also run in the
 * editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GamePointsManager : MonoBehaviour
{
    private static GamePointsManager instance;

    public static GamePointsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GamePointsManager>();
            }

            return instance;
        }
    }

    public Transform[] botSpawns;
    public Transform[] bossSpawns;
    public Transform playerShopPos;
    public Transform camShopPos;

    private void Awake()
    {
        Initialize();
    }

    private void OnEnable()
    {
    }

    private void Update()
    {
    }

    private void Initialize()
    {
        if (botSpawns == null)
        {
            // телепорты спавна бомжей
            botSpawns = transform.Find("#BotPoints").Childs();
        }

        if (bossSpawns == null)
        {
            // телепорты спавна боссов
            bossSpawns = transform.Find("#BossPoints").Childs();
        }
    }
}
