/*
 * Drives the main menu's bonus features end to end against a FakeGameServer. Each test logs in,
 * feeds the client server messages built from raw WriteStream writes, taps scene objects through
 * TaskSupport, StartSupport or EquipmentSupport, and steps frames with GameHarness until the
 * expected page or dialog shows. The tests cover stage bonuses, the daily sign-in dialog, the VIP
 * level-up dialog and VIP page, and the stamina-saving dialog. State such as PlayerPrefs, the
 * map's stage and the tutorial step outlives a test, so the sign-in test puts the tutorial back
 * when it ends.
 */
using System;
using UnityEngine;
using Xunit;

public class BonusTests
{
    /// <summary>
    /// Writes a stage-bonus sync as a one-byte count, then every id, then every state, as two
    /// separate runs rather than id/state pairs. The count comes from ids alone, so states must
    /// have the same length. In the first test, state 1 reads as open, 2 as cleared and 0 as
    /// locked.
    /// </summary>
    static void SendStages(FakeGameServer server, int[] ids, byte[] states)
    {
        server.Send(CommandType.CommandCode100, s =>
        {
            // The cast keeps the count to one byte, so more than 255 ids would wrap.
            s.Write((byte)ids.Length);
            foreach (int id in ids) s.Write(id);
            foreach (byte state in states) s.Write(state);
        });
    }

    /// <summary>
    /// Reads the stage bonus page's Get button label by path. It throws when the page is closed,
    /// because FindWithTag then gives null.
    /// </summary>
    static string ButtonText() =>
        ((TextMesh)GameObject.FindWithTag("StageBonusPageManager").transform.Find("GetButton/ButtonText").GetComponent(typeof(TextMesh))).text;

    [Fact]
    public void AnOpenStageBonusIsTakenFromItsPage()
    {
        // On the map of the main menu, at its first stage.
        MapGeneralLogicV2.SetNormalStage(1);
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            // The login asked for the stage bonuses.
            Assert.Equal(0, server.WaitFor(CommandType.CommandCode99).Body().Read(0));
            SendStages(server, new[] { 1, 2 }, new byte[] { 1, 0 });
            // The reply is handled in a later frame, so the test steps frames until it lands.
            // FramesUntil gives false when its frame limit runs out first, which fails the
            // assertion.
            Assert.True(GameHarness.FramesUntil(() => StageBonusGeneralLogic.IsOpen(1)));
            Assert.True(StageBonusGeneralLogic.IsLocked(2));

            // The bonus box of stage 1 on the map opens the page.
            Transform box = GameObject.FindWithTag("MapPageManager").transform.Find("StageBonusBox");
            TaskSupport.Tap(box);
            MonoStageBonusPageManager page = (MonoStageBonusPageManager)GameObject.FindWithTag("StageBonusPageManager").GetComponent(typeof(MonoStageBonusPageManager));
            Assert.Equal("Get", ButtonText());
            // For stage 1 the page shows a stamina value of 10.
            Assert.Equal("10", ((TextMesh)page.transform.Find("StaminaText").GetComponent(typeof(TextMesh))).text);
            GameHarness.Frames(2);
            TaskSupport.Tap(page.transform.Find("GetButton"));
            FakeGameServer.Message request = server.WaitFor(CommandType.CommandCode99, 30);
            Assert.NotNull(request);
            // The take request carries the stage id shifted by
            // SyncStageBonusWritePacket.StageIdOffset, so stage 1 is sent as 1 + StageIdOffset.
            // The login's request carried plain 0.
            Assert.Equal(1 + SyncStageBonusWritePacket.StageIdOffset, request.Body().Read(0));
            GameHarness.Frames(1);
            Assert.Null(GameObject.FindWithTag("StageBonusPageManager"));
            // One frame after the tap the page is gone and GeneralFG is scaled to zero.
            Assert.Equal(Vector3.zero, GameObject.Find("GeneralFG").transform.localScale);

            // Taken: the page opened again says so.
            SendStages(server, new[] { 1 }, new byte[] { 2 });
            Assert.True(GameHarness.FramesUntil(() => StageBonusGeneralLogic.IsCleared(1)));
            // A moment later, past the box's guard against double taps.
            GameHarness.Frames(10);
            TaskSupport.Tap(box);
            // The reopened page labels its button Done instead of Get.
            Assert.Equal("Done", ButtonText());
            // Its back closes it alone: the map under it opens no level.
            TaskSupport.Tap(GameObject.Find("BackButton(Clone)").transform);
            Assert.Null(GameObject.FindWithTag("StageBonusPageManager"));
            // No level detail page means the back tap did not reach the map under the page.
            Assert.Null(GameObject.FindWithTag("LevelDetailPageManager"));
        }
    }

    [Fact]
    public void TheMainMenusSignInDialogTakesTodaysBonusAndTheMenuGoesOn()
    {
        using (FakeGameServer server = new FakeGameServer())
        {
            // The harness is reset and the loaded game data forgotten, so this login runs the main
            // menu's start-up steps from their beginning.
            GameHarness.Reset();
            StartSupport.ForgetLoadedGameData();
            MonoMainMenuTab.SetShowMapDireclty(false);
            // A player past the tutorial who signed in three days of this month already.
            PlayerPrefs.SetInt(TutorialGeneralLogic.StepKey, 1000);
            // The stored day is year * 10000 + month * 100, with 00 in the day digits. That is a
            // day of this month earlier than any real day, so today's bonus is still open.
            PlayerPrefs.SetInt(DailyBonusGeneralLogic.LastSignInDayKey, DateTime.Now.Year * 10000 + DateTime.Now.Month * 100);
            // Three sign-ins are stored, so today is day 4 in the dialog. The count later rises to
            // 4.
            PlayerPrefs.SetInt(DailyBonusGeneralLogic.SignInCountKey, 3);
            // Asked to bind an account an hour ago, so that reminder waits.
            GameDataStore.GetInstance().SetString("Last_Notify_Bind_Time", DateTime.Now.AddHours(-1).ToString());
            StartSupport.LogIn(server, 4343);
            // The reply to request 56 is five ints, a nickname padded to
            // GetPlayerMetaReadPacket.NICKNAME_MAX_LEN, and a last int 4. The daily bonus dialog
            // is awaited after it.
            Assert.NotNull(server.WaitFor(CommandType.CommandCode56));
            server.Send(CommandType.CommandCode57, s =>
            {
                s.Write(5); s.Write(100); s.Write(10); s.Write(1000); s.Write(0);
                s.Write(GameFraming.Text("Kit", GetPlayerMetaReadPacket.NICKNAME_MAX_LEN));
                s.Write(4);
            });
            // Up to 300 frames are allowed, since other start-up steps run before the dialog.
            Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("DailyBonusDialog") != null, 300));
            MonoDailyBonusDialog dialog = (MonoDailyBonusDialog)GameObject.FindWithTag("DailyBonusDialog").GetComponent(typeof(MonoDailyBonusDialog));
            // Day 4 gives 2000 coins; days 1 to 3 carry the taken mark, day 4 not.
            Assert.Equal("Today: 2000 coins", ((TextMesh)dialog.transform.Find("BonusText").GetComponent(typeof(TextMesh))).text);
            // Collects the x scale of each DailyBonusItem child's GettedMark, in child order. 1.5
            // marks a taken day and 0 an open one.
            System.Collections.Generic.List<float> marks = new System.Collections.Generic.List<float>();
            for (int i = 0; i < dialog.transform.childCount; i++)
                if (dialog.transform.GetChild(i).name.StartsWith("DailyBonusItem"))
                    marks.Add(dialog.transform.GetChild(i).Find("GettedMark").localScale.x);
            // There is one item for each of DailyBonusGeneralLogicData.SignInDayCount days.
            Assert.Equal(DailyBonusGeneralLogicData.SignInDayCount, marks.Count);
            Assert.Equal(new[] { 1.5f, 1.5f, 1.5f, 0f }, marks.GetRange(0, 4));
            GameHarness.Frames(40);
            TaskSupport.Tap(dialog.transform.Find("GetButton"));
            // Request 20 is the take.
            Assert.NotNull(server.WaitFor(CommandType.CommandCode20, 30));

            // Taken: the day counts and the dialog closes.
            server.Send(CommandType.CommandCode20, s => s.Write((byte)GetDailyBonusPacket.ResultSuccess));
            Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("DailyBonusDialog") == null, 150));
            Assert.True(DailyBonusGeneralLogic.IsDailyBonusReceived());
            // The count goes from the 3 stored above to 4.
            Assert.Equal(4, DailyBonusGeneralLogic.GetSignInCount());
            // The start-up steps go on to the last, the news page; then the tabs take taps.
            Assert.True(GameHarness.FramesUntil(() => GameObject.Find("OpenWebView") != null, 30));
            TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("MachineTab/MachineTabUp"));
            Assert.NotNull(GameObject.FindWithTag("MachinePageManager"));
            // The machine page runs: its arrows slide the next machine in and back.
            GameHarness.Frames(2);
            TaskSupport.Tap(GameObject.Find("RightArrow").transform);
            // Each wait needs the old frame gone as well as the new one present, so it ends only
            // when the slide has finished.
            Assert.True(GameHarness.FramesUntil(() => GameObject.Find("HighEggMachineFrame") != null && GameObject.Find("MidEggMachineFrame") == null, 60));
            TaskSupport.Tap(GameObject.Find("LeftArrow").transform);
            Assert.True(GameHarness.FramesUntil(() => GameObject.Find("MidEggMachineFrame") != null && GameObject.Find("HighEggMachineFrame") == null, 60));
        }
        StartSupport.Leave();
        // The tests after start from a player in the tutorial again.
        TutorialGeneralLogic.Init();
    }

    /// <summary>
    /// Writes a VIP sync: the level byte, fixed fields, and the gift bits last as an int. Bit n
    /// marks level n's gift as taken, so 1 &lt;&lt; 2 (4) is the gift of level 2.
    /// </summary>
    static void SendVip(FakeGameServer server, byte level, int giftBits)
    {
        server.Send(CommandType.CommandCode157, s =>
        {
            s.Write(level); s.Write((byte)0); s.Write(120); s.Write((byte)1); s.Write(0); s.Write(giftBits);
        });
    }

    [Fact]
    public void TheVipLevelUpDialogOpensTheVipPageWhichShowsEveryLevelWithItsBonuses()
    {
        using (FakeGameServer server = EquipmentSupport.Start())
        {
            System.Collections.Generic.List<string> errors = new System.Collections.Generic.List<string>();
            // Collects every message logged as an exception while the dialogs and pages run. The
            // list must be empty at the end.
            Application.RegisterLogCallback((text, stack, type) => { if (type == LogType.Exception) errors.Add(text); });
            // The store is opened first, because away from it a new level is only stored, as the
            // next test shows.
            EquipmentSupport.Tap(GameObject.FindWithTag("EquipmentTopButtonScroller").transform.Find("Store/ButtonUp"));
            SendVip(server, 2, 0);
            Assert.True(GameHarness.FramesUntil(() => GameObject.Find("VIPLevelUpDialog") != null));
            GameHarness.Frames(20);
            TaskSupport.Tap(GameObject.Find("VIPLevelUpDialog").transform.Find("OkButton/ButtonUp"));
            // Waits both for the VIP page and for every single-button dialog to be gone.
            Assert.True(GameHarness.FramesUntil(() => GameObject.Find("VIPDetailPageManager") != null && GameObject.FindWithTag("GeneralSingleButtonDialog") == null, 60));
            Transform page = GameObject.Find("VIPDetailPageManager").transform;
            // Starts at level 2, the level just reached. Each page's title must end in its level,
            // and levels 3 and 4 must show exactly the bonus lines below. Next is tapped until
            // VIPGeneralLogicData.LevelCount; the loop has no condition and ends only at that
            // break.
            for (int level = 2; ; level++)
            {
                Assert.EndsWith(level.ToString(), SocialSupport.TextOf(page.Find("TitleText")));
                // The level's bonuses, one a line, with its values.
                string lines = SocialSupport.TextOf(page.Find("BonusText"));
                // Every bonus line ends in a newline, the last one too.
                if (level == 3) Assert.Equal("Gold from levels +15%\nPick-up reach +1\nEXP from levels +15%\nFriend slots +3\nGift: A new role\nVIP machine open\nChain pulls\nStamina saved up to 60\nBox space +15\n", lines);
                if (level == 4) Assert.Equal("Gold from levels +20%\nPick-up reach +2\nEXP from levels +20%\nFriend slots +4\nVIP card machine open\nChain pulls\nStamina saved up to 80\nPower-up x1.5/x0.4\nBox space +20\n", lines);
                if (level == VIPGeneralLogicData.LevelCount) break;
                GameHarness.Frames(10);
                TaskSupport.Tap(page.Find("NextButton/ButtonUp"));
            }
            Assert.Empty(errors);
        }
    }

    [Fact]
    public void AVipLevelGainedOnTheStorePageIsAnnouncedOnce()
    {
        using (FakeGameServer server = EquipmentSupport.Start())
        {
            // Away from the store the new level is only stored.
            SendVip(server, 1, 0);
            Assert.True(GameHarness.FramesUntil(() => VIPGeneralLogic.GetVipLevel() == 1));
            Assert.Equal(1, VIPGeneralLogic.GetSupportingItems());
            Assert.Null(GameObject.Find("VIPLevelUpDialog"));

            // The equipment tab's top bar opens the store.
            EquipmentSupport.Tap(GameObject.FindWithTag("EquipmentTopButtonScroller").transform.Find("Store/ButtonUp"));
            SendVip(server, 2, 0);
            Assert.True(GameHarness.FramesUntil(() => GameObject.Find("VIPLevelUpDialog") != null));
            GameObject dialog = GameObject.Find("VIPLevelUpDialog");
            Assert.Equal("You reached VIP 2", ((TextMesh)dialog.transform.Find("DespText").GetComponent(typeof(TextMesh))).text);
            // Its OK opens the VIP page in the store's place; the page's back, then the store again
            // from the equipment tab.
            Assert.True(StartSupport.TapOk(dialog));
            GameHarness.Frames(10);
            // The way back to the store: the VIP page's back, then the map tab, the equipment tab
            // and the store button of its top bar.
            TaskSupport.Tap(GameObject.Find("BackButton(Clone)").transform.Find("ButtonUp"));
            EquipmentSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("MapTab/MapTabUp"));
            EquipmentSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("EquipmentTab/EquipmentTabUp"));
            EquipmentSupport.Tap(GameObject.FindWithTag("EquipmentTopButtonScroller").transform.Find("Store/ButtonUp"));
            Assert.NotNull(GameObject.Find("StoreItemBoxPageManager"));
            // The same level again, with the gift of level 2 taken: no second dialog.
            SendVip(server, 2, 1 << 2);
            // The result is ignored on purpose. The 30 frames give a dialog time to appear, and
            // the next line asserts that none did.
            GameHarness.FramesUntil(() => GameObject.Find("VIPLevelUpDialog") != null, 30);
            Assert.Null(GameObject.Find("VIPLevelUpDialog"));
            Assert.Equal(0, VIPGeneralLogic.UpdateGiftStatus(1 << 2));
        }
    }

    [Fact]
    public void TheStaminaSavingButtonOfThePlayerPanelOpensTheStaminaSavingDialog()
    {
        // On the map of the main menu, at its first stage.
        MapGeneralLogicV2.SetNormalStage(1);
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            SendVip(server, 2, 0);
            Assert.True(GameHarness.FramesUntil(() => VIPGeneralLogic.GetVipLevel() == 2));
            // The player bar, at the top left of the screen; a touch elsewhere closes its panel.
            float w = GlobalVars.GetScreenWidthForAspect(), h = GlobalVars.GetScreenHeightForAspect();
            // The point lies 100 units in from the left edge and 40 below the top, in a space
            // centred on the origin. StartSupport.ScreenPoint turns it into screen pixels.
            Vector2 bar = StartSupport.ScreenPoint(new Vector3(100 - w / 2, h / 2 - 40, 0));
            Transform panel = GameObject.Find("PlayerDetailPanel(Clone)").transform;
            StartSupport.Tap(bar);
            // The panel's scale is one when open and zero when closed.
            Assert.Equal(Vector3.one, panel.localScale);
            // A tap at 90% of the width and 60% of the height. On the default 960x640 screen that
            // is (864, 384), away from the bar.
            StartSupport.Tap(new Vector2(Screen.width * 0.9f, Screen.height * 0.6f));
            Assert.Equal(Vector3.zero, panel.localScale);
            StartSupport.Tap(bar);
            Assert.Equal(Vector3.one, panel.localScale);
            // The stamina button closes the panel and sends request 161.
            TaskSupport.Tap(panel.Find("StaminaRetriveButton"));
            Assert.Equal(Vector3.zero, panel.localScale);
            Assert.NotNull(server.WaitFor((short)CommandType.CommandCode161));
            // The reply carries 35 and then 12, which the dialog shows as today's and tomorrow's
            // numbers.
            server.Send((short)CommandType.CommandCode161, s => { s.Write(35); s.Write(12); });
            Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("StaminaRetriveDialog") != null));
            Transform dialog = GameObject.FindWithTag("StaminaRetriveDialog").transform;
            Assert.Equal("35", SocialSupport.TextOf(dialog.Find("TodayInfoNum")));
            Assert.Equal("12", SocialSupport.TextOf(dialog.Find("TomorrowInfoNum")));
        }
    }
}
