/*
 * Sends one caller-supplied PKInfoEventItem and lets the item write its own layout. Deserialize
 * throws.
 */
using System;

[Serializable]
public class PKUserInfoWritePacket : BaseNormalPacket
{
	private PKInfoEventItem _pkUserInfo;

	public PKUserInfoWritePacket(PKInfoEventItem pkInfo)
		: base(CommandType.CommandCode4105)
	{
		_pkUserInfo = pkInfo;
	}

	public override void Serialize(WriteStream stream)
	{
		_pkUserInfo.Serialize(stream);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
