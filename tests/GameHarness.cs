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
        MonoExceptionCatcher.RecorderAddress = "127.0.0.1:9001";
    }

    /// <summary>
    /// Nothing to do itself: calling it makes sure the setup above has run before a test's first
    /// engine call.
    /// </summary>
    public static void Init()
    {
    }

    /// <summary>
    /// As a newly started player: every object gone, the prefs empty and no pending frame work.
    /// The game's own statics stay, as they would not on a real restart: a test that depends on
    /// one sets it.
    /// </summary>
    public static void Reset()
    {
        Init();
        foreach (UnityEngine.Object go in Resources.FindObjectsOfTypeAll(typeof(GameObject)))
            UnityEngine.Object.DestroyImmediate(go);
        PlayerPrefs.DeleteAll();
        Frames(1);
    }

    // The folder above this file's, wherever the tests are built.
    static string FindRoot([System.Runtime.CompilerServices.CallerFilePath] string file = "")
    {
        return Path.GetDirectoryName(Path.GetDirectoryName(file));
    }

    /// <summary>
    /// Runs frames; each waits (up to 50 ms) for the packets sent before it to leave, as a send
    /// does within a real frame's 33 ms (a page takes no taps while one is on its way).
    /// </summary>
    public static void Frames(int count, float deltaTime = 1f / 30f)
    {
        for (int i = 0; i < count; i++)
        {
            System.Threading.SpinWait.SpinUntil(() => !RequestStatusManager.IsNetworkBusy(), 50);
            PlayerLoop.RunFrame(deltaTime);
        }
    }

    /// <summary>
    /// Runs frames until the condition holds; false when it still does not after the given count,
    /// and no sooner than that many times 5 ms (the replies of a loaded machine's sockets lag the
    /// frames).
    /// </summary>
    public static bool FramesUntil(Func<bool> condition, int maxFrames = 300, float deltaTime = 1f / 30f)
    {
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        for (int i = 0; i < maxFrames || clock.ElapsedMilliseconds < maxFrames * 5L; i++)
        {
            if (condition()) return true;
            Frames(1, deltaTime);
            System.Threading.Thread.Sleep(1);
        }
        return condition();
    }
}
