using System;

/// <summary>
/// One line of the chat window: who it is from, what kind of line it is and its text. The color
/// tags are NGUI's inline color codes; ColorReset closes one.
/// </summary>
[Serializable]
public class ChatMsg
{
	[NonSerialized]
	public static int OwnPlayerKind = 0;

	[NonSerialized]
	public static int WorldPlayerKind = 1;

	[NonSerialized]
	public static int CommunityPlayerKind = 2;

	[NonSerialized]
	public static int ItemLinkKind = 3;

	[NonSerialized]
	public static int WorldNoticeKind = 4;

	[NonSerialized]
	public static int CommunityNoticeKind = 5;

	[NonSerialized]
	public static string OwnColor = "[66ff66]";

	[NonSerialized]
	public static string PlayerColor = "[ffffff]";

	[NonSerialized]
	public static string CommunityColor = "[66ccff]";

	[NonSerialized]
	public static string LinkColor = "[ffcc00]";

	[NonSerialized]
	public static string SystemColor = "[ff6666]";

	[NonSerialized]
	public static string NoticeColor = "[ff9933]";

	[NonSerialized]
	public static string ColorReset = "[-]";

	/// <summary>
	/// Localized texts of the room notices.
	/// </summary>
	[NonSerialized]
	public static int EnterWorldRoomTextId = 10234;

	[NonSerialized]
	public static int EnterCommunityRoomTextId = 10563;

	private int _kind;

	private int _senderId;

	private string _text;

	public ChatMsg(int kind, int senderId, string text)
	{
		_kind = kind;
		_senderId = senderId;
		_text = text == null ? string.Empty : text;
	}

	public virtual int GetKind()
	{
		return _kind;
	}

	public virtual int GetSenderId()
	{
		return _senderId;
	}

	/// <summary>
	/// A player line is prefixed with its sender; a notice with an empty text gives the notice of
	/// its room.
	/// </summary>
	public virtual string GetText()
	{
		if (_kind == WorldNoticeKind || _kind == CommunityNoticeKind)
		{
			if (_text.Length != 0)
			{
				return _text;
			}
			return LocalizationGeneralLogicData.GetText(_kind == WorldNoticeKind ? EnterWorldRoomTextId : EnterCommunityRoomTextId);
		}
		string sender = _kind == OwnPlayerKind ? PlayerGeneralLogicV2.GetDisplayName() : ChatGeneralLogic.GetSenderName(_kind, _senderId);
		return sender + ": " + _text;
	}

	public virtual string GetColorTag()
	{
		if (_kind == OwnPlayerKind)
		{
			return OwnColor;
		}
		if (_kind == CommunityPlayerKind)
		{
			return CommunityColor;
		}
		if (_kind == ItemLinkKind)
		{
			return LinkColor;
		}
		if (_kind == WorldNoticeKind || _kind == CommunityNoticeKind)
		{
			return NoticeColor;
		}
		return PlayerColor;
	}
}
