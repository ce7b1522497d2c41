using System;
using UnityEngine;
using Xunit;

public class MiniGameTests
{
    /// <summary>
    /// The server's count of chances left; the debug reset puts the cooldowns behind.
    /// </summary>
    static void Chances(FakeGameServer server, byte count)
    {
        MapMiniGameGeneralLogic.ResetPlayTimes();
        server.Send(CommandType.max, s => s.Write(count));
        Assert.True(GameHarness.FramesUntil(() => MapMiniGameGeneralLogic.IsSessionExpired() == (count > 0)));
    }

    /// <summary>
    /// A logged-in player on the map of stage from, with the server's chances, taps the arrow to
    /// the stage beside it: that stage's game starts as it shows.
    /// </summary>
    static FakeGameServer ToStage(int from, string arrow, byte chances, out Transform map)
    {
        FakeGameServer server = LogIn(from);
        Chances(server, chances);
        map = GameObject.FindWithTag("MapPageManager").transform;
        Arrow(map, arrow);
        return server;
    }

    /// <summary>
    /// A logged-in player on the map of the stage, with no game in progress (the game's store
    /// keeps the one an earlier test left).
    /// </summary>
    static FakeGameServer LogIn(int stage)
    {
        FakeGameServer server = LevelSupport.LogInToMap(stage);
        MapMiniGameGeneralLogic.SaveInProgressIndex(0);
        return server;
    }

    static void Arrow(Transform map, string arrow)
    {
        GameHarness.Frames(10);
        TaskSupport.Tap(map.Find(arrow));
    }

    [Fact]
    public void ShakeGameEndsAfterTenShakesAndShowsTheServersReward()
    {
        using (FakeGameServer server = ToStage(1, "NextStageArrow", 1, out Transform map))
        {
            Assert.Equal(2, MapMiniGameGeneralLogic.GetInProgressIndex());

            // Held still, nothing counts; shaken, once per half second. Shakes made before
            // leaving the game count when it is taken up again.
            GameHarness.Frames(60);
            Input.acceleration = new Vector3(0f, 3f, -1f);
            try
            {
                GameHarness.Frames(30);
                // The stage left by its back arrow and shown again by the next one.
                Arrow(map, "PreviousStageArrow");
                Assert.Equal(3, MapMiniGameGeneralLogic.GetPendingRewardCount());
                Arrow(map, "NextStageArrow");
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

            server.Send(CommandType.CommandCode162, s => { s.Write((byte)1); s.Write((byte)0); s.Write(500); });
            Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("GameResult") != null));
            GameObject result = GameObject.FindWithTag("GameResult");
            Assert.Equal("Coins +500", ((TextMesh)result.transform.Find("ResultText").GetComponent(typeof(TextMesh))).text);
        }
    }

    [Fact]
    public void GamesStartOnlyWithAChanceOnTheNormalMapAndOneAtATime()
    {
        using (FakeGameServer server = ToStage(6, "NextStageArrow", 2, out Transform map))
        {
            // Stage 7 has no game; on stage 8 with no chance left nothing starts.
            Assert.Equal(0, MapMiniGameGeneralLogic.GetInProgressIndex());
            Chances(server, 0);
            Arrow(map, "NextStageArrow");
            Assert.Equal(8, MapGeneralLogicV2.GetNormalStageIndex());
            Assert.Equal(0, MapMiniGameGeneralLogic.GetInProgressIndex());

            // With chances, not on the special map: stage 8's game starts on the normal map.
            Chances(server, 2);
            GameHarness.Frames(10);
            TaskSupport.Tap(map.Find("SwitchMapButton/ButtonUp"));
            Assert.True(MapGeneralLogicV2.IsSpecialMode());
            Assert.Equal(0, MapMiniGameGeneralLogic.GetInProgressIndex());
            GameHarness.Frames(10);
            TaskSupport.Tap(map.Find("SwitchMapButton/ButtonUp"));
            Assert.Equal(8, MapMiniGameGeneralLogic.GetInProgressIndex());
            Arrow(map, "PreviousStageArrow");
            Assert.Equal(8, MapMiniGameGeneralLogic.GetInProgressIndex());

            // Game 8 stays the one in progress: the biker of stage 5 is refused, 8 comes back.
            Arrow(map, "PreviousStageArrow");
            Arrow(map, "PreviousStageArrow");
            Assert.Equal(5, MapGeneralLogicV2.GetNormalStageIndex());
            Assert.Null(Child(map, "Biker"));
            for (int stage = 6; stage <= 8; stage++) Arrow(map, "NextStageArrow");
            Assert.Equal(8, MapMiniGameGeneralLogic.GetInProgressIndex());
            Assert.Equal(12, MapMiniGameGeneralLogic.GetBoardPositions().Count);
        }
    }

    static System.Collections.Generic.List<Transform> NewFires(Transform map, System.Collections.Generic.List<Transform> seen)
    {
        var fires = new System.Collections.Generic.List<Transform>();
        Transform views = map.Find("MiniGameParent");
        for (int i = 0; i < views.childCount; i++)
        {
            Transform t = views.GetChild(i);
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
        using (FakeGameServer server = ToStage(7, "NextStageArrow", 1, out Transform map))
        {
            var seen = new System.Collections.Generic.List<Transform>();
            var fires = NewFires(map, seen);
            Assert.Equal(12, fires.Count);
            GameHarness.Frames(10);
            PutOut(fires, 4);

            // Left halfway, the board keeps the eight still burning where they drifted to.
            Arrow(map, "PreviousStageArrow");
            Vector3 kept = fires[0].localPosition;
            Assert.Equal(8, MapMiniGameGeneralLogic.GetBoardPositions().Count);
            Arrow(map, "NextStageArrow");
            fires = NewFires(map, seen);
            Assert.Equal(8, fires.Count);
            Assert.Equal(new Vector2(kept.x, kept.y), new Vector2(fires[0].localPosition.x, fires[0].localPosition.y));

            PutOut(fires, 8);
            Assert.NotNull(server.WaitFor(CommandType.CommandCode162, 30));
            Assert.Equal(0, MapMiniGameGeneralLogic.GetInProgressIndex());
            Assert.Equal(12, MapMiniGameGeneralLogic.GetBoardPositions().Count);
            Assert.False(MapMiniGameGeneralLogic.IsEnabled2());
        }
    }

    /// <summary>
    /// The first view of the name anywhere on the map.
    /// </summary>
    static Transform Child(Transform parent, string prefix)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform t = parent.GetChild(i).name.StartsWith(prefix) ? parent.GetChild(i) : Child(parent.GetChild(i), prefix);
            if (t != null) return t;
        }
        return null;
    }

    static GameObject Dialog() => GameObject.FindWithTag("GeneralSingleButtonDialog");

    [Fact]
    public void PrayingStartsAtTheTempleAndEndsWithTheLastDialog()
    {
        // The temple needs no chance; the player comes back to it from stage 10.
        using (FakeGameServer server = ToStage(10, "PreviousStageArrow", 0, out Transform map))
        {
            Assert.Equal(0, MapMiniGameGeneralLogic.GetInProgressIndex());
            Transform prayBox = Child(map, "PrayBox");
            Assert.False(prayBox.gameObject.activeSelf);

            TaskSupport.Touch(Child(map, "TempleTrigger").Find("Collider"));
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
        }
    }

    [Fact]
    public void PinballEndsOnTheThirdHitOfTheBallsAndResetsTheBoard()
    {
        using (FakeGameServer server = ToStage(13, "NextStageArrow", 1, out Transform map))
        {
            Transform lhs = Child(map, "PinballLhs"), rhs = Child(map, "PinballRhs");
            Assert.Equal(new Vector2(-90f, 161f), new Vector2(lhs.localPosition.x, lhs.localPosition.y));
            Camera hud = (Camera)GameObject.FindWithTag("HUDCamera").GetComponent(typeof(Camera));

            // Untouched, the balls rest where they are: no hit, no end.
            Assert.Null(server.WaitFor(CommandType.CommandCode162, 30));
            Assert.Equal(new Vector2(191f, 141f), new Vector2(rhs.localPosition.x, rhs.localPosition.y));

            // A flick from the near side sends the left ball away, turning; the stage left and
            // entered again, the new ball is turned as the old one was left.
            Vector3 near = hud.WorldToScreenPoint(lhs.position + (rhs.position - lhs.position).normalized * 40f);
            Input.SetTouches(new Touch(0, new Vector2(near.x, near.y), TouchPhase.Began));
            GameHarness.Frames(1);
            Input.SetTouches();
            GameHarness.Frames(2);
            TaskSupport.Tap(map.Find("PreviousStageArrow"));
            Quaternion turned = lhs.localRotation;
            Arrow(map, "NextStageArrow");
            lhs = Child(map, "PinballLhs");
            rhs = Child(map, "PinballRhs");
            Assert.NotEqual(0f, turned.z);
            Assert.Equal(turned.z, lhs.localRotation.z, 3);
            Assert.Equal(turned.w, lhs.localRotation.w, 3);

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
        }
    }

    [Fact]
    public void TheBikerRidesOneStretchATapAndResumesWhereItWasLeft()
    {
        using (FakeGameServer server = ToStage(4, "NextStageArrow", 1, out Transform map))
        {
            AnimationState ride = Child(map, "Biker").Find("Relative/BikeMove/biker").animation["Take 001"];
            Assert.Equal(0.825f, ride.time);
            GameHarness.Frames(30);
            Assert.Equal(0.825f, ride.time);

            // Two taps: two stretches, each ending at its mark.
            for (int i = 0; i < 2; i++)
            {
                TaskSupport.Touch(Child(map, "Biker").Find("Relative/BikeMove/biker/BikeFlip"));
                GameHarness.Frames(1);
                Input.SetTouches();
                Assert.True(GameHarness.FramesUntil(() => ride.speed == 0f, 120));
            }
            Assert.InRange(ride.time, 3.639f, 3.7f);
            Arrow(map, "PreviousStageArrow");
            Assert.Equal(2, MapMiniGameGeneralLogic.GetCurrentRound());

            Arrow(map, "NextStageArrow");
            Transform biker = Child(map, "Biker");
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
        }
    }

    [Fact]
    public void TheStageArrowsLeadStageByStageToTheMiniGamesUpToTheFourteenthsPinball()
    {
        using FakeGameServer server = LogIn(1);
        Transform map = GameObject.FindWithTag("MapPageManager").transform;
        // Each stage's next arrow leads to the next; the temple of stage 9 stands on the way and
        // goes with it, and with the server's chance stage 14 starts its pinball.
        for (int stage = 2; stage <= 14; stage++)
        {
            if (stage == 14) Chances(server, 1);
            Arrow(map, "NextStageArrow");
            Assert.Equal(stage, MapGeneralLogicV2.GetNormalStageIndex());
            Assert.Equal(stage == 9, Child(map, "TempleTrigger") != null);
        }
        Assert.Equal(14, MapMiniGameGeneralLogic.GetInProgressIndex());
        Assert.NotNull(Child(map, "PinballLhs"));
        Assert.Equal(Vector3.zero, map.Find("NextStageArrow").localScale);
        Assert.Empty(SocialSupport.Errors);
    }
}
