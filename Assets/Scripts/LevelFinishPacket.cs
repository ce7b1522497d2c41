/*
 * Carries the result of a finished level to the server and reads back the server's answer. The
 * first constructor fills the outgoing fields and sizes the drop arrays at 50 entries and the
 * challenge array at 10. Callers then set the public fields, including _count and _challengeCount,
 * before Serialize writes everything in a fixed order. The parameterless constructor is for the
 * reply. On that instance, Deserialize reads a result code, flags, points and a separately counted
 * drop list into private fields, and the getters return them.
 */
using System;
using MiniJSON;

[Serializable]
public class LevelFinishPacket : BaseNormalPacket
{
	[NonSerialized]
	public static int SpareCounter;

	[NonSerialized]
	public static int FirstIndex = 1;

	[NonSerialized]
	public static int SecondIndex = 2;

	[NonSerialized]
	public static byte MaxDropCount = 50;

	[NonSerialized]
	public static byte MaxChallengeCount = 10;

	/// <summary>
	/// No rank yet; the star ranks follow from FirstStarIndex.
	/// </summary>
	[NonSerialized]
	public static int mLevelFinishPacketNone = 0;

	[NonSerialized]
	public static int FirstStarIndex = 1;

	[NonSerialized]
	public static int SecondStarIndex = 2;

	[NonSerialized]
	public static int ThirdStarIndex = 3;

	[NonSerialized]
	public static int FourthStarIndex = 4;

	private byte _pass_flag;

	private short _id;

	public int _addExp;

	public int _softCoins;

	public short _hardCoins;

	public int _assistantID;

	public byte _assistantTimes;

	private byte _useSavedStamina;

	public short _addProgress;

	public int _worldBossTime;

	public int _worldBossDamage;

	/// <summary>
	/// Number of used slots in the four parallel drop arrays. Slot i of _dropType, _dropID,
	/// _dropLevel and _dropStar together describe one drop.
	/// </summary>
	public byte _count;

	public byte[] _dropType;

	public short[] _dropID;

	public byte[] _dropLevel;

	public byte[] _dropStar;

	public short _timeSpend;

	public short _killingNum;

	public short _attackNum;

	public short _zombieExp;

	public int _hardLevelExpRatio;

	/// <summary>
	/// How many leading entries of _challenge Serialize sends.
	/// </summary>
	public byte _challengeCount;

	public int[] _challenge;

	private byte _retcode;

	private byte _isBuff;

	private short _contribution;

	private int _worldBossPoint;

	private int _insideWorldPoint;

	private byte _insideWorldEvaluation;

	private int _insideWorldCoin;

	/// <summary>
	/// Drop count from the reply. It sizes the four int arrays that Deserialize fills.
	/// </summary>
	private byte _insideWorldDropNum;

	private int[] _insideWorldDropType;

	private int[] _insideWorldDropID;

	private int[] _insideWorldDropLevel;

	private int[] _insideWorldDropStar;

	public int _maxOutPutDamage;

	public short _friendCostumeID;

	/// <summary>
	/// assistant_times is cast to a byte, so values above 255 wrap; for example, 256 is stored as
	/// 0. This constructor allocates the fixed-size drop and challenge arrays for the caller to
	/// fill; the parameterless one does not.
	/// </summary>
	public LevelFinishPacket(short struuid, byte pass_flag, int assistant_times, byte use_saved_stamina)
		: base(CommandType.CommandCode66)
	{
		_pass_flag = pass_flag;
		_id = struuid;
		_useSavedStamina = use_saved_stamina;
		_assistantTimes = (byte)assistant_times;
		_count = default(byte);
		_dropType = new byte[MaxDropCount];
		_dropID = new short[MaxDropCount];
		_dropLevel = new byte[MaxDropCount];
		_dropStar = new byte[MaxDropCount];
		_timeSpend = default(short);
		_killingNum = default(short);
		_attackNum = default(short);
		_zombieExp = default(short);
		_hardLevelExpRatio = default(int);
		_challengeCount = (byte)0;
		_challenge = new int[MaxChallengeCount];
		_maxOutPutDamage = 0;
		_friendCostumeID = 0;
	}

	public LevelFinishPacket()
		: base(CommandType.CommandCode66)
	{
		_retcode = 0;
	}

	/// <summary>
	/// The order of writes is the wire layout, so inserting or reordering a write changes what the
	/// server reads. Drops are interleaved one record at a time, not written array by array.
	/// </summary>
	public override void Serialize(WriteStream stream)
	{
		stream.Write(_pass_flag);
		stream.Write(_id);
		stream.Write(_addExp);
		stream.Write(_softCoins);
		stream.Write(_hardCoins);
		stream.Write(_assistantID);
		stream.Write(_assistantTimes);
		stream.Write(_useSavedStamina);
		stream.Write(_addProgress);
		stream.Write(_worldBossTime);
		stream.Write(_worldBossDamage);
		// The count is written with its bound of 50, and only the first _count records follow. For
		// example, _count 3 sends three groups of type, ID, level and star.
		stream.Write(_count, MaxDropCount);
		for (int i = 0; i < _count; i++)
		{
			stream.Write(_dropType[i]);
			stream.Write(_dropID[i]);
			stream.Write(_dropLevel[i]);
			stream.Write(_dropStar[i]);
		}
		// Logs all 50 ID and star slots as JSON, unused slots included. The log output does not
		// touch the stream.
		SuperDebug.Log(1, "level finish drops:\n" + Json.Serialize(_dropID) + "\n" + Json.Serialize(_dropStar) + "\n" + string.Empty);
		stream.Write(_timeSpend);
		stream.Write(_killingNum);
		stream.Write(_attackNum);
		stream.Write(_zombieExp);
		stream.Write(_hardLevelExpRatio);
		// Same scheme as the drops: a count bounded by 10, then that many ints.
		stream.Write(_challengeCount, MaxChallengeCount);
		for (int j = 0; j < _challengeCount; j++)
		{
			stream.Write(_challenge[j]);
		}
		stream.Write(_maxOutPutDamage);
		stream.Write(_friendCostumeID);
	}

	/// <summary>
	/// The reply layout differs from the request. It holds a result code, buff flag, contribution,
	/// two point values, an evaluation and a coin amount, then a byte count of drop records.
	/// </summary>
	public override void Deserialize(ReadStream stream)
	{
		_retcode = stream.Read(_retcode);
		_isBuff = stream.Read(_isBuff);
		_contribution = stream.Read(_contribution);
		_worldBossPoint = stream.Read(_worldBossPoint);
		_insideWorldPoint = stream.Read(_insideWorldPoint);
		_insideWorldEvaluation = stream.Read(_insideWorldEvaluation);
		_insideWorldCoin = stream.Read(_insideWorldCoin);
		_insideWorldDropNum = stream.Read(_insideWorldDropNum);
		// The arrays are rebuilt at the received size on every call, so a count of 0 gives empty
		// arrays, not null.
		_insideWorldDropType = new int[_insideWorldDropNum];
		_insideWorldDropID = new int[_insideWorldDropNum];
		_insideWorldDropLevel = new int[_insideWorldDropNum];
		_insideWorldDropStar = new int[_insideWorldDropNum];
		for (int i = 0; i < _insideWorldDropNum; i++)
		{
			// Each record is read at its wire width (byte, short, byte, byte) and widened to int
			// for storage.
			byte dropType = default(byte);
			short dropId = default(short);
			byte dropLevel = default(byte);
			byte dropStar = default(byte);
			dropType = stream.Read(dropType);
			dropId = stream.Read(dropId);
			dropLevel = stream.Read(dropLevel);
			dropStar = stream.Read(dropStar);
			_insideWorldDropType[i] = dropType;
			_insideWorldDropID[i] = dropId;
			_insideWorldDropLevel[i] = dropLevel;
			_insideWorldDropStar[i] = dropStar;
		}
	}

	public virtual byte GetRetcode()
	{
		return _retcode;
	}

	public virtual bool GetBuffFlag()
	{
		// Only the byte value 1 counts as true; every other value reads as false.
		return _isBuff == 1;
	}

	public virtual int GetContribution()
	{
		return _contribution;
	}

	public virtual int GetWorldBossPoint()
	{
		return _worldBossPoint;
	}

	public virtual int GetInsideWorldPoint()
	{
		return _insideWorldPoint;
	}

	public virtual int GetInsideWorldEvaluation()
	{
		return _insideWorldEvaluation;
	}

	public virtual int GetInsideWorldCoin()
	{
		return _insideWorldCoin;
	}

	public virtual int[] GetInsideWorldDropTypes()
	{
		return _insideWorldDropType;
	}

	public virtual int[] GetInsideWorldDropID()
	{
		return _insideWorldDropID;
	}

	public virtual int[] GetInsideWorldDropLevel()
	{
		return _insideWorldDropLevel;
	}

	public virtual int[] GetInsideWorldDropStars()
	{
		return _insideWorldDropStar;
	}
}
