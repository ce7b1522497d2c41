/*
 * Drives the community screens end to end against a FakeGameServer. Each test logs in, taps scene
 * objects found by name or tag, waits for the client's request by command code, and answers with
 * hand-built packets. It then checks the scene, CommunityGeneralLogic, and that
 * SocialSupport.Errors stayed empty. WriteCommunity encodes one community block that
 * SyncCommunity, SendRanking and the search and join-list replies all embed, so its field order
 * and widths must match the client's reader. The player's own community arrives through
 * SyncCommunity, pushed without any request, and OpenMyCommunity draws from it, so tests sync
 * before opening that page; rows and icons are named after community ids, player uids and badge
 * ids, which is how the tests find them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CommunityTests
{
    /// <summary>
    /// One community as SearchCommunityReadPacket.ReadCommunity reads it; members are (id, name, position).
    /// </summary>
    static void WriteCommunity(WriteStream s, int id, string name, params (int id, string name, byte position)[] members)
    {
        // Fields go out one by one in the fixed order the reader expects, with name and
        // declaration cut to the widths given to GameFraming.Text. Each write's width (int, short
        // or byte) must match the reader, or every later field is misaligned.
        s.Write(GameFraming.Text(name, 24));
        s.Write(id);
        s.Write(GameFraming.Text("We play every day", 140));
        s.Write((short)3);
        // 10001 is the badge whose icon the other tests find under that name, and the same value
        // the create page sends when no badge was chosen.
        s.Write((short)10001);
        s.Write((byte)1);
        s.Write((byte)1);
        // The member count is written here among the header values and again just before the
        // entries; both come from members.Length, so they always agree with the number of entries
        // written.
        s.Write((byte)members.Length);
        s.Write(0);
        s.Write(0);
        s.Write(0);
        s.Write(0);
        s.Write(0);
        s.Write((short)0);
        s.Write((byte)members.Length);
        // Only id, name and position vary between entries; the rest are fixed filler. In these
        // tests position 1 goes to the creator or lead and 3 to a plain member, and the member
        // dialog's buttons differ between the two.
        foreach (var m in members)
        {
            s.Write(m.id);
            s.Write(GameFraming.Text(m.name, GetPlayerMetaReadPacket.NICKNAME_MAX_LEN));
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

    /// <summary>
    /// Pushes the player's own community without being asked; the client accepts it before or after
    /// the join or create reply. An id of 0 with an empty name and no members leaves the player
    /// with no community, which the leave test relies on.
    /// </summary>
    internal static void SyncCommunity(FakeGameServer server, int id, string name, params (int id, string name, byte position)[] members)
    {
        server.Send(CommandType.CommandCode112, s =>
        {
            // The id goes out ahead of the block as well as inside it.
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
            FromFriendBar("JoinCommunity");
            // The suggested list is requested with command 125; its reply, 126, is a result byte
            // of 0, a count, and that many community blocks.
            Assert.NotNull(server.WaitFor(CommandType.CommandCode125));
            server.Send(CommandType.CommandCode126, s =>
            {
                s.Write((byte)0);
                s.Write((byte)2);
                WriteCommunity(s, 501, "Night Owls", (9001, "Lead", 1));
                WriteCommunity(s, 502, "Early Birds", (9002, "Boss", 1));
            });
            // Rows are named by community id; this waits for the second community's row before any
            // row is read.
            Assert.True(GameHarness.FramesUntil(() => GameObject.Find("502") != null));
            // EndsWith leaves room for any text the row puts before the name.
            Assert.EndsWith("Night Owls", SocialSupport.TextOf(GameObject.Find("501").transform.Find("NameText")));
            // Tapped beside its join button, a row opens its dialog with the row's badge and who may join.
            TaskSupport.Tap(GameObject.Find("502").transform, 300f);
            Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("ViewCommunityDetailDialog") != null));
            Transform dialog = GameObject.FindWithTag("ViewCommunityDetailDialog").transform;
            // Compares the mesh UVs of the two badge icons, which show the same badge when they
            // sample the same part of the texture.
            Func<Transform, Vector2[]> uv = icon => ((MeshFilter)icon.Find("Icon").GetComponent(typeof(MeshFilter))).mesh.uv;
            Assert.Equal(uv(GameObject.Find("502").transform), uv(dialog));
            // The expected text is two localized entries joined, for the permission value
            // WriteCommunity writes.
            Assert.Equal(LocalizationGeneralLogicData.GetText(10581) + LocalizationGeneralLogicData.GetText(10460), SocialSupport.TextOf(dialog.Find("PermissionTypeText")));
            TaskSupport.Tap(dialog.Find("BackButton"));
            Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("ViewCommunityDetailDialog") == null));

            TaskSupport.Tap(GameObject.Find("501").transform.Find("JoinButton"));
            // The first int of the join request body is the community id.
            Assert.Equal(501, server.WaitFor(CommandType.CommandCode108).Body().Read(0));
            // While that join waits, a second is refused here.
            TaskSupport.Tap(GameObject.Find("502").transform.Find("JoinButton"));
            // This refusal comes from the client alone: FailDialog is there at once with no frame
            // wait, and no second join request reaches the server within the short wait.
            Assert.Equal("FailDialog", GameObject.FindWithTag("GeneralSingleButtonDialog").name);
            Assert.Null(server.WaitFor(CommandType.CommandCode108, 10));
            PressOk();
            // The join reply only shows the success dialog here; the membership itself is set by
            // the sync that follows, which puts the player in as position 3.
            server.Send(CommandType.CommandCode109, s => s.Write((byte)JoinCommunityReadPacket.ResultJoined));
            Assert.True(GameHarness.FramesUntil(() => GameObject.Find("SuccessDialog") != null));
            Assert.Equal(LocalizationGeneralLogicData.GetText(PacketCallbackManager.JoinSuccessTextId), SocialSupport.TextOf(GameObject.Find("SuccessDialog").transform.Find("DespText")));

            SyncCommunity(server, 501, "Night Owls", (9001, "Lead", 1), (SocialSupport.MyUid, "Me", 3));
            Assert.True(GameHarness.FramesUntil(() => CommunityGeneralLogic.HasCommunity()));
            Assert.Equal(501, CommunityGeneralLogic.GetMyCommunityId());
            // A new community means a new community chat room.
            Assert.NotNull(server.WaitFor(CommandType.CommandCode128));

            // The dialog's OK closes the list and shows the friend tab's bar, which now leads to the community.
            PressOk();
            Assert.Null(GameObject.FindWithTag("JoinCommunityBoxPageManager"));
            // One frame passes so the friend bar is back before its MyCommunity button is tapped.
            GameHarness.Frames(1);
            SocialSupport.TapTopButton("FriendTopButtonScroller", "MyCommunity");
            // Opening my community sends the same command 110 as a search, with the community id
            // first; no reply is sent, so the rows come from the synced data.
            Assert.Equal(501, server.WaitFor(CommandType.CommandCode110).Body().Read(0));
            Assert.Equal("Lead", SocialSupport.TextOf(GameObject.Find("9001").transform.Find("NameText")));
            Assert.Equal("Me", SocialSupport.TextOf(GameObject.Find("" + SocialSupport.MyUid).transform.Find("NameText")));
            // Two members were synced; the number after the slash is left unchecked.
            Assert.StartsWith(LocalizationGeneralLogicData.GetText(MonoMyCommunityPageManager.MEMBER_TEXT_ID) + " 2 / ", SocialSupport.TextOf(GameObject.Find("MemberListContent").transform.Find("DespText")));
            Assert.Empty(SocialSupport.Errors);
        }
    }

    /// <summary>
    /// A button of the friend tab's bar, which offers communities from the player's level
    /// CommunityGeneralLogicData.DefaultPageSize.
    /// </summary>
    static void FromFriendBar(string button)
    {
        PlayerGeneralLogicV2.SetExpLevel(CommunityGeneralLogicData.DefaultPageSize);
        TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("FriendTab/FriendTabUp"));
        GameHarness.Frames(1);
        SocialSupport.TapTopButton("FriendTopButtonScroller", button);
    }

    /// <summary>
    /// My community, from the friend tab's bar, as the server has synced it.
    /// </summary>
    static void OpenMyCommunity(FakeGameServer server)
    {
        FromFriendBar("MyCommunity");
        // The page's request is seen but never answered; the ten frames let the page build from
        // what SyncCommunity set, so every caller syncs first.
        Assert.NotNull(server.WaitFor(CommandType.CommandCode110));
        GameHarness.Frames(10);
    }

    static void PressOk()
    {
        // Fails the test if no single-button dialog is open or its OK could not be tapped.
        Assert.True(StartSupport.TapOk(GameObject.FindWithTag("GeneralSingleButtonDialog")));
    }

    [Fact]
    public void CreatingACommunityNeedsANameAndADeclarationAndShowsTheServersRefusal()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            FromFriendBar("CreateCommunity");
            // FunctionButton on the setup page creates the community; the same page also opens
            // from SetupButton on my community page.
            Transform create = GameObject.FindWithTag("SetupCommunityPageManger").transform.Find("FunctionButton");

            // What is typed in the name's and the declaration's areas: a blank name is no name, and nothing is sent.
            SocialSupport.TypeIntoField(0.68f, "   ");
            SocialSupport.TypeIntoField(0.35f, "All welcome");
            TaskSupport.Tap(create);
            // A blank name is refused on the client with a dialog, before any request.
            Assert.NotNull(GameObject.FindWithTag("GeneralSingleButtonDialog"));
            PressOk();
            Assert.Null(server.WaitFor(CommandType.CommandCode106, 5));

            SocialSupport.TypeIntoField(0.68f, " Wolves ");
            GameHarness.Frames(10);
            TaskSupport.Tap(create);
            // The create request holds the badge as a short (the default 10001), a byte equal to
            // FirstOptionValue, then the name in 24 bytes. The name was trimmed to Wolves and
            // zero-filled, and TrimEnd drops the fill.
            ReadStream sent = server.WaitFor(CommandType.CommandCode106).Body();
            Assert.Equal((short)10001, sent.Read((short)0));
            Assert.Equal(CommunityGeneralLogicData.FirstOptionValue, sent.Read((byte)0));
            Assert.Equal("Wolves", System.Text.Encoding.UTF8.GetString(sent.Read(new DATA_STRING(24)).GetData()).TrimEnd('\0'));

            // InvalidName shows SetupCommunityFailTextId and keeps the setup page with its text,
            // so the same button can be tapped again without retyping.
            server.Send(CommandType.CommandCode107, s => s.Write((byte)CreateCommunityReadPacket.ResultInvalidName));
            Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("GeneralSingleButtonDialog") != null));
            Assert.Equal(LocalizationGeneralLogicData.GetText(PacketCallbackManager.SetupCommunityFailTextId), SocialSupport.TextOf(GameObject.FindWithTag("GeneralSingleButtonDialog").transform.Find("DespText")));
            Assert.NotNull(GameObject.FindWithTag("SetupCommunityPageManger"));
            PressOk();

            GameHarness.Frames(10);
            TaskSupport.Tap(create);
            Assert.NotNull(server.WaitFor(CommandType.CommandCode106));
            // Here the success reply precedes the sync; the badge test sends them the other way
            // round, and both end in the friend bar.
            server.Send(CommandType.CommandCode107, s => s.Write((byte)CreateCommunityReadPacket.ResultSuccess));
            SyncCommunity(server, 777, "Wolves", (SocialSupport.MyUid, "Me", 1));
            Assert.True(GameHarness.FramesUntil(() => CommunityGeneralLogic.GetMyCommunityId() == 777));
            Assert.Null(GameObject.FindWithTag("SetupCommunityPageManger"));
            Assert.NotNull(GameObject.Find("FriendTopBtnManager"));
            Assert.Equal("Wolves", CommunityGeneralLogic.GetMyCommunity().GetName());
            Assert.Empty(SocialSupport.Errors);
        }
    }

    [Fact]
    public void LeavingTheCommunityClearsItOnceTheServerSaysSo()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            // The player is synced as position 3, so QuitButton asks with a two-button dialog
            // whose LeftButton confirms.
            SyncCommunity(server, 501, "Night Owls", (9001, "Lead", 1), (SocialSupport.MyUid, "Me", 3));
            Assert.True(GameHarness.FramesUntil(() => CommunityGeneralLogic.HasCommunity()));
            OpenMyCommunity(server);
            TaskSupport.Tap(GameObject.Find("CommunityDetailFrame").transform.Find("QuitButton"));
            // Thirty frames let the dialog tween in before its button is tapped.
            GameHarness.Frames(30);
            TaskSupport.Tap(GameObject.FindWithTag("GeneralDoubleButtonDialog").transform.Find("LeftButton"));
            Assert.NotNull(server.WaitFor(CommandType.CommandCode113));
            // A refusal leaves the player where they were.
            server.Send(CommandType.CommandCode114, s => s.Write((byte)QuitCommunityReadPacket.ResultNotMember));
            Assert.True(GameHarness.FramesUntil(() => GameObject.Find("FailDialog") != null));
            // A NotMember refusal leaves the synced community in place.
            Assert.Equal(501, CommunityGeneralLogic.GetMyCommunityId());
            PressOk();

            // The community is cleared, the quit told; after its OK the friend tab shows again with its bar.
            SyncCommunity(server, 0, "");
            server.Send(CommandType.CommandCode114, s => s.Write((byte)QuitCommunityReadPacket.ResultSuccess));
            Assert.True(GameHarness.FramesUntil(() => GameObject.Find("SuccessDialog") != null));
            PressOk();
            Assert.Null(GameObject.FindWithTag("MyCommunityPageManager"));
            Assert.NotNull(GameObject.Find("FriendTopBtnManager"));
            Assert.Null(CommunityGeneralLogic.GetMyCommunity());
            // The former lead is no longer found, so the member list went away with the community.
            Assert.Null(CommunityGeneralLogic.FindMember(9001));
            // Leaving asks for a new chat room with command 128, as joining did.
            Assert.NotNull(server.WaitFor(CommandType.CommandCode128));
            Assert.Empty(SocialSupport.Errors);
        }
    }

    [Fact]
    public void SearchingByCodeShowsTheCommunityOrTheErrorAndItsJoinWaitsForTheLeader()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            FromFriendBar("SearchCommunity");
            Transform searchButton = GameObject.Find("SearchCommunityPageManager").transform.Find("SearchButton");
            // The search request is command 110 with the typed code as an int, followed by
            // SEARCH_TYPE_PUBLIC_CODE as a byte.
            SocialSupport.TypeIntoField(0.43f, "3141");
            TaskSupport.Tap(searchButton);
            ReadStream sent = server.WaitFor(CommandType.CommandCode110).Body();
            Assert.Equal(3141, sent.Read(0));
            Assert.Equal(SearchCommunityWritePacket.SEARCH_TYPE_PUBLIC_CODE, sent.Read((byte)0));
            // A NotExist reply carries only the result byte, no community block.
            server.Send(CommandType.CommandCode111, s => s.Write((byte)SearchCommunityReadPacket.ResultNotExist));
            Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("GeneralSingleButtonDialog") != null));
            Assert.Equal(LocalizationGeneralLogicData.GetText(PacketCallbackManager.CommunityFailTextId), SocialSupport.TextOf(GameObject.FindWithTag("GeneralSingleButtonDialog").transform.Find("DespText")));
            PressOk();

            // Typed without closing the keyboard: the tap on Search outside the field keeps the text.
            SocialSupport.TypeIntoField(0.43f, "2718", false);
            GameHarness.Frames(10);
            TaskSupport.Tap(searchButton);
            Assert.Equal(2718, server.WaitFor(CommandType.CommandCode110).Body().Read(0));
            // A success reply is the result byte followed by one community block.
            server.Send(CommandType.CommandCode111, s => { s.Write((byte)SearchCommunityReadPacket.ResultSuccess); WriteCommunity(s, 502, "Early Birds", (9002, "Boss", 1)); });
            Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("ViewCommunityDetailDialog") != null));
            // Finding a community opens its detail dialog but does not make the player a member.
            Assert.False(CommunityGeneralLogic.HasCommunity());

            // Asked to join from the community's dialog: the request waits for the leader.
            GameHarness.Frames(1);
            TaskSupport.Tap(GameObject.FindWithTag("ViewCommunityDetailDialog").transform.Find("JoinButton"));
            Assert.Equal(502, server.WaitFor(CommandType.CommandCode108).Body().Read(0));
            // RequestSent closes the detail dialog and shows successSendDialog, and the player
            // still has no community, since the leader has not accepted.
            server.Send(CommandType.CommandCode109, s => s.Write((byte)JoinCommunityReadPacket.ResultRequestSent));
            Assert.True(GameHarness.FramesUntil(() => GameObject.Find("successSendDialog") != null));
            Assert.Null(GameObject.FindWithTag("ViewCommunityDetailDialog"));
            Assert.False(CommunityGeneralLogic.HasCommunity());
            Assert.Empty(SocialSupport.Errors);
        }
    }

    /// <summary>
    /// Answers the rank-list request with command 138: a result byte, a ranking type byte, a count,
    /// then community blocks without members. A failing result can be sent with no communities at
    /// all.
    /// </summary>
    static void SendRanking(FakeGameServer server, byte result, byte type, params (int id, string name)[] communities)
    {
        server.Send(CommandType.CommandCode138, s =>
        {
            s.Write(result);
            s.Write(type);
            s.Write((byte)communities.Length);
            foreach (var c in communities) WriteCommunity(s, c.id, c.name);
        });
    }

    [Fact]
    public void TheRankingOpenedFromMyCommunityShowsTheListOfItsTab()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            SyncCommunity(server, 501, "Night Owls", (SocialSupport.MyUid, "Me", 1));
            Assert.True(GameHarness.FramesUntil(() => CommunityGeneralLogic.HasCommunity()));
            OpenMyCommunity(server);
            TaskSupport.Tap(GameObject.Find("CommunityDetailFrame").transform.Find("RankButton"));
            // The rank button asks with command 137 for RankTypeAll, and the rank page replaces my
            // community page.
            Assert.Equal(CommunityGeneralLogic.RankTypeAll, server.WaitFor(CommandType.CommandCode137).Body().Read((byte)0));
            Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("MyCommunityPageManager") == null));

            // A list of another tab is kept but not drawn over this one.
            SendRanking(server, 0, (byte)CommunityGeneralLogic.RankTypeWeekly, (601, "Weekly Kings"));
            SendRanking(server, 0, (byte)CommunityGeneralLogic.RankTypeAll, (502, "Early Birds"), (501, "Night Owls"));
            Assert.True(GameHarness.FramesUntil(() => GameObject.Find("502") != null));
            Assert.Equal("Early Birds", SocialSupport.TextOf(GameObject.Find("502").transform.Find("NameText")));
            Assert.Equal("Night Owls", SocialSupport.TextOf(GameObject.Find("501").transform.Find("NameText")));
            // Rows are named by community id, so the missing 601 row shows the weekly list drew
            // nothing.
            Assert.Null(GameObject.Find("601"));
            Assert.Equal(601, CommunityGeneralLogic.GetGetCommunityWeekTotalGoldRankList()[0].GetId());

            // A refusal for the shown tab brings up CommunityRankFailTextId and keeps the two
            // communities of the earlier list rather than emptying it.
            SendRanking(server, (byte)GetCommunityRankListReadPacket.ResultNoPermission, (byte)CommunityGeneralLogic.RankTypeAll);
            Assert.True(GameHarness.FramesUntil(() => GameObject.Find("FailDialog") != null));
            Assert.Equal(LocalizationGeneralLogicData.GetText(PacketCallbackManager.CommunityRankFailTextId), SocialSupport.TextOf(GameObject.Find("FailDialog").transform.Find("DespText")));
            Assert.Equal(2, CommunityGeneralLogic.GetCommunityRankList().Count);
            Assert.Empty(SocialSupport.Errors);
        }
    }

    [Fact]
    public void EachButtonOfMyCommunityAndItsDialogsDoesItsOwnJob()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            // The player is position 1 and Ann position 3, so Ann's dialog offers ElderButton and
            // the player's QuitButton only warns with a single-button dialog.
            SyncCommunity(server, 501, "Night Owls", (SocialSupport.MyUid, "Me", 1), (9001, "Ann", 3));
            Assert.True(GameHarness.FramesUntil(() => CommunityGeneralLogic.HasCommunity()));
            OpenMyCommunity(server);
            // The array's order is the stacking order top assumes: an open tag later in the array
            // is taken as lying over an earlier one.
            string[] tags = { "CommunityRankBoxPageMenuBar", "SetupCommunityPageManger", "ViewMemberDetailDialog", "ViewBadgeDetailDialog", "GeneralDoubleButtonDialog", "GeneralSingleButtonDialog" };
            // The frame, else the dialog or page open over it.
            Func<Transform> top = () =>
            {
                // FindLast takes the last open tag in the array, so the single-button dialog wins
                // over the member dialog it opens on.
                string open = Array.FindLast(tags, t => GameObject.FindWithTag(t) != null);
                return (open == null ? GameObject.Find("CommunityDetailFrame") : GameObject.FindWithTag(open)).transform;
            };
            // Taps a button and tells what is open once the dialogs have tweened in or out.
            Func<Transform, string> tap = button =>
            {
                TaskSupport.Tap(button);
                GameHarness.Frames(30);
                // Names are joined in array order, not in the order the dialogs opened.
                return string.Join(" ", Array.FindAll(tags, t => GameObject.FindWithTag(t) != null));
            };
            // The badge icon is named by its badge; its dialog's view button asks for the badges.
            Assert.Equal("ViewBadgeDetailDialog", tap(GameObject.Find("" + CommunityGeneralLogic.GetSelfCommunityItem().GetBadgeId()).transform));
            Assert.Equal("ViewBadgeDetailDialog", tap(top().Find("SetBadgeButton")));
            Assert.NotNull(server.WaitFor(CommandType.CommandCode146));
            // BackButton(Clone) is searched across the whole scene; after it no tagged dialog or
            // page is open.
            Assert.Equal("", tap(GameObject.Find("BackButton(Clone)").transform));
            Assert.Equal("GeneralDoubleButtonDialog", tap(top().Find("DailyBonusButton")));
            // RightButton dismisses the daily bonus question.
            Assert.Equal("", tap(top().Find("RightButton")));
            Assert.Equal("GeneralSingleButtonDialog", tap(top().Find("QuitButton")));
            // For a position-1 player the quit only warns, and OkButton closes that warning.
            Assert.Equal("", tap(top().Find("OkButton")));
            // A member's elder button warns, then asks, then sends.
            Assert.Equal("ViewMemberDetailDialog", tap(GameObject.Find("9001").transform));
            Assert.Equal("ViewMemberDetailDialog GeneralSingleButtonDialog", tap(top().Find("ElderButton")));
            Assert.Equal("ViewMemberDetailDialog GeneralDoubleButtonDialog", tap(top().Find("OkButton")));
            Assert.Equal("", tap(top().Find("LeftButton")));
            // The elder request is command 119, carrying the member's id.
            Assert.Equal(9001, server.WaitFor(CommandType.CommandCode119).Body().Read(0));
            // Neither the daily bonus nor the quit was sent.
            Assert.Null(server.WaitFor(CommandType.CommandCode135, 5));
            Assert.Null(server.WaitFor(CommandType.CommandCode113, 5));
            // RankButton opens the rank page over the frame, and its back button returns to the
            // frame.
            Assert.Equal("CommunityRankBoxPageMenuBar", tap(top().Find("RankButton")));
            Assert.Equal("", tap(GameObject.Find("BackButton(Clone)").transform));
            Assert.Equal("SetupCommunityPageManger", tap(top().Find("SetupButton")));
            Assert.Empty(SocialSupport.Errors);
        }
    }

    [Fact]
    public void AMembersDialogWithoutThePlayersOwnEntryClosesAndThePageTakesTapsAgain()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            // The member list the server sent no longer holds the player.
            SyncCommunity(server, 501, "Night Owls", (9001, "Ann", 1));
            Assert.True(GameHarness.FramesUntil(() => CommunityGeneralLogic.HasCommunity()));
            OpenMyCommunity(server);
            // The member's dialog needs the player's own entry in the list; without it the dialog
            // is gone once the tween frames pass.
            TaskSupport.Tap(GameObject.Find("9001").transform);
            GameHarness.Frames(30);
            Assert.Null(GameObject.FindWithTag("ViewMemberDetailDialog"));
            // The rank page opening within 30 frames shows the frame still takes taps after the
            // dialog closed.
            TaskSupport.Tap(GameObject.Find("CommunityDetailFrame").transform.Find("RankButton"));
            Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("CommunityRankBoxPageMenuBar") != null, 30));
        }
    }

    /// <summary>
    /// The badges 10001 and 10002 at level 1, as the server answers the badge list.
    /// </summary>
    static void SendBadges(FakeGameServer server)
    {
        // The badge list is answered only after the client has asked for it with command 146.
        Assert.NotNull(server.WaitFor(CommandType.CommandCode146));
        server.Send(CommandType.CommandCode147, s =>
        {
            s.Write((byte)GetBadgeListReadPacket.ResultSuccess);
            // A count, then the badge ids as shorts, then their levels as bytes, then a trailing
            // byte of 0.
            s.Write((byte)2);
            s.Write((short)10001);
            s.Write((short)10002);
            s.Write((byte)1);
            s.Write((byte)1);
            s.Write((byte)0);
        });
        // Waits for the box and its 10002 icon, so a caller can tap either badge next.
        Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("BadgeBoxPageManager") != null && GameObject.Find("10002") != null));
    }

    [Fact]
    public void TheBadgeBoxsBackMakesThePageItReplacedAgain()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            // The create page keeps what was typed there and the badge chosen in the box.
            FromFriendBar("CreateCommunity");
            SocialSupport.TypeIntoField(0.68f, "Ravens");
            SocialSupport.TypeIntoField(0.35f, "All welcome");
            // On the create page, tapping the badge icon asks for the badge list straight away; on
            // my community page the same icon first opens its detail dialog.
            TaskSupport.Tap(GameObject.Find("10001").transform);
            SendBadges(server);
            TaskSupport.Tap(GameObject.Find("10002").transform);
            GameHarness.Frames(30);
            // SetBadgeButton in the dialog opened from the box picks 10002 for the community being
            // set up.
            TaskSupport.Tap(GameObject.FindWithTag("ViewBadgeDetailDialog").transform.Find("SetBadgeButton"));
            GameHarness.Frames(30);
            // Back from the box returns to the create page with the typed name and declaration
            // kept.
            TaskSupport.Tap(GameObject.FindWithTag("BadgeBoxPageManager").transform.Find("BackButton(Clone)"));
            GameHarness.Frames(10);
            TaskSupport.Tap(GameObject.FindWithTag("SetupCommunityPageManger").transform.Find("FunctionButton"));
            ReadStream sent = server.WaitFor(CommandType.CommandCode106).Body();
            // The chosen 10002 is sent in place of the default 10001.
            Assert.Equal((short)10002, sent.Read((short)0));
            // Skips the option byte, which the create test checks.
            sent.Read((byte)0);
            Assert.Equal("Ravens", System.Text.Encoding.UTF8.GetString(sent.Read(new DATA_STRING(24)).GetData()).TrimEnd('\0'));

            // Created, then from my community page to the box and back.
            SyncCommunity(server, 777, "Ravens", (SocialSupport.MyUid, "Me", 1));
            server.Send(CommandType.CommandCode107, s => s.Write((byte)CreateCommunityReadPacket.ResultSuccess));
            Assert.True(GameHarness.FramesUntil(() => GameObject.Find("FriendTopBtnManager") != null));
            GameHarness.Frames(1);
            SocialSupport.TapTopButton("FriendTopButtonScroller", "MyCommunity");
            Assert.NotNull(server.WaitFor(CommandType.CommandCode110));
            GameHarness.Frames(10);
            TaskSupport.Tap(GameObject.Find("10001").transform);
            GameHarness.Frames(30);
            TaskSupport.Tap(GameObject.FindWithTag("ViewBadgeDetailDialog").transform.Find("SetBadgeButton"));
            SendBadges(server);
            TaskSupport.Tap(GameObject.FindWithTag("BadgeBoxPageManager").transform.Find("BackButton(Clone)"));
            GameHarness.Frames(10);
            // A box opened from my community returns to its detail frame, not to the create page.
            Assert.Null(GameObject.FindWithTag("BadgeBoxPageManager"));
            Assert.NotNull(GameObject.Find("CommunityDetailFrame"));
            Assert.Empty(SocialSupport.Errors);
        }
    }
}
