using System;
using UnityEngine;
using Xunit;

/// <summary>
/// For the task, bonus and mini-game tests: the network manager joined to a fresh fake server,
/// and a finger that taps where a button of the game sits on the screen.
/// </summary>
public static class TaskSupport
{
    public static FakeGameServer Connect()
    {
        FakeGameServer server = new FakeGameServer();
        MonoNetworkManagerV2 net = MonoNetworkManagerV2.GetInstance();
        net.Logout();
        net.SetNetAddrPort("127.0.0.1", server.Port);
        net.Connect();
        Assert.True(GameHarness.FramesUntil(() => net.IsConnected()), "no connection to the fake server");
        return server;
    }

    /// <summary>
    /// Presses and releases a finger on the screen point over the world position of the
    /// transform, as SimpleRectButtonBase maps its bounds.
    /// </summary>
    public static void Tap(Transform button, float offsetX = 0f)
    {
        float w = GlobalVars.GetScreenWidthForAspect(), h = GlobalVars.GetScreenHeightForAspect();
        float x = ((w / 2 + button.position.x + offsetX) / w - 0.5f) * GlobalVars.ComputeScreenScale() + 0.5f;
        float y = (h / 2 + button.position.y) / h;
        Vector2 point = new Vector2(x * Screen.width, y * Screen.height);
        Input.SetTouches(new Touch(0, point, TouchPhase.Began));
        GameHarness.Frames(1);
        Input.SetTouches(new Touch(0, point, TouchPhase.Ended));
        GameHarness.Frames(1);
        Input.SetTouches();
    }

    /// <summary>
    /// Holds a finger on the screen point where the HUD camera shows the transform.
    /// </summary>
    public static void Touch(Transform target)
    {
        Camera hud = (Camera)GameObject.FindWithTag("HUDCamera").GetComponent(typeof(Camera));
        Vector3 point = hud.WorldToScreenPoint(target.position);
        Input.SetTouches(new Touch(0, new Vector2(point.x, point.y), TouchPhase.Began));
    }
}
