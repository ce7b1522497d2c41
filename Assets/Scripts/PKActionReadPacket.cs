/*
 * Reads one PKInfoEventItem from the reply and lets that item decode its own layout. The item is
 * created in the constructor so Deserialize can fill it in place.
 */
using System;

[Serializable]
public class PKActionReadPacket : BaseNormalPacket
{
	private PKInfoEventItem _stUserInfo;

	public PKActionReadPacket()
		: base(CommandType.CommandCode4113)
	{
		_stUserInfo = new PKInfoEventItem();
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_stUserInfo.Deserialize(stream);
	}

	public virtual PKInfoEventItem GetUserInfo()
	{
		return _stUserInfo;
	}
}
