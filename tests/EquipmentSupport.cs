using System;
using UnityEngine;

/// <summary>
/// What the equipment and store tests share: the game's data tables of those jobs read afresh,
/// no scene objects left from an earlier test, and the network manager connected to a fake server.
/// </summary>
public static class EquipmentSupport
{
    public static FakeGameServer Start()
    {
        GameHarness.Init();
        MonoNetworkManagerV2.GetInstance().Logout();
        GameHarness.Reset();
        // The game's data as its entry scene reads it, for a player past the tutorial.
        GeneralLogicManagerV2.InitializeGameLogic();
        TutorialGeneralLogic.SetCurrentStep(TutorialGeneralLogicData.LastStepIndex + 1);
        StoreItemFrame.ClearPurchasePending();

        FakeGameServer server = new FakeGameServer();
        MonoNetworkManagerV2 net = MonoNetworkManagerV2.GetInstance();
        net.SetNetAddrPort("127.0.0.1", server.Port);
        net.Connect();
        if (!GameHarness.FramesUntil(() => net.IsConnected()))
            throw new Exception("the client did not connect to the fake server");
        // The main menu opens on the map; the player touches the equipment tab.
        SocialSupport.EnterMainMenu();
        Tap(GameObject.Find("MainMenuTab").transform.Find("EquipmentTab/EquipmentTabUp"));
        return server;
    }

    /// <summary>
    /// One pack item as SyncPackDataPacket reads it, with no skills.
    /// </summary>
    public static void WriteItem(WriteStream s, int uid, int metaId, int level, int exp, byte star = 0, byte protection = 0)
    {
        s.Write(uid);
        s.Write(metaId);
        s.Write((short)level);
        s.Write(exp);
        s.Write(protection);
        s.Write(star);
        s.Write((byte)0);
    }

    /// <summary>
    /// Sends a pack sync (1 replaces the pack, 3 updates items, 4 removes them) of items given as
    /// uid, meta id, level, experience and, if there, star and protection, and runs frames
    /// until the client has handled it.
    /// </summary>
    public static void SyncPack(FakeGameServer server, byte op, params int[][] items)
    {
        server.Send(CommandType.CommandCode59, s =>
        {
            s.Write(op);
            s.Write((short)items.Length);
            foreach (int[] it in items) WriteItem(s, it[0], it[1], it[2], it[3], (byte)(it.Length > 4 ? it[4] : 0), (byte)(it.Length > 5 ? it[5] : 0));
        });
        GameHarness.FramesUntil(() => Array.TrueForAll(items, it =>
        {
            EquipmentMetaBase meta = EquipmentGeneralLogic.FindById(it[0]);
            return op == 4 ? meta == null : meta != null && meta.GetExpForNextLevel() == it[3] && meta.GetEffectiveLevel() == Math.Max(1, it[2]);
        }));
    }

    /// <summary>
    /// A finger put down on the button drawn at this transform and lifted a frame later.
    /// </summary>
    public static void Tap(Transform button)
    {
        float w = GlobalVars.GetScreenWidthForAspect(), h = GlobalVars.GetScreenHeightForAspect();
        float x = ((w / 2 + button.position.x) / w - 0.5f) * GlobalVars.ComputeScreenScale() + 0.5f;
        float y = (h / 2 + button.position.y) / h;
        Vector2 at = new Vector2(x * Screen.width, y * Screen.height);
        Input.SetTouches(new Touch(0, at, TouchPhase.Began));
        GameHarness.Frames(1);
        Input.SetTouches(new Touch(0, at, TouchPhase.Ended));
        GameHarness.Frames(1);
        Input.SetTouches();
        GameHarness.Frames(1);
    }

    /// <summary>
    /// True when no message of that command arrives within a few frames.
    /// </summary>
    public static bool NothingSent(FakeGameServer server, short cmd) => server.WaitFor(cmd, 20) == null;
}
