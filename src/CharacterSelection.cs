/*
 * A menu panel for browsing character models, showing whether each one is owned and buying locked
 * ones with gems. Ownership is stored per character in PlayerPrefs under GameConstants.Character
 * plus the index: 1 means owned, and 0 or a missing key means locked. The gem balance lives in
 * MenuManager.gems and is copied back to PlayerPrefs after each purchase. Enabling the panel turns
 * on its camera and resets to character 0; onNext and onPrevious wrap the index and refresh the
 * Buy/Play state through checkLockedItem. The chosen index is handed to
 * MenuManager.selectedCharacterIndex when the player leaves for weapon selection or gameplay.
 */
using UnityEngine;
using UnityEngine.UI;
public class CharacterSelection : MonoBehaviour
{
    #region Variable Declaration
    /// <summary>
    /// Read with the same index as CharacterPrices and characterNameString, so all three arrays
    /// need the same length.
    /// </summary>
    public GameObject[] Characters;
    public GameObject characterCamera;
    public GameObject lockInfo;
    public Text characterName;
    public Text priceText;
    public GameObject PlayButton;
    public GameObject BuyButton;
    public Text coinText;
    public Text gemText;

    int index;
    /// <summary>
    /// Gem cost per character index. Index 0 costs nothing, and MenuManager.Start already marks it
    /// owned.
    /// </summary>
    int[] CharacterPrices = new int[] { 0, 20, 30, 40 };
    string[] characterNameString = new string[] { "GUS ACE", "MATT GUNN", "DAN OSCAR", "MR.BOOMBOOM" };
    #endregion

    #region Inbuilt Functions
    void Start()
    {

    }

    /// <summary>
    /// Runs each time MenuManager activates this panel, so the view always reopens on character 0.
    /// </summary>
    private void OnEnable()
    {
        characterCamera.SetActive(true);

        initialize();
    }

    /// <summary>
    /// The character camera is on only while this panel is active.
    /// </summary>
    private void OnDisable()
    {
        characterCamera.SetActive(false);
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            MenuManager.instance.goToMainMenu();
        }
    }
    #endregion

    #region Custom Functions
    public void onNext()
    {
        // Wraps forward. With four characters, index 3 becomes 4, which resets to 0.
        index++;
        if (index >= Characters.Length)
        {
            index = 0;
        }

        for (int i = 0; i < Characters.Length; i++)
        {
            Characters[i].SetActive(false);
        }
        Characters[index].SetActive(true);

        checkLockedItem(index);

        characterName.text = characterNameString[index];
    }

    public void onPrevious()
    {
        // Wraps backward. With four characters, index 0 becomes -1, which resets to 3.
        index--;
        if (index < 0)
        {
            index = Characters.Length - 1;
        }
        for (int i = 0; i < Characters.Length; i++)
        {
            Characters[i].SetActive(false);
        }
        Characters[index].SetActive(true);

        checkLockedItem(index);
        characterName.text = characterNameString[index];
    }

    public void onClickWeapon()
    {
        MenuManager.instance.goToWeaponSelection();
        // A locked character falls back to index 0, so weapon selection never carries an unowned
        // character.
        if (PlayerPrefs.GetInt(GameConstants.Character + index.ToString(), 0) == 0)
        {
            MenuManager.selectedCharacterIndex = 0;
        }
        else
        {
            MenuManager.selectedCharacterIndex = index;
        }
    }

    public void onClickBuy()
    {
        // Only a character that is not bought yet (value 0) can be bought
        if (PlayerPrefs.GetInt(GameConstants.Character + index, 0) == 0)
        {
            // Example: with 25 gems, buying index 1 (price 20) leaves 5. With 10 gems, the store
            // opens instead.
            if (MenuManager.gems >= CharacterPrices[index])
            {
                // Ownership and the reduced gem balance are both written to PlayerPrefs and saved,
                // so the purchase persists across sessions.
                PlayerPrefs.SetInt(GameConstants.Character + index, 1);
                PlayerPrefs.Save();
                MenuManager.gems = MenuManager.gems - CharacterPrices[index];
                PlayerPrefs.SetInt(GameConstants.Gems, MenuManager.gems);
                Debug.Log("index: " + GameConstants.Character + index + "  value: " + PlayerPrefs.GetInt(GameConstants.Character + index, 0));
                PlayerPrefs.Save();

                lockInfo.SetActive(false);

                BuyButton.SetActive(false);
                PlayButton.SetActive(true);

                // The labels read PlayerPrefs rather than the static balance, so they depend on
                // the Gems key written above.
                updateUIOfGemsAndCoins();
            }
            else
            {
                MenuManager.instance.goToStore();
                Debug.Log("You dont have enough money Gems to unlock the characters");
            }
        }
    }

    public void onClickPlay()
    {
        // Makes no ownership check. It relies on checkLockedItem showing Play only for owned
        // characters.
        MenuManager.selectedCharacterIndex = index;
        MenuManager.instance.goToGamePlay();
    }

    /// <summary>
    /// Hides every model and then shows only idx. idx must be a valid index into Characters.
    /// </summary>
    public void showCharacter(int idx)
    {
        for (int i = 0; i < Characters.Length; i++)
        {
            Characters[i].SetActive(false);
        }
        Characters[idx].SetActive(true);
    }

    /// <summary>
    /// Toggles the lock badge, Buy, Play and the price label according to the stored ownership flag
    /// for idx.
    /// </summary>
    public void checkLockedItem(int idx)
    {
        // A character that is not bought yet has the value 0
        if (PlayerPrefs.GetInt(GameConstants.Character + idx, 0) == 0)
        {
            lockInfo.SetActive(true);
            BuyButton.SetActive(true);
            PlayButton.SetActive(false);
            priceText.text = CharacterPrices[idx].ToString() + " GEMS";
        }
        else
        {
            lockInfo.SetActive(false);
            BuyButton.SetActive(false);
            PlayButton.SetActive(true);

        }
        Debug.Log("index: " + GameConstants.Character + idx + "  value: " + PlayerPrefs.GetInt(GameConstants.Character + idx, 0));
    }

    /// <summary>
    /// Skips checkLockedItem because character 0 is marked owned in MenuManager.Start, so lock and
    /// Buy are hidden and Play shown directly.
    /// </summary>
    public void initialize()
    {
        index = 0;
        showCharacter(0);

        lockInfo.SetActive(false);

        characterName.text = characterNameString[0];

        BuyButton.SetActive(false);
        PlayButton.SetActive(true);

        updateUIOfGemsAndCoins();
    }

    /// <summary>
    /// Shows the balances stored in PlayerPrefs, defaulting to 0 when a key is missing.
    /// </summary>
    public void updateUIOfGemsAndCoins()
    {
        coinText.text = PlayerPrefs.GetInt(GameConstants.Coins, 0).ToString();
        gemText.text = PlayerPrefs.GetInt(GameConstants.Gems, 0).ToString();
    }
    #endregion
}
