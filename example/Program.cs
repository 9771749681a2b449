/*
 * Drives the game from standard input. Main registers the scenes and loads the map. Then, for each
 * input line, it runs Command, Frames and PrintScreen in that order, stopping at end of input or
 * once the host reports a quit. Command finds its targets among the host's live objects through
 * Find and Shown. Every click goes through Click, which refuses hidden objects and disabled
 * buttons before any handler runs.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The host: loads the map scene, then delivers one typed click or key a line, runs about 1.5 s of
/// frames and prints the screen as text.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        EngineHost.Load(Scenes.Map);
        // The first frames and print happen before any input is read, so the opening map screen is
        // shown even when input is empty.
        Frames();
        PrintScreen();
        string line;
        // HasQuit is checked before reading, so a quit caused by the previous command ends the
        // loop without waiting for another line.
        while (!EngineHost.HasQuit && (line = Console.ReadLine()) != null)
        {
            // Echoes the command so each printed screen follows the line that caused it.
            Console.WriteLine("> " + line);
            Command(line);
            Frames();
            PrintScreen();
        }
    }

    public static void Frames()
    {
        // Ninety steps of 1/60 each add up to the 1.5 s that pass between a command and the
        // printed screen.
        for (int frame = 0; frame < 90; frame++)
            EngineHost.Step(1f / 60);
    }

    /// <summary>
    /// Delivers the command's click or key to the handler that the scene would wire.
    /// </summary>
    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing second word leaves the number empty, so "mission" alone looks up an object
        // named just Mission.
        string number = words.Length > 1 ? words[1] : "";
        // Both targets are looked up once, before the switch. Either is null when no live object
        // carries it, and the cases gated on it then print the nothing-to-click message.
        MapScreenController map = Find<MapScreenController>();
        UnitActionsButtons battle = Find<UnitActionsButtons>();
        switch (words.Length > 0 ? words[0] : "")
        {
            case "next": Click(map, () => map.OnButtonNextZone()); break;
            case "prev": Click(map, () => map.OnButtonPreviousZone()); break;
            // Shown runs twice: once to gate the click and again inside the handler to reach the
            // button's component.
            case "mission": Click(Shown("Mission" + number), () => Shown("Mission" + number).GetComponent<LocationButton>().OnPress()); break;
            case "old": Click(Shown("MissionNew" + number), () => Shown("MissionNew" + number).GetComponent<LocationButtonNew>().OnPress()); break;
            case "close": Click(map, () => map.CloseObjectivesUI()); break;
            // Starting is gated on the objectives panel being open rather than on the map, so it
            // does nothing unless the panel's animator is in its appear state.
            case "start": Click(OpenObjectives(), () => map.OnButtonStartMission()); break;
            case "outro": Click(map, () => map.LoadOutro()); break;
            case "attack": Click(Shown("ButtonAttack"), () => battle.OnSelectAttack()); break;
            case "defend": Click(Shown("ButtonDefense"), () => battle.OnSelectDefense()); break;
            case "toggle":
                Click(Shown("AttackBaseToggle"), () =>
                {
                    // The toggle's value is flipped before the battle handler runs, as a real
                    // click on the toggle would do first.
                    Toggle toggle = Shown("AttackBaseToggle").GetComponent<Toggle>();
                    toggle.isOn = !toggle.isOn;
                    battle.OnToggleAttackBase();
                });
                break;
            case "esc": EngineHost.PressKey(KeyCode.Escape); break;
            case "win":
                // Stands in for the battle, which this code does not hold.
                Click(GameModel.LocationInfo == null ? null : battle, () =>
                {
                    // Completion is marked before the map reloads, so the map comes back with the
                    // new star counted.
                    GameModel.LocationInfo.IsCompleted = true;
                    GameModel.LocationInfo.OnLogLevelComplete();
                    SceneManager.LoadScene(Scenes.Map);
                });
                break;
            default: Console.WriteLine("Unknown command: " + line + " (next, prev, mission N, old N, close, start, outro, attack, defend, toggle, esc, win)"); break;
        }
    }

    public static void PrintScreen()
    {
        Console.WriteLine("== " + SceneManager.GetActiveScene().name);
        foreach (GameObject gameObject in EngineHost.LiveObjects())
        {
            if (!gameObject.activeInHierarchy)
                continue;
            // Each ancestor adds two spaces, so an object under a parent and a grandparent starts
            // four spaces in.
            string line = "";
            for (Transform parent = gameObject.transform.parent; parent != null; parent = parent.parent)
                line += "  ";
            line += gameObject.name;
            TextMeshProUGUI textMesh = gameObject.GetComponent<TextMeshProUGUI>();
            Text text = gameObject.GetComponent<Text>();
            Image image = gameObject.GetComponent<Image>();
            Animator animator = gameObject.GetComponent<Animator>();
            Button button = gameObject.GetComponent<Button>();
            if (textMesh != null)
                line += " \"" + textMesh.text + "\" size " + textMesh.fontSize;
            if (text != null)
                line += " \"" + text.text.Replace(Environment.NewLine, "") + "\"";
            if (image != null)
                line += " sprite " + (image.sprite == null ? "none" : image.sprite.name) + " " + image.color;
            if (animator != null)
                line += " state " + animator.CurrentState;
            if (button != null)
                line += button.enabled ? " enabled" : " disabled";
            Console.WriteLine(line);
        }
    }

    /// <summary>
    /// The object of that name that is on screen and, if given, passes the check, or null.
    /// </summary>
    public static GameObject Shown(string name, Func<GameObject, bool> check = null)
    {
        // Objects are scanned in the host's order and the first active match wins. The check is
        // only called on objects that already match by name and are active.
        foreach (GameObject gameObject in EngineHost.LiveObjects())
            if (gameObject.name == name && gameObject.activeInHierarchy && (check == null || check(gameObject)))
                return gameObject;
        return null;
    }

    /// <summary>
    /// The objectives of a panel that last played its appear and not its close, or null.
    /// </summary>
    private static GameObject OpenObjectives()
    {
        return Shown("Objectives", objectives => objectives.transform.parent.GetComponent<Animator>().CurrentState == "ObjectivesUIAppear");
    }

    public static T Find<T>()
    {
        // Returns the component of type T from the first live object that has one, active or not,
        // in the host's order. When no object has one, it returns default, which is null for
        // reference types.
        foreach (GameObject gameObject in EngineHost.LiveObjects())
        {
            T component = gameObject.GetComponent<T>();
            if (component != null)
                return component;
        }
        return default(T);
    }

    /// <summary>
    /// A click reaches its handler only on an object on screen whose button, if any, is enabled.
    /// </summary>
    private static void Click(object target, Action handler)
    {
        // Accepts a component, a game object or null; anything else becomes null through the as
        // cast and counts as nothing to click.
        GameObject gameObject = target is Component component ? component.gameObject : target as GameObject;
        Button button = gameObject == null ? null : gameObject.GetComponent<Button>();
        if (gameObject == null || !gameObject.activeInHierarchy || (button != null && !button.enabled))
            Console.WriteLine("Nothing to click there.");
        else
            handler();
    }
}
