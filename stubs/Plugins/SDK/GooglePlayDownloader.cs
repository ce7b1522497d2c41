// Stand-in for the Google Play OBB downloader plugin. The expansion files are looked for in
// <persistentDataPath>/obb; there is no store here, so FetchOBB downloads nothing.
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
    public static string GetExpansionFilePath()
    {
        return Path.Combine(Application.persistentDataPath, "obb");
    }

    // The main expansion file (main.<version>.<package>.obb), or null when there is none.
    public static string GetMainOBBPath(string expansionFilePath)
    {
        if (expansionFilePath == null || !Directory.Exists(expansionFilePath))
            return null;
        string[] found = Directory.GetFiles(expansionFilePath, "main.*.obb");
        return found.Length > 0 ? found[0] : null;
    }

    // The lock file a download in progress holds, or null when no download runs.
    public static string GetLockPath(string expansionFilePath)
    {
        if (expansionFilePath == null)
            return null;
        string lockPath = Path.Combine(expansionFilePath, "download.lock");
        return File.Exists(lockPath) ? lockPath : null;
    }

    public static void FetchOBB()
    {
        Debug.Log("GooglePlayDownloader: no store to fetch the expansion file from");
    }
}
