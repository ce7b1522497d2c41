/*
 * Sends the emblem id given at construction as its only field; the packet is only written, so
 * reading it throws.
 */
using System;

[Serializable]
public class SetEquipedEmblemWritePacket : BaseNormalPacket
{
	private int _emblemId;

	public SetEquipedEmblemWritePacket(int emblemId)
		: base(CommandType.CommandCode206)
	{
		_emblemId = emblemId;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_emblemId);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
