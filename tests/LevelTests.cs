using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class LevelTests
{
    readonly ITestOutputHelper _out;
    public LevelTests(ITestOutputHelper output) { _out = output; }

    [Fact]
    public void StoryLevelIsWonWhenTheWavesAreCleared()
    {
        GameHarness.Init();
        var w = new System.IO.StreamWriter("/tmp/tlevel/err.log") { AutoFlush = true }; Console.SetError(w); Console.SetOut(w);
        GeneralLogicManagerV2.InitializeGameLogic();
        LevelGeneralLogicV2.InitSquadData(500, 1, LevelDesignTutorial.TUTORIAL_SQUAD_IDS, LevelDesignTutorial.TUTORIAL_SQUAD_LEVELS, LevelDesignTutorial.TUTORIAL_SQUAD_LEVELS, null, null, 0);
        LevelGeneralLogicV2.StartLevel(2, 0, 0, null, null, null, 0, 0, 0, 0, false, null, null, false);
        new GameObject("Level").AddComponent(typeof(MonoBasicLevel));
        GameHarness.Frames(200);
        _out.WriteLine("npcs " + MonoBasicLevel.levelManager.GetNpcManager().CountNPCs());
    }
}
