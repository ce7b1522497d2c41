using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StoryTests
{
    static string Line(GameObject dialog) => PvPSupport.Text(dialog.transform.Find("Text"));

    // Waits out the dialog's touch pause, then touches the screen for one frame.
    public static void Touch()
    {
        GameHarness.Frames(16);
        Input.SetTouches(new Touch(0, new Vector2(10, 10), TouchPhase.Began));
        GameHarness.Frames(1);
        Input.SetTouches();
    }

    [Fact]
    public void AMapStoryShowsItsLinesInOrderAndItsEndReportsTheProgress()
    {
        // A new player's progress (2): story 2, told before level 2, plays over stage 1's map as
        // the map tab opens it.
        using FakeGameServer server = LevelSupport.LogInToMap(1);
        LevelSupport.SendPlayerData(server, 2);
        TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("EquipmentTab/EquipmentTabUp"));
        GameHarness.Frames(2);
        TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("MapTab/MapTabUp"));
        GameObject dialog = GameObject.Find("StoryDialog");
        GameHarness.Frames(2);
        Assert.Equal(Vector3.one, dialog.transform.localScale);
        List<string> lines = new List<string> { Line(dialog) };
        Assert.NotNull(GameObject.Find("Figure"));
        Touch();
        lines.Add(Line(dialog));
        Assert.Null(GameObject.Find("Figure"));
        Touch();
        lines.Add(Line(dialog));
        Assert.Equal(new[] { "Story line 2", "Story line 3", "Story line 4" }, lines);
        Touch();
        Assert.True(dialog == null);
        FakeGameServer.Message sent = server.WaitFor(CommandType.CommandCode18);
        Assert.NotNull(sent);
        Assert.Equal(3, sent.Body().Read(0));
        Assert.Equal(3, StoryGeneralLogic.GetStoryProgress());
    }

    [Fact]
    public void AnExtraStoryStaysSeenAfterARestartAndAPassedStoryIsNotShownAgain()
    {
        // Special stage 1's level, on the special map the map's switch opens: its page, opened as
        // a special level's, tells extra story 1 from its story button.
        using FakeGameServer server = LevelSupport.LogInToMap();
        MapGeneralLogicV2.SetSpecialStage(MapGeneralLogicDataV2.LV_STAGE_SPECIAL + 1);
        TaskSupport.Tap(GameObject.FindWithTag("MapPageManager").transform.Find("SwitchMapButton/ButtonUp"));
        Transform page = LevelSupport.OpenLevel(17);
        Assert.Equal(MonoLevelDetailPageManager.FROM_MAP_TO_SPECIAL_LEVEL, LevelSupport.Field(page.GetComponent(typeof(MonoLevelDetailPageManager)), "_scanior"));
        TaskSupport.Tap(page.Find("StoryButton"));
        GameObject dialog = GameObject.Find("StoryDialog");
        GameHarness.Frames(2);
        Assert.Equal("Story line 5", Line(dialog));

        // While an error dialog is up, touches do not move the story on. The first commit names no
        // opener of the error dialog (CommonMenuUIData.ErrorDialogPath): it is made here.
        UnityEngine.Object error = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(CommonMenuUIData.ErrorDialogPath));
        error.name = "ErrorDialog";
        Touch();
        Assert.Equal("Story line 5", Line(dialog));
        UnityEngine.Object.Destroy(error);
        Touch();
        Assert.Equal("Story line 6", Line(dialog));
        Assert.False(StoryGeneralLogic.HasSeenStory(1));
        Touch();
        Assert.True(dialog == null);
        // Its end opens the level's page again.
        Assert.NotNull(GameObject.FindWithTag("LevelDetailPageManager"));
        StartSupport.ForgetLoadedGameData();
        Assert.True(StoryGeneralLogic.HasSeenStory(1));
        Assert.False(StoryGeneralLogic.HasSeenStory(2));

        // Inside-world progress moves on when its story ends and is sent to the server.
        StoryGeneralLogic.PlayInsideMapStory(null);
        GameHarness.Frames(2);
        Assert.Equal("Story line 7", Line(GameObject.Find("StoryDialog")));
        Touch();
        Assert.Equal(1, server.WaitFor(CommandType.CommandCode188).Body().Read(0));
        Assert.True(StoryGeneralLogic.HasPassedInsideStory(0));
        Assert.False(StoryGeneralLogic.HasPassedInsideStory(1));

        // A story the progress has passed is not shown in a level again.
        StoryGeneralLogic.SetStoryProgress(3);
        StoryGeneralLogic.TryPlayStoryInLevel(2, 1);
        StoryGeneralLogic.TryPlayInsideStoryInLevel(0, null);
        GameHarness.Frames(2);
        Assert.Null(GameObject.Find("StoryDialog"));

        // The page's back, then the level's fight button on the map, start the level.
        TaskSupport.Tap(GameObject.Find("BackButton(Clone)").transform);
        GameHarness.Frames(10);
        LevelSupport.Fight(server, 17);
        Assert.True(GameHarness.FramesUntil(() => Application.loadedLevelName == SceneGeneralLogicDataV2.GameLevelSceneName && MonoBasicLevel.levelManager != null, 120));
        Assert.IsType<LevelDesignSuperV3A>(MonoBasicLevel.levelManager.GetLevelDesign());
        Assert.Empty(SocialSupport.Errors);
    }

    [Fact]
    public void BackOnTheSpecialMapAfterItsLevelTheEndPagesBackClosesItAloneAndTheStoryIsThenRead()
    {
        // Special stage 1's level 17, fought from the special map and quit: that map, opened
        // again, tells extra story 1, and the level's end page opens over it.
        using FakeGameServer server = LevelSupport.LogInToMap();
        MapGeneralLogicV2.SetSpecialStage(MapGeneralLogicDataV2.LV_STAGE_SPECIAL + 1);
        TaskSupport.Tap(GameObject.FindWithTag("MapPageManager").transform.Find("SwitchMapButton/ButtonUp"));
        LevelSupport.Fight(server, 17);
        Assert.True(GameHarness.FramesUntil(() => MonoBasicLevel.levelManager != null && MonoBasicLevel.levelManager.IsRunningState(), 300));
        LevelSupport.Quit(MonoBasicLevel.levelManager);
        LevelSupport.AnswerFinish(server);
        Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("LevelEndPageManager") != null, 300));
        GameObject dialog = GameObject.Find("StoryDialog");
        // The story waits unshown under the end page; the page's back closes the page alone, and
        // then each touch reads one line.
        GameHarness.Frames(30);
        Assert.Equal(Vector3.zero, dialog.transform.localScale);
        TaskSupport.Tap(GameObject.Find("BackButton(Clone)").transform);
        GameHarness.Frames(2);
        Assert.Null(GameObject.FindWithTag("LevelEndPageManager"));
        Assert.Equal("Story line 5", Line(dialog));
        Touch();
        Assert.Equal("Story line 6", Line(dialog));
        Touch();
        Assert.True(dialog == null);
    }

    [Fact]
    public void AStoryToldBeforeItsLevelIsPassedIsNotToldOverTheMapOnceItIs()
    {
        using FakeGameServer server = LevelSupport.LogInToMap(2);
        // The server's player data: story 3 (told before level 3 is passed) is next, and its sync
        // has level 3 passed.
        LevelSupport.SendPlayerData(server, 3);
        LevelSupport.SyncLevel(server, 3, (byte)MapGeneralLogicDataV2.INT_WOR_TYPE_CLEARED, 1);
        TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("EquipmentTab/EquipmentTabUp"));
        GameHarness.Frames(2);
        TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("MapTab/MapTabUp"));
        GameHarness.Frames(2);
        Assert.NotNull(GameObject.FindWithTag("MapPageManager"));
        Assert.Null(GameObject.Find("StoryDialog"));
        Assert.Empty(SocialSupport.Errors);
    }
}
