/*
 * Builds and runs the friend top menu, made of a button scroller plus an optional chat button.
 * Awake creates the scroller prefab if no tagged scroller exists, so Start can then find it by tag
 * and fill it with buttons. Which buttons are added depends on the player's level, community
 * membership and the invite-code flags. Update refreshes the count badges on the friend-list,
 * message-box and community buttons each frame. Each Change* handler except the dialog one calls
 * Destroy to tear the menu down, then instantiates the target page, names it so Find can locate
 * it, and calls its Init.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MonoFriendTopButtonManager : MonoBehaviour
{
	public static int FRIEND_LSIT_TEXT_ID = 10071;
	public static int SEARCH_FRIEND_TEXT_ID = 10072;
	public static int MESSAGE_BOX_TEXT_ID = 10073;
	public static int SEND_MESSAGE_TEXT_ID = 10074;
	public static int INVITE_CODE_TEXT_ID = 10242;
	/// <summary>
	/// Static click counter shared by all instances; it keeps counting across reopenings of the
	/// menu.
	/// </summary>
	public static int CLICK_FRIEND_LIST = 0;
	public static int COMMUNITY_UNAVALIABLE_TEXT_ID = 10516;
	public static int JOIN_COMMUNITY_TEXT_ID = 10517;
	public static int SEARCH_COMMUNITY_TEXT_ID = 10518;
	public static int CREATE_COMMUNITY_TEXT_ID = 10519;
	public static int MY_COMMUNITY_TEXT_ID = 10520;
	public static int FBINVITE_TEXT_ID = 10641;
	private static int DIALOG_TITLE_TEXT_ID = 10470;
	private static int COMMUNITY_UNAVALIABLE_MESSAGE_TEXT_ID = 10521;
	public virtual void Awake()
	{
		// Creates the scroller only if none exists, so reopening the menu does not stack a second
		// scroller.
		if (GameObject.FindWithTag("FriendTopButtonScroller") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/FriendTopBtnScroller")).name = "FriendTopBtnScroller";
		}
	}
	public virtual void Start()
	{
		if (GameObject.FindWithTag("FriendTopButtonScroller") != null)
		{
			MonoTopButtonScroller scroller = (MonoTopButtonScroller)GameObject.FindWithTag("FriendTopButtonScroller").GetComponent(typeof(MonoTopButtonScroller));
			// A player whose level is at least this threshold and who has a community gets the
			// MyCommunity button, added before the friend buttons.
			if(PlayerGeneralLogicV2.GetExpLevel() >= CommunityGeneralLogicData.DefaultPageSize)
			{
				if(CommunityGeneralLogic.HasCommunity()) {
					scroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToMyCommunity), "MenusV2/Community/TopIcons/MyCommunity", MY_COMMUNITY_TEXT_ID, "MyCommunity", TopButton.HeaderFlashLoop));
				}
			}
			scroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToFriendListMenu), "MenusV2/Friend/TopIcons/FriendList", FRIEND_LSIT_TEXT_ID, "FriendList", TopButton.FlashRepeatCount));
			scroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToSearchFriend), "MenusV2/Friend/TopIcons/SearchFriend", SEARCH_FRIEND_TEXT_ID, "SearchFriend", TopButton.FlashRepeatCount));
			scroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToMessageBox), "MenusV2/Friend/TopIcons/MessageBox", MESSAGE_BOX_TEXT_ID, "MessageBox", TopButton.FlashRepeatCount));
			scroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToSendMessage), "MenusV2/Friend/TopIcons/SendMessage", SEND_MESSAGE_TEXT_ID, "SendMessage", TopButton.FlashRepeatCount));
			
			// The invite-code button needs both the feature flag and server availability.
			if(SPGeneralLogic.IsInviteCodeEnabled() && ServerGeneralLogic.IsInviteCodeAvailable())
			{
				scroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToInviteCode), "MenusV2/Friend/TopIcons/InviteCode", INVITE_CODE_TEXT_ID, "InviteCode", TopButton.FlashRepeatCount)); 
			}
			
			// Below the level threshold, a button also named "MyCommunity" only opens an
			// "unavailable" dialog. At or above the threshold, join, search and create buttons
			// appear only for players without a community. Players with a community get nothing
			// more here, because their button was added above.
			if(PlayerGeneralLogicV2.GetExpLevel() < CommunityGeneralLogicData.DefaultPageSize)
			{
				scroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToCommunityUnavaliable), "MenusV2/Community/TopIcons/MyCommunity", COMMUNITY_UNAVALIABLE_TEXT_ID, "MyCommunity", TopButton.HeaderFlashOnce));
			}
			else
			{
				if(!CommunityGeneralLogic.HasCommunity())
				{
					scroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToJoinCommunity), "MenusV2/Community/TopIcons/JoinCommunity", JOIN_COMMUNITY_TEXT_ID, "JoinCommunity", TopButton.HeaderFlashLoop));
					scroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToSearchCommunity), "MenusV2/Community/TopIcons/SearchCommunity", SEARCH_COMMUNITY_TEXT_ID, "SearchCommunity", TopButton.HeaderFlashLoop));
					scroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToCreateCommunity), "MenusV2/Community/TopIcons/CreateCommunity", CREATE_COMMUNITY_TEXT_ID, "CreateCommunity", TopButton.HeaderFlashLoop));
				}
			}
		}
		// Removes any existing tagged chat button before a new one may be created, so a chat
		// button from an earlier menu is not kept.
		if (GameObject.FindWithTag("ChatButton") != null)
		{
			UnityEngine.Object.Destroy(GameObject.FindWithTag("ChatButton"));
		}
		
		if(SPGeneralLogic.IsChatEnabled()) {
			UnityEngine.Object chatButton = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/ChatButton"));
		}
	}
	public virtual void Update()
	{
		// Badge updates pause while any of these dialogs is shown, including the one opened by
		// ChangeToCommunityUnavaliable.
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("GeneralSingleButtonDialog") != null || GameObject.FindWithTag("GeneralDoubleButtonDialog") != null)
		{
			return;
		}
		GameObject scroller = GameObject.FindWithTag("FriendTopButtonScroller");
		if (scroller != null)
		{
			// Badges use the non-blue background and show the count up to 9; 10 or more shows "N".
			// For example, 7 shows "7" and 12 shows "N".
			int numPending = FriendGeneralLogicV2.CountFlaggedFriends();
			if (numPending > 0)
			{
				scroller.transform.Find("FriendList/AttentionMark").localScale = Vector3.one;
				scroller.transform.Find("FriendList/AttentionMark/AttentionBGBlue").localScale = Vector3.zero;
				scroller.transform.Find("FriendList/AttentionMark/AttentionBG").localScale = Vector3.one;
				CommonMenuUIData.SetTextWithFont(scroller.transform.Find("FriendList/AttentionMark/AttentionText"), numPending >= 10 ? "N" : ("" + numPending), CommonMenuUIData.ColorGrayMedium, false);
			}
			else
			{
				scroller.transform.Find("FriendList/AttentionMark").localScale = Vector3.zero;
			}

			int numNotification = FriendGeneralLogicV2.CountUnreadNotifications();
			int numChat = FriendGeneralLogicV2.CountUnreadReminders();
			// Unread reminders take priority over notifications. With 2 reminders and 5
			// notifications, the blue badge shows "2". Only when reminders are 0 does the normal
			// badge show the notification count.
			if (numNotification == 0 && numChat == 0)
			{
				scroller.transform.Find("MessageBox/AttentionMark").localScale = Vector3.zero;
			}
			else if (numChat > 0)
			{
				scroller.transform.Find("MessageBox/AttentionMark").localScale = Vector3.one;
				scroller.transform.Find("MessageBox/AttentionMark/AttentionBGBlue").localScale = Vector3.one;
				scroller.transform.Find("MessageBox/AttentionMark/AttentionBG").localScale = Vector3.zero;
				CommonMenuUIData.SetTextWithFont(scroller.transform.Find("MessageBox/AttentionMark/AttentionText"), numChat >= 10 ? "N" : ("" + numChat), CommonMenuUIData.ColorWhite, false);
			}
			else
			{
				scroller.transform.Find("MessageBox/AttentionMark").localScale = Vector3.one;
				scroller.transform.Find("MessageBox/AttentionMark/AttentionBGBlue").localScale = Vector3.zero;
				scroller.transform.Find("MessageBox/AttentionMark/AttentionBG").localScale = Vector3.one;
				CommonMenuUIData.SetTextWithFont(scroller.transform.Find("MessageBox/AttentionMark/AttentionText"), numNotification >= 10 ? "N" : ("" + numNotification), CommonMenuUIData.ColorGrayMedium, false);
			}
			// Both the real and the "unavailable" community buttons are named "MyCommunity", so
			// this lookup matches either one.
			if(scroller.transform.Find("MyCommunity") != null)
			{
				int requests = CommunityGeneralLogic.CountPendingRequests();
				if(requests > 0) {
					scroller.transform.Find("MyCommunity/AttentionMark").localScale = Vector3.one;
					scroller.transform.Find("MyCommunity/AttentionMark/AttentionBGBlue").localScale = Vector3.one;
					scroller.transform.Find("MyCommunity/AttentionMark/AttentionBG").localScale = Vector3.zero;
					CommonMenuUIData.SetTextWithFont(scroller.transform.Find("MyCommunity/AttentionMark/AttentionText"), requests >= 10 ? "N" : ("" + requests), CommonMenuUIData.ColorWhite, false);
				}
				else {
					scroller.transform.Find("MyCommunity/AttentionMark").localScale = Vector3.zero;
				}
			}
		}
	}
	public virtual void ChangeToFriendListMenu()
	{
		// Destroy removes the scroller, the chat button and this menu. Unity destroys objects at
		// the end of the frame, so the rest of this method still runs.
		Destroy();
		// Only even counts send the request. The first click gives 1 and sends nothing; the second
		// gives 2 and sends a player-meta request with id 0.
		CLICK_FRIEND_LIST++;
		if (CLICK_FRIEND_LIST % 2 == 0)
		{
			GetPlayerMetaWritePacket packet = new GetPlayerMetaWritePacket(0);
			bool sent = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		}
		if (GameObject.Find("FriendBoxPageManager") == null)
		{
			// The name is set so the Find call on the next line can locate the new object; Init
			// then opens the box in direct-view mode.
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendBoxPageManager")).name = "FriendBoxPageManager";
			((MonoFriendBoxPageManager)GameObject.Find("FriendBoxPageManager").GetComponent(typeof(MonoFriendBoxPageManager))).Init(MonoFriendBoxPageManager.DIRECTLY_VIEW_BOX);
		}
	}
	public virtual void ChangeToSearchFriend()
	{
		Destroy();
		if (GameObject.Find("FriendSearchPageManager") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendSearchPageManager")).name = "FriendSearchPageManager";
			((MonoFriendSearchPageManager)GameObject.Find("FriendSearchPageManager").GetComponent(typeof(MonoFriendSearchPageManager))).Init(MonoFriendSearchPageManager.FROM_TOP_TO_FRIEND_SEARCH, "");
		}
	}
	public virtual void ChangeToMessageBox()
	{
		Destroy();
		if (GameObject.Find("NotificationBoxPageManager") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/NotificationBoxPageManager")).name = "NotificationBoxPageManager";
			((MonoNotificationBoxPageManager)GameObject.Find("NotificationBoxPageManager").GetComponent(typeof(MonoNotificationBoxPageManager))).Init();
		}
	}
	public virtual void ChangeToSendMessage()
	{
		Destroy();
		if (GameObject.Find("FriendBoxPageManager") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendBoxPageManager")).name = "FriendBoxPageManager";
			((MonoFriendBoxPageManager)GameObject.Find("FriendBoxPageManager").GetComponent(typeof(MonoFriendBoxPageManager))).Init(MonoFriendBoxPageManager.SEND_MSG_BOX);
		}
	}
	public virtual void ChangeToInviteCode()
	{
		Destroy();
		if (GameObject.Find("InviteCodePageManager") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/InviteCodePageManager")).name = "InviteCodePageManager";
			((MonoInviteCodePageManager)GameObject.Find("InviteCodePageManager").GetComponent(typeof(MonoInviteCodePageManager))).Init(MonoInviteCodePageManager.FROM_FRIEND_TOP_PAGE);
		}
	}
	public virtual void ChangeToCommunityUnavaliable()
	{
		// This handler does not tear the menu down. It only opens a dialog if none is shown, and
		// Update pauses badge updates while the dialog is present.
		if (GameObject.FindWithTag("GeneralSingleButtonDialog") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name = "GeneralSingleButtonDialog";
			((MonoGeneralSingleButtonDialog)GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog))).Init(DIALOG_TITLE_TEXT_ID, COMMUNITY_UNAVALIABLE_MESSAGE_TEXT_ID, null);
		}
	}
	public virtual void ChangeToJoinCommunity()
	{
		Destroy();
		if (GameObject.Find("JoinCommunityBoxPageManager") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/JoinCommunityBoxPageManager")).name = "JoinCommunityBoxPageManager";
			((MonoJoinCommunityBoxPageManager)GameObject.Find("JoinCommunityBoxPageManager").GetComponent(typeof(MonoJoinCommunityBoxPageManager))).Init();
		}
	}
	public virtual void ChangeToSearchCommunity()
	{
		Destroy();
		if (GameObject.Find("SearchCommunityPageManager") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/SearchCommunityPageManager")).name = "SearchCommunityPageManager";
			((MonoSearchCommunityPageManager)GameObject.Find("SearchCommunityPageManager").GetComponent(typeof(MonoSearchCommunityPageManager))).Init();
		}
	}
	public virtual void ChangeToCreateCommunity()
	{
		Destroy();
		// This page is looked up by tag rather than by name, so its prefab must carry that tag or
		// the Init call below will fail.
		if (GameObject.FindWithTag("SetupCommunityPageManger") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/SetupCommunityPageManger")).name = "SetupCommunityPageManger";
			((MonoSetupCommunityPageManger)GameObject.FindWithTag("SetupCommunityPageManger").GetComponent(typeof(MonoSetupCommunityPageManger))).Init(MonoSetupCommunityPageManger.FROM_FRIEND_TOP_PAGE, null, null);
		}
	}
	public virtual void ChangeToMyCommunity()
	{
		Destroy();
		if (GameObject.FindWithTag("MyCommunityPageManager") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/MyCommunityPageManager")).name = "MyCommunityPageManager";
			((MonoMyCommunityPageManager)GameObject.FindWithTag("MyCommunityPageManager").GetComponent(typeof(MonoMyCommunityPageManager))).Init();
		}
		// The search by community ID is sent even when the page already existed, so the page data
		// is requested again on every tap.
		SearchCommunityWritePacket packet = new SearchCommunityWritePacket(CommunityGeneralLogic.GetCommunityId(), SearchCommunityWritePacket.SearchById);
		bool sent = MonoNetworkManagerV2.GetInstance().SendPack(packet);
	}
	public virtual void ChangeToFBInvite()
	{
		// Hands the invite over to the account manager. Unlike the other handlers, this one does
		// not tear down the menu.
		TheBaseAccountManager.GetInstance().InviteFacebookFriends();
	}
	public virtual void Destroy()
	{
		// Each object is looked up by tag and destroyed only if one is found, so calling this when
		// they are already gone is harmless.
		if (GameObject.FindWithTag("FriendTopButtonScroller") != null)
		{
			UnityEngine.Object.Destroy(GameObject.FindWithTag("FriendTopButtonScroller"));
		}
		if (GameObject.FindWithTag("ChatButton") != null)
		{
			UnityEngine.Object.Destroy(GameObject.FindWithTag("ChatButton"));
		}
		UnityEngine.Object.Destroy(gameObject);
	}
}
