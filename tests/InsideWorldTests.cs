using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class InsideWorldTests
{
    readonly ITestOutputHelper _out;
    public InsideWorldTests(ITestOutputHelper output) { _out = output; }

    // A ranking reply: type, world line, percent, then the counted players.
    static void WriteRank(WriteStream s, int rankType, int line, int percent, params (int id, string name, int rank)[] players)
    {
        s.Write((byte)rankType); s.Write(line); s.Write(percent); s.Write((byte)players.Length);
        foreach (var p in players)
        {
            s.Write(p.id);
            s.Write(GameFraming.Text(p.name, GetPlayerMetaReadPacket.NICKNAME_MAX_LEN));
            s.Write(p.rank); s.Write(1000 - p.rank);
        }
    }

    // The inside world's map as a player reaches it: the main menu's map, and its port.
    static MonoMapPageManager InsideWorldMap()
    {
        MonoMainMenuTab.SetShowMapDireclty(true);
        SceneTable.Install();
        Application.LoadLevel(SceneGeneralLogicDataV2.MainMenuSceneName);
        Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("MapPageManager") != null));
        MonoMapPageManager map = (MonoMapPageManager)GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager));
        TaskSupport.Tap(map.transform.Find("InSideWorldPortButton"));
        Assert.True(MapGeneralLogicV2.IsInsideWorldMode());
        MapGeneralLogicV2.UseNormalMode();
        return map;
    }

    // The line picker, as the map's helper dialog opens it once its change of line is confirmed.
    static GameObject PickerButton(MonoMapPageManager map, int line)
    {
        Assert.True(GameHarness.FramesUntil(() => map._insideworldChangeUnTouchTime <= 0));
        GameHarness.Frames(10);
        TaskSupport.Tap(map.transform.Find("InsideWorldHelperButton"));
        GameHarness.Frames(1);
        GameObject change = ((MonoInsideWorldHelperDialog)GameObject.FindWithTag("InsideWorldHelperDialog").GetComponent(typeof(MonoInsideWorldHelperDialog)))._buttonChangeWorldLine;
        Assert.True(((UIImageButton)change.GetComponent(typeof(UIImageButton))).isEnabled);
        change.SendMessage("OnClick");
        GameObject ok = ((MonoGeneralDoubleButtonDialogV3)GameObject.Find("ChangeWorldLineAlertDialog").GetComponent(typeof(MonoGeneralDoubleButtonDialogV3)))._okButton;
        ok.SendMessage("OnClick");
        GameHarness.Frames(1);
        Assert.Null(GameObject.FindWithTag("InsideWorldHelperDialog"));
        return GameObject.FindWithTag("SelectWorldLineManager").transform.Find("WorldLine" + line).gameObject;
    }

    // The inside world the server syncs: enabled, on the line, tier 1, chapter 2, with coins.
    static void Sync(FakeGameServer server, int line, int coins)
    {
        server.Send(CommandType.CommandCode187, s => { s.Write((byte)1); s.Write(line); s.Write(1); s.Write(2); s.Write(coins); });
        Assert.True(GameHarness.FramesUntil(() => InsideWorldGeneralLogic.GetPendingCost() == coins && InsideWorldGeneralLogic.GetWorldLine() == line));
    }

    [Fact]
    public void TheInsideWorldsMapHoldsItsLevelsOfTheLineAndItsTowerOpensItsLevel()
    {
        GameHarness.Reset();
        using FakeGameServer server = PvPSupport.Connect(_out);
        Sync(server, 1, 0);
        MonoMapPageManager map = InsideWorldMap();
        GameHarness.Frames(1);
        var buttons = (System.Collections.Generic.List<LevelButtonV2>)typeof(MonoMapPageManager).GetField("_levelButtons", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(map);
        Assert.Equal(new[] { 201 }, buttons.ConvertAll(b => b.GetLevelMeta().GetLvMetaId()));

        // The tower's panel holds the endless level's button, which opens its detail.
        Transform panel = GameObject.FindWithTag("InsideWorldInfinitePanel").transform;
        TaskSupport.Tap(panel.Find("InfiniteLevelButton"));
        Assert.True(map.IsShowDetailPanel());
    }

    [Fact]
    public void PickingALineSendsItAndTheRankPagesShowTheServersRankings()
    {
        GameHarness.Reset();
        using FakeGameServer server = PvPSupport.Connect(_out);
        Sync(server, InsideWorldGeneralLogic.LineOne, 0);
        int uid = PlayerGeneralLogicV2.GetUserId();
        PlayerGeneralLogicV2.SetUserId(77);

        // Picking the current line only closes the picker; another line is asked of the server.
        MonoMapPageManager map = InsideWorldMap();
        foreach (int line in new[] { 1, 2 })
        {
            GameObject button = PickerButton(map, line);
            button.SendMessage("OnClick");
            GameHarness.Frames(1);
            Assert.Null(GameObject.Find("SelectWorldLineManager"));
        }
        Assert.Equal(2, server.WaitFor(CommandType.CommandCode167).Body().Read(0));
        Assert.True(RequestStatusManager.IsPending(RequestStatusManager.InsideWorldChangeLineRequest));
        // The server's answer puts the player on the new line.
        server.Send(CommandType.CommandCode167, s => s.Write(2));
        Assert.True(GameHarness.FramesUntil(() => InsideWorldGeneralLogic.GetWorldLine() == 2));
        Assert.False(RequestStatusManager.IsPending(RequestStatusManager.InsideWorldChangeLineRequest));
        InsideWorldGeneralLogic.SetWorldLine(InsideWorldGeneralLogic.LineOne);

        // The map's rank button offers the ranking: the overall ranking of the player's line
        // comes from the server.
        Assert.True(GameHarness.FramesUntil(() => map._insideworldChangeUnTouchTime <= 0));
        TaskSupport.Tap(map.transform.Find("InsideWorldRankButton"));
        GameHarness.Frames(1);
        GameObject ranking = GameObject.Find("SelectRankRewardManager").transform.Find("Selector/RankLabel").gameObject;
        ranking.SendMessage("OnClick");
        ReadStream ask = server.WaitFor(CommandType.CommandCode191).Body();
        MonoInsideWorldRankMenuBar bar = (MonoInsideWorldRankMenuBar)GameObject.Find("InsideWorldRankMenuBar").GetComponent(typeof(MonoInsideWorldRankMenuBar));
        MonoInsideWorldRankBoxPageManager box = (MonoInsideWorldRankBoxPageManager)GameObject.Find("InsideWorldRankBoxPageManager").GetComponent(typeof(MonoInsideWorldRankBoxPageManager));
        Assert.Equal(new[] { 1, 0, 1 }, new int[] { ask.Read((short)0), ask.Read((short)0), ask.Read((byte)0) });
        server.Send(CommandType.CommandCode192, s => WriteRank(s, 1, 1, 0, (11, "Ann", 1), (12, "Bob", 2)));
        Assert.True(GameHarness.FramesUntil(() => InsideWorldGeneralLogic.GetRankPlayers(1, 1) != null));
        Assert.Equal(new[] { "Ann", "Bob" }, InsideWorldGeneralLogic.GetRankPlayers(1, 1).ConvertAll(p => p.GetName()));
        Assert.False(RequestStatusManager.IsPending(RequestStatusManager.SyncInsideWorldRankRequest));
        Transform hint = box.transform.Find("HintText");
        Assert.Equal(Vector3.zero, hint.localScale);

        // The player's own ranking gives the percent shown under it.
        TaskSupport.Tap(bar.transform.Find("MyRank"));
        ask = server.WaitFor(CommandType.CommandCode191).Body();
        Assert.Equal(2, ask.Read((short)0));
        server.Send(CommandType.CommandCode192, s => WriteRank(s, 2, 1, 20, (30, "Cat", 6), (77, "Me", 7)));
        Assert.True(GameHarness.FramesUntil(() => InsideWorldGeneralLogic.GetRankPlayers(2, 1) != null));
        Assert.Equal(35, InsideWorldGeneralLogic.GetProgress());
        GameObject percent = GameObject.Find("RankPercentView");
        Assert.Equal("Top 35%", PvPSupport.Text(percent.transform.Find("DespText")));

        // Back on the overall tab the kept ranking is shown without asking again; an empty
        // ranking of another line shows the hint.
        TaskSupport.Tap(bar.transform.Find("AllRank"));
        Assert.False(RequestStatusManager.IsPending(RequestStatusManager.SyncInsideWorldRankRequest));
        Assert.False(percent.activeSelf);
        TaskSupport.Tap(box.transform.Find("WorldLine03"));
        ask = server.WaitFor(CommandType.CommandCode191).Body();
        Assert.Equal(new[] { 1, 0, 3 }, new int[] { ask.Read((short)0), ask.Read((short)0), ask.Read((byte)0) });
        server.Send(CommandType.CommandCode192, s => WriteRank(s, 1, 3, 0));
        Assert.True(GameHarness.FramesUntil(() => InsideWorldGeneralLogic.GetRankPlayers(1, 3) != null));
        Assert.Equal(Vector3.one * 8f, hint.localScale);
        PlayerGeneralLogicV2.SetUserId(uid);
    }

    [Fact]
    public void AnExchangeSetsTheCoinsLeftAndAFailureSaysSo()
    {
        GameHarness.Reset();
        using FakeGameServer server = PvPSupport.Connect(_out);
        // The inside world the server syncs: enabled, line 2, tier 1, chapter 2, 200 coins.
        Sync(server, 2, 200);
        Assert.Equal(new[] { 2, 1, 2 }, new[] { InsideWorldGeneralLogic.GetWorldLine(), InsideWorldGeneralLogic.GetWorldTier(), InsideWorldGeneralLogic.GetSelectedChapter() });
        Assert.True(InsideWorldGeneralLogic.IsEnabled());
        // The map's exchange button opens the exchange in the map's place.
        TaskSupport.Tap(InsideWorldMap().transform.Find("InsideWorldExchangeButton"));
        Assert.Null(GameObject.FindWithTag("MapPageManager"));
        GameObject page = GameObject.Find("InsideWorldExchangePageManager");
        GameHarness.Frames(1);
        Transform coins = GameObject.Find("InsideWorldCoinView").transform.Find("DespText");
        Assert.EndsWith(":200", PvPSupport.Text(coins));

        // One frame per offer of the data file, with its price and how many are left.
        Assert.EndsWith("80", PvPSupport.Text(GameObject.Find("1").transform.Find("CostText")));
        Assert.EndsWith("5", PvPSupport.Text(GameObject.Find("1").transform.Find("LeftText")));
        Assert.EndsWith("120", PvPSupport.Text(GameObject.Find("2").transform.Find("CostText")));
        Assert.EndsWith("0", PvPSupport.Text(GameObject.Find("2").transform.Find("LeftText")));

        // An offer's exchange button asks for it and opens no detail.
        TaskSupport.Tap(GameObject.Find("1").transform.Find("ExchangeButton"));
        Assert.Equal(1, server.WaitFor(CommandType.CommandCode189).Body().Read(0));
        Assert.Null(GameObject.FindWithTag("EquipmentDetailPageManager"));
        server.Send(CommandType.CommandCode189, s => { s.Write((byte)SyncInsideWorldExchangePacket.ResultSuccess); s.Write(120); });
        Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("GeneralSingleButtonDialog") != null));
        Assert.EndsWith(":120", PvPSupport.Text(coins));
        Assert.Equal(120, InsideWorldGeneralLogic.GetPendingCost());
        Assert.True(RequestStatusManager.IsDone(RequestStatusManager.SyncInsideWorldExchangeRequest));
        Assert.True(StartSupport.TapOk(GameObject.FindWithTag("GeneralSingleButtonDialog")));

        // A refused exchange says why and leaves the page's coins as they were.
        GameHarness.Frames(10);
        TaskSupport.Tap(GameObject.Find("1").transform.Find("ExchangeButton"));
        Assert.Equal(1, server.WaitFor(CommandType.CommandCode189).Body().Read(0));
        server.Send(CommandType.CommandCode189, s => { s.Write((byte)SyncInsideWorldExchangePacket.ResultFailed); s.Write(120); });
        Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("GeneralSingleButtonDialog") != null));
        Assert.Equal("Not enough coins", PvPSupport.Text(GameObject.FindWithTag("GeneralSingleButtonDialog").transform.Find("DespText")));
        Assert.EndsWith(":120", PvPSupport.Text(coins));
        Assert.True(StartSupport.TapOk(GameObject.FindWithTag("GeneralSingleButtonDialog")));

        // An offer's icon opens its detail in the exchange's place and asks for nothing; the
        // detail's back makes the exchange again, whose back makes the inside world's map again.
        TaskSupport.Tap(GameObject.Find("1").transform.Find("Icon"));
        Assert.NotNull(GameObject.FindWithTag("EquipmentDetailPageManager"));
        Assert.Null(GameObject.Find("InsideWorldExchangePageManager"));
        Assert.Null(server.WaitFor(CommandType.CommandCode189, 5));
        TaskSupport.Tap(GameObject.Find("BackButton(Clone)").transform);
        Assert.Null(GameObject.FindWithTag("EquipmentDetailPageManager"));
        Assert.NotNull(GameObject.Find("InsideWorldExchangePageManager"));
        Assert.Null(GameObject.FindWithTag("MapPageManager"));
        GameHarness.Frames(10);
        TaskSupport.Tap(GameObject.Find("BackButton(Clone)").transform);
        Assert.Null(GameObject.Find("InsideWorldExchangePageManager"));
        Assert.NotNull(((MonoMapPageManager)GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager))).GetInsideWorldRankButton());
    }

    [Fact]
    public void RankRewardsFollowTheChapterAndRankAndTheLineRulesFollowTheConfig()
    {
        GameHarness.Reset();
        using FakeGameServer server = PvPSupport.Connect(_out);
        InsideWorldGeneralLogic.SetSelectedChapter(2);
        Assert.Equal(new[] { 1, 11 }, InsideWorldGeneralLogic.GetRankRewards(1).ConvertAll(r => r.GetRangeFrom()));
        Assert.Equal(3, InsideWorldGeneralLogic.GetRankRewards(1)[0].GetLevel());
        // A named reward shows its own description; an equipment reward has none.
        Assert.Equal(string.Empty, InsideWorldGeneralLogic.GetRankRewards(2)[0].GetDescription());
        Assert.Equal("Gold crate", InsideWorldGeneralLogic.GetRankRewards(2)[1].GetName());
        Assert.Equal("A crate of coins", InsideWorldGeneralLogic.GetRankRewards(2)[1].GetDescription());
        Assert.Empty(InsideWorldGeneralLogic.GetRankRewards(3));
        InsideWorldGeneralLogic.SetSelectedChapter(1);
        Assert.Empty(InsideWorldGeneralLogic.GetRankRewards(1));

        // The reward page shows the player's line's rewards with their rank ranges, and a tab the
        // other line's.
        InsideWorldGeneralLogic.SetSelectedChapter(2);
        InsideWorldGeneralLogic.SetWorldLine(1);
        // The map's rank button offers the ranking and the rewards.
        TaskSupport.Tap(InsideWorldMap().transform.Find("InsideWorldRankButton"));
        GameHarness.Frames(1);
        GameObject rewards = GameObject.Find("SelectRankRewardManager").transform.Find("Selector/RankRewardLabel").gameObject;
        rewards.SendMessage("OnClick");
        GameHarness.Frames(1);
        GameObject bar = GameObject.Find("InsideWorldRewardMenuBar");
        Assert.EndsWith("1-10", PvPSupport.Text(GameObject.Find("0").transform.Find("RankText")));
        Assert.EndsWith("11-100", PvPSupport.Text(GameObject.Find("1").transform.Find("RankText")));
        TaskSupport.Tap(bar.transform.Find("WorldLine02"));
        GameHarness.Frames(1);
        Assert.EndsWith("11-20", PvPSupport.Text(GameObject.Find("1").transform.Find("RankText")));
        Assert.Equal("A crate of coins", PvPSupport.Text(GameObject.Find("1").transform.Find("DespText")));

        InsideWorldGeneralLogic.SetWorldLine(2);
        Assert.Equal(2100, InsideWorldGeneralLogic.GetLineBaseCost());
        Assert.Equal(2051, InsideWorldGeneralLogic.GetLineUnlockCost());
        InsideWorldGeneralLogic.SetWorldLine(4);
        Assert.Equal(0, InsideWorldGeneralLogic.GetLineBaseCost());
    }

    [Fact]
    public void EachLinesLimitsAndCostsComeFromItsBranchAndTheChapterGatesEntry()
    {
        GameHarness.Reset();
        GeneralLogicManagerV2.InitializeGameLogic();
        int level = PlayerGeneralLogicV2.GetExpLevel();
        try
        {
            // A bonus reaching the line's limit for the item's kind is over it; a line with no
            // branch has no room at all.
            EquipmentMetaBase weapon = new EquipmentMetaBase(1, 3, 0);
            InsideWorldGeneralLogic.LoadEquipBonuses(new System.Collections.Generic.List<int> { 1 }, new System.Collections.Generic.List<int> { 2 });
            InsideWorldGeneralLogic.SetWorldLine(1);
            Assert.False(InsideWorldGeneralLogic.IsEquipOverLimit(weapon));
            InsideWorldGeneralLogic.LoadEquipBonuses(new System.Collections.Generic.List<int> { 1, 1 }, new System.Collections.Generic.List<int> { 2, 3 });
            Assert.True(InsideWorldGeneralLogic.IsEquipOverLimit(weapon));
            InsideWorldGeneralLogic.SetWorldLine(2);
            Assert.False(InsideWorldGeneralLogic.IsEquipOverLimit(weapon));
            Assert.Equal(2f, InsideWorldGeneralLogic.GetInfinitePointRatio());
            InsideWorldGeneralLogic.SetWorldLine(3);
            Assert.True(InsideWorldGeneralLogic.IsEquipOverLimit(new EquipmentMetaBase(1001, 1, 0)));
            Assert.Equal(1f, InsideWorldGeneralLogic.GetInfinitePointRatio());
            Assert.Equal(new[] { 50, 80, 0 }, new[] { InsideWorldGeneralLogic.GetResetInfiniteCost(1), InsideWorldGeneralLogic.GetResetInfiniteCost(2), InsideWorldGeneralLogic.GetResetInfiniteCost(3) });
            Assert.Equal(new[] { 136, 137, 138 }, new[] { InsideWorldGeneralLogic.GetMapLevelIndex(0), InsideWorldGeneralLogic.GetMapLevelIndex(3), InsideWorldGeneralLogic.GetMapLevelIndex(7) });
            Assert.Equal(10, InsideWorldGeneralLogic.GetExchangeLimit());

            // The closed chapter of the config lets no one in; opened, the player's level decides,
            // and a completed chapter counts as closed again.
            PlayerGeneralLogicV2.SetExpLevel(5);
            Assert.False(InsideWorldGeneralLogic.CanEnterChallenge());
            InsideWorldGeneralLogic.SetChapterOpened(true);
            Assert.True(InsideWorldGeneralLogic.CanEnterChallenge());
            PlayerGeneralLogicV2.SetExpLevel(4);
            Assert.False(InsideWorldGeneralLogic.CanEnterChallenge());
            InsideWorldGeneralLogic.SetSelectedChapter(2);
            InsideWorldGeneralLogic.SetWorldLine(0);
            Assert.True(InsideWorldGeneralLogic.CanClaimReward());
            InsideWorldGeneralLogic.SetCompleted(true);
            Assert.False(InsideWorldGeneralLogic.CanClaimReward());
        }
        finally
        {
            InsideWorldGeneralLogic.SetCompleted(false);
            // No bonus left to put the later tests' pistol over a line's limit.
            InsideWorldGeneralLogic.LoadEquipBonuses(new System.Collections.Generic.List<int>(), new System.Collections.Generic.List<int>());
            InsideWorldGeneralLogic.Initialize();
            PlayerGeneralLogicV2.SetExpLevel(level);
        }
    }
}
