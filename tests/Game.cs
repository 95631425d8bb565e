using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Engine state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    static readonly StringWriter output = new StringWriter();

    /// <summary>Fresh saved state with the given keys set, then the scene, as the start loads it.</summary>
    public static void Start(string scene, params (string key, int value)[] prefs)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        MenuManager.selectedCharacterIndex = MenuManager.selectedWeaponIndex = 0;
        GameConstants.GameOver = GameConstants.MainMenuTutorial = false;
        Time.timeScale = 1;
        Console.SetOut(output);
        Scenes.Register();
        Scenes.Load(scene);
    }

    /// <summary>What the game printed since the last call.</summary>
    public static string Printed()
    {
        string printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }

    public static GameObject Obj(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);
    public static bool Shown(string name) => Obj(name)?.activeInHierarchy == true;
    public static T Get<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    public static T[] All<T>() => Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToArray();
    public static int Count(string text, string part) => text.Split(part).Length - 1;
    public static float Distance(Component a, Component b) => (a.transform.position - b.transform.position).magnitude;
}
