/*
 * Keeps a capped population of roaming enemies and places the fixed NPCs. Awake sets the cap from
 * the saved difficulty and spawns bots until the list reaches it. Each bot joins or leaves the
 * list through AddBot and RemoveBot. A coroutine then walks the list five bots per frame, turning
 * on bots near the player and turning off the rest.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class NPC
{
    public GameObject[] prefab;
    public Transform[] points;
}

public class BotSpawner : MonoBehaviour
{
    private static BotSpawner instance;

    public static BotSpawner Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<BotSpawner>();

            return instance;
        }
    }

    public int maxBots = 10;
    public float maxDistanceToPlayer = 20;
    public float sqrMaxDistanceToPlayer;
    public NPC[] npcs;

    private Transform player;
    List<AiController> spawnedBots;

    public void AddBot(AiController bot)
    {
        // A bot that registers before the list exists, or after maxBots is reached, is destroyed.
        if (spawnedBots != null && spawnedBots.Count < maxBots)
        {
            spawnedBots.Add(bot);
        }
        else
        {
            Destroy(bot.gameObject);
        }
    }

    public void RemoveBot(AiController bot)
    {
        spawnedBots.Remove(bot);
    }

    void Awake()
    {
        // Difficulty 2 gives 30 bots; a missing key reads as 0, which gives 20.
        maxBots = 20 + PlayerPrefs.GetInt("difficulty") * 5;
        // Squared once so the distance check can compare sqrMagnitude without taking a square
        // root.
        sqrMaxDistanceToPlayer = maxDistanceToPlayer * maxDistanceToPlayer;
        spawnedBots = new List<AiController>();
        // Each new bot adds itself from its own Awake, which runs inside Instantiate, so the count
        // rises while this loop runs.
        while (spawnedBots.Count < maxBots)
        {
            SpawnBot();
        }

        SpawnNPCs();
    }

    void Start()
    {
        player = playerControl.Instance.transform;
        StartCoroutine(CheckDisableBots());
    }

    void Update()
    {
    }

    void SpawnBot()
    {
        if (GamePrefabs.Instance.enemies != null)
        {
            // Picks a random enemy prefab and a random spawn point, then adds a random offset to
            // the position.
            Instantiate(GamePrefabs.Instance.enemies.RandomItem(), GamePointsManager.Instance.botSpawns.RandomItem().transform.position + VectorExtensions.RandomVector().XZ(), Quaternion.identity);
        }
    }

    void SpawnNPCs()
    {
        foreach (var npc in npcs)
        {
            foreach (var point in npc.points)
            {
                Instantiate(npc.prefab.RandomItem(), point.position, point.rotation);
            }
        }
    }

    IEnumerator CheckDisableBots()
    {
        // first sleep
        yield return new WaitForSeconds(0.1f);
        int step = 5;
        while (true)
        {
            // The batch count rounds up: 12 bots give batches 0–4, 5–9 and 10–11, one per frame,
            // plus one spare frame after each full pass.
            for (int i = 0; i < (spawnedBots.Count + step - 1) / step; i++)
            {
                for (int j = step * i; j < step * i + step && j < spawnedBots.Count; j++)
                {
                    var sqrDistance = (player.position - spawnedBots[j].transform.position).sqrMagnitude;
                    spawnedBots[j].gameObject.SetActive(sqrDistance < sqrMaxDistanceToPlayer);
                }

                yield return 0;
            }
            yield return 0;
        }
    }

}
