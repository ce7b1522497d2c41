/*
 * Receive-only packet. It reads a one-byte count, then that many 64-length address fields, then
 * the same number of int ports.
 */
using System;

[Serializable]
public class GetDSvrListReadPacket : BaseNormalPacket
{
	private byte _count;

	private DATA_STRING[] _addresses;

	private int[] _ports;

	public GetDSvrListReadPacket()
		: base(CommandType.CommandCode31)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_count = stream.Read(_count);
		_addresses = new DATA_STRING[_count];
		for (int i = 0; i < _count; i++)
		{
			_addresses[i] = stream.Read(new DATA_STRING(64));
		}
		// Ports form a separate block after all addresses, and port i goes with address i.
		_ports = new int[_count];
		for (int i = 0; i < _count; i++)
		{
			_ports[i] = stream.Read(_ports[i]);
		}
	}

	public virtual string GetAddress(int index)
	{
		// An index at or beyond the received count throws.
		return ToText(_addresses[index]);
	}

	public virtual int GetPort(int index)
	{
		return _ports[index];
	}

	/// <summary>
	/// Fixed positions 0 to 3 in the received list, to be passed as the index.
	/// </summary>
	[NonSerialized]
	public static int ConnectionTesterIndex = 0;

	[NonSerialized]
	public static int NatFacilitatorIndex = 1;

	[NonSerialized]
	public static int ProxyIndex = 2;

	[NonSerialized]
	public static int MasterServerIndex = 3;
}
