using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class WorldBossTests
{
    readonly ITestOutputHelper _out;
    public WorldBossTests(ITestOutputHelper output) { _out = output; }

    static void WriteName(WriteStream s, string name) => s.Write(GameFraming.Text(name, GetPlayerMetaReadPacket.NICKNAME_MAX_LEN));

    // The special map's world boss panel, as the main menu's map switches to it.
    static Transform Panel()
    {
        TaskSupport.Tap(GameObject.FindWithTag("MapPageManager").transform.Find("SwitchMapButton/ButtonUp"));
        return GameObject.Find("WorldBossPanel").transform;
    }

    // A page's back button: its child, or the one it left at the root.
    static Transform BackButton(GameObject page)
    {
        for (int i = 0; i < page.transform.childCount; i++)
            if (page.transform.GetChild(i).name.StartsWith("BackButton")) return page.transform.GetChild(i);
        return GameObject.Find("BackButton(Clone)").transform;
    }

    [Fact]
    public void TheBossTheRankingAndAnExchangeComeFromTheServer()
    {
        using FakeGameServer server = SocialSupport.LogIn();
        server.Send(CommandType.CommandCode182, s => { s.Write((short)3); s.Write(4000); s.Write(9000); s.Write(100); s.Write(200); s.Write(75); s.Write((byte)0); });
        Assert.True(GameHarness.FramesUntil(() => WorldBossGeneralLogic.GetBossItem() != null));
        Assert.Equal(4000, WorldBossGeneralLogic.GetBossItem().GetCurHP());
        Assert.Equal(9000, WorldBossGeneralLogic.GetBossItem().GetMaxHP());

        // The panel's rank button opens the ranking in the map's place; it asks the server for
        // the tab last chosen.
        TaskSupport.Tap(Panel().Find("RankButton"));
        Assert.Null(GameObject.FindWithTag("MapPageManager"));
        FakeGameServer.Message ask = server.WaitFor(CommandType.CommandCode183);
        Assert.NotNull(ask);
        int rankType = ask.Body().Read(0);
        Assert.Equal(WorldBossGeneralLogic.RANK_TOP_LAST, rankType);
        Assert.True(RequestStatusManager.IsPending(RequestStatusManager.SyncWorldBossRankRequest));
        server.Send(CommandType.CommandCode184, s =>
        {
            s.Write((byte)rankType); s.Write(2);
            s.Write((byte)2);
            s.Write(11); WriteName(s, "Ann"); s.Write(1); s.Write(5000);
            s.Write(12); WriteName(s, "Bob"); s.Write(2); s.Write(3000);
        });
        Assert.True(GameHarness.FramesUntil(() => WorldBossGeneralLogic.GetRankData(rankType) != null));
        Assert.Equal(new[] { "Ann", "Bob" }, WorldBossGeneralLogic.GetRankData(rankType).ConvertAll(p => p.GetName()));
        Assert.Equal(2, WorldBossGeneralLogic.GetMyRank(rankType));
        Assert.False(RequestStatusManager.IsPending(RequestStatusManager.SyncWorldBossRankRequest));
        Assert.Equal(Vector3.zero, GameObject.Find("WorldBossRankBoxPageManager").transform.Find("HintText").localScale);
        // Each other tab asks for its own ranking alone.
        foreach (var (tab, type) in new[] { ("LastMyRankButton", WorldBossGeneralLogic.RANK_MY_LAST), ("CurTopRankButton", WorldBossGeneralLogic.RANK_TOP_TODAY), ("CurMyRankButton", WorldBossGeneralLogic.RANK_MY_TODAY) })
        {
            GameHarness.Frames(10);
            TaskSupport.Tap(GameObject.Find("WorldBossRankMenuBar").transform.Find(tab));
            Assert.Equal(type, server.WaitFor(CommandType.CommandCode183).Body().Read(0));
            server.Send(CommandType.CommandCode184, s => { s.Write((byte)type); s.Write(0); s.Write((byte)0); });
            Assert.True(GameHarness.FramesUntil(() => WorldBossGeneralLogic.GetRankData(type) != null));
            Assert.Null(server.WaitFor(CommandType.CommandCode183, 5));
        }
        // Back on the first tab, whose kept ranking is shown without asking.
        GameHarness.Frames(10);
        TaskSupport.Tap(GameObject.Find("WorldBossRankMenuBar").transform.Find("LastTopRankButton"));
        Assert.Null(server.WaitFor(CommandType.CommandCode183, 5));

        // Its back makes the special map again, whose exchange button opens one row per offer of
        // the data file; a row's button sends its id and the reply sets the coins left.
        TaskSupport.Tap(BackButton(GameObject.Find("WorldBossRankMenuBar")));
        Assert.True(GameHarness.FramesUntil(() => GameObject.Find("WorldBossPanel") != null));
        TaskSupport.Tap(GameObject.Find("WorldBossPanel").transform.Find("ExchangeButton"));
        GameObject page = GameObject.Find("WorldBossExchangePageManager");
        Assert.EndsWith("75", PvPSupport.Text(page.transform.Find("CoinText")));
        Assert.EndsWith("80", PvPSupport.Text(page.transform.GetChild(2).Find("CostText")));
        TaskSupport.Tap(page.transform.GetChild(2).Find("ExchangeButton"));
        FakeGameServer.Message exchange = server.WaitFor(CommandType.CommandCode185);
        Assert.Equal(1, exchange.Body().Read(0));
        server.Send(CommandType.CommandCode185, s => { s.Write((byte)SyncWorldBossExchangePacket.ResultSuccess); s.Write(45); });
        Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("GeneralSingleButtonDialog") != null));
        Assert.EndsWith("45", PvPSupport.Text(page.transform.Find("CoinText")));
        Assert.Empty(SocialSupport.Errors);
    }

    [Fact]
    public void AFailedOrUnknownExchangeSaysSoAndLeavesThePageCoinsAlone()
    {
        using FakeGameServer server = SocialSupport.LogIn();
        TaskSupport.Tap(Panel().Find("ExchangeButton"));
        GameObject page = GameObject.Find("WorldBossExchangePageManager");
        GameHarness.Frames(1);
        foreach (int result in new[] { SyncWorldBossExchangePacket.ResultFailed, 7 })
        {
            // A second tap waits out the button's guard against double taps.
            GameHarness.Frames(10);
            TaskSupport.Tap(page.transform.GetChild(2).Find("ExchangeButton"));
            Assert.NotNull(server.WaitFor(CommandType.CommandCode185));
            Assert.True(RequestStatusManager.IsPending(RequestStatusManager.SyncWorldBossExchangeRequest));
            server.Send(CommandType.CommandCode185, s => { s.Write((byte)result); s.Write(12); });
            Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("GeneralSingleButtonDialog") != null));
            GameObject dialog = GameObject.FindWithTag("GeneralSingleButtonDialog");
            int textId = result == SyncWorldBossExchangePacket.ResultFailed ? PacketCallbackManager.WorldBossExchangeTextId : PacketCallbackManager.UnknownErrorTextId;
            Assert.Equal(LocalizationGeneralLogicData.GetText(textId), PvPSupport.Text(dialog.transform.Find("DespText")));
            Assert.True(RequestStatusManager.IsDone(RequestStatusManager.SyncWorldBossExchangeRequest));
            Assert.DoesNotContain("12", PvPSupport.Text(page.transform.Find("CoinText")));
            Assert.True(StartSupport.TapOk(dialog));
        }

        // An offer's item opens its detail, whose back comes to the exchange again; the
        // exchange's back goes to the special map.
        TaskSupport.Tap(page.transform.GetChild(1).Find("Icon"));
        Assert.NotNull(GameObject.FindWithTag("EquipmentDetailPageManager"));
        Assert.Null(GameObject.Find("WorldBossExchangePageManager"));
        GameHarness.Frames(10);
        TaskSupport.Tap(GameObject.Find("BackButton(Clone)").transform);
        page = GameObject.Find("WorldBossExchangePageManager");
        Assert.Null(GameObject.FindWithTag("EquipmentDetailPageManager"));
        GameHarness.Frames(10);
        TaskSupport.Tap(BackButton(page));
        Assert.True(GameHarness.FramesUntil(() => GameObject.Find("WorldBossPanel") != null));
        Assert.Null(GameObject.Find("WorldBossExchangePageManager"));
        Assert.Empty(SocialSupport.Errors);
    }

    [Fact]
    public void ANewBossBecomesCurrentAndTheOldOneTheLast()
    {
        using FakeGameServer server = SocialSupport.LogIn();
        Action<short, short> boss = (cmd, id) => server.Send(cmd, s => { s.Write(id); s.Write(id * 100); s.Write(900); s.Write(1); s.Write(2); s.Write(0); s.Write((byte)0); });
        boss(CommandType.CommandCode182, 3);
        Assert.True(GameHarness.FramesUntil(() => WorldBossGeneralLogic.GetBossItem() != null));
        BossItem first = WorldBossGeneralLogic.GetBossItem();
        boss(CommandType.CommandCode182, 3);
        Assert.True(GameHarness.FramesUntil(() => WorldBossGeneralLogic.GetBossItem() != first));
        Assert.Null(WorldBossGeneralLogic.GetLastBossItem());
        BossItem same = WorldBossGeneralLogic.GetBossItem();
        boss(CommandType.CommandCode182, 4);
        Assert.True(GameHarness.FramesUntil(() => WorldBossGeneralLogic.GetBossItem().GetCurHP() == 400));
        Assert.Same(same, WorldBossGeneralLogic.GetLastBossItem());

        // An empty ranking shows the not-ready hint.
        TaskSupport.Tap(Panel().Find("RankButton"));
        int rankType = server.WaitFor(CommandType.CommandCode183).Body().Read(0);
        server.Send(CommandType.CommandCode184, s => { s.Write((byte)rankType); s.Write(0); s.Write((byte)0); });
        Assert.True(GameHarness.FramesUntil(() => WorldBossGeneralLogic.GetRankData(rankType) != null));
        Assert.Equal(Vector3.one, GameObject.Find("WorldBossRankBoxPageManager").transform.Find("HintText").localScale);
    }

    [Fact]
    public void TheBossButtonShowsTheRoundsTimeLeftOnADeviceAheadOfUtc()
    {
        using FakeGameServer server = LevelSupport.LogInToMap();
        MapGeneralLogicV2.SetSpecialStage(MapGeneralLogicDataV2.LV_STAGE_SPECIAL + 1);
        string zone = Environment.GetEnvironmentVariable("TZ");
        Environment.SetEnvironmentVariable("TZ", "Asia/Shanghai");
        TimeZoneInfo.ClearCachedData();
        try
        {
            // The round ends in two hours, more than the warning hour: the timer shows orange.
            int end = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 7200;
            server.Send(CommandType.CommandCode182, s => { s.Write((short)1); s.Write(4000); s.Write(9000); s.Write(100); s.Write(end); s.Write(0); s.Write((byte)0); });
            Assert.True(GameHarness.FramesUntil(() => WorldBossGeneralLogic.GetBossItem() != null));
            Transform button = Panel().Find("WorldBossLevelButton");
            // The form switch plays for 30 frames before the timer runs.
            GameHarness.Frames(40);
            Assert.Equal(CommonMenuUIData.ColorOrange, button.Find("LeftTimeText").renderer.material.color);
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", zone);
            TimeZoneInfo.ClearCachedData();
        }
    }

    [Fact]
    public void TheBossIsFoughtFromItsMapButtonToTheDamageReport()
    {
        using FakeGameServer server = LevelSupport.LogInToMap();
        // The box room the player data of a login gives; the special map at its first stage.
        EquipmentGeneralLogic.SetCapacity(40);
        MapGeneralLogicV2.SetSpecialStage(MapGeneralLogicDataV2.LV_STAGE_SPECIAL + 1);
        // The boss the server sends lights the boss button of the special map's panel.
        // The player has one fight left in this round.
        int end = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 3600, limit = WorldBossGeneralLogicData.PerformFightLimit;
        Action<int> boss = fights => server.Send(CommandType.CommandCode182, s => { s.Write((short)1); s.Write(4000); s.Write(9000); s.Write(100); s.Write(end); s.Write(0); s.Write((byte)fights); });
        boss(limit - 1);
        Assert.True(GameHarness.FramesUntil(() => WorldBossGeneralLogic.GetBossItem() != null));
        Transform button = Panel().Find("WorldBossLevelButton");
        GameHarness.Frames(1);
        Assert.Equal(Vector3.one, button.Find("BossHPBar").localScale);

        // Its detail page, which shows the fights, fights the boss beside a friend; the server
        // answers the level begin.
        TaskSupport.Tap(button.Find("MapIcons"));
        GameObject detail = GameObject.Find("WorldBossLevelDetailManager");
        Assert.EndsWith((limit - 1) + "/" + limit, PvPSupport.Text(detail.transform.Find("FightCountText")));
        Assert.Equal(Vector3.one, detail.transform.Find("FightButton").localScale);
        TaskSupport.Tap(detail.transform.Find("FightButton"));
        GameHarness.Frames(1);
        Assert.Null(GameObject.Find("WorldBossLevelDetailManager"));
        System.Collections.Generic.List<string> errors = new System.Collections.Generic.List<string>();
        Application.RegisterLogCallback((text, stack, type) => { if (type == LogType.Exception) errors.Add(text); });
        LevelSupport.FightBesideFriend(server);
        Assert.True(GameHarness.FramesUntil(() => Application.loadedLevelName == SceneGeneralLogicDataV2.GameLevelSceneName && MonoBasicLevel.levelManager != null, 120));
        GameHarness.Frames(1);
        Assert.IsType<LevelDesignWorldBoss>(MonoBasicLevel.levelManager.GetLevelDesign());

        // The player turns to the boss and fires; the boss keeps its hit points on the server, so
        // the fight runs out its clock, with nothing thrown from its start. The finish reports the
        // time and the damage dealt, and the end page over the map shows the damage.
        Assert.True(GameHarness.FramesUntil(() => MonoBasicLevel.levelManager.IsRunningState(), 300));
        LevelSupport.WalkRight(3);
        for (int finger = 10; finger < 40; finger++) LevelSupport.TapFire(finger);
        for (int i = 0; i < 100 && !MonoBasicLevel.levelManager.IsFinishedState(); i++)
            GameHarness.Frames(100);
        Assert.Empty(errors);
        ReadStream body = server.WaitFor(CommandType.CommandCode66).Body();
        body.Read((byte)0);
        Assert.Equal(MapGeneralLogicDataV2.WORLD_BOSS_LEVEL_ID + MapGeneralLogicDataV2.LevelIdOffsets[MapGeneralLogicDataV2.SpecialLevelMode], body.Read((short)0));
        body.Read(0); body.Read(0); body.Read((short)0); body.Read(0); body.Read((byte)0); body.Read((byte)0); body.Read((short)0);
        int time = body.Read(0), damage = body.Read(0);
        Assert.Equal(((LevelDesignWorldBoss)MonoBasicLevel.levelManager.GetLevelDesign()).GetTimeLimit(), time);
        Assert.True(damage > 0);
        LevelSupport.AnswerFinish(server);
        Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("LevelEndPageManager") != null, 300));
        Transform report = GameObject.FindWithTag("LevelEndPageManager").transform.Find("WorldBossLevelResult");
        Assert.True(GameHarness.FramesUntil(() => report.localScale == Vector3.one, 300));
        Assert.True(GameHarness.FramesUntil(() => PvPSupport.Text(report.Find("DamageValueText")) == damage.ToString(), 300));
        Assert.Equal(time.ToString(), PvPSupport.Text(report.Find("TimeValueText")));

        // The server's next sync counts that fight: a second one, at the limit, is refused.
        boss(limit);
        Assert.True(GameHarness.FramesUntil(() => WorldBossGeneralLogic.GetBossItem().GetFightCount() == limit));
        TaskSupport.Tap(BackButton(GameObject.FindWithTag("LevelEndPageManager")));
        GameHarness.Frames(10);
        // The special map, opened again after the fight, tells special stage 1's extra story: two
        // touches end it.
        Assert.NotNull(GameObject.Find("StoryDialog"));
        StoryTests.Touch();
        StoryTests.Touch();
        TaskSupport.Tap(GameObject.Find("WorldBossPanel").transform.Find("WorldBossLevelButton/MapIcons"));
        TaskSupport.Tap(GameObject.Find("WorldBossLevelDetailManager").transform.Find("FightButton"));
        Assert.NotNull(GameObject.FindWithTag("GeneralSingleButtonDialog"));
        Assert.NotNull(GameObject.Find("WorldBossLevelDetailManager"));
    }
}
