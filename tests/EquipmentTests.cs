using System;
using UnityEngine;
using Xunit;

public class EquipmentTests
{
    [Fact]
    public void TheEquipmentTabsTopBarHoldsItsButtonsAndRunsWhileOpen()
    {
        System.Collections.Generic.List<string> errors = new System.Collections.Generic.List<string>();
        Application.RegisterLogCallback((text, stack, type) => { if (type == LogType.Exception) errors.Add(text); });
        // What the main menu's equipment tab makes when touched.
        using FakeGameServer server = EquipmentSupport.Start();
        GameHarness.Frames(5);
        System.Collections.Generic.List<string> buttons = new System.Collections.Generic.List<string>();
        foreach (Transform b in GameObject.FindWithTag("EquipmentTopButtonScroller").transform) buttons.Add(b.name);
        Assert.Equal(new[] { "EditTeam", "Power-Up", "Evo", "Sell", "Box", "ExpandPack", "Store" }, buttons);
        Assert.Empty(errors);
    }

    [Fact]
    public void AMaterialsAndACostumesDetailPagesOpenFromTheBoxWithTheirFigures()
    {
        using FakeGameServer server = EquipmentSupport.Start();
        EquipmentSupport.SyncPack(server, 1, new[] { 201, 3001, 1, 0 }, new[] { 202, 1002, 1, 0 });
        EquipmentSupport.Tap(GameObject.FindWithTag("EquipmentTopButtonScroller").transform.Find("Box/ButtonUp"));
        for (int card = 0; card < 2; card++)
        {
            // A tap on the item's card in the box.
            EquipmentSupport.Tap(GameObject.FindWithTag("EquipmentBoxPageManager").transform.GetChild(card).Find("ButtonUp"));
            GameHarness.Frames(1);
            Assert.NotNull(GameObject.FindWithTag("EquipmentDetailPageManager"));
            Assert.NotNull(GameObject.Find("Figure"));
            // Its back button returns to the box.
            EquipmentSupport.Tap(GameObject.Find("BackButton(Clone)").transform.Find("ButtonUp"));
            GameHarness.Frames(2);
            Assert.Null(GameObject.FindWithTag("EquipmentDetailPageManager"));
            Assert.NotNull(GameObject.FindWithTag("EquipmentBoxPageManager"));
        }
    }

    [Fact]
    public void TheRolePageShowsTheRolesFigureAndItsVoiceButtonOpensTheVoices()
    {
        using FakeGameServer server = EquipmentSupport.Start();
        int role = PlayerGeneralLogicV2.GetRoleUid();
        // As the egg machine opens it for a role won there (meta id 4002): the machine tab, the mid
        // machine's button and its dialog's OK; the server's answer, then the egg's arrow.
        EquipmentGeneralLogic.SetCapacity(50);
        PlayerGeneralLogicV2.SetHardCoins(PriceData.GetMidEggPrice());
        EquipmentSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("MachineTab/MachineTabUp"));
        EquipmentSupport.Tap(GameObject.Find("MidEggMachineFrame").transform.Find("OkButton/ButtonUp"));
        MonoMachineDialog machine = (MonoMachineDialog)GameObject.FindWithTag("MachineDialog").GetComponent(typeof(MonoMachineDialog));
        Assert.True(GameHarness.FramesUntil(() => machine.IsActive()));
        EquipmentSupport.Tap(machine.transform.Find("TwoButtons/OkButton/ButtonUp"));
        Assert.NotNull(server.WaitFor(CommandType.CommandCode63));
        EquipmentSupport.SyncPack(server, 1, new[] { 301, 4002, 1, 0 });
        server.Send(CommandType.CommandCode63, s => { s.Write((byte)3); s.Write(301); });
        Assert.True(GameHarness.FramesUntil(() => GameObject.Find("EggMachine(Clone)") != null));
        GameHarness.Frames(2);
        EquipmentSupport.Tap(GameObject.Find("EggMachine(Clone)").transform.Find("All/Arrow"));
        Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("RoleDetailPageManager") != null));
        MonoRoleDetailPageManager page = (MonoRoleDetailPageManager)GameObject.FindWithTag("RoleDetailPageManager").GetComponent(typeof(MonoRoleDetailPageManager));
        GameHarness.Frames(1);

        // The voice button opens the voices and does not choose; the choose button chooses.
        EquipmentSupport.Tap(page.transform.Find("CVButton"));
        Assert.NotNull(GameObject.Find("CVSelection"));
        // The role's two voices, by name.
        GameHarness.Frames(1);
        Assert.Equal(new[] { "Voice 1", "Voice 2" }, Array.ConvertAll(GameObject.Find("CVSelection").GetComponentsInChildren<UILabel>(), l => l.text));
        Assert.Null(GameObject.FindWithTag("GeneralSingleButtonDialog"));
        GameHarness.Frames(15);
        EquipmentSupport.Tap(page.transform.Find("ChooseButton"));
        Assert.Equal("ChooseRoleRstDialog", GameObject.FindWithTag("GeneralSingleButtonDialog").name);
        Assert.Equal(301, PlayerGeneralLogicV2.GetRoleUid());
        // The tests after start with the role item they had.
        GameDataStore.GetInstance().SetInt("RoleUID", role);
    }

    [Fact]
    public void PowerUpSendsTheChosenMaterialsAndTheServerReplyUpdatesTheBox()
    {
        using FakeGameServer server = EquipmentSupport.Start();
        // Weapon 1 (uid 101) and three weapon materials (meta 3001) arrive with the pack sync; 203 is
        // protected, and its card, greyed, comes first in the box.
        EquipmentSupport.SyncPack(server, 1, new[] { 101, 1, 1, 0 }, new[] { 201, 3001, 1, 0 }, new[] { 202, 3001, 1, 0 }, new[] { 203, 3001, 1, 0, 0, 1 });
        Assert.Equal(4, EquipmentGeneralLogic.GetEquipmentCount());

        // By taps: the top bar's Power-Up, the weapon's card, its detail page's function button (power
        // up, clear of the main menu's tabs), the page's first material slot, the materials' cards in
        // the box (the protected one refused) and the confirm button of the panel they bring up.
        EquipmentSupport.Tap(GameObject.FindWithTag("EquipmentTopButtonScroller").transform.Find("Power-Up/ButtonUp"));
        EquipmentSupport.Tap(GameObject.FindWithTag("EquipmentBoxPageManager").transform.GetChild(1).Find("ButtonUp"));
        EquipmentSupport.Tap(GameObject.Find("FunctionButton").transform);
        Assert.Null(GameObject.FindWithTag("MapPageManager"));
        EquipmentSupport.Tap(GameObject.Find("EquipmentFrame(Clone)").transform);
        Transform box = GameObject.FindWithTag("EquipmentBoxPageManager").transform;
        for (int card = 0; card < 3; card++)
        {
            EquipmentSupport.Tap(box.GetChild(card).Find("ButtonUp"));
            GameHarness.Frames(10);
        }
        // A weapon material gives its 10 points times 1.5 to a weapon; the fee is level x 100 a material.
        Assert.Equal(30, MonoEquipmentPowerUpPageManager.GetMaterialExp());
        Assert.Equal(200, MonoEquipmentPowerUpPageManager.GetCostCoins());
        Transform panel = GameObject.Find("EquipmentBoxPowerUpContent").transform;
        Assert.True(GameHarness.FramesUntil(() => panel.position.y == -GlobalVars.GetScreenHeightForAspect() / 2));
        EquipmentSupport.Tap(panel.Find("ConfirmBtn"));
        Assert.Null(GameObject.FindWithTag("MapPageManager"));
        Assert.Null(GameObject.FindWithTag("EquipmentBoxPageManager"));
        Assert.True(EquipmentSupport.NothingSent(server, CommandType.CommandCode61));

        EquipmentSupport.Tap(GameObject.Find("PowerUpButton(Clone)").transform);
        FakeGameServer.Message sent = server.WaitFor(CommandType.CommandCode61);
        Assert.NotNull(sent);
        ReadStream body = sent.Body();
        Assert.Equal(101, body.Read(0));
        byte count = body.Read((byte)0);
        int[] uids = new int[count];
        for (int i = 0; i < count; i++) uids[i] = body.Read(0);
        Assert.Equal(new[] { 201, 202 }, Array.FindAll(uids, u => u != 0));
        Assert.Equal(0, MonoEquipmentPowerUpPageManager.GetMaterialNums());

        server.Send(CommandType.CommandCode61, s => { s.Write(101); s.Write((byte)1); s.Write(0); s.Write(2); });
        EquipmentSupport.SyncPack(server, 3, new[] { 101, 1, 2, 10 });
        EquipmentSupport.SyncPack(server, 4, new[] { 201, 3001, 1, 0 }, new[] { 202, 3001, 1, 0 });
        Assert.NotNull(GameObject.Find("EquipmentPowerUpAniPageManager"));
        Assert.Equal(2, EquipmentGeneralLogic.GetEquipmentCount());
        Assert.Equal(2, EquipmentGeneralLogic.FindById(101).GetEffectiveLevel());
        Assert.Equal(10, EquipmentGeneralLogic.FindById(101).GetExpForNextLevel());
        // After the animation the result page shows the item.
        Assert.True(GameHarness.FramesUntil(() => GameObject.Find("EquipmentPowerUpResultPageManager") != null));
        GameHarness.Frames(5);
        Assert.Null(GameObject.Find("EquipmentPowerUpAniPageManager"));
    }

    [Fact]
    public void LevelsFollowTheExperienceTableUpToTheCapAndTheFeeCountsStars()
    {
        using FakeGameServer server = EquipmentSupport.Start();
        // Weapon 1 uses experience table 1 (100, 114, 130 ... to leave levels 1, 2, 3) and stops at 30.
        // Uid 201 is a costume with two stars, fed here as a material.
        EquipmentSupport.SyncPack(server, 1, new[] { 101, 1, 1, 0, 1 }, new[] { 102, 1, 29, 0 }, new[] { 103, 1, 30, 0 }, new[] { 201, 1001, 1, 0, 2 });
        EquipmentMetaBase low = EquipmentGeneralLogic.FindById(101);
        Assert.Equal(1, low.GetLevelForExp(100));
        Assert.Equal(2, low.GetLevelForExp(101));
        Assert.Equal(2, low.GetLevelForExp(100 + 114));
        Assert.Equal(3, low.GetLevelForExp(100 + 114 + 1));
        Assert.Equal(30, EquipmentGeneralLogic.FindById(102).GetLevelForExp(1000000));
        EquipmentMetaBase max = EquipmentGeneralLogic.FindById(103);
        Assert.True(max.IsMaxLevel());
        Assert.False(EquipmentGeneralLogic.FindById(102).IsMaxLevel());
        Assert.Equal(1f, max.GetExpRatio());
        Assert.Equal(0, max.GetExpStillNeeded());

        // By taps, as a power-up above: the weapon's card (101, after 103 and 102), its detail page's
        // power-up button, the page's first material slot, the costume's card and the confirm button.
        PlayerGeneralLogicV2.SetSoftCoins(1000000);
        EquipmentSupport.Tap(GameObject.FindWithTag("EquipmentTopButtonScroller").transform.Find("Power-Up/ButtonUp"));
        EquipmentSupport.Tap(GameObject.FindWithTag("EquipmentBoxPageManager").transform.GetChild(2).Find("ButtonUp"));
        EquipmentSupport.Tap(GameObject.Find("FunctionButton").transform);
        EquipmentSupport.Tap(GameObject.Find("EquipmentFrame(Clone)").transform);
        EquipmentSupport.Tap(GameObject.FindWithTag("EquipmentBoxPageManager").transform.GetChild(2).Find("ButtonUp"));
        Transform panel = GameObject.Find("EquipmentBoxPowerUpContent").transform;
        Assert.True(GameHarness.FramesUntil(() => panel.position.y == -GlobalVars.GetScreenHeightForAspect() / 2));
        EquipmentSupport.Tap(panel.Find("ConfirmBtn"));
        // A uid not in the pack fills no slot.
        MonoEquipmentPowerUpPageManager.AddMaterial(999);
        Assert.Equal(1, MonoEquipmentPowerUpPageManager.GetMaterialNums());
        // Fee: level 1 x 100 for one material, and 1000 a star on the main item and the material.
        Assert.Equal(100 + (1 + 2) * 1000, MonoEquipmentPowerUpPageManager.GetCostCoins());

        // The costume's stars are lost on a weapon: a warning comes first, and declining sends nothing.
        Assert.True(MonoEquipmentPowerUpPageManager.HasStarMaterialWontBeInherited());
        EquipmentSupport.Tap(GameObject.Find("PowerUpButton(Clone)").transform);
        GameHarness.Frames(2);
        GameObject dialog = GameObject.Find("GeneralDoubleButtonDialogV2");
        Assert.NotNull(dialog);
        GameHarness.Frames(30);
        EquipmentSupport.Tap(dialog.transform.Find("CancelButton"));
        Assert.True(EquipmentSupport.NothingSent(server, CommandType.CommandCode61));
        Assert.Equal(1, MonoEquipmentPowerUpPageManager.GetMaterialNums());
    }

    [Fact]
    public void ExpandingThePackCostsCrystalsAndTheServersCapacityIsKeptFromThirtyUp()
    {
        using FakeGameServer server = EquipmentSupport.Start();
        EquipmentGeneralLogic.SetCapacity(40);
        PlayerGeneralLogicV2.SetHardCoins(PriceData.GetExpandPackPrice() - 1);
        // From the equipment tab's top bar, which makes way for the page.
        OpenExpandPack();
        Assert.Null(GameObject.Find("EquipmentTopBtnManager"));
        // Too few crystals: the dialog's button leads to the store, whose back returns to the top bar.
        PressOk();
        GameHarness.Frames(1);
        Assert.NotNull(GameObject.Find("StoreItemBoxPageManager"));
        Assert.True(EquipmentSupport.NothingSent(server, CommandType.CommandCode74));
        EquipmentSupport.Tap(GameObject.Find("BackButton(Clone)").transform.Find("ButtonUp"));
        Assert.True(GameHarness.FramesUntil(() => GameObject.Find("ExpandPackDialog") == null));

        PlayerGeneralLogicV2.SetHardCoins(PriceData.GetExpandPackPrice());
        OpenExpandPack();
        PressOk();
        Assert.NotNull(server.WaitFor(CommandType.CommandCode74));
        Assert.True(GameHarness.FramesUntil(() => GameObject.Find("ExpandPackDialog") == null));
        server.Send(CommandType.CommandCode74, s => s.Write((short)45));
        Assert.True(GameHarness.FramesUntil(() => EquipmentGeneralLogic.GetCapacity() == 45));
        // The result dialog's button goes back to the equipment page.
        PressOk();
        Assert.True(GameHarness.FramesUntil(() => GameObject.Find("ExpandPackDialog") == null));
        Assert.NotNull(GameObject.Find("EquipmentTopBtnManager"));
        // A capacity under 30 is the server saying no: the pack keeps its size.
        server.Send(CommandType.CommandCode74, s => s.Write((short)20));
        GameHarness.Frames(20);
        Assert.Equal(45, EquipmentGeneralLogic.GetCapacity());

        // At the 500 limit there is nothing to buy: no OK button.
        EquipmentGeneralLogic.SetCapacity(500);
        Assert.True(GameHarness.FramesUntil(() => GameObject.Find("ExpandPackDialog") == null));
        GameHarness.Frames(10);
        OpenExpandPack();
        Assert.Equal(Vector3.zero, GameObject.Find("ExpandPackDialog").transform.Find("OkButton").localScale);
    }

    static void OpenExpandPack()
    {
        EquipmentSupport.Tap(GameObject.FindWithTag("EquipmentTopButtonScroller").transform.Find("ExpandPack/ButtonUp"));
    }

    static void PressOk()
    {
        // The player can press once the dialog has come in.
        MonoExpandPackDialog dialog = (MonoExpandPackDialog)GameObject.Find("ExpandPackDialog").GetComponent(typeof(MonoExpandPackDialog));
        Assert.True(GameHarness.FramesUntil(() => dialog.IsActive()));
        EquipmentSupport.Tap(dialog.transform.Find("OkButton"));
    }

    [Fact]
    public void SellingSendsThePickedItemsAndShowsTheirPrice()
    {
        using FakeGameServer server = EquipmentSupport.Start();
        EquipmentSupport.SyncPack(server, 1, new[] { 101, 1, 1, 0 }, new[] { 201, 3001, 1, 0 }, new[] { 202, 3001, 1, 0 }, new[] { 203, 3001, 1, 0, 0, 1 });
        EquipmentSupport.Tap(GameObject.FindWithTag("EquipmentTopButtonScroller").transform.Find("Sell/ButtonUp"));
        MonoEquipmentBoxPageManager box = (MonoEquipmentBoxPageManager)GameObject.FindWithTag("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager));
        GameHarness.Frames(2);
        // The cards of 203 (protected, greyed: refused), 101, 201 and 202 in a row; a second tap on a
        // card takes its pick back.
        foreach (int card in new[] { 0, 2, 3, 3, 3 })
        {
            EquipmentSupport.Tap(box.transform.GetChild(card).Find("ButtonUp"));
            GameHarness.Frames(10);
        }
        Assert.Null(GameObject.FindWithTag("EquipmentDetailPageManager"));
        // A material sells for its rating: 200 at level 1.
        Assert.Equal(400, box.GetTotalSellCoin());
        // The sell panel's confirm button, clear of the main menu's tabs, once the panel is up.
        Transform panel = GameObject.Find("EquipmentBoxSellContent").transform;
        Assert.True(GameHarness.FramesUntil(() => panel.position.y == -GlobalVars.GetScreenHeightForAspect() / 2));
        EquipmentSupport.Tap(panel.Find("ConfirmBtn"));
        Assert.Null(GameObject.FindWithTag("MapPageManager"));
        GameObject dialog = GameObject.Find("SellEquipmentDialog");
        Assert.EndsWith(" 400", ((TextMesh)dialog.transform.Find("PriceText").GetComponent(typeof(TextMesh))).text);
        // Its cancel sells nothing; asked again, its OK sells.
        GameHarness.Frames(30);
        EquipmentSupport.Tap(dialog.transform.Find("CancelButton"));
        Assert.True(EquipmentSupport.NothingSent(server, CommandType.CommandCode47));
        GameHarness.Frames(30);
        EquipmentSupport.Tap(panel.Find("ConfirmBtn"));
        GameHarness.Frames(30);
        EquipmentSupport.Tap(GameObject.Find("SellEquipmentDialog").transform.Find("OkButton"));
        FakeGameServer.Message sent = server.WaitFor(CommandType.CommandCode47);
        Assert.NotNull(sent);
        ReadStream body = sent.Body();
        Assert.Equal((short)2, body.Read((short)0));
        Assert.Equal(new[] { 201, 202 }, new[] { body.Read(0), body.Read(0) });
        Assert.Equal(0, box.GetTotalSellCoin());
        EquipmentSupport.SyncPack(server, 4, new[] { 201, 3001, 1, 0 }, new[] { 202, 3001, 1, 0 });
        Assert.Equal(2, EquipmentGeneralLogic.GetEquipmentCount());
    }

    [Fact]
    public void AWeaponChosenForTheTeamIsSentWhenTheEquipmentPagesAreLeft()
    {
        using FakeGameServer server = EquipmentSupport.Start();
        EquipmentSupport.SyncPack(server, 1, new[] { 101, 1, 1, 0 }, new[] { 102, 2, 1, 0 });
        int suit = PlayerGeneralLogicV2.GetCurrentSuit();
        server.Send(CommandType.CommandCode141, s =>
        {
            s.Write((byte)0);
            s.Write((byte)1);
            s.Write((byte)suit);
            s.Write((byte)8);
            s.Write((byte)8);
            foreach (int uid in new[] { 0, 101, 0, 0, 0, 0, 0, 0 }) s.Write(uid);
        });
        Assert.True(GameHarness.FramesUntil(() => PlayerGeneralLogicV2.GetCurrentSuitUids()[1] == 101));

        EquipmentSupport.Tap(GameObject.FindWithTag("EquipmentTopButtonScroller").transform.Find("EditTeam/ButtonUp"));
        EquipmentSupport.Tap(GameObject.Find("EquipmentEditTeamPageManager").transform.Find("Slot1/ButtonUp"));
        Assert.Equal(101, MonoEquipmentEditTeamPageManager.GetEquipmentToChange().GetUid());
        MonoEquipmentBoxPageManager box = (MonoEquipmentBoxPageManager)GameObject.FindWithTag("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager));
        Assert.Equal(MonoEquipmentBoxPageManager.SELECT_EQUIP_TO_EQUIP, box.GetScanior());
        GameHarness.Frames(2);
        // The cards of 101 (worn) and 102; a tap on 102's opens its detail page.
        EquipmentSupport.Tap(box.transform.GetChild(1).Find("ButtonUp"));
        // Its function button (equip), clear of the main menu's tabs.
        EquipmentSupport.Tap(GameObject.Find("FunctionButton").transform);
        Assert.Equal(102, PlayerGeneralLogicV2.GetCurrentSuitUids()[1]);
        Assert.NotNull(GameObject.Find("EquipmentEditTeamPageManager"));
        Assert.True(EquipmentSupport.NothingSent(server, CommandType.CommandCode141));

        // The map tab leaves the equipment pages.
        EquipmentSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("MapTab/MapTabUp"));
        FakeGameServer.Message sent = server.WaitFor(CommandType.CommandCode141);
        Assert.NotNull(sent);
        ReadStream body = sent.Body();
        body.Read((byte)0);
        Assert.Equal(1, body.Read((byte)0));
        body.Read((byte)0);
        body.Read((byte)0);
        int[] uids = new int[body.Read((byte)0)];
        for (int i = 0; i < uids.Length; i++) uids[i] = body.Read(0);
        Assert.Equal(102, uids[1]);
        Assert.False(MonoEquipmentEditTeamPageManager.EQUIPMENT_HAVE_CHANGED);
    }

    [Fact]
    public void TheTeamsRoleSlotOpensTheRoleBoxWhoseBackComesBack()
    {
        System.Collections.Generic.List<string> errors = new System.Collections.Generic.List<string>();
        Application.RegisterLogCallback((text, stack, type) => { if (type == LogType.Exception) errors.Add(text); });
        using FakeGameServer server = EquipmentSupport.Start();
        EquipmentSupport.Tap(GameObject.FindWithTag("EquipmentTopButtonScroller").transform.Find("EditTeam/ButtonUp"));
        EquipmentSupport.Tap(GameObject.Find("EquipmentEditTeamPageManager").transform.Find("Slot7/ButtonUp"));
        Assert.Null(GameObject.Find("EquipmentEditTeamPageManager"));
        Assert.Null(GameObject.FindWithTag("EquipmentBoxPageManager"));
        Assert.NotNull(GameObject.FindWithTag("RoleBoxPageManager"));
        GameHarness.Frames(2);
        // Its back button goes back to the team page.
        EquipmentSupport.Tap(GameObject.Find("BackButton(Clone)").transform.Find("ButtonUp"));
        GameHarness.Frames(2);
        Assert.Null(GameObject.FindWithTag("RoleBoxPageManager"));
        Assert.NotNull(GameObject.Find("EquipmentEditTeamPageManager"));
        Assert.Empty(errors);
    }

    [Fact]
    public void AMaxLevelWeaponEvolvesWithItsMaterialsAndTheReplyChangesIt()
    {
        using FakeGameServer server = EquipmentSupport.Start();
        // Weapon 1 at its cap (30) evolves into weapon 3 for 5000 coins and two 3001 materials.
        EquipmentSupport.SyncPack(server, 1, new[] { 101, 1, 30, 0 }, new[] { 201, 3001, 1, 0 }, new[] { 202, 3001, 1, 0 }, new[] { 203, 3001, 1, 0 });
        PlayerGeneralLogicV2.SetSoftCoins(4999);
        // By taps: the top bar's Evo, the weapon's card, its detail page's function button (evolve) and
        // the evolve page's button, which sends nothing while the gold is short; with the gold, back and again.
        EquipmentSupport.Tap(GameObject.FindWithTag("EquipmentTopButtonScroller").transform.Find("Evo/ButtonUp"));
        EquipmentSupport.Tap(GameObject.FindWithTag("EquipmentBoxPageManager").transform.GetChild(0).Find("ButtonUp"));
        EquipmentSupport.Tap(GameObject.Find("FunctionButton").transform);
        GameHarness.Frames(10);
        EquipmentSupport.Tap(GameObject.Find("EvoUpButton").transform);
        Assert.True(EquipmentSupport.NothingSent(server, CommandType.CommandCode62));
        PlayerGeneralLogicV2.SetSoftCoins(5000);
        EquipmentSupport.Tap(GameObject.Find("BackButton(Clone)").transform.Find("ButtonUp"));
        EquipmentSupport.Tap(GameObject.Find("FunctionButton").transform);
        GameHarness.Frames(10);
        EquipmentSupport.Tap(GameObject.Find("EvoUpButton").transform);
        FakeGameServer.Message sent = server.WaitFor(CommandType.CommandCode62);
        Assert.NotNull(sent);
        ReadStream body = sent.Body();
        Assert.Equal(101, body.Read(0));
        Assert.Equal(3, body.Read(0));
        int[] uids = new int[body.Read((byte)0)];
        for (int i = 0; i < uids.Length; i++) uids[i] = body.Read(0);
        int[] used = Array.FindAll(uids, u => u != 0);
        Assert.Equal(2, used.Length);
        Assert.NotEqual(used[0], used[1]);

        server.Send(CommandType.CommandCode62, s => s.Write(101));
        EquipmentSupport.SyncPack(server, 3, new[] { 101, 3, 1, 0 });
        EquipmentSupport.SyncPack(server, 4, new[] { used[0], 3001, 1, 0 }, new[] { used[1], 3001, 1, 0 });
        Assert.True(GameHarness.FramesUntil(() => GameObject.Find("EquipmentEvoUpAniPageManager") != null));
        Assert.Equal(3, EquipmentGeneralLogic.FindById(101).GetMetaId());
        Assert.Equal(2, EquipmentGeneralLogic.GetEquipmentCount());
    }

    [Fact]
    public void EachRowOfTheBoxsSortPanelSortsByItsOwnSlot()
    {
        using FakeGameServer server = EquipmentSupport.Start();
        EquipmentSupport.SyncPack(server, 1, new[] { 101, 1, 1, 0 }, new[] { 201, 3001, 1, 0 });
        EquipmentSupport.Tap(GameObject.FindWithTag("EquipmentTopButtonScroller").transform.Find("Box/ButtonUp"));
        int[] slots = { EquipmentGeneralLogicData.EquipSlotWeapon, EquipmentGeneralLogicData.EquipSlotBody, EquipmentGeneralLogicData.EquipSlotArm,
            EquipmentGeneralLogicData.EquipSlotLeg, EquipmentGeneralLogicData.EquipSlotAccessory, EquipmentGeneralLogicData.EquipSlotCore };
        for (int i = slots.Length - 1; i >= 0; i--)
        {
            GameHarness.Frames(10);
            if (GameObject.FindWithTag("SortPanel") == null)
                EquipmentSupport.Tap(GameObject.Find("SortButton").transform);
            EquipmentSupport.Tap(GameObject.FindWithTag("SortPanel").transform.Find("SortType" + (i + 1)));
            Assert.Equal(slots[i], EquipmentGeneralLogic.SortMode);
            Assert.Null(GameObject.FindWithTag("EquipmentDetailPageManager"));
        }
    }
}
