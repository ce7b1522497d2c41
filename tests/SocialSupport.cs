using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// For the friend, community and chat tests: a fresh game state, logged in to a FakeGameServer
/// the way the game logs in (PlayerLoginPacket answered with the player id in the header).
/// </summary>
public static class SocialSupport
{
    public const int MyUid = 4321;

    /// <summary>
    /// The errors the game logged since LogIn (a handler that throws is logged and skipped).
    /// </summary>
    public static readonly List<string> Errors = new List<string>();

    public static FakeGameServer LogIn()
    {
        FakeGameServer server = Connect();
        EnterMainMenu();
        return server;
    }

    /// <summary>
    /// The login, with the game's data as its entry scene reads it, for a player past the tutorial.
    /// </summary>
    public static FakeGameServer Connect()
    {
        MonoNetworkManagerV2.GetInstance().Logout();
        GameHarness.Reset();
        Errors.Clear();
        ((bool[])typeof(SuperDebug).GetField("DEBUG_SWITCH", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))[SuperDebug.NETWORK] = true;
        Application.RegisterLogCallback((text, stack, type) =>
        {
            if (type == LogType.Error || type == LogType.Exception) Errors.Add(text);
        });
        MonoNetworkManagerV2 net = MonoNetworkManagerV2.GetInstance();
        GeneralLogicManagerV2.InitializeGameLogic();
        TutorialGeneralLogic.SetCurrentStep(TutorialGeneralLogicData.LastStepIndex + 1);
        FakeGameServer server = new FakeGameServer();
        net.SetNetAddrPort("127.0.0.1", server.Port);
        net.SetUUID("tsocial-uuid");
        net.Connect();
        Assert.NotNull(server.WaitFor(CommandType.CommandCode1));
        StartSupport.SendLoginReply(server, MyUid, "tsocial-uuid");
        Assert.True(GameHarness.FramesUntil(() => net.IsLogin()));
        return server;
    }

    /// <summary>
    /// The main menu scene; a returning player's menu opens on the map and takes touches once
    /// nothing is being sent.
    /// </summary>
    public static void EnterMainMenu()
    {
        MonoMainMenuTab.SetShowMapDireclty(true);
        StartSupport.LoadMainMenu();
        GameHarness.FramesUntil(() => GameObject.FindWithTag("MapPageManager") != null, 30);
        GameHarness.FramesUntil(() => !RequestStatusManager.IsNetworkBusy(), 30);
    }

    /// <summary>
    /// A tap on the button of that name in the top bar tagged scrollerTag.
    /// </summary>
    public static void TapTopButton(string scrollerTag, string button)
    {
        TaskSupport.Tap(GameObject.FindWithTag(scrollerTag).transform.Find(button + "/ButtonUp"));
    }

    /// <summary>
    /// One player record as GetPlayerMetaReadPacket.ReadFriend reads it, with no equipped slots.
    /// </summary>
    public static void WriteFriend(WriteStream s, int id, string name, short level, byte vip, int since)
    {
        s.Write(id);
        s.Write(GameFraming.Text(name, GetPlayerMetaReadPacket.NICKNAME_MAX_LEN));
        s.Write(level);
        s.Write(vip);
        s.Write(since);
        s.Write(0);
        s.Write(0);
        s.Write(0);
        s.Write(GameFraming.Text("", GetPlayerMetaReadPacket.NICKNAME_MAX_LEN));
        s.Write(0);
        s.Write((byte)0);
    }

    /// <summary>
    /// A touch in a page's input field at that height of the screen, then the keyboard it opens
    /// typed into and closed.
    /// </summary>
    public static void TypeIntoField(float height, string typed, bool done = true)
    {
        Input.SetTouches(new Touch(0, new Vector2(Screen.width * 0.5f, Screen.height * height), TouchPhase.Began));
        GameHarness.Frames(1);
        Input.SetTouches();
        TouchScreenKeyboard.current.text = typed;
        TouchScreenKeyboard.current.done = done;
        GameHarness.Frames(1);
    }

    public static string TextOf(Transform t)
    {
        return (t.GetComponent(typeof(TextMesh)) as TextMesh).text;
    }
}
