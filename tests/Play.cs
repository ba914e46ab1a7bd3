using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine, empty saved progress and the example's scenes; the test plays through Commands as a player would.
/// </summary>
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();

    protected Play()
    {
        Console.SetOut(log);
        Engine.Reset();
        PlayerPrefs.UseFile(null);
        UnityEngine.Random.InitState(1);
        Scenes.Register();
    }

    /// <summary>
    /// Loads a scene on a mission level (saved, and carried over a scene load); the tutorial counts as seen unless said otherwise.
    /// </summary>
    protected string Load(string scene, int mission = 0, bool tutorialSeen = true)
    {
        PlayerPrefs.SetInt("missionLevel", mission);
        PlayerData.missionLevel = mission;
        PlayerPrefs.SetInt("Help", tutorialSeen ? 1 : 0);
        return Run("load " + scene);
    }

    protected string Run(string command)
    {
        return Commands.Run(command);
    }

    /// <summary>
    /// What the game printed so far (sounds, ads, addresses, logs).
    /// </summary>
    protected string Log
    {
        get { return log.ToString(); }
    }

    protected int Count(string part)
    {
        return Regex.Matches(Log, Regex.Escape(part)).Count;
    }

    /// <summary>
    /// Where a live object stands (a pooled copy before its prefab of the same name).
    /// </summary>
    protected static Vector3 At(string name)
    {
        return (GameObject.Find(name) ?? Obj(name)).transform.position;
    }

    protected static GameObject Obj(string name)
    {
        return Scenes.Find(name) ?? GameObject.Find(name);
    }

    protected static GameObject Goat
    {
        get { return Obj("PLAYER"); }
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.Empty(Engine.Errors);
    }
}
