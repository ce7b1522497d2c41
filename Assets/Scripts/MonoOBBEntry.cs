/*
 * Waits for the Google Play expansion (OBB) file before leaving the launch scene. If a main OBB
 * path exists and no lock path is reported, it loads the entry scene at once; otherwise it
 * requests the download and rechecks every second until both paths are present and the lock is
 * gone.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang;

/// <summary>
/// OBB扩展资源加载类
/// </summary>
[Serializable]
public class  MonoOBBEntry : MonoBehaviour
{
    public virtual IEnumerator Start()
    {
        string expansionFilePath = GooglePlayDownloader.GetExpansionFilePath();

        string mainObbPath  = GooglePlayDownloader.GetMainOBBPath(expansionFilePath);

        string lockPath = GooglePlayDownloader.GetLockPath(expansionFilePath);

        if (mainObbPath != null && lockPath == null)
        {
            Application.LoadLevel(SceneGeneralLogicDataV2.EntrySceneName);
        }
        else
        {
            GooglePlayDownloader.FetchOBB();

            // Polls with no limit; the coroutine ends only when the check succeeds.
            while (true)
            {
                yield return new WaitForSeconds(1);

                expansionFilePath = GooglePlayDownloader.GetExpansionFilePath();

                mainObbPath = GooglePlayDownloader.GetMainOBBPath(expansionFilePath);

                lockPath = GooglePlayDownloader.GetLockPath(expansionFilePath);

                if (expansionFilePath!=null&&mainObbPath!=null && lockPath == null)
                {
                    Application.LoadLevel(SceneGeneralLogicDataV2.EntrySceneName);

                    yield return null;

                    yield break;
                }
            }
        }

        
    }
}
