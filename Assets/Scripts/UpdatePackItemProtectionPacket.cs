/*
 * Outgoing request that sets or clears protection on one pack item: the endpoint byte is written
 * first, then the item's int uid, and deserializing throws.
 */
using System;

[Serializable]
public class UpdatePackItemProtectionPacket : BaseNormalPacket
{
	private byte _endpoint;

	private int _uid;

	public UpdatePackItemProtectionPacket(byte endpoint, int uid)
		: base(CommandType.CommandCode48)
	{
		_endpoint = endpoint;
		_uid = uid;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_endpoint);
		stream.Write(_uid);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	/// <summary>
	/// The two endpoint values to pass to the constructor.
	/// </summary>
	[NonSerialized]
	public static byte UNPROTECT_EQUIPMENT_ENDPOINT = 0;

	[NonSerialized]
	public static byte PROTECT_EQUIPMENT_ENDPOINT = 1;
}
