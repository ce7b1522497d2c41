using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

/// <summary>
/// Plays the Unity player's part for this game and no more: points the engine stand-in at the
/// project's Assets/Resources and at a prefs folder of its own (kept between runs), loads the
/// entry scene through the scene table, runs frames at 30 a second and prints each scene loaded
/// and the game's log. Commands typed on standard input, one a line, run between frames:
///   tap X Y              a finger down, then up, at screen pixels
///   click OBJECT METHOD  that message to the named object, as an NGUI button message sends it
///   wait N               N frames before the next command
///   quit
/// </summary>
public static class Program
{
    const float FrameTime = 1f / 30f;

    public static void Main(string[] args)
    {
        string root = Path.GetDirectoryName(Path.GetDirectoryName(SourceFile()));
        Environment.SetEnvironmentVariable("UNITY_RESOURCES_ROOT", Path.Combine(root, "Assets", "Resources"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(root, "Player", "prefs"));
        // The game's data come from Assets/Resources, as in the editor, not from the asset bundles
        // that this switch of the game's would fetch from a bundle server.
        GlobalVars.IsLoggingEnabled = false;
        // Crash reports go to this machine, not to the recorder address the game names.
        MonoExceptionCatcher.RecorderAddress = "127.0.0.1:9001";

        BlockingCollection<string> commands = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null) commands.Add(line);
            commands.CompleteAdding();
        }) { IsBackground = true }.Start();

        PlayerLoop.SceneLoader = name =>
        {
            Console.WriteLine("[player] scene " + name);
            SceneTable.Load(name);
        };
        Application.LoadLevel(SceneGeneralLogicDataV2.EntrySceneName);

        int waitFrames = 0;
        Stopwatch clock = Stopwatch.StartNew();
        while (true)
        {
            string command;
            if (waitFrames > 0) waitFrames--;
            else if (commands.TryTake(out command))
            {
                string[] words = command.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                if (words[0] == "quit") break;
                if (words[0] == "wait" && words.Length == 2) waitFrames = int.Parse(words[1]);
                else if (words[0] == "tap" && words.Length == 3) Tap(new Vector2(float.Parse(words[1]), float.Parse(words[2])));
                else if (words[0] == "click" && words.Length == 3)
                {
                    GameObject target = GameObject.Find(words[1]);
                    if (target == null) Console.WriteLine("[player] no object " + words[1]);
                    else target.SendMessage(words[2]);
                }
                else Console.WriteLine("[player] unknown command: " + command);
            }
            else if (commands.IsCompleted) break;
            Frame(clock);
        }
        Application.Quit();
    }

    static void Tap(Vector2 position)
    {
        Input.SetTouches(new Touch(0, position, TouchPhase.Began));
        Frame(null);
        Input.SetTouches(new Touch(0, position, TouchPhase.Ended));
        Frame(null);
        Input.SetTouches();
    }

    // One frame, then the rest of its 1/30 s.
    static void Frame(Stopwatch clock)
    {
        PlayerLoop.RunFrame(FrameTime);
        if (clock == null) return;
        int rest = (int)(FrameTime * 1000 - clock.ElapsedMilliseconds);
        if (rest > 0) Thread.Sleep(rest);
        clock.Restart();
    }

    static string SourceFile([System.Runtime.CompilerServices.CallerFilePath] string file = "") => file;
}
