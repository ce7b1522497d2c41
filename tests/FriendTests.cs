using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FriendTests
{
    static T Page<T>(string name) where T : Component
    {
        GameObject go = GameObject.Find(name);
        return go == null ? null : go.GetComponent(typeof(T)) as T;
    }

    [Fact]
    public void TheFriendListTheServerSendsShowsInTheFriendBox()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendTopBtnManager")).name = "FriendTopBtnManager";
            GameHarness.Frames(2);
            // The list is asked for again on every second visit; this is the second.
            MonoFriendTopButtonManager.CLICK_FRIEND_LIST = 1;
            Page<MonoFriendTopButtonManager>("FriendTopBtnManager").ChangeToFriendListMenu();
            FakeGameServer.Message ask = server.WaitFor(CommandType.CommandCode41);
            Assert.Equal(0, ask.Body().Read(0));

            server.Send(CommandType.CommandCode42, s =>
            {
                s.Write((byte)0);
                s.Write((byte)2);
                SocialSupport.WriteFriend(s, 1001, "Ayla", 12, 0, 100);
                SocialSupport.WriteFriend(s, 1002, "Bram", 30, 2, 200);
            });
            Assert.True(GameHarness.FramesUntil(() => GameObject.Find("1002") != null));

            Assert.Equal(new[] { 1002, 1001 }, FriendGeneralLogicV2.GetFriends().ConvertAll(f => f.GetPlayerId()));
            Assert.Equal("Ayla", SocialSupport.TextOf(GameObject.Find("1001").transform.Find("NameText")));
            Assert.Equal("Bram", SocialSupport.TextOf(GameObject.Find("1002").transform.Find("NameText")));
            Assert.EndsWith(" 2 / " + FriendGeneralLogicV2.GetMaxFriends(), SocialSupport.TextOf(GameObject.Find("FriendListContent").transform.Find("DespText")));
        }
    }
}
