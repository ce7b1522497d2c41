/*
 * Shows one notification as a tappable row and carries out the answers to it. The constructor
 * instantiates the row prefab and fills its icon, name, body and time from the NotificationItemV2.
 * Friend requests and mkh-type notifications get a pair of buttons wired to the accept and reject
 * handlers, while every other type hides both buttons. OnClick handles taps on the row: inside the
 * touch area it opens the sender's detail or asks the server for that sender, and elsewhere on a
 * buttonless row it opens the message. Each answer handler sends its packet, drops the
 * notification from FriendGeneralLogicV2 at once and refreshes the notification box page if it is
 * open.
 */
using UnityEngine;
using System;
using Combat;

/// <summary>
/// Notification frame.
/// </summary>
[System.Serializable]
public class NotificationFrame : SimpleRectButtonBase, IPlayerRef
{
	private GameObject _frameView;
	
	private NotificationItemV2 _notifiBase;

	private GeneralShortFunctionButton _leftButton;
	private GeneralShortFunctionButton _rightButton;
	

	
	private static float LEFT;
	private static float HEIGHT;
	private static float WIDTH;
	/// <summary>
	/// Shared by every frame and loaded on first use by SetIconImage.
	/// </summary>
	private static Texture2D ADMIN_ICON;
	private static int BODY_TXT_ID = 10094;
	private static int TIME_TXT_ID = 10095;
	private static int SYS_MSG_HEADER_TXT_ID = 10096;
	private static int ACCEPT_BUTTON_TEXT_ID = 10197;
	private static int IGNORE_BUTTON_TEXT_ID = 10515;
	private static int WIDTH_OF_FRAME = 786;
	private static int HEIGHT_OF_FRAME = 112;

	private static int FRAME_HEIGHT = 135;
	private static float TOP = 0.4f;

	/// <summary>
	/// Builds the entry of one notification: sender icon and name, the start of its text and how
	/// long ago it came. Friend and community join requests also get accept and ignore buttons.
	/// </summary>
	public NotificationFrame(NotificationItemV2 notification) : base(null, null, WIDTH_OF_FRAME, HEIGHT_OF_FRAME)
	{
		_notifiBase = notification;
		_frameView = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/NotificationFrame"));
		_frameView.name = GetName();
		// A sender id of -1 marks a system message, which gets the admin icon and a localized
		// header in place of a sender name.
		SetIconImage(_notifiBase.GetSenderId() == -1 ? -1 : _notifiBase.GetAvatarIndex());
		if (_notifiBase.GetSenderId() == -1)
			CommonMenuUIData.SetTextById(_frameView.transform.Find("NameText"), SYS_MSG_HEADER_TXT_ID, CommonMenuUIData.ColorOrange, true);
		else
			CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("NameText"), _notifiBase.GetSenderName(), CommonMenuUIData.ColorOrange, true);
		CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("BodyText"), LocalizationGeneralLogicData.GetText(BODY_TXT_ID) + _notifiBase.GetShortText(), CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("TimeText"), LocalizationGeneralLogicData.GetText(TIME_TXT_ID) + _notifiBase.GetTimeAgoText(), CommonMenuUIData.ColorGrayMedium, true);
		// Only these two message types get buttons. _leftButton stays null for all others, and
		// that null is what the branch below and OnClick test to tell a buttonless row.
		if (_notifiBase.GetMessageType() == QueryNotificationListReadPacket.FriendNotificationType)
		{
			_leftButton = new GeneralShortFunctionButton(_frameView.transform.Find("LeftButton"), new CompilerGenerated.ButtonCallback(AcceptFriendRequest));
			_rightButton = new GeneralShortFunctionButton(_frameView.transform.Find("RightButton"), new CompilerGenerated.ButtonCallback(RejectFriendRequest));
		}
		else if (_notifiBase.GetMessageType() == QueryNotificationListReadPacket.mkh)
		{
			_leftButton = new GeneralShortFunctionButton(_frameView.transform.Find("LeftButton"), new CompilerGenerated.ButtonCallback(AcceptCommunityJoin));
			_rightButton = new GeneralShortFunctionButton(_frameView.transform.Find("RightButton"), new CompilerGenerated.ButtonCallback(RejectCommunityJoin));
		}
		if (_leftButton != null)
		{
			CommonMenuUIData.SetTextById(_frameView.transform.Find("LeftButton/ButtonText"), ACCEPT_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true);
			CommonMenuUIData.SetTextById(_frameView.transform.Find("RightButton/ButtonText"), IGNORE_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true);
		}
		else
		{
			// Notices and mails have no buttons; tapping one opens its text.
			_frameView.transform.Find("LeftButton").localScale = Vector3.zero;
			_frameView.transform.Find("RightButton").localScale = Vector3.zero;
		}
		SetButtons(_frameView.transform, _frameView.transform);
	}

	/// <summary>
	/// The argument is the sender's avatar index, or -1 to show the admin icon.
	/// </summary>
	public void SetIconImage(int friendID)
	{
		Vector2[] targeUV = new Vector2[4];

		if (friendID != -1)
		{
			// Avatar indices are split across sheets of IconsPerSheet icons, counting from 1. With
			// 16 per sheet, index 20 gives sheet (20-1)/16 = 1 and local index 20 - 16 = 4, while
			// index 16 stays on sheet 0. Sheet 0 keeps the material the Icon prefab already has.
			int iconSetNum = (friendID - 1) / CostumeGeneralLogicV2.IconsPerSheet;		
			if (iconSetNum > 0)
			{ 
				// Each extra sheet's material is loaded once and kept in FriendFrame's shared
				// cache.
				if (!FriendFrame.MaterialCache.ContainsKey(iconSetNum))
					FriendFrame.MaterialCache.Add(iconSetNum, AssetBundleDataV2.LoadAsset("MenusV2/Friend/AllFriendIConsAdditional/AllFriendIcons" + iconSetNum) as Material);
				
				(_frameView.transform.Find("Icon")).renderer.material = FriendFrame.MaterialCache[iconSetNum];					
				friendID -= iconSetNum * CostumeGeneralLogicV2.IconsPerSheet;
			}
			// The UVs are computed against the size of whichever sheet texture is now on the Icon.
			int textureWidth = (_frameView.transform.Find("Icon")).renderer.material.mainTexture.width;
			int textureHeight = (_frameView.transform.Find("Icon")).renderer.material.mainTexture.height;
			(((MeshFilter)(_frameView.transform.Find("Icon")).GetComponent(typeof(MeshFilter)))).mesh.uv = FriendGeneralLogicDataV2.GetFriendIconUvs(friendID, textureWidth, textureHeight);
		}
		else
		{
			if (ADMIN_ICON == null)
				ADMIN_ICON = AssetBundleDataV2.LoadAsset("MenusV2/Friend/AdminIcon") as Texture2D;
			(_frameView.transform.Find("Icon")).renderer.material.mainTexture =ADMIN_ICON;
			// These four UVs cover the whole admin texture, one corner per vertex of the Icon mesh
			// in that mesh's vertex order.
			targeUV[0]=new Vector2(0,0);
			targeUV[1]=new Vector2(1,1);
			targeUV[2]=new Vector2(1,0);
			targeUV[3]=new Vector2(0,1);
			(((MeshFilter)(_frameView.transform.Find("Icon")).GetComponent(typeof(MeshFilter)))).mesh.uv =targeUV;
		}
	}
	
	public override void OnClick()
	{
		// Touches are ignored while IsNetworkBusy returns true.
		if (RequestStatusManager.IsNetworkBusy ())
			return;
		
		// Inside this area only a sender id above zero leads anywhere. For a system message (-1)
		// the tap does nothing here and does not reach the message detail below.
		if (IsTouched (LEFT, TOP, WIDTH, HEIGHT))
		{
			int FriendID = _notifiBase.GetSenderId ();
			if (FriendID > 0)
			{
				// A known friend opens the detail dialog unless one is already open; an unknown
				// sender instead gets a player-data request, and the send result is not checked.
				FriendItemV2 TheFriend = FriendGeneralLogicV2.FindFriend (FriendID);
				if (TheFriend != null)
				{
					if (GameObject.FindWithTag("ViewFriendDetailDialog") == null)
					{
						UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/ViewFriendDetailDialog")).name = "ViewFriendDetailDialog";
						// The dialog is looked up by tag right after Instantiate, so the prefab
						// must carry the ViewFriendDetailDialog tag.
						GameObject.FindWithTag("ViewFriendDetailDialog").GetComponent<MonoViewFriendDetailDialog>().Init(FriendID, TheFriend, MonoViewFriendDetailDialog.FROM_NOTIFICATION);
					}
				}
				else
				{
					GetPlayerMetaWritePacket TheRequestPacket = new GetPlayerMetaWritePacket (_notifiBase.GetSenderId ());
					bool Status = MonoNetworkManagerV2.GetInstance ().SendPack (TheRequestPacket);
				}
				
			}
		}
		// Elsewhere on a notice or a mail (the frames without buttons), the tap opens its text.
		else if (_leftButton == null)
			OpenMessageDetail ();
	}
	
	public override void PlayClickSound ()
	{
		if (GameObject.FindWithTag ("MainMenuTab"))
			GameObject.FindWithTag ("MainMenuTab").GetComponent<MonoMainMenuTab> ().GetUIAudioManager ().PlaySound(AudioData.ReservedIdB);
	}
	
	public override void ProcessInput()
	{
		// Base handling runs first, then each button gets the same input; on buttonless rows both
		// buttons are null and are skipped.
		base.ProcessInput();
		if (_leftButton != null)
			_leftButton.ProcessInput();
		if (_rightButton != null)
			_rightButton.ProcessInput();

	}
	
	public void DestroyView()
	{
		UnityEngine.Object.Destroy (_frameView);
	}
	
	
	public string GetName ()
	{
		// Message type and id are joined as text with no separator; type 2 with id 57 gives "257".
		return string.Empty + this._notifiBase.GetMessageType () + this._notifiBase.GetId ();
	}

	public Transform GetTransform ()
	{
		return _frameView.transform;
	}
	
	public  int GetId()
	{
		// Returns the row spacing 135 for every frame, not the notification's id.
		return FRAME_HEIGHT;
	}
	
	/// <summary>
	/// Left empty, so the row shows no pressed or released state.
	/// </summary>
	protected override void ShowPressedVisual()
	{
	}
	
	protected override void ShowReleasedVisual()
	{
	}

	public void HideBackground ()
	{
		(_frameView.transform.Find ("BG")).localScale = Vector3.zero;
	}
	
	public void AcceptFriendRequest ()
	{
		// The answer is keyed by the sender's id, and the local notification is removed without
		// waiting for any reply.
		AnswerNotificationWritePacket TheAnswerPacket = new AnswerNotificationWritePacket (_notifiBase.GetSenderId (), AnswerNotificationWritePacket.PLAYER_ACCEPT);
		MonoNetworkManagerV2.GetInstance ().SendPack (TheAnswerPacket);
		FriendGeneralLogicV2.RemoveNotification(_notifiBase.GetMessageType (), (int)_notifiBase.GetId ());
		
		if (GameObject.Find ("NotificationBoxPageManager") != null)
			GameObject.Find ("NotificationBoxPageManager").GetComponent<MonoNotificationBoxPageManager> ().Refresh();
	}
	
	public void RejectFriendRequest ()
	{
		AnswerNotificationWritePacket TheAnswerPacket = new AnswerNotificationWritePacket (_notifiBase.GetSenderId (), AnswerNotificationWritePacket.PLAYER_DECLINE);
		bool Status = MonoNetworkManagerV2.GetInstance ().SendPack (TheAnswerPacket);
		FriendGeneralLogicV2.RemoveNotification(_notifiBase.GetMessageType (), (int)_notifiBase.GetId ());
		
		if (GameObject.Find ("NotificationBoxPageManager") != null)
			GameObject.Find ("NotificationBoxPageManager").GetComponent<MonoNotificationBoxPageManager> ().Refresh();
	}
	
	public void OpenMessageDetail ()
	{
		// The notification box page is destroyed first, even when a detail page already exists and
		// no new one gets made.
		if (GameObject.Find ("NotificationBoxPageManager") != null)
			GameObject.Find ("NotificationBoxPageManager").GetComponent<MonoNotificationBoxPageManager> ().Destroy ();
		
		byte ReadOnlyType = 0;
		// Notices open as read-only system messages and mails as read-only player messages; any
		// other type passes 0.
		if (_notifiBase.GetMessageType () == QueryNotificationListReadPacket.MSG_PLAYER_NOTI)
		{
			ReadOnlyType = (byte)MonoMessageDetailPageManager.READ_ONLY_SYS_MSG;
			// A notice with nonzero extra data also reports itself as read, keyed by the
			// notification id rather than the sender id.
			if (_notifiBase.GetExtraData () != 0)
			{
				AnswerNotificationWritePacket TheAnswerPacket = new AnswerNotificationWritePacket (_notifiBase.GetId (), AnswerNotificationWritePacket.PLAYER_READ_NOTI);
				MonoNetworkManagerV2.GetInstance ().SendPack (TheAnswerPacket);
			}
		}
		else if (_notifiBase.GetMessageType () == QueryNotificationListReadPacket.MSG_PLAYER_MAIL)
			ReadOnlyType = (byte)MonoMessageDetailPageManager.READ_ONLY_PLAYER_MSG;
		
		if (GameObject.Find ("MessageDetailPageManager") == null)
		{
			UnityEngine.Object.Instantiate (AssetBundleDataV2.LoadAsset ("MenusV2/Friend/MessageDetailPageManager")).name = "MessageDetailPageManager";
			GameObject.Find ("MessageDetailPageManager").GetComponent<MonoMessageDetailPageManager> ().Init ((int)ReadOnlyType, (int)_notifiBase.GetId (), _notifiBase.GetSenderId (), _notifiBase.GetSenderName(), _notifiBase.GetText ());

		}
		// The notification flag is cleared even when a detail page was already open.
		FriendGeneralLogicV2.ClearNotificationFlag (_notifiBase);
	}	

	
	
	public void AcceptCommunityJoin ()
	{
		ReactCommunityJoinWritePacket TheReactionPacket = new ReactCommunityJoinWritePacket (_notifiBase.GetSenderId (), (byte)ReactCommunityJoinWritePacket.FRIENDACTION_ACCEPT);
		MonoNetworkManagerV2.GetInstance().SendPack(TheReactionPacket);
		
		FriendGeneralLogicV2.RemoveNotification(_notifiBase.GetMessageType (), (int)_notifiBase.GetId ());
		
		if (GameObject.Find ("NotificationBoxPageManager") != null)
			GameObject.Find ("NotificationBoxPageManager").GetComponent<MonoNotificationBoxPageManager> ().Refresh (FriendGeneralLogicV2.GetAllNotifications().Count > 0);
	}
	
	public void RejectCommunityJoin ()
	{
		ReactCommunityJoinWritePacket TheReactionPacket = new ReactCommunityJoinWritePacket (_notifiBase.GetSenderId (), (byte)ReactCommunityJoinWritePacket.FRIENDACTION_DECLINE);
		bool Status = MonoNetworkManagerV2.GetInstance().SendPack(TheReactionPacket);
		
		FriendGeneralLogicV2.RemoveNotification(_notifiBase.GetMessageType (), (int)_notifiBase.GetId ());
		
		if (GameObject.Find ("NotificationBoxPageManager") != null)
			GameObject.Find ("NotificationBoxPageManager").GetComponent<MonoNotificationBoxPageManager> ().Refresh ();
	}
	
}
