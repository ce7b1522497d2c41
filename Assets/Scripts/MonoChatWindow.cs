/*
 * Drives a chat panel with a world channel of numbered rooms and a community channel, whose state
 * lives in ChatGeneralLogic. Buttons call ChangeRoom, ChangeCommunityRoom, RefreshRoomInputField
 * and AddTextFromClient; a world room change is only sent as a join request, and Update finishes
 * it once RequestStatusManager reports it done or refused, setting the request idle again. Each
 * frame Update also drains unread messages into the text window and refreshes the community
 * button's unread mark. Most feedback reaches the text window through Show methods run by name
 * with Invoke, so renaming one breaks its callers without a compile error.
 */
using UnityEngine;

[System.Serializable]
public class MonoChatWindow : MonoBehaviour {
    /// <summary>
    /// Localization text ids passed to LocalizationGeneralLogicData.GetText for the fixed labels
    /// and for the hints written into the text window.
    /// </summary>
    static private int 
        CHOOSE_ROOM_HINT = 10231,                                              //id for message choose a room hint
        ROOM_FULL = 10232,                                                     //id for message room full
        ALREADY_IN_ROOM = 10240,                                               //id for message already in room
        CHAT_TOO_OFTEN = 10447,                                                //id for message chat too often
        ROOM_LABEL = 10526,                                                    //id for message of room label
        CHANGE_ROOM_BUTTON_LABEL = 10527,                                      //id for message of change room button label
        COMMUNITY_ROOM_BUTTON_LABEL = 10608,                                   //id for message of community room button label
        INPUT_FIELD_MESSAGE = 10528,                                           //id for message of input field
        ENTER_COMMUNITY_ROOM_FAIL = 10564,                                     //id for message of enter community room fail
        COMMUNITY_ROOM_REQUIREMENT = 10565,                                    //id for message of need level to enter community room
		CHAT_LEVEL_LACK = 10577;                                               //id for message of level lack of OR+ to chat
	
    /// <summary>
    /// Starts reading from message index 0, fills the room field with the current target and
    /// localizes the fixed labels; the community button is enabled only outside the community
    /// channel.
    /// </summary>
    public virtual void Awake() {                                                                                              //awake function
        ChatGeneralLogic.SetReadIndex(0);
        ((UIInput)((transform.Find("UI Root (2D)/Camera/Anchor/Panel/RoomInputField") as Transform).GetComponent(typeof(UIInput)) as UIInput)).value = "" + ChatGeneralLogic.GetCurrentTarget();
        ((UILabel)((transform.Find("UI Root (2D)/Camera/Anchor/Panel/RoomInputField/RoomLabel") as Transform).GetComponent(typeof(UILabel)) as UILabel)).text = LocalizationGeneralLogicData.GetText(ROOM_LABEL);
        ((UILabel)((transform.Find("UI Root (2D)/Camera/Anchor/Panel/ChangeRoomButton/Label") as Transform).GetComponent(typeof(UILabel)) as UILabel)).text = LocalizationGeneralLogicData.GetText(CHANGE_ROOM_BUTTON_LABEL);
        ((UILabel)((transform.Find("UI Root (2D)/Camera/Anchor/Panel/ChangeCommunityRoomButton/Label") as Transform).GetComponent(typeof(UILabel)) as UILabel)).text = LocalizationGeneralLogicData.GetText(COMMUNITY_ROOM_BUTTON_LABEL);
        ((UILabel)((transform.Find("UI Root (2D)/Camera/Anchor/Panel/InputField/Label") as Transform).GetComponent(typeof(UILabel)) as UILabel)).text = LocalizationGeneralLogicData.GetText(INPUT_FIELD_MESSAGE);
        ((UIImageButton)((transform.Find("UI Root (2D)/Camera/Anchor/Panel/ChangeCommunityRoomButton") as Transform).GetComponent(typeof(UIImageButton)) as UIImageButton)).isEnabled = ChatGeneralLogic.GetCurrentChannel() != ChatGeneralLogic.CommunityChannel;

        // Every UILabel and UIFont under the window gets the default font, so any child label, not
        // only those set above, uses it.
        Font f = CommonMenuUIData.GetDefaultFont();
        Component[] labels = (transform as Transform).GetComponentsInChildren(typeof(UILabel));
        foreach (Component l in labels)
            (l as UILabel).trueTypeFont = f;
        Component[] fonts = (transform as Transform).GetComponentsInChildren(typeof(UIFont));
        foreach (Component fo in fonts)
            (fo as UIFont).dynamicFont = f;
    }

    public virtual void Update() {
        // Drains unread messages into the text window each frame, run by name through Invoke.
        Invoke("UpdateTextWindow", 0);
        ChatGeneralLogic.MarkUnread();

        int attentionCount = ChatGeneralLogic.GetUnreadCount();
        Transform tmp = transform.Find("UI Root (2D)/Camera/Anchor/Panel/ChangeCommunityRoomButton/AttentionMark");
        // The mark is hidden with a zero scale while in the community channel or when nothing is
        // unread.
        if (ChatGeneralLogic.GetCurrentChannel() == ChatGeneralLogic.CommunityChannel || attentionCount == 0)
            tmp.localScale = Vector3.zero;
        else {
            tmp.localScale = new Vector3(1, 1, 1);
            // Counts below 10 show as digits and 10 or more as "N", so 3 shows "3" and 12 shows
            // "N".
            CommonMenuUIData.SetTextWithFont(tmp.Find("AttentionText"), "" + (attentionCount >= 10 ? "N" : ("" + attentionCount)), CommonMenuUIData.ColorWhite, false);
        }

        // A finished world-room join is handled once: setting the request idle first keeps later
        // frames from seeing it again, and the room field is rewritten to the current target
        // whether the join succeeded or was refused.
        if (RequestStatusManager.IsDone(RequestStatusManager.JoinChatRoomRequest)) {
            RequestStatusManager.SetIdle(RequestStatusManager.JoinChatRoomRequest);
            if (ChatGeneralLogic.GetCurrentChannel() == ChatGeneralLogic.WorldChannel) {
                // The value stored with the request selects the feedback; only ExtraChannelFour
                // counts as entering a normal room here.
                int id = RequestStatusManager.GetValue(RequestStatusManager.JoinChatRoomRequest);
                // On this joined value the window shows the normal room entered and the community
                // button is enabled again.
                if (id == ChatGeneralLogic.ExtraChannelFour) {
                    Invoke("ShowEnterNormalRoom", 0);
                    ((UIImageButton)((transform.Find("UI Root (2D)/Camera/Anchor/Panel/ChangeCommunityRoomButton") as Transform).GetComponent(typeof(UIImageButton)) as UIImageButton)).isEnabled = true;
                }
            }
            ((UIInput)((transform.Find("UI Root (2D)/Camera/Anchor/Panel/RoomInputField") as Transform).GetComponent(typeof(UIInput)) as UIInput)).value = "" + ChatGeneralLogic.GetCurrentTarget();
        }
        else if (RequestStatusManager.IsRefused(RequestStatusManager.JoinChatRoomRequest)) {
            RequestStatusManager.SetIdle(RequestStatusManager.JoinChatRoomRequest);
            if (ChatGeneralLogic.GetCurrentChannel() == ChatGeneralLogic.WorldChannel) {
                int id = RequestStatusManager.GetValue(RequestStatusManager.JoinChatRoomRequest);
                // A refused join's value picks the hint: SpareCounter gives the choose-room hint,
                // ExtraChannelOne room full, ExtraChannelTwo already in room; any other value only
                // resets the room field.
                if (id == ChatGeneralLogic.SpareCounter)
                    Invoke("ShowChooseRoomHint", 0);
                else if (id == ChatGeneralLogic.ExtraChannelOne)
                    Invoke("ShowRoomFull", 0);
                else if (id == ChatGeneralLogic.ExtraChannelTwo)
                    Invoke("ShowAlreadyInRoom", 0);
            }
            ((UIInput)((transform.Find("UI Root (2D)/Camera/Anchor/Panel/RoomInputField") as Transform).GetComponent(typeof(UIInput)) as UIInput)).value = "" + ChatGeneralLogic.GetCurrentTarget();
        }

        // Community join results are handled the same way, but a success is acted on only while
        // the current channel is the community channel.
        if (RequestStatusManager.IsDone(RequestStatusManager.JoinCommunityChatRoomRequest)) {
            RequestStatusManager.SetIdle(RequestStatusManager.JoinCommunityChatRoomRequest);
            if (ChatGeneralLogic.GetCurrentChannel() == ChatGeneralLogic.CommunityChannel) {
                int id = RequestStatusManager.GetValue(RequestStatusManager.JoinCommunityChatRoomRequest);
                if (id == ChatGeneralLogic.ExtraChannelFive) {
                    // The pending flag makes LoadHistory run once even if ChangeCommunityRoom
                    // already started it.
                    if (!ChatGeneralLogic.IsHistoryPending()) {
                        ChatGeneralLogic.LoadHistory();
                        ChatGeneralLogic.SetHistoryPending(true);
                    }
                    Invoke("ShowEnterCommunityRoom", 0);
                    ((UIImageButton)((transform.Find("UI Root (2D)/Camera/Anchor/Panel/ChangeCommunityRoomButton") as Transform).GetComponent(typeof(UIImageButton)) as UIImageButton)).isEnabled = false;
                }
            }
        }
        else if (RequestStatusManager.IsRefused(RequestStatusManager.JoinCommunityChatRoomRequest)) {
            RequestStatusManager.SetIdle(RequestStatusManager.JoinCommunityChatRoomRequest);
            // Unlike the done branch, a refusal reads the value in any channel; only the
            // already-in-room hint also needs the community channel.
            int id = RequestStatusManager.GetValue(RequestStatusManager.JoinCommunityChatRoomRequest);
            if (id == ChatGeneralLogic.ExtraChannelSix)
                Invoke("ShowEnterCommunityRoomFail", 0);
            else if (id == ChatGeneralLogic.ExtraChannelThree)
                if (ChatGeneralLogic.GetCurrentChannel() == ChatGeneralLogic.CommunityChannel)
                    Invoke("ShowAlreadyInRoom", 0);
        }
    }

    /// <summary>
    /// Symbols are stripped from the message but not from the prefix, so the colour tag in pre
    /// still applies until ColorReset ends it.
    /// </summary>
    private void AddText(string msg, string pre) {                                                                              
        msg = NGUIText.StripSymbols(msg);
        ((UITextList)((transform.Find("UI Root (2D)/Camera/Anchor/Panel/TextWindow") as Transform).GetComponent(typeof(UITextList)) as UITextList)).Add(pre + msg + ChatMsg.ColorReset);
    }
    
    /// <summary>
    /// Sends the typed text to the current channel. It returns silently while that channel's join
    /// request is not idle; &amp;&amp; binds tighter than ||, so each channel checks only its own
    /// request.
    /// </summary>
    public virtual void AddTextFromClient() {                                                                                    
        if (ChatGeneralLogic.GetCurrentChannel() == ChatGeneralLogic.WorldChannel && !RequestStatusManager.IsIdle(RequestStatusManager.JoinChatRoomRequest) ||          //can't chat if room is not available
            ChatGeneralLogic.GetCurrentChannel() == ChatGeneralLogic.CommunityChannel && !RequestStatusManager.IsIdle(RequestStatusManager.JoinCommunityChatRoomRequest))  //can't chat if room is not available
            return;
        
        // The level check comes before the rate check, so a player below
        // ChatGeneralLogic.MaxRetries sees only the level message.
        if (PlayerGeneralLogicV2.GetExpLevel() < ChatGeneralLogic.MaxRetries) {
            Invoke("ShowChatLevelLack", 0);
        } else if (ChatGeneralLogic.IsTooSoonToSend())
            Invoke ("ShowChatTooOften", 0);
        else {
            string msg = ((UIInput)((transform.Find("UI Root (2D)/Camera/Anchor/Panel/InputField") as Transform).GetComponent(typeof(UIInput)) as UIInput)).value;
            // A non-empty message is added to the local log as the player's own before it is sent,
            // and its send time is then recorded; the field is cleared and the sound played even
            // when nothing was sent.
            if (!string.IsNullOrEmpty(msg)) {
                ChatGeneralLogic.AddMessage(ChatMsg.OwnPlayerKind, 0, msg);
                ChatGeneralLogic.SendChatMessage(msg);
                ChatGeneralLogic.RecordSendTime(System.DateTime.Now);
            }
            ((UIInput)((transform.Find("UI Root (2D)/Camera/Anchor/Panel/InputField") as Transform).GetComponent(typeof(UIInput)) as UIInput)).value = "";
            Invoke("PlaySound", 0);
        }
    }

    /// <summary>
    /// Normalises the room field without joining: text that parses is clamped between
    /// DefaultChannelKind and MaxLimit, with the hint shown only when clamping changed it; text
    /// that fails to parse, an empty field included, becomes 1 with the hint.
    /// </summary>
    public virtual void RefreshRoomInputField() {                                                                                 //function for refresh input field
        if (!RequestStatusManager.IsIdle(RequestStatusManager.JoinChatRoomRequest))            //can't chat if room is not available
            return;
        int i;
        if (int.TryParse(((UIInput)((transform.Find("UI Root (2D)/Camera/Anchor/Panel/RoomInputField") as Transform).GetComponent(typeof(UIInput)) as UIInput)).value, out i)) {
            int tmp = i;
            // Min then Max, so a value above MaxLimit becomes MaxLimit and one below
            // DefaultChannelKind becomes DefaultChannelKind; a value already in range is kept and
            // shows no hint.
            i = Mathf.Min(i, ChatGeneralLogic.MaxLimit);
            i = Mathf.Max(i, ChatGeneralLogic.DefaultChannelKind);
            if (tmp != i)
                Invoke("ShowChooseRoomHint", 0);
        }
        else {
            i = 1;
            Invoke("ShowChooseRoomHint", 0);
        }
        ((UIInput)((transform.Find("UI Root (2D)/Camera/Anchor/Panel/RoomInputField") as Transform).GetComponent(typeof(UIInput)) as UIInput)).value = "" + i;
        Invoke("PlaySound", 0);
    }

    /// <summary>
    /// Uses the same clamping as RefreshRoomInputField but shows no hint, and unparsable text means
    /// room 1.
    /// </summary>
    public virtual void ChangeRoom() {
        if (!RequestStatusManager.IsIdle(RequestStatusManager.JoinChatRoomRequest))            //can't chat if room is not available
            return;
        
        int r;
        if (int.TryParse(((UIInput)((transform.Find("UI Root (2D)/Camera/Anchor/Panel/RoomInputField") as Transform).GetComponent(typeof(UIInput)) as UIInput)).value, out r)) {
            r = Mathf.Min(r, ChatGeneralLogic.MaxLimit);
            r = Mathf.Max(r, ChatGeneralLogic.DefaultChannelKind);
        }
        else r = 1;
        
        // A different room sends a join request that Update handles later; the same room in the
        // world channel only gets the already-in-room hint; the same room while in the community
        // channel switches back to the world channel locally, with no request.
        if (r != ChatGeneralLogic.GetCurrentTarget())
            RequestStatusManager.SendJoinChatRoom(r);
        else if (ChatGeneralLogic.GetCurrentChannel() == ChatGeneralLogic.WorldChannel)
            Invoke("ShowAlreadyInRoom", 0);
        else {
            ((UITextList)((transform.Find("UI Root (2D)/Camera/Anchor/Panel/TextWindow") as Transform).GetComponent(typeof(UITextList)) as UITextList)).Clear();
            // The window is cleared first and the read index reset to 0, so UpdateTextWindow
            // refills it from index 0 after the channel switch.
            ChatGeneralLogic.SetChannel(ChatGeneralLogic.WorldChannel);
            ChatGeneralLogic.SetReadIndex(0);
            Invoke("UpdateTextWindow", 0);
            Invoke("ShowEnterNormalRoom", 0);
            ((UIImageButton)((transform.Find("UI Root (2D)/Camera/Anchor/Panel/ChangeCommunityRoomButton") as Transform).GetComponent(typeof(UIImageButton)) as UIImageButton)).isEnabled = true;
        }
        Invoke("PlaySound", 0);
    }
    /// <summary>
    /// Switches to the community channel locally; no join request is sent here. Players without a
    /// community, or already in its channel, only get a hint.
    /// </summary>
    public virtual void ChangeCommunityRoom() {
        if (!RequestStatusManager.IsIdle(RequestStatusManager.JoinCommunityChatRoomRequest))            //can't chat if room is not available
            return;
        
        if (!CommunityGeneralLogic.hasOneCommunity())                                               //check whether player has community
            Invoke("ShowOnlyHasCommunityCanEnter", 0);
        else if (ChatGeneralLogic.GetCurrentChannel() == ChatGeneralLogic.CommunityChannel)              //check whether already in room community
            Invoke("ShowAlreadyInRoom", 0);
        else {
            // History is requested once, guarded by the same pending flag that Update checks on a
            // community join.
            if (!ChatGeneralLogic.IsHistoryPending()) {
                ChatGeneralLogic.LoadHistory();
                ChatGeneralLogic.SetHistoryPending(true);
            }
            ((UITextList)((transform.Find("UI Root (2D)/Camera/Anchor/Panel/TextWindow") as Transform).GetComponent(typeof(UITextList)) as UITextList)).Clear();
            ChatGeneralLogic.SetChannel(ChatGeneralLogic.CommunityChannel);
            ChatGeneralLogic.SetReadIndex(0);
            Invoke("UpdateTextWindow", 0);
            Invoke("ShowEnterCommunityRoom", 0);
            ((UIImageButton)((transform.Find("UI Root (2D)/Camera/Anchor/Panel/ChangeCommunityRoomButton") as Transform).GetComponent(typeof(UIImageButton)) as UIImageButton)).isEnabled = false;
        }
        Invoke("PlaySound", 0);
    }

    /// <summary>
    /// Destroys the window only when the panel's tween leaves it at local y -600; a tween ending at
    /// any other y keeps it alive.
    /// </summary>
    public virtual void HandleTweenEnd() {
        if (transform.Find("UI Root (2D)/Camera/Anchor/Panel").localPosition.y == -600)
            GameObject.Destroy(gameObject);
    }

    private void UpdateTextWindow() {
        // Takes messages until NextUnreadMessage returns null, so one call adds every pending
        // message in order.
        for (ChatMsg t = ChatGeneralLogic.NextUnreadMessage(); t != null; t = ChatGeneralLogic.NextUnreadMessage())               //add all chat messages into text window until becomes empty
            AddText(t.GetText(), t.GetColorTag());
    }

    public virtual void ShowChooseRoomHint() {                                                                                 //show a hint in textwindow about choosing a proper room
        AddText(LocalizationGeneralLogicData.GetText(CHOOSE_ROOM_HINT), ChatMsg.SystemColor);
    }

    public virtual void ShowRoomFull() {                                                                                       //show room full message in textwindow
        AddText(LocalizationGeneralLogicData.GetText(ROOM_FULL), ChatMsg.LinkColor);
    }

    public virtual void ShowAlreadyInRoom() {                                                                                  //show player had already been in that room in textwindow
        AddText(LocalizationGeneralLogicData.GetText(ALREADY_IN_ROOM), ChatMsg.SystemColor);
    }

    public virtual void ShowChatTooOften() {                                                                                   //show the player had chat too often in textwindow
        AddText(LocalizationGeneralLogicData.GetText(CHAT_TOO_OFTEN), ChatMsg.SystemColor);
    }
	
	/// <summary>
	/// Fills the level-lack text: every "#1" is replaced by ChatGeneralLogic.MaxRetries, the same
	/// value AddTextFromClient compares the player's level with.
	/// </summary>
	public virtual void ShowChatLevelLack()
	{	string temp=LocalizationGeneralLogicData.GetText(CHAT_LEVEL_LACK);
		System.Text.RegularExpressions.Regex regbtn1=new System.Text.RegularExpressions.Regex(@"#1");
		
        if(regbtn1.IsMatch(temp))
			temp=regbtn1.Replace(temp,""+ChatGeneralLogic.MaxRetries);
		AddText(temp,ChatMsg.SystemColor);								
    }

    public virtual void ShowEnterCommunityRoomFail() {                                                                         //show player can not enter community room because of insufficient data
        AddText(LocalizationGeneralLogicData.GetText(ENTER_COMMUNITY_ROOM_FAIL), ChatMsg.LinkColor);
    }

    public virtual void ShowOnlyHasCommunityCanEnter() {                                                                       //show player can not enter community room because of not join any community
        AddText(LocalizationGeneralLogicData.GetText(COMMUNITY_ROOM_REQUIREMENT), ChatMsg.LinkColor);
    }

    public virtual void ShowEnterNormalRoom() {                                                                                //show the message of entering normal room in text window
        // Builds a notice message for the player's id with empty text only to use its GetText and
        // GetColorTag formatting.
        ChatMsg t = new ChatMsg(ChatMsg.WorldNoticeKind, PlayerGeneralLogicV2.GetUserId(), "");
        AddText(t.GetText(), t.GetColorTag());
    }

    public virtual void ShowEnterCommunityRoom() {                                                                             //show the message of entering community room in text window
        ChatMsg t = new ChatMsg(ChatMsg.CommunityNoticeKind, PlayerGeneralLogicV2.GetUserId(), "");
        AddText(t.GetText(), t.GetColorTag());
    }

    /// <summary>
    /// Plays a UI click sound through the main menu tab's audio manager; it is skipped when no
    /// object tagged MainMenuTab exists.
    /// </summary>
    public virtual void PlaySound() {                                                                                          //function for playing sound
        if (GameObject.FindWithTag("MainMenuTab"))
            ((MonoMainMenuTab)(GameObject.FindWithTag("MainMenuTab") as GameObject).GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
    }
}
