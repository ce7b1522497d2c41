using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StoreTests
{
    [Fact]
    public void StaminaRechargeIsAskedOfTheServerWhenCrystalsSufficeElseTheStoreOpens()
    {
        // From the map: a level costing more stamina than the player has (level 3 costs 5), its page's
        // charge button and the charge dialog's buy button.
        using FakeGameServer server = LevelSupport.LogInToMap(2);
        PlayerGeneralLogicV2.SetStamina(4);
        PlayerGeneralLogicV2.SetHardCoins(PriceData.GetRecoverStaminaPrice());
        BuyStamina();
        Assert.NotNull(server.WaitFor(CommandType.CommandCode75));
        Assert.True(RequestStatusManager.IsPending(RequestStatusManager.RechargeStaminaRequest));
        // Result 2: the server recharged, which the level page takes (back to idle).
        server.Send(CommandType.CommandCode75, s => s.Write((byte)2));
        Assert.True(GameHarness.FramesUntil(() => RequestStatusManager.IsIdle(RequestStatusManager.RechargeStaminaRequest)));
        Assert.Null(GameObject.Find("ChargeStaminaDialog"));

        // One crystal short: the button leads to the store and nothing goes to the server.
        PlayerGeneralLogicV2.SetHardCoins(PriceData.GetRecoverStaminaPrice() - 1);
        BuyStamina();
        Assert.True(EquipmentSupport.NothingSent(server, CommandType.CommandCode75));
        Assert.NotNull(GameObject.Find("StoreItemBoxPageManager"));
    }

    static void BuyStamina()
    {
        GameHarness.Frames(10);
        if (GameObject.FindWithTag("LevelDetailPageManager") == null)
            EquipmentSupport.Tap(GameObject.FindWithTag("MapPageManager").transform.Find("MapLevelButton(Clone)"));
        EquipmentSupport.Tap(GameObject.FindWithTag("LevelDetailPageManager").transform.Find("ChargeButton"));
        Assert.NotNull(GameObject.Find("ChargeStaminaDialog"));
        GameHarness.Frames(30);
        EquipmentSupport.Tap(GameObject.Find("ChargeStaminaDialog").transform.Find("OkButton"));
    }

    [Fact]
    public void AdPointReceiptsTheServerCountedAreNotSentAgain()
    {
        using FakeGameServer server = EquipmentSupport.Start();
        AdPointsGeneralLogicV2.AddPoints(AdPointsGeneralLogicV2.PointTypeOne, 30);
        ReadStream sent = server.WaitFor(CommandType.CommandCode85).Body();
        Assert.Equal(1, sent.Read((byte)0));
        sent.Read((byte)0);
        string uuid = GameFraming.ReadText(sent, 64);
        server.Send(CommandType.CommandCode86, s => { s.Write((byte)1); s.Write(30); s.Write(GameFraming.Text(uuid, 64)); });
        Assert.True(GameHarness.FramesUntil(() => AdPointsGeneralLogicV2.GetPendingPoints() == 30));
        // The next receipt goes alone: the counted one left the cache.
        AdPointsGeneralLogicV2.AddPoints(AdPointsGeneralLogicV2.PointTypeTwo, 40);
        Assert.Equal(1, server.WaitFor(CommandType.CommandCode85).Body().Read((byte)0));
    }

    [Fact]
    public void ARealMoneyPurchaseGoesToBillingAndGrantsNothingWhenUnpaid()
    {
        using FakeGameServer server = EquipmentSupport.Start();
        PlayerGeneralLogicV2.SetHardCoins(7);
        OpenStore();
        // A frame for each product, named by its id.
        List<StoreItem> items = BankGeneralLogicV2.getStoreItemList();
        Assert.True(items.Count >= 2);
        Assert.All(items, i => Assert.NotNull(GameObject.Find(i.GetProductId())));

        Buy(items[0]);
        Assert.True(StoreItemFrame.IsPurchasePending());
        Assert.True(MonoStoreItemBoxPageManager.HAS_CLICK_BUY);
        // While the purchase waits for billing, another product cannot be bought.
        MonoStoreItemBoxPageManager.HAS_CLICK_BUY = false;
        Buy(items[1]);
        Assert.False(MonoStoreItemBoxPageManager.HAS_CLICK_BUY);

        // Billing answers unpaid through the account callback object: nothing is granted and the
        // store takes clicks again.
        GameObject handler = GameObject.FindWithTag("AccountCallbackHandler");
        Assert.NotNull(handler);
        handler.SendMessage("PayFinishedCallBack", "0");
        GameHarness.Frames(2);
        Assert.False(StoreItemFrame.IsPurchasePending());
        Assert.Equal(7, PlayerGeneralLogicV2.GetHardCoins());
        Assert.True(EquipmentSupport.NothingSent(server, CommandType.CommandCode73));
        Assert.Null(BankGeneralLogicV2.getKeepBuyProductID());
    }

    [Fact]
    public void TheServersProductListSetsThePricesTheStoreShows()
    {
        using FakeGameServer server = EquipmentSupport.Start();
        List<StoreItem> items = BankGeneralLogicV2.getStoreItemList();
        string id = items[1].GetProductId();
        server.Send(CommandType.CommandCode76, s =>
        {
            s.Write((byte)2);
            s.Write(GameFraming.Text(id, 64));
            s.Write(GameFraming.Text("no.such.product", 64));
            s.Write(120); s.Write(999);
        });
        Assert.True(GameHarness.FramesUntil(() => items[1].GetFormattedPrice() == "120"));
        OpenStore();
        TextMesh price = (TextMesh)GameObject.Find(id).transform.Find("PriceText").GetComponent(typeof(TextMesh));
        Assert.EndsWith(":120", price.text);
    }

    [Fact]
    public void TheEggMachineTakesCrystalsThroughTheServerAndShowsWhatCameOut()
    {
        using FakeGameServer server = EquipmentSupport.Start();
        // The machine texts come with the login; the page shows one line of each.
        server.Send(CommandType.CommandCode90, s =>
        {
            s.Write((byte)2);
            foreach (string text in new[] { "first", "second" })
            {
                s.Write(GameFraming.Text(text, 150));
            }
        });
        Assert.True(GameHarness.FramesUntil(() => EquipmentGeneralLogic.GetPackKeys().Count == 2));
        EquipmentGeneralLogic.SetCapacity(50);
        PlayerGeneralLogicV2.SetHardCoins(PriceData.GetMidEggPrice());

        OpenMachine();
        GameObject[] lines = Array.FindAll(GameObject.FindObjectsOfType<GameObject>(), g => g.name == "BarrageText");
        Assert.Equal(2, lines.Length);
        // Each line waits off the right edge, then scrolls across (a wait drawn under the one frame
        // run has it a frame's step on: 3100 in ten seconds, 10.3).
        Assert.All(lines, g => Assert.InRange(g.transform.position.x, 989f, 1000f));
        GameHarness.Frames(200);
        Assert.All(lines, g => Assert.True(g.transform.position.x < 1000f));
        PullMidMachine();
        FakeGameServer.Message sent = server.WaitFor(CommandType.CommandCode63);
        Assert.NotNull(sent);
        Assert.Equal(3, sent.Body().Read((byte)0));

        // The mid machine answers with the item; the animation page shows it.
        server.Send(CommandType.CommandCode63, s => { s.Write((byte)3); s.Write((1 << 24) | (5 << 8) | 1); });
        Assert.True(GameHarness.FramesUntil(() => GameObject.Find("EggMachineAniPageManager") != null));
        Assert.Null(GameObject.FindWithTag("MachinePageManager"));
    }

    [Fact]
    public void TheMainMenusPlayerPropsShowTheCoinsAndTheLevel()
    {
        using FakeGameServer server = EquipmentSupport.Start();
        PlayerGeneralLogicV2.SetHardCoins(37);
        PlayerGeneralLogicV2.SetSoftCoins(1200);
        GameHarness.Frames(1);
        Transform props = GameObject.FindWithTag("PlayerProps").transform;
        Assert.Equal("37", SocialSupport.TextOf(props.Find("HardCoinText")));
        Assert.Equal("1200", SocialSupport.TextOf(props.Find("SoftCoinText")));
        Assert.Equal("LV." + PlayerGeneralLogicV2.GetExpLevel(), SocialSupport.TextOf(props.Find("LVText")));
    }

    [Fact]
    public void LeavingTheMachineTabLogsNothingAndTheTabsGoOn()
    {
        using FakeGameServer server = EquipmentSupport.Start();
        List<string> errors = new List<string>();
        Application.RegisterLogCallback((text, stack, type) => { if (type == LogType.Exception) errors.Add(text); });
        Transform tabs = GameObject.Find("MainMenuTab").transform;
        EquipmentSupport.Tap(tabs.Find("MachineTab/MachineTabUp"));
        Assert.NotNull(GameObject.FindWithTag("MachinePageManager"));
        // The tab sends the machine's sync; the tabs take no touch until it has gone out.
        Assert.True(GameHarness.FramesUntil(() => !RequestStatusManager.IsNetworkBusy(), 30));
        EquipmentSupport.Tap(tabs.Find("MapTab/MapTabUp"));
        Assert.Null(GameObject.FindWithTag("MachinePageManager"));
        Assert.Empty(errors);
        // A second later the player touches the equipment tab, which opens its page.
        GameHarness.Frames(30);
        EquipmentSupport.Tap(tabs.Find("EquipmentTab/EquipmentTabUp"));
        Assert.NotNull(GameObject.Find("EquipmentTopBtnManager"));
    }

    [Fact]
    public void TheEggMachineSendsNothingWhenThePackIsFullOrCrystalsAreShort()
    {
        using FakeGameServer server = EquipmentSupport.Start();
        EquipmentSupport.SyncPack(server, 1, new[] { 101, 1, 1, 0 }, new[] { 102, 2, 1, 0 });
        PlayerGeneralLogicV2.SetHardCoins(PriceData.GetMidEggPrice());
        // Two items in a pack of one: the box-full notice comes instead of the machine.
        EquipmentGeneralLogic.SetCapacity(1);
        OpenMachine();
        EquipmentSupport.Tap(GameObject.Find("MidEggMachineFrame").transform.Find("OkButton/ButtonUp"));
        Assert.Null(GameObject.FindWithTag("MachineDialog"));
        Assert.Single(GameObject.FindGameObjectsWithTag("EquipmentBoxFullDialog"));
        Assert.True(EquipmentSupport.NothingSent(server, CommandType.CommandCode63));

        // The notice offers to buy room: the expand page comes from the machine page and goes back to it.
        MonoEquipmentBoxFullDialog full = (MonoEquipmentBoxFullDialog)GameObject.FindWithTag("EquipmentBoxFullDialog").GetComponent(typeof(MonoEquipmentBoxFullDialog));
        Assert.True(GameHarness.FramesUntil(() => full.IsActive()));
        EquipmentSupport.Tap(full.transform.Find("BuyButton"));
        GameHarness.Frames(1);
        Assert.Null(GameObject.FindWithTag("MachinePageManager"));
        // The expand dialog's back button.
        MonoExpandPackDialog expand = (MonoExpandPackDialog)GameObject.Find("ExpandPackDialog").GetComponent(typeof(MonoExpandPackDialog));
        Assert.True(GameHarness.FramesUntil(() => expand.IsActive()));
        EquipmentSupport.Tap(expand.transform.Find("CancleButton"));
        Assert.NotNull(GameObject.FindWithTag("MachinePageManager"));
        Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("EquipmentBoxFullDialog") == null && GameObject.Find("ExpandPackDialog") == null));

        // A full pack of two is still room enough; one crystal short leads to the store.
        EquipmentGeneralLogic.SetCapacity(2);
        PlayerGeneralLogicV2.SetHardCoins(PriceData.GetMidEggPrice() - 1);
        PullMidMachine();
        Assert.True(EquipmentSupport.NothingSent(server, CommandType.CommandCode63));
        Assert.NotNull(GameObject.Find("StoreItemBoxPageManager"));

        // The server can still refuse (103: crystals short on its side): nothing is shown. The
        // store's back returns to the machine page.
        PlayerGeneralLogicV2.SetHardCoins(PriceData.GetMidEggPrice());
        Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("MachineDialog") == null));
        EquipmentSupport.Tap(GameObject.Find("BackButton(Clone)").transform.Find("ButtonUp"));
        GameHarness.Frames(1);
        PullMidMachine();
        Assert.NotNull(server.WaitFor(CommandType.CommandCode63));
        server.Send(CommandType.CommandCode63, s => { s.Write((byte)103); s.Write(PriceData.GetMidEggPrice()); });
        GameHarness.Frames(20);
        Assert.Null(GameObject.FindWithTag("MachinePageManager"));
        Assert.Null(GameObject.Find("EggMachineAniPageManager"));
    }

    static void OpenMachine()
    {
        EquipmentSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("MachineTab/MachineTabUp"));
        Assert.NotNull(GameObject.FindWithTag("MachinePageManager"));
    }

    // The equipment tab's top bar's store button.
    static void OpenStore()
    {
        EquipmentSupport.Tap(GameObject.FindWithTag("EquipmentTopButtonScroller").transform.Find("Store/ButtonUp"));
        Assert.NotNull(GameObject.Find("StoreItemBoxPageManager"));
    }

    static void Buy(StoreItem item)
    {
        EquipmentSupport.Tap(GameObject.Find(item.GetProductId()).transform.Find("BuyButton"));
    }

    static void PullMidMachine()
    {
        EquipmentSupport.Tap(GameObject.Find("MidEggMachineFrame").transform.Find("OkButton/ButtonUp"));
        GameObject dialog = GameObject.FindWithTag("MachineDialog");
        Assert.NotNull(dialog);
        MonoMachineDialog machine = (MonoMachineDialog)dialog.GetComponent(typeof(MonoMachineDialog));
        Assert.True(GameHarness.FramesUntil(() => machine.IsActive()));
        EquipmentSupport.Tap(dialog.transform.Find("TwoButtons/OkButton/ButtonUp"));
    }
}
