using System;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Touches on the level's on-screen controls, as a finger would give them: the control's centre
/// (plus an offset, in the UI's units) turned back into screen pixels the way the control reads them.
/// </summary>
public static class LevelSupport
{
    public static object Field(object target, string name)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (f != null) return f.GetValue(target);
        }
        throw new MissingFieldException(target.GetType().Name, name);
    }

    // button: "_button1".."_button3" (fire buttons) or "_moveStick".
    public static Touch TouchOn(string control, int finger, TouchPhase phase, float dx = 0f, float dy = 0f)
    {
        object c = Field(MonoBasicLevel.levelManager.GetUIController(), control);
        Vector2 centre = (Vector2)Field(c, "_buttonCenter");
        // The fire buttons scale x by the screen scale; the stick does not.
        float width = control == "_moveStick" ? GlobalVars.GetScreenWidthForAspect() : GlobalVars.GetScreenWidthForAspect() / GlobalVars.ComputeScreenScale();
        Vector2 pixels = new Vector2((centre.x + dx) * Screen.width / width, (centre.y + dy) * Screen.height / GlobalVars.GetScreenHeightForAspect());
        return new Touch(finger, pixels, phase);
    }

    // One tap of the first fire button.
    public static void TapFire(int finger)
    {
        TapButton("_button1", finger, 6);
    }

    /// <summary>
    /// A tap on one of the level UI's controller buttons, then the given frames with no finger.
    /// </summary>
    public static void TapButton(string button, int finger, int framesAfter)
    {
        Input.SetTouches(LevelSupport.TouchOn(button, finger, TouchPhase.Began));
        GameHarness.Frames(1);
        Input.SetTouches(LevelSupport.TouchOn(button, finger, TouchPhase.Ended));
        GameHarness.Frames(1);
        Input.SetTouches();
        GameHarness.Frames(framesAfter);
    }

    public static void WalkRight(int frames)
    {
        Input.SetTouches(LevelSupport.TouchOn("_moveStick", 2, TouchPhase.Stationary, 20f));
        GameHarness.Frames(frames);
        Input.SetTouches(LevelSupport.TouchOn("_moveStick", 2, TouchPhase.Ended, 20f));
        GameHarness.Frames(1);
    }

    static T Page<T>(string tag) where T : Component
    {
        GameObject go = GameObject.FindWithTag(tag);
        return go == null ? null : (T)go.GetComponent(typeof(T));
    }

    /// <summary>
    /// A logged-in player as the server's login leaves one (a pistol, the first costume and a
    /// role equipped, rested to full stamina), on the map page of the normal stages.
    /// </summary>
    public static FakeGameServer LogInToMap(int stage = 1, bool tutorialDone = true, int role = 4001, int friendWeapon = 1)
    {
        FakeGameServer server = SocialSupport.Connect();
        PlayerGeneralLogicV2.SetExpLevel(1);
        PlayerGeneralLogicV2.SetStamina(PlayerGeneralLogicV2.GetMaxStamina());
        EquipmentGeneralLogic.ClearEquipments();
        // A pack with room, or the level's page opens the pack-full dialog over itself.
        EquipmentGeneralLogic.SetCapacity(50);
        EquipmentGeneralLogic.AddEquipment(new EquipmentMetaBase(EquipmentGeneralLogicData.WeaponKindId, 1, 9001, 1, 0, 0, 1, 0, null, null));
        EquipmentGeneralLogic.AddEquipment(new EquipmentMetaBase(EquipmentGeneralLogicData.CostumeKindId, 1001, 9002, 1, 0, 0, 1, 0, null, null));
        EquipmentGeneralLogic.AddEquipment(new EquipmentMetaBase(EquipmentGeneralLogicData.SkipKindId, role, 9003, 1, 0, 0, 1, 0, null, null));
        PlayerGeneralLogicV2.ApplySuitAndRefresh(new int[] { 9002, 9001, 0, 0, 0, 0, 0, 9003 });
        server.Send(CommandType.CommandCode42, s =>
        {
            s.Write((byte)0);
            s.Write((byte)1);
            // A friend who wears the first costume, a weapon (a pistol) and the player's role.
            s.Write(1001);
            s.Write(GameFraming.Text("Ayla", GetPlayerMetaReadPacket.NICKNAME_MAX_LEN));
            s.Write((short)1);
            s.Write((byte)0);
            for (int i = 0; i < 4; i++) s.Write(0);
            s.Write(GameFraming.Text("", GetPlayerMetaReadPacket.NICKNAME_MAX_LEN));
            s.Write(0);
            int[] items = { 1001, friendWeapon, 0, 0, 0, 0, 0, role };
            s.Write((byte)items.Length);
            foreach (int item in items)
            {
                s.Write(item);
                s.Write((short)1);
                s.Write((byte)1);
                s.Write((byte)0);
            }
        });
        Assert.True(GameHarness.FramesUntil(() => FriendGeneralLogicV2.FindFriend(1001) != null));
        MapGeneralLogicV2.SetNormalStage(stage);
        // A new player is at the tutorial's first step.
        if (!tutorialDone) TutorialGeneralLogic.SetCurrentStep(1);
        SocialSupport.EnterMainMenu();
        return server;
    }

    /// <summary>
    /// The server's player data (57) for a level-1 player: the story progress it brings is taken.
    /// </summary>
    public static void SendPlayerData(FakeGameServer server, int storyProgress)
    {
        server.Send(CommandType.CommandCode57, s =>
        {
            s.Write(1); s.Write(100); s.Write(0); s.Write(0); s.Write(0);
            s.Write(GameFraming.Text("", GetPlayerMetaReadPacket.NICKNAME_MAX_LEN));
            s.Write(storyProgress);
        });
        Assert.True(GameHarness.FramesUntil(() => StoryGeneralLogic.GetStoryProgress() == storyProgress));
    }

    /// <summary>
    /// The player taps the level on the map, its fight button and a friend to fight beside; the
    /// server answers the level begin.
    /// </summary>
    public static void Fight(FakeGameServer server, int levelId)
    {
        TaskSupport.Tap(OpenLevel(levelId).Find("FightButton"));
        FightBesideFriend(server);
    }

    /// <summary>
    /// The player taps the level on the map; its page opens.
    /// </summary>
    public static Transform OpenLevel(int levelId)
    {
        // The map as it shows, the endless tower's button raised on its tower.
        GameHarness.Frames(2);
        TaskSupport.Tap(LevelView(MapButton(levelId)));
        return Page<MonoLevelDetailPageManager>("LevelDetailPageManager").transform;
    }

    // The map's button of a level, and the view it shows.
    public static LevelButtonV2 MapButton(int levelId)
    {
        MonoMapPageManager map = Page<MonoMapPageManager>("MapPageManager");
        return ((System.Collections.Generic.List<LevelButtonV2>)Field(map, "_levelButtons")).Find(b => b.GetLevelMeta().GetLvMetaId() == levelId);
    }

    public static Transform LevelView(LevelButtonV2 button) => ((GameObject)Field(button, "_buttonView")).transform;

    /// <summary>
    /// From the friend box a fight opens: the player taps the friend's frame and the fight button
    /// of the friend's dialog; the server answers the level begin.
    /// </summary>
    public static void FightBesideFriend(FakeGameServer server)
    {
        // The friend's frame, named after the friend.
        TaskSupport.Tap(GameObject.Find("FriendBoxPageManager").transform.Find("1001"));
        TaskSupport.Tap(GameObject.FindWithTag("ViewFriendDetailDialog").transform.Find("Button1"));
        ReadStream begin = server.WaitFor(CommandType.CommandCode65).Body();
        short id = begin.Read((short)0), sentMode = begin.Read((short)0);
        server.Send(CommandType.CommandCode65, s =>
        {
            s.Write(id);
            s.Write(sentMode);
            s.Write(0);
            for (int i = 0; i < 4; i++) s.Write((byte)0);
            s.Write(0);
            s.Write(0);
            s.Write(0);
            s.Write((byte)0);
            s.Write((byte)0);
            s.Write((byte)0);
            s.Write((byte)1);
        });
    }

    /// <summary>
    /// The server's sync of one level (a full sync): its id numbered across the modes, its state in
    /// that mode, its count and its progress; the game has applied it when the level's slot has that state.
    /// </summary>
    public static void SyncLevel(FakeGameServer server, short levelId, byte state, byte count, byte progress = 0)
    {
        server.Send(CommandType.CommandCode140, s =>
        {
            s.Write(0);
            s.Write((short)1);
            s.Write(levelId);
            s.Write(state);
            s.Write(count);
            s.Write(progress);
            s.Write(0);
        });
        Assert.True(GameHarness.FramesUntil(() => MapGeneralLogicV2.FindLevelById(levelId).GetIntervalType(0) == state));
    }

    /// <summary>
    /// The finish packet the game sent: whether it passed, the level id and the exp.
    /// </summary>
    public static (byte pass, short id, int exp) ReadFinish(ReadStream s)
    {
        return (s.Read((byte)0), s.Read((short)0), s.Read(0));
    }

    /// <summary>
    /// The server takes the finish: no buff, no contribution and no drops, the inside-world points
    /// given.
    /// </summary>
    public static void AnswerFinish(FakeGameServer server, int insideWorldPoints = 0)
    {
        server.Send(CommandType.CommandCode66, s =>
        {
            s.Write((byte)0);
            s.Write((byte)0);
            s.Write((short)0);
            s.Write(0);
            s.Write(insideWorldPoints);
            s.Write((byte)0);
            s.Write(0);
            s.Write((byte)0);
        });
    }

    /// <summary>
    /// The player taps the level's pause button, the pause dialog's quit and the quit dialog's OK.
    /// </summary>
    public static void Quit(LevelManagerV2 level)
    {
        EquipmentSupport.Tap(((GameObject)Field(level.GetInLevelUI(), "_uiView")).transform.Find("PauseButton/Up"));
        EquipmentSupport.Tap(UnityEngine.Object.FindObjectOfType<MonoLevelPauseDialog>().transform.Find("QuitButton/ButtonUp"));
        EquipmentSupport.Tap(QuitDialog().transform.Find("OkButton/ButtonUp"));
    }

    // The quit dialog, once grown to its size.
    public static MonoLevelQuitDialog QuitDialog()
    {
        Assert.True(GameHarness.FramesUntil(() => UnityEngine.Object.FindObjectOfType<MonoLevelQuitDialog>()?.IsActive() == true, 60));
        return UnityEngine.Object.FindObjectOfType<MonoLevelQuitDialog>();
    }
}
