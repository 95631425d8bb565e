/*
 * Lazily finds the scene's PowerUpManager, which holds the health kit object and destroys it on
 * request.
 */
using UnityEngine;

public class PowerUpManager : MonoBehaviour
{
    static PowerUpManager _instance;
    public static PowerUpManager instance
    {
        get
        {
            if (!_instance) _instance = FindObjectOfType<PowerUpManager>();
            return _instance;
        }
    }

    // -1 while nothing is spawned.
    public int spawnedIndex = -1;
    public GameObject HealthKit;

    public void destroyHealthKit()
    {
        Destroy(HealthKit);
    }
}
