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
        new GameObject("Level").AddComponent(typeof(MonoBasicLevel));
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
    public void ProbeFight()
    {
        LevelManagerV2 level = StartStoryLevel();
        var w = new System.IO.StreamWriter("/tmp/tlevel/err.log") { AutoFlush = true }; Console.SetError(w); Console.SetOut(w);
        GameHarness.FramesUntil(() => level.GetNpcManager().GetNPCList().Count >= 3, 300);
        Input.SetTouches(LevelSupport.TouchOn("_button1", 99, TouchPhase.Began));
        level.GetUIController().ResetControls();
        Console.WriteLine("counter " + level.GetUIController().GetCounter(1) + " touch " + Input.GetTouch(0).position + " screen " + Screen.width + "x" + Screen.height + " state " + level.GetPlayer().GetCurrentPlayerState());
        Input.SetTouches(LevelSupport.TouchOn("_moveStick", 2, TouchPhase.Stationary, 20f));
        GameHarness.Frames(2);
        Input.SetTouches(LevelSupport.TouchOn("_moveStick", 2, TouchPhase.Ended, 20f));
        GameHarness.Frames(1);
        for (int f = 0; f < 900; f += 10)
        {
            Input.SetTouches(LevelSupport.TouchOn("_button1", f + 10, TouchPhase.Began));
            GameHarness.Frames(1);
            Input.SetTouches(LevelSupport.TouchOn("_button1", f + 10, TouchPhase.Ended));
            GameHarness.Frames(1);
            Input.SetTouches();
            GameHarness.Frames(8);
            if (f % 60 == 0) {
            string line = "t=" + Time.time.ToString("0.0") + " isP=" + level.GetPlayer().IsPlayer() + " fin=" + level.IsFinishedState() + " p=" + level.GetPlayer().GetPosition() + " hp=" + level.GetPlayer().GetCurrentHp() + " npcs=" + level.GetNpcManager().GetNPCList().Count;
            foreach (BaseNPC n in level.GetNpcManager().GetNPCList()) line += " [" + n.GetPosition().x.ToString("0") + "," + n.GetPosition().z.ToString("0") + " " + n.GetHpRatio().ToString("0.00") + "]";
            Console.WriteLine(line); }
        }
    }
}
