using System;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void EntryReachesTheIndexScene()
    {
        GameHarness.Init();
        PlayerLoop.SceneLoader = name =>
        {
            if (name == SceneGeneralLogicDataV2.IndexMenuSceneName)
            {
                new GameObject("IndexLogoIPhone5");
                new GameObject("IndexLogoIPad");
                new GameObject("IndexCG");
                new GameObject("LoginButton");
                new GameObject("ServerButton");
                new GameObject("LOGO_INTRO").AddComponent(typeof(AudioSource));
                new GameObject("TheIndex").AddComponent(typeof(MonoTheIndex));
            }
        };
        new GameObject("IndexLogoIPhone5");
        new GameObject("IndexLogoIPad");
        new GameObject("GameEntry").AddComponent(typeof(MonoGameEntry));
        GameHarness.Frames(5);
        Assert.Equal(SceneGeneralLogicDataV2.IndexMenuSceneName, Application.loadedLevelName);
        GameHarness.Frames(200);
    }
}
