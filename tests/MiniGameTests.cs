using System;
using UnityEngine;
using Xunit;

public class MiniGameTests
{
    static MonoMapPageManager OpenMap(int mapState = 1)
    {
        // The main menu opens on the map; a page that leads back to the map opens it again.
        if (GameObject.FindWithTag("MainMenuTab") == null) SocialSupport.EnterMainMenu();
        if (GameObject.FindWithTag("MapPageManager") != null)
        {
            ((MonoMapPageManager)GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager))).Destroy();
            GameHarness.Frames(1);
        }
        UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/MapPageManager")).name = "MapPageManager";
        MonoMapPageManager map = (MonoMapPageManager)GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager));
        map.Init(mapState);
        return map;
    }

    /// <summary>
    /// The server's count of chances left; the debug reset puts the cooldowns behind.
    /// </summary>
    static void Chances(FakeGameServer server, byte count)
    {
        MapMiniGameGeneralLogic.ResetPlayTimes();
        server.Send(CommandType.max, s => s.Write(count));
        Assert.True(GameHarness.FramesUntil(() => MapMiniGameGeneralLogic.IsSessionExpired() == (count > 0)));
    }

    static void Init()
    {
        GameHarness.Reset();
        // The game's data as its entry scene reads it, for a player past the tutorial.
        GeneralLogicManagerV2.InitializeGameLogic();
        TutorialGeneralLogic.SetCurrentStep(TutorialGeneralLogicData.LastStepIndex + 1);
        MapMiniGameGeneralLogic.SaveInProgressIndex(0);
        // The map of the first stage, which has no game of its own (an earlier test may have left
        // the player on another).
        MapGeneralLogicV2.SetNormalStage(1);
    }

    [Fact]
    public void ShakeGameEndsAfterTenShakesAndShowsTheServersReward()
    {
        Init();
        using (FakeGameServer server = TaskSupport.Connect())
        {
            MonoMapPageManager map = OpenMap();
            MiniGameManager games = map.GetMiniGameManager();
            Chances(server, 1);
            games.TryStartGame(1, map.transform, 2, map.transform);
            Assert.Equal(2, MapMiniGameGeneralLogic.GetInProgressIndex());

            // Held still, nothing counts; shaken, once per half second. Shakes made before
            // leaving the game count when it is taken up again.
            GameHarness.Frames(60);
            Input.acceleration = new Vector3(0f, 3f, -1f);
            try
            {
                GameHarness.Frames(40);
                games.StopCurrentGame();
                Assert.Equal(3, MapMiniGameGeneralLogic.GetPendingRewardCount());
                games.TryStartGame(1, map.transform, 2, map.transform);
                GameHarness.Frames(100);
                Assert.Equal(2, MapMiniGameGeneralLogic.GetInProgressIndex());
                Assert.NotNull(server.WaitFor(CommandType.CommandCode162, 60));
            }
            finally
            {
                Input.acceleration = new Vector3(0f, 0f, -1f);
            }
            Assert.Equal(0, MapMiniGameGeneralLogic.GetInProgressIndex());
            Assert.False(MapMiniGameGeneralLogic.IsSessionExpired());

            // The result prefab holds one sprite per result kind.
            GameObject prefab = (GameObject)AssetBundleDataV2.LoadAsset("MenusV2/MiniGame/GameResult");
            ((MonoSpriteContainer)prefab.transform.Find("itemtrans/item").GetComponent(typeof(MonoSpriteContainer))).sprites = new Sprite[3];
            server.Send(CommandType.CommandCode162, s => { s.Write((byte)1); s.Write((byte)0); s.Write(500); });
            Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("GameResult") != null));
            GameObject result = GameObject.FindWithTag("GameResult");
            Assert.Equal("Coins +500", ((TextMesh)result.transform.Find("ResultText").GetComponent(typeof(TextMesh))).text);
        }
    }

    [Fact]
    public void GamesStartOnlyWithAChanceOnTheNormalMapAndOneAtATime()
    {
        Init();
        using (FakeGameServer server = TaskSupport.Connect())
        {
            Chances(server, 0);
            MonoMapPageManager map = OpenMap();
            MiniGameManager games = map.GetMiniGameManager();
            // No chance left: nothing starts.
            games.TryStartGame(1, map.transform, 8, map.transform);
            Assert.Equal(0, MapMiniGameGeneralLogic.GetInProgressIndex());

            Chances(server, 2);
            // Not on the normal map, or an unknown game: nothing starts.
            map = OpenMap(MonoMapPageManager.FROM_TOP_TO_SPECIAL_MAP);
            map.GetMiniGameManager().TryStartGame(1, map.transform, 8, map.transform);
            Assert.Equal(0, MapMiniGameGeneralLogic.GetInProgressIndex());
            map = OpenMap();
            games = map.GetMiniGameManager();
            games.TryStartGame(1, map.transform, 7, map.transform);
            Assert.Equal(0, MapMiniGameGeneralLogic.GetInProgressIndex());

            // Game 8 starts and stays the one in progress: game 2 is refused, 8 comes back.
            games.TryStartGame(1, map.transform, 8, map.transform);
            Assert.Equal(8, MapMiniGameGeneralLogic.GetInProgressIndex());
            games.TryStartGame(2, map.transform, 2, map.transform);
            Assert.Equal(8, MapMiniGameGeneralLogic.GetInProgressIndex());
            Assert.Null(GameObject.FindWithTag("shakeIcon"));
            games.TryStartGame(1, map.transform, 8, map.transform);
            Assert.Equal(12, MapMiniGameGeneralLogic.GetBoardPositions().Count);
            games.StopCurrentGame();
            map.Destroy();
            GameHarness.Frames(1);
        }
    }

    static System.Collections.Generic.List<Transform> NewFires(Transform map, System.Collections.Generic.List<Transform> seen)
    {
        var fires = new System.Collections.Generic.List<Transform>();
        for (int i = 0; i < map.childCount; i++)
        {
            Transform t = map.GetChild(i);
            if (t.name.StartsWith("GhostFire") && !seen.Contains(t)) fires.Add(t);
        }
        seen.AddRange(fires);
        return fires;
    }

    static void PutOut(System.Collections.Generic.List<Transform> fires, int count)
    {
        for (int i = 0; i < count; i++)
        {
            TaskSupport.Touch(fires[0].Find("Collider"));
            GameHarness.Frames(1);
            fires.RemoveAt(0);
        }
        Input.SetTouches();
    }

    [Fact]
    public void GhostFiresPutOutStayOutWhenTheGameIsLeftAndTheLastOneEndsIt()
    {
        Init();
        using (FakeGameServer server = TaskSupport.Connect())
        {
            Chances(server, 1);
            MonoMapPageManager map = OpenMap();
            MiniGameManager games = map.GetMiniGameManager();
            var seen = new System.Collections.Generic.List<Transform>();
            games.TryStartGame(1, map.transform, 8, map.transform);
            var fires = NewFires(map.transform, seen);
            Assert.Equal(12, fires.Count);
            GameHarness.Frames(10);
            PutOut(fires, 4);

            // Left halfway, the board keeps the eight still burning where they drifted to.
            Vector3 kept = fires[0].localPosition;
            games.StopCurrentGame();
            Assert.Equal(8, MapMiniGameGeneralLogic.GetBoardPositions().Count);
            games.TryStartGame(1, map.transform, 8, map.transform);
            fires = NewFires(map.transform, seen);
            Assert.Equal(8, fires.Count);
            Assert.Equal(new Vector2(kept.x, kept.y), new Vector2(fires[0].localPosition.x, fires[0].localPosition.y));

            PutOut(fires, 8);
            Assert.NotNull(server.WaitFor(CommandType.CommandCode162, 30));
            Assert.Equal(0, MapMiniGameGeneralLogic.GetInProgressIndex());
            Assert.Equal(12, MapMiniGameGeneralLogic.GetBoardPositions().Count);
            Assert.False(MapMiniGameGeneralLogic.IsEnabled2());
            map.Destroy();
            GameHarness.Frames(1);
        }
    }

    static Transform Child(Transform parent, string prefix)
    {
        for (int i = 0; i < parent.childCount; i++)
            if (parent.GetChild(i).name.StartsWith(prefix)) return parent.GetChild(i);
        return null;
    }

    static GameObject Dialog() => GameObject.FindWithTag("GeneralSingleButtonDialog");

    [Fact]
    public void PrayingStartsAtTheTempleAndEndsWithTheLastDialog()
    {
        Init();
        using (FakeGameServer server = TaskSupport.Connect())
        {
            // The temple needs no chance. Its collider stands off the map's origin, which counts as
            // no touch.
            Chances(server, 0);
            ((GameObject)AssetBundleDataV2.LoadAsset("MenusV2/MiniGame/TempleTrigger")).transform.Find("Collider").localPosition = new Vector3(120f, 60f, 0f);
            // The dialog's button sits low, clear of the map's level buttons and above the main menu's tabs.
            ((GameObject)AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).transform.Find("OkButton").localPosition = new Vector3(0f, -150f, 0f);
            MonoMapPageManager map = OpenMap();
            map.GetMiniGameManager().TryStartGame(1, map.transform, 9, map.transform);
            Assert.Equal(0, MapMiniGameGeneralLogic.GetInProgressIndex());
            Transform prayBox = Child(map.transform, "PrayBox");
            Assert.False(prayBox.gameObject.activeSelf);

            TaskSupport.Touch(Child(map.transform, "TempleTrigger").Find("Collider"));
            GameHarness.Frames(1);
            Input.SetTouches();
            Assert.True(prayBox.gameObject.activeSelf);
            // 2.5 s later the egg is reported once and the prayer begins.
            FakeGameServer.Message egg = server.WaitFor(CommandType.CommandCode164, 120);
            Assert.NotNull(egg);
            Assert.Equal(1, egg.Body().Read(0));
            Assert.NotNull(Dialog());
            GameHarness.Frames(30);
            TaskSupport.Tap(Dialog().transform.Find("OkButton"));
            Assert.True(GameHarness.FramesUntil(() => Dialog() == null, 60));

            // After the prayer the end dialog comes; its button ends the game for good.
            Assert.True(GameHarness.FramesUntil(() => Dialog() != null, 200));
            GameHarness.Frames(30);
            TaskSupport.Tap(Dialog().transform.Find("OkButton"));
            Assert.True(GameHarness.FramesUntil(() => Dialog() == null, 60));
            GameHarness.Frames(60);
            Assert.Null(Dialog());
            Assert.False(prayBox.Find("Relative/FlashParticle/Lightbeams").gameObject.particleEmitter.emit);
            Assert.Null(server.WaitFor(CommandType.CommandCode164, 5));
            map.Destroy();
            GameHarness.Frames(1);
        }
    }

    [Fact]
    public void PinballEndsOnTheThirdHitOfTheBallsAndResetsTheBoard()
    {
        Init();
        // Each ball is 120 across with its four sprites.
        foreach (string ball in new[] { "PinballLhs", "PinballRhs" })
        {
            GameObject prefab = (GameObject)AssetBundleDataV2.LoadAsset("MenusV2/MiniGame/" + ball);
            prefab.transform.localScale = new Vector3(120f, 120f, 1f);
            ((MonoSpriteContainer)prefab.GetComponent(typeof(MonoSpriteContainer))).sprites = new Sprite[4];
        }
        using (FakeGameServer server = TaskSupport.Connect())
        {
            Chances(server, 1);
            MonoMapPageManager map = OpenMap();
            map.GetMiniGameManager().TryStartGame(1, map.transform, 14, map.transform);
            Transform lhs = Child(map.transform, "PinballLhs"), rhs = Child(map.transform, "PinballRhs");
            Assert.Equal(new Vector2(-90f, 161f), new Vector2(lhs.localPosition.x, lhs.localPosition.y));
            Camera hud = (Camera)GameObject.FindWithTag("HUDCamera").GetComponent(typeof(Camera));

            // Flick the left ball at the right one from its far side, once both are at rest.
            FakeGameServer.Message result = null;
            for (int shot = 0; shot < 40 && result == null; shot++)
            {
                Vector3 away = (lhs.position - rhs.position).normalized * 40f;
                Vector3 point = hud.WorldToScreenPoint(lhs.position + away);
                Input.SetTouches(new Touch(0, new Vector2(point.x, point.y), TouchPhase.Began));
                GameHarness.Frames(1);
                Input.SetTouches();
                result = server.WaitFor(CommandType.CommandCode162, 60);
            }
            Assert.NotNull(result);
            Assert.Equal(0, MapMiniGameGeneralLogic.GetInProgressIndex());
            // The board is back to its start: no hits, the left ball at its first place.
            Assert.Equal(0, MapMiniGameGeneralLogic.ApplyPieceLayout(lhs, rhs));
            Assert.Equal(-90f, lhs.localPosition.x);
            map.Destroy();
            GameHarness.Frames(1);
        }
    }

    [Fact]
    public void TheBikerRidesOneStretchATapAndResumesWhereItWasLeft()
    {
        Init();
        // The bike's clip runs eight seconds; its flip sprite is the place to tap.
        Transform bike = ((GameObject)AssetBundleDataV2.LoadAsset("MenusV2/MiniGame/Biker")).transform.Find("Relative/BikeMove/biker");
        bike.animation.clip = new AnimationClip { name = "Take 001", length = 8f };
        bike.Find("BikeFlip").localPosition = new Vector3(200f, -100f, 0f);
        bike.Find("BikeFlip").localScale = new Vector3(150f, 100f, 1f);
        MapMiniGameGeneralLogic.ClearCurrentRound();
        using (FakeGameServer server = TaskSupport.Connect())
        {
            Chances(server, 1);
            MonoMapPageManager map = OpenMap();
            MiniGameManager games = map.GetMiniGameManager();
            games.TryStartGame(1, map.transform, 5, map.transform);
            AnimationState ride = Child(map.transform, "Biker").Find("Relative/BikeMove/biker").animation["Take 001"];
            Assert.Equal(0.825f, ride.time);
            GameHarness.Frames(30);
            Assert.Equal(0.825f, ride.time);

            // Two taps: two stretches, each ending at its mark.
            for (int i = 0; i < 2; i++)
            {
                TaskSupport.Touch(Child(map.transform, "Biker").Find("Relative/BikeMove/biker/BikeFlip"));
                GameHarness.Frames(1);
                Input.SetTouches();
                Assert.True(GameHarness.FramesUntil(() => ride.speed == 0f, 120));
            }
            Assert.InRange(ride.time, 3.639f, 3.7f);
            games.StopCurrentGame();
            Assert.Equal(2, MapMiniGameGeneralLogic.GetCurrentRound());

            games.TryStartGame(1, map.transform, 5, map.transform);
            Transform biker = null;
            for (int i = 0; i < map.transform.childCount; i++)
                if (map.transform.GetChild(i).name.StartsWith("Biker")) biker = map.transform.GetChild(i);
            ride = biker.Find("Relative/BikeMove/biker").animation["Take 001"];
            Assert.Equal(3.639f, ride.time);
            FakeGameServer.Message result = null;
            for (int i = 0; i < 3; i++)
            {
                TaskSupport.Touch(biker.Find("Relative/BikeMove/biker/BikeFlip"));
                GameHarness.Frames(1);
                Input.SetTouches();
                result = server.WaitFor(CommandType.CommandCode162, 120);
                Assert.Equal(i == 2, result != null);
            }
            Assert.Equal(0, MapMiniGameGeneralLogic.GetCurrentRound());
            Assert.Equal(0, MapMiniGameGeneralLogic.GetInProgressIndex());
            map.Destroy();
            GameHarness.Frames(1);
        }
    }

    [Fact]
    public void TheStageArrowsLeadStageByStageToTheMiniGamesUpToTheFourteenthsPinball()
    {
        using FakeGameServer server = LevelSupport.LogInToMap();
        Transform map = GameObject.FindWithTag("MapPageManager").transform;
        // Each stage's next arrow leads to the next; the temple of stage 9 stands on the way, and
        // with the server's chance stage 14 starts its pinball.
        for (int stage = 2; stage <= 14; stage++)
        {
            if (stage == 14) Chances(server, 1);
            GameHarness.Frames(10);
            TaskSupport.Tap(map.Find("NextStageArrow"));
            Assert.Equal(stage, MapGeneralLogicV2.GetNormalStageIndex());
            if (stage == 9) Assert.NotNull(Child(map, "TempleTrigger"));
        }
        Assert.Equal(14, MapMiniGameGeneralLogic.GetInProgressIndex());
        Assert.NotNull(Child(map, "PinballLhs"));
        Assert.Equal(Vector3.zero, map.Find("NextStageArrow").localScale);
        Assert.Empty(SocialSupport.Errors);
    }
}
