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
    public void TheSpecialMapsPvPButtonOpensTheFriendsToFight()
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
        Assert.Empty(SocialSupport.Errors);
    }

    [Fact]
    public void ALevelCostingMoreStaminaThanThePlayerHasOffersTheCharge()
    {
        using FakeGameServer server = LevelSupport.LogInToMap(2);
        // The box room the player data of a login gives; level 3, the stage's one level, costs 5.
        EquipmentGeneralLogic.SetCapacity(40);
        PlayerGeneralLogicV2.SetStamina(4);
        Transform level = Map().transform.Find("MapLevelButton(Clone)");
        TaskSupport.Tap(level);
        Transform detail = GameObject.FindWithTag("LevelDetailPageManager").transform;
        Assert.Equal(Vector3.one, detail.Find("ChargeButton").localScale);
        GameHarness.Frames(10);
        TaskSupport.Tap(detail.Find("ChargeButton"));
        Assert.NotNull(GameObject.FindWithTag("ChargeStaminaPageManager"));
        Assert.Null(server.WaitFor(CommandType.CommandCode65, 5));
        Assert.Empty(SocialSupport.Errors);
    }
}
