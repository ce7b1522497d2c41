/*
 * Drives the chat window end to end against a fake game server. Each test logs in through
 * SocialSupport, and OpenWindow opens the window by taps and answers the room join that login
 * sent. The tests then push server messages (member names, chat lines, community data), type into
 * the window's UIInput fields and call its button methods by SendMessage. Checks read the window's
 * text label and what the client sent back. OpenWindow has to consume the login's join request
 * before any later join can be awaited.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ChatTests
{
    /// <summary>
    /// Path from the window's root to its panel; a child name is appended for Transform.Find.
    /// </summary>
    const string Panel = "UI Root (2D)/Camera/Anchor/Panel/";

    /// <summary>
    /// Logs in, answers the join of the world room the login sends with room 7, and opens the chat
    /// window from the chat button the map makes at its bottom left, its text list showing in its
    /// label; the tap opens nothing else, and the map under the window takes no tap.
    /// </summary>
    static MonoChatWindow OpenWindow(FakeGameServer server, out UILabel text)
    {
        // The join request the login sent must carry room 0; it is taken off the queue here so
        // that later waits for the same command see only new requests.
        Assert.Equal(0, server.WaitFor(CommandType.CommandCode80).Body().Read(0));
        Transform map = GameObject.FindWithTag("MapPageManager").transform;
        int stage = MapGeneralLogicV2.GetNormalStageIndex();
        // After this tap, the page, bonus and task checks below make sure the chat button opened
        // nothing else.
        TaskSupport.Tap(GameObject.FindWithTag("ChatButton").transform.Find("ButtonUp"));
        Assert.Null(GameObject.FindWithTag("LevelDetailPageManager"));
        Assert.Null(GameObject.FindWithTag("StageBonusPageManager"));
        Assert.Null(GameObject.Find("TaskAchiBoxPageMenuBar"));
        // A tap on the map's switch button, which the window covers, must leave the mode and the
        // stage index unchanged.
        TaskSupport.Tap(map.Find("SwitchMapButton/ButtonUp"));
        Assert.True(MapGeneralLogicV2.IsNormalMode());
        Assert.Equal(stage, MapGeneralLogicV2.GetNormalStageIndex());
        // The window's prefab differs by screen, so each clone name is tried in turn.
        GameObject window = GameObject.Find("ChatWindowIPhone(Clone)") ?? GameObject.Find("ChatWindowIPad(Clone)") ?? GameObject.Find("ChatWindowIPhone5(Clone)");
        MonoChatWindow chat = window.GetComponent(typeof(MonoChatWindow)) as MonoChatWindow;
        UITextList list = chat.transform.Find(Panel + "TextWindow").GetComponent(typeof(UITextList)) as UITextList;
        text = list.textLabel;
        // The join reply: 2 followed by room 7; the test then waits for the enter-room text and
        // for target 7.
        server.Send(CommandType.CommandCode81, s => { s.Write((byte)2); s.Write(7); });
        // Copied into a local because a lambda cannot capture an out parameter.
        UILabel shown = text;
        Assert.True(GameHarness.FramesUntil(() => shown.text.Contains(LocalizationGeneralLogicData.GetText(ChatMsg.EnterWorldRoomTextId))));
        Assert.Equal(7, ChatGeneralLogic.GetCurrentTarget());
        return chat;
    }

    // What the window's prefab has its buttons send: that message to the window.
    static void Click(MonoChatWindow chat, string method)
    {
        // SendMessage calls the named method on the window's GameObject, as a button would.
        chat.gameObject.SendMessage(method);
    }

    /// <summary>
    /// Sets the field's value directly instead of typing key by key.
    /// </summary>
    static void Type(MonoChatWindow chat, string field, string value)
    {
        (chat.transform.Find(Panel + field).GetComponent(typeof(UIInput)) as UIInput).value = value;
    }

    [Fact]
    public void InTheWorldRoomThePlayerReadsOthersLinesAndSendsOwn()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            // Exactly the level at which the next test shows chatting opens.
            PlayerGeneralLogicV2.SetExpLevel(ChatGeneralLogic.MaxRetries);
            MonoChatWindow chat = OpenWindow(server, out UILabel text);

            // Gives sender 9001 the name Zed, which the chat line that follows is shown under.
            server.Send(CommandType.CommandCode82, s =>
            {
                s.Write((byte)1);
                s.Write((short)1);
                s.Write(9001);
                s.Write(GameFraming.Text("Zed", 25));
            });
            server.Send(CommandType.CommandCode84, s =>
            {
                s.Write((byte)0);
                s.Write(9001);
                VAR_DATA_STRING line = new VAR_DATA_STRING();
                // 10 is the UTF-8 byte count of "hello room".
                line.SetData(System.Text.Encoding.UTF8.GetBytes("hello room"), 10);
                s.Write(line);
            });
            Assert.True(GameHarness.FramesUntil(() => text.text.Contains("hello room")));
            // A line from another player is shown as colour, name, ": ", text, reset.
            Assert.Contains(ChatMsg.PlayerColor + "Zed: hello room" + ChatMsg.ColorReset, text.text);

            Type(chat, "InputField", "hi all");
            Click(chat, "AddTextFromClient");
            // The typed line goes out under this command, its body starting with the text as
            // VAR_DATA_STRING.
            ReadStream sent = server.WaitFor(CommandType.CommandCode83).Body();
            VAR_DATA_STRING content = sent.Read(new VAR_DATA_STRING());
            Assert.Equal("hi all", System.Text.Encoding.UTF8.GetString(content.GetData(), 0, content.GetLength()));
            // Two frames let the window add its own line and clear the input.
            GameHarness.Frames(2);
            Assert.Contains(ChatMsg.OwnColor + PlayerGeneralLogicV2.GetDisplayName() + ": hi all", text.text);
            Assert.Equal("", (chat.transform.Find(Panel + "InputField").GetComponent(typeof(UIInput)) as UIInput).value);
            Assert.Empty(SocialSupport.Errors);
        }
    }

    [Fact]
    public void TheWindowHoldsBackLowLevelAndTooFrequentLinesAndKeepsRoomsInRange()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            // One below the opening level, so the first line is held back with a hint.
            PlayerGeneralLogicV2.SetExpLevel(ChatGeneralLogic.MaxRetries - 1);
            MonoChatWindow chat = OpenWindow(server, out UILabel text);

            Type(chat, "InputField", "first");
            Click(chat, "AddTextFromClient");
            GameHarness.Frames(2);
            Assert.Contains("Chatting opens at level " + ChatGeneralLogic.MaxRetries, text.text);

            PlayerGeneralLogicV2.SetExpLevel(ChatGeneralLogic.MaxRetries);
            // Now at the level, this click sends the text still in the field ("first"). An
            // immediate second line is then held back with text 10447.
            Click(chat, "AddTextFromClient");
            Type(chat, "InputField", "second");
            Click(chat, "AddTextFromClient");
            GameHarness.Frames(2);
            Assert.Contains(LocalizationGeneralLogicData.GetText(10447) + ChatMsg.ColorReset, text.text);
            Assert.DoesNotContain("second", text.text);

            // Rooms run from 1 to 100: a larger number is brought back with a hint.
            Type(chat, "RoomInputField", "250");
            Click(chat, "RefreshRoomInputField");
            GameHarness.Frames(2);
            Assert.Equal("100", (chat.transform.Find(Panel + "RoomInputField").GetComponent(typeof(UIInput)) as UIInput).value);
            Assert.EndsWith(LocalizationGeneralLogicData.GetText(10231) + ChatMsg.ColorReset, text.text);
            Click(chat, "ChangeRoom");
            // The first message sent after the join at login is this one: the line held back never went out.
            VAR_DATA_STRING first = server.WaitFor(CommandType.CommandCode83).Body().Read(new VAR_DATA_STRING());
            Assert.Equal("first", System.Text.Encoding.UTF8.GetString(first.GetData(), 0, first.GetLength()));
            // ChangeRoom asks to join room 100.
            Assert.Equal(100, server.WaitFor(CommandType.CommandCode80).Body().Read(0));
            // Answered with 1 and room 100, the join does not take: text 10232 is shown, and the
            // field and current target go back to 7.
            server.Send(CommandType.CommandCode81, s => { s.Write((byte)1); s.Write(100); });
            Assert.True(GameHarness.FramesUntil(() => text.text.EndsWith(LocalizationGeneralLogicData.GetText(10232) + ChatMsg.ColorReset)));
            Assert.Equal("7", (chat.transform.Find(Panel + "RoomInputField").GetComponent(typeof(UIInput)) as UIInput).value);
            Assert.Equal(7, ChatGeneralLogic.GetCurrentTarget());

            // With the field back at 7, ChangeRoom ends with text 10240 instead.
            Click(chat, "ChangeRoom");
            GameHarness.Frames(2);
            Assert.EndsWith(LocalizationGeneralLogicData.GetText(10240) + ChatMsg.ColorReset, text.text);
            // With no community yet, this ends with text 10565, and the channel stays the world
            // one.
            Click(chat, "ChangeCommunityRoom");
            GameHarness.Frames(2);
            Assert.EndsWith(LocalizationGeneralLogicData.GetText(10565) + ChatMsg.ColorReset, text.text);
            Assert.Equal(ChatGeneralLogic.WorldChannel, ChatGeneralLogic.GetCurrentChannel());
            Assert.Empty(SocialSupport.Errors);
        }
    }

    /// <summary>
    /// Sends one chat line: 0, the sender id, then the text as UTF-8 with its byte count; "hey
    /// team" gives 8.
    /// </summary>
    static void SendLine(FakeGameServer server, short cmd, int sender, string line)
    {
        server.Send(cmd, s =>
        {
            s.Write((byte)0);
            s.Write(sender);
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(line);
            VAR_DATA_STRING data = new VAR_DATA_STRING();
            data.SetData(bytes, (short)bytes.Length);
            s.Write(data);
        });
    }

    [Fact]
    public void AMemberTalksInTheCommunityRoomWithItsMembersNames()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            PlayerGeneralLogicV2.SetExpLevel(ChatGeneralLogic.MaxRetries);
            MonoChatWindow chat = OpenWindow(server, out UILabel text);
            // Before the server gives a community, the button only adds text 10565.
            Click(chat, "ChangeCommunityRoom");
            GameHarness.Frames(2);
            Assert.EndsWith(LocalizationGeneralLogicData.GetText(10565) + ChatMsg.ColorReset, text.text);

            // The community the server gives the player brings its room.
            server.Send(CommandType.CommandCode112, s =>
            {
                s.Write(501);
                s.Write((byte)0);
                s.Write(GameFraming.Text("Night Owls", 24));
                s.Write(501);
                s.Write(GameFraming.Text("", 140));
                s.Write((short)1); s.Write((short)10001); s.Write((byte)1); s.Write((byte)1); s.Write((byte)0);
                s.Write(0); s.Write(0); s.Write(0); s.Write(0); s.Write(0); s.Write((short)0); s.Write((byte)0);
            });
            // Once the community data arrives, the client sends this request; it is answered with
            // 0 and then a member list naming 9001 "Lead".
            Assert.NotNull(server.WaitFor(CommandType.CommandCode128));
            server.Send(CommandType.CommandCode129, s => s.Write((byte)0));
            server.Send(CommandType.CommandCode132, s =>
            {
                s.Write((byte)1);
                s.Write((short)1);
                s.Write(9001);
                s.Write(GameFraming.Text("Lead", 25));
            });
            // A line of the community room while the world room is shown waits, counted on the button.
            SendLine(server, CommandType.CommandCode131, 9001, "hey team");
            Assert.True(GameHarness.FramesUntil(() => ChatGeneralLogic.GetUnreadCount() == 1));
            Assert.DoesNotContain("hey team", text.text);

            // Switching sends this command, shows the kept line in the community colour with the
            // enter text, and sets unread back to 0.
            Click(chat, "ChangeCommunityRoom");
            Assert.NotNull(server.WaitFor(CommandType.CommandCode155));
            Assert.True(GameHarness.FramesUntil(() => text.text.Contains("hey team")));
            Assert.Contains(ChatMsg.CommunityColor + "Lead: hey team" + ChatMsg.ColorReset, text.text);
            Assert.Contains(LocalizationGeneralLogicData.GetText(ChatMsg.EnterCommunityRoomTextId), text.text);
            Assert.Equal(0, ChatGeneralLogic.GetUnreadCount());

            Type(chat, "InputField", "on my way");
            Click(chat, "AddTextFromClient");
            // In the community room, own lines go out under this command rather than the world
            // room's.
            VAR_DATA_STRING sent = server.WaitFor(CommandType.CommandCode130).Body().Read(new VAR_DATA_STRING());
            Assert.Equal("on my way", System.Text.Encoding.UTF8.GetString(sent.GetData(), 0, sent.GetLength()));
            Assert.Empty(SocialSupport.Errors);
        }
    }
}
