using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CommunityTests
{
    static T Page<T>(string tag) where T : Component
    {
        GameObject go = GameObject.FindWithTag(tag);
        return go == null ? null : go.GetComponent(typeof(T)) as T;
    }

    /// <summary>
    /// One community as SearchCommunityReadPacket.ReadCommunity reads it; members are (id, name, position).
    /// </summary>
    static void WriteCommunity(WriteStream s, int id, string name, params (int id, string name, byte position)[] members)
    {
        s.Write(SocialSupport.Text(name, 24));
        s.Write(id);
        s.Write(SocialSupport.Text("We play every day", 140));
        s.Write((short)3);
        s.Write((short)10001);
        s.Write((byte)1);
        s.Write((byte)1);
        s.Write((byte)members.Length);
        s.Write(0);
        s.Write(0);
        s.Write(0);
        s.Write(0);
        s.Write(0);
        s.Write((short)0);
        s.Write((byte)members.Length);
        foreach (var m in members)
        {
            s.Write(m.id);
            s.Write(SocialSupport.Text(m.name, GetPlayerMetaReadPacket.NICKNAME_MAX_LEN));
            s.Write((short)15);
            s.Write(1);
            s.Write((byte)0);
            s.Write(m.position);
            s.Write(500);
            s.Write(0);
            s.Write(0);
            s.Write(0);
        }
    }

    static void SyncCommunity(FakeGameServer server, int id, string name, params (int id, string name, byte position)[] members)
    {
        server.Send(CommandType.CommandCode112, s =>
        {
            s.Write(id);
            s.Write((byte)0);
            WriteCommunity(s, id, name, members);
        });
    }

    [Fact]
    public void APlayerJoinsASuggestedCommunityAndSeesItsMembers()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendTopBtnManager")).name = "FriendTopBtnManager";
            GameHarness.Frames(1);
            Page<MonoFriendTopButtonManager>("FriendTopBtnManager").ChangeToJoinCommunity();
            Assert.NotNull(server.WaitFor(CommandType.CommandCode125));
            server.Send(CommandType.CommandCode126, s =>
            {
                s.Write((byte)0);
                s.Write((byte)2);
                WriteCommunity(s, 501, "Night Owls", (9001, "Lead", 1));
                WriteCommunity(s, 502, "Early Birds", (9002, "Boss", 1));
            });
            Assert.True(GameHarness.FramesUntil(() => GameObject.Find("502") != null), string.Join("\n", SocialSupport.Errors));
            Assert.EndsWith("Night Owls", SocialSupport.TextOf(GameObject.Find("501").transform.Find("NameText")));

            CommunityItem owls = CommunityGeneralLogic.GetCommunityList()[0];
            new CommunityFrame(owls).JoinCommunity();
            Assert.Equal(501, server.WaitFor(CommandType.CommandCode108).Body().Read(0));
            server.Send(CommandType.CommandCode109, s => s.Write((byte)JoinCommunityReadPacket.ResultJoined));
            Assert.True(GameHarness.FramesUntil(() => GameObject.Find("SuccessDialog") != null));
            Assert.Equal(LocalizationGeneralLogicData.GetText(PacketCallbackManager.JoinSuccessTextId), SocialSupport.TextOf(GameObject.Find("SuccessDialog").transform.Find("DespText")));

            SyncCommunity(server, 501, "Night Owls", (9001, "Lead", 1), (SocialSupport.MyUid, "Me", 3));
            Assert.True(GameHarness.FramesUntil(() => CommunityGeneralLogic.HasCommunity()));
            Assert.Equal(501, CommunityGeneralLogic.GetMyCommunityId());
            // A new community means a new community chat room.
            Assert.NotNull(server.WaitFor(CommandType.CommandCode128));

            UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendTopBtnManager")).name = "FriendTopBtnManager";
            Page<MonoFriendTopButtonManager>("FriendTopBtnManager").ChangeToMyCommunity();
            Assert.Equal(501, server.WaitFor(CommandType.CommandCode110).Body().Read(0));
            Assert.Equal("Lead", SocialSupport.TextOf(GameObject.Find("9001").transform.Find("NameText")));
            Assert.Equal("Me", SocialSupport.TextOf(GameObject.Find("" + SocialSupport.MyUid).transform.Find("NameText")));
            Assert.StartsWith(LocalizationGeneralLogicData.GetText(MonoMyCommunityPageManager.MEMBER_TEXT_ID) + " 2 / ", SocialSupport.TextOf(GameObject.Find("MemberListContent").transform.Find("DespText")));
            Assert.Empty(SocialSupport.Errors);
        }
    }
}
