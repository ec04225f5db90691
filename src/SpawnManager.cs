using UnityEngine;

public class SpawnManager : MonoBehaviour
{
    public GameObject EnemyPrefab;
    public GameObject BossPrefab;
    public GameObject LifePrefab;
    public GameObject PowerPrefab;
    float spawnTimer;
    int spawnCount;

    float spawnDelay = 1f;

    public static SpawnManager instance;

    public float getPosition()
    {
        return transform.position.x;
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void FixedUpdate()
    {
        // Spawns every second at a new x on its own row: the boss every 20th spawn, else a Power
        // item every 10th, else a Life item every 5th, else an enemy.
        if (spawnTimer > spawnDelay)
        {
            transform.position = new Vector3(Random.Range(-2.5f, 2.5f), transform.position.y, 0f);
            spawnCount++;
            GameObject prefab = EnemyPrefab;
            if (spawnCount % 20 == 0)
            {
                prefab = BossPrefab;
            }
            else if (spawnCount % 10 == 0)
            {
                prefab = PowerPrefab;
            }
            else if (spawnCount % 5 == 0)
            {
                prefab = LifePrefab;
            }
            Instantiate(prefab, transform.position, Quaternion.identity);
            spawnTimer = 0f;
        }

        spawnTimer += Time.deltaTime;

    }
}
