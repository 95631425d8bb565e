/*
 * Runs the main menu. It switches which panel GameObject is active, loads the gameplay or tutorial
 * scene, and holds static selection indices and currency balances that the selection panels read
 * and write. OnEnable loads coins and gems from PlayerPrefs into the statics. Start marks
 * character 0 and weapon 0 as owned, which the panels' initialize methods rely on when they show
 * Play without checking. Every goTo method routes through switchPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    #region Variable Declaration
    /// <summary>
    /// Cached reference. The instance getter searches the scene again whenever this is null or the
    /// object has been destroyed.
    /// </summary>
    static MenuManager _instance = null;
    /// <summary>
    /// Static fields keep their values after SceneManager.LoadScene replaces the menu scene.
    /// </summary>
    public static int selectedWeaponIndex;
    public static int selectedCharacterIndex;

    /// <summary>
    /// Runtime copies of the PlayerPrefs balances. The selection panels' buy methods update both
    /// these fields and PlayerPrefs.
    /// </summary>
    public static int coins;
    public static int gems;

    public GameObject MainMenu;
    public GameObject CharacterSelection;
    public GameObject WeaponSelection;
    public GameObject Store;
    public GameObject Loading;

    enum MenuPanel { MainMenu, CharacterSelection, WeaponSelection, Store, Loading, Tutorial };

    #endregion

    #region Instance
    public static MenuManager instance
    {
        get
        {
            if (!_instance) _instance = FindObjectOfType<MenuManager>();
            return _instance;
        }
    }
    #endregion

    #region Inbuilt Functions
    void Start()
    {
        // timeScale is global, so this restores normal time flow in case a previous scene left it
        // changed.
        Time.timeScale = 1.0f;

        switchPanel(MenuPanel.MainMenu);

        // The starting character and weapon are marked owned every time the menu starts.
        PlayerPrefs.SetInt(GameConstants.Character + 0, 1);
        PlayerPrefs.SetInt(GameConstants.Weapon + 0, 1);
    }

    /// <summary>
    /// OnEnable runs before Start, so the balances are loaded before any panel is shown.
    /// </summary>
    private void OnEnable()
    {
        coins = PlayerPrefs.GetInt(GameConstants.Coins, 0);
        gems = PlayerPrefs.GetInt(GameConstants.Gems, 0);
    }

    public void isclicking()
    {
        Debug.Log("is clicking");
    }

    /// <summary>
    /// Refreshes the gem and coin labels on both selection panels, for example after a store
    /// purchase.
    /// </summary>
    public void updateCoinsAndGemsUI()
    {
        CharacterSelection.GetComponent<CharacterSelection>().updateUIOfGemsAndCoins();
        WeaponSelection.GetComponent<WeaponSelection>().updateUIOfGemsAndCoins();
    }
    #endregion

    #region Custom Functions
    /// <summary>
    /// Most branches set all five panels explicitly. The Store branch only turns the store on and
    /// leaves the current panel active beneath it.
    /// </summary>
    void switchPanel(MenuPanel panel)
    {
        if (panel.Equals(MenuPanel.MainMenu))
        {
            MainMenu.SetActive(true);
            CharacterSelection.SetActive(false);
            WeaponSelection.SetActive(false);
            Loading.SetActive(false);
            Store.SetActive(false);
        }
        else if (panel.Equals(MenuPanel.CharacterSelection))
        {
            MainMenu.SetActive(false);
            CharacterSelection.SetActive(true);
            WeaponSelection.SetActive(false);
            Loading.SetActive(false);
            Store.SetActive(false);
        }
        else if (panel.Equals(MenuPanel.WeaponSelection))
        {
            MainMenu.SetActive(false);
            CharacterSelection.SetActive(false);
            WeaponSelection.SetActive(true);
            Loading.SetActive(false);
            Store.SetActive(false);
        }
        else if (panel.Equals(MenuPanel.Store))
        {
            Store.SetActive(true);
        }
        else if (panel.Equals(MenuPanel.Loading))
        {
            MainMenu.SetActive(false);
            CharacterSelection.SetActive(false);
            WeaponSelection.SetActive(false);
            Loading.SetActive(true);
            Store.SetActive(false);
            // While the tutorial key is 0 or missing, Play loads the tutorial scene instead of the
            // main scene.
            if (PlayerPrefs.GetInt(GameConstants.tutorial, 0) == 0)
            {
                SceneManager.LoadScene("tutorial");
            }
            else
            {
                SceneManager.LoadScene("001_Main");
            }

        }
        else if (panel.Equals(MenuPanel.Tutorial))
        {
            MainMenu.SetActive(false);
            CharacterSelection.SetActive(false);
            WeaponSelection.SetActive(false);
            Loading.SetActive(true);
            Store.SetActive(false);
            // Flags that the tutorial was opened from the main menu rather than from the Play
            // path.
            GameConstants.MainMenuTutorial = true;
            SceneManager.LoadScene("tutorial");
        }
    }

    public void goToCharacterSelection()
    {
        switchPanel(MenuPanel.CharacterSelection);
    }

    public void goToWeaponSelection()
    {
        switchPanel(MenuPanel.WeaponSelection);
    }

    public void goToGamePlay()
    {
        switchPanel(MenuPanel.Loading);
    }

    public void goToMainMenu()
    {
        switchPanel(MenuPanel.MainMenu);
    }

    public void goToStore()
    {
        switchPanel(MenuPanel.Store);
    }

    public void goToTutorial()
    {
        switchPanel(MenuPanel.Tutorial);
    }
    #endregion
}
