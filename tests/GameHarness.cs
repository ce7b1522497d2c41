using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, as a Unity player does: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays Unity's part for the tests: points the engine stand-in at the project's data files and a
/// fresh prefs folder, lets the game read its data from Resources as it does in the editor, and
/// runs frames.
/// </summary>
public static class GameHarness
{
    public static readonly string Root = FindRoot();

    static GameHarness()
    {
        Environment.SetEnvironmentVariable("UNITY_RESOURCES_ROOT", Path.Combine(Root, "Assets", "Resources"));
        string prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", prefs);
        GlobalVars.IsLoggingEnabled = false;
    }

    public static void Init()
    {
    }

    static string FindRoot()
    {
        string dir = AppContext.BaseDirectory;
        while (dir != null && !File.Exists(Path.Combine(dir, "Game.sln")))
            dir = Path.GetDirectoryName(dir);
        return dir;
    }

    public static void Frames(int count, float deltaTime = 1f / 30f)
    {
        for (int i = 0; i < count; i++)
            PlayerLoop.RunFrame(deltaTime);
    }

    /// <summary>
    /// Runs frames until the condition holds; false when it still does not after the given count.
    /// </summary>
    public static bool FramesUntil(Func<bool> condition, int maxFrames = 300, float deltaTime = 1f / 30f)
    {
        for (int i = 0; i < maxFrames; i++)
        {
            if (condition()) return true;
            PlayerLoop.RunFrame(deltaTime);
            System.Threading.Thread.Sleep(1);
        }
        return condition();
    }
}
