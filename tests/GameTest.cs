using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a new save folder, with the scenes from the example's scene builder.
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Host.Reset();
        GameController.isFirstPlay = true;
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Host.sceneBuilder = Scenes.Build;
    }

    protected static GameController Game
    {
        get { return GameController.gameController; }
    }

    // Loads the main scene as a fresh start of the game would, and runs its first frame.
    protected static void StartGame()
    {
        Host.Reset();
        GameController.isFirstPlay = true;
        Host.LoadScene("Main");
        Host.Frame();
    }

    protected static T Get<T>(string name)
    {
        return Scenes.Get<T>(name);
    }

    protected static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    public void Dispose()
    {
        Host.Reset();
        Directory.Delete(Application.persistentDataPath, true);
    }
}
