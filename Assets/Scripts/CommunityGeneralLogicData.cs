/*
 * Loads guild and guild-skill tables from two tab-separated text assets into static parallel lists
 * and arrays, then answers lookups against them. LoadGuildData must run before any table getter,
 * because each getter reads what it fills. Both loaders store rows from index 1 and leave index 0
 * unset. The effect getters take a skill row index, not a skill id, and grow a stored base value
 * linearly with guild level. GetIconUVs and GetCategoryTextId do not read the loaded tables.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CommunityGeneralLogicData
{
	public static int DefaultPageSize = 10;
	public static int DefaultMaxLevel = 20;
	public static int DefaultMaxSkillLevel = 20;
	public static int DefaultSlotCount = 8;
	public static int DefaultRefreshMinutes = 45;
	public static int DefaultTierCount = 3;
	public static int UnusedGuildCounterA;
	public static int FirstOptionValue = 1;
	public static int SecondOptionValue = 2;
	public static int UnusedGuildCounterB;
	public static int FirstTypeId = 1;
	public static int SecondTypeId = 2;
	public static int ThirdTypeId = 3;
	public static int CategoryZeroId;
	public static int CategoryOneId = 1;
	public static int CategoryTwoId = 2;
	public static List<bool>[] SkillFlags = new List<bool>[]
	{
		new List<bool>(new bool[]{false, false, false, false, false}),
		new List<bool>(new bool[]{true, true, true, true, true}),
		new List<bool>(new bool[]{false, true, false, false, true}),
		new List<bool>(new bool[]{false, false, false, false, false})
	};
	public static string GuildDataPath = "Data/GuildGeneralLogicData";
	public static string GuildSkillDataPath = "Data/GuildSkillData";
	/// <summary>
	/// Side length in pixels of one square icon cell in the atlas that GetIconUVs divides up.
	/// </summary>
	private static int TEXTURE_SIZE = 96;
	public static int DefaultGuildCategory;
	public static SafeList<int> GuildGrades;
	public static SafeList<int> GuildMaxMembers;
	public static SafeList<int> GuildCategories;
	public static SafeList<int> GuildRewardAmounts;
	public static int SkillCount;
	public static SafeList<int> SkillIds;
	public static SafeList<int> SkillLevels;
	public static SafeList<int> SkillCosts;
	public static SafeList<int> SkillDurations;
	public static int[] SkillRanges;
	public static int[] SkillCooldowns;
	public static int[] SkillPowers;
	public static int[] SkillTargets;
	public static SafeList<int> SkillEffectCounts;
	/// <summary>
	/// Per skill row, the effect names in column order; position j matches
	/// SkillEffectValues[row][j].
	/// </summary>
	public static SafeList<string>[] SkillEffectNames;
	/// <summary>
	/// Per skill row, one list per effect, each holding the six floats that follow the effect's
	/// name; the getters read slots 0 and 3, or 1 and 4.
	/// </summary>
	public static List<SafeList<float>>[] SkillEffectValues;
	
	public static void LoadGuildData()
	{
		// Splits on the first character of GlobalVars.NewlineToken, so each element is one row.
		String[] XMLData = ((TextAsset) AssetBundleData.LoadAsset(GuildDataPath)).text.Split((GlobalVars.NewlineToken.ToCharArray())[0]);
		int XMLLength;
		// Counts lines up to the first empty one, or all lines if none is empty; after the
		// decrement XMLLength is the number of rows after row 0. Example: if index 4 is the first
		// empty line, XMLLength becomes 3 and rows 1 to 3 are parsed.
		for (XMLLength = 0; XMLLength < ((System.Array) XMLData).Length; XMLLength++)
			if (XMLData[XMLLength].Length < 1)
				break;
		XMLLength--;
		GuildGrades = new SafeList<int>(XMLLength + 1);
		GuildMaxMembers = new SafeList<int>(XMLLength + 1);
		GuildCategories = new SafeList<int>(XMLLength + 1);
		GuildRewardAmounts = new SafeList<int>(XMLLength + 1);
		for (int i = 1; i <= XMLLength; i++)
		{
			// Column 0 is not read, and a row needs at least four columns or indexing parseData
			// throws.
			String[] parseData = XMLData[i].Split((GlobalVars.TabToken.ToCharArray())[0]);
			GuildGrades[i] = UnityBuiltins.parseInt(parseData[1]);
			GuildMaxMembers[i] = UnityBuiltins.parseInt(parseData[2]);
			// Category is taken from DefaultGuildCategory at load time, not from the file.
			GuildCategories[i] = DefaultGuildCategory;
			GuildRewardAmounts[i] = UnityBuiltins.parseInt(parseData[3]);
		}
		
		XMLData = ((TextAsset) AssetBundleData.LoadAsset(GuildSkillDataPath)).text.Split((GlobalVars.NewlineToken.ToCharArray())[0]);
		for (XMLLength = 0; XMLLength < ((System.Array) XMLData).Length; XMLLength++)
			if (XMLData[XMLLength].Length < 1)
				break;
		XMLLength--;
		SkillCount = XMLLength;
		SkillIds = new SafeList<int>(XMLLength + 1);
		SkillLevels = new SafeList<int>(XMLLength + 1);
		SkillCosts = new SafeList<int>(XMLLength + 1);
		SkillDurations = new SafeList<int>(XMLLength + 1);
		SkillRanges = new int[XMLLength + 1];
		SkillCooldowns = new int[XMLLength + 1];
		SkillPowers = new int[XMLLength + 1];
		SkillTargets = new int[XMLLength + 1];
		SkillEffectCounts = new SafeList<int>(XMLLength + 1);
		SkillEffectNames = new SafeList<string>[XMLLength + 1];
		SkillEffectValues = new List<SafeList<float>>[XMLLength + 1];
		for (int i = 1; i <= XMLLength; i++)
		{
			// Columns 1 to 9 are fixed fields; column 9 says how many seven-column effect blocks
			// follow from column 10.
			String[] parseData = XMLData[i].Split((GlobalVars.TabToken.ToCharArray())[0]);
			SkillIds[i] = UnityBuiltins.parseInt(parseData[1]);
			SkillLevels[i] = UnityBuiltins.parseInt(parseData[2]);
			SkillCosts[i] = UnityBuiltins.parseInt(parseData[3]);
			SkillDurations[i] = UnityBuiltins.parseInt(parseData[4]);
			SkillRanges[i] = UnityBuiltins.parseInt(parseData[5]);
			SkillCooldowns[i] = UnityBuiltins.parseInt(parseData[6]);
			SkillPowers[i] = UnityBuiltins.parseInt(parseData[7]);
			SkillTargets[i] = UnityBuiltins.parseInt(parseData[8]);
			SkillEffectCounts[i] = UnityBuiltins.parseInt(parseData[9]);
			SkillEffectNames[i] = new SafeList<string>();
			SkillEffectValues[i] = new List<SafeList<float>>();
			// Effect j takes seven columns from 10 + 7 * j: a name, then six floats. Example: j =
			// 1 reads its name from column 17 and values from columns 18 to 23. The row must hold
			// every block the count claims.
			for (int j = 0; j < SkillEffectCounts[i]; j++)
			{
				SkillEffectNames[i].Add(parseData[10 + 7 * j]);
				SafeList<float> valueList = new SafeList<float>();
				valueList.Add(UnityBuiltins.parseFloat(parseData[10 + 7 * j + 1]));
				valueList.Add(UnityBuiltins.parseFloat(parseData[10 + 7 * j + 2]));
				valueList.Add(UnityBuiltins.parseFloat(parseData[10 + 7 * j + 3]));
				valueList.Add(UnityBuiltins.parseFloat(parseData[10 + 7 * j + 4]));
				valueList.Add(UnityBuiltins.parseFloat(parseData[10 + 7 * j + 5]));
				valueList.Add(UnityBuiltins.parseFloat(parseData[10 + 7 * j + 6]));
				SkillEffectValues[i].Add(valueList);
			}
		}
	}
	
	/// <summary>
	/// Linear search by skill id that returns the target value at the matching position, or 0 when
	/// no position matches.
	/// </summary>
	public static int GetSkillTarget(int skillId)
	{
		int returnValue = 0;
		for (int i = 0; i < SkillIds.length; i++)
		{
			if (SkillIds[i] == skillId)
			{
				returnValue = SkillTargets[i];
				break;
			}
		}
		return returnValue;
	}
	
	/// <summary>
	/// Cells are TEXTURE_SIZE pixels square, laid out row by row from the top left, with id 1 as
	/// the first cell; ids of 0 or less fall back to cell 1.
	/// </summary>
	public static Vector2[] GetIconUVs(int id, int tWidth, int tHeight)
	{
		Vector2[] returnValue = new Vector2[4];
		if (id <= 0)
			id = 1;
		// tWidth must be at least TEXTURE_SIZE, otherwise width is 0 and the modulo throws
		// DivideByZeroException.
		int width = tWidth / TEXTURE_SIZE;
		int offsetW = (id - 1) % width;
		int offsetH = (id - 1) / width;
		float UnitW = (float) TEXTURE_SIZE / tWidth;
		float UnitH = (float) TEXTURE_SIZE / tHeight;
		// V grows upward, so rows are counted down from 1.0; corners are bottom-left, top-right,
		// bottom-right, top-left. Example: a 384 by 384 atlas has 4 cells per row and units of
		// 0.25, so id 6 gives (0.25, 0.5), (0.5, 0.75), (0.5, 0.5), (0.25, 0.75).
		returnValue[0] = new Vector2(((float)offsetW * UnitW), 1.0f - ((float)(offsetH + 1) * UnitH));
		returnValue[1] = new Vector2(((float)(offsetW + 1) * UnitW), 1.0f - ((float)offsetH * UnitH));
		returnValue[2] = new Vector2(((float)(offsetW + 1) * UnitW), 1.0f - ((float)(offsetH + 1) * UnitH));
		returnValue[3] = new Vector2(((float)offsetW * UnitW), 1.0f - ((float)offsetH * UnitH));
		return returnValue;
	}
	
	/// <summary>
	/// Returns slot 0 plus (guildLvl - 1) times slot 3 of the first matching effect, so level 1
	/// yields the base. Example: slot 0 = 5, slot 3 = 2, guildLvl 3 gives 9. Throws when the row
	/// lacks the effect.
	/// </summary>
	public static float GetAttackIncrease(int index, int guildLvl)
	{
		for (int i = 0; i < SkillEffectNames[index].Count; i++)
		{
			if (SkillEffectNames[index][i] == "guild_atk_increase")
			{
				return SkillEffectValues[index][i][0] + ((guildLvl - 1) * SkillEffectValues[index][i][3]);
			}
		}
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	/// <summary>
	/// Same lookup and formula as GetAttackIncrease, for the ammo effect.
	/// </summary>
	public static float GetAmmoIncrease(int index, int guildLvl)
	{
		for (int i = 0; i < SkillEffectNames[index].Count; i++)
		{
			if (SkillEffectNames[index][i] == "guild_ammo_increase")
			{
				return SkillEffectValues[index][i][0] + ((guildLvl - 1) * SkillEffectValues[index][i][3]);
			}
		}
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	/// <summary>
	/// Same lookup and formula as GetAttackIncrease, for the HP effect.
	/// </summary>
	public static float GetHpIncrease(int index, int guildLvl)
	{
		for (int i = 0; i < SkillEffectNames[index].Count; i++)
		{
			if (SkillEffectNames[index][i] == "guild_hp_increase")
			{
				return SkillEffectValues[index][i][0] + ((guildLvl - 1) * SkillEffectValues[index][i][3]);
			}
		}
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	/// <summary>
	/// Same lookup and formula as GetAttackIncrease, for the gold effect.
	/// </summary>
	public static float GetGoldIncrease(int index, int guildLvl)
	{
		for (int i = 0; i < SkillEffectNames[index].Count; i++)
		{
			if (SkillEffectNames[index][i] == "guild_gold_increase")
			{
				return SkillEffectValues[index][i][0] + ((guildLvl - 1) * SkillEffectValues[index][i][3]);
			}
		}
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	public static float GetControlDecrease(int index, int guildLvl)
	{
		for (int i = 0; i < SkillEffectNames[index].Count; i++)
		{
			if (SkillEffectNames[index][i] == "guild_control_decrease")
			{
				return SkillEffectValues[index][i][0] + ((guildLvl - 1) * SkillEffectValues[index][i][3]);
			}
		}
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	/// <summary>
	/// Shares its effect with GetControlDecrease but reads slot 1 plus (guildLvl - 1) times slot 4.
	/// </summary>
	public static float GetControlDecreaseRate(int index, int guildLvl)
	{
		for (int i = 0; i < SkillEffectNames[index].Count; i++)
		{
			if (SkillEffectNames[index][i] == "guild_control_decrease")
			{
				return SkillEffectValues[index][i][1] + ((guildLvl - 1) * SkillEffectValues[index][i][4]);
			}
		}
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	public static float GetStaminaIncrease(int index, int guildLvl)
	{
		for (int i = 0; i < SkillEffectNames[index].Count; i++)
		{
			if (SkillEffectNames[index][i] == "guild_stamina_increase")
			{
				return SkillEffectValues[index][i][0] + ((guildLvl - 1) * SkillEffectValues[index][i][3]);
			}
		}
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	public static float GetMovePickIncrease(int index, int guildLvl)
	{
		for (int i = 0; i < SkillEffectNames[index].Count; i++)
		{
			if (SkillEffectNames[index][i] == "guild_move_pick_increase")
			{
				return SkillEffectValues[index][i][0] + ((guildLvl - 1) * SkillEffectValues[index][i][3]);
			}
		}
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	/// <summary>
	/// Shares its effect with GetMovePickIncrease but reads slots 1 and 4.
	/// </summary>
	public static float GetMovePickRate(int index, int guildLvl)
	{
		for (int i = 0; i < SkillEffectNames[index].Count; i++)
		{
			if (SkillEffectNames[index][i] == "guild_move_pick_increase")
			{
				return SkillEffectValues[index][i][1] + ((guildLvl - 1) * SkillEffectValues[index][i][4]);
			}
		}
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	/// <summary>
	/// Each of the three category ids maps to its own text id; any other value throws.
	/// </summary>
	public static int GetCategoryTextId(int category)
	{
		int returnValue = 0;
		int idx = category;
		if (idx == CategoryZeroId)
			returnValue = 10156;
		else if (idx == CategoryOneId)
			returnValue = 10157;
		else if (idx == CategoryTwoId)
			returnValue = 10158;
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		return returnValue;
	}
}
