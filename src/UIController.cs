using UnityEngine;

public class UIController : MonoBehaviour
{
    static UIController _instance;
    public static UIController instance
    {
        get
        {
            if (!_instance) _instance = FindObjectOfType<UIController>();
            return _instance;
        }
    }

    public GameObject GOpanel;

    void Update()
    {
        // PlayerHealth.onDeath raises the flag; the game-over panel shows once and the flag is
        // cleared. RevivePlayer hides the panel again.
        if (GameConstants.GameOver)
        {
            GameConstants.GameOver = false;
            GOpanel.SetActive(true);
        }
    }
}
