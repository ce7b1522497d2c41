/*
 * Incoming community chat room update with the same layout as the plain chat room packet under its
 * own command code: an update type byte, a short count, all player ids, then all names as 25-size
 * fixed strings. Serialize throws, so this packet is only read.
 */
using System;

[Serializable]
public class SyncCommunityChatRoomStatePacket : BaseNormalPacket
{
	private byte _updateType;

	private short _count;

	private int[] _playerIds;

	private DATA_STRING[] _playerNames;

	public SyncCommunityChatRoomStatePacket()
		: base(CommandType.CommandCode132)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_updateType = stream.Read(_updateType);
		_count = stream.Read(_count);
		_playerIds = new int[_count];
		for (int i = 0; i < _count; i++)
		{
			_playerIds[i] = stream.Read(_playerIds[i]);
		}
		_playerNames = new DATA_STRING[_count];
		for (int i = 0; i < _count; i++)
		{
			_playerNames[i] = stream.Read(new DATA_STRING(25));
		}
	}

	public virtual byte GetUpdateType()
	{
		return _updateType;
	}

	public virtual int[] GetPlayerIds()
	{
		return _playerIds;
	}

	public virtual string[] GetPlayerNames()
	{
		// Before Deserialize _count is 0, so the result is an empty array.
		string[] names = new string[_count];
		for (int i = 0; i < _count; i++)
		{
			names[i] = ToText(_playerNames[i]);
		}
		return names;
	}
}
