using System;
using UnityEngine;
using Xunit;

public class StartTests
{
    static GameObject Shown(string name)
    {
        GameObject go = new GameObject(name);
        go.AddComponent(typeof(MeshRenderer));
        return go;
    }

    static void EntryScene()
    {
        Shown("IndexLogoIPhone5");
        Shown("IndexLogoIPad");
        new GameObject("GameEntry").AddComponent(typeof(MonoGameEntry));
    }

    [Fact]
    public void EntryReachesTheIndexScene()
    {
        GameHarness.Init();
        PlayerLoop.SceneLoader = name =>
        {
            if (name == SceneGeneralLogicDataV2.IndexMenuSceneName)
            {
                Shown("IndexLogoIPhone5");
                Shown("IndexLogoIPad");
                Shown("IndexCG");
                new GameObject("LoginButton");
                new GameObject("ServerButton");
                new GameObject("LOGO_INTRO").AddComponent(typeof(AudioSource));
                new GameObject("TheIndex").AddComponent(typeof(MonoTheIndex));
            }
        };
        EntryScene();
        GameHarness.Frames(5);
        Assert.Equal(SceneGeneralLogicDataV2.IndexMenuSceneName, Application.loadedLevelName);
        GameHarness.Frames(200);
    }
}
