/*
 * Chooses which character model is active. Awake resets the time scale to 1 and shows the
 * character selected in the menu. SpawnPlayer hides every entry in Players, shows the one at idx
 * and passes its Animator to playerAnimator. OnEnable registers this instance with the
 * GameManager, which the property looks up from GameManager.Instance when it is first needed.
 */
using GameDataEditor;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;


public class PlayerController : MonoBehaviour
{

    // Player Data
    public int m_playerIndex;

    [Header("Players")]
    public GameObject[] Players;

    [Header("References")]
    public Transform m_avatarRoot;
    public Transform m_distanceLight;

    public PlayerMovement m_playerMovement;

    public PlayerAnimationController playerAnimator;
    public PlayerShooting playerShooting;

    GameManager gameManager;

    public GameManager GameManager
    {
        get
        {
            if (gameManager.IsNull())
            {
                gameManager = GameManager.Instance;
            }
            return gameManager;
        }
    }

    void OnEnable()
    {
        GameManager.playerController = this;
    }


    private void Awake()
    {

        // The time scale is reset here because PlayerHealth.onDeath leaves it at 0.5.
        Time.timeScale = 1f;
        m_playerIndex = MenuManager.selectedCharacterIndex;
        SpawnPlayer(m_playerIndex);
   
    }

   

    // Spawns the Player
    public void SpawnPlayer(int idx)
    {

        for (int i=0; i<(Players.Length);i++)
        {
            Players[i].SetActive(false);
        }
        // idx must be a valid index into Players, or this line throws.
        Players[idx].SetActive(true);
        playerAnimator.setAnimator(Players[idx].GetComponent<Animator>());
        
    }

    public void SwitchPlayer(int playerIdx)
    {
        SpawnPlayer(playerIdx);
    }

   


}
