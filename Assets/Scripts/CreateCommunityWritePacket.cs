/*
 * The request to create a community, sent as command 106, with badge id, permission type, name and
 * declaration written in that order.
 */
using System;

[Serializable]
public class CreateCommunityWritePacket : BaseNormalPacket
{
	private short _badgeId;

	private byte _permissionType;

	private DATA_STRING _name;

	private DATA_STRING _declaration;

	public CreateCommunityWritePacket(short badgeId, byte permissionType, string name, string declaration)
		: base(CommandType.CommandCode106)
	{
		_badgeId = badgeId;
		_permissionType = permissionType;
		// ToData turns each string into the DATA_STRING the stream writes, given 24 for the name
		// and 140 for the declaration.
		_name = ToData(name, 24);
		_declaration = ToData(declaration, 140);
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_badgeId);
		stream.Write(_permissionType);
		stream.Write(_name);
		stream.Write(_declaration);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
