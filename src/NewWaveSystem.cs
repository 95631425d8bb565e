/*
 * Keeps a wave of enemies going: Start spawns a copy of enemyPrefab at each spawn point, and each
 * reported death counts down to the next wave. In the tutorial, deaths while FiringEnemy is
 * switched off go to TutorialManager instead and are not counted.
 */
using UnityEngine;

public class NewWaveSystem : MonoBehaviour
{
    static NewWaveSystem _instance;
    public static NewWaveSystem instance
    {
        get
        {
            if (!_instance) _instance = FindObjectOfType<NewWaveSystem>();
            return _instance;
        }
    }

    public GameObject enemyPrefab;
    public Transform[] spawnPoints;

    int enemiesLeft;

    void Start()
    {
        spawnWave();
    }

    // One enemy at each spawn point.
    void spawnWave()
    {
        enemiesLeft = spawnPoints.Length;
        foreach (Transform point in spawnPoints)
        {
            Instantiate(enemyPrefab, point.position, point.rotation);
        }
    }

    public void onEnemyDeath()
    {
        // In the tutorial the idle enemy dies while the attacking one is still hidden.
        TutorialManager tutorial = TutorialManager.instance;
        if (tutorial && !tutorial.FiringEnemy.activeSelf)
        {
            tutorial.notifyIdleEnemyDied();
            return;
        }

        // With three spawn points, the third death brings the count to zero and spawns three more.
        enemiesLeft--;
        if (enemiesLeft <= 0)
        {
            spawnWave();
        }
    }
}
