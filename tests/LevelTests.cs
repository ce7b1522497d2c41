using System;
using UnityEngine;
using Xunit;
using static LevelSupport;

public class LevelTests : IDisposable
{
    // The level scene is left after each test, so its manager stops running frames.
    public void Dispose()
    {
        MonoNetworkManagerV2.GetInstance().Logout();
        _server?.Dispose();
        PlayerLoop.SceneLoader = null;
        Application.LoadLevel(SceneGeneralLogicDataV2.LoadingMenuSceneName);
        GameHarness.Frames(1);
        MonoBasicLevel.levelManager = null;
        // A test that fixed the random draws lets the next ones draw freely again.
        UnityEngine.Random.seed = Environment.TickCount;
    }

    FakeGameServer _server;

    // A logged-in player taps level 2 (a story level) on the map and fights; the server answers
    // the level begin and the level scene comes through the loading scene.
    LevelManagerV2 StartStoryLevel()
    {
        _server = LevelSupport.LogInToMap();
        LevelSupport.Fight(_server, 2);
        Assert.True(GameHarness.FramesUntil(() => Application.loadedLevelName == SceneGeneralLogicDataV2.GameLevelSceneName, 60));
        GameHarness.Frames(1);
        return MonoBasicLevel.levelManager;
    }

    [Fact]
    public void WalkingOnBringsADecorationAheadIntoViewWhereItWasPut()
    {
        _server = LogInToMap();
        Fight(_server, 2);
        Assert.True(GameHarness.FramesUntil(() => Application.loadedLevelName == SceneGeneralLogicDataV2.GameLevelSceneName, 60));
        // One fixed draw of the decorations' places, made on the level's first frame: the first
        // lies ahead of the view, short of the level's right end.
        UnityEngine.Random.seed = 8;
        GameHarness.Frames(1);
        LevelManagerV2 level = MonoBasicLevel.levelManager;
        Transform item = GameObject.Find("PlatformItem1").transform;
        Vector3 placed = item.position;
        Assert.False(level.GetMainCamera().IsInsideScreenHorizontally(placed));
        Assert.True(GameHarness.FramesUntil(() => level.IsRunningState(), 300));
        while (!level.GetMainCamera().IsInsideScreenHorizontally(item.position) && level.GetPlayer().GetPosition().x < 2400) WalkRight(10);
        Assert.Equal(placed, item.position);
        Assert.True(level.GetMainCamera().IsInsideScreenHorizontally(item.position));
    }

    [Fact]
    public void AFingerLiftedPastTheSticksRimLetsNoLaterTouchSteer()
    {
        LevelManagerV2 level = StartStoryLevel();
        Assert.True(GameHarness.FramesUntil(() => level.IsRunningState(), 300));
        // A drag from the stick out past its far rim, lifted there.
        Input.SetTouches(TouchOn("_moveStick", 2, TouchPhase.Began, 20f));
        GameHarness.Frames(1);
        Input.SetTouches(TouchOn("_moveStick", 2, TouchPhase.Moved, 300f, 300f));
        GameHarness.Frames(1);
        Input.SetTouches(TouchOn("_moveStick", 2, TouchPhase.Ended, 300f, 300f));
        GameHarness.Frames(3);
        // A touch begun away from the stick slides into its outer ring and rests there.
        float x = level.GetPlayer().GetPosition().x;
        Input.SetTouches(TouchOn("_moveStick", 3, TouchPhase.Began, 300f, 300f));
        GameHarness.Frames(1);
        Input.SetTouches(TouchOn("_moveStick", 3, TouchPhase.Moved, 360f));
        GameHarness.Frames(1);
        Input.SetTouches(TouchOn("_moveStick", 3, TouchPhase.Stationary, 360f));
        GameHarness.Frames(10);
        Input.SetTouches();
        Assert.Equal(x, level.GetPlayer().GetPosition().x);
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
        Assert.True(npc.IsAlive() && !npc.IsKilled());
        Assert.Equal(1f, npc.GetHpRatio());
    }

    [Fact]
    public void OnAPhoneWiderThanTwoToOneTheStoryLevelStarts()
    {
        _server = LogInToMap();
        Fight(_server, 2);
        // The level scene comes on a 19.5:9 screen (the menus were tapped at the usual size).
        Screen.width = 2340;
        Screen.height = 1080;
        try
        {
            Assert.True(GameHarness.FramesUntil(() => MonoBasicLevel.levelManager != null && MonoBasicLevel.levelManager.IsRunningState(), 400));
        }
        finally
        {
            Screen.width = 960;
            Screen.height = 640;
        }
    }

    [Fact]
    public void QuittingAStoryLevelLosesItAndRunsTheFinishStepOnce()
    {
        LevelManagerV2 level = StartStoryLevel();
        Assert.True(GameHarness.FramesUntil(() => level.IsRunningState(), 300));
        LevelGeneralLogicV2.SetLifeCount(-1);

        // The pause dialog's quit: a loss with the player alive.
        LevelSupport.Quit(level);
        Assert.True(level.IsFinishedState());
        Assert.False(LevelGeneralLogicV2.GetHasOverride());
        Assert.Equal(0, LevelGeneralLogicV2.GetFourthSlotCount());
        level.EndLevel(true);
        Assert.False(LevelGeneralLogicV2.GetHasOverride());

        // No finish wait for a loss while alive: the finish step runs on the next frame.
        GameHarness.Frames(1);
        Assert.True(LevelGeneralLogicV2.GetIsPaused());
        Assert.Equal(PlayerGeneralLogicV2.GetExpLevel(), LevelGeneralLogicV2.GetLifeCount());
    }

    [Fact]
    public void ShotsKillTheFirstWaveAndWalkingOnBringsTheNext()
    {
        LevelManagerV2 level = StartStoryLevel();
        // The player starts facing back along the level; a step to the right turns it.
        GameHarness.FramesUntil(() => level.IsRunningState(), 300);
        WalkRight(3);
        Assert.False(level.GetPlayer().IsPlayer());
        Assert.True(GameHarness.FramesUntil(() => level.GetNpcManager().GetNPCList().Count >= 3, 300));

        int finger = 10;
        while (level.GetLevelScorer().GetTotalKilledNum() < 3 && finger < 200) TapFire(finger++);
        Assert.Equal(3, level.GetLevelScorer().GetTotalKilledNum());
        Assert.True(level.GetPlayer().GetCurrentHp() > 0);
        // The dead leave the field once their death has played.
        Assert.True(GameHarness.FramesUntil(() => level.GetNpcManager().GetNPCList().Count == 0, 600));

        // "wx900": the next wave (three of kind 10 and a strong elite of kind 1) waits for the
        // player to walk past x 900.
        GameHarness.Frames(60);
        Assert.Empty(level.GetNpcManager().GetNPCList());
        while (level.GetPlayer().GetPosition().x < 900) WalkRight(10);
        Assert.True(GameHarness.FramesUntil(() => level.GetNpcManager().GetNPCList().Count >= 4, 120));
        Assert.Equal(4, level.GetNpcManager().GetNPCList().Count);
        Assert.Single(level.GetNpcManager().GetNPCList(), npc => npc.IsElite());
    }

    [Fact]
    public void ABossDrivenByItsAnimatorIsBornRunsAtThePlayerAndDies()
    {
        LevelManagerV2 level = StartStoryLevel();
        // The first wave shot down, the field is the boss's alone.
        Assert.True(GameHarness.FramesUntil(() => level.GetNpcManager().GetNPCList().Count >= 3, 400));
        int finger = 10;
        ClearWave(level, ref finger);
        Assert.True(GameHarness.FramesUntil(() => level.GetNpcManager().GetNPCList().Count == 0, 600));
        System.Collections.Generic.List<string> errors = new System.Collections.Generic.List<string>();
        Application.RegisterLogCallback((text, stack, type) => { if (type == LogType.Exception) errors.Add(text); });
        // The boss as a level's boss wave brings it on, ahead of the player.
        level.GetNpcManager().SpawnNpc(NPCData.Npc300Id, (int)level.GetPlayer().GetPosition().x + 300, 0, false, null, null, 0);
        GameHarness.Frames(1);
        NPC_300 boss = (NPC_300)level.GetNpcManager().GetNPCList().Find(npc => npc is NPC_300);
        Animator animator = (Animator)boss.GetTransform().GetComponent(typeof(Animator));
        Assert.True(boss.IsBornAnimationPlaying());
        float gap = boss.GetPosition().x - level.GetPlayer().GetPosition().x;

        // The boss comes out of its birth and goes for the player, who stands still.
        Assert.True(GameHarness.FramesUntil(() => animator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("BaseLayer.NPC_300Run"), 300));
        GameHarness.Frames(30);
        Assert.True(Math.Abs(boss.GetPosition().x - level.GetPlayer().GetPosition().x) < gap);
        Assert.Empty(errors);

        // The player turns to it and fires: while it moves or attacks its shield takes the shots
        // (it loses nothing), and its attacks hurt the player.
        float hp = level.GetPlayer().GetCurrentHp();
        WalkRight(3);
        for (int limit = finger + 30; finger < limit; finger++) TapFire(finger);
        Assert.Equal(1f, boss.GetHpRatio());
        Assert.True(level.GetPlayer().GetCurrentHp() < hp);
        Assert.Empty(errors);

        // Its hit points run out as the mirror buff ends it. It plays its death and leaves the
        // field.
        boss.deadInMap();
        GameHarness.Frames(2);
        Assert.Equal(Animator.StringToHash("BaseLayer.NPC_300Die"), animator.GetCurrentAnimatorStateInfo(0).nameHash);
        Assert.True(GameHarness.FramesUntil(() => !level.GetNpcManager().GetNPCList().Contains(boss), 300));
        Assert.Empty(errors);
    }

    [Fact]
    public void ABossStandingIdleAfterItsBirthTakesThePlayersShots()
    {
        LevelManagerV2 level = StartStoryLevel();
        Assert.True(GameHarness.FramesUntil(() => level.IsRunningState(), 300));
        // One fixed draw of misses. Before the first wave the boss comes on near the player, in its
        // line of fire.
        UnityEngine.Random.seed = 3;
        int finger = 10;
        level.GetNpcManager().SpawnNpc(NPCData.Npc300Id, (int)level.GetPlayer().GetPosition().x + 150, (int)level.GetPlayer().GetPosition().z, false, null, null, 0);
        GameHarness.Frames(1);
        NPC_300 boss = (NPC_300)level.GetNpcManager().GetNPCList().Find(npc => npc is NPC_300);

        // Born, it stands idle a moment, neither moving nor busy, so its shield is down: the
        // player turns to it and its shots hurt it.
        Assert.Equal(BaseBoss.IdleState, boss.GetCurrentState());
        WalkRight(3);
        while (boss.GetCurrentState() == BaseBoss.IdleState && boss.GetHpRatio() == 1f) TapFire(finger++);
        Assert.True(boss.GetHpRatio() < 1f);
        Assert.Empty(SocialSupport.Errors);
    }

    // Steps toward the first NPC on the field (which turns the player to it), then fires once.
    static void FightFirstNpc(LevelManagerV2 level, int finger)
    {
        float dx = level.GetNpcManager().GetNPCList()[0].GetPosition().x - level.GetPlayer().GetPosition().x;
        Input.SetTouches(LevelSupport.TouchOn("_moveStick", 2, TouchPhase.Stationary, dx > 0 ? 20f : -20f));
        GameHarness.Frames(2);
        Input.SetTouches(LevelSupport.TouchOn("_moveStick", 2, TouchPhase.Ended, dx > 0 ? 20f : -20f));
        GameHarness.Frames(1);
        TapFire(finger);
    }

    static void ClearWave(LevelManagerV2 level, ref int finger)
    {
        for (int limit = finger + 300; level.GetNpcManager().GetNPCList().Count > 0 && finger < limit; finger++)
            if (level.GetNpcManager().GetNPCList()[0].IsKilled()) GameHarness.Frames(5); else FightFirstNpc(level, finger);
    }

    [Fact]
    public void ClearingBothWavesAndReachingTheExitWinsTheLevelAndReportsItToTheServer()
    {
        LevelManagerV2 level = StartStoryLevel();
        // One fixed draw of spawn places, dodges and misses: with others the elite may win.
        UnityEngine.Random.seed = 3;

        Assert.True(GameHarness.FramesUntil(() => level.GetNpcManager().GetNPCList().Count >= 3, 400));
        int finger = 10;
        ClearWave(level, ref finger);
        while (level.GetPlayer().GetPosition().x < 900) WalkRight(10);
        Assert.True(GameHarness.FramesUntil(() => level.GetNpcManager().GetNPCList().Count >= 4, 120));
        ClearWave(level, ref finger);
        Assert.Equal(7, level.GetLevelScorer().GetTotalKilledNum());

        // "sd": the exit appears just past the level's right end ("rightX" 2400), half way up its
        // depth; walking into it wins.
        Vector2 exit = new Vector2(2401, (level.GetLowerZ() + level.GetUpperZ()) / 2);
        for (int step = 0; step < 100 && !level.IsFinishedState(); step++)
        {
            Vector3 at = level.GetPlayer().GetPosition();
            Vector2 stick = new Vector2(exit.x - at.x, exit.y - at.z).normalized * 20f;
            Input.SetTouches(LevelSupport.TouchOn("_moveStick", 2, TouchPhase.Stationary, stick.x, stick.y));
            GameHarness.Frames(3);
        }
        Input.SetTouches();
        Assert.True(level.IsFinishedState());
        Assert.True(LevelGeneralLogicV2.GetHasOverride());
        var finish = LevelSupport.ReadFinish(_server.WaitFor(CommandType.CommandCode66).Body());
        Assert.Equal((byte)LevelFinishPacket.SecondIndex, finish.pass);
        Assert.Equal((short)(2 + MapGeneralLogicDataV2.LevelIdOffsets[MapGeneralLogicDataV2.mLevelModeNormal]), finish.id);
        // The win's exp: the level's exp and a bonus of one a kill.
        Assert.Equal(7, LevelGeneralLogicV2.GetSecondSlotCount());
        Assert.Equal(LevelGeneralLogicV2.GetFirstSlotCount() + 7, finish.exp);

        // The server takes it, with the level's sync: its normal mode cleared, finished 20 times.
        // The game goes back to the menu, whose map shows the end page.
        LevelSupport.SyncLevel(_server, 2, (byte)MapGeneralLogicDataV2.INT_WOR_TYPE_CLEARED, 20);
        LevelSupport.AnswerFinish(_server);
        Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("LevelEndPageManager") != null, 300));
        Transform page = GameObject.FindWithTag("LevelEndPageManager").transform;
        Assert.Equal(LocalizationGeneralLogicData.GetText(40210), ((TextMesh)page.Find("TitleText").GetComponent(typeof(TextMesh))).text);
        // The EXP counts up to the finish's exp and kill bonus, capped by the times finished.
        int exp = Math.Min(LevelGeneralLogicV2.GetFirstSlotCount() + LevelGeneralLogicV2.GetSecondSlotCount(), 20);
        Assert.True(exp > 0);
        Assert.True(GameHarness.FramesUntil(() => ((TextMesh)page.Find("EXPText").GetComponent(typeof(TextMesh))).text.EndsWith(" " + exp), 300));
        Assert.Empty(SocialSupport.Errors);
    }

    [Fact]
    public void ALevelsStoryPlaysAsItStartsAndTheLevelRunsOnceItIsRead()
    {
        _server = LevelSupport.LogInToMap(2);
        // The server's player data: story 3, told before level 3, is next.
        LevelSupport.SendPlayerData(_server, 3);
        LevelSupport.Fight(_server, 3);
        Assert.True(GameHarness.FramesUntil(() => GameObject.Find("StoryDialog") != null, 90));
        LevelManagerV2 level = MonoBasicLevel.levelManager;
        GameHarness.Frames(200);
        Assert.False(level.IsRunningState());
        Assert.Equal("Story line 8", PvPSupport.Text(GameObject.Find("StoryDialog").transform.Find("Text")));
        Input.SetTouches(new Touch(0, new Vector2(10, 10), TouchPhase.Began));
        GameHarness.Frames(1);
        Input.SetTouches();
        Assert.True(GameHarness.FramesUntil(() => GameObject.Find("StoryDialog") == null, 10));
        Assert.Equal(4, _server.WaitFor(CommandType.CommandCode18).Body().Read(0));
        Assert.True(GameHarness.FramesUntil(() => level.IsRunningState(), 10));
        Assert.Empty(SocialSupport.Errors);
    }

    [Fact]
    public void ThePauseButtonOrEscapeOpensThePauseDialogWhoseBackResumesAndQuitLoses()
    {
        LevelManagerV2 level = StartStoryLevel();
        Assert.True(GameHarness.FramesUntil(() => level.IsRunningState(), 300));
        GameObject hud = (GameObject)typeof(InLevelUIManagerV3).GetField("_uiView", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(level.GetInLevelUI());
        EquipmentSupport.Tap(hud.transform.Find("PauseButton/Up"));
        MonoLevelPauseDialog dialog = UnityEngine.Object.FindObjectOfType<MonoLevelPauseDialog>();
        Assert.True(dialog != null && dialog.IsShow());
        Assert.False(level.IsRunningState());
        Vector3 stopped = level.GetPlayer().GetPosition();
        GameHarness.Frames(30);
        Assert.Equal(stopped, level.GetPlayer().GetPosition());

        // Back: the dialog goes and the player walks again.
        EquipmentSupport.Tap(dialog.transform.Find("BackButton/ButtonUp"));
        Assert.True(level.IsRunningState());
        Assert.False(dialog.IsShow());
        WalkRight(10);
        Assert.True(level.GetPlayer().GetPosition().x > stopped.x);

        // Escape pauses too; quit asks again in the quit dialog, whose cancel goes back to the
        // pause dialog and whose OK loses the level, which reports it and shows the end page.
        Input.SetKey(KeyCode.Escape, true);
        GameHarness.Frames(1);
        Input.SetKey(KeyCode.Escape, false);
        GameHarness.Frames(1);
        Assert.True(dialog.IsShow() && !level.IsRunningState());
        EquipmentSupport.Tap(dialog.transform.Find("QuitButton/ButtonUp"));
        MonoLevelQuitDialog quit = LevelSupport.QuitDialog();
        Assert.False(dialog.IsShow() || level.IsRunningState() || level.IsFinishedState());
        EquipmentSupport.Tap(quit.transform.Find("CancelButton/ButtonUp"));
        Assert.True(GameHarness.FramesUntil(() => quit == null, 60));
        Assert.True(dialog.IsShow() && !level.IsRunningState());
        EquipmentSupport.Tap(dialog.transform.Find("BackButton/ButtonUp"));
        Assert.True(level.IsRunningState());
        Quit(level);
        Assert.Equal((byte)LevelFinishPacket.FirstIndex, LevelSupport.ReadFinish(_server.WaitFor(CommandType.CommandCode66).Body()).pass);
        LevelSupport.AnswerFinish(_server);
        Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("LevelEndPageManager") != null, 300));
        Assert.Empty(SocialSupport.Errors);
    }

    [Fact]
    public void WhenThePlayersSideFallsTheSaveMeDialogRevivesForItsPriceOrGivesTheLevelUp()
    {
        LevelManagerV2 level = StartStoryLevel();
        PlayerGeneralLogicV2.SetHardCoins(PriceData.GetRevivePrice());
        // The melee NPCs come within their reach and their blows land until one of the player's
        // side (the player or the friend beside it) falls; a second later the save-me offer stops
        // the field.
        Assert.True(GameHarness.FramesUntil(() => GameObject.Find("SaveMeDialog") != null, 4000));
        BasicPlayer fallen = level.GetPlayerManager().GetList().Find(p => p.IsDead2());
        BaseNPC npc = level.GetNpcManager().GetNPCList()[0];
        Vector3 stopped = npc.GetPosition();
        GameHarness.Frames(30);
        Assert.Equal(stopped, npc.GetPosition());
        Assert.False(level.IsRunningState());

        // Revive: command 71 goes out and its reply revives the fallen; the level runs again.
        EquipmentSupport.Tap(GameObject.Find("SaveMeDialog").transform.Find("LeftButton/DialogButtonUp"));
        _server.WaitFor(CommandType.CommandCode71);
        _server.Send(CommandType.CommandCode71, s => s.Write((byte)VerifyPlayerRelivePacket.ResultSuccess));
        Assert.True(GameHarness.FramesUntil(() => !fallen.IsDead2(), 120));
        Assert.True(level.IsRunningState());

        // The next fall, with the crystals spent: the offer opens the store, or gives the level up,
        // which is reported lost and ends on the end page.
        PlayerGeneralLogicV2.SetHardCoins(PriceData.GetRevivePrice() - 1);
        Assert.True(GameHarness.FramesUntil(() => GameObject.Find("SaveMeDialog") == null, 60));
        Assert.True(GameHarness.FramesUntil(() => GameObject.Find("SaveMeDialog") != null, 4000));
        GameHarness.Frames(30);
        Assert.Equal(LocalizationGeneralLogicData.GetText(10962), SocialSupport.TextOf(GameObject.Find("SaveMeDialog").transform.Find("Desp1Text")));
        EquipmentSupport.Tap(GameObject.Find("SaveMeDialog").transform.Find("LeftButton/DialogButtonUp"));
        Assert.NotNull(GameObject.Find("StoreItemBoxPageManager"));
        Assert.True(GameHarness.FramesUntil(() => GameObject.Find("SaveMeDialog") != null && ((MonoGeneralDoubleButtonDialog)GameObject.Find("SaveMeDialog").GetComponent(typeof(MonoGeneralDoubleButtonDialog))).IsActive(), 60));
        EquipmentSupport.Tap(GameObject.Find("SaveMeDialog").transform.Find("RightButton/DialogButtonUp"));
        Assert.Equal((byte)LevelFinishPacket.FirstIndex, LevelSupport.ReadFinish(_server.WaitFor(CommandType.CommandCode66).Body()).pass);
        LevelSupport.AnswerFinish(_server);
        Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("LevelEndPageManager") != null, 600));
        Assert.Empty(SocialSupport.Errors);
    }

    [Fact]
    public void AHardLevelStartsHardFromTheMapAndItsQuitIsReportedAsTheHardLevel()
    {
        _server = LevelSupport.LogInToMap(2);
        // The server's sync for a player who has won level 3: its normal mode cleared.
        LevelSupport.SyncLevel(_server, 3, (byte)MapGeneralLogicDataV2.INT_WOR_TYPE_CLEARED, 1);
        Transform detail = LevelSupport.OpenLevel(3), recommendedLv = detail.Find("RecommendedLvNumText");
        string normalLv = SocialSupport.TextOf(recommendedLv);
        // Each mode tab, apart from the first drop frame, turns the page to its own mode (its
        // recommended level) alone; the hard tab takes a tap once the normal mode is passed.
        foreach (string mode in new[] { "Normal", "Survival", "Normal", "Survival" })
        {
            TaskSupport.Tap(detail.Find($"LevelModeTab/{mode}LevelTab/{mode}LevelTabUp"));
            Assert.Equal(mode == "Normal", SocialSupport.TextOf(recommendedLv) == normalLv);
            Assert.Null(GameObject.FindWithTag("EquipmentDetailPageManager"));
            GameHarness.Frames(10);
        }
        TaskSupport.Tap(detail.Find("FightButton"));
        LevelSupport.FightBesideFriend(_server);
        Assert.True(GameHarness.FramesUntil(() => Application.loadedLevelName == SceneGeneralLogicDataV2.GameLevelSceneName, 60));
        GameHarness.Frames(1);
        LevelManagerV2 level = MonoBasicLevel.levelManager;
        // The hard file: three NPCs at once, one of them a strong elite, and a harder level.
        Assert.Equal(MapGeneralLogicDataV2.mLevelModeHard, LevelGeneralLogicV2.GetLevelMode());
        Assert.Equal(4 + LevelGeneralLogicV2.GetDifficulty(), level.GetLevelDesign().GetHardLevel());
        Assert.True(GameHarness.FramesUntil(() => level.GetNpcManager().GetNPCList().Count >= 3, 300));
        Assert.Single(level.GetNpcManager().GetNPCList(), npc => npc.IsElite());

        // The pause dialog's quit.
        LevelSupport.Quit(level);
        var finish = LevelSupport.ReadFinish(_server.WaitFor(CommandType.CommandCode66).Body());
        Assert.Equal((byte)LevelFinishPacket.FirstIndex, finish.pass);
        Assert.Equal((short)(3 + MapGeneralLogicDataV2.LevelIdOffsets[MapGeneralLogicDataV2.mLevelModeHard]), finish.id);
        LevelSupport.AnswerFinish(_server);
        Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("LevelEndPageManager") != null, 300));
        Assert.Equal(LocalizationGeneralLogicData.GetText(40311), ((TextMesh)GameObject.FindWithTag("LevelEndPageManager").transform.Find("TitleText").GetComponent(typeof(TextMesh))).text);
    }

    [Fact]
    public void TheInsideWorldsLevelStartsFromThePortAndItsQuitShowsTheEndPage()
    {
        _server = LevelSupport.LogInToMap();
        // The server's sync of the inside world puts the player on its first line, whose map the
        // port opens.
        _server.Send(CommandType.CommandCode187, s => { s.Write((byte)1); s.Write(1); s.Write(1); s.Write(2); s.Write(0); });
        Assert.True(GameHarness.FramesUntil(() => InsideWorldGeneralLogic.GetWorldLine() == 1));
        TaskSupport.Tap(GameObject.FindWithTag("MapPageManager").transform.Find("InSideWorldPortButton"));
        LevelSupport.Fight(_server, 201);
        Assert.True(GameHarness.FramesUntil(() => Application.loadedLevelName == SceneGeneralLogicDataV2.GameLevelSceneName, 60));
        GameHarness.Frames(1);
        LevelManagerV2 level = MonoBasicLevel.levelManager;
        Assert.IsType<LevelDesignV3C>(level.GetLevelDesign());
        Assert.True(GameHarness.FramesUntil(() => level.GetNpcManager().GetNPCList().Count > 0, 300));

        // The pause dialog's quit.
        LevelSupport.Quit(level);
        Assert.Equal((short)(201 + MapGeneralLogicDataV2.LevelIdOffsets[MapGeneralLogicDataV2.InsideWorld]), LevelSupport.ReadFinish(_server.WaitFor(CommandType.CommandCode66).Body()).id);
        LevelSupport.AnswerFinish(_server);
        Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("LevelEndPageManager") != null, 300));
        Assert.Empty(SocialSupport.Errors);
    }

    [Fact]
    public void TheCommunityLevelStartsFromTheCommunityStageBesideAMemberAndItsQuitShowsTheEndPage()
    {
        // A player in a community (with its first badge) whose member is the friend (of the second
        // role, which is no badge) taps the community page's stage button, which opens the special
        // map at the community stage.
        _server = LevelSupport.LogInToMap(1, true, 4002);
        CommunityTests.SyncCommunity(_server, 501, "Night Owls", (1001, "Ayla", 1), (SocialSupport.MyUid, "Me", 3));
        Assert.True(GameHarness.FramesUntil(() => CommunityGeneralLogic.HasCommunity()));
        PlayerGeneralLogicV2.SetExpLevel(CommunityGeneralLogicData.DefaultPageSize);
        TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("FriendTab/FriendTabUp"));
        GameHarness.Frames(1);
        SocialSupport.TapTopButton("FriendTopButtonScroller", "MyCommunity");
        TaskSupport.Tap(GameObject.Find("CommunityStageButton(Clone)").transform);
        Assert.True(MapGeneralLogicV2.IsSpecialMode());
        // Its level, the detail page's fight and the member's frame in the community's box.
        LevelSupport.Fight(_server, 800);
        Assert.True(GameHarness.FramesUntil(() => Application.loadedLevelName == SceneGeneralLogicDataV2.GameLevelSceneName, 60));
        GameHarness.Frames(1);
        LevelManagerV2 level = MonoBasicLevel.levelManager;
        Assert.IsType<LevelDesignV3A>(level.GetLevelDesign());
        Assert.True(GameHarness.FramesUntil(() => level.GetNpcManager().GetNPCList().Count >= 3, 300));

        // The pause dialog's quit.
        LevelSupport.Quit(level);
        Assert.Equal((short)(800 + MapGeneralLogicDataV2.LevelIdOffsets[MapGeneralLogicDataV2.SpecialLevelMode]), LevelSupport.ReadFinish(_server.WaitFor(CommandType.CommandCode66).Body()).id);
        LevelSupport.AnswerFinish(_server);
        Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("LevelEndPageManager") != null, 300));
        Assert.Empty(SocialSupport.Errors);
    }

    [Fact]
    public void AChallengeLevelStartsFromTheMapAndItsQuitShowsTheEndPage()
    {
        _server = LevelSupport.LogInToMap(3);
        LevelSupport.Fight(_server, 4);
        Assert.True(GameHarness.FramesUntil(() => Application.loadedLevelName == SceneGeneralLogicDataV2.GameLevelSceneName, 60));
        GameHarness.Frames(1);
        LevelManagerV2 level = MonoBasicLevel.levelManager;
        Assert.IsType<LevelDesignChallengeV3>(level.GetLevelDesign());
        Assert.True(GameHarness.FramesUntil(() => level.GetNpcManager().GetNPCList().Count > 0, 600));

        // The pause dialog's quit.
        LevelSupport.Quit(level);
        Assert.Equal((short)4, LevelSupport.ReadFinish(_server.WaitFor(CommandType.CommandCode66).Body()).id);
        LevelSupport.AnswerFinish(_server, 610);
        Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("LevelEndPageManager") != null, 300));
        // A challenge's end page is titled with the level's name; its inside-world result counts
        // up to the server's points.
        Transform page = GameObject.FindWithTag("LevelEndPageManager").transform;
        Assert.Equal(LocalizationGeneralLogicData.GetText(40400), PvPSupport.Text(page.Find("TitleText")));
        Assert.True(GameHarness.FramesUntil(() => PvPSupport.Text(page.Find("InsideWorldLevelResult/FinalPtNumText")) == "610", 900));
        // Under the end page the map takes no tap; the page's back closes the page alone.
        GameHarness.Frames(30);
        TaskSupport.Tap(GameObject.FindWithTag("MapPageManager").transform.Find("SwitchMapButton/ButtonUp"));
        Assert.True(MapGeneralLogicV2.IsNormalMode());
        TaskSupport.Tap(GameObject.Find("BackButton(Clone)").transform);
        Assert.Null(GameObject.FindWithTag("LevelEndPageManager"));
        Assert.Null(GameObject.FindWithTag("LevelDetailPageManager"));
        Assert.Empty(SocialSupport.Errors);
    }

    [Fact]
    public void AChallengesSmallBossDropsItsAmmoAsItsHitPointsFall()
    {
        // A player past level 30, whose challenge is harder, and its friend with autoguns (weapon
        // 3), whose hits the small boss outlasts.
        _server = LevelSupport.LogInToMap(3, true, 4001, 3);
        EquipmentGeneralLogic.AddEquipment(new EquipmentMetaBase(EquipmentGeneralLogicData.WeaponKindId, 3, 9004, 1, 0, 0, 1, 0, null, null));
        PlayerGeneralLogicV2.ApplySuitAndRefresh(new int[] { 9002, 9004, 0, 0, 0, 0, 0, 9003 });
        PlayerGeneralLogicV2.SetExpLevel(31);
        // One fixed draw, seeded before the players are made (they draw their blinks then).
        UnityEngine.Random.seed = 3;
        LevelSupport.Fight(_server, 4);
        Assert.True(GameHarness.FramesUntil(() => Application.loadedLevelName == SceneGeneralLogicDataV2.GameLevelSceneName, 60));
        GameHarness.Frames(1);
        LevelManagerV2 level = MonoBasicLevel.levelManager;
        // Wave 0 shot down, wave 1's small boss drops a medic and an ammo for each quarter of its
        // hit points lost; the level runs on.
        Assert.True(GameHarness.FramesUntil(() => level.GetNpcManager().GetNPCList().Count >= 3, 600));
        int finger = 10;
        ClearWave(level, ref finger);
        Assert.Contains(level.GetStaticObjectManager().GetAllObjects(), o => o is Ammo_01);
        Assert.True(level.IsRunningState());
        // The player walks over each drop and picks it up: the ammo refills its gun.
        int ammo = level.GetPlayer().GetWeaponAmmo();
        for (int f = 0; f < 200 && level.GetStaticObjectManager().GetGoods().Count > 0; f++)
        {
            Vector3 d = level.GetStaticObjectManager().GetGoods()[0].GetPosition() - level.GetPlayer().GetPosition();
            Input.SetTouches(TouchOn("_moveStick", 2, TouchPhase.Stationary, Mathf.Clamp(d.x, -20f, 20f), Mathf.Clamp(d.z, -20f, 20f)));
            GameHarness.Frames(1);
        }
        Input.SetTouches();
        Assert.True(level.GetPlayer().GetWeaponAmmo() > ammo);
        Assert.Empty(SocialSupport.Errors);
    }

    [Fact]
    public void AnEndlessLevelStartsFromTheMapItsQuitShowsTheEndPageAndTheTowerLooksFailed()
    {
        _server = LevelSupport.LogInToMap(3);
        // The server's sync sets the tower on its third floor (progress 2): its own button stands
        // at that floor's place of the zigzag (x 70) with its map's plain icon, as its neighbours.
        LevelSupport.SyncLevel(_server, 5, (byte)MapGeneralLogicDataV2.INT_WOR_TYPE_LEVEL, 1, 2);
        GameHarness.Frames(2);
        InfiniteLevelButton tower = (InfiniteLevelButton)LevelSupport.MapButton(5);
        Assert.Equal(70f, LevelSupport.LevelView(tower).localPosition.x);
        Assert.Equal(TowerIcon(tower, true), TowerIcon(tower, false));
        // The tower's floors below its own show their numbers, its page the floor it stands on.
        foreach (var floor in (System.Collections.Generic.Dictionary<int, GameObject>)LevelSupport.Field(tower, "_neighborLevels"))
            Assert.Equal((floor.Key + 1).ToString(), PvPSupport.Text(floor.Value.transform.Find("TitleText")));
        Transform page = LevelSupport.OpenLevel(5);
        Assert.Equal("Endless Tunnel 3", PvPSupport.Text(page.Find("TitleText")));
        TaskSupport.Tap(page.Find("FightButton"));
        LevelSupport.FightBesideFriend(_server);
        Assert.True(GameHarness.FramesUntil(() => Application.loadedLevelName == SceneGeneralLogicDataV2.GameLevelSceneName, 60));
        GameHarness.Frames(1);
        LevelManagerV2 level = MonoBasicLevel.levelManager;
        Assert.IsType<LevelDesignEndless>(level.GetLevelDesign());
        Assert.True(GameHarness.FramesUntil(() => level.GetNpcManager().GetNPCList().Count > 0, 600));

        // The pause dialog's quit.
        LevelSupport.Quit(level);
        Assert.Equal((short)5, LevelSupport.ReadFinish(_server.WaitFor(CommandType.CommandCode66).Body()).id);
        LevelSupport.AnswerFinish(_server);
        Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("LevelEndPageManager") != null, 300));
        // The end page names the floor the begin answer gave (the scripted answer's 0: the first).
        Assert.Equal("Endless Tunnel 1", PvPSupport.Text(GameObject.FindWithTag("LevelEndPageManager").transform.Find("TitleText")));
        // Once the end page's back has closed it, the tower on the map under it falls for the lost
        // floor, then the failed dialog opens.
        GameHarness.Frames(30);
        TaskSupport.Tap(GameObject.Find("BackButton(Clone)").transform);
        Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("InfiniteLevelFailedDialog") != null, 900));
        // The new map's tower stands on the same floor, its own icon the failed one.
        tower = (InfiniteLevelButton)LevelSupport.MapButton(5);
        Assert.Equal(70f, LevelSupport.LevelView(tower).localPosition.x);
        Assert.NotEqual(TowerIcon(tower, true), TowerIcon(tower, false));
        Assert.Empty(SocialSupport.Errors);
    }

    // The map icon's corners on the tower's own button, or on its first neighbour's.
    static Vector2[] TowerIcon(InfiniteLevelButton tower, bool own)
    {
        Transform view = own ? LevelSupport.LevelView(tower) : new System.Collections.Generic.List<GameObject>(((System.Collections.Generic.Dictionary<int, GameObject>)LevelSupport.Field(tower, "_neighborLevels")).Values)[0].transform;
        return ((MeshFilter)view.Find("MapIcons").GetComponent(typeof(MeshFilter))).mesh.uv;
    }

    [Fact]
    public void TheSecondButtonSwitchesThePlayerToItsSecondWeaponAndTheOneWeaponFriendKeepsItsOwn()
    {
        _server = LevelSupport.LogInToMap();
        EquipmentGeneralLogic.AddEquipment(new EquipmentMetaBase(EquipmentGeneralLogicData.WeaponKindId, 2, 9004, 1, 0, 0, 1, 0, null, null));
        PlayerGeneralLogicV2.ApplySuitAndRefresh(new int[] { 9002, 9001, 9004, 0, 0, 0, 0, 9003 });
        LevelSupport.Fight(_server, 2);
        Assert.True(GameHarness.FramesUntil(() => Application.loadedLevelName == SceneGeneralLogicDataV2.GameLevelSceneName, 60));
        GameHarness.Frames(1);
        LevelManagerV2 level = MonoBasicLevel.levelManager;
        Assert.True(GameHarness.FramesUntil(() => level.IsRunningState(), 300));

        LevelSupport.TapButton("_button2", 5, 5);
        Assert.True(level.GetPlayer().IsWeaponStateCurrent(1));
        Assert.True(level.GetPlayerManager().GetList()[1].IsWeaponStateCurrent(0));
        Assert.Empty(SocialSupport.Errors);
    }

    [Fact]
    public void TheFriendRespawnedAtTheLevelsStartKeepsItsFullSize()
    {
        // The level's start respawns the friend where it stands: it is shown at its own size.
        LevelManagerV2 level = StartStoryLevel();
        Assert.Equal(Vector3.one, level.GetAllyPlayer().GetTransform().localScale);
        Assert.Empty(SocialSupport.Errors);
    }

    [Fact]
    public void ANewPlayerFinishesTheTutorialOnTheTeamAndBoxPagesAndTheNextFightSkipsTheManga()
    {
        _server = LevelSupport.LogInToMap(1, false);
        // Step 1 on the team page, which the equipment tab's top bar opens: the guide, and a tap on
        // the team's weapon slot inside the step's rect (the costume's beside it lies outside).
        TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("EquipmentTab/EquipmentTabUp"));
        GameHarness.Frames(2);
        EquipmentSupport.Tap(GameObject.FindWithTag("EquipmentTopButtonScroller").transform.Find("EditTeam/ButtonUp"));
        GameHarness.Frames(2);
        Assert.Equal("Tap here", PvPSupport.Text(GameObject.FindWithTag("GuideBG").transform.Find("Text")));
        EquipmentSupport.Tap(GameObject.Find("EquipmentEditTeamPageManager").transform.Find("Slot0"));
        Assert.Equal(1, TutorialGeneralLogic.GetCurrentStep());
        EquipmentSupport.Tap(GameObject.Find("EquipmentEditTeamPageManager").transform.Find("Slot1"));
        Assert.Equal(2, TutorialGeneralLogic.GetCurrentStep());
        Assert.Equal(101, _server.WaitFor(CommandType.CommandCode19).Body().Read(0));

        // Step 2 on the box page the slot opens: it starts with the page's back button inside the
        // step's rect, whose taps alone are taken; a tap on that button ends the tutorial.
        GameObject box = GameObject.FindWithTag("EquipmentBoxPageManager");
        Assert.NotNull(box);
        GameHarness.Frames(2);
        Assert.False(TutorialManager.IsClipEnabled());
        StartSupport.Tap(new Vector2(40, 40));
        Assert.False(TutorialGeneralLogic.IsTutorialFinished());
        EquipmentSupport.Tap(GameObject.FindWithTag("BackButton").transform.Find("ButtonUp"));
        Assert.True(TutorialGeneralLogic.IsTutorialFinished());

        // The next fight goes to its level without the manga.
        TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("MapTab/MapTabUp"));
        GameHarness.Frames(2);
        LevelSupport.Fight(_server, 2);
        Assert.True(GameHarness.FramesUntil(() => Application.loadedLevelName == SceneGeneralLogicDataV2.GameLevelSceneName, 60));
        Assert.NotEqual(SceneGeneralLogicDataV2.MangaCgSceneName, Application.loadedLevelName);
        Assert.Empty(SocialSupport.Errors);
    }

    [Fact]
    public void ANewPlayersFirstLevelPlaysTheMangaAndStartsTheTutorialLevel()
    {
        _server = LevelSupport.LogInToMap(1, false);
        LevelSupport.Fight(_server, 1);
        Assert.True(GameHarness.FramesUntil(() => Application.loadedLevelName == SceneGeneralLogicDataV2.MangaCgSceneName, 60));
        // A tap on each clip's prompt plays the next; after the last the tutorial level is asked
        // for and entered.
        for (int clip = 0; clip < 30 && Application.loadedLevelName == SceneGeneralLogicDataV2.MangaCgSceneName; clip++)
        {
            GameHarness.FramesUntil(() => GameObject.FindWithTag("TouchToContinue") != null, 60);
            StartSupport.Tap(new Vector2(Screen.width / 2, Screen.height / 2));
        }
        Assert.Equal(MapGeneralLogicDataV2.FIRST_LEVEL_ID, _server.WaitFor(CommandType.CommandCode65).Body().Read((short)0));
        Assert.True(GameHarness.FramesUntil(() => Application.loadedLevelName == SceneGeneralLogicDataV2.GameLevelSceneName, 60));
        GameHarness.Frames(1);
        LevelManagerV2 level = MonoBasicLevel.levelManager;
        Assert.IsType<LevelDesignTutorial>(level.GetLevelDesign());
        Assert.True(GameHarness.FramesUntil(() => level.IsRunningState(), 300));
        GameHarness.Frames(60);

        // The pause dialog's quit.
        LevelSupport.Quit(level);
        Assert.Equal((short)MapGeneralLogicDataV2.FIRST_LEVEL_ID, LevelSupport.ReadFinish(_server.WaitFor(CommandType.CommandCode66).Body()).id);
        LevelSupport.AnswerFinish(_server);
        Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("LevelEndPageManager") != null, 300));
        Assert.Empty(SocialSupport.Errors);
    }

    [Fact]
    public void TheSecondRolesPlayerAndFriendFightWithTheShotgunTheirRoleDrawsToo()
    {
        // The player and its friend on the second role, the friend with a shotgun (weapon 2).
        _server = LevelSupport.LogInToMap(1, true, 4002, 2);
        EquipmentGeneralLogic.AddEquipment(new EquipmentMetaBase(EquipmentGeneralLogicData.WeaponKindId, 2, 9004, 1, 0, 0, 1, 0, null, null));
        PlayerGeneralLogicV2.ApplySuitAndRefresh(new int[] { 9002, 9001, 9004, 0, 0, 0, 0, 9003 });
        LevelSupport.Fight(_server, 2);
        Assert.True(GameHarness.FramesUntil(() => Application.loadedLevelName == SceneGeneralLogicDataV2.GameLevelSceneName, 60));
        GameHarness.Frames(1);
        LevelManagerV2 level = MonoBasicLevel.levelManager;
        Assert.Equal(RoleGeneralLogicData.RoleKindTwo, level.GetPlayer().GetRoleId());
        Assert.Equal(RoleGeneralLogicData.RoleKindTwo, level.GetPlayerManager().GetList()[1].GetRoleId());
        Assert.True(GameHarness.FramesUntil(() => level.IsRunningState(), 300));
        TapFire(10);

        // The second button: the player takes up its shotgun and fires it.
        LevelSupport.TapButton("_button2", 5, 5);
        Assert.True(level.GetPlayer().IsWeaponStateCurrent(1));
        TapFire(11);
        Assert.Empty(SocialSupport.Errors);
    }
}
