using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

/// <summary>
/// What the PvP and world boss tests share: a fresh game connected to a fake server, an equipped
/// player and the text a label shows.
/// </summary>
public static class PvPSupport
{
    public static FakeGameServer Connect(ITestOutputHelper output)
    {
        Start(output);
        FakeGameServer server = new FakeGameServer();
        MonoNetworkManagerV2.GetInstance().Logout();
        MonoNetworkManagerV2.GetInstance().SetNetAddrPort("127.0.0.1", server.Port);
        MonoNetworkManagerV2.GetInstance().Connect();
        Assert.True(GameHarness.FramesUntil(() => MonoNetworkManagerV2.GetInstance().IsConnected()));
        return server;
    }

    public static void Start(ITestOutputHelper output)
    {
        GameHarness.Init();
        int errors = 0;
        Application.RegisterLogCallback((c, st, t) => { if (t != LogType.Log && errors++ < 6) output.WriteLine(t + ": " + c + "\n" + st); });
        // Objects of the tests before are let go as a scene change would.
        PlayerLoop.SceneLoader = null;
        Application.LoadLevel("Test");
        GameHarness.Frames(1);
        GeneralLogicManagerV2.InitializeGameLogic();
    }

    // The player wears a costume, a weapon and a role of its own, as a level needs.
    public static void Equip()
    {
        EquipmentGeneralLogic.ClearEquipments();
        EquipmentGeneralLogic.AddEquipment(new EquipmentMetaBase(EquipmentGeneralLogicData.WeaponKindId, 1, 9001, 1, 0, 0, 1, 0, null, null));
        EquipmentGeneralLogic.AddEquipment(new EquipmentMetaBase(EquipmentGeneralLogicData.CostumeKindId, 1001, 9002, 1, 0, 0, 1, 0, null, null));
        EquipmentGeneralLogic.AddEquipment(new EquipmentMetaBase(EquipmentGeneralLogicData.SkipKindId, 4001, 9003, 1, 0, 0, 1, 0, null, null));
        PlayerGeneralLogicV2.ApplySuitAndRefresh(new int[] { 9002, 9001, 0, 0, 0, 0, 0, 9003 });
    }

    public static string Text(Transform t) => ((TextMesh)t.GetComponent(typeof(TextMesh))).text;
}
