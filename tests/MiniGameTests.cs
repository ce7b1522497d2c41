using System;
using UnityEngine;
using Xunit;

public class MiniGameTests
{
    static MonoMapPageManager OpenMap()
    {
        if (GameObject.FindWithTag("HUDCamera") == null)
            new GameObject("HUDCamera").AddComponent(typeof(Camera)).gameObject.tag = "HUDCamera";
        UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/MapPageManager")).name = "MapPageManager";
        MonoMapPageManager map = (MonoMapPageManager)GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager));
        map.Init(MonoMapPageManager.FROM_TOP_TO_NORMAL_MAP);
        return map;
    }

    static void Init()
    {
        GameHarness.Init();
        RequestStatusManager.InitializeStatuses();
        LocalizationGeneralLogicData.LoadTextMap();
        MapGeneralLogicV2.InitializeStages();
        MapMiniGameGeneralLogic.LoadGameState();
        MapMiniGameGeneralLogic.SaveInProgressIndex(0);
    }

    [Fact]
    public void ShakeGameEndsAfterTenShakesAndShowsTheServersReward()
    {
        Init();
        using (FakeGameServer server = TaskSupport.Connect())
        {
            MonoMapPageManager map = OpenMap();
            MiniGameManager games = map.GetMiniGameManager();
            // The server grants a chance; the debug reset puts the cooldown behind.
            server.Send(CommandType.max, s => s.Write((byte)1));
            MapMiniGameGeneralLogic.ResetPlayTimes();
            GameHarness.Frames(5);
            games.TryStartGame(1, map.transform, 2, map.transform);
            Assert.Equal(2, MapMiniGameGeneralLogic.GetInProgressIndex());

            // Held still, nothing counts; each shake counts once per half second.
            GameHarness.Frames(60);
            Input.acceleration = new Vector3(0f, 3f, -1f);
            try
            {
                Assert.NotNull(server.WaitFor(CommandType.CommandCode162, 400));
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
}
