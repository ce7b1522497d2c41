/*
 * Sends the badge id as a short, then the permission type as a byte, then the declaration, in that
 * order; reading this packet throws.
 */
using System;

[Serializable]
public class SetupCommunityWritePacket : BaseNormalPacket
{
	private short _badgeId;

	private byte _permissionType;

	private DATA_STRING _declaration;

	public SetupCommunityWritePacket(short badgeId, byte permissionType, string declaration)
		: base(CommandType.CommandCode123)
	{
		_badgeId = badgeId;
		_permissionType = permissionType;
		// 140 is also the length ReadCommunity uses when it reads a declaration back.
		_declaration = ToData(declaration, 140);
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_badgeId);
		stream.Write(_permissionType);
		stream.Write(_declaration);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
