/// <summary>
/// PlayerPrefs keys and the flags shared between scenes.
/// </summary>
public static class GameConstants
{
    public const string Character = "Character";
    public const string Weapon = "Weapon";
    public const string Coins = "Coins";
    public const string Gems = "Gems";
    public const string SFX = "SFX";
    public const string Music = "Music";
    public const string Vibration = "Vibration";
    public const string tutorial = "tutorial";

    // A bullet lives bulletRange / RangeDivider seconds.
    public const float RangeDivider = 10.0f;

    public static bool GameOver;
    public static bool MainMenuTutorial;
}
