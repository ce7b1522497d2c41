using System;
using UnityEngine;
using Xunit;

public class AccountTests : IDisposable
{
    public void Dispose() => StartSupport.Leave();

    static void ReadRegister(FakeGameServer.Message message, out byte subType, out string name, out string password)
    {
        ReadStream body = message.Body();
        subType = body.Read((byte)0);
        name = GameFraming.ReadText(body, 50);
        password = GameFraming.ReadText(body, 64);
    }

    [Fact]
    public void LoggingInWithAnAccountTakesOverItsUuidAndKeepsItsName()
    {
        using (FakeGameServer server = new FakeGameServer())
        {
            AccountGeneralLogic.ClearAccountData();
            StartSupport.LogIn(server, 100);
            Assert.True(MonoNetworkManagerV2.GetInstance().IsLogin());
            Assert.IsAssignableFrom<TheOriginalAccountManager>(TheBaseAccountManager.GetInstance());

            // What the account dialog's confirm calls: the dialog the index's login button opens
            // keeps no typed text on this build's channel (MonoBindAccountDialog.Awake sets its
            // length limits for other channels only), so a tap cannot give it a name.
            TheBaseAccountManager.GetInstance().Authenticate("hero", "secret1");
            FakeGameServer.Message register = server.WaitFor(CommandType.CommandCode3);
            Assert.NotNull(register);
            ReadRegister(register, out byte subType, out string name, out string password);
            Assert.Equal(RegisterWritePacket.mlc, subType);
            Assert.Equal("hero", name);
            Assert.Equal(EncryptedPlayerPrefsV2.Encrypt("secret1"), password);
            Assert.NotEqual("secret1", password);

            StartSupport.SendRegisterReply(server, 4, 200, "account-uuid", 77);
            // The device takes the account's uuid and logs in with it at once.
            FakeGameServer.Message relogin = server.WaitFor(CommandType.CommandCode1);
            Assert.NotNull(relogin);
            Assert.Equal("account-uuid", GameFraming.ReadText(relogin.Body(), 50));
            Assert.Equal("account-uuid", PlayerGeneralLogicV2.GetUuid());
            Assert.Equal(200L, ProtocolHead.time);
            Assert.Equal("hero", AccountGeneralLogic.GetUserName());
            Assert.Equal(77, AccountGeneralLogic.GetTokenTimeStamp());
            Assert.True(GameHarness.FramesUntil(() => GameObject.Find("BindSuccessDialog") != null, 20));
        }
    }

    [Fact]
    public void BindingKeepsTheNameOnlyWhenTheServerBindsIt()
    {
        using (FakeGameServer server = new FakeGameServer())
        {
            AccountGeneralLogic.ClearAccountData();
            StartSupport.LogIn(server, 300);
            string uuid = PlayerGeneralLogicV2.GetUuid();

            // The bind dialog's confirm, as above; a player opens that dialog from the main menu's
            // account page only (SettingsTests), not on the index.
            TheBaseAccountManager.GetInstance().SendInvite("taken", "secret2");
            FakeGameServer.Message register = server.WaitFor(CommandType.CommandCode3);
            ReadRegister(register, out byte subType, out string name, out string password);
            Assert.Equal(RegisterWritePacket.mlb, subType);
            Assert.Equal("taken", name);

            // Already bound: no name is kept, the failure is shown.
            StartSupport.SendRegisterReply(server, 1, 0, string.Empty, 0);
            Assert.True(GameHarness.FramesUntil(() => GameObject.Find("BindFailDialog") != null, 50));
            Assert.False(AccountGeneralLogic.HasUserName());
            Assert.True(StartSupport.TapOk(GameObject.Find("BindFailDialog")));
            // On the index a failed request also ends the connection: the retry connects again.
            Assert.False(MonoNetworkManagerV2.GetInstance().IsConnected());
            using (FakeGameServer retry = new FakeGameServer())
            {
                MonoNetworkManagerV2.GetInstance().SetNetAddrPort("127.0.0.1", retry.Port);
                TheBaseAccountManager.GetInstance().SendInvite("fresh", "secret3");
                register = retry.WaitFor(CommandType.CommandCode3);
                ReadRegister(register, out subType, out name, out password);
                Assert.Equal("fresh", name);
                StartSupport.SendRegisterReply(retry, 3, 300, uuid, 88);
                Assert.True(GameHarness.FramesUntil(() => GameObject.Find("BindSuccessDialog") != null, 50));
            }
            Assert.Equal("fresh", AccountGeneralLogic.GetUserName());
            Assert.Equal(88, AccountGeneralLogic.GetTokenTimeStamp());
            Assert.Equal(uuid, PlayerGeneralLogicV2.GetUuid());

            // Its OK button puts the bound name on the index's login button.
            StartSupport.TapOk(GameObject.Find("BindSuccessDialog"));
            Assert.Equal("fresh", ((TextMesh)GameObject.Find("LoginButton").transform.Find("ButtonText").GetComponent(typeof(TextMesh))).text);
        }
    }
}
