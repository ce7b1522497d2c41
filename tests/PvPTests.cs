using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class PvPTests
{
    readonly ITestOutputHelper _out;
    public PvPTests(ITestOutputHelper output) { _out = output; }

    [Fact]
    public void Probe()
    {
        GameHarness.Init();
        GeneralLogicManagerV2.InitializeGameLogic();
        LevelGeneralLogicV2.InitSquadData(77, 5, new int[] { 1001, 1, 2, 0, 0, 0, 0, 4001 }, new int[] { 1, 1, 1, 0, 0, 0, 0 }, new int[7], null, null, 0);
        LevelGeneralLogicV2.SetLevelType(MapGeneralLogicDataV2.PVP_LEVEL_BASE_ID);
        new GameObject("Level").AddComponent(typeof(MonoBasicLevel));
        GameHarness.Frames(300);
        _out.WriteLine("pvp " + MonoBasicLevel.levelManager.IsPvPLevel());
    }
}
