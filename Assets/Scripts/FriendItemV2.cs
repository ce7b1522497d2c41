/*
 * Holds one player's profile as shown in a friend list, and derives display text and combat
 * figures from it. Setters fill in the name, levels, timestamps and per-slot equipment. The
 * equipment arrays are sized by PlayerGeneralLogicDataV2.EquipmentNum, with three skill columns
 * per slot. GetMaxHp, GetPower and GetInfiniteLevelPointValue read fixed slots: slot 7 gives the
 * role value, slot 0 feeds costume logic, slots 1 to 3 weapon logic and slots 4 to 6 passive
 * logic. Those slots must be set before these results reflect the player.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

[System.Serializable()]
public class FriendItemV2
{
	/// <summary>
	/// Localization keys passed to LocalizationGeneralLogicData.GetText by GetDisplayName and
	/// GetLastLoginText.
	/// </summary>
	[System.NonSerialized]
	public static int DefaultPlayerNameKey = 10112;
	[System.NonSerialized]
	public static int TimeMinutesAgoKey = 10108;
	[System.NonSerialized]
	public static int TimeHoursAgoKey = 10109;
	[System.NonSerialized]
	public static int TimeDaysAgoKey = 10110;
	[System.NonSerialized]
	public static int TimeLongAgoKey = 10111;
	[System.NonSerialized]
	public static int SkillSlotCount = 3;
	private int _playerID;
	private int _establishedTime;
	private string _playerNickName;
	private int _Lv;
	private int _VIPLv;
	private bool _new;
	private int _lastLoginTime;
	/// <summary>
	/// Per-slot equipment data, indexed by slot number; the two-dimensional skill arrays hold up to
	/// three skill ids and levels per slot.
	/// </summary>
	private int[] _equipedItemMID;
	private int[] _equipedItemlevel;
	private int[] _equipedItemStar;
	private int[] _equipedItemSkillCount;
	private int[,] _equipedItemSkillID;
	private int[,] _equipedItemSkillLevel;
	private int _lastFightTime;
	private int _maxInfiniteLevelPoint;
	private string _societyName;
	private int _emblemMid;

	/// <summary>
	/// Every numeric field starts at zero and the nickname starts empty, so an unset slot reads as
	/// item id 0, which the power and score sums skip. _societyName stays null until SetSocietyName
	/// is called.
	/// </summary>
	public FriendItemV2( int playerId )
	{
		_playerID = playerId;
		_establishedTime = 0;
		_playerNickName = string.Empty;
		_Lv = 0;
		_VIPLv = 0;
		_new = false;
		_lastLoginTime = 0;
		_equipedItemMID = new int[PlayerGeneralLogicDataV2.EquipmentNum];
		_equipedItemlevel = new int[PlayerGeneralLogicDataV2.EquipmentNum];
		_equipedItemStar = new int[PlayerGeneralLogicDataV2.EquipmentNum];
		_equipedItemSkillCount = new int[PlayerGeneralLogicDataV2.EquipmentNum];
		_equipedItemSkillID = ((int[,])System.Array.CreateInstance(typeof(int), new int[]{PlayerGeneralLogicDataV2.EquipmentNum, 3}));
		_equipedItemSkillLevel = ((int[,])System.Array.CreateInstance(typeof(int), new int[]{PlayerGeneralLogicDataV2.EquipmentNum, 3}));
		_lastFightTime = 0;
		_maxInfiniteLevelPoint = 0;
		_emblemMid = 0;
	}

	public virtual void SetPlayerId( int value )
	{
		_playerID = value;
	}

	public virtual void SetEstablishedTime( int value )
	{
		_establishedTime = value;
	}

	public virtual void SetLastLoginTime( int value )
	{
		_lastLoginTime = value;
	}

	public virtual void SetPlayerNickName( string value )
	{
		_playerNickName = value;
	}

	public virtual void SetLevel( int value )
	{
		_Lv = value;
	}

	public virtual void SetVipLevel( int value )
	{
		_VIPLv = value;
	}

	public virtual void SetIsNew( bool value )
	{
		_new = value;
	}

	/// <summary>
	/// Stores the id as returned by EquipmentGeneralLogic.NormalizeByCategory for that slot, so
	/// GetEquipedItemId can differ from the id passed in. A slot at or above EquipmentNum throws
	/// IndexOutOfRangeException.
	/// </summary>
	public virtual void SetEquipedItem( int slot, int itemId, int level )
	{
		_equipedItemMID[slot] = EquipmentGeneralLogic.NormalizeByCategory(itemId, slot);
		_equipedItemlevel[slot] = level;
	}

	/// <summary>
	/// skillIds and skillLevels are read in parallel for skillIds.Length entries, and the byte
	/// levels are widened to int. skillCount is stored as given, separately from the number of
	/// entries copied.
	/// </summary>
	public virtual void SetEquipedItem( int slot, int itemId, int level, int star, byte skillCount, int[] skillIds, byte[] skillLevels )
	{
		SetEquipedItem(slot, itemId, level);
		_equipedItemStar[slot] = star;
		_equipedItemSkillCount[slot] = skillCount;
		for ( int k = 0; k < ((System.Array)skillIds).Length; k++ )
		{
			_equipedItemSkillID[slot, k] = skillIds[k];
			_equipedItemSkillLevel[slot, k] = skillLevels[k];
		}

	}

	public virtual void SetLastFightTime( int value )
	{
		_lastFightTime = value;
	}

	/// <summary>
	/// With no nickname, the result is the localized default-name text followed by the numeric id;
	/// for example, id 512 gives that text with 512 appended.
	/// </summary>
	public virtual string GetDisplayName()
	{
		string name;
		if ( !string.IsNullOrEmpty(_playerNickName) && _playerNickName.Length > 0 )
		{
			name = _playerNickName;
		}
		else
		{
			name = ((LocalizationGeneralLogicData.GetText(DefaultPlayerNameKey) + _playerID));
		}
		return name;
	}

	public virtual int GetPlayerId()
	{
		return _playerID;
	}

	public virtual string GetPlayerNickName()
	{
		return _playerNickName;
	}

	public virtual int GetEstablishedTime()
	{
		return _establishedTime;
	}

	public virtual int GetLastLoginTime()
	{
		return _lastLoginTime;
	}

	/// <summary>
	/// Turns the time since the last login into relative text. Elapsed seconds are floored at 60,
	/// so a future or very recent timestamp reads as one minute.
	/// </summary>
	public virtual string GetLastLoginText()
	{
		int elapsed = GlobalVars.GetUnixTimeNow() - _lastLoginTime >= 60 ? GlobalVars.GetUnixTimeNow() - _lastLoginTime : 60;
		// A localized template may contain #1, which is replaced by the count; a template without
		// it is returned unchanged.
		Regex placeholder = new Regex("#1");
		string text = null;
		string result;
		// Buckets use integer division: under an hour gives minutes, under a day gives hours, and
		// under a week gives days. For example, 7300 seconds falls in the hour bucket and gives
		// 7300 / 3600 = 2. A week or more uses the long-ago text with no number.
		if ( elapsed < 3600 )
		{
			text = LocalizationGeneralLogicData.GetText(TimeMinutesAgoKey);
			if ( placeholder.IsMatch(text) )
			{
				text = placeholder.Replace(text, ((string.Empty + (elapsed / 60))));
			}
			result = text;
		}
		else if ( elapsed < 86400 )
		{
			text = LocalizationGeneralLogicData.GetText(TimeHoursAgoKey);
			if ( placeholder.IsMatch(text) )
			{
				text = placeholder.Replace(text, ((string.Empty + (elapsed / 3600))));
			}
			result = text;
		}
		else if ( elapsed < 604800 )
		{
			text = LocalizationGeneralLogicData.GetText(TimeDaysAgoKey);
			if ( placeholder.IsMatch(text) )
			{
				text = placeholder.Replace(text, ((string.Empty + (elapsed / 86400))));
			}
			result = text;
		}
		else
		{
			result = LocalizationGeneralLogicData.GetText(TimeLongAgoKey);
		}

		return result;
	}

	public virtual int GetLevel()
	{
		return _Lv;
	}

	public virtual int GetVipLevel()
	{
		return _VIPLv;
	}

	public virtual string GetEmblemName()
	{
		return 	EmblemGeneralLogic.GetEmblemName(_emblemMid, _VIPLv);
	}

	public virtual int GetEmblemRank()
	{
		return 	EmblemGeneralLogic.GetEmblemRank(_emblemMid, _VIPLv);
	}

	public virtual bool GetIsNew()
	{
		return _new;
	}

	/// <summary>
	/// Passes the stored id through EquipmentGeneralLogic.NormalizeRoleId; the combat calculations
	/// below use this value rather than the raw id.
	/// </summary>
	public virtual int GetEquipedItemPower( int slot )
	{
		return EquipmentGeneralLogic.NormalizeRoleId(_equipedItemMID[slot]);
	}

	public virtual int GetEquipedItemId( int slot )
	{
		return _equipedItemMID[slot];
	}

	public virtual int GetEquipedItemLevel( int slot )
	{
		return _equipedItemlevel[slot];
	}

	public virtual int GetEquipedItemStar( int slot )
	{
		return _equipedItemStar[slot];
	}

	/// <summary>
	/// Returns a fresh copy, so callers can modify the array without affecting this object.
	/// </summary>
	public virtual int[] GetEquipedItemIds()
	{
		int[] result = new int[_equipedItemMID.Length];
		for ( int k = 0; k < _equipedItemMID.Length; k++ )
		{
			result[k] = _equipedItemMID[k];
		}
		return result;
	}

	public virtual int[] GetEquipedItemLevels()
	{
		int[] result = new int[_equipedItemlevel.Length];
		for ( int k = 0; k < _equipedItemlevel.Length; k++ )
		{
			result[k] = _equipedItemlevel[k];
		}
		return result;
	}

	public virtual int[] GetEquipedItemStars()
	{
		int[] result = new int[_equipedItemStar.Length];
		for ( int k = 0; k < _equipedItemStar.Length; k++ )
		{
			result[k] = _equipedItemStar[k];
		}
		return result;
	}

	public virtual int GetEquipedItemSkillCount( int slot )
	{
		return _equipedItemSkillCount[slot];
	}

	/// <summary>
	/// Returns the internal array itself, so a caller's writes change this object's skill data; the
	/// At variants below return copies of one row.
	/// </summary>
	public virtual int[,] GetEquipedItemSkillIds()
	{
		return _equipedItemSkillID;
	}

	public virtual int[] GetEquipedItemSkillIdsAt( int slot )
	{
		int[] result = new int[3];
		for ( int k = 0; k < 3; k++ )
		{
			result[k] = _equipedItemSkillID[slot, k];
		}
		return result;
	}

	public virtual int[,] GetEquipedItemSkillLevels()
	{
		return _equipedItemSkillLevel;
	}

	public virtual int[] GetEquipedItemSkillLevelsAt( int slot )
	{
		int[] result = new int[3];
		for ( int k = 0; k < 3; k++ )
		{
			result[k] = _equipedItemSkillLevel[slot, k];
		}
		return result;
	}

	public virtual int GetLastFightTime()
	{
		return _lastFightTime;
	}

	/// <summary>
	/// Sums GetPrimaryStat from an EquipmentMetaBase built from the raw id and level of each
	/// occupied slot; slots holding id 0 are skipped.
	/// </summary>
	public virtual int GetEquipedItemsPowerSum()
	{
		int sum = 0;
		for ( int k = 0; k < _equipedItemMID.Length; k++ )
		{
			if ( _equipedItemMID[k] != 0 )
			{
				EquipmentMetaBase meta = new EquipmentMetaBase(_equipedItemMID[k], _equipedItemlevel[k]);
				sum += meta.GetPrimaryStat();
			}
		}
		return sum;
	}

	public virtual int GetPower()
	{
		return PlayerGeneralLogicV2.CalculateRolePower(GetEquipedItemPower(7), GetLevel());
	}

	/// <summary>
	/// Builds a base HP from level, costume and role, then scales it by the summed HP skill bonuses
	/// of the costume and passive slots.
	/// </summary>
	public virtual int GetMaxHp()
	{
		int i;
		int j;
		int roleId = GetEquipedItemPower(7);
		// The slot 0 value is floored at 1, so the costume lookups run with id 1 when the slot
		// holds 0.
		int costumeId = Mathf.Max(GetEquipedItemPower(0), 1);
		int costumeLevel = _equipedItemlevel[0];
		int costumeStar = _equipedItemStar[0];
		int[,] costumeSkillLevels = ((int[,])System.Array.CreateInstance(typeof(int), new int[]{1, 3}));
		int[] passiveIds = new int[]{GetEquipedItemPower(4), GetEquipedItemPower(5), GetEquipedItemPower(6)};
		int[] passiveLevels = new int[]{_equipedItemlevel[4], _equipedItemlevel[5], _equipedItemlevel[6]};
		int[,] passiveSkillLevels = ((int[,])System.Array.CreateInstance(typeof(int), new int[]{3, 3}));
		// Copies the skill levels of slot 0 and of slots 4 to 6 into local arrays; row j of
		// passiveSkillLevels holds slot j + 4.
		for ( i = 0; i < 3; i++ )
		{
			costumeSkillLevels[0, i] = _equipedItemSkillLevel[0, i];
			for ( j = 0; j < 3; j++ )
			{
				passiveSkillLevels[j, i] = _equipedItemSkillLevel[(j + 4), i];
			}

		}

		// Base HP is the level table entry, plus the costume's passive HP scaled by (1 + star
		// addition), plus the value RoleGeneralLogic.rfz returns for the role id, truncated to
		// int.
		int baseHp = 	((int)(((PlayerGeneralLogicDataV2.LevelExpCapTable[_Lv] + ((CostumeGeneralLogicV2.getPassiveHPV2(costumeId, costumeLevel) * ((1 + CostumeGeneralLogicV2.GetCostumeStarAddition(costumeId, costumeStar))))) + RoleGeneralLogic.rfz(roleId)))));
		float hpBonus = 0;
		int skillId;
		string skillName = null;
		// Computed once before the loops, because both the costume and the passive branches need
		// it.
		bool hasBlackFireBlade = HasBlackFireBlade();
		if ( costumeId > 0 )
		{
			for ( i = 0; i < CostumeGeneralLogicV2.SkillCounts[costumeId]; i++ )
			{
				skillId = CostumeGeneralLogicV2.SkillIds[costumeId][i];
				skillName = EquipmentGeneralLogicData.GetSkillName(skillId);
				// An hp_increase skill adds the value with last argument 0. The black-fire variant
				// adds that value too, and also the value with last argument 1 when a weapon slot
				// carries black_fire_blade.
				if ( skillName == "hp_increase" )
				{
					hpBonus += CostumeGeneralLogicV2.GetPossiveValue(costumeId, costumeLevel, skillId, costumeSkillLevels[0, i], 0);
				}
				else if ( skillName == "hp_increase_black_fire_enhance" )
				{
					hpBonus += CostumeGeneralLogicV2.GetPossiveValue(costumeId, costumeLevel, skillId, costumeSkillLevels[0, i], 0);
					if ( hasBlackFireBlade )
					{
						hpBonus += CostumeGeneralLogicV2.GetPossiveValue(costumeId, costumeLevel, skillId, costumeSkillLevels[0, i], 1);
					}
				}
			}
		}
		for ( i = 0; i < passiveIds.Length; i++ )
		{
			if ( passiveIds[i] > 0 )
			{
				for ( j = 0; j < PossiveGeneralLogicV2.SkillCounts[passiveIds[i]]; j++ )
				{
					skillId = PossiveGeneralLogicV2.SkillIds[passiveIds[i]][j];
					skillName = EquipmentGeneralLogicData.GetSkillName(skillId);
					if ( skillName == "hp_increase" )
					{
						hpBonus += PossiveGeneralLogicV2.GetPossiveValue(passiveIds[i], passiveLevels[i], skillId, passiveSkillLevels[i, j], 0);
					}
					else if ( skillName == "hp_increase_black_fire_enhance" )
					{
						hpBonus += PossiveGeneralLogicV2.GetPossiveValue(passiveIds[i], passiveLevels[i], skillId, passiveSkillLevels[i, j], 0);
						if ( hasBlackFireBlade )
						{
							hpBonus += PossiveGeneralLogicV2.GetPossiveValue(passiveIds[i], passiveLevels[i], skillId, passiveSkillLevels[i, j], 1);
						}
					}
				}
			}
		}
		// hpBonus is a fraction: base 1000 with bonuses 0.1 and 0.05 gives (int)(1000 * 1.15) =
		// 1150.
		return 	((int)(baseHp * (1 + hpBonus)));
	}

	/// <summary>
	/// Scans slots 1 to 3 through WeaponGeneralLogicV2.GetSkillNames, skips empty slots and stops
	/// at the first black_fire_blade match.
	/// </summary>
	bool HasBlackFireBlade()
	{
		int[] weaponIds = new int[]{GetEquipedItemPower(1), GetEquipedItemPower(2), GetEquipedItemPower(3)};
		for ( int k = 0; k < weaponIds.Length; k++ )
		{
			if ( weaponIds[k] != 0 )
			{
				string[] skillNames = WeaponGeneralLogicV2.GetSkillNames(weaponIds[k]);
				for ( int n = 0; n < skillNames.Length; n++ )
				{
					if ( skillNames[n] == "black_fire_blade" )
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Combines role and costume into one index: (role - 1) * CostumeCountInEachLevel + costume,
	/// with the costume floored at 1. For example, role 2 and costume 3 give
	/// CostumeCountInEachLevel + 3. NotificationItemV2.GetAvatarIndex uses the same formula.
	/// </summary>
	public virtual int GetInfiniteLevelPointValue()
	{
		int costumeId = Mathf.Max(GetEquipedItemPower(0), 1);
		int roleId = GetEquipedItemPower(7);
		return ((roleId - 1) * CostumeGeneralLogicV2.CostumeCountInEachLevel + costumeId);
	}

	public virtual bool IsEstablishedFlagSet()
	{
		return _establishedTime == 1280267845;
	}

	public virtual int GetMaxInfiniteLevelPoint()
	{
		return _maxInfiniteLevelPoint;
	}

	public virtual void SetMaxInfiniteLevelPoint( int value )
	{
		_maxInfiniteLevelPoint = value;
	}

	public virtual string GetSocietyName()
	{
		return _societyName;
	}

	public virtual void SetSocietyName( string value )
	{
		_societyName = value;
	}

	public virtual void SetEmblemMid( int value )
	{
		_emblemMid = value;
	}

	/// <summary>
	/// Works like GetEquipedItemsPowerSum, but builds each EquipmentMetaBase with star, skill count
	/// and copied skill rows, and sums GetScore instead.
	/// </summary>
	public virtual int GetEquipedItemsScore()
	{
		int sum = 0;
		for ( int k = 0; k < GetEquipedItemIds().Length; k++ )
		{
			if ( GetEquipedItemId(k) != 0 )
			{
				EquipmentMetaBase meta = new EquipmentMetaBase(GetEquipedItemId(k), GetEquipedItemLevel(k), GetEquipedItemStar(k), ((byte)(GetEquipedItemSkillCount(k))), GetEquipedItemSkillIdsAt(k), GetEquipedItemSkillLevelsAt(k));
				sum += meta.GetScore();
			}
		}
		return sum;
	}
}
