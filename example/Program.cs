/*
 * Runs the game as a text console: Main registers the scene builders, loads scene 0 and passes
 * each line of standard input to Run. The loop stops when input ends, when a line trims to quit,
 * or when Engine.QuitRequested is set. Run splits the line on spaces and dispatches on its first
 * word to an Engine call or a local helper. It then calls Engine.EndOfFrame, so destroyed objects
 * leave and a requested scene loads before the next line is read. An exception from any command is
 * printed with its message, and the loop carries on.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host: registers the scenes, loads the home scene, then runs one command a line from
/// standard input until its end, quit or Application.Quit. See README for the commands.
/// </summary>
public static class Program
{
    static readonly string[] screens = { "CrashedScreen", "PausedScreen", "HowToPlay", "PurchaseScreen", "MoreBalloonsScreen", "RateUsScreen", "LoadingGame", "LoadingWardrobe" };

    public static void Main()
    {
        Scenes.Register();
        Engine.Load(0);
        string line;
        // QuitRequested is tested before reading, so a quit asked for by the last command stops
        // the loop without waiting for more input.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    public static void Run(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0) return;
        switch (word[0])
        {
            case "frames": Engine.Frames(int.Parse(word[1])); break;
            // Every word between the command and the last one forms the axis name, so "axis Mouse
            // X 0.5" sets "Mouse X" to 0.5.
            case "axis": Engine.SetAxis(string.Join(" ", word[1..^1]), float.Parse(word[^1], CultureInfo.InvariantCulture)); break;
            case "key": Engine.PressKey(Enum.Parse<KeyCode>(word[1])); break;
            case "click": Click(Find(word[1]), word[2], word.Length > 3 ? word[3] : null); break;
            case "enter": Engine.Send(Find(word[1]), "OnTriggerEnter", ColliderOf(word[2])); break;
            case "stay": Engine.Send(Find(word[1]), "OnTriggerStay", ColliderOf(word[2])); break;
            case "exit": Engine.Send(Find(word[1]), "OnTriggerExit", ColliderOf(word[2])); break;
            case "hit": Engine.Send(Find(word[1]), "OnCollisionEnter", new Collision(Other(word[2]))); break;
            case "show": Show(); break;
            default: throw new ArgumentException("unknown command " + word[0]);
        }
        Engine.EndOfFrame();
    }

    // By name among the scene's objects, switched off or not.
    static GameObject Find(string name) =>
        Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);

    // By name or, failing that, by tag.
    static GameObject Other(string name) =>
        Engine.Objects.FirstOrDefault(o => o.name == name) ?? GameObject.FindGameObjectWithTag(name) ?? throw new ArgumentException("no object or tag " + name);

    static Collider ColliderOf(string name) =>
        Other(name).GetComponent<Collider>() ?? throw new ArgumentException(name + " has no collider");

    // As a UI button does: the public method on the object or on its first component that has it.
    static void Click(GameObject target, string method, string argument)
    {
        int count = argument == null ? 0 : 1;
        // The object itself is tried first, then its components in the order they were added. The
        // first one with a public method of that name and 0 or 1 parameters, to match the
        // argument, wins.
        foreach (object receiver in target.GetComponents<Component>().Prepend<object>(target))
        {
            MethodInfo m = receiver.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == count);
            if (m == null) continue;
            // The text argument is converted to the parameter's type, so "2" becomes the int 2 for
            // a method taking an int.
            object[] args = count == 0 ? new object[0] : new[] { Convert.ChangeType(argument, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
            // DoNotWrapExceptions lets the method's own exception reach Main with its message,
            // rather than a TargetInvocationException.
            m.Invoke(receiver, BindingFlags.DoNotWrapExceptions, null, args, null);
            return;
        }
        throw new ArgumentException(target.name + " has no method " + method);
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.Scene);
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            string text = go.GetComponent<UnityEngine.UI.Text>()?.text ?? go.GetComponent<TextMesh>()?.text;
            if (text != null) Console.WriteLine(go.name + ": " + text.Replace("\n", " "));
        }
        Console.WriteLine("screens on: " + string.Join(", ", screens.Where(s => Engine.Objects.Any(o => o.name == s && o.activeInHierarchy))));
    }
}
