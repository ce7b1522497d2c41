/*
 * Sends the id of the community to join as one int under command 108. The packet is never
 * deserialized.
 */
using System;

[Serializable]
public class JoinCommunityWritePacket : BaseNormalPacket
{
	private int _communityId;

	public JoinCommunityWritePacket(int communityId)
		: base(CommandType.CommandCode108)
	{
		_communityId = communityId;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_communityId);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
