using System;

/// <summary>
/// Remembers the scene to load after the loading scene or the cleanup scene; a level's finish,
/// the manga and the tutorial set it, and the loading and cleanup scenes read it.
/// </summary>
[Serializable]
public class SceneGeneralLogic
{
    [NonSerialized]
    private static string _nextScene = SceneGeneralLogicDataV2.MainMenuSceneName;

    public static void setLevelProcessFileName(string sceneName)
    {
        _nextScene = sceneName;
    }

    public static string GetNextScene()
    {
        return _nextScene;
    }
}
