/*
 * Request under command 166 carrying a name and an ID number, sized 30 and 20 by ToData.
 */
using System;

[Serializable]
public class BindRealNamePacket : BaseNormalPacket
{
	private DATA_STRING _name;

	private DATA_STRING _idNumber;

	public BindRealNamePacket()
		: base(CommandType.CommandCode166)
	{
	}

	public BindRealNamePacket(string name, string idNumber)
		: base(CommandType.CommandCode166)
	{
		_name = ToData(name, 30);
		_idNumber = ToData(idNumber, 20);
	}

	public override void Serialize(WriteStream stream)
	{
		// The name is written before the ID number.
		stream.Write(_name);
		stream.Write(_idNumber);
	}
}
