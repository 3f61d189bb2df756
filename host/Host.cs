// The start: does the engine's part in place of Unity. It registers the scene builders, loads the
// menu, runs frames and turns typed lines into clicks, collisions and waits.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main calls Start once and then passes each console line to Execute until it returns false. Every
/// command except show, wait, quit and an empty line is followed by exactly one simulated frame.
/// </summary>
public static class Host
{
    /// <summary>A typed line that can't be carried out.</summary>
    public class Usage : Exception
    {
        public Usage(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Seconds of game time per simulated frame. For example, "wait 1" runs round(1 / 0.02) = 50
    /// frames, and "wait 0.005" rounds to zero frames.
    /// </summary>
    public const float Frame = 0.02f;

    static void Main(string[] args)
    {
        try
        {
            Start(args);
        }
        catch (Usage e)
        {
            // Bad start arguments print the usage text and end the program before any console line
            // is read.
            Console.WriteLine(e.Message);
            return;
        }
        // ReadLine gives null once input is closed, and that null is treated as "quit", so
        // OnApplicationQuit still runs once before the program ends.
        while (Execute(Console.ReadLine() ?? "quit"))
        {
        }
    }

    /// <summary>Settings: --data DIR, --development, --bundle ID. Loads the menu and brings it to life.</summary>
    public static void Start(params string[] args)
    {
        // These defaults are set before the arguments are parsed, so --data and --bundle override
        // them.
        Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".derby");
        Application.bundleIdentifier = "com.evrotro.derbyarena";
        Debug.isDebugBuild = false;
        // A flag that takes a value consumes it with ++i. If such a flag is the last argument, it
        // falls through to the else and ends with the usage message, and so does any unknown word.
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length) Application.persistentDataPath = args[++i];
            else if (args[i] == "--bundle" && i + 1 < args.Length) Application.bundleIdentifier = args[++i];
            else if (args[i] == "--development") Debug.isDebugBuild = true;
            else throw new Usage("usage: host [--data DIR] [--development] [--bundle ID]");
        }
        // The builders must be registered before LoadScene, because the scene name is looked up
        // only when the load runs. All four arena names share one builder.
        SceneManager.builders["menu"] = Scenes.Menu;
        foreach (string arena in new[] { "game", "game2", "game3", "game4" })
            SceneManager.builders[arena] = Scenes.Arena;
        // LoadScene only records the name. The first RunFrame builds the menu at its end, and the
        // second frame wakes and starts the new objects (Awake, OnEnable, Start, Update).
        SceneManager.LoadScene("menu");
        EngineLoop.RunFrame(Frame);
        EngineLoop.RunFrame(Frame);
    }

    /// <summary>Carries out one typed line; false once the host should end.</summary>
    public static bool Execute(string line)
    {
        // Runs of spaces give no empty words, so a blank line becomes an empty array, and
        // FirstOrDefault then returns null.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    // An empty line does nothing, and no frame runs for it.
                    return true;
                case "quit":
                    EngineLoop.Quit();
                    return false;
                case "show":
                    Show();
                    return true;
                case "wait":
                    // Runs the frames here and returns, so no extra frame follows. A zero or
                    // negative number runs no frames.
                    for (int i = (int)Math.Round(Number(words, 1) / Frame); i > 0; i--) EngineLoop.RunFrame(Frame);
                    return true;
                case "ram":
                    Ram((int)Number(words, 1), (int)Number(words, 2), Number(words, 3));
                    break;
                case "meteor":
                    Meteor((int)Number(words, 1));
                    break;
                default:
                    Click(words);
                    break;
            }
            // Runs one frame after ram, meteor or a click. A scene load or object start asked for
            // by that action is therefore carried out before the next line is read.
            EngineLoop.RunFrame(Frame);
        }
        catch (Usage e)
        {
            // Both kinds of failure only print a message, and the host keeps reading lines. Usage
            // errors come from this class; any other exception comes from the game code it called.
            Console.WriteLine("cannot: " + e.Message);
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
        }
        return true;
    }

    static float Number(string[] words, int index)
    {
        // The word at index must parse as a float. If it is missing or unreadable, the error names
        // the command and the position, for example "ram needs a number as value 3".
        if (index >= words.Length || !float.TryParse(words[index], out float value))
            throw new Usage(words[0] + " needs a number as value " + index);
        return value;
    }

    static IEnumerable<Component> ShownComponents()
    {
        // Yields components in the order EngineLoop made their objects, skipping inactive objects.
        // A first match is therefore the earliest-made shown object.
        return EngineLoop.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Component>());
    }

    static T Shown<T>()
    {
        // Returns null when nothing shown has a component of type T.
        return ShownComponents().OfType<T>().FirstOrDefault();
    }

    /// <summary>What a button's click does: Target is a component type on a shown object, or an object's name.</summary>
    static void Click(string[] words)
    {
        // "Target.Method" must split into exactly two parts. "quit.now.please" and "hello" both
        // give the unknown-command message.
        string[] parts = words[0].Split('.');
        if (parts.Length != 2)
            throw new Usage("unknown command " + words[0] + " (Target.Method [value], wait, ram, meteor, show, quit)");
        // First looks for a shown component whose type name matches. Only for SetActive does it
        // fall back to a GameObject found by name, and that object may be hidden. For example,
        // "warning.SetActive true" shows the hidden warning window.
        object target = (object)ShownComponents().FirstOrDefault(c => c.GetType().Name == parts[0])
            ?? (parts[1] == "SetActive" ? EngineLoop.objects.FirstOrDefault(go => go.name == parts[0]) : null)
            ?? throw new Usage("nothing shown is " + parts[0]);
        // Takes the first public method with this name and the expected parameter count: none when
        // no value is typed, one when any value is typed. Words after the second are ignored.
        MethodInfo method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == Math.Min(words.Length - 1, 1))
            ?? throw new Usage(parts[0] + " has no method " + parts[1] + (words.Length > 1 ? " taking a value" : " without a value"));
        object[] values = null;
        if (words.Length > 1)
        {
            Type type = method.GetParameters()[0].ParameterType;
            // Only int and bool parameters can be given. "3" fills an int, and "true" or "False"
            // fills a bool; anything else, including a float parameter, is refused.
            if (type == typeof(int) && int.TryParse(words[1], out int number)) values = new object[] { number };
            else if (type == typeof(bool) && bool.TryParse(words[1], out bool flag)) values = new object[] { flag };
            else throw new Usage(words[0] + " takes a value of type " + type.Name);
        }
        // DoNotWrapExceptions lets an exception thrown by the game method reach Execute's catch as
        // itself, not as a TargetInvocationException.
        method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, values, null);
    }

    static CarInList Car(int index)
    {
        // Only the arena scenes make a GameManager. The index counts into carList as it stands
        // now.
        GameManager gameManager = Shown<GameManager>() ?? throw new Usage("no arena is loaded");
        if (index < 0 || index >= gameManager.carList.Count)
            throw new Usage("no car " + index + " in the match");
        return gameManager.carList[index];
    }

    /// <summary>Car A strikes car B, which stands still, at the given speed.</summary>
    static void Ram(int a, int b, float speed)
    {
        GameObject striker = Car(a).GO, struck = Car(b).GO;
        // Sets the striker's velocity along its own forward axis and stops the struck car. It then
        // sends OnTriggerEnter with the struck car's collider to the attack child, just as a
        // physics overlap would. No frame runs in between, so the handler sees exactly these
        // velocities.
        striker.GetComponent<Rigidbody>().velocity = striker.transform.forward * speed;
        struck.GetComponent<Rigidbody>().velocity = Vector3.zero;
        striker.transform.GetComponentInChildren<PlayerAttak>().gameObject.SendMessage("OnTriggerEnter", struck.GetComponent<Collider>());
    }

    /// <summary>The meteor now falling lands on car N, and on the ground beside it.</summary>
    static void Meteor(int index)
    {
        GameObject car = Car(index).GO;
        Meteorite meteor = Shown<Meteorite>() ?? throw new Usage("no meteor is falling");
        // First tells the falling meteor that it hit the car, then tells the ground that the
        // meteor reached it.
        meteor.gameObject.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        Shown<meteorSound>().gameObject.SendMessage("OnTriggerEnter", meteor.GetComponent<Collider>());
    }

    /// <summary>Each shown text, slider, button and image (with its colour), by object name.</summary>
    static void Show()
    {
        // Only active objects are listed. Empty or disabled texts and disabled images are skipped.
        foreach (GameObject go in EngineLoop.objects.Where(go => go.activeInHierarchy))
        {
            foreach (Text text in go.GetComponents<Text>().Where(t => t.enabled && t.text != ""))
                Console.WriteLine(go.name + ": " + text.text);
            foreach (Slider slider in go.GetComponents<Slider>())
                Console.WriteLine(go.name + ": " + slider.value + "/" + slider.maxValue);
            foreach (Button button in go.GetComponents<Button>())
                Console.WriteLine(go.name + (button.interactable ? " [pressable]" : " [locked]"));
            foreach (Color c in go.GetComponents<Image>().Where(i => i.enabled).Select(i => i.color))
                Console.WriteLine(FormattableString.Invariant($"{go.name}: image ({c.r}, {c.g}, {c.b}, {c.a})"));
        }
    }
}
