/*
 * A scene singleton that exposes prefab sets for obstacles, goodies, guards, enemies, NPCs,
 * peaceful characters and bosses, along with radar marker prefabs and a sword sound.
 */
using UnityEngine;

public class GamePrefabs : MonoBehaviour
{
    public GameObject[] obstacles;

    public GameObject[] goodies;
    public GameObject[] guards;
    public GameObject[] enemies;

    public GameObject[] npcs;

    public GameObject[] peaceful;

    public GameObject[] bosses;

    public GameObject radarPoint;
    public GameObject radarPointRed;
    public GameObject radarPointYellow;
    public AudioSource swordSource;
    public AudioClip swordSound;


    /// <summary>
    /// The scene is searched on first use and the result is cached; it stays null while no
    /// GamePrefabs exists.
    /// </summary>
    public static GamePrefabs Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GamePrefabs>();
            }

            return instance;
        }
    }

    private static GamePrefabs instance;

    private void Start()
    {
    }

    private void Update()
    {
    }
}
