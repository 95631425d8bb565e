/*
 * Drives the main menu through its public button handlers and judges the result by which named
 * objects are shown, the saved PlayerPrefs and what the game printed. Each test starts with
 * Game.Start, which wipes saved state and loads the scene, so no test depends on another; balances
 * and owned items are seeded as key and value pairs.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Looked up on each use, so they follow the menu of the scene the current test loaded.
    /// </summary>
    static MenuManager Menu => MenuManager.instance;
    static CharacterSelection Characters => Menu.CharacterSelection.GetComponent<CharacterSelection>();
    static WeaponSelection Weapons => Menu.WeaponSelection.GetComponent<WeaponSelection>();

    [Fact]
    public void MainMenuOpensWithItsBalancesTheStartersOwnedAndMusic()
    {
        // Nothing is seeded as owned, yet Character0 and Weapon0 read 1 after loading, and the
        // seeded balances are copied into MenuManager.
        Game.Start("MainMenu", (GameConstants.Coins, 7), (GameConstants.Gems, 3));

        Assert.True(Game.Shown("MainMenu"));
        Assert.False(Game.Shown("CharacterSelection") || Game.Shown("WeaponSelection") || Game.Shown("Store") || Game.Shown("Loading"));
        Assert.Equal((7, 3), (MenuManager.coins, MenuManager.gems));
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("Character0"), PlayerPrefs.GetInt("Weapon0")));
        Assert.Contains("BGSource plays BGSound", Game.Printed());
    }

    [Fact]
    public void CharacterBrowserWrapsBothWaysAndEscapeGoesBack()
    {
        Game.Start("MainMenu");
        Menu.goToCharacterSelection();
        Assert.True(Game.Shown("characterCamera"));

        // Back from the first character wraps to Character3; forward twice from there reaches
        // Character1, which is locked, so its price shows instead of the play button.
        Characters.onPrevious();
        Assert.True(Game.Shown("Character3") && !Game.Shown("Character0"));
        Assert.Equal("MR.BOOMBOOM", Characters.characterName.text);
        Characters.onNext();
        Assert.Equal("GUS ACE", Characters.characterName.text);
        Assert.True(Game.Shown("PlayButton") && !Game.Shown("BuyButton") && !Game.Shown("lockInfo"));
        Characters.onNext();
        Assert.Equal(("MATT GUNN", "20 GEMS"), (Characters.characterName.text, Characters.priceText.text));
        Assert.True(Game.Shown("lockInfo") && Game.Shown("priceText") && !Game.Shown("PlayButton"));

        // Escape is handled in a frame update, so a frame runs before checking; reopening the
        // browser shows the play button again, not the locked view it was left on.
        Input.ReleaseKey(KeyCode.Escape);
        Engine.Frame();
        Assert.True(Game.Shown("MainMenu") && !Game.Shown("CharacterSelection") && !Game.Shown("characterCamera"));
        Menu.goToCharacterSelection();
        Assert.True(Game.Shown("PlayButton") && !Game.Shown("BuyButton") && !Game.Shown("lockInfo"));
    }

    [Fact]
    public void BuyingACharacterSpendsGemsOnlyWhenThereAreEnough()
    {
        // With 25 gems Character2 can't be bought: the store opens over the browser and nothing is
        // spent. Character1 costs 20, leaving 25 - 20 = 5 in MenuManager, the prefs and the gem
        // text.
        Game.Start("MainMenu", (GameConstants.Gems, 25));
        Menu.goToCharacterSelection();
        Characters.onNext();
        Characters.onNext();
        Characters.onClickBuy();
        Assert.True(Game.Shown("Store") && Game.Shown("CharacterSelection"));
        Assert.Equal((25, 0), (PlayerPrefs.GetInt(GameConstants.Gems), PlayerPrefs.GetInt("Character2")));

        Characters.onPrevious();
        Characters.onClickBuy();
        Assert.Equal((5, 5, 1), (MenuManager.gems, PlayerPrefs.GetInt(GameConstants.Gems), PlayerPrefs.GetInt("Character1")));
        Assert.True(Game.Shown("PlayButton") && !Game.Shown("BuyButton") && !Game.Shown("lockInfo"));
        Assert.Equal("5", Characters.gemText.text);
    }

    [Fact]
    public void WeaponBrowserShowsGlowSpecsNamePriceAndLocks()
    {
        Game.Start("MainMenu");
        Menu.goToWeaponSelection();
        Assert.True(!Game.Shown("Lock0") && Game.Shown("Lock6"));

        // Weapon 3 is locked, so picking it moves the glow and spec there and shows buy with a 70
        // coin price; leaving and reopening the browser restores the play button.
        Weapons.onClickGunButton(3);
        Assert.True(Game.Shown("SelectionGlow3") && Game.Shown("weaponSpec3") && Game.Shown("buyButton"));
        Assert.False(Game.Shown("SelectionGlow0") || Game.Shown("weaponSpec0") || Game.Shown("playButton"));
        Assert.Equal(("STEAM PUNK", "70 COINS"), (Weapons.Name.text, Weapons.Price.text));
        Menu.goToMainMenu();
        Menu.goToWeaponSelection();
        Assert.True(Game.Shown("playButton") && !Game.Shown("buyButton"));

        Weapons.onClickGunButton(0);
        Assert.True(Game.Shown("playButton") && !Game.Shown("buyButton") && !Game.Shown("Price"));
    }

    [Fact]
    public void BuyingAWeaponSpendsCoinsOnlyWhenThereAreEnough()
    {
        // Weapon 4 costs more than 60 coins, so the store opens and its lock stays; weapon 1 costs
        // 50, leaving 60 - 50 = 10 saved and its lock hidden.
        Game.Start("MainMenu", (GameConstants.Coins, 60));
        Menu.goToWeaponSelection();
        Weapons.onClickGunButton(4);
        Weapons.onBuy();
        Assert.True(Game.Shown("Store") && Game.Shown("Lock4"));
        Assert.Equal(60, PlayerPrefs.GetInt(GameConstants.Coins));

        Weapons.onClickGunButton(1);
        Weapons.onBuy();
        Assert.Equal((10, 1), (PlayerPrefs.GetInt(GameConstants.Coins), PlayerPrefs.GetInt("Weapon1")));
        Assert.True(Game.Shown("playButton") && !Game.Shown("Lock1"));
        Assert.Equal("10", Weapons.coinText.text);
    }

    [Fact]
    public void ChoicesFallBackToZeroUnlessOwnedAndPlayStartsTheTutorialFirst()
    {
        // Leaving a browser on an unowned item stores 0 as the choice, while the owned Character2
        // is kept. With the tutorial pref unset, play shows Loading and, one frame later, the
        // tutorial scene.
        Game.Start("MainMenu", ("Character2", 1));
        Menu.goToCharacterSelection();
        Characters.onNext();
        Characters.onClickWeapon();
        Assert.Equal(0, MenuManager.selectedCharacterIndex);
        Weapons.onClickGunButton(5);
        Weapons.onClickCharacter();
        Assert.Equal(0, MenuManager.selectedWeaponIndex);

        Characters.onPrevious();
        Characters.onPrevious();
        Characters.onClickWeapon();
        Assert.Equal(2, MenuManager.selectedCharacterIndex);
        Weapons.onClickGunButton(0);
        Weapons.onPlay();
        Assert.True(Game.Shown("Loading"));
        Engine.Frame();
        Assert.NotNull(Game.Get<TutorialManager>());
    }

    [Fact]
    public void PlayStartsTheMainLevelOnceTheTutorialIsDone()
    {
        // With tutorial at 1, play goes straight to the main level, which has the wave system and
        // no tutorial manager.
        Game.Start("MainMenu", (GameConstants.tutorial, 1));
        Menu.goToCharacterSelection();
        Characters.onClickPlay();
        Engine.Frame();
        Assert.NotNull(Game.Get<NewWaveSystem>());
        Assert.Null(Game.Get<TutorialManager>());
    }

    [Fact]
    public void TutorialFromTheMenuAlwaysLoadsAndReturnsToTheMenu()
    {
        Game.Start("MainMenu", (GameConstants.tutorial, 1));
        // The menu opens the tutorial even when it is already done; switchScene from it returns to
        // the menu with MainMenuTutorial false.
        Menu.goToTutorial();
        Engine.Wait(0.04f);
        Assert.NotNull(Game.Get<TutorialManager>());

        Game.Get<TutorialUIManager>().switchScene();
        Engine.Frame();
        Assert.NotNull(Game.Get<MenuManager>());
        Assert.False(GameConstants.MainMenuTutorial);
    }

    [Fact]
    public void StoreOpensOverTheCurrentPanel()
    {
        Game.Start("MainMenu");
        Menu.goToWeaponSelection();
        Menu.goToStore();
        Assert.True(Game.Shown("Store") && Game.Shown("WeaponSelection"));
    }

    [Fact]
    public void SoundsAndMusicPlayOnlyWhileTheirSettingIsOn()
    {
        // Settings are read each time a sound is asked for, since they change here after loading.
        // With SFX on, five calls print on miscSource; the shot given loopSource isn't counted
        // there.
        Game.Start("MainMenu", (GameConstants.Music, 0), (GameConstants.SFX, 0));
        var sound = SoundManager.instance;
        sound.playButtonSound();
        sound.playerShotSound(sound.miscSource);
        Assert.DoesNotContain("[audio]", Game.Printed());

        PlayerPrefs.SetInt(GameConstants.SFX, 1);
        sound.playButtonSound();
        sound.playGunSelectionSound();
        sound.playCoinSound();
        sound.playHealSound();
        sound.playFireExtSound();
        sound.playerShotSound(sound.loopSource);
        Assert.Equal(5, Game.Count(Game.Printed(), "miscSource plays"));

        PlayerPrefs.SetInt(GameConstants.Music, 1);
        sound.playMenuBGMusic();
        Assert.True(sound.BGSource.isPlaying);
        sound.stopMenuBGMusic();
        Assert.False(sound.BGSource.isPlaying);

        // Refreshing reads the coin pref into the coin texts of both browsers.
        PlayerPrefs.SetInt(GameConstants.Coins, 9);
        Menu.updateCoinsAndGemsUI();
        Assert.Equal(("9", "9"), (Characters.coinText.text, Weapons.coinText.text));
    }
}
