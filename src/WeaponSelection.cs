/*
 * The weapon-pick panel. Each weapon button calls onClickGunButton with its index, which moves the
 * glow, shows that weapon's specs, and shows Play, or Buy with a coin price, depending on
 * ownership stored in PlayerPrefs under GameConstants.Weapon plus the index. Buying spends
 * MenuManager.coins, writes both the ownership flag and the balance, and refreshes the lock icons
 * through checkLockedWeapon. Enabling the panel resets it to weapon 0. The selected index goes to
 * MenuManager.selectedWeaponIndex on Play or when switching to character selection.
 */
using UnityEngine;
using UnityEngine.UI;
public class WeaponSelection : MonoBehaviour
{
    #region Variable Definition
    /// <summary>
    /// weaponSpecs, Locks, SelectionGlow, weaponPrices and weaponNames are read with the same
    /// index. turnSpecsOn loops over SelectionGlow.Length and checkLockedWeapon over
    /// weaponSpecs.Length, so the arrays need equal lengths.
    /// </summary>
    public GameObject[] weaponSpecs;
    public GameObject[] Locks;
    public GameObject[] SelectionGlow;
    public GameObject playButton;
    public GameObject buyButton;
    public Text Price;
    public Text Name;
    public Text coinText;
    public Text gemText;

    /// <summary>
    /// Coin cost per weapon index. Weapon 0 is free and marked owned by MenuManager.Start.
    /// </summary>
    int[] weaponPrices = new int[] { 0, 50, 60, 70, 80, 90, 100 };
    string[] weaponNames = new string[] { "SOFT BULLET", "SQUIRT 222", "SOAKER 9MM", "STEAM PUNK", "TACTICOOL", "SHARK 47", "X-SHOT" };

    int index;
    #endregion

    #region Inbuilt Functions
    private void OnEnable()
    {
        initialize();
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
    private void temp()
    {
    }
    public void onClickGunButton(int ind)
    {
        // Stores the index so that later onBuy, onPlay or onClickCharacter calls act on this
        // weapon.
        index = ind;
        turnGlowOn(index);
        turnSpecsOn(index);
        Name.text = weaponNames[index];

        if (PlayerPrefs.GetInt(GameConstants.Weapon + index, 0) == 0)
        {
            playButton.SetActive(false);
            buyButton.SetActive(true);
            Price.gameObject.SetActive(true);
            Price.text = weaponPrices[index].ToString() + " COINS";
        }
        else
        {
            Price.gameObject.SetActive(false);
            playButton.SetActive(true);
            buyButton.SetActive(false);
        }
    }

    public void onClickCharacter()
    {
        MenuManager.instance.goToCharacterSelection();
        // A locked weapon falls back to index 0, so character selection never carries an unowned
        // weapon.
        if (PlayerPrefs.GetInt(GameConstants.Weapon + index.ToString(), 0) == 0)
        {
            MenuManager.selectedWeaponIndex = 0;
        }
        else
        {
            MenuManager.selectedWeaponIndex = index;
        }
    }

    private void turnGlowOn(int SelectIndex)
    {
        for (int i = 0; i < SelectionGlow.Length; i++)
        {
            SelectionGlow[i].SetActive(false);
        }

        SelectionGlow[SelectIndex].SetActive(true);
    }

    private void turnSpecsOn(int SelectIndex)
    {
        for (int i = 0; i < SelectionGlow.Length; i++)
        {
            weaponSpecs[i].SetActive(false);
        }
        weaponSpecs[SelectIndex].SetActive(true);
    }

    /// <summary>
    /// Shows a lock icon on every weapon whose stored flag is 0 or missing.
    /// </summary>
    private void checkLockedWeapon()
    {
        for (int i = 0; i < weaponSpecs.Length; i++)
        {
            if (PlayerPrefs.GetInt(GameConstants.Weapon + i, 0) == 0)
            {
                Locks[i].SetActive(true);
            }
            else
            {
                Locks[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Play is shown and Buy hidden: weapon 0 is marked owned in MenuManager.Start.
    /// </summary>
    public void initialize()
    {
        index = 0;
        turnGlowOn(0);
        turnSpecsOn(0);
        Name.text = weaponNames[0];
        Price.gameObject.SetActive(false);
        playButton.SetActive(true);
        buyButton.SetActive(false);
        checkLockedWeapon();

        updateUIOfGemsAndCoins();
    }

    public void updateUIOfGemsAndCoins()
    {
        coinText.text = PlayerPrefs.GetInt(GameConstants.Coins, 0).ToString();
        gemText.text = PlayerPrefs.GetInt(GameConstants.Gems, 0).ToString();
    }

    /// <summary>
    /// Makes no ownership check. It relies on Play being shown only for owned weapons.
    /// </summary>
    public void onPlay()
    {
        MenuManager.selectedWeaponIndex = index;
        MenuManager.instance.goToGamePlay();
    }

    public void onBuy()
    {
        if (PlayerPrefs.GetInt(GameConstants.Weapon + index, 0) == 0)
        {
            // Example: with 75 coins, buying index 2 (price 60) leaves 15. With 40 coins, the
            // store opens instead.
            if (MenuManager.coins >= weaponPrices[index])
            {
                PlayerPrefs.SetInt(GameConstants.Weapon + index, 1);
                MenuManager.coins = MenuManager.coins - weaponPrices[index];
                // The label refresh below reads PlayerPrefs, so it depends on this write.
                PlayerPrefs.SetInt(GameConstants.Coins, MenuManager.coins);

                Price.gameObject.SetActive(false);
                buyButton.SetActive(false);
                playButton.SetActive(true);

                updateUIOfGemsAndCoins();
                // Re-checks every lock so the weapon just bought loses its lock icon.
                checkLockedWeapon();
            }
            else
            {
                MenuManager.instance.goToStore();
                Debug.Log("You dont have enough money Gems to unlock the characters");
            }

        }
    }
    #endregion
}
