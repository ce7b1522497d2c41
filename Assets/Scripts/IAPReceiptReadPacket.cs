/*
 * Reads the result of a receipt check as a count byte followed by that many result bytes. The
 * packet is only read, so at most 255 results arrive and Serialize throws.
 */
using System;

[Serializable]
public class IAPReceiptReadPacket : BaseNormalPacket
{
	private byte[] _results;

	public IAPReceiptReadPacket()
		: base(CommandType.CommandCode73)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		byte resultsCount = stream.Read((byte)0);
		_results = new byte[resultsCount];
		// Each byte is read in order into the array sized by the count, so a count of 0 leaves an
		// empty array.
		for (int i = 0; i < resultsCount; i++)
		{
			_results[i] = stream.Read(_results[i]);
		}
	}

	public virtual byte[] GetReceiptResults()
	{
		return _results;
	}
}
