// Stand-in for Unity's player: UnityEngine.Application. A level load destroys what is not kept
// and hands the level name to PlayerLoop.SceneLoader (scenes are not files here).
// persistentDataPath: env UNITY_PERSISTENT_DATA_PATH, else a folder under the temp directory.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        internal static string s_loadedLevelName = string.Empty;
        internal static int s_loadedLevel = -1;
        static readonly List<LogCallback> s_logCallbacks = new List<LogCallback>();
        static string s_persistentDataPath;

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static string loadedLevelName => s_loadedLevelName;
        public static int loadedLevel => s_loadedLevel;
        public static int targetFrameRate { get; set; } = -1;
        // The host may set it to model a device without network.
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string dataPath => Path.Combine(Directory.GetCurrentDirectory(), "Assets");

        public static string persistentDataPath
        {
            get
            {
                if (s_persistentDataPath == null)
                {
                    string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                    if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "unity-standin-persistent");
                    Directory.CreateDirectory(path);
                    s_persistentDataPath = path;
                }
                return s_persistentDataPath;
            }
        }

        public static void LoadLevel(string name) => PlayerLoop.RequestLevel(name, -1, false);
        public static void LoadLevel(int index) => PlayerLoop.RequestLevel(index.ToString(), index, false);
        public static AsyncOperation LoadLevelAsync(string name) => PlayerLoop.RequestLevel(name, -1, false);
        public static AsyncOperation LoadLevelAsync(int index) => PlayerLoop.RequestLevel(index.ToString(), index, false);

        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);

        // No process to end: the behaviours hear OnApplicationQuit and the call is logged.
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            PlayerLoop.Broadcast("OnApplicationQuit", null);
            PlayerPrefs.SaveIfChanged();
        }

        public static void RegisterLogCallback(LogCallback handler)
        {
            s_logCallbacks.Clear();
            if (handler != null) s_logCallbacks.Add(handler);
        }

        internal static void Report(string condition, string stackTrace, LogType type)
        {
            foreach (LogCallback cb in s_logCallbacks.ToArray())
            {
                try { cb(condition, stackTrace, type); }
                catch (Exception e) { Console.Error.WriteLine("Exception in log callback: " + e); }
            }
        }
    }
}
