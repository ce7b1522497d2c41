using System;

/// <summary>
/// The VIP level, the state of stamina saving, the hard coins to the next level, free lives,
/// the stamina saved and one bit per VIP level whose gift was taken.
/// </summary>
[Serializable]
public class SyncVIPReadPacket : BaseNormalPacket
{
	private byte _vipLevel;

	private byte _staminaRetrieveStatus;

	private int _hcoinNeed;

	private byte _freeLife;

	private int _staminaRetrievePoint;

	private int _giftStatus;

	public SyncVIPReadPacket()
		: base(CommandType.CommandCode157)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_vipLevel = stream.Read(_vipLevel);
		_staminaRetrieveStatus = stream.Read(_staminaRetrieveStatus);
		_hcoinNeed = stream.Read(_hcoinNeed);
		_freeLife = stream.Read(_freeLife);
		_staminaRetrievePoint = stream.Read(_staminaRetrievePoint);
		_giftStatus = stream.Read(_giftStatus);
	}

	public virtual int GetVipLevel()
	{
		return _vipLevel;
	}

	public virtual int GetStaminaRetrieveStatus()
	{
		return _staminaRetrieveStatus;
	}

	public virtual int GetHcoinNeed()
	{
		return _hcoinNeed;
	}

	public virtual int GetFreeLife()
	{
		return _freeLife;
	}

	public virtual int GetStaminaRetrievePoint()
	{
		return _staminaRetrievePoint;
	}

	public virtual int GetGiftStatus()
	{
		return _giftStatus;
	}

	[NonSerialized]
	public static int STAMINA_RETRIVE_CLOSED = 0;

	[NonSerialized]
	public static int STAMINA_RETRIVE_SAVING = 1;

	[NonSerialized]
	public static int STAMINA_RETRIVE_PAPER_EMPTY = 2;

	[NonSerialized]
	public static int moq = 1;

	[NonSerialized]
	public static int SaveStateFull = 2;
}
