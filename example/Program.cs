using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.CrossPlatformInput;
using Object = UnityEngine.Object;

/// <summary>
/// Does the engine's part: loads the splash scene, runs frames at a fixed step and turns the
/// player's commands, one a line on standard input, into clicks, keys and joystick moves.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.LoadScene("Splash");
        Host.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line);
            try
            {
                Run(words);
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
            {
                Console.WriteLine("bad command: " + line);
            }
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "click":
                Click(words[1]);
                break;
            case "axis":
                CrossPlatformInputManager.SetAxis("Horizontal", Number(words[1]));
                CrossPlatformInputManager.SetAxis("Vertical", Number(words[2]));
                break;
            case "key":
                Host.PressKey(Enum.Parse<KeyCode>(words[1]));
                Host.Frame();
                break;
            case "wait":
                Host.Run(Number(words[1]));
                break;
            case "look":
                Look();
                break;
            default:
                Console.WriteLine("unknown command: " + words[0] + " (click NAME, axis H V, key NAME, wait SECONDS, look)");
                break;
        }
    }

    /// <summary>Clicks the active button of that name if it and its canvas groups are interactable.</summary>
    public static bool Click(string name)
    {
        Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name);
        if (button == null)
            Console.WriteLine("no button " + name + " on screen");
        else if (!Interactable(button))
            Console.WriteLine(name + " is not interactable");
        else
        {
            button.onClick.Invoke();
            Host.Frame();
            return true;
        }
        return false;
    }

    static bool Interactable(Button button) => button.interactable && !InGroup(button, g => !g.interactable);

    /// <summary>Hidden by a canvas group faded out, as the HUD is while paused.</summary>
    static bool Faded(Component c) => InGroup(c, g => g.alpha == 0);

    /// <summary>Whether a canvas group on the object or a parent matches.</summary>
    static bool InGroup(Component c, Func<CanvasGroup, bool> match)
    {
        for (Transform t = c.transform; t; t = t.parent)
            if (t.GetComponent<CanvasGroup>() is CanvasGroup g && match(g)) return true;
        return false;
    }

    static readonly string[] WorldTags = { Tags.BreakableBuilding, Tags.UnBreakableBuilding, Tags.Prop, Tags.Enemy };

    /// <summary>Prints what the screen shows: the menus and popups opened, texts, image fills and
    /// buttons, then the monsters, buildings, props and enemies in the world.</summary>
    public static void Look()
    {
        Console.WriteLine("scene " + Host.scene);
        foreach (Transform t in Object.FindObjectsOfType<Transform>().Where(t => t.name == t.tag + "(Clone)"))
            Console.WriteLine("  screen " + t.tag);
        foreach (Text t in Object.FindObjectsOfType<Text>().Where(t => !Faded(t)))
            Console.WriteLine($"  text {t.name}: {t.text}");
        foreach (Image i in Object.FindObjectsOfType<Image>().Where(i => !i.GetComponent<Button>() && !Faded(i)))
            Console.WriteLine($"  image {i.name}: {i.fillAmount:0.00}");
        foreach (Button b in Object.FindObjectsOfType<Button>().Where(b => !Faded(b)))
            Console.WriteLine($"  button {b.name}{(Interactable(b) ? "" : " (not interactable)")}");
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
            if (t.GetComponent<ThirdPersonCharacter>())
                Console.WriteLine($"  player {t.name}: {t.position} heading {t.eulerAngles.y:0}");
            else if (WorldTags.Contains(t.tag))
                Console.WriteLine($"  world {t.name} ({t.tag}): {t.position}");
    }
}
