using UnityEngine;

/// <summary>
/// The game's scenes as their scene files hold them (the scene files themselves are not written):
/// for each scene, the objects that its scripts find and that nothing creates, each with the
/// script Unity runs on it. A scene object is as blank as a prefab placeholder: its children and
/// components appear as they are asked for.
/// </summary>
public static class SceneTable
{
    public static void Install()
    {
        PlayerLoop.SceneLoader = Load;
    }

    public static void Load(string name)
    {
        if (name == SceneGeneralLogicDataV2.EntrySceneName)
        {
            SceneObject("IndexLogoIPhone5");
            SceneObject("IndexLogoIPad");
            SceneObject("GameEntry").AddComponent(typeof(MonoGameEntry));
        }
        else if (name == SceneGeneralLogicDataV2.IndexMenuSceneName)
        {
            SceneObject("IndexLogoIPhone5");
            SceneObject("IndexLogoIPad");
            SceneObject("IndexCG");
            SceneObject("LoginButton");
            SceneObject("ServerButton");
            ((AudioSource)SceneObject("LOGO_INTRO").GetComponent(typeof(AudioSource))).clip = new AudioClip();
            SceneObject("IndexLoading").AddComponent(typeof(MonoTheIndex));
        }
        else if (name == SceneGeneralLogicDataV2.LoadingMenuSceneName)
        {
            SceneObject("LoadingCG");
            SceneObject("Loading").AddComponent(typeof(MonoTheLoading));
        }
        else if (name == SceneGeneralLogicDataV2.MainMenuSceneName || name == SceneGeneralLogicDataV2.MainMenuIPadSceneName || name == SceneGeneralLogicDataV2.MainMenuIPhone5SceneName)
        {
            ((Camera)SceneObject("HUDCamera").GetComponent(typeof(Camera))).orthographic = true;
            SceneObject("GeneralFG");
            SceneObject("PlayerProps").AddComponent(typeof(MonoPlayerProps));
            SceneObject("MainMenuTab").AddComponent(typeof(MonoMainMenuTab));
        }
        else if (name == SceneGeneralLogicDataV2.UpdatingAssetsSceneName)
        {
            SceneObject("LoadingCG");
            SceneObject("LoadingBar");
            SceneObject("UpdatingAssets").AddComponent(typeof(MonoUpdatingAssets));
        }
        else if (name == SceneGeneralLogicDataV2.GameLevelSceneName)
            SceneObject("Level").AddComponent(typeof(MonoBasicLevel));
        else if (name == SceneGeneralLogicDataV2.MangaCgSceneName)
            SceneObject("MangaCG").AddComponent(typeof(MonoMangaCG));
    }

    static GameObject SceneObject(string name)
    {
        GameObject go = (GameObject)Object.Instantiate(Resources.Load("Scenes/" + name));
        go.name = name;
        return go;
    }
}
