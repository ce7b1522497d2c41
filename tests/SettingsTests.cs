using System;
using UnityEngine;
using Xunit;

public class SettingsTests : IDisposable
{
    public void Dispose() => StartSupport.Leave();

    static void OpenSetupPage()
    {
        SocialSupport.EnterMainMenu();
        // The other tab, then its top bar's setup button.
        TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("OtherTab/OtherTabUp"));
        GameHarness.Frames(1);
        SocialSupport.TapTopButton("OtherTopButtonScroller", "Setup");
        GameHarness.Frames(2);
    }

    static bool ShownMuted(string box)
    {
        Transform t = GameObject.Find("SetupPageManager").transform.Find(box);
        return t.Find("Down").localScale == Vector3.one && t.Find("Up").localScale == Vector3.zero;
    }

    [Fact]
    public void TheRoleBoxOpenedFromTheSetupPageGoesBackToIt()
    {
        GameHarness.Reset();
        StartSupport.Boot(0);
        OpenSetupPage();
        System.Collections.Generic.List<string> errors = new System.Collections.Generic.List<string>();
        Application.RegisterLogCallback((text, stack, type) => { if (type == LogType.Exception) errors.Add(text); });
        TaskSupport.Tap(GameObject.Find("SetupPageManager").transform.Find("CVSwitchButton/ButtonUp"));
        GameHarness.Frames(1);
        Assert.Null(GameObject.Find("SetupPageManager"));
        Assert.NotNull(GameObject.FindWithTag("RoleBoxPageManager"));
        GameHarness.Frames(15);
        // The box's back button, made by the box.
        GameObject back = Array.Find(UnityEngine.Object.FindObjectsOfType<GameObject>(), g => g.name == "BackButton(Clone)");
        TaskSupport.Tap(back.transform.Find("ButtonUp"));
        GameHarness.Frames(5);
        Assert.Null(GameObject.FindWithTag("RoleBoxPageManager"));
        Assert.NotNull(GameObject.Find("SetupPageManager"));
        Assert.Null(GameObject.Find("CVSelection"));
        Assert.Empty(errors);
    }

    static Transform OpenNicknamePage()
    {
        GameHarness.Frames(5);
        TaskSupport.Tap(GameObject.Find("SetupPageManager").transform.Find("ModifyNicknameButton/ButtonUp"));
        GameHarness.Frames(2);
        return GameObject.Find("ModifyNickNamePageManager").transform;
    }

    [Fact]
    public void ANicknameTypedOnItsPageIsSentAndTheReplyOrItsBackReturnsToTheSetupPage()
    {
        using FakeGameServer server = SocialSupport.Connect();
        string name = PlayerGeneralLogicV2.GetNickName();
        OpenSetupPage();
        Transform page = OpenNicknamePage();
        // The field keeps eight characters of what was typed; OK sends them.
        SocialSupport.TypeIntoField(0.57f, "Ayla4455x");
        Assert.Equal("Ayla4455", SocialSupport.TextOf(page.Find("InputBG/InputIDText")));
        TaskSupport.Tap(page.Find("OkButton/ButtonUp"));
        Assert.Equal("Ayla4455", GameFraming.ReadText(server.WaitFor(CommandType.CommandCode43).Body(), 25));
        // Taken: the server's 44 sets the name and the setup page comes back.
        server.Send(CommandType.CommandCode44, s => { s.Write((byte)2); s.Write(GameFraming.Text("Ayla4455", GetPlayerMetaReadPacket.NICKNAME_MAX_LEN)); });
        Assert.True(GameHarness.FramesUntil(() => GameObject.Find("SetupPageManager") != null));
        Assert.Equal("Ayla4455", PlayerGeneralLogicV2.GetNickName());

        // The page's own back.
        OpenNicknamePage();
        TaskSupport.Tap(GameObject.Find("BackButton(Clone)").transform.Find("ButtonUp"));
        GameHarness.Frames(1);
        Assert.Null(GameObject.Find("ModifyNickNamePageManager"));
        Assert.NotNull(GameObject.Find("SetupPageManager"));
        Assert.Empty(SocialSupport.Errors);
        // The tests after start with the name they had.
        PlayerGeneralLogicV2.SetNickName(name);
    }

    [Fact]
    public void SwitchesOnTheSetupPageAreSavedAndReadBackOnTheNextStart()
    {
        GameHarness.Reset();
        StartSupport.ForgetLoadedGameData();
        StartSupport.Boot(0);
        OpenSetupPage();
        Assert.False(ShownMuted("SoundCheckBox"));
        Assert.False(ShownMuted("MusicCheckBox"));

        StartSupport.Tap(StartSupport.ScreenPoint(new Vector3(-250, 150, 0)));
        Assert.True(AudioGeneralLogicV2.IsSoundMuted());
        Assert.False(AudioGeneralLogicV2.IsMusicMuted());
        Assert.True(ShownMuted("SoundCheckBox"));
        GameHarness.Frames(15);
        StartSupport.Tap(StartSupport.ScreenPoint(new Vector3(250, 150, 0)));
        Assert.True(AudioGeneralLogicV2.IsMusicMuted());
        Assert.True(ShownMuted("MusicCheckBox"));
        Assert.Equal(1, PlayerPrefs.GetInt("IS_SOUND_MUTE"));
        Assert.Equal(1, PlayerPrefs.GetInt("IS_MUSIC_MUTE"));

        // The next start: the title stays silent and the page shows both switches off.
        StartSupport.ForgetLoadedGameData();
        StartSupport.Boot(0);
        Assert.True(AudioGeneralLogicV2.IsSoundMuted());
        Assert.True(AudioGeneralLogicV2.IsMusicMuted());
        GameHarness.Frames(10);
        Assert.False(((AudioSource)GameObject.Find("LOGO_INTRO").GetComponent(typeof(AudioSource))).isPlaying);
        OpenSetupPage();
        Assert.True(ShownMuted("SoundCheckBox"));
        Assert.True(ShownMuted("MusicCheckBox"));

        // Switched back on, the title's intro plays again on the start after.
        StartSupport.Tap(StartSupport.ScreenPoint(new Vector3(-250, 150, 0)));
        Assert.False(AudioGeneralLogicV2.IsSoundMuted());
        StartSupport.ForgetLoadedGameData();
        StartSupport.Boot(0);
        Assert.True(GameHarness.FramesUntil(() => ((AudioSource)GameObject.Find("LOGO_INTRO").GetComponent(typeof(AudioSource))).isPlaying, 10));
    }

    [Fact]
    public void EachSwitchAndButtonOfTheSetupPageDoesItsOwnJob()
    {
        GameHarness.Reset();
        StartSupport.Boot(0);
        OpenSetupPage();
        Func<bool[]> switches = () => new[] { AudioGeneralLogicV2.IsSoundMuted(), AudioGeneralLogicV2.IsMusicMuted(),
            AudioGeneralLogicV2.IsBloodOff(), AudioGeneralLogicV2.IsGraphicHigh(), AudioGeneralLogicV2.IsCvMuted() };
        string[] boxes = { "SoundCheckBox", "MusicCheckBox", "EffectCheckBox", "GraphicCheckBox", "CVBox" };
        // Each switch turns alone, and back again, as the tests after expect it.
        for (int i = 0; i < boxes.Length * 2; i++)
        {
            bool[] expected = switches();
            expected[i / 2] = !expected[i / 2];
            GameHarness.Frames(15);
            TaskSupport.Tap(GameObject.Find("SetupPageManager").transform.Find(boxes[i / 2]));
            Assert.Equal(expected, switches());
        }
        GameHarness.Frames(15);
        TaskSupport.Tap(GameObject.Find("SetupPageManager").transform.Find("ModifyNicknameButton"));
        GameHarness.Frames(1);
        Assert.Null(GameObject.Find("SetupPageManager"));
        Assert.NotNull(GameObject.Find("ModifyNickNamePageManager"));
    }
}
