/*
 * Send-only request carrying one rank-type byte as its body. Deserialize throws, because no reply
 * is parsed through this class.
 */
using System;

[Serializable]
public class GetCommunityRankListWritePacket : BaseNormalPacket
{
	private byte _rankType;

	public GetCommunityRankListWritePacket(byte rankType)
		: base(CommandType.CommandCode137)
	{
		_rankType = rankType;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_rankType);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
