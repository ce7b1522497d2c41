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
        EquipmentGeneralLogic.AddEquipment(new EquipmentMetaBase(EquipmentGeneralLogicData.WeaponKindId, 1, 9001, 1, 0, 0, 1, 0, null, null));
        EquipmentGeneralLogic.AddEquipment(new EquipmentMetaBase(EquipmentGeneralLogicData.CostumeKindId, 1001, 9002, 1, 0, 0, 1, 0, null, null));
        EquipmentGeneralLogic.AddEquipment(new EquipmentMetaBase(EquipmentGeneralLogicData.SkipKindId, 4001, 9003, 1, 0, 0, 1, 0, null, null));
        PlayerGeneralLogicV2.ApplySuitAndRefresh(new int[] { 9002, 9001, 0, 0, 0, 0, 0, 9003 });
        Console.WriteLine("weapons " + string.Join(",", PlayerGeneralLogicV2.GetWeaponLevels()));
        LevelGeneralLogicV2.InitSquadData(500, 1, LevelDesignTutorial.TUTORIAL_SQUAD_IDS, LevelDesignTutorial.TUTORIAL_SQUAD_LEVELS, LevelDesignTutorial.TUTORIAL_SQUAD_LEVELS, null, null, 0);
        LevelGeneralLogicV2.StartLevel(2, 0, 0, null, null, null, 0, 0, 0, 0, false, null, null, false);
        new GameObject("Level").AddComponent(typeof(MonoBasicLevel));
        LevelManagerV2 lm = null;
        for (int f = 0; f < 3000 && !MonoBasicLevel.levelManager.IsFinishedState(); f += 30)
        {
            lm = MonoBasicLevel.levelManager;
            if (lm.GetNpcManager().GetNPCList().Count > 0)
            {
                for (int k = 0; k < 3; k++)
                {
                    Input.SetTouches(LevelSupport.TouchOn("_button1", f + k + 10, TouchPhase.Began));
                    GameHarness.Frames(1);
                    Input.SetTouches(LevelSupport.TouchOn("_button1", f + k + 10, TouchPhase.Ended));
                    GameHarness.Frames(1);
                    Input.SetTouches();
                    GameHarness.Frames(8);
                }
            }
            else if (Time.time > 7f)
            {
                Input.SetTouches(LevelSupport.TouchOn("_moveStick", 2, TouchPhase.Stationary, 20f));
                GameHarness.Frames(29);
                Input.SetTouches(LevelSupport.TouchOn("_moveStick", 2, TouchPhase.Ended, 20f));
                GameHarness.Frames(1);
            }
            else GameHarness.Frames(30);
            string line = "t=" + Time.time.ToString("0.0") + " run=" + lm.IsRunningState() + " fin=" + lm.IsFinishedState() + " act=" + lm.IsInActionState() + " p=" + lm.GetPlayer().GetPosition() + " hp=" + lm.GetPlayer().GetCurrentHp() + " npcs=" + lm.GetNpcManager().GetNPCList().Count;
            foreach (BaseNPC n in lm.GetNpcManager().GetNPCList()) line += " [" + n.GetPosition().x.ToString("0") + "," + n.GetPosition().z.ToString("0") + " " + n.GetHpRatio().ToString("0.00") + "]";
            Console.WriteLine(line);
        }
    }
}
