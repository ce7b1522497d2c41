using System;
using UnityEngine;
using Xunit;

public class LevelTests : IDisposable
{
    // The level scene is left after each test, so its manager stops running frames.
    public void Dispose()
    {
        PlayerLoop.SceneLoader = null;
        Application.LoadLevel(SceneGeneralLogicDataV2.LoadingMenuSceneName);
        GameHarness.Frames(1);
        MonoBasicLevel.levelManager = null;
    }

    // A player as the server's login leaves one: a pistol, the first costume and the first role
    // equipped; then level 2 (a story level) begins as the level-begin reply starts it, and the
    // level scene's entry object is created.
    static LevelManagerV2 StartStoryLevel()
    {
        GameHarness.Init();
        GeneralLogicManagerV2.InitializeGameLogic();
        PlayerGeneralLogicV2.SetExpLevel(1);
        EquipmentGeneralLogic.ClearEquipments();
        EquipmentGeneralLogic.AddEquipment(new EquipmentMetaBase(EquipmentGeneralLogicData.WeaponKindId, 1, 9001, 1, 0, 0, 1, 0, null, null));
        EquipmentGeneralLogic.AddEquipment(new EquipmentMetaBase(EquipmentGeneralLogicData.CostumeKindId, 1001, 9002, 1, 0, 0, 1, 0, null, null));
        EquipmentGeneralLogic.AddEquipment(new EquipmentMetaBase(EquipmentGeneralLogicData.SkipKindId, 4001, 9003, 1, 0, 0, 1, 0, null, null));
        PlayerGeneralLogicV2.ApplySuitAndRefresh(new int[] { 9002, 9001, 0, 0, 0, 0, 0, 9003 });
        LevelGeneralLogicV2.InitSquadData(500, 1, LevelDesignTutorial.TUTORIAL_SQUAD_IDS, LevelDesignTutorial.TUTORIAL_SQUAD_LEVELS, LevelDesignTutorial.TUTORIAL_SQUAD_LEVELS, null, null, 0);
        LevelGeneralLogicV2.StartLevel(2, MapGeneralLogicDataV2.mLevelModeNormal, 0, null, null, null, 0, 0, 0, 0, false, null, null, false);
        LevelSupport.LayOutControls();
        PlayerLoop.SceneLoader = name =>
        {
            if (name == SceneGeneralLogicDataV2.GameLevelSceneName)
                new GameObject("Level").AddComponent(typeof(MonoBasicLevel));
        };
        Application.LoadLevel(SceneGeneralLogicDataV2.GameLevelSceneName);
        GameHarness.Frames(1);
        return MonoBasicLevel.levelManager;
    }

    [Fact]
    public void StoryLevelStartsAndItsFirstWaveComesAtThePlayer()
    {
        LevelManagerV2 level = StartStoryLevel();
        Assert.True(level.IsInStartState());
        Assert.IsType<LevelDesignSuperV3A>(level.GetLevelDesign());
        BasicPlayer player = level.GetPlayer();
        Assert.Equal(-200f, player.GetPosition().x);
        Assert.True(player.GetCurrentHp() > 0);

        // The start countdown, then the level script: "wt1" waits 2 s, "sna0" sends wave 0 (three
        // of NPC kind 1 from the right), "wnl0" waits for all of them.
        Assert.True(GameHarness.FramesUntil(() => level.GetNpcManager().GetNPCList().Count >= 3, 300));
        Assert.True(level.IsRunningState());
        GameHarness.Frames(30);
        Assert.Equal(3, level.GetNpcManager().GetNPCList().Count);
        float firstX = level.GetNpcManager().GetNPCList()[0].GetPosition().x;
        Assert.True(firstX > player.GetPosition().x);
        GameHarness.Frames(60);
        BaseNPC npc = level.GetNpcManager().GetNPCList()[0];
        Assert.True(npc.GetPosition().x < firstX);
        Assert.True(npc.IsDead() && !npc.IsKilled());
        Assert.Equal(1f, npc.GetHpRatio());
    }

    [Fact]
    public void QuittingAStoryLevelLosesItAndRunsTheFinishStepOnce()
    {
        LevelManagerV2 level = StartStoryLevel();
        Assert.True(GameHarness.FramesUntil(() => level.IsRunningState(), 300));
        LevelGeneralLogicV2.SetLifeCount(-1);

        // The pause dialog's quit: a loss with the player alive.
        level.EndLevel(false);
        Assert.True(level.IsFinishedState());
        Assert.False(LevelGeneralLogicV2.GetHasOverride());
        Assert.Equal(0, LevelGeneralLogicV2.GetFourthSlotCount());
        level.EndLevel(true);
        Assert.False(LevelGeneralLogicV2.GetHasOverride());

        // No finish wait for a loss while alive: the finish step runs on the next frame.
        GameHarness.Frames(1);
        Assert.True(LevelGeneralLogicV2.GetIsPaused());
        Assert.Equal(PlayerGeneralLogicV2.GetExpLevel(), LevelGeneralLogicV2.GetLifeCount());
    }

    // One tap of the first fire button.
    static void TapFire(int finger)
    {
        Input.SetTouches(LevelSupport.TouchOn("_button1", finger, TouchPhase.Began));
        GameHarness.Frames(1);
        Input.SetTouches(LevelSupport.TouchOn("_button1", finger, TouchPhase.Ended));
        GameHarness.Frames(1);
        Input.SetTouches();
        GameHarness.Frames(6);
    }

    static void WalkRight(int frames)
    {
        Input.SetTouches(LevelSupport.TouchOn("_moveStick", 2, TouchPhase.Stationary, 20f));
        GameHarness.Frames(frames);
        Input.SetTouches(LevelSupport.TouchOn("_moveStick", 2, TouchPhase.Ended, 20f));
        GameHarness.Frames(1);
    }

    [Fact]
    public void ShotsKillTheFirstWaveAndWalkingOnBringsTheNext()
    {
        LevelManagerV2 level = StartStoryLevel();
        // The player starts facing back along the level; a step to the right turns it.
        GameHarness.FramesUntil(() => level.IsRunningState(), 300);
        WalkRight(3);
        Assert.False(level.GetPlayer().IsPlayer());
        Assert.True(GameHarness.FramesUntil(() => level.GetNpcManager().GetNPCList().Count >= 3, 300));

        int finger = 10;
        while (level.GetLevelScorer().GetTotalKilledNum() < 3 && finger < 200) TapFire(finger++);
        Assert.Equal(3, level.GetLevelScorer().GetTotalKilledNum());
        Assert.True(level.GetPlayer().GetCurrentHp() > 0);
        // The dead leave the field once their death has played.
        Assert.True(GameHarness.FramesUntil(() => level.GetNpcManager().GetNPCList().Count == 0, 600));

        // "wx900": the next wave (three of kind 10 and a strong elite of kind 1) waits for the
        // player to walk past x 900.
        GameHarness.Frames(60);
        Assert.Empty(level.GetNpcManager().GetNPCList());
        while (level.GetPlayer().GetPosition().x < 900) WalkRight(10);
        Assert.True(GameHarness.FramesUntil(() => level.GetNpcManager().GetNPCList().Count >= 4, 120));
        Assert.Equal(4, level.GetNpcManager().GetNPCList().Count);
        Assert.Single(level.GetNpcManager().GetNPCList(), npc => npc.IsElite());
    }
}
