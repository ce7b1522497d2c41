/*
 * Receive-only packet holding one address in a fixed 64-length string field, followed by an int
 * port.
 */
using System;

/// <summary>
/// The server to reconnect to.
/// </summary>
[Serializable]
public class GetConnSvrInfoReadPacket : BaseNormalPacket
{
	private DATA_STRING _address;

	private int _port;

	public GetConnSvrInfoReadPacket()
		: base(CommandType.CommandCode6)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_address = stream.Read(new DATA_STRING(64));
		_port = stream.Read(_port);
	}

	public virtual string GetAddress()
	{
		// The address is converted to text on every call.
		return ToText(_address);
	}

	public virtual int GetPort()
	{
		return _port;
	}
}
