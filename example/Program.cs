// The start: registers the scenes, loads "MainMenu" and plays commands read from standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
    /// <summary>
    /// Printed by the default case, that is for any first word that is not a command.
    /// </summary>
    const string Help = "commands: click OBJECT METHOD [N] | axis NAME VALUE | key NAME | wait SECONDS | show [OBJECT] | scene NAME";

    public static void Main()
    {
        Scenes.Register();
        Scenes.Load("MainMenu");
        // Runs until standard input ends; each line is one command.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // Repeated spaces give no empty words, so "  wait   1 " is two words.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length > 0) Run(words);
            }
            catch (Exception e)
            {
                // A missing word, an unknown object or a number that fails to parse is reported,
                // and the next line still runs.
                Console.WriteLine($"? {line}: {e.Message}");
            }
        }
        // As quitting does.
        PlayerPrefs.Save();
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            // Words after the method become int arguments, so "click OBJECT METHOD 3" looks for a
            // METHOD(int) overload.
            case "click": Click(Find(words[1]), words[2], words.Skip(3).Select(w => (object)int.Parse(w)).ToArray()); break;
            case "axis": CrossPlatformInputManager.SetAxis(words[1], float.Parse(words[2])); break;
            // GetKeyUp sees a released key only once the next frame starts, so one frame runs at
            // once.
            case "key": Input.ReleaseKey(Enum.Parse<KeyCode>(words[1])); Engine.Frame(); break;
            case "wait": Engine.Wait(float.Parse(words[1])); break;
            case "show":
                // Without a name, every root object prints with its subtree.
                foreach (var obj in words.Length > 1 ? new[] { Find(words[1]) } : Engine.Objects.Where(o => o.transform.parent == null).ToArray())
                    Show(obj.transform, "");
                break;
            case "scene": Scenes.Load(words[1]); break;
            default: Console.WriteLine(Help); break;
        }
    }

    /// <summary>A button press: the public method of the object's component that has it.</summary>
    static void Click(GameObject obj, string method, object[] args)
    {
        var types = args.Select(a => a.GetType()).ToArray();
        // Parameter types must match exactly; the first component that has such a public method
        // gets the call.
        var target = obj.GetComponents<MonoBehaviour>().FirstOrDefault(c => c.GetType().GetMethod(method, types) != null)
            ?? throw new ArgumentException($"no method {method} on {obj.name}");
        target.GetType().GetMethod(method, types).Invoke(target, args);
    }

    /// <summary>
    /// Only active objects match; among equal names the earliest in Engine.Objects wins.
    /// </summary>
    static GameObject Find(string name) =>
        Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy) ?? throw new ArgumentException($"no active object {name}");

    static void Show(Transform t, string indent)
    {
        // An inactive object hides its whole subtree, even active children.
        if (!t.gameObject.activeSelf) return;
        var text = t.GetComponent<Text>();
        var slider = t.GetComponent<Slider>();
        // A Text adds its quoted text, otherwise a Slider adds its value, so a value of 100 prints
        // as 100.00.
        Console.WriteLine($"{indent}{t.gameObject.name} {t.position}" + (text ? $" \"{text.text}\"" : slider ? $" {slider.value:0.00}" : ""));
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
    }
}
