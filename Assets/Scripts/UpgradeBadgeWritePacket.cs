/*
 * Outgoing request holding one badge id, written as an int; deserializing throws.
 */
using System;

[Serializable]
public class UpgradeBadgeWritePacket : BaseNormalPacket
{
	private int _badgeId;

	public UpgradeBadgeWritePacket(int badgeId)
		: base(CommandType.CommandCode142)
	{
		_badgeId = badgeId;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_badgeId);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
