using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the host's part for the start: boots from the entry scene through the player's scene
/// table, touches the title screen and answers the login.
/// </summary>
public static class StartSupport
{
    /// <summary>
    /// The main menu scene as the game loads it, with the objects its file holds.
    /// </summary>
    public static void LoadMainMenu()
    {
        SceneTable.Install();
        Application.LoadLevel(SceneGeneralLogicDataV2.MainMenuSceneName);
        GameHarness.Frames(1);
    }

    /// <summary>
    /// A new start of the app: the saved game data is read from the prefs again.
    /// </summary>
    public static void ForgetLoadedGameData()
    {
        typeof(GameDataStore).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>
    /// The screen point over a button whose frame sits at this world position.
    /// </summary>
    public static Vector2 ScreenPoint(Vector3 world)
    {
        float w = GlobalVars.GetScreenWidthForAspect(), h = GlobalVars.GetScreenHeightForAspect();
        float x = ((w / 2 + world.x) / w - 0.5f) * GlobalVars.ComputeScreenScale() + 0.5f;
        float y = (h / 2 + world.y) / h;
        return new Vector2(x * Screen.width, y * Screen.height);
    }

    /// <summary>
    /// After a test: off the network and out of the scenes, so the next test starts from nothing.
    /// </summary>
    public static void Leave()
    {
        Input.SetTouches();
        MonoNetworkManagerV2.GetInstance().Logout();
        GameHarness.Reset();
    }

    public static MonoTheIndex Index()
    {
        GameObject go = GameObject.Find("IndexLoading");
        return go == null ? null : (MonoTheIndex)go.GetComponent(typeof(MonoTheIndex));
    }

    /// <summary>
    /// Starts the game from its entry scene, pointed at the server's port (0: none), and runs it to
    /// the index.
    /// </summary>
    public static void Boot(int port)
    {
        GameHarness.Init();
        SceneTable.Install();
        MonoNetworkManagerV2.GetInstance().Logout();
        if (port != 0) MonoNetworkManagerV2.GetInstance().SetNetAddrPort("127.0.0.1", port);
        Application.LoadLevel(SceneGeneralLogicDataV2.EntrySceneName);
        GameHarness.Frames(1);
        GameHarness.FramesUntil(() => Application.loadedLevelName == SceneGeneralLogicDataV2.IndexMenuSceneName && Index() != null, 30);
    }

    /// <summary>
    /// The terms window's agree button, as its prefab sets it: the agree message to the window and
    /// the closing tween of its panel, whose end removes the window.
    /// </summary>
    public static void AgreeTerms()
    {
        GameObject.Find("UserTermsWindow").SendMessage("AgreeCallBack");
        GameObject.Find("Panel").SendMessage("PlayForward");
        GameHarness.FramesUntil(() => GameObject.FindWithTag("UserTermsWindow") == null, 30);
    }

    /// <summary>
    /// One tap on the title screen, away from its buttons.
    /// </summary>
    public static void Tap(Vector2 position)
    {
        Input.SetTouches(new Touch(0, position, TouchPhase.Began));
        GameHarness.Frames(1);
        Input.SetTouches(new Touch(0, position, TouchPhase.Ended));
        GameHarness.Frames(1);
        Input.SetTouches();
    }

    /// <summary>
    /// The OK button of a single-button dialog, where its prefab data places it, tapped once the
    /// dialog has tweened in; true when the dialog is gone after it.
    /// </summary>
    public static bool TapOk(GameObject dialog)
    {
        MonoGeneralSingleButtonDialog d = (MonoGeneralSingleButtonDialog)dialog.GetComponent(typeof(MonoGeneralSingleButtonDialog));
        Assert.True(GameHarness.FramesUntil(() => d.IsActive(), 50));
        TaskSupport.Tap(dialog.transform.Find("OkButton/ButtonUp"));
        return GameHarness.FramesUntil(() => dialog == null, 50);
    }

    /// <summary>
    /// The server's answer to a login: the player id in the header, the account's uuid in the body.
    /// </summary>
    public static void SendLoginReply(FakeGameServer server, long playerId, string uuid)
    {
        server.Send(CommandType.CommandCode1, stream => stream.Write(GameFraming.Text(uuid, 50)), playerId);
    }

    /// <summary>
    /// Boots, agrees to the terms if asked, taps the title screen and answers the login.
    /// </summary>
    public static void LogIn(FakeGameServer server, long playerId)
    {
        Boot(server.Port);
        GameHarness.FramesUntil(() => GameObject.FindWithTag("TouchToContinue") != null || GameObject.FindWithTag("UserTermsWindow") != null, 200);
        if (GameObject.FindWithTag("UserTermsWindow") != null) AgreeTerms();
        GameHarness.FramesUntil(() => GameObject.FindWithTag("TouchToContinue") != null, 100);
        GameHarness.Frames(5);
        Tap(new Vector2(Screen.width / 2, Screen.height / 4));
        FakeGameServer.Message login = server.WaitFor(CommandType.CommandCode1);
        SendLoginReply(server, playerId, GameFraming.ReadText(login.Body(), 50));
        GameHarness.FramesUntil(() => MonoNetworkManagerV2.GetInstance().IsLogin(), 100);
    }

    /// <summary>
    /// The server's answer to a register request.
    /// </summary>
    public static void SendRegisterReply(FakeGameServer server, byte result, long playerId, string uuid, int token)
    {
        server.Send(CommandType.CommandCode4, stream =>
        {
            stream.Write(result);
            stream.Write(playerId);
            stream.Write(GameFraming.Text(uuid, 50));
            stream.Write(token);
        });
    }
}
