using System;
using UnityEngine;
using Xunit;

public class StartTests : IDisposable
{
    public void Dispose() => StartSupport.Leave();

    [Fact]
    public void FirstStartAsksForTermsThenTouchLogsInWithTheDeviceUuid()
    {
        using (FakeGameServer server = new FakeGameServer())
        {
            // A first start: nothing saved yet.
            GameHarness.Reset();
            StartSupport.ForgetLoadedGameData();
            StartSupport.Boot(server.Port);
            Assert.NotNull(StartSupport.Index());

            Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("UserTermsWindow") != null, 200));
            StartSupport.AgreeTerms();
            Assert.True(PlayerGeneralLogicV2.HasAgreedUserTerms());

            Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("TouchToContinue") != null, 100));
            GameHarness.Frames(5);
            // The only server of the list is taken and kept, so no server button is offered; the
            // game's own account offers its login button.
            Assert.Equal(1, PlayerPrefs.GetInt(ServerGeneralLogic.ServerIdKey));
            Assert.Equal(Vector3.zero, GameObject.Find("ServerButton").transform.localScale);
            Assert.Equal(Vector3.one, GameObject.Find("LoginButton").transform.localScale);
            StartSupport.Tap(new Vector2(Screen.width / 2, Screen.height / 4));

            FakeGameServer.Message login = server.WaitFor(CommandType.CommandCode1);
            Assert.NotNull(login);
            ReadStream body = login.Body();
            string uuid = GameFraming.ReadText(body, 50);
            Assert.Equal(GlobalVars.GetDeviceIdentifier(), uuid);

            StartSupport.SendLoginReply(server, 4242, uuid);
            Assert.True(GameHarness.FramesUntil(() => MonoNetworkManagerV2.GetInstance().IsLogin(), 100));
            Assert.Equal(4242L, ProtocolHead.Uin);
            Assert.Equal(4242, PlayerGeneralLogicV2.GetUserId());
            Assert.Equal(uuid, PlayerGeneralLogicV2.GetUuid());
            // Logged in from the index, the game asks for the player's data.
            Assert.NotNull(server.WaitFor(CommandType.CommandCode41, 50));
        }
    }

    [Fact]
    public void TheExceptionCatcherAndTheAntiCheatCheckMadeAtTheEntryAreKeptToTheIndex()
    {
        using (FakeGameServer server = new FakeGameServer())
        {
            GameHarness.Reset();
            StartSupport.Boot(server.Port);
            Assert.NotNull(StartSupport.Index());
            Assert.Single(GameObject.Find("ExceptionCatcher").GetComponents(typeof(MonoExceptionCatcher)));
            Assert.Single(GameObject.Find("AntiCheatManager").GetComponents(typeof(MonoAntiCheatManager)));
        }
    }

    [Fact]
    public void ALoginTheServerRefusesShowsAlreadyOnlineAndATapTriesAgain()
    {
        using (FakeGameServer server = new FakeGameServer())
        {
            StartSupport.LogIn(server, 0);
            Assert.True(GameHarness.FramesUntil(() => GameObject.Find("FailLogInDialog") != null, 20));
            Assert.False(MonoNetworkManagerV2.GetInstance().IsConnected());
            Assert.Equal(ProtocolHead.InvalidUid, ProtocolHead.Uin);

            Assert.True(StartSupport.TapOk(GameObject.Find("FailLogInDialog")));
            using (FakeGameServer retry = new FakeGameServer())
            {
                MonoNetworkManagerV2.GetInstance().SetNetAddrPort("127.0.0.1", retry.Port);
                StartSupport.Tap(new Vector2(Screen.width / 2, Screen.height / 4));
                FakeGameServer.Message login = retry.WaitFor(CommandType.CommandCode1);
                Assert.NotNull(login);
                StartSupport.SendLoginReply(retry, 5150, GameFraming.ReadText(login.Body(), 50));
                Assert.True(GameHarness.FramesUntil(() => MonoNetworkManagerV2.GetInstance().IsLogin(), 100));
                Assert.Equal(5150L, ProtocolHead.Uin);
            }
        }
    }

    [Fact]
    public void FromTheEntrySceneANewPlayerOnTheServerStandInReachesTheMainMenuAndFinishesTheTutorial()
    {
        using (GameServer server = new GameServer(0, line => { }))
        {
            GameHarness.Reset();
            StartSupport.ForgetLoadedGameData();
            StartSupport.Boot(server.Port);
            Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("UserTermsWindow") != null, 200));
            StartSupport.AgreeTerms();
            Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("TouchToContinue") != null, 100));
            GameHarness.Frames(5);
            StartSupport.Tap(new Vector2(Screen.width / 2, Screen.height / 4));

            // The player's data come with the login; the index goes on to the loading scene and
            // from there to the main menu.
            Assert.True(GameHarness.FramesUntil(() => Application.loadedLevelName == SceneGeneralLogicDataV2.LoadingMenuSceneName, 300));
            Assert.True(GameHarness.FramesUntil(() => Application.loadedLevelName == SceneGeneralLogicDataV2.MainMenuSceneName, 100));
            Assert.Equal(10001L, ProtocolHead.Uin);
            Assert.Equal(PlayerGeneralLogicDataV2.InitialNickName, PlayerGeneralLogicV2.GetNickName());
            // The menu's tab bar has started: it sized the scene's HUD camera to the screen.
            GameHarness.Frames(2);
            Assert.NotNull(GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)));
            Assert.Equal(GlobalVars.GetScreenHeightForAspect() / 2, ((Camera)GameObject.Find("HUDCamera").GetComponent(typeof(Camera))).orthographicSize);

            // The new player's tutorial: the team page from the equipment tab's top bar, the weapon
            // slot of the suit the server gave, which opens the box page, and the box's back button.
            // The tabs take taps once the menu's start-up steps end with the news page.
            Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("WebViewNotice") != null, 60));
            TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("EquipmentTab/EquipmentTabUp"));
            GameHarness.Frames(2);
            EquipmentSupport.Tap(GameObject.FindWithTag("EquipmentTopButtonScroller").transform.Find("EditTeam/ButtonUp"));
            GameHarness.Frames(2);
            EquipmentSupport.Tap(GameObject.Find("EquipmentEditTeamPageManager").transform.Find("Slot1"));
            Assert.NotNull(GameObject.FindWithTag("EquipmentBoxPageManager"));
            GameHarness.Frames(2);
            EquipmentSupport.Tap(GameObject.FindWithTag("BackButton").transform.Find("ButtonUp"));
            Assert.True(TutorialGeneralLogic.IsTutorialFinished());
        }
    }
}
