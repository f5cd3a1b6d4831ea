using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine is static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with no prefs in the home scene, built by the example's builders, after its
/// first frame. The persistent object and the services' stand-ins carry over, as in one session.
/// </summary>
public abstract class GameTest
{
    readonly StringWriter printed = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(printed);
        Scenes.Register();
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Engine.Load(0);
        Engine.Frames(1);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    // What was printed since the last call.
    protected string Printed()
    {
        string text = printed.ToString();
        printed.GetStringBuilder().Clear();
        return text;
    }

    protected static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);

    protected static T Get<T>(string name) where T : class => Find(name).GetComponent<T>();

    protected static string[] Children(string name) =>
        Engine.Objects.Where(o => o.transform.parent == Find(name).transform).Select(o => o.name).ToArray();

    protected static int Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    // Into the game, past the how-to screen of a first run.
    protected static void StartGame()
    {
        Run("click LevelLoader LoadGame", "frames 1", "click HowToPlay SetActive false", "click LevelManager unPause");
    }
}
