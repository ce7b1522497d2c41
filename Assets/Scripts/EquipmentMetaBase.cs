/*
 * Models one piece of equipment that is identified by a meta ID. The item's kind comes from which
 * block of 1000 the meta ID falls in, and each getter reads its values from that kind's static
 * tables. Weapon tables are indexed by the raw meta ID; the other kinds subtract the start of
 * their block (1000, 2000, 3000 or 4000). Each instance holds its own mutable state: level,
 * pending experience, star, the new flag, a protection byte, and parallel lists of skill IDs and
 * levels. Every constructor chains to the full constructor, which ends in InitSkills; InitSkills
 * reconciles skills supplied from outside with the table defaults. Skill descriptions replace #n
 * placeholders in localized text with computed values, formatted by FormatNumber.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

[Serializable]
public class EquipmentMetaBase
{
	/// <summary>
	/// Kind ID from GetMetaTypeId. Nearly every getter branches on it and throws
	/// INVALID_STATE_EXCEPTION for a kind the getter has no table for.
	/// </summary>
	private SafeInt _typeID;
	private SafeInt _metaID;
	private int _UID;
	/// <summary>
	/// Raw level, which can be 0. Stat lookups go through GetEffectiveLevel, which lifts 0 or less
	/// to 1. Experience-cost lookups use the raw value.
	/// </summary>
	private SafeInt _EXPLevel;
	/// <summary>
	/// Experience gathered toward the next level. It is compared against GetExpCostForLevel to get
	/// the remaining cost and the progress ratio.
	/// </summary>
	private SafeInt _EXPforNextLevel;
	private bool _new;
	/// <summary>
	/// IsProtected is true only when this byte is exactly 1.
	/// </summary>
	private byte _protection;
	/// <summary>
	/// Star count. Each star adds 10000 to the sell price, scales GetScore, and selects the star
	/// addition used in GetMainValue.
	/// </summary>
	private SafeInt _star;
	/// <summary>
	/// Parallel to _skill_levels and indexed by slot. Both stay null when InitSkills returns early
	/// (meta ID 0, materials, SkipKind items); GetSkillId then falls back to a table lookup by
	/// skill name.
	/// </summary>
	private SafeList<int> _skill_ids;
	private SafeList<int> _skill_levels;
	/// <summary>
	/// Builds an owned item with a UID and stars, at level 0 with no pending experience. No skills
	/// are passed, so InitSkills fills in the table defaults at level 0. The star is cast to byte,
	/// so a value must fit in 0–255.
	/// </summary>
	public EquipmentMetaBase(int sheetMetaID, int toUseUID, int star) : this(GetMetaTypeId(sheetMetaID), sheetMetaID, 0, toUseUID, 0, (byte)0, (byte)star, (byte)0, (int[])null, (int[])null)
	{
	}
	/// <summary>
	/// An item of the sheet at the given level, with no stars, as shown before it is owned.
	/// </summary>
	public EquipmentMetaBase(int sheetMetaID, int level) : this(sheetMetaID, level, 0)
	{
	}
	/// <summary>
	/// Another player's item as the server describes it: level, stars and its skills.
	/// </summary>
	public EquipmentMetaBase(int sheetMetaID, int level, int star, byte skillCount, int[] skillIDs, int[] skillLevels) : this(GetMetaTypeId(sheetMetaID), sheetMetaID, 0, level, 0, (byte)0, (byte)star, skillCount, skillIDs, skillLevels)
	{
	}
	/// <summary>
	/// Every field is assigned before InitSkills runs, because InitSkills reads _metaID and _typeID
	/// through GetSkillCount and GetBaseSkillId. _new always starts false.
	/// </summary>
	public EquipmentMetaBase(int typeID, int metaID, int uid, int expLevel, int expForNextLevel, byte protection, byte star, byte skillCount, int[] skillIDs, int[] skillLevels)
	{
		_typeID = new SafeInt(typeID);
		_metaID = new SafeInt(metaID);
		_UID = uid;
		_EXPLevel = new SafeInt(expLevel);
		_EXPforNextLevel = new SafeInt(expForNextLevel);
		_new = false;
		_protection = protection;
		_star = new SafeInt((int)star);
		// Must stay the last step: it needs the kind and meta ID already set.
		InitSkills(skillCount, skillIDs, skillLevels);
	}
	/// <summary>
	/// Text keys passed to LocalizationGeneralLogicData.GetText by GetEffectText to build the
	/// weapon stat lines. They are public, mutable statics.
	/// </summary>
	[NonSerialized]
	public static int UnitSuffixKey = 10023;
	[NonSerialized]
	public static int DamageLabelKey = 10020;
	[NonSerialized]
	public static int AmmoLabelKey = 10021;
	[NonSerialized]
	public static int RateLabelKey = 10022;
	[NonSerialized]
	public static int RangeLabelKey = 10137;
	[NonSerialized]
	public static int ReloadLabelKey = 10138;
	[NonSerialized]
	public static int DurationLabelKey = 10139;
	/// <summary>
	/// Stars an item of any kind can reach.
	/// </summary>
	[NonSerialized]
	public static int MaxStar = 5;
	/// <summary>
	/// The array order defines GetWeaponKindIndex: "pistol" is 0, "shotgun" is 1, and so on up to
	/// "special" at 8.
	/// </summary>
	[NonSerialized]
	private static string[] _skillPreWeapons = new string[]{"pistol", "shotgun", "autogun", "sniper", "rpg", "near", "throw", "place", "special"};
	/// <summary>
	/// Maps each block of 1000 IDs to one kind. For example, 1500 gives CostumeKindId and 4200
	/// gives SkipKindId. Any ID of 6000 or more throws, while a negative ID falls into the weapon
	/// branch because it is below 1000.
	/// </summary>
	public static int GetMetaTypeId(int a)
	{
		int r;
		r = default(int);
		if (a < 1000) r = EquipmentGeneralLogicData.WeaponKindId;
		else if (a < 2000) r = EquipmentGeneralLogicData.CostumeKindId;
		else if (a < 3000) r = EquipmentGeneralLogicData.PossiveKindId;
		else if (a < 4000) r = EquipmentGeneralLogicData.MaterialKindId;
		else if (a < 5000) r = EquipmentGeneralLogicData.SkipKindId;
		else if (a < 6000) r = EquipmentGeneralLogicData.ExtraKindId;
		else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		return r;
	}
	/// <summary>
	/// Overwrites the level and the pending experience with no range check. IsMaxLevel and the cost
	/// lookups then use the new values as given.
	/// </summary>
	public virtual void SetExperience(int level, int exp)
	{
		_EXPLevel.value = level;
		_EXPforNextLevel.value = exp;
	}
	public virtual int GetTypeId() => _typeID.value;
	public virtual int GetMetaId() => _metaID.value;
	public virtual int GetUid() => _UID;
	public virtual int GetEffectiveLevel() => _EXPLevel.value <= 0 ? 1 : _EXPLevel.value;
	public virtual int GetExpForNextLevel() => _EXPforNextLevel.value;
	/// <summary>
	/// Example: cost 120 at the current level with 50 pending gives 70. With 130 pending it gives
	/// 0, and at max level it always gives 0.
	/// </summary>
	public virtual int GetExpStillNeeded()
	{
		// Experience still needed to reach the next level; zero at max level or when the pending
		// experience already covers the cost.
		return !IsMaxLevel() ? GetExpCostForLevel() <= GetExpForNextLevel() ? 0 : GetExpCostForLevel() - GetExpForNextLevel() : 0;
	}
	/// <summary>
	/// Returns the selector (1–7) that GetExpCostAt uses to choose a cost table. SkipKind and
	/// ExtraKind items throw here, so every experience method throws for them too.
	/// </summary>
	public virtual int GetExpTableIndex()
	{
		int r;
		r = default(int);
		int id = _typeID.value;
		if (id == EquipmentGeneralLogicData.WeaponKindId) r = WeaponGeneralLogicV2.kxd[_metaID.value];
		else if (id == EquipmentGeneralLogicData.CostumeKindId) r = CostumeGeneralLogicV2.jyl[_metaID.value - 1000];
		else if (id == EquipmentGeneralLogicData.PossiveKindId) r = PossiveGeneralLogicV2.kpz[_metaID.value - 2000];
		else if (id == EquipmentGeneralLogicData.MaterialKindId) r = MaterialGeneralLogic.Column11[_metaID.value - 3000];
		else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		return r;
	}
	/// <summary>
	/// Simulates adding value experience starting from the current level. It adds value to the
	/// pending experience, then subtracts each level's cost in turn, stopping once the remainder is
	/// 0 or below, or once the max level is reached. Example: level 3, pending 20, value 100 gives
	/// 120. The cost at level 3 is 50, leaving 70, so the level becomes 4. The cost at level 4 is
	/// 80, leaving −10, so it returns 4. A remainder of exactly 0 keeps the level where it is
	/// rather than advancing it.
	/// </summary>
	public virtual int GetLevelForExp(int value)
	{
		var originalValue = _EXPLevel.value;
		var expRaw = value + GetExpForNextLevel();
		var maxLevel = GetMaxLevel();
		for (;;)
		{
			var lvExp = GetExpCostAt(originalValue);
			expRaw -= lvExp;
			if (expRaw <= 0)
			{
				break;
			}
			originalValue++;
			// Caps the result at GetMaxLevel even when experience is left over. This also ends the
			// loop if every cost is 0.
			if (originalValue >= maxLevel)
			{
				break;
			}
		}
		return originalValue;
	}
	public virtual int GetExpCostForLevel() => GetExpCostAt(_EXPLevel.value);
	/// <summary>
	/// The argument is used as a level index into one of seven cost tables chosen by
	/// GetExpTableIndex. For example, selector 2 and index 5 read PowerupExpGrowth[5]. A selector
	/// outside 1–7 returns 0.
	/// </summary>
	public virtual int GetExpCostAt(int exp)
	{
		int r = 0;
		var eType = GetExpTableIndex();

		switch (eType)
		{
			case 1:
				r = EquipmentGeneralLogicData.PowerupExpBase[exp];
				break;
			case 2:
				r = EquipmentGeneralLogicData.PowerupExpGrowth[exp];
				break;
			case 3:
				r = EquipmentGeneralLogicData.PowerupExpCap[exp];
				break;
			case 4:
				r = EquipmentGeneralLogicData.PowerupExpStep[exp];
				break;
			case 5:
				r = EquipmentGeneralLogicData.PowerupExpBonus[exp];
				break;
			case 6:
				r = EquipmentGeneralLogicData.PowerupExpLimit[exp];
				break;
			case 7:
				r = EquipmentGeneralLogicData.PowerupExpScale[exp];
				break;
		}
		return r;
	}
	/// <summary>
	/// Progress toward the next level. Example: 30 pending of a 120 cost gives 0.25. It returns 1
	/// at max level and 0 when the cost is 0, and can exceed 1 when the pending experience is
	/// larger than the cost.
	/// </summary>
	public virtual float GetExpRatio()
	{
		return !IsMaxLevel() ? GetExpCostForLevel() != 0 ? 1f * GetExpForNextLevel() / GetExpCostForLevel() : 0 : 1f;
	}
	/// <summary>
	/// Ignores its argument and returns 0.8 for every item.
	/// </summary>
	public virtual float GetSacrificeRatio(int sellLevel) => .8f;
	/// <summary>
	/// Requires exact equality with the table's max level.
	/// </summary>
	public virtual bool IsMaxLevel() => _EXPLevel.value == GetMaxLevel();
	/// <summary>
	/// Primary table column per kind. SkipKind gives 0 and ExtraKind throws.
	/// </summary>
	public virtual int GetPrimaryStat()
	{
		int r;
		r = default(int);
		int id = _typeID.value;
		if (id == EquipmentGeneralLogicData.WeaponKindId) r = WeaponGeneralLogicV2.kxb[_metaID.value];
		else if (id == EquipmentGeneralLogicData.CostumeKindId) r = CostumeGeneralLogicV2.jyj[_metaID.value - 1000];
		else if (id == EquipmentGeneralLogicData.PossiveKindId) r = PossiveGeneralLogicV2.kpx[_metaID.value - 2000];
		else if (id == EquipmentGeneralLogicData.MaterialKindId) r = MaterialGeneralLogic.Values[_metaID.value - 3000];
		else if (id == EquipmentGeneralLogicData.SkipKindId) r = 0;
		else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		return r;
	}
	/// <summary>
	/// SkipKind reads RoleAttacks by offset. ExtraKind asks EmblemGeneralLogic with the unshifted
	/// meta ID and 0 as the second argument.
	/// </summary>
	public virtual int GetSecondaryStat()
	{
		int r;
		r = default(int);
		int id = _typeID.value;
		if (id == EquipmentGeneralLogicData.WeaponKindId) r = WeaponGeneralLogicV2.kxn[_metaID.value];
		else if (id == EquipmentGeneralLogicData.CostumeKindId) r = CostumeGeneralLogicV2.jyr[_metaID.value - 1000];
		else if (id == EquipmentGeneralLogicData.PossiveKindId) r = PossiveGeneralLogicV2.kqe[_metaID.value - 2000];
		else if (id == EquipmentGeneralLogicData.MaterialKindId) r = MaterialGeneralLogic.Prices[_metaID.value - 3000];
		else if (id == EquipmentGeneralLogicData.SkipKindId) r = RoleGeneralLogicData.RoleAttacks[_metaID.value - 4000];
		else if (id == EquipmentGeneralLogicData.ExtraKindId) r = EmblemGeneralLogic.GetEmblemBonus(_metaID.value, 0);
		else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		return r;
	}
	/// <summary>
	/// Same dispatch as GetSecondaryStat. SkipKind reads RoleLuck, and ExtraKind reads the emblem
	/// rank.
	/// </summary>
	public virtual int GetTertiaryStat()
	{
		int r;
		r = default(int);
		int id = _typeID.value;
		if (id == EquipmentGeneralLogicData.WeaponKindId) r = WeaponGeneralLogicV2.kxq[_metaID.value];
		else if (id == EquipmentGeneralLogicData.CostumeKindId) r = CostumeGeneralLogicV2.jyu[_metaID.value - 1000];
		else if (id == EquipmentGeneralLogicData.PossiveKindId) r = PossiveGeneralLogicV2.kqh[_metaID.value - 2000];
		else if (id == EquipmentGeneralLogicData.MaterialKindId) r = MaterialGeneralLogic.CurrentValues[_metaID.value - 3000];
		else if (id == EquipmentGeneralLogicData.SkipKindId) r = RoleGeneralLogicData.RoleLuck[_metaID.value - 4000];
		else if (id == EquipmentGeneralLogicData.ExtraKindId) r = EmblemGeneralLogic.GetEmblemRank(_metaID.value, 0);
		else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		return r;
	}
	/// <summary>
	/// Feeds GetScore. SkipKind and ExtraKind contribute 0.
	/// </summary>
	public virtual int GetStatFour()
	{
		int r;
		r = default(int);
		int id = _typeID.value;
		if (id == EquipmentGeneralLogicData.WeaponKindId) r = WeaponGeneralLogicV2.kxa[_metaID.value];
		else if (id == EquipmentGeneralLogicData.CostumeKindId) r = CostumeGeneralLogicV2.jyi[_metaID.value - 1000];
		else if (id == EquipmentGeneralLogicData.PossiveKindId) r = PossiveGeneralLogicV2.kpw[_metaID.value - 2000];
		else if (id == EquipmentGeneralLogicData.MaterialKindId) r = MaterialGeneralLogic.Rarities[_metaID.value - 3000];
		else if (id == EquipmentGeneralLogicData.SkipKindId) r = 0;
		else if (id == EquipmentGeneralLogicData.ExtraKindId) r = 0;
		else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		return r;
	}
	/// <summary>
	/// SkipKind gives 0 and ExtraKind throws.
	/// </summary>
	public virtual int GetExtraStat()
	{
		int r;
		r = default(int);
		int id = _typeID.value;
		if (id == EquipmentGeneralLogicData.WeaponKindId) r = WeaponGeneralLogicV2.kzx[_metaID.value];
		else if (id == EquipmentGeneralLogicData.CostumeKindId) r = CostumeGeneralLogicV2.jzc[_metaID.value - 1000];
		else if (id == EquipmentGeneralLogicData.PossiveKindId) r = PossiveGeneralLogicV2.kqn[_metaID.value - 2000];
		else if (id == EquipmentGeneralLogicData.MaterialKindId) r = MaterialGeneralLogic.Column16[_metaID.value - 3000];
		else if (id == EquipmentGeneralLogicData.SkipKindId) r = 0;
		else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		return r;
	}
	/// <summary>
	/// SkipKind gives 0, so IsMaxLevel is true only while such an item's level is 0. ExtraKind
	/// throws, and so does every caller, including IsMaxLevel and GetLevelForExp.
	/// </summary>
	public virtual int GetMaxLevel()
	{
		int r;
		r = default(int);
		int id = _typeID.value;
		if (id == EquipmentGeneralLogicData.WeaponKindId) r = WeaponGeneralLogicV2.kxc[_metaID.value];
		else if (id == EquipmentGeneralLogicData.CostumeKindId) r = CostumeGeneralLogicV2.jyk[_metaID.value - 1000];
		else if (id == EquipmentGeneralLogicData.PossiveKindId) r = PossiveGeneralLogicV2.kpy[_metaID.value - 2000];
		else if (id == EquipmentGeneralLogicData.MaterialKindId) r = MaterialGeneralLogic.MaxLevels[_metaID.value - 3000];
		else if (id == EquipmentGeneralLogicData.SkipKindId) r = 0;
		else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		return r;
	}
	/// <summary>
	/// A text ID of 0 means the item has no name, so it returns an empty string without calling
	/// GetText.
	/// </summary>
	public virtual string GetName()
	{
		int rs;
		rs = default(int);
		int id = _typeID.value;
		if (id == EquipmentGeneralLogicData.WeaponKindId) rs = WeaponGeneralLogicV2.kxo[_metaID.value];
		else if (id == EquipmentGeneralLogicData.CostumeKindId) rs = CostumeGeneralLogicV2.jys[_metaID.value - 1000];
		else if (id == EquipmentGeneralLogicData.PossiveKindId) rs = PossiveGeneralLogicV2.kqf[_metaID.value - 2000];
		else if (id == EquipmentGeneralLogicData.MaterialKindId) rs = MaterialGeneralLogic.Column12[_metaID.value - 3000];
		else if (id == EquipmentGeneralLogicData.SkipKindId) rs = RoleGeneralLogicData.RoleHealths[_metaID.value - 4000];
		else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		return rs != 0 ? LocalizationGeneralLogicData.GetText(rs) : string.Empty;
	}
	/// <summary>
	/// The text ID of the item's name, 0 when it has none.
	/// </summary>
	public virtual int GetNameTextId()
	{
		// Uses the same table choice as GetName but returns the raw ID. The two methods must
		// change together when a kind is added.
		int id = _typeID.value;
		if (id == EquipmentGeneralLogicData.WeaponKindId) return WeaponGeneralLogicV2.kxo[_metaID.value];
		if (id == EquipmentGeneralLogicData.CostumeKindId) return CostumeGeneralLogicV2.jys[_metaID.value - 1000];
		if (id == EquipmentGeneralLogicData.PossiveKindId) return PossiveGeneralLogicV2.kqf[_metaID.value - 2000];
		if (id == EquipmentGeneralLogicData.MaterialKindId) return MaterialGeneralLogic.Column12[_metaID.value - 3000];
		if (id == EquipmentGeneralLogicData.SkipKindId) return RoleGeneralLogicData.RoleHealths[_metaID.value - 4000];
		throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	/// <summary>
	/// Only the four table-backed kinds have a sort value; SkipKind and ExtraKind throw.
	/// </summary>
	public virtual int GetSortOrder()
	{
		int r;
		r = default(int);
		int id = _typeID.value;
		if (id == EquipmentGeneralLogicData.WeaponKindId) r = WeaponGeneralLogicV2.kxp[_metaID.value];
		else if (id == EquipmentGeneralLogicData.CostumeKindId) r = CostumeGeneralLogicV2.jyt[_metaID.value - 1000];
		else if (id == EquipmentGeneralLogicData.PossiveKindId) r = PossiveGeneralLogicV2.kqg[_metaID.value - 2000];
		else if (id == EquipmentGeneralLogicData.MaterialKindId) r = MaterialGeneralLogic.Column13[_metaID.value - 3000];
		else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		return r;
	}
	/// <summary>
	/// Weapons only. It uses the effective level, so an item at level 0 reports its level-1 ammo.
	/// </summary>
	public virtual int GetWeaponAmmo()
	{
		int r;
		r = default(int);
		int id = _typeID.value;
		if (id == EquipmentGeneralLogicData.WeaponKindId) r = WeaponGeneralLogicV2.GetMaxBulletsNumber(_metaID.value, GetEffectiveLevel());
		else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		return r;
	}
	/// <summary>
	/// Weapons only: the attack value at the effective level times the kyb entry, with 0 treated as
	/// 1. Example: attack 40 with kyb 3 gives 120, and with kyb 0 gives 40.
	/// </summary>
	public virtual int GetDamage()
	{
		int r;
		r = default(int);
		int id = _typeID.value;
		if (id == EquipmentGeneralLogicData.WeaponKindId) r = WeaponGeneralLogicV2.GetAttackValue(_metaID.value, GetEffectiveLevel()) * (WeaponGeneralLogicV2.kyb[_metaID.value] != 0 ? WeaponGeneralLogicV2.kyb[_metaID.value] : 1);
		else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		return r;
	}
	/// <summary>
	/// Weapons only: returns GetAttackSpeedPerSecond rounded to one decimal place.
	/// </summary>
	public virtual float GetRange()
	{
		float r;
		r = default(float);
		int id = _typeID.value;
		if (id == EquipmentGeneralLogicData.WeaponKindId) r = WeaponGeneralLogicV2.GetAttackSpeedPerSecond(_metaID.value, GetEffectiveLevel());
		else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		// Mathf.Round rounds halves to even. For example, 2.347 becomes 23.47, then 23, then 2.3,
		// while 2.25 becomes 22.5, then 22, then 2.2.
		r = Mathf.Round(r * 10) / 10;
		return r;
	}
	/// <summary>
	/// Costumes only, at the effective level, with the meta ID shifted by 1000.
	/// </summary>
	public virtual int GetCostumeBonus()
	{
		int r;
		r = default(int);
		int id = _typeID.value;
		if (id == EquipmentGeneralLogicData.CostumeKindId) r = CostumeGeneralLogicV2.getPassiveHPV2(_metaID.value - 1000, GetEffectiveLevel());
		else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		return r;
	}
	/// <summary>
	/// Sets the size of the skill lists in InitSkills and the loop bounds in GetSkillIds and
	/// GetScore. Materials and ExtraKind items report 0.
	/// </summary>
	public virtual int GetSkillCount()
	{
		int r;
		r = default(int);
		int id = _typeID.value;
		if (id == EquipmentGeneralLogicData.WeaponKindId) r = WeaponGeneralLogicV2.SkillCounts[_metaID.value];
		else if (id == EquipmentGeneralLogicData.CostumeKindId) r = CostumeGeneralLogicV2.SkillCounts[_metaID.value - 1000];
		else if (id == EquipmentGeneralLogicData.PossiveKindId) r = PossiveGeneralLogicV2.SkillCounts[_metaID.value - 2000];
		else if (id == EquipmentGeneralLogicData.MaterialKindId) r = 0;
		else if (id == EquipmentGeneralLogicData.SkipKindId) r = RoleGeneralLogicData.RoleSkillCounts[_metaID.value - 4000];
		else if (id == EquipmentGeneralLogicData.ExtraKindId) r = 0;
		else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		return r;
	}
	/// <summary>
	/// Skill name of the table's default skill for the slot. GetSkillId matches this name when the
	/// stored lists are null.
	/// </summary>
	public virtual string GetSkillKey(int slot) => EquipmentGeneralLogicData.GetSkillName(GetBaseSkillId(slot));
	/// <summary>
	/// Each skill row keeps its base value at option and its per-level growth at option + 3.
	/// Example: base 0.1 and growth 0.02 at level 4 give 0.1 + 3 × 0.02 = 0.16. SkipKind reads the
	/// base value only, with no growth.
	/// </summary>
	public virtual float GetSkillValue(int index, int option, int level)
	{
		float r;
		r = default(float);
		int id = _typeID.value;
		if (id == EquipmentGeneralLogicData.WeaponKindId) r = WeaponGeneralLogicV2.kyw[_metaID.value][index][option] + (level - 1) * WeaponGeneralLogicV2.kyw[_metaID.value][index][option + 3];
		else if (id == EquipmentGeneralLogicData.CostumeKindId) r = CostumeGeneralLogicV2.jyz[_metaID.value - 1000][index][option] + (level - 1) * CostumeGeneralLogicV2.jyz[_metaID.value - 1000][index][option + 3];
		else if (id == EquipmentGeneralLogicData.PossiveKindId) r = PossiveGeneralLogicV2.kqk[_metaID.value - 2000][index][option] + (level - 1) * PossiveGeneralLogicV2.kqk[_metaID.value - 2000][index][option + 3];
		else if (id == EquipmentGeneralLogicData.SkipKindId) r = RoleGeneralLogicData.RoleSkillValues[_metaID.value - 4000][index][option];
		else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		return r;
	}
	/// <summary>
	/// 슬롯의 스킬 ID 
	/// </summary>
	public virtual int GetSkillId(int slot)
	{
		// When no lists were built, it finds the table default's name in SkillNames and returns
		// the ID at the same position, taking the first match. Otherwise it returns the stored ID,
		// which can be an ID supplied to the constructor.
		int returnValue;
		if (_skill_ids == null)
		{
			string sheetState = GetSkillKey(slot);
			for (int i = 0; i < EquipmentGeneralLogicData.SkillNames.Length; i++)
			{
				if (EquipmentGeneralLogicData.SkillNames[i] == sheetState)
				{
					return EquipmentGeneralLogicData.SkillIds[i];
				}
			}
		}

		returnValue = _skill_ids[slot];
		return returnValue;
	}
	/// <summary>
	/// Default skill ID per slot, straight from the kind's table. Only weapons, costumes and
	/// passives have one.
	/// </summary>
	public virtual int GetBaseSkillId(int index)
	{
		int r;
		r = default(int);
		int id = _typeID.value;
		if (id == EquipmentGeneralLogicData.WeaponKindId) r = WeaponGeneralLogicV2.SkillIds[_metaID.value][index];
		else if (id == EquipmentGeneralLogicData.CostumeKindId) r = CostumeGeneralLogicV2.SkillIds[_metaID.value - 1000][index];
		else if (id == EquipmentGeneralLogicData.PossiveKindId) r = PossiveGeneralLogicV2.SkillIds[_metaID.value - 2000][index];
		else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		return r;
	}
	/// <summary>
	/// Length comes from GetSkillCount. Each entry goes through GetSkillId, so stored IDs take
	/// precedence over the table defaults.
	/// </summary>
	public virtual int[] GetSkillIds()
	{
		var returnValue = new int[GetSkillCount()];
		for (int i = 0; i < GetSkillCount(); i++) returnValue[i] = GetSkillId(i);
		return returnValue;
	}
	/// <summary>
	/// Stored level for the slot. It is 0 for every slot filled from the table defaults.
	/// </summary>
	public virtual int GetSkillLevel(int slot) => _skill_levels[slot];
	/// <summary>
	/// The cap is looked up by raw meta ID and the resolved skill ID, not the table default.
	/// </summary>
	public virtual int GetSkillBonus(int slot) => EquipmentGeneralLogicData.GetSkillLevelCap(_metaID.value, GetSkillId(slot));
	/// <summary>
	/// The index serves both as the skill-row index and as the slot for GetSkillId. Example: a
	/// level value of 0.16, an unlock parameter of 0.05 and unlockLevel 2 give 0.26.
	/// </summary>
	public virtual float GetSkillValueAtLevel(int index, int option, int level, int unlockLevel)
	{
		float defaultValue = GetSkillValue(index, option, level);
		int propID = GetSkillId(index);
		// 해금 추가 수치
		float unlockValue = EquipmentGeneralLogicData.GetSkillParamValue(_metaID.value, propID, option);
		return defaultValue + unlockValue * unlockLevel;
	}
	/// <summary>
	/// The description entry is localized only when it starts with "TEXT" (ParseTextId turns it
	/// into a text ID); any other entry gives an empty string.
	/// </summary>
	public virtual string GetSkillSummary(int index)
	{
		string noncheck = EquipmentGeneralLogicData.GetSkillDescription(GetSkillId(index));
		return noncheck.StartsWith("TEXT") ? LocalizationGeneralLogicData.GetText(LocalizationGeneralLogicData.ParseTextId(noncheck)) : string.Empty;
	}
	/// <summary>
	/// Localizes the tooltip only when it starts with "TEXT", then fills placeholders #1 to #6 with
	/// the skill's option 0 to 5 values at the effective level.
	/// </summary>
	public virtual string GetSkillDescription(int slot)
	{
		EquipmentMetaBase npc = this;
		int sellLevel = GetEffectiveLevel();
		string propState = EquipmentGeneralLogicData.GetSkillTooltip(GetSkillId(slot));
		if (!propState.StartsWith("TEXT")) return string.Empty;
		string propText = LocalizationGeneralLogicData.GetText(LocalizationGeneralLogicData.ParseTextId(propState));
		Regex reg = null;
		// Within each i, the longer forms "#i%", "4#i" and "6#i" are replaced before the bare
		// "#i", so the bare pattern cannot consume part of them. Example: value 0.15 turns "#1%"
		// into "15%", and value 2.5 turns "4#1" into "10".
		for (int i = 1; i <= 6; i++)
		{
			reg = new Regex("#" + i + "%");
			if (reg.IsMatch(propText)) propText = reg.Replace(propText, npc.FormatNumber(GetSkillValue(slot, i - 1, sellLevel) * 100) + "%");
			reg = new Regex("4#" + i);
			if (reg.IsMatch(propText)) propText = reg.Replace(propText, npc.FormatNumber(GetSkillValue(slot, i - 1, sellLevel) * 4));
			reg = new Regex("6#" + i);
			if (reg.IsMatch(propText)) propText = reg.Replace(propText, npc.FormatNumber(GetSkillValue(slot, i - 1, sellLevel) * 6));
			reg = new Regex("#" + i);
			if (reg.IsMatch(propText)) propText = reg.Replace(propText, npc.FormatNumber(GetSkillValue(slot, i - 1, sellLevel)));
		}
		return propText;
	}
	/// <summary>
	/// Wraps the whole tooltip in the default color, then fills only #1 to #3. The tooltip goes
	/// straight to ParseTextId, with no "TEXT" check.
	/// </summary>
	public virtual string GetColoredSkillDescription(int slot, int unlockLevel, UnityEngine.Color defaultColor, UnityEngine.Color unlockColor)
	{
		EquipmentMetaBase npc = this;
		int sellLevel = GetEffectiveLevel();
		string propText = LocalizationGeneralLogicData.GetText(LocalizationGeneralLogicData.ParseTextId(EquipmentGeneralLogicData.GetSkillTooltip(GetSkillId(slot))));
		string defaultColorText = CommonMenuUIData.ColorToHex(defaultColor);
		string unlockColorText = CommonMenuUIData.ColorToHex(unlockColor);
		propText = string.Format("<color=#{0}>{1}</color>", defaultColorText, propText);
		for (int i = 0; i < 3; i++)
		{
			// The (?<!\=) lookbehind skips a '#' preceded by '=', which is how each inserted
			// "<color=#…" tag begins. Without it, a hex code starting with a digit could be taken
			// for a placeholder.
			Regex reg = new Regex(string.Format(@"(?<!\=)#{0}%", i + 1));
			if (reg.IsMatch(propText))
			{
				// With a nonzero unlock parameter, the value is closed off and wrapped in the
				// unlock color, then the default color reopens. With default color D and unlock
				// color U, "Heal #1%" at 0.2 becomes "<color=#D>Heal
				// </color><color=#U>20%</color><color=#D></color>". With a zero parameter, the
				// plain value is inserted at the level value only.
				if (EquipmentGeneralLogicData.GetSkillParamValue(_metaID.value, GetSkillId(slot), i) != 0)
					propText = reg.Replace(propText, string.Format("</color><color=#{2}>{0}</color><color=#{1}>", npc.FormatNumber(GetSkillValueAtLevel(slot, i, sellLevel, unlockLevel) * 100) + "%", defaultColorText, unlockColorText));
				else
					propText = reg.Replace(propText, npc.FormatNumber(GetSkillValue(slot, i, sellLevel) * 100) + "%");
			}
			// Bare placeholders, handled after the "%" form so that "#1%" is already gone. Same
			// color rule as above.
			reg = new Regex(string.Format(@"(?<!\=)#{0}", i + 1));
			if (reg.IsMatch(propText))
			{
				if (EquipmentGeneralLogicData.GetSkillParamValue(_metaID.value, GetSkillId(slot), i) != 0)
					propText = reg.Replace(propText, string.Format("</color><color=#{2}>{0}</color><color=#{1}>", npc.FormatNumber(GetSkillValueAtLevel(slot, i, sellLevel, unlockLevel)), defaultColorText, unlockColorText));
				else
					propText = reg.Replace(propText, npc.FormatNumber(GetSkillValue(slot, i, sellLevel)));
			}
		}
		return propText;
	}
	/// <summary>
	/// Returns 1 or 0 rather than a bool, based on whether the skill's feature string starts with
	/// "elemental".
	/// </summary>
	public virtual int IsElementalSkill(int slot) =>
		EquipmentGeneralLogicData.GetSkillFeature(GetSkillId(slot)).StartsWith("elemental") ? 1 : 0;
	/// <summary>
	/// Formats to two decimals, drops a ".00", then drops one trailing zero if a decimal point
	/// remains. Examples: 15 gives "15.00" then "15", 2.5 gives "2.50" then "2.5", and 0.125 gives
	/// "0.13".
	/// </summary>
	private string FormatNumber(float value)
	{
		string floatText = String.Format("{0:f2}", value).Replace(".00", string.Empty);
		if (floatText.IndexOf(".") != -1) if (floatText.EndsWith("0")) floatText = floatText.Substring(0, floatText.Length - 1);
		return floatText;
	}
	/// <summary>
	/// Base value from the kind's function at the effective level. With a null other, the base is
	/// returned unchanged. SkipKind gives 0 and ExtraKind throws. Example: a weapon base of 10
	/// paired with a weapon of the same weapon kind gives 16.5.
	/// </summary>
	public virtual float GetSynergyValue(EquipmentMetaBase other)
	{
		float r;
		r = default(float);
		int id = _typeID.value;
		if (id == EquipmentGeneralLogicData.WeaponKindId)
		{
			r = WeaponGeneralLogicV2.laa(_metaID.value, GetEffectiveLevel());
			// The else binds to the inner weapon-kind check. Another weapon of the same weapon
			// kind gets ×1.65, another weapon of a different weapon kind gets ×1.35, and an item
			// of another kind gets no bonus.
			if (other != null) if (other.GetTypeId() == _typeID.value)
					if (other.GetWeaponKind() == GetWeaponKind())
						r *= 1.65f;
					else r *= 1.35f;
		}
		else if (id == EquipmentGeneralLogicData.CostumeKindId)
		{
			r = CostumeGeneralLogicV2.jzf(_metaID.value - 1000, GetEffectiveLevel());
			if (other != null) if (other.GetTypeId() == _typeID.value) r *= 1.5f;
		}
		else if (id == EquipmentGeneralLogicData.PossiveKindId)
		{
			r = PossiveGeneralLogicV2.kqq(_metaID.value - 2000, GetEffectiveLevel());
			if (other != null) if (other.GetTypeId() == _typeID.value) r *= 1.5f;
		}
		else if (id == EquipmentGeneralLogicData.MaterialKindId)
		{
			r = MaterialGeneralLogic.GetSecondValue(_metaID.value - 3000, GetEffectiveLevel());
			// This else binds to the same-kind check. A material gets ×1.5 with another material;
			// otherwise Kinds entry 1, 2 or 3 grants ×1.5 only when other is a weapon, costume or
			// passive respectively.
			if (other != null) if (other.GetTypeId() == _typeID.value)
					r *= 1.5f;
				else
				{
					int tid = MaterialGeneralLogic.Kinds[_metaID.value - 3000];
					if (tid == 1)
					{
						if (other.GetTypeId() == EquipmentGeneralLogicData.WeaponKindId)
							r *= 1.5f;
					}
					else if (tid == 2)
					{
						if (other.GetTypeId() == EquipmentGeneralLogicData.CostumeKindId)
							r *= 1.5f;
					}
					else if (tid == 3)
						if (other.GetTypeId() == EquipmentGeneralLogicData.PossiveKindId)
							r *= 1.5f;
				}
		}
		else if (id == EquipmentGeneralLogicData.SkipKindId)
		{
			r = 0;
		}
		else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		return r;
	}
	/// <summary>
	/// Passes the raw meta ID to the evolve data for every kind; these three lists are not shifted
	/// by kind.
	/// </summary>
	public virtual List<int> GetAttachmentIds() => EquipmentGeneralLogicData.GetEvolveResultIds(_metaID.value);
	public virtual List<int> GetAttachmentSlots() => EquipmentGeneralLogicData.GetEvolveCostIds(_metaID.value);
	public virtual List<List<int>> GetAttachmentGroups() => EquipmentGeneralLogicData.GetEvolveSteps(_metaID.value);
	/// <summary>
	/// Base price from the kind's function at the effective level, plus the star bonus. Example: a
	/// base of 500 with 2 stars gives 20500. SkipKind items get only the star part, and ExtraKind
	/// throws.
	/// </summary>
	public virtual int GetSellPrice()
	{
		int r;
		r = default(int);
		int id = _typeID.value;
		if (id == EquipmentGeneralLogicData.WeaponKindId) r = WeaponGeneralLogicV2.kzz(_metaID.value, GetEffectiveLevel());
		else if (id == EquipmentGeneralLogicData.CostumeKindId) r = CostumeGeneralLogicV2.jze(_metaID.value - 1000, GetEffectiveLevel());
		else if (id == EquipmentGeneralLogicData.PossiveKindId) r = PossiveGeneralLogicV2.kqp(_metaID.value - 2000, GetEffectiveLevel());
		else if (id == EquipmentGeneralLogicData.MaterialKindId) r = MaterialGeneralLogic.GetFirstValue(_metaID.value - 3000, GetEffectiveLevel());
		else if (id == EquipmentGeneralLogicData.SkipKindId) r = 0;
		else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		// Each star adds a flat 10000 to the price.
		r += _star.value * 10000;
		return r;
	}
	/// <summary>
	/// Constructors always clear this flag; only this setter raises it.
	/// </summary>
	public virtual void SetNew(bool isNew) => _new = isNew;
	public virtual bool IsNew() => _new;
	/// <summary>
	/// Weapons only. A type of 1, 2 or 3 picks the label line to build; any other type returns
	/// null. The branches are checked in order: "near" weapons, then "place" weapons whose kxk
	/// entry is "normal", then the base type "spray_1", then every other weapon. A "-" stands in
	/// the line where that branch shows no value.
	/// </summary>
	public virtual string GetEffectText(int type)
	{
		string ql = null;
		int id = _typeID.value;
		if (id == EquipmentGeneralLogicData.WeaponKindId)
		{
			if (WeaponGeneralLogicV2.WeaponKinds[_metaID.value] == "near")
			{
				switch (type)
				{
					case 1:
						ql = LocalizationGeneralLogicData.GetText(DamageLabelKey) + " " + GetDamage();
						break;
					case 2:
						ql = LocalizationGeneralLogicData.GetText(AmmoLabelKey) + " -";
						break;
					case 3:
						// For "near" weapons, the third line pairs the range label with GetRange's
						// value and the unit suffix.
						ql = LocalizationGeneralLogicData.GetText(RangeLabelKey) + " " + GetRange() + LocalizationGeneralLogicData.GetText(UnitSuffixKey);
						break;
				}

			}
			else if (WeaponGeneralLogicV2.WeaponKinds[_metaID.value] == "place" && WeaponGeneralLogicV2.kxk[_metaID.value] == "normal")
			{
				switch (type)
				{
					case 1:
						ql = LocalizationGeneralLogicData.GetText(ReloadLabelKey) + " " + WeaponGeneralLogicV2.lad(_metaID.value, GetEffectiveLevel());
						break;
					case 2:
						ql = LocalizationGeneralLogicData.GetText(AmmoLabelKey) + " " + GetWeaponAmmo();
						break;
					case 3:
						// The duration value from lae gets a literal "s" appended rather than the
						// localized unit suffix.
						ql = LocalizationGeneralLogicData.GetText(DurationLabelKey) + " " + WeaponGeneralLogicV2.lae(_metaID.value, GetEffectiveLevel()) + "s";
						break;
				}
			}
			else if (WeaponGeneralLogicV2.weaponIdToBaseType[_metaID.value] == "spray_1")
			{
				switch (type)
				{
					case 1:
						ql = LocalizationGeneralLogicData.GetText(DamageLabelKey) + " -";
						break;
					case 2:
						ql = LocalizationGeneralLogicData.GetText(AmmoLabelKey) + " " + GetWeaponAmmo();
						break;
					case 3:
						ql = LocalizationGeneralLogicData.GetText(RateLabelKey) + " " + GetRange() + LocalizationGeneralLogicData.GetText(UnitSuffixKey);
						break;
				}
			}
			else
			{
				switch (type)
				{
					case 1:
						ql = LocalizationGeneralLogicData.GetText(DamageLabelKey) + " " + GetDamage();
						break;
					case 2:
						ql = LocalizationGeneralLogicData.GetText(AmmoLabelKey) + " " + GetWeaponAmmo();
						break;
					case 3:
						ql = LocalizationGeneralLogicData.GetText(RateLabelKey) + " " + GetRange() + LocalizationGeneralLogicData.GetText(UnitSuffixKey);
						break;
				}
			}
		}
		else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		return ql;
	}
	/// <summary>
	/// Weapons only; every other kind throws.
	/// </summary>
	public virtual string GetWeaponKind()
	{
		string r = null;
		int id = _typeID.value;
		if (id == EquipmentGeneralLogicData.WeaponKindId) r = WeaponGeneralLogicV2.WeaponKinds[_metaID.value];
		else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		return r;
	}
	/// <summary>
	/// Position of the weapon kind in _skillPreWeapons. A kind that is not listed returns 0, the
	/// same as "pistol".
	/// </summary>
	public virtual int GetWeaponKindIndex()
	{
		int r = 0;
		int id = _typeID.value;
		if (id == EquipmentGeneralLogicData.WeaponKindId)
		{
			for (int i = 0; i < _skillPreWeapons.Length; i++)
			{
				if (WeaponGeneralLogicV2.WeaponKinds[_metaID.value] == _skillPreWeapons[i])
				{
					r = i;
					break;
				}
			}
		}
		else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		return r;
	}
	/// <summary>
	/// Materials and SkipKind items give 0, and ExtraKind throws.
	/// </summary>
	public virtual int GetWeightBonus()
	{
		int r;
		r = default(int);
		int id = _typeID.value;
		if (id == EquipmentGeneralLogicData.WeaponKindId) r = WeaponGeneralLogicV2.kyx[_metaID.value];
		else if (id == EquipmentGeneralLogicData.CostumeKindId) r = CostumeGeneralLogicV2.jza[_metaID.value - 1000];
		else if (id == EquipmentGeneralLogicData.PossiveKindId) r = PossiveGeneralLogicV2.kql[_metaID.value - 2000];
		else if (id == EquipmentGeneralLogicData.MaterialKindId) r = 0;
		else if (id == EquipmentGeneralLogicData.SkipKindId) r = 0;
		else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		return r;
	}
	/// <summary>
	/// Starts from stat four × effective level × 10. Example: 3 at level 10 gives 300. It then
	/// multiplies by (1 + qut() × star) and (1 + quv() × the highest skill level), and the cast
	/// truncates toward zero. With no skills, the highest level stays 0 and the second factor is 1.
	/// </summary>
	public virtual int GetScore()
	{
		var sp = GetStatFour() * GetEffectiveLevel() * 10;
		int higher = 0;
		for (int i = 0; i < GetSkillCount(); i++)
			if (GetSkillLevel(i) > higher)
				higher = GetSkillLevel(i);
		return (int)(sp * (1 + MiscData.qut() * GetStar()) * (1 + MiscData.quv() * higher));
	}
	public virtual bool IsProtected() => 1 == _protection;
	public virtual int GetStar() => _star.value;
	public virtual int GetMaxStar() => MaxStar;
	/// <summary>
	/// No clamp to MaxStar; any value is stored.
	/// </summary>
	public virtual void SetStar(int star) => _star.value = star;
	/// <summary>
	/// For weapons, GetWeaponPropCharacter picks damage or ammo to scale by (1 + star addition);
	/// any other string throws. Example: damage 120 with an addition of 0.25 gives 150. Costumes
	/// scale GetCostumeBonus the same way. Passives return the addition itself, unscaled. Materials
	/// and SkipKind items give 0, and ExtraKind throws.
	/// </summary>
	public virtual float GetMainValue()
	{
		float r;
		r = default(float);
		int id = _typeID.value;
		if (id == EquipmentGeneralLogicData.WeaponKindId)
		{
			var starKey = WeaponGeneralLogicV2.GetWeaponPropCharacter(_metaID.value);
			if (starKey == "damage")
				r = GetDamage() * (1 + WeaponGeneralLogicV2.GetWeaponStarAddition(_metaID.value, _star.value));
			else if (starKey == "ammo")
				r = GetWeaponAmmo() * (1 + WeaponGeneralLogicV2.GetWeaponStarAddition(_metaID.value, _star.value));
			else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		else if (id == EquipmentGeneralLogicData.CostumeKindId) r = GetCostumeBonus() * (1 + CostumeGeneralLogicV2.GetCostumeStarAddition(_metaID.value - 1000, _star.value));
		else if (id == EquipmentGeneralLogicData.PossiveKindId) r = PossiveGeneralLogicV2.GetPossiveStarAddition(_metaID.value - 2000, _star.value);
		else if (id == EquipmentGeneralLogicData.MaterialKindId) { }
		else if (id == EquipmentGeneralLogicData.SkipKindId) { }
		else throw new global::System.Exception(global::MoleExceptions.INVALID_STATE_EXCEPTION);
		return r;
	}
	public virtual int GetGroupId() => EquipmentGeneralLogic.NormalizeRoleId(_metaID.value);
	/// <summary>
	/// Leaves both lists null for meta ID 0, materials and SkipKind items. Otherwise it builds
	/// lists laid out in the table's slot order.
	/// </summary>
	private void InitSkills(byte sheetState, int[] sheetSkill, int[] level)
	{
		if (_metaID.value == 0 || _typeID.value == EquipmentGeneralLogicData.MaterialKindId || _typeID.value == EquipmentGeneralLogicData.SkipKindId) return;
		int index;
		index = default(int);
		// A count of 0 or a count that does not match the table takes the default path, which
		// never indexes the arrays; the constructors that pass null arrays pass a count of 0.
		// Defaults use the table IDs with level 0.
		if (sheetState != GetSkillCount() || sheetState == 0)
		{
			_skill_ids = new SafeList<int>(GetSkillCount());
			_skill_levels = new SafeList<int>(GetSkillCount());
			for (index = 0; index < GetSkillCount(); ++index)
			{
				_skill_ids[index] = GetBaseSkillId(index);
				_skill_levels[index] = 0;
			}
		}
		else
		{
			_skill_ids = new SafeList<int>(sheetState);
			_skill_levels = new SafeList<int>(sheetState);
			// For each table slot it searches the supplied IDs for the slot's default ID, so the
			// supplied order does not matter. Example: table [7,9] with supplied IDs [9,7] and
			// levels [2,5] gives IDs [7,9] and levels [5,2]. A supplied ID not found in the table
			// is dropped.
			for (index = 0; index < sheetState; ++index)
			{
				int defaultPropID = GetBaseSkillId(index);
				bool findValueFlag = false;
				for (int j = 0; j < sheetState; j++)
				{
					if (sheetSkill[j] == defaultPropID)
					{
						_skill_ids[index] = sheetSkill[j];
						_skill_levels[index] = level[j];
						findValueFlag = true;
						break;
					}
				}
				// A table skill missing from the supplied data is logged, then filled with its
				// default ID at level 0, so every slot ends up set.
				if (!findValueFlag)
				{
					SuperDebug.LogError(17, "local propID is missing in packet:" + string.Format("{0} {1}", _metaID.value, defaultPropID));
					_skill_ids[index] = defaultPropID;
					_skill_levels[index] = 0;
				}
			}
		}
	}
}
