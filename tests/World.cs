using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host as a new run of the program would, and types lines into it.</summary>
public static class World
{
    public static string Data;
    public static string Scene;

    /// <summary>A fresh world on an empty save folder, or on the given one for a second start.</summary>
    public static string Start(bool development = false, string data = null, string bundle = "com.evrotro.derbyarena")
    {
        EngineLoop.Reset();
        PlayerData.instance = null;
        GameManager.instance = null;
        TalroDor.VSRATE.RateUsManager.HideRateUsWindows();
        Scene = null;
        Data = data ?? Directory.CreateTempSubdirectory("derby").FullName;
        string output = Capture(() => Host.Start(development ? new[] { "--data", Data, "--bundle", bundle, "--development" } : new[] { "--data", Data, "--bundle", bundle }));
        foreach (string name in SceneManager.builders.Keys.ToArray())
        {
            Action build = SceneManager.builders[name];
            SceneManager.builders[name] = () => { Scene = name; build(); };
        }
        return output;
    }

    /// <summary>Types the lines; a game error fails the test.</summary>
    public static string Run(params string[] lines)
    {
        string output = Capture(() => { foreach (string line in lines) Host.Execute(line); });
        Assert.DoesNotContain("error:", output);
        return output;
    }

    static string Capture(Action action)
    {
        StringWriter writer = new StringWriter();
        Console.SetOut(writer);
        action();
        return writer.ToString();
    }

    public static GameObject Find(string name)
    {
        return EngineLoop.objects.First(go => go.name == name);
    }

    public static bool Active(string name)
    {
        return Find(name).activeSelf;
    }

    public static T Get<T>()
    {
        return EngineLoop.objects.SelectMany(go => go.GetComponents<T>()).First();
    }

    public static List<CarInList> Cars { get { return GameManager.instance.carList; } }

    /// <summary>Saves the progress that the action sets, then starts again on it.</summary>
    public static void Saved(Action set)
    {
        set();
        PlayerData.instance.SaveData();
        Start(false, Data);
    }

    /// <summary>Plays a level from the menu until the arena has started.</summary>
    public static string Play(string button)
    {
        return Run(button, "wait 0.1");
    }
}
