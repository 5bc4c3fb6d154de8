/*
 * Spawns enemy prefabs at random child spawn points, and the wave number limits which prefabs can
 * appear. Awake finds the six child transforms by name and fills two lookup lists, so it must run
 * before CreateEnemy or CreateBigEnemy is called. CreateEnemy turns a wave into an index range in
 * Enemies, and CreateBigEnemy places the big prefab at its own fixed point.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class EnemySpawn : MonoBehaviour
{
    public Enemy NewEnemy;
    [SerializeField] Enemy2 NewEnemy2;
    public EnemySmallRed NewEnemySmallRed;
    public EnemyMiniRed NewEnemyMiniRed;
    public BigEnemy NewBigEnemy;

    public Mesh Enemy1Mesh;
    List<GameObject> Enemies1;
    /// <summary>
    /// The order set in Awake is 0 NewEnemy, 1 NewEnemyMiniRed, 2 NewEnemySmallRed and 3 NewEnemy2.
    /// Both the wave ranges and the rotation rule in CreateEnemy rely on this order.
    /// </summary>
    List<AI> Enemies;
    List<Transform> SpawnPoints;
    static List <GameObject> EnemiesMiniRed;
    [HideInInspector] Transform EnemySpawnPoint;
    [HideInInspector] Transform EnemySpawnPoint2;
    [HideInInspector] Transform EnemySpawnPoint3;
    [HideInInspector] Transform EnemySpawnPoint4;
    [HideInInspector] Transform EnemySpawnPoint5;
    [HideInInspector] Transform BigEnemySpawnPoint;
    int random;
    int random_enemy;
    int random_spawn_point;
    int x_rotation;
    int y_rotation;
    int z_rotation;

    int pooled_amount_enemies_mini_red = 5;

    void Awake()
    {
        EnemySpawnPoint = transform.Find("EnemySpawnPoint");
        EnemySpawnPoint2 = transform.Find("EnemySpawnPoint2");
        EnemySpawnPoint3 = transform.Find("EnemySpawnPoint3");
        EnemySpawnPoint4 = transform.Find("EnemySpawnPoint4");
        EnemySpawnPoint5 = transform.Find("EnemySpawnPoint5");
        BigEnemySpawnPoint = transform.Find("BigEnemySpawnPoint");
        Enemies = new List<AI>();
        SpawnPoints = new List<Transform>();
        Enemies.Add(NewEnemy);
        Enemies.Add(NewEnemyMiniRed);
        Enemies.Add(NewEnemySmallRed);
        Enemies.Add(NewEnemy2);
        SpawnPoints.Add(EnemySpawnPoint);
        SpawnPoints.Add(EnemySpawnPoint2);
        SpawnPoints.Add(EnemySpawnPoint3);
        SpawnPoints.Add(EnemySpawnPoint4);
        SpawnPoints.Add(EnemySpawnPoint5);
    }

    /// <summary>
    /// x and y are the bounds for Random.Range(int, int), whose upper bound is exclusive. Wave 1
    /// gives only index 0, wave 2 gives 0 or 1, and wave 3 gives 0 to 2. Any wave divisible by 9,
    /// including 0, gives only 2, and every other wave gives 0 to 3.
    /// </summary>
    public virtual void CreateEnemy(byte wave)
    {
        byte x = 0;
        byte y = 0;
        if (wave == 1)
        {
            y = 1;
        }
        else if (wave == 2)
        {
            y = 2;
        }
        else if (wave == 3)
        {
            y = 3;
        }
        else if (wave % 9 == 0)
        {
            x = 2;
            y = 3;
        }
        else 
        {
            y = 4;
        }
        random_enemy = Random.Range(x, y);
        // Picks one of the five spawn points, index 0 to 4.
        random_spawn_point = Random.Range(0, 5);
        // Index 2 is spawned turned 180 degrees about x and z, and every other index is spawned
        // unrotated.
        if (random_enemy == 2)
        {
            x_rotation = 180;
            z_rotation = 180;
        }
        else
        {
            x_rotation = 0;
            z_rotation = 0;
        }
        Instantiate(Enemies[random_enemy], SpawnPoints[random_spawn_point].transform.position, Quaternion.Euler(x_rotation, 0, z_rotation));
    }

    public virtual void CreateBigEnemy()
    {
        Instantiate(NewBigEnemy, BigEnemySpawnPoint.position, BigEnemySpawnPoint.rotation);
    }
}
