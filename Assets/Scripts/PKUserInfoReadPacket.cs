/*
 * Reads a rank and a short count, then that many PK player entries, each decoded by
 * PKInfoEventItem itself. Serialize throws.
 */
using System;

[Serializable]
public class PKUserInfoReadPacket : BaseNormalPacket
{
	private PKInfoEventItem[] _pkUserInfoArray;

	private int _uRank;

	private short _uNum;

	[NonSerialized]
	private static int MAX_INFO_COUNT = 5;

	public PKUserInfoReadPacket()
		: base(CommandType.CommandCode4105)
	{
		// -1 means no rank has been read yet.
		_uRank = -1;
		_uNum = 0;
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_uRank = stream.Read(_uRank);
		_uNum = stream.Read(_uNum);
		// A count above 5 throws before anything is allocated, so a reply listing 6 entries fails
		// as a whole.
		if (_uNum > MAX_INFO_COUNT)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		_pkUserInfoArray = new PKInfoEventItem[_uNum];
		for (int i = 0; i < _uNum; i++)
		{
			_pkUserInfoArray[i] = new PKInfoEventItem();
			_pkUserInfoArray[i].Deserialize(stream);
		}
	}

	public virtual int GetRank()
	{
		return _uRank;
	}

	public virtual PKInfoEventItem[] GetUserInfoArray()
	{
		return _pkUserInfoArray;
	}
}
