/*
 * Holds one notification entry and derives the sender name, short title, relative time and avatar
 * index shown for it. The message type given at construction picks the branch in GetSenderName,
 * GetShortText and GetAvatarIndex by comparison with constants on QueryNotificationListReadPacket.
 * For one type these methods look the sender up through FriendGeneralLogicV2.FindFriend and reuse
 * FriendItemV2's display name and combined index.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

[System.Serializable()]
public class NotificationItemV2
{
	[System.NonSerialized]
	public static byte DefaultMessageType = 7;
	[System.NonSerialized]
	public static int ShortTitleKey = 10107;
	[System.NonSerialized]
	public static int ShortTitleAltKey = 10525;
	[System.NonSerialized]
	public static int MinutesAgoKey = 10272;
	[System.NonSerialized]
	public static int HoursAgoKey = 10273;
	[System.NonSerialized]
	public static int DaysAgoKey = 10274;
	[System.NonSerialized]
	public static int LongAgoKey = 10111;
	[System.NonSerialized]
	public static string SystemSenderLabel = "lanraRa";
	private long _id;
	private byte _type;
	private int _senderID;
	private int _timestamp;
	private int _ext1;
	private string _text;
	private bool _new;

	/// <summary>
	/// An id of 0 is replaced by a random negative value from UnityEngine.Random.Range. Its int
	/// overload excludes the upper bound, so the stored id is never 0.
	/// </summary>
	public NotificationItemV2( int id, byte type )
	{
		if ( id == 0 )
		{
			_id = UnityEngine.Random.Range(-999999999, 0);
		}
		else
		{
			_id = id;
		}
		_type = type;
		_senderID = 0;
		_timestamp = 0;
		_ext1 = 0;
		_text = string.Empty;
		_new = false;
	}

	public virtual void SetSenderId( int value )
	{
		_senderID = value;
	}

	public virtual void SetExtraData( int value )
	{
		_ext1 = value;
	}

	public virtual void SetText( string value )
	{
		_text = value;
	}

	public virtual void SetTimestamp( int value )
	{
		_timestamp = value;
	}

	public virtual void SetIsNew( bool value )
	{
		_new = value;
	}

	public virtual long GetId()
	{
		return _id;
	}

	/// <summary>
	/// An unmatched type returns the string set here. Where the name comes from _text, empty text
	/// falls back to "Player." plus the sender id. A sender id of 0 gives SystemSenderLabel, and a
	/// sender missing from the friend list gives the same "Player." fallback.
	/// </summary>
	public virtual string GetSenderName()
	{
		string name = "#^&*@";
		byte type = _type;
		if ( type == QueryNotificationListReadPacket.mke )
		{
			name = _text.Length != 0 ? _text : ((("Player." + _senderID)));
		}
		else if ( type == QueryNotificationListReadPacket.mkf )
		{
			name = SystemSenderLabel;
		}
		else if ( type == QueryNotificationListReadPacket.mkg )
		{
			if ( _senderID == 0 )
			{
				name = SystemSenderLabel;
			}
			else
			{
				FriendItemV2 friend = FriendGeneralLogicV2.FindFriend(_senderID);
				name = friend != (null) ? friend.GetDisplayName() : ((("Player." + _senderID)));
			}
		}
		else if ( type == QueryNotificationListReadPacket.mkh )
		{
			name = _text.Length != 0 ? _text : ((("Player." + _senderID)));
		}
		return name;
	}

	public virtual string GetShortText()
	{
		string text = "#^&*@";
		byte type = _type;
		if ( type == QueryNotificationListReadPacket.mke )
		{
			text = LocalizationGeneralLogicData.GetText(ShortTitleKey);
		}
		else if ( type == QueryNotificationListReadPacket.mkf || type == QueryNotificationListReadPacket.mkg )
		{
			// Texts of up to 20 characters are kept whole; longer ones are cut to 15 characters
			// plus "...", so a 30-character text becomes 18 characters.
			text = 		_text.Length <= 20 ? _text : ((_text.Substring(0, 15) + "..."));
		}
		else if ( type == QueryNotificationListReadPacket.mkh )
		{
			text = LocalizationGeneralLogicData.GetText(ShortTitleAltKey);
		}
		return text;
	}

	/// <summary>
	/// Uses the same bucketing as FriendItemV2.GetLastLoginText, floored at 60 seconds, but with
	/// this class's own keys for minutes, hours and days.
	/// </summary>
	public virtual string GetTimeAgoText()
	{
		int elapsed = GlobalVars.GetUnixTimeNow() - _timestamp >= 60 ? GlobalVars.GetUnixTimeNow() - _timestamp : 60;
		Regex placeholder = new Regex("#1");
		string text = null;
		string result;
		if ( elapsed < 3600 )
		{
			text = LocalizationGeneralLogicData.GetText(MinutesAgoKey);
			if ( placeholder.IsMatch(text) )
			{
				text = placeholder.Replace(text, ((string.Empty + (elapsed / 60))));
			}
			result = text;
		}
		else if ( elapsed < 86400 )
		{
			text = LocalizationGeneralLogicData.GetText(HoursAgoKey);
			if ( placeholder.IsMatch(text) )
			{
				text = placeholder.Replace(text, ((string.Empty + (elapsed / 3600))));
			}
			result = text;
		}
		else if ( elapsed < 604800 )
		{
			text = LocalizationGeneralLogicData.GetText(DaysAgoKey);
			if ( placeholder.IsMatch(text) )
			{
				text = placeholder.Replace(text, ((string.Empty + (elapsed / 86400))));
			}
			result = text;
		}
		else
		{
			result = LocalizationGeneralLogicData.GetText(LongAgoKey);
		}

		return result;
	}

	public virtual int GetSenderId()
	{
		return _senderID;
	}

	public virtual int GetExtraData()
	{
		return _ext1;
	}

	public virtual string GetText()
	{
		return _text;
	}

	public virtual int GetTimestamp()
	{
		return _timestamp;
	}

	public virtual byte GetMessageType()
	{
		return _type;
	}

	public virtual bool GetIsNew()
	{
		return _new;
	}

	public virtual int GetAvatarIndex()
	{
		int index = 1;
		byte type = _type;
		if ( type == QueryNotificationListReadPacket.mke || type == QueryNotificationListReadPacket.mkh )
		{
			// _ext1 packs two 16-bit values, the upper half shifted down and the lower half. For
			// example, (4002 << 16) | 1003 gives high 4002 and low 1003, so roleId 2 and costumeId
			// 3 after the offsets, each floored at 1.
			int high = ((_ext1 & -65536) >> 16);
			int low = (_ext1 & 65535);
			int roleId = Mathf.Max((high - 4000), 1);
			int costumeId = Mathf.Max((low - 1000), 1);
			index = ((roleId - 1) * CostumeGeneralLogicV2.CostumeCountInEachLevel + costumeId);
		}
		else if ( type == QueryNotificationListReadPacket.mkf )
		{
			// This type returns -1; any type matching no branch keeps the initial 1.
			index = -1;
		}
		else if ( type == QueryNotificationListReadPacket.mkg )
		{
			// Uses the friend's combined role and costume index when the sender is in the friend
			// list, otherwise 1.
			FriendItemV2 friend = FriendGeneralLogicV2.FindFriend(_senderID);
			index = friend != (null) ? friend.GetInfiniteLevelPointValue() : 1;
		}
		return index;
	}
}
