using UnityEngine;

public class CoinsAndGemsCollector : MonoBehaviour
{
    static CoinsAndGemsCollector _instance;
    public static CoinsAndGemsCollector instance
    {
        get
        {
            if (!_instance) _instance = FindObjectOfType<CoinsAndGemsCollector>();
            return _instance;
        }
    }

    // A picked-up coin goes straight into the saved balance that the weapon shop spends.
    public void addCoin()
    {
        PlayerPrefs.SetInt(GameConstants.Coins, PlayerPrefs.GetInt(GameConstants.Coins, 0) + 1);
        PlayerPrefs.Save();
    }
}
