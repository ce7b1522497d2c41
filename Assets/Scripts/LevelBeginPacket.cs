/*
 * Carries the begin-level exchange under CommandCode65. Serialize writes the request: level, mode,
 * story mode and suit uids. Deserialize fills the reply fields that the getters hand out. Both
 * sides are fixed byte layouts, so every write and read must keep the order and width shown. Each
 * list goes as a one-byte count followed by its items.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Asks to start a level with the current suit; the answer gives the monsters of the level, the
/// boss phases and skins, the bonus items and the encounters.
/// </summary>
[Serializable]
public class LevelBeginPacket : BaseNormalPacket
{
	private short _levelId;

	private short _levelMode;

	private byte _storyMode;

	private int[] _suitUids;

	private int _hpRandomRate;

	private byte _monsterCount;

	private byte[] _monsterTypes;

	private short[] _monsterIds;

	private byte[] _bossPhases;

	private int _bossSkin;

	private int _monstersSkin;

	private int _special;

	private byte _toolIndex;

	private short[] _communityKillBonus;

	private EncounterData[] _encounters;

	private byte _clickFlag;

	public LevelBeginPacket()
		: base(CommandType.CommandCode65)
	{
	}

	/// <summary>
	/// levelMode and storyMode are narrowed by cast, so they must fit a short and 0 to 255; a story
	/// mode of 256 would go out as 0.
	/// </summary>
	public LevelBeginPacket(short levelId, int levelMode, int storyMode, int[] suitUids)
		: base(CommandType.CommandCode65)
	{
		_levelId = levelId;
		_levelMode = (short)levelMode;
		_storyMode = (byte)storyMode;
		_suitUids = suitUids;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_levelId);
		stream.Write(_levelMode);
		stream.Write(_storyMode);
		// The uid count goes as one byte, so at most 255 uids fit; after the parameterless
		// constructor _suitUids is null and this line throws.
		stream.Write((byte)_suitUids.Length);
		for (int i = 0; i < _suitUids.Length; i++)
		{
			stream.Write(_suitUids[i]);
		}
	}

	public override void Deserialize(ReadStream stream)
	{
		_levelId = stream.Read(_levelId);
		_levelMode = stream.Read(_levelMode);
		_hpRandomRate = stream.Read(_hpRandomRate);
		// _monsterCount is its own value on the wire and is not checked against the lengths of the
		// type and id lists read next.
		_monsterCount = stream.Read(_monsterCount);
		// A count of 0 gives an empty array rather than null, so callers can loop over any list
		// without a null check.
		byte monsterTypesCount = stream.Read((byte)0);
		_monsterTypes = new byte[monsterTypesCount];
		for (int i = 0; i < monsterTypesCount; i++)
		{
			_monsterTypes[i] = stream.Read(_monsterTypes[i]);
		}
		byte monsterIdsCount = stream.Read((byte)0);
		_monsterIds = new short[monsterIdsCount];
		for (int i = 0; i < monsterIdsCount; i++)
		{
			_monsterIds[i] = stream.Read(_monsterIds[i]);
		}
		byte bossPhasesCount = stream.Read((byte)0);
		_bossPhases = new byte[bossPhasesCount];
		for (int i = 0; i < bossPhasesCount; i++)
		{
			_bossPhases[i] = stream.Read(_bossPhases[i]);
		}
		_bossSkin = stream.Read(_bossSkin);
		_monstersSkin = stream.Read(_monstersSkin);
		_special = stream.Read(_special);
		_toolIndex = stream.Read(_toolIndex);
		byte communityKillBonusCount = stream.Read((byte)0);
		_communityKillBonus = new short[communityKillBonusCount];
		for (int i = 0; i < communityKillBonusCount; i++)
		{
			_communityKillBonus[i] = stream.Read(_communityKillBonus[i]);
		}
		byte encounterCount = stream.Read((byte)0);
		_encounters = new EncounterData[encounterCount];
		for (int i = 0; i < encounterCount; i++)
		{
			// Each encounter reads its own bytes, so the click flag after the list lines up only
			// if EncounterData.Read consumes exactly its part.
			_encounters[i] = new EncounterData();
			_encounters[i].Read(stream);
		}
		_clickFlag = stream.Read(_clickFlag);
	}

	public virtual int GetLevelId()
	{
		return _levelId;
	}

	public virtual int GetLevelMode()
	{
		return _levelMode;
	}

	public virtual int GetHpRandomRate()
	{
		return _hpRandomRate;
	}

	public virtual int GetMonsterCount()
	{
		return _monsterCount;
	}

	/// <summary>
	/// The getters return the arrays themselves, so a caller that changes one changes the packet's
	/// data.
	/// </summary>
	public virtual byte[] GetMonsterTypes()
	{
		return _monsterTypes;
	}

	public virtual short[] GetMonsterIds()
	{
		return _monsterIds;
	}

	public virtual byte[] GetBossPhases()
	{
		return _bossPhases;
	}

	public virtual int GetBossSkin()
	{
		return _bossSkin;
	}

	public virtual int GetMonstersSkin()
	{
		return _monstersSkin;
	}

	public virtual int GetSpecial()
	{
		return _special;
	}

	public virtual byte GetToolIndex()
	{
		return _toolIndex;
	}

	public virtual short[] GetCommunityKillBonus()
	{
		return _communityKillBonus;
	}

	public virtual EncounterData[] GetEncounters()
	{
		return _encounters;
	}

	public virtual int GetClickFlag()
	{
		return _clickFlag;
	}
}
