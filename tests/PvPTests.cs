using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class PvPTests
{
    readonly ITestOutputHelper _out;
    public PvPTests(ITestOutputHelper output) { _out = output; }

    static void Entry(WriteStream s, long from, long to, byte result)
    {
        s.Write(from); s.Write(to); s.Write(1000); s.Write(result);
    }

    // The log as the special map's log button shows it, from the main menu's map.
    static List<string> LogTexts()
    {
        if (GameObject.FindWithTag("MapPageManager") == null) SocialSupport.EnterMainMenu();
        Transform map = GameObject.FindWithTag("MapPageManager").transform;
        if (!MapGeneralLogicV2.IsSpecialMode()) TaskSupport.Tap(map.Find("SwitchMapButton/ButtonUp"));
        GameHarness.Frames(10);
        TaskSupport.Tap(map.Find("PvPLogButton"));
        Transform box = map.Find("PvPLogBoxManager");
        List<string> texts = new List<string>();
        for (int i = 0; i < box.transform.childCount; i++)
            texts.Add(PvPSupport.Text(box.GetChild(i).Find("InnerText")));
        return texts;
    }

    // The server's friend list: friends of these ids and levels, each in the first costume, a pistol
    // (and two more of one kind, if given) and the first role.
    static void SendFriends(FakeGameServer server, params (int id, short level)[] friends) => SendFriends(server, 0, friends);

    static void SendFriends(FakeGameServer server, int more, params (int id, short level)[] friends)
    {
        server.Send(CommandType.CommandCode42, s =>
        {
            s.Write((byte)0);
            s.Write((byte)friends.Length);
            foreach ((int id, short level) in friends)
            {
                s.Write(id);
                s.Write(GameFraming.Text("", GetPlayerMetaReadPacket.NICKNAME_MAX_LEN));
                s.Write(level);
                s.Write((byte)0);
                // Friend 81 is the one the server flags as the day's costume duel opponent.
                s.Write(id == 81 ? 1280267845 : 0);
                for (int i = 0; i < 3; i++) s.Write(0);
                s.Write(GameFraming.Text("", GetPlayerMetaReadPacket.NICKNAME_MAX_LEN));
                s.Write(0);
                int[] items = { 1001, 1, more, more, 0, 0, 0, 4001 };
                s.Write((byte)items.Length);
                foreach (int item in items) { s.Write(item); s.Write((short)1); s.Write((byte)1); s.Write((byte)0); }
            }
        });
        Assert.True(GameHarness.FramesUntil(() => FriendGeneralLogicV2.FindFriend(friends[0].id) != null));
    }

    // From the special map's PvP button, the friend's frame in the box and the dialog's fight button.
    static void ChooseOpponent(int id)
    {
        Transform map = GameObject.FindWithTag("MapPageManager").transform;
        if (!MapGeneralLogicV2.IsSpecialMode()) TaskSupport.Tap(map.Find("SwitchMapButton/ButtonUp"));
        GameHarness.Frames(10);
        TaskSupport.Tap(map.Find("PvPLevelButton"));
        TaskSupport.Tap(GameObject.Find("FriendBoxPageManager").transform.Find("" + id));
        // The world boss panel beside the PvP button takes no tap under the box.
        Assert.Null(GameObject.Find("WorldBossLevelDetailManager"));
        TaskSupport.Tap(GameObject.FindWithTag("ViewFriendDetailDialog").transform.Find("Button1"));
    }

    // The fight chosen, the main menu enters the PvP level through the loading scene; the copy.
    static BasicPlayer Duel(int id)
    {
        ChooseOpponent(id);
        Assert.True(GameHarness.FramesUntil(() => Application.loadedLevelName == SceneGeneralLogicDataV2.GameLevelSceneName, 60));
        GameHarness.Frames(1);
        Assert.True(MonoBasicLevel.levelManager.IsPvPLevel());
        return Assert.IsType<EnemyPlayer>(MonoBasicLevel.levelManager.GetPlayerManager().__n2b4c342f5433ebe591a1da77(0));
    }

    // A step toward the copy's depth, facing it, as a player lines up a shot.
    static void LineUp(BasicPlayer copy)
    {
        Vector3 to = copy.GetPosition() - MonoBasicLevel.levelManager.GetPlayer().GetPosition();
        Touch stick = LevelSupport.TouchOn("_moveStick", 2, TouchPhase.Stationary, Math.Sign(to.x) * 20f, Math.Abs(to.z) > 10 ? Math.Sign(to.z) * 20f : 0f);
        Input.SetTouches(stick);
        GameHarness.Frames(1);
        Input.SetTouches(new Touch(2, stick.position, TouchPhase.Ended));
        GameHarness.Frames(1);
    }

    // The result 168 sends for the opponent.
    static byte Result(FakeGameServer server, int id)
    {
        ReadStream result = server.WaitFor((short)CommandType.CommandCode168).Body();
        Assert.Equal(id, result.Read(0));
        return result.Read((byte)0);
    }

    // Player 42, equipped, at level 20 past the tutorial, whatever the tests before left; the special
    // map at its first stage, its extra story not yet seen.
    FakeGameServer ConnectAsPlayer42AtTheSpecialMapsFirstStage()
    {
        FakeGameServer server = PvPSupport.Connect(_out);
        // The id a login reply sets (the fake server's headers carry none).
        ProtocolHead.Uin = 42;
        PlayerGeneralLogicV2.SetUserId(42);
        PvPSupport.Equip();
        PlayerGeneralLogicV2.SetExpLevel(20);
        TutorialGeneralLogic.SetCurrentStep(TutorialGeneralLogicData.LastStepIndex + 1);
        MapGeneralLogicV2.SetSpecialStage(MapGeneralLogicDataV2.LV_STAGE_SPECIAL + 1);
        PlayerPrefs.DeleteKey("SeenStoryExtIds");
        return server;
    }

    [Fact]
    public void AFightAgainstAFriendsCopySendsItsResultAndTheServersLogIsShown()
    {
        using FakeGameServer server = ConnectAsPlayer42AtTheSpecialMapsFirstStage();
        SocialSupport.EnterMainMenu();
        // The friends at 10 and 30, the player at 20.
        SendFriends(server, (77, 10), (78, 30));
        // The weaker copy, fighting back, falls to the player's shots, lined up with it: the duel is won.
        BasicPlayer copy = Duel(77);
        for (int finger = 10; !copy.IsDead2() && finger < 2000; finger++)
        {
            LineUp(copy);
            LevelSupport.TapButton("_button1", finger, 0);
        }
        Assert.Equal(1, Result(server, 77));
        // A second duel the player quits from the pause dialog is lost; the special map, opened
        // again, first tells special stage 1's extra story, which two touches end.
        Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("MapPageManager") != null, 300));
        Assert.NotNull(GameObject.Find("StoryDialog"));
        StoryTests.Touch();
        StoryTests.Touch();
        Duel(77);
        Assert.True(GameHarness.FramesUntil(() => MonoBasicLevel.levelManager.IsRunningState(), 300));
        LevelSupport.Quit(MonoBasicLevel.levelManager);
        Assert.Equal(2, Result(server, 77));
        // The player standing still falls to the stronger copy's shots: lost too.
        Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("MapPageManager") != null, 300));
        copy = Duel(78);
        Assert.True(GameHarness.FramesUntil(() => MonoBasicLevel.levelManager.GetPlayer().IsDead2(), 9000));
        Assert.False(copy.IsDead2());
        Assert.Equal(2, Result(server, 78));

        server.Send((short)CommandType.CommandCode169, null);
        Assert.NotNull(server.WaitFor((short)CommandType.CommandCode170));
        server.Send((short)CommandType.CommandCode171, s => { s.Write((short)1); s.Write(0); s.Write(1); s.Write(9); Entry(s, 42, 77, 0); });
        Assert.True(GameHarness.FramesUntil(() => PvPGeneralLogic.GetLogList().Count == 1));
        Assert.Equal(new[] { "You lost to Player 77" }, LogTexts());
    }

    [Fact]
    public void AFriendsCopyAtFullHealthKeepsItsFirstWeaponOverItsMedicOne()
    {
        using FakeGameServer server = PvPSupport.Connect(_out);
        PvPSupport.Equip();
        PlayerGeneralLogicV2.SetExpLevel(20);
        TutorialGeneralLogic.SetCurrentStep(TutorialGeneralLogicData.LastStepIndex + 1);
        SocialSupport.EnterMainMenu();
        // Weapon 12 is a medic one (WeaponAIData): a copy takes it only below half health.
        SendFriends(server, 12, (79, 20));
        BasicPlayer copy = Duel(79);
        Assert.True(GameHarness.FramesUntil(() => MonoBasicLevel.levelManager.IsRunningState(), 300));
        GameHarness.Frames(30);
        Assert.Equal(1f, copy.GetHpFraction());
        Assert.Equal(0, copy.GetCurrentPlayerState().GetWeaponIndex());
    }

    [Fact]
    public void TheServersAnswerToAResultBringsTheLogSeenFromThePlayersSide()
    {
        using FakeGameServer server = PvPSupport.Connect(_out);
        PlayerGeneralLogicV2.SetUserId(42);
        server.Send((short)CommandType.CommandCode169, null);
        Assert.NotNull(server.WaitFor((short)CommandType.CommandCode170));
        server.Send((short)CommandType.CommandCode171, s =>
        {
            s.Write((short)4); s.Write(2); s.Write(2); s.Write(17);
            Entry(s, 42, 7, 1);
            Entry(s, 42, 8, 0);
            Entry(s, 9, 42, 1);
            Entry(s, 10, 42, 0);
        });
        Assert.True(GameHarness.FramesUntil(() => PvPGeneralLogic.GetLogList().Count == 4));
        Assert.Equal(new[] { "You beat Player 7", "You lost to Player 8", "Player 9 beat you", "You held off Player 10" }, LogTexts());

        // An empty log still shows one line.
        server.Send((short)CommandType.CommandCode171, s => { s.Write((short)0); s.Write(0); s.Write(0); s.Write(0); });
        Assert.True(GameHarness.FramesUntil(() => PvPGeneralLogic.GetLogList().Count == 0));
        Assert.Single(LogTexts());
    }

    [Fact]
    public void AFriendTooManyLevelsApartIsRefusedAndOneCloseEnoughBecomesTheOpponent()
    {
        using FakeGameServer server = PvPSupport.Connect(_out);
        int[] levels = { 20 + PvPGeneralLogic.PVP_DIFF_LEVEL_LIMIT + 1, 20 - PvPGeneralLogic.PVP_DIFF_LEVEL_LIMIT };
        SendFriends(server, (300 + levels[0], (short)levels[0]), (300 + levels[1], (short)levels[1]));
        // Equipped, as the map's endless tower ranks the player by its costume once its goods rest.
        PvPSupport.Equip();
        SocialSupport.EnterMainMenu();
        PlayerGeneralLogicV2.SetExpLevel(20);
        PlayerGeneralLogicV2.SetStamina(7);
        foreach (int level in levels)
        {
            RequestStatusManager.ClearStatuses();
            LevelGeneralLogicV2.SetLevelType(MapGeneralLogicDataV2.TYPE_NORMAL_STAGE);
            ChooseOpponent(300 + level);
            Assert.Equal(300 + level, LevelGeneralLogicV2.GetTeamId());
            Assert.Equal(7, LevelGeneralLogicV2.GetWaveNumber());
            bool refused = level > 20 + PvPGeneralLogic.PVP_DIFF_LEVEL_LIMIT;
            Assert.Equal(!refused, LevelGeneralLogicV2.GetIsSpecialLevel());
            Assert.Equal(!refused, RequestStatusManager.IsDone(RequestStatusManager.LevelBeginRequest));
            GameHarness.Frames(1);
            Assert.Equal(refused, GameObject.FindWithTag("GeneralSingleButtonDialog") != null);
            // The opponent taken, the main menu goes to the level's loading scene.
            Assert.Equal(refused, Application.loadedLevelName == SceneGeneralLogicDataV2.MainMenuSceneName);
            if (refused)
            {
                Assert.Equal(LocalizationGeneralLogicData.GetText(10714), PvPSupport.Text(GameObject.FindWithTag("GeneralSingleButtonDialog").transform.Find("DespText")));
                Assert.True(StartSupport.TapOk(GameObject.FindWithTag("GeneralSingleButtonDialog")));
            }
        }
    }

    [Fact]
    public void TheFirstDuelOfANewDayWithTheFlaggedFriendCountsTheDayFromOne()
    {
        using FakeGameServer server = ConnectAsPlayer42AtTheSpecialMapsFirstStage();
        // Yesterday's duels with the flagged friend reached the day's limit.
        GameDataStore.GetInstance().SetInt("LastCostumeServerPvPTime", GlobalVars.GetUtcDayStartUnixTime() - 3600);
        GameDataStore.GetInstance().SetInt("CurrentCostumeServerPvPTimes", MiscData.GetQueryAssistPvPTimeLimit());
        SocialSupport.EnterMainMenu();
        // 82 beside it, so that the box does not show the flagged friend as its fallback.
        SendFriends(server, (81, 20), (82, 20));
        // Today's first duel, quit, leaves the flagged friend in the PvP box for more (after the
        // special map's extra story).
        Duel(81);
        Assert.True(GameHarness.FramesUntil(() => MonoBasicLevel.levelManager.IsRunningState(), 300));
        LevelSupport.Quit(MonoBasicLevel.levelManager);
        Assert.Equal(2, Result(server, 81));
        Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("MapPageManager") != null, 300));
        Assert.NotNull(GameObject.Find("StoryDialog"));
        StoryTests.Touch();
        StoryTests.Touch();
        TaskSupport.Tap(GameObject.FindWithTag("MapPageManager").transform.Find("PvPLevelButton"));
        Assert.NotNull(GameObject.Find("FriendBoxPageManager"));
        Assert.NotNull(GameObject.Find("81"));
    }

    static string Md5(string text)
    {
        byte[] hash = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(text));
        return Convert.ToHexString(hash).ToLowerInvariant();
    }

    [Fact]
    public void APKResultIsSignedOverTheUserTheOpponentAndTheResultAndPKListsAreBounded()
    {
        using FakeGameServer server = PvPSupport.Connect(_out);
        PlayerGeneralLogicV2.SetUserId(42);
        foreach (bool win in new[] { true, false })
        {
            Assert.True(MonoNetworkManagerV2.GetInstance().SendPack(new PKResultWritePacket(win, 9L)));
            ReadStream body = server.WaitFor(CommandType.CommandCode4112).Body();
            Assert.Equal(9L, body.Read(0L));
            byte result = body.Read((byte)0);
            Assert.Equal(win ? 100 : 200, result);
            DATA_STRING sign = body.Read(new DATA_STRING(50));
            Assert.Equal(Md5("uid=42&pkUID=9&result=" + result), Encoding.UTF8.GetString(sign.GetData(), 0, sign.GetLength()));
        }

        // A query list holds at most 255 entries, a user info list at most 5.
        byte[] buffer = new byte[64];
        WriteStream tooMany = new WriteStream(buffer, (uint)buffer.Length);
        tooMany.Write((short)256);
        Assert.Throws<Exception>(() => new PKQueryReadPacket().Deserialize(new ReadStream(buffer, (uint)buffer.Length)));
        tooMany = new WriteStream(buffer, (uint)buffer.Length);
        tooMany.Write(3); tooMany.Write((short)6);
        Assert.Throws<Exception>(() => new PKUserInfoReadPacket().Deserialize(new ReadStream(buffer, (uint)buffer.Length)));
    }
}
