/*
 * Drives the game's friend list, player search, message box and emblem screens end to end through
 * a loopback FakeGameServer that a support helper logs in to. A test taps UI objects it finds by
 * name or tag, then runs frames until the effect shows, because socket traffic and frames do not
 * line up. Each request the client sends is checked with WaitFor on its command, reading its body
 * fields in the order they were written. Replies are written with Send in the order the client
 * reads them. A request that must not be sent is checked by WaitFor with a small frame budget
 * returning null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FriendTests
{
    /// <summary>
    /// Returns null both when no object has that name and when the object lacks a component of type
    /// T, so a renamed page shows up as a null reference where the result is used.
    /// </summary>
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
            // Opens the friends tab; the top button scroller below only exists once this tab has
            // run a frame or two.
            TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("FriendTab/FriendTabUp"));
            GameHarness.Frames(2);
            // The list is asked for again on every second visit: the first, back, the second.
            SocialSupport.TapTopButton("FriendTopButtonScroller", "FriendList");
            GameHarness.Frames(10);
            TaskSupport.Tap(GameObject.Find("BackButton(Clone)").transform);
            GameHarness.Frames(10);
            SocialSupport.TapTopButton("FriendTopButtonScroller", "FriendList");
            // The list request is command 41 with 0 as its first int; a player search sends the
            // same command with the typed id in that place.
            FakeGameServer.Message ask = server.WaitFor(CommandType.CommandCode41);
            Assert.Equal(0, ask.Body().Read(0));

            // In these tests the first byte is 0 for a list reply and 1 for a search reply; the
            // second byte is how many WriteFriend entries follow and must match them.
            server.Send(CommandType.CommandCode42, s =>
            {
                s.Write((byte)0);
                s.Write((byte)2);
                SocialSupport.WriteFriend(s, 1001, "Ayla", 12, 0, 100);
                SocialSupport.WriteFriend(s, 1002, "Bram", 30, 2, 200);
            });
            // Friend frames are named by player id, so finding "1002" means the list view has been
            // built from the reply.
            Assert.True(GameHarness.FramesUntil(() => GameObject.Find("1002") != null));

            // The expected order, 1002 then 1001, is the reverse of the order the entries were
            // written, so the client reorders what it receives.
            Assert.Equal(new[] { 1002, 1001 }, FriendGeneralLogicV2.GetFriends().ConvertAll(f => f.GetPlayerId()));
            Assert.Equal("Ayla", SocialSupport.TextOf(GameObject.Find("1001").transform.Find("NameText")));
            Assert.Equal("Bram", SocialSupport.TextOf(GameObject.Find("1002").transform.Find("NameText")));
            // The description ends with the count and the limit: two friends sent gives " 2 / "
            // followed by GetMaxFriends.
            Assert.EndsWith(" 2 / " + FriendGeneralLogicV2.GetMaxFriends(), SocialSupport.TextOf(GameObject.Find("FriendListContent").transform.Find("DespText")));
            Assert.Empty(SocialSupport.Errors);
        }
    }

    [Fact]
    public void APlayerFoundByIdIsShownAndAskedToBeAFriend()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("FriendTab/FriendTabUp"));
            GameHarness.Frames(1);
            SocialSupport.TapTopButton("FriendTopButtonScroller", "SearchFriend");
            GameHarness.Frames(1);
            MonoFriendSearchPageManager search = Page<MonoFriendSearchPageManager>("FriendSearchPageManager");
            // The search page shows the player's own uid in plain decimal.
            Assert.Equal("" + SocialSupport.MyUid, SocialSupport.TextOf(search.transform.Find("MyIDNumberText")));

            // The 0.37f argument is passed through as the helper takes it.
            SocialSupport.TypeIntoField(0.37f, "10a03");
            // Typing "10a03" leaves "1003" in the field, so the letter is dropped and the digits
            // around it are kept.
            Assert.Equal("1003", SocialSupport.TextOf(search.transform.Find("InputBG/InputIDText")));
            TaskSupport.Tap(search.transform.Find("SearchButton"));
            // The search goes out as command 41 carrying the typed id, 1003, as its first int.
            Assert.Equal(1003, server.WaitFor(CommandType.CommandCode41).Body().Read(0));

            server.Send(CommandType.CommandCode42, s =>
            {
                s.Write((byte)1);
                s.Write((byte)1);
                SocialSupport.WriteFriend(s, 1003, "Cora", 20, 0, 0);
            });
            // A found player opens the detail dialog and is not added to the friend list.
            Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("ViewFriendDetailDialog") != null));
            // Not a friend yet: the lookup only shows the player.
            Assert.Null(FriendGeneralLogicV2.FindFriend(1003));

            // Its add button asks the player.
            GameHarness.Frames(10);
            // Button1 of the detail dialog sends the friend request, command 33, with the player's
            // id; the frames before it let the dialog take taps.
            TaskSupport.Tap(GameObject.FindWithTag("ViewFriendDetailDialog").transform.Find("Button1"));
            Assert.Equal(1003, server.WaitFor(CommandType.CommandCode33).Body().Read(0));

            // Reply 34 with ResultSent shows a single button dialog whose text is
            // FriendSearchTextId's.
            server.Send(CommandType.CommandCode34, s => s.Write((byte)AddFriendReadPacket.ResultSent));
            Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("GeneralSingleButtonDialog") != null));
            Transform dialog = GameObject.FindWithTag("GeneralSingleButtonDialog").transform;
            Assert.Equal(LocalizationGeneralLogicData.GetText(PacketCallbackManager.FriendSearchTextId), SocialSupport.TextOf(dialog.Find("DespText")));

            // Once the player accepts, the server sends the player again with the time they became friends.
            server.Send(CommandType.CommandCode42, s =>
            {
                s.Write((byte)1);
                s.Write((byte)1);
                SocialSupport.WriteFriend(s, 1003, "Cora", 20, 0, 1700000000);
            });
            // The same player sent again by a search reply, now with a nonzero last field, does
            // make FindFriend return it.
            Assert.True(GameHarness.FramesUntil(() => FriendGeneralLogicV2.FindFriend(1003) != null));
            Assert.Equal("Cora", FriendGeneralLogicV2.FindFriend(1003).GetPlayerNickName());
            Assert.Empty(SocialSupport.Errors);
        }
    }

    /// <summary>
    /// Builds a list reply: first byte 0, then the count cast to a byte, so the count only matches
    /// for fewer than 256 friends. Every entry gets the same fixed values besides its id and name.
    /// </summary>
    static void SendFriendList(FakeGameServer server, params (int id, string name)[] friends)
    {
        server.Send(CommandType.CommandCode42, s =>
        {
            s.Write((byte)0);
            s.Write((byte)friends.Length);
            foreach (var f in friends) SocialSupport.WriteFriend(s, f.id, f.name, 10, 0, 1600000000);
        });
    }

    [Fact]
    public void TheSearchPageRefusesLowOwnAndFriendIdsAndShowsWhenNoPlayerIsFound()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            SendFriendList(server, (1001, "Ayla"));
            // The list is loaded before the search page opens, so 1001 counts as an existing
            // friend for the check below.
            Assert.True(GameHarness.FramesUntil(() => FriendGeneralLogicV2.FindFriend(1001) != null));
            TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("FriendTab/FriendTabUp"));
            GameHarness.Frames(1);
            SocialSupport.TapTopButton("FriendTopButtonScroller", "SearchFriend");
            GameHarness.Frames(1);
            MonoFriendSearchPageManager search = Page<MonoFriendSearchPageManager>("FriendSearchPageManager");
            Transform error = search.transform.Find("ErrorText");

            // Three inputs, each with the error text it must show: 1000, the player's own uid, and
            // 1001, who is already a friend.
            foreach (var (typed, textId) in new[] { ("1000", MonoFriendSearchPageManager.ERROR_INPUT_TEXT_ID), ("" + SocialSupport.MyUid, MonoFriendSearchPageManager.ERROR_SELF_TEXT_ID), ("1001", MonoFriendSearchPageManager.ERROR_ALREADY_TEXT_ID) })
            {
                SocialSupport.TypeIntoField(0.37f, typed);
                GameHarness.Frames(10);
                TaskSupport.Tap(search.transform.Find("SearchButton"));
                Assert.Equal(LocalizationGeneralLogicData.GetText(textId), SocialSupport.TextOf(error));
                // Reads the page's private field _friendIDText by reflection and expects it empty
                // after each refusal; if the field is renamed, GetField returns null and the test
                // fails with a null reference rather than an assertion.
                Assert.Equal("", search.GetType().GetField("_friendIDText", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(search));
            }

            // None of those went out: the first lookup the server sees is this one.
            SocialSupport.TypeIntoField(0.37f, "2002");
            GameHarness.Frames(10);
            TaskSupport.Tap(search.transform.Find("SearchButton"));
            // If any refused input had gone out, WaitFor would have returned that earlier message
            // first, since it skips only other commands.
            Assert.Equal(2002, server.WaitFor(CommandType.CommandCode41).Body().Read(0));
            // A search reply with a count of 0 and no entries.
            server.Send(CommandType.CommandCode42, s => { s.Write((byte)1); s.Write((byte)0); });
            // With nothing found, the page's error text shows FriendSearchTextId's text, the same
            // text the sent request dialog uses, and no detail dialog opens.
            Assert.True(GameHarness.FramesUntil(() => SocialSupport.TextOf(error) == LocalizationGeneralLogicData.GetText(PacketCallbackManager.FriendSearchTextId)));
            Assert.Null(GameObject.FindWithTag("ViewFriendDetailDialog"));

            // A refusal of the server names the friend limit in its text.
            server.Send(CommandType.CommandCode34, s => s.Write((byte)AddFriendReadPacket.ResultAlreadyFriend));
            Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("GeneralSingleButtonDialog") != null));
            string shown = SocialSupport.TextOf(GameObject.FindWithTag("GeneralSingleButtonDialog").transform.Find("DespText"));
            // The refusal text has a "#1" placeholder that the client replaces with GetMaxFriends.
            Assert.Equal(LocalizationGeneralLogicData.GetText(PacketCallbackManager.FriendRequestFailedTextId).Replace("#1", "" + FriendGeneralLogicV2.GetMaxFriends()), shown);
            Assert.Empty(SocialSupport.Errors);
        }
    }

    [Fact]
    public void AFriendChosenToFightAlongsideOpensTheFightDialogWithTheFriend()
    {
        // The friend Ayla, on the map of the stage whose one level the player taps.
        using (FakeGameServer server = LevelSupport.LogInToMap(2))
        {
            // The map's level button opens the level detail page, whose fight button opens the
            // friend box.
            TaskSupport.Tap(GameObject.FindWithTag("MapPageManager").transform.Find("MapLevelButton(Clone)"));
            // The level detail page's fight button opens the friend box; its frame of the friend
            // opens the friend's dialog.
            TaskSupport.Tap(GameObject.FindWithTag("LevelDetailPageManager").transform.Find("FightButton"));
            // The friend box also names its frames by player id.
            TaskSupport.Tap(GameObject.Find("FriendBoxPageManager").transform.Find("1001"));
            GameHarness.Frames(1);
            GameObject dialog = GameObject.FindWithTag("ViewFriendDetailDialog");
            Assert.NotNull(dialog);
            Assert.Equal("Ayla", SocialSupport.TextOf(dialog.transform.Find("NameText")));
            Assert.Empty(SocialSupport.Errors);
        }
    }

    [Fact]
    public void APlayerTheServerSuggestsAsAnAssistantIsOfferedInTheFightBoxAndChosenByTap()
    {
        using (FakeGameServer server = LevelSupport.LogInToMap(2))
        {
            // The assistants the server suggests (command 70): a player who is no friend.
            server.Send(CommandType.CommandCode70, s => { s.Write((byte)1); SocialSupport.WriteFriend(s, 2001, "Cato", 10, 0, 1600000000); });
            // A suggested player is found through FindSortedFriend; it was not sent as a friend.
            Assert.True(GameHarness.FramesUntil(() => FriendGeneralLogicV2.FindSortedFriend(2001) != null));
            TaskSupport.Tap(GameObject.FindWithTag("MapPageManager").transform.Find("MapLevelButton(Clone)"));
            TaskSupport.Tap(GameObject.FindWithTag("LevelDetailPageManager").transform.Find("FightButton"));
            // The suggested player gets a frame in the friend box under its id, like a friend.
            TaskSupport.Tap(GameObject.Find("FriendBoxPageManager").transform.Find("2001"));
            GameHarness.Frames(1);
            Assert.Equal("Cato", SocialSupport.TextOf(GameObject.FindWithTag("ViewFriendDetailDialog").transform.Find("NameText")));
            Assert.Empty(SocialSupport.Errors);
        }
    }

    [Fact]
    public void DeletingAFriendFromTheBoxRemovesItThereAndInTheSavedList()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            SendFriendList(server, (1001, "Ayla"), (1002, "Bram"));
            Assert.True(GameHarness.FramesUntil(() => FriendGeneralLogicV2.GetFriendCount() == 2));
            TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("FriendTab/FriendTabUp"));
            GameHarness.Frames(1);
            SocialSupport.TapTopButton("FriendTopButtonScroller", "FriendList");
            GameHarness.Frames(2);
            TaskSupport.Tap(GameObject.Find("1001").transform);
            GameHarness.Frames(10);
            TaskSupport.Tap(GameObject.FindWithTag("ViewFriendDetailDialog").transform.Find("Button2"));
            // Button2 of the detail dialog opens a confirmation rather than a friend request: no
            // command 33 arrives within 5 frames.
            Assert.Null(server.WaitFor(CommandType.CommandCode33, 5));
            MonoGeneralDoubleButtonDialog confirm = GameObject.FindWithTag("GeneralDoubleButtonDialog").GetComponent(typeof(MonoGeneralDoubleButtonDialog)) as MonoGeneralDoubleButtonDialog;
            // The confirmation text names the friend about to be deleted.
            Assert.Contains("Ayla", SocialSupport.TextOf(confirm.transform.Find("DespText")));
            // Its buttons take taps once it has grown in.
            GameHarness.Frames(30);
            TaskSupport.Tap(confirm.transform.Find("LeftButton"));
            // The confirmation's left button sends command 45 carrying the friend's id.
            Assert.Equal(1001, server.WaitFor(CommandType.CommandCode45).Body().Read(0));
            // The friend stays in the list until the server answers.
            Assert.NotNull(FriendGeneralLogicV2.FindFriend(1001));

            // Reply 46 carries the deleted id as an int; on it the frame goes and the count falls
            // to one.
            server.Send(CommandType.CommandCode46, s => s.Write(1001));
            Assert.True(GameHarness.FramesUntil(() => GameObject.Find("1001") == null));
            Assert.NotNull(GameObject.Find("1002"));
            Assert.EndsWith(" 1 / " + FriendGeneralLogicV2.GetMaxFriends(), SocialSupport.TextOf(GameObject.Find("FriendListContent").transform.Find("DespText")));

            // The saved list is what the next start reads.
            FriendGeneralLogicV2.Initialize();
            // After the reload only 1002 remains, so the deletion was saved as well as shown.
            Assert.Equal(new[] { 1002 }, FriendGeneralLogicV2.GetFriends().ConvertAll(f => f.GetPlayerId()));
            Assert.Empty(SocialSupport.Errors);
        }
    }

    [Fact]
    public void AFriendIsStillTappedAfterASecondFingerCameDownDuringADrag()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            SendFriendList(server, (1001, "Ayla"), (1002, "Bram"));
            Assert.True(GameHarness.FramesUntil(() => FriendGeneralLogicV2.GetFriendCount() == 2));
            TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("FriendTab/FriendTabUp"));
            GameHarness.Frames(1);
            SocialSupport.TapTopButton("FriendTopButtonScroller", "FriendList");
            GameHarness.Frames(2);
            // One finger drags the list, a second comes down, both lift.
            Vector2 at = new Vector2(Screen.width / 2, Screen.height / 2);
            // Touch positions are screen pixels from the bottom left; the drag starts at the
            // centre.
            Input.SetTouches(new Touch(0, at, TouchPhase.Began));
            GameHarness.Frames(1);
            // Moving 80 pixels makes the touch a drag of the list rather than a tap.
            Input.SetTouches(new Touch(0, at + new Vector2(0, 80), TouchPhase.Moved));
            GameHarness.Frames(1);
            // The first finger holds still while a second, with id 1, comes down at the start
            // point.
            Input.SetTouches(new Touch(0, at + new Vector2(0, 80), TouchPhase.Stationary), new Touch(1, at, TouchPhase.Began));
            GameHarness.Frames(1);
            // No touches at all lifts both fingers in the same frame.
            Input.SetTouches();
            // The frames let the list settle before the tap; the test fails if the drag left the
            // list not taking taps.
            GameHarness.Frames(60);

            TaskSupport.Tap(GameObject.Find("1001").transform);
            Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("ViewFriendDetailDialog") != null));
        }
    }

    [Fact]
    public void OfflineFriendPointsAndTheInviteCodeReachThePlayer()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            // Command 77 carries a single short; the client stores it where GetPageIndex reads it,
            // so 35 sent reads back as 35.
            server.Send(CommandType.CommandCode77, s => s.Write((short)35));
            Assert.True(GameHarness.FramesUntil(() => FriendGeneralLogicV2.GetPageIndex() == 35));

            // The code the player shares decodes back to the player; the invite dialog takes it
            // and refuses it with a wrong check character.
            string code = FriendGeneralLogicV2.GetEncodedUid();
            // parse_34_10 with true turns the shared code back into the player's uid.
            Assert.Equal(SocialSupport.MyUid, ParseUID2EncodedID.parse_34_10(code, true));
            // The first commit names no opener of the invite dialog (nothing loads its prefab).
            UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/InviteCodeInputDialog")).name = "InviteCodeInputDialog";
            MonoInviteCodeInputDialog input = Page<MonoInviteCodeInputDialog>("InviteCodeInputDialog");
            Assert.True(input.TestInviteCode(code));
            // Picks a last character that surely differs from the real one: 'Y' when the code ends
            // in 'Z', else 'Z'.
            char wrong = code[code.Length - 1] == 'Z' ? 'Y' : 'Z';
            Assert.False(input.TestInviteCode(code.Substring(0, code.Length - 1) + wrong));
            // A one character code is refused too.
            Assert.False(input.TestInviteCode("0"));
            // An id encoded with parse_10_34 and decoded with parse_34_10, both with true, gives
            // back the same id.
            Assert.Equal(2002, ParseUID2EncodedID.parse_34_10(ParseUID2EncodedID.parse_10_34(2002, true), true));
            Assert.Empty(SocialSupport.Errors);
        }
    }

    [Fact]
    public void AnIdTypedInTheSearchStaysWhenATapElsewhereHidesTheKeyboard()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("FriendTab/FriendTabUp"));
            GameHarness.Frames(1);
            SocialSupport.TapTopButton("FriendTopButtonScroller", "SearchFriend");
            GameHarness.Frames(1);
            // The last argument, false, is passed through as the helper takes it.
            SocialSupport.TypeIntoField(0.37f, "1003", false);
            // Unity counts touch y from the bottom, so 0.9 of the height is a touch near the top,
            // away from the field.
            Input.SetTouches(new Touch(0, new Vector2(Screen.width * 0.5f, Screen.height * 0.9f), TouchPhase.Began));
            GameHarness.Frames(1);
            Input.SetTouches();
            // The typed id is still in the field after that frame.
            Assert.Equal("1003", SocialSupport.TextOf(GameObject.Find("FriendSearchPageManager").transform.Find("InputBG/InputIDText")));
        }
    }

    [Fact]
    public void ReplyingToAMailShowsTheCountOfCharactersLeft()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            // A mail notification with id 72 from player 1006 makes the unread count 1.
            SendNotification(server, 72, 1006, QueryNotificationListReadPacket.MSG_PLAYER_MAIL, "See you at the gate");
            Assert.True(GameHarness.FramesUntil(() => FriendGeneralLogicV2.CountUnreadNotifications() == 1));
            TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("FriendTab/FriendTabUp"));
            GameHarness.Frames(1);
            SocialSupport.TapTopButton("FriendTopButtonScroller", "MessageBox");
            GameHarness.Frames(2);
            // Mail frames are named by the notification type followed by the id; 300f is the same
            // offset the mail test below uses on the frame.
            TaskSupport.Tap(GameObject.Find(QueryNotificationListReadPacket.MSG_PLAYER_MAIL + "72").transform, 300f);
            GameHarness.Frames(10);
            Transform page = GameObject.Find("MessageDetailPageManager").transform;
            TaskSupport.Tap(page.Find("Button2"));
            // After the reply button, the count of characters left is shown at full scale.
            Assert.Equal(Vector3.one, page.Find("NumberText").localScale);
        }
    }

    // One notification in the list the server sends: its id, the sender, its type and its text.
    static void SendNotification(FakeGameServer server, int id, int from, byte type, string content)
    {
        // Body layout: a short count of 1, the notification id, the sender id, the type byte, an
        // int set here to 1700000000, an int 0, then the text.
        server.Send(CommandType.CommandCode36, s =>
        {
            s.Write((short)1);
            s.Write(id);
            s.Write(from);
            s.Write(type);
            s.Write(1700000000);
            s.Write(0);
            // The text goes as UTF-8 with its byte length cast to a short, so it must stay under
            // 32768 bytes.
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(content);
            VAR_DATA_STRING text = new VAR_DATA_STRING();
            text.SetData(bytes, (short)bytes.Length);
            s.Write(text);
        });
    }

    [Fact]
    public void AFriendRequestInTheMessageBoxIsAcceptedAndLeavesTheBox()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            SendNotification(server, 71, 1005, QueryNotificationListReadPacket.FriendNotificationType, "Dax");
            Assert.True(GameHarness.FramesUntil(() => FriendGeneralLogicV2.CountUnreadNotifications() == 1));
            // The highest notification id received so far is kept, here the only one, 71.
            Assert.Equal(71, FriendGeneralLogicV2.GetMaxReceivedNotifId());

            TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("FriendTab/FriendTabUp"));
            GameHarness.Frames(1);
            SocialSupport.TapTopButton("FriendTopButtonScroller", "MessageBox");
            GameHarness.Frames(2);
            // The frame is named by the type followed by the id, as the mail tests build their
            // frame names; it shows the text sent in the notification as its name.
            Assert.Equal("Dax", SocialSupport.TextOf(GameObject.Find("171").transform.Find("NameText")));

            // Its accept button answers, and the sender's player data is not asked for.
            TaskSupport.Tap(GameObject.Find("171").transform.Find("LeftButton"));
            ReadStream answer = server.WaitFor(CommandType.CommandCode37).Body();
            // The answer is command 37 with the sender's id as a long, then the answer byte;
            // Read(0L) and Read((byte)0) pick the width by the type of their argument.
            Assert.Equal(1005L, answer.Read(0L));
            Assert.Equal(AnswerNotificationWritePacket.PLAYER_ACCEPT, answer.Read((byte)0));
            // No lookup of the sender, command 41, follows within 5 frames.
            Assert.Null(server.WaitFor(CommandType.CommandCode41, 5));
            Assert.True(GameHarness.FramesUntil(() => GameObject.Find("171") == null));
            // Answering removes the request from the stored notifications as well as from the box.
            Assert.Empty(FriendGeneralLogicV2.GetAllNotifications());

            // The box is what the next start reads back too.
            FriendGeneralLogicV2.Initialize();
            Assert.Empty(FriendGeneralLogicV2.GetAllNotifications());
            Assert.Empty(SocialSupport.Errors);
        }
    }

    [Fact]
    public void AMailTappedInTheMessageBoxOpensItsText()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            SendNotification(server, 72, 1006, QueryNotificationListReadPacket.MSG_PLAYER_MAIL, "See you at the gate");
            Assert.True(GameHarness.FramesUntil(() => FriendGeneralLogicV2.CountUnreadNotifications() == 1));
            TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("FriendTab/FriendTabUp"));
            GameHarness.Frames(1);
            SocialSupport.TapTopButton("FriendTopButtonScroller", "MessageBox");
            GameHarness.Frames(2);

            // The frame's right half, away from the sender's icon.
            Transform frame = GameObject.Find(QueryNotificationListReadPacket.MSG_PLAYER_MAIL + "72").transform;
            TaskSupport.Tap(frame, 300f);
            // Opening the mail closes the box page in the same tap.
            Assert.Null(GameObject.Find("NotificationBoxPageManager"));
            MonoMessageDetailPageManager detail = Page<MonoMessageDetailPageManager>("MessageDetailPageManager");
            Assert.NotNull(detail);
            // No player data was sent for 1006, so the name shown is built from the id.
            Assert.Equal("Player.1006", SocialSupport.TextOf(detail.transform.Find("NameText")));
            // Opening the mail marks it read.
            Assert.Equal(0, FriendGeneralLogicV2.CountUnreadNotifications());

            // Its reply button turns it to a reply, deleting nothing; with no text its send button
            // sends nothing; back in the box, the mail's delete button deletes it.
            Func<string, Transform> button = name => GameObject.Find("MessageDetailPageManager").transform.Find(name);
            GameHarness.Frames(10);
            TaskSupport.Tap(button("Button2"));
            // After the reply button the name line starts with the reply text, and the mail is
            // still stored.
            Assert.StartsWith(LocalizationGeneralLogicData.GetText(MonoMessageDetailPageManager.REPLY_TEXT_ID), SocialSupport.TextOf(detail.transform.Find("NameText")));
            Assert.Single(FriendGeneralLogicV2.GetAllNotifications());
            GameHarness.Frames(10);
            TaskSupport.Tap(button("Button3"));
            // Its send button with no text sends no command 67 within 5 frames.
            Assert.Null(server.WaitFor(CommandType.CommandCode67, 5));
            TaskSupport.Tap(GameObject.Find("BackButton(Clone)").transform);
            GameHarness.Frames(10);
            TaskSupport.Tap(GameObject.Find(QueryNotificationListReadPacket.MSG_PLAYER_MAIL + "72").transform, 300f);
            GameHarness.Frames(10);
            TaskSupport.Tap(button("Button1"));
            // The delete button removes the mail from the store and brings the box page back.
            Assert.Empty(FriendGeneralLogicV2.GetAllNotifications());
            Assert.NotNull(GameObject.Find("NotificationBoxPageManager"));
            Assert.Empty(SocialSupport.Errors);
        }
    }

    /// <summary>
    /// Command 205: a count byte, then each emblem id as a short; the count wraps for 256 or more
    /// ids.
    /// </summary>
    static void SendEmblems(FakeGameServer server, params short[] ids)
    {
        server.Send(CommandType.CommandCode205, s =>
        {
            s.Write((byte)ids.Length);
            foreach (short id in ids) s.Write(id);
        });
    }

    [Fact]
    public void AnEmblemTappedInTheEmblemBoxIsWornOnceTheServerAgrees()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            SendEmblems(server, 5001, 5002);
            Assert.True(GameHarness.FramesUntil(() => EmblemGeneralLogic.GetEmblemItems().Count == 2));
            TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("OtherTab/OtherTabUp"));
            GameHarness.Frames(1);
            SocialSupport.TapTopButton("OtherTopButtonScroller", "Emblem");
            GameHarness.Frames(2);
            // Emblem frames are named by emblem id; 5002's title is expected to read "Vanguard".
            Assert.Equal("Vanguard", SocialSupport.TextOf(GameObject.Find("5002").transform.Find("TitleText")));

            TaskSupport.Tap(GameObject.Find("5002").transform);
            MonoViewEmblemDetailDialog detail = (MonoViewEmblemDetailDialog)GameObject.FindWithTag("ViewEmblemDetailDialog").GetComponent(typeof(MonoViewEmblemDetailDialog));
            Assert.Equal("Vanguard", SocialSupport.TextOf(detail.transform.Find("TitleText")));
            // Its close button closes it and wears nothing; opened again, its wear button wears it.
            GameHarness.Frames(10);
            // Button1 is the close button; the 60 frame cap gives the dialog time to close.
            TaskSupport.Tap(detail.transform.Find("Button1"));
            Assert.True(GameHarness.FramesUntil(() => GameObject.FindWithTag("ViewEmblemDetailDialog") == null, 60));
            // Closing sends no command 206 within 5 frames.
            Assert.Null(server.WaitFor(CommandType.CommandCode206, 5));
            GameHarness.Frames(10);
            TaskSupport.Tap(GameObject.Find("5002").transform);
            detail = (MonoViewEmblemDetailDialog)GameObject.FindWithTag("ViewEmblemDetailDialog").GetComponent(typeof(MonoViewEmblemDetailDialog));
            GameHarness.Frames(10);
            TaskSupport.Tap(detail.transform.Find("Button2"));
            // The wear button sends command 206 carrying the emblem id.
            Assert.Equal(5002, server.WaitFor(CommandType.CommandCode206).Body().Read(0));
            // The emblem is not worn until the server agrees.
            Assert.Equal(EmblemGeneralLogicData.NoEmblemId, EmblemGeneralLogic.GetEquippedEmblemId());

            // Reply 208 with ResultSuccess makes 5002 the worn emblem, and its frame shows "Worn".
            server.Send(CommandType.CommandCode208, s => s.Write((byte)SetEquipedEmblemReadPacket.ResultSuccess));
            Assert.True(GameHarness.FramesUntil(() => EmblemGeneralLogic.GetEquippedEmblemId() == 5002));
            Assert.Equal("Worn", SocialSupport.TextOf(GameObject.Find("5002").transform.Find("SelectedText")));
            Assert.Empty(SocialSupport.Errors);
        }
    }

    [Fact]
    public void EmblemsNewInTheServersListAreMarkedAndALostOneIsTakenOff()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            SendEmblems(server, 5001, 5002);
            Assert.True(GameHarness.FramesUntil(() => EmblemGeneralLogic.GetEmblemItems().Count == 2));
            // Emblems from the first list count as seen: none is counted as available.
            Assert.Equal(0, EmblemGeneralLogic.CountAvailableItems());
            // Wears 5002 locally, sending nothing, so the next list can take it away.
            EmblemGeneralLogic.SetEquippedEmblemId(5002);

            // The new list keeps 5001, drops the worn 5002 and adds 5003.
            SendEmblems(server, 5001, 5003);
            Assert.True(GameHarness.FramesUntil(() => EmblemGeneralLogic.FindItemById(5003) != null));
            // Only the emblem new in this list is marked to be seen.
            Assert.True(EmblemGeneralLogic.FindItemById(5003).ToBeSeen());
            Assert.False(EmblemGeneralLogic.FindItemById(5001).ToBeSeen());

            // The worn emblem is no longer the player's: the emblem box, opened, takes it off and
            // tells the server.
            TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("OtherTab/OtherTabUp"));
            GameHarness.Frames(1);
            SocialSupport.TapTopButton("OtherTopButtonScroller", "Emblem");
            // Opening the emblem page notices the worn emblem is gone and takes it off at once.
            Assert.Equal(EmblemGeneralLogicData.NoEmblemId, EmblemGeneralLogic.GetEquippedEmblemId());
            // The take off goes to the server as command 206 carrying NoEmblemId in place of an
            // emblem id.
            Assert.Equal(EmblemGeneralLogicData.NoEmblemId, server.WaitFor(CommandType.CommandCode206).Body().Read(0));
            Assert.Empty(SocialSupport.Errors);
        }
    }
}
