/*
 * Receive-only packet. It reads a one-byte count, then that many 64-length product id fields, then
 * the same number of int prices.
 */
using System;

[Serializable]
public class GetStoreProductIDListReadPacket : BaseNormalPacket
{
	private byte _count;

	private DATA_STRING[] _productIds;

	private int[] _prices;

	public GetStoreProductIDListReadPacket()
		: base(CommandType.CommandCode76)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_count = stream.Read(_count);
		_productIds = new DATA_STRING[_count];
		for (int i = 0; i < _count; i++)
		{
			_productIds[i] = stream.Read(new DATA_STRING(64));
		}
		// Prices form a separate block after the ids, and price i goes with id i.
		_prices = new int[_count];
		for (int i = 0; i < _count; i++)
		{
			_prices[i] = stream.Read(_prices[i]);
		}
	}

	public virtual int[] GetPrices()
	{
		return _prices;
	}

	public virtual string[] GetProductIds()
	{
		// Builds a new text array on every call, in the same order as the prices.
		string[] ids = new string[_count];
		for (int i = 0; i < _count; i++)
		{
			ids[i] = ToText(_productIds[i]);
		}
		return ids;
	}
}
