using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a fresh program with the example's scenes registered.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        Scenes.Register();
    }

    protected static GameObject Find(string name) => Engine.FindAll(name).FirstOrDefault();
    protected static T Find<T>(string name) where T : Component => Engine.FindAll(name).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);

    /// <summary>Loads a scene as the game does and runs its first frame.</summary>
    protected static void Load(int level)
    {
        Application.LoadLevel(level);
        Engine.Frame();
    }
}
