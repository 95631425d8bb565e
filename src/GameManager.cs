/*
 * Lazily finds the scene's GameManager, which exposes the player object through the
 * PlayerController assigned to it.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    static GameManager _instance;
    public static GameManager Instance
    {
        get
        {
            if (!_instance) _instance = FindObjectOfType<GameManager>();
            return _instance;
        }
    }

    // Registered by PlayerController.OnEnable.
    public PlayerController playerController;

    public GameObject Player
    {
        // Throws while no controller is assigned.
        get { return playerController.gameObject; }
    }
}
