using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a fresh program with the example's scenes registered, and fails it if a
/// script threw during its frames.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Engine.Reset();
        Scenes.Register();
    }

    public void Dispose() => Assert.Empty(Engine.errors);

    protected static GameObject Find(string name) => Engine.FindAll(name).FirstOrDefault();
    protected static T Find<T>(string name) where T : Component => Engine.FindAll(name).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);

    /// <summary>Vectors equal within 1e-5, as the engine compares them.</summary>
    protected static void Near(Vector3 expected, Vector3 actual) => Assert.True(expected == actual, expected + " != " + actual);

    /// <summary>Loads a scene as the game does and runs its first frame.</summary>
    protected static void Load(int level)
    {
        Application.LoadLevel(level);
        Engine.Frame();
    }

    /// <summary>Starts the program as the README does and opens one menu screen.</summary>
    protected static void Open(string screen)
    {
        Program.Start();
        Program.Step("open:" + screen);
    }

    /// <summary>What the stand-ins print while the action runs.</summary>
    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
