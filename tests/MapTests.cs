using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The map page's parts, reached from the main menu's map by taps.
/// </summary>
public class MapTests
{
    static MonoMapPageManager Map() => (MonoMapPageManager)GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager));

    [Fact]
    public void TheArrowsWalkTheStagesTheSwitchGoesToTheSpecialMapAndThePortEntersTheInsideWorld()
    {
        // On the map of the main menu, at its first stage.
        MapGeneralLogicV2.SetNormalStage(1);
        using FakeGameServer server = SocialSupport.LogIn();
        Transform map = Map().transform;
        // The arrows walk the normal stages: level 2 of stage 1 leads to stage 2.
        Assert.Equal(Vector3.zero, map.Find("PreviousStageArrow").localScale);
        TaskSupport.Tap(map.Find("NextStageArrow"));
        Assert.Equal(2, MapGeneralLogicV2.GetNormalStageIndex());
        GameHarness.Frames(10);
        TaskSupport.Tap(map.Find("PreviousStageArrow"));
        Assert.Equal(1, MapGeneralLogicV2.GetNormalStageIndex());
        GameHarness.Frames(10);

        TaskSupport.Tap(map.Find("SwitchMapButton/ButtonUp"));
        Assert.True(MapGeneralLogicV2.IsSpecialMode());
        Assert.False(Map().IsCurrentStageActive());
        TaskSupport.Tap(map.Find("SwitchMapButton/ButtonUp"));
        Assert.True(MapGeneralLogicV2.IsNormalMode());
        Assert.True(Map().IsCurrentStageActive());

        // The port enters the inside world, whose map offers its ranking; the switch leads back.
        TaskSupport.Tap(map.Find("InSideWorldPortButton"));
        Assert.True(MapGeneralLogicV2.IsInsideWorldMode());
        Assert.NotNull(Map().GetInsideWorldRankButton());
        Assert.Equal(Vector3.zero, map.Find("InSideWorldPortButton").localScale);
        TaskSupport.Tap(map.Find("SwitchMapButton/ButtonUp"));
        Assert.True(MapGeneralLogicV2.IsNormalMode());
        Assert.Empty(SocialSupport.Errors);
    }

    [Fact]
    public void TheEndlessTowersButtonOpensItsLevelBesideTheFriendsRanking()
    {
        using FakeGameServer server = LevelSupport.LogInToMap(3);
        Transform map = Map().transform;
        GameHarness.Frames(2);
        // The friends' ranking beside the tower holds the player.
        Assert.NotNull(GameObject.Find(SocialSupport.MyUid.ToString()));

        // The tower's own button is the lowest of its column; its neighbours stand above it.
        Transform tower = null;
        for (int i = 0; i < map.childCount; i++)
        {
            Transform child = map.GetChild(i);
            if (child.name.StartsWith("MapLevelButton") && child.position.x == 377 && (tower == null || child.position.y < tower.position.y)) tower = child;
        }
        TaskSupport.Tap(tower);
        Assert.True(Map().IsShowDetailPanel());
        Assert.Empty(SocialSupport.Errors);
    }

    [Fact]
    public void TheSpecialMapsPvPButtonOpensTheFriendsToFightAndTheMapUnderThemTakesNoTap()
    {
        // On the map of the main menu, at its first stage.
        MapGeneralLogicV2.SetNormalStage(1);
        using FakeGameServer server = SocialSupport.LogIn();
        Transform map = Map().transform;
        GameHarness.Frames(20);
        TaskSupport.Tap(map.Find("SwitchMapButton/ButtonUp"));
        TaskSupport.Tap(map.Find("PvPLevelButton"));
        GameObject box = GameObject.Find("FriendBoxPageManager");
        Assert.NotNull(box);
        Assert.Equal(MonoFriendBoxPageManager.PVP_FRIEND_VIEW_BOX, typeof(MonoFriendBoxPageManager).GetField("_scanior", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box.GetComponent(typeof(MonoFriendBoxPageManager))));
        // Under the box neither the map's switch nor the world boss panel's button takes a tap.
        TaskSupport.Tap(map.Find("SwitchMapButton/ButtonUp"));
        TaskSupport.Tap(map.Find("WorldBossPanel/WorldBossLevelButton"));
        Assert.True(MapGeneralLogicV2.IsSpecialMode());
        Assert.Null(GameObject.Find("WorldBossLevelDetailManager"));
        Assert.Empty(SocialSupport.Errors);
    }

    [Fact]
    public void ALevelCostingMoreStaminaThanThePlayerHasOffersTheChargeAndEachBackClosesItsPageAlone()
    {
        using FakeGameServer server = LevelSupport.LogInToMap(2);
        // The box room the player data of a login gives; level 3, the stage's one level, costs 5.
        EquipmentGeneralLogic.SetCapacity(40);
        PlayerGeneralLogicV2.SetStamina(4);
        PlayerGeneralLogicV2.SetHardCoins(PriceData.GetRecoverStaminaPrice() - 1);
        Transform level = Map().transform.Find("MapLevelButton(Clone)");
        // The level page's back, apart from its first drop frame, closes the page alone.
        TaskSupport.Tap(level);
        TaskSupport.Tap(GameObject.Find("BackButton(Clone)").transform);
        Assert.Null(GameObject.FindWithTag("LevelDetailPageManager"));
        Assert.Null(GameObject.FindWithTag("EquipmentDetailPageManager"));
        GameHarness.Frames(10);
        TaskSupport.Tap(level);
        Transform detail = GameObject.FindWithTag("LevelDetailPageManager").transform;
        Assert.Equal(Vector3.one, detail.Find("ChargeButton").localScale);
        GameHarness.Frames(10);
        // The charge page's back closes it, and its dialog's buy, a crystal short, opens the store,
        // whose back, apart from its cards, brings the map back.
        for (int i = 0; i < 2; i++)
        {
            TaskSupport.Tap(detail.Find("ChargeButton"));
            Assert.NotNull(GameObject.FindWithTag("ChargeStaminaPageManager"));
            GameHarness.Frames(30);
            TaskSupport.Tap(i == 0 ? GameObject.Find("BackButton(Clone)").transform : GameObject.Find("ChargeStaminaDialog").transform.Find("OkButton"));
            Assert.Null(GameObject.FindWithTag("ChargeStaminaPageManager"));
            GameHarness.Frames(10);
        }
        Assert.Null(server.WaitFor(CommandType.CommandCode75, 5));
        TaskSupport.Tap(GameObject.Find("BackButton(Clone)").transform);
        Assert.Null(GameObject.Find("StoreItemBoxPageManager"));
        Assert.False(StoreItemFrame.IsPurchasePending());
        Assert.NotNull(Map());

        // With the price in crystals the buy asks the server for the stamina.
        PlayerGeneralLogicV2.SetHardCoins(PriceData.GetRecoverStaminaPrice());
        GameHarness.Frames(10);
        TaskSupport.Tap(Map().transform.Find("MapLevelButton(Clone)"));
        TaskSupport.Tap(GameObject.FindWithTag("LevelDetailPageManager").transform.Find("ChargeButton"));
        GameHarness.Frames(30);
        TaskSupport.Tap(GameObject.Find("ChargeStaminaDialog").transform.Find("OkButton"));
        Assert.NotNull(server.WaitFor(CommandType.CommandCode75));
        Assert.Null(server.WaitFor(CommandType.CommandCode65, 5));
        Assert.Empty(SocialSupport.Errors);
    }

    [Fact]
    public void ANewsPagesLinkToASpecialPageOpensThatSpecialStage()
    {
        using FakeGameServer server = SocialSupport.Connect();
        // A player who took today's sign-in bonus and was asked to bind an hour ago: the main
        // menu's start-up steps end with the news page.
        PlayerPrefs.SetInt(DailyBonusGeneralLogic.LastSignInDayKey, DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day);
        GameDataStore.GetInstance().SetString("Last_Notify_Bind_Time", DateTime.Now.AddHours(-1).ToString());
        MonoMainMenuTab.SetShowMapDireclty(false);
        StartSupport.LoadMainMenu();
        Assert.True(GameHarness.FramesUntil(() => GameObject.Find("UniWebView") != null, 60));
        // The page's link to special page 2, as the web view hands it on.
        GameObject.Find("UniWebView").SendMessage("ReceivedMessage", "uniwebview://jump_to_map?type=special&page=2");
        GameHarness.Frames(2);
        Assert.Null(GameObject.Find("OpenWebView"));
        Assert.NotNull(Map());
        Assert.True(MapGeneralLogicV2.IsSpecialMode());
        Assert.Equal(MapGeneralLogicDataV2.LV_STAGE_SPECIAL + 2, MapGeneralLogicV2.GetCurrentStageNumber());
        Assert.Empty(SocialSupport.Errors);
    }

    [Fact]
    public void ACommunityLevelsFinishPacketBouncesItsButtonAndLeavesItsOpenIcon()
    {
        // A player in a community opens its stage from the community page; its level has a
        // finish packet.
        using FakeGameServer server = LevelSupport.LogInToMap(1, true, 4002);
        CommunityTests.SyncCommunity(server, 501, "Night Owls", (1001, "Ayla", 1), (SocialSupport.MyUid, "Me", 3));
        Assert.True(GameHarness.FramesUntil(() => CommunityGeneralLogic.HasCommunity()));
        PlayerGeneralLogicV2.SetExpLevel(CommunityGeneralLogicData.DefaultPageSize);
        MapGeneralLogicV2.FindLevelById(800).SetHaveFinishPacket(true);
        TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("FriendTab/FriendTabUp"));
        GameHarness.Frames(1);
        SocialSupport.TapTopButton("FriendTopButtonScroller", "MyCommunity");
        TaskSupport.Tap(GameObject.Find("CommunityStageButton(Clone)").transform);
        GameHarness.Frames(1);
        LevelButtonV2 button = LevelSupport.MapButton(800);
        Assert.True(button.GetLevelMeta().IsModeOpen(MapGeneralLogicDataV2.mLevelModeNormal));
        Mesh icon = ((MeshFilter)LevelSupport.LevelView(button).Find("MapIcons").GetComponent(typeof(MeshFilter))).mesh;
        Vector2[] open = icon.uv;
        // Once the bounce's timer runs out the open level keeps its open icon.
        GameHarness.Frames(10);
        Assert.Equal(open, icon.uv);
    }
}
