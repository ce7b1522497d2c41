using System;
using UnityEngine;
using Xunit;

public class EquipmentTests
{
    [Fact]
    public void PowerUpSendsTheChosenMaterialsAndTheServerReplyUpdatesTheBox()
    {
        using FakeGameServer server = EquipmentSupport.Start();
        // Weapon 1 (uid 101) and two weapon materials (meta 3001) arrive with the pack sync.
        EquipmentSupport.SyncPack(server, 1, new[] { 101, 1, 1, 0 }, new[] { 201, 3001, 1, 0 }, new[] { 202, 3001, 1, 0 });
        Assert.Equal(3, EquipmentGeneralLogic.GetEquipmentCount());

        MonoEquipmentPowerUpPageManager page = EquipmentSupport.Page<MonoEquipmentPowerUpPageManager>("MenusV2/Equipment/EquipmentPowerUpPageManager");
        page.Init(101, MonoEquipmentPowerUpPageManager.FROM_BOX_TO_POWER_UP);
        MonoEquipmentPowerUpPageManager.AddMaterial(201);
        MonoEquipmentPowerUpPageManager.AddMaterial(202);
        // A weapon material gives its 10 points times 1.5 to a weapon; the fee is level x 100 a material.
        Assert.Equal(30, MonoEquipmentPowerUpPageManager.GetMaterialExp());
        Assert.Equal(200, MonoEquipmentPowerUpPageManager.GetCostCoins());

        page.PowerUpCallBack();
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
        Assert.Equal(1, EquipmentGeneralLogic.GetEquipmentCount());
        Assert.Equal(2, EquipmentGeneralLogic.FindById(101).GetEffectiveLevel());
        Assert.Equal(10, EquipmentGeneralLogic.FindById(101).GetExpForNextLevel());
    }
}
