/*
 * Drives the setup page of the main menu's other tab with simulated taps and checks what each
 * control changes. It covers the role box and nickname page the setup page opens and returns from,
 * and the sound and music switches, which are saved to PlayerPrefs and read back on the next boot.
 * It also covers the account page with its bind dialog. Tests that boot the game themselves start
 * from GameHarness.Reset and StartSupport.Boot(0), and those needing a server connect through
 * SocialSupport.Connect.
 */
using System;
using UnityEngine;
using Xunit;

public class SettingsTests : IDisposable
{
    /// <summary>
    /// xUnit disposes the class after each test, including one that fails an assertion, so
    /// StartSupport.Leave runs after every test here.
    /// </summary>
    public void Dispose() => StartSupport.Leave();

    /// <summary>
    /// Reaches the setup page from whatever state SocialSupport.EnterMainMenu leaves; callers look
    /// the page up by name only after the two frames this waits.
    /// </summary>
    static void OpenSetupPage()
    {
        SocialSupport.EnterMainMenu();
        // The other tab, then its top bar's setup button.
        TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("OtherTab/OtherTabUp"));
        GameHarness.Frames(1);
        SocialSupport.TapTopButton("OtherTopButtonScroller", "Setup");
        GameHarness.Frames(2);
    }

    /// <summary>
    /// A check box reads as muted only when its Down child is at full scale and its Up child is at
    /// zero scale; any other pair of scales, a half-changed one included, reads as not muted.
    /// </summary>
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
        // Only exceptions are collected, so warnings or errors logged while the role box opens and
        // closes do not fail the test.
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
        // Besides the two pages, no CVSelection object may remain once the setup page is back.
        Assert.Null(GameObject.Find("CVSelection"));
        Assert.Empty(errors);
    }

    /// <summary>
    /// Waits five frames before tapping and returns the page's transform, from which callers find
    /// its field and OK button.
    /// </summary>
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
        // The current nickname is kept so the end of the test can restore it, since the 44 reply
        // below changes the player's name.
        string name = PlayerGeneralLogicV2.GetNickName();
        OpenSetupPage();
        Transform page = OpenNicknamePage();
        // The field keeps eight characters of what was typed; OK sends them.
        SocialSupport.TypeIntoField(0.57f, "Ayla4455x");
        Assert.Equal("Ayla4455", SocialSupport.TextOf(page.Find("InputBG/InputIDText")));
        TaskSupport.Tap(page.Find("OkButton/ButtonUp"));
        // Command 43's body is read as a text of 25 bytes and must hold the same eight characters
        // the field showed.
        Assert.Equal("Ayla4455", GameFraming.ReadText(server.WaitFor(CommandType.CommandCode43).Body(), 25));
        // Taken: the server's 44 sets the name and the setup page comes back.
        server.Send(CommandType.CommandCode44, s => { s.Write((byte)2); s.Write(GameFraming.Text("Ayla4455", GetPlayerMetaReadPacket.NICKNAME_MAX_LEN)); });
        // The setup page comes back only once the 44 reply has been handled, so this waits over
        // frames instead of checking at once.
        Assert.True(GameHarness.FramesUntil(() => GameObject.Find("SetupPageManager") != null));
        Assert.Equal("Ayla4455", PlayerGeneralLogicV2.GetNickName());

        // The page's own back.
        OpenNicknamePage();
        TaskSupport.Tap(GameObject.Find("BackButton(Clone)").transform.Find("ButtonUp"));
        GameHarness.Frames(1);
        Assert.Null(GameObject.Find("ModifyNickNamePageManager"));
        Assert.NotNull(GameObject.Find("SetupPageManager"));
        // OK tapped while the keyboard is still open sends what was typed.
        page = OpenNicknamePage();
        // One frame of a Began touch at 0.57 of the height, the same height passed to
        // TypeIntoField above, opens the keyboard. The text is then written straight into
        // TouchScreenKeyboard.current, whose keyboard is still open when OK is tapped.
        Input.SetTouches(new Touch(0, new Vector2(Screen.width * 0.5f, Screen.height * 0.57f), TouchPhase.Began));
        GameHarness.Frames(1);
        Input.SetTouches();
        TouchScreenKeyboard.current.text = "Bram";
        TaskSupport.Tap(page.Find("OkButton/ButtonUp"));
        Assert.Equal("Bram", GameFraming.ReadText(server.WaitFor(CommandType.CommandCode43).Body(), 25));
        Assert.Empty(SocialSupport.Errors);
        // The tests after start with the name they had.
        PlayerGeneralLogicV2.SetNickName(name);
    }

    [Fact]
    public void SwitchesOnTheSetupPageAreSavedAndReadBackOnTheNextStart()
    {
        GameHarness.Reset();
        // Forgetting loaded game data before Boot(0) makes the boot read its settings again, as a
        // real next start does; the test repeats this pair for each later start.
        StartSupport.ForgetLoadedGameData();
        StartSupport.Boot(0);
        OpenSetupPage();
        Assert.False(ShownMuted("SoundCheckBox"));
        Assert.False(ShownMuted("MusicCheckBox"));

        // The page point (-250, 150), turned into a screen point, lands on the sound box: only
        // sound mutes, and only its box changes.
        StartSupport.Tap(StartSupport.ScreenPoint(new Vector3(-250, 150, 0)));
        Assert.True(AudioGeneralLogicV2.IsSoundMuted());
        Assert.False(AudioGeneralLogicV2.IsMusicMuted());
        Assert.True(ShownMuted("SoundCheckBox"));
        GameHarness.Frames(15);
        StartSupport.Tap(StartSupport.ScreenPoint(new Vector3(250, 150, 0)));
        Assert.True(AudioGeneralLogicV2.IsMusicMuted());
        Assert.True(ShownMuted("MusicCheckBox"));
        // Both switches are stored in PlayerPrefs as 1 for muted, which is what the next boot
        // reads back.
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
        // Only the sound switch was turned back on and music is still muted, yet the intro starts
        // within ten frames, so that source follows the sound switch.
        Assert.True(GameHarness.FramesUntil(() => ((AudioSource)GameObject.Find("LOGO_INTRO").GetComponent(typeof(AudioSource))).isPlaying, 10));
    }

    [Fact]
    public void EachSwitchAndButtonOfTheSetupPageDoesItsOwnJob()
    {
        GameHarness.Reset();
        StartSupport.Boot(0);
        OpenSetupPage();
        // The five flags are read in the same order as boxes, so index k of the array belongs to
        // boxes[k].
        Func<bool[]> switches = () => new[] { AudioGeneralLogicV2.IsSoundMuted(), AudioGeneralLogicV2.IsMusicMuted(),
            AudioGeneralLogicV2.IsBloodOff(), AudioGeneralLogicV2.IsGraphicHigh(), AudioGeneralLogicV2.IsCvMuted() };
        string[] boxes = { "SoundCheckBox", "MusicCheckBox", "EffectCheckBox", "GraphicCheckBox", "CVBox" };
        // Each switch turns alone, and back again, as the tests after expect it.
        for (int i = 0; i < boxes.Length * 2; i++)
        {
            // i runs from 0 to 9 and i / 2 picks the box, so each box is tapped twice in a row:
            // for i = 4 and 5, EffectCheckBox flips IsBloodOff and then flips it back. Each
            // expectation takes the flags just before its tap and inverts only that box's flag, so
            // a tap that changed any other flag fails.
            bool[] expected = switches();
            expected[i / 2] = !expected[i / 2];
            GameHarness.Frames(15);
            TaskSupport.Tap(GameObject.Find("SetupPageManager").transform.Find(boxes[i / 2]));
            Assert.Equal(expected, switches());
        }
        GameHarness.Frames(15);
        // This tap is on ModifyNicknameButton itself, not on its ButtonUp child as
        // OpenNicknamePage taps, and it still replaces the setup page.
        TaskSupport.Tap(GameObject.Find("SetupPageManager").transform.Find("ModifyNicknameButton"));
        GameHarness.Frames(1);
        Assert.Null(GameObject.Find("SetupPageManager"));
        Assert.NotNull(GameObject.Find("ModifyNickNamePageManager"));
    }

    /// <summary>
    /// Returns null while no object carries the BindAccountDialog tag, so the same call serves
    /// waits for the dialog to appear and to close.
    /// </summary>
    static MonoBindAccountDialog BindDialog()
    {
        GameObject dialog = GameObject.FindWithTag("BindAccountDialog");
        return dialog == null ? null : (MonoBindAccountDialog)dialog.GetComponent(typeof(MonoBindAccountDialog));
    }

    // A tap at a point of the dialog's fields, given as screen fractions from the top left.
    static void TapField(float x, float fromTop)
    {
        // Unity's screen y grows from the bottom, so fromTop is flipped: fromTop 0.295 on a
        // 1000-pixel-high screen gives y = 1000 × 0.705 = 705.
        StartSupport.Tap(new Vector2(Screen.width * x, Screen.height * (1 - fromTop)));
    }

    [Fact]
    public void TheAccountPageTakesTheSetupPagesPlaceAndEachButtonOfItsBindDialogPressesAlone()
    {
        using FakeGameServer server = SocialSupport.Connect();
        AccountGeneralLogic.ClearAccountData();
        OpenSetupPage();
        GameHarness.Frames(15);
        // The CV flag is read before leaving the setup page and compared again after the field
        // taps and at the end.
        bool cvMuted = AudioGeneralLogicV2.IsCvMuted();
        TaskSupport.Tap(GameObject.Find("SetupPageManager").transform.Find("AccountButton/ButtonUp"));
        Assert.Null(GameObject.Find("SetupPageManager"));
        Transform page = GameObject.Find("AccountPageManager").transform;
        Assert.True(GameHarness.FramesUntil(() => BindDialog().IsActive(), 40));

        // Each field opens its keyboard, and nothing under the dialog takes the tap.
        TapField(0.495f, 0.295f);
        // The first field opens a plain keyboard and the second a secure one, which hides what is
        // typed; setting done closes each keyboard before the next tap.
        Assert.False(TouchScreenKeyboard.current.secure);
        TouchScreenKeyboard.current.done = true;
        TapField(0.495f, 0.475f);
        Assert.True(TouchScreenKeyboard.current.secure);
        TouchScreenKeyboard.current.done = true;
        GameHarness.Frames(1);
        Assert.Equal(cvMuted, AudioGeneralLogicV2.IsCvMuted());
        Assert.Single(GameObject.FindGameObjectsWithTag("BindAccountDialog"));
        Assert.Null(GameObject.FindWithTag("WebViewNotice"));
        // The field taps alone must send no command 3; only Confirm below sends it.
        Assert.True(EquipmentSupport.NothingSent(server, CommandType.CommandCode3));

        // Confirm binds what the fields hold; the refusal's dialog closes by its OK.
        TaskSupport.Tap(BindDialog().transform.Find("ConfirmButton/ButtonUp"));
        ReadStream register = server.WaitFor(CommandType.CommandCode3).Body();
        Assert.Equal(RegisterWritePacket.mlb, register.Read((byte)0));
        Assert.Null(GameObject.FindWithTag("WebViewNotice"));
        // With these reply arguments the bind fails: within 50 frames the dialog is gone and
        // BindFailDialog is shown.
        StartSupport.SendRegisterReply(server, 1, 0, string.Empty, 0);
        Assert.True(GameHarness.FramesUntil(() => BindDialog() == null && GameObject.Find("BindFailDialog") != null, 50));
        Assert.True(StartSupport.TapOk(GameObject.Find("BindFailDialog")));

        // The page's bind button opens the dialog again; its cancel closes it and sends nothing.
        TaskSupport.Tap(page.Find("FunctionButton/ButtonUp"));
        Assert.True(GameHarness.FramesUntil(() => BindDialog() != null && BindDialog().IsActive(), 40));
        TaskSupport.Tap(BindDialog().transform.Find("CancelButton/ButtonUp"));
        Assert.True(GameHarness.FramesUntil(() => BindDialog() == null, 40));
        Assert.Null(GameObject.FindWithTag("WebViewNotice"));
        Assert.True(EquipmentSupport.NothingSent(server, CommandType.CommandCode3));

        // The page's back makes the setup page again; from it the dialog's register button opens the register page.
        TaskSupport.Tap(GameObject.Find("BackButton(Clone)").transform.Find("ButtonUp"));
        GameHarness.Frames(1);
        Assert.Null(GameObject.Find("AccountPageManager"));
        GameHarness.Frames(15);
        TaskSupport.Tap(GameObject.Find("SetupPageManager").transform.Find("AccountButton/ButtonUp"));
        Assert.True(GameHarness.FramesUntil(() => BindDialog() != null && BindDialog().IsActive(), 40));
        // On the reopened dialog, FunctionButton opens RegisterWebView while the dialog itself
        // stays, and still no command 3 goes out.
        TaskSupport.Tap(BindDialog().transform.Find("FunctionButton/ButtonUp"));
        Assert.NotNull(GameObject.Find("RegisterWebView"));
        Assert.NotNull(BindDialog());
        Assert.True(EquipmentSupport.NothingSent(server, CommandType.CommandCode3));
        Assert.Equal(cvMuted, AudioGeneralLogicV2.IsCvMuted());
        Assert.Empty(SocialSupport.Errors);
    }
}
