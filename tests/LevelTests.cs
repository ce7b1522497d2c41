using System;
using UnityEngine;
using Xunit;

public class LevelTests
{
    // A player as the server's login leaves one: a pistol, the first costume and the first role
    // equipped; then level 2 (a story level) begins as the level-begin reply starts it, and the
    // level scene's entry object is created.
    static LevelManagerV2 StartStoryLevel()
    {
        GameHarness.Init();
        GeneralLogicManagerV2.InitializeGameLogic();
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
        Assert.False(LevelGeneralLogicV2.GetIsPaused());

        // The pause dialog's quit: a loss with the player alive.
        level.EndLevel(false);
        Assert.True(level.IsFinishedState());
        Assert.False(LevelGeneralLogicV2.GetHasOverride());
        Assert.Equal(0, LevelGeneralLogicV2.GetFourthSlotCount());
        level.EndLevel(true);
        Assert.False(LevelGeneralLogicV2.GetHasOverride());

        // No finish wait for a loss while alive: the finish step runs on the next frame.
        GameHarness.Frames(2);
        Assert.True(LevelGeneralLogicV2.GetIsPaused());
        Assert.Equal(PlayerGeneralLogicV2.GetExpLevel(), LevelGeneralLogicV2.GetLifeCount());
    }

    [Fact]
    public void ProbeFight()
    {
        LevelManagerV2 level = StartStoryLevel();
        var w = new System.IO.StreamWriter("/tmp/tlevel/err.log") { AutoFlush = true }; Console.SetError(w); Console.SetOut(w);
        GameHarness.FramesUntil(() => level.GetNpcManager().GetNPCList().Count >= 3, 300);
        Input.SetTouches(LevelSupport.TouchOn("_moveStick", 2, TouchPhase.Stationary, 20f));
        GameHarness.Frames(2);
        Input.SetTouches(LevelSupport.TouchOn("_moveStick", 2, TouchPhase.Ended, 20f));
        GameHarness.Frames(1);
        for (int f = 0; f < 150; f += 10)
        {
            Input.SetTouches(LevelSupport.TouchOn("_button1", f + 10, TouchPhase.Began));
            GameHarness.Frames(1);
            Input.SetTouches(LevelSupport.TouchOn("_button1", f + 10, TouchPhase.Ended));
            GameHarness.Frames(1);
            Input.SetTouches();
            GameHarness.Frames(8);
        }
        var st = level.GetPlayer().GetCurrentPlayerState();
        BaseNPC npc = level.GetNpcManager().GetNPCList()[0];
        Console.WriteLine("npc " + npc.GetPosition() + " alive " + npc.IsDead() + " class " + npc.GetClass() + " player " + level.GetPlayer().GetPosition() + " isP " + st.IsPlayer());
        var t = CollisionManager.FindNearestAhead(st, 0.05f, EntityData.GetTargetTypes(false));
        Console.WriteLine("found " + t + " types " + string.Join(",", EntityData.GetTargetTypes(false)) + " nearby " + CollisionManager.GetNearbyEntities(EntityData.GetTargetTypes(false)).Count);
        var tags = (System.Collections.Generic.List<int>)typeof(BasePlayerState).GetField("_interactiveType", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)?.GetValue(st);
        Console.WriteLine("tags " + (tags == null ? "null" : string.Join(",", tags)) + " hp " + string.Join(",", level.GetNpcManager().GetNPCList().ConvertAll(n => n.GetHpRatio().ToString())));
        InteractiveManager.TryInteract(st, npc, tags.ToArray());
        Console.WriteLine("after " + npc.GetHpRatio());
    }
}
