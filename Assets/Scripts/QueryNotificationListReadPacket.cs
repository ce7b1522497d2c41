/*
 * Decodes the server's notification list: a short count, then each field as its own run of count
 * values (all ids, then all senders, types, times, extra ints and variable-length texts).
 * ApplyNotifications turns each index into a NotificationItemV2 and hands it to
 * FriendGeneralLogicV2. The packet is only received, so Serialize throws.
 */
using System;

/// <summary>
/// The notifications newer than the asked id, as parallel arrays: id, sender, type, time,
/// extra data and text.
/// </summary>
[Serializable]
public class QueryNotificationListReadPacket : BaseNormalPacket
{
	private short _count;

	private int[] _notificationIds;

	private int[] _rightIds;

	private byte[] _types;

	private int[] _timeStamps;

	private int[] _ext1;

	private VAR_DATA_STRING[] _ext2;

	public QueryNotificationListReadPacket()
		: base(CommandType.CommandCode36)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		// The short count sizes all six arrays; a negative value makes the first allocation throw.
		_count = stream.Read(_count);
		_notificationIds = new int[_count];
		// Fields come as separate runs, each count values long, not grouped per notification;
		// reading the runs in another order would misassign every value.
		for (int i = 0; i < _count; i++)
		{
			_notificationIds[i] = stream.Read(_notificationIds[i]);
		}
		_rightIds = new int[_count];
		for (int i = 0; i < _count; i++)
		{
			_rightIds[i] = stream.Read(_rightIds[i]);
		}
		_types = new byte[_count];
		for (int i = 0; i < _count; i++)
		{
			_types[i] = stream.Read(_types[i]);
		}
		_timeStamps = new int[_count];
		for (int i = 0; i < _count; i++)
		{
			_timeStamps[i] = stream.Read(_timeStamps[i]);
		}
		_ext1 = new int[_count];
		for (int i = 0; i < _count; i++)
		{
			_ext1[i] = stream.Read(_ext1[i]);
		}
		_ext2 = new VAR_DATA_STRING[_count];
		for (int i = 0; i < _count; i++)
		{
			// Each text has its own short length prefix read by ReadStream; a negative length
			// throws.
			_ext2[i] = stream.Read(new VAR_DATA_STRING());
		}
	}

	/// <summary>
	/// Returns the number of notifications read.
	/// </summary>
	public virtual int GetFriendNum()
	{
		return _count;
	}

	public virtual int[] GetNotificationIds()
	{
		return _notificationIds;
	}

	public virtual int[] GetRightIds()
	{
		return _rightIds;
	}

	public virtual byte[] GetTypes()
	{
		return _types;
	}

	public virtual int[] GetTimeStamps()
	{
		return _timeStamps;
	}

	public virtual int[] GetExt1()
	{
		return _ext1;
	}

	/// <summary>
	/// Builds a fresh string array on every call from the stored raw texts.
	/// </summary>
	public virtual string[] GetExt2()
	{
		string[] texts = new string[_count];
		for (int i = 0; i < _count; i++)
		{
			texts[i] = ToText(_ext2[i]);
		}
		return texts;
	}

	/// <summary>
	/// Hands every notification read to the friend logic.
	/// </summary>
	public virtual void ApplyNotifications()
	{
		// The texts are converted once before the loop instead of once per item.
		string[] texts = GetExt2();
		for (int i = 0; i < _count; i++)
		{
			// The same index across all arrays describes one notification.
			NotificationItemV2 item = new NotificationItemV2(_notificationIds[i], _types[i]);
			item.SetSenderId(_rightIds[i]);
			item.SetTimestamp(_timeStamps[i]);
			item.SetExtraData(_ext1[i]);
			item.SetText(texts[i]);
			FriendGeneralLogicV2.AddNotification(item);
		}
	}

	[NonSerialized]
	public static byte mke = 1;

	[NonSerialized]
	public static byte mkf = 2;

	[NonSerialized]
	public static byte mkg = 3;

	[NonSerialized]
	public static byte mkh = 4;

	/// <summary>
	/// A friend request.
	/// </summary>
	[NonSerialized]
	public static byte FriendNotificationType = 1;

	/// <summary>
	/// A system notice.
	/// </summary>
	[NonSerialized]
	public static byte MSG_PLAYER_NOTI = 2;

	/// <summary>
	/// A mail from a player.
	/// </summary>
	[NonSerialized]
	public static byte MSG_PLAYER_MAIL = 3;

	[NonSerialized]
	public static byte NOTIFICATION_TYPE_CONFIDANT_COSTUME = 5;

	[NonSerialized]
	public static byte NOTIFICATION_TYPE_PVP_BATTLE_CONTINOUS = 6;
}
