using System;
using System.Text.RegularExpressions;

/// <summary>
/// A guild badge at a level. Its row in the guild skill table of CommunityGeneralLogicData gives
/// the guild level that unlocks it, the cost of its next level, its icon and its effect.
/// </summary>
[Serializable]
public class BadgeItem
{
	[NonSerialized]
	private static int TitleTextIdBase = 10600;

	[NonSerialized]
	private static int DescriptionTextIdBase = 10620;

	private int _badgeId;

	private int _level;

	public BadgeItem(int badgeId, int level)
	{
		_badgeId = badgeId;
		_level = level;
	}

	public virtual int GetBadgeId()
	{
		return _badgeId;
	}

	public virtual int GetLevel()
	{
		return _level;
	}

	public virtual int GetMaxLevel()
	{
		return CommunityGeneralLogicData.DefaultMaxLevel;
	}

	/// <summary>
	/// The badge's row in the skill table; rows start at 1, 0 when the badge has none.
	/// </summary>
	private int GetRow()
	{
		for (int i = 1; i <= CommunityGeneralLogicData.SkillCount; i++)
		{
			if (CommunityGeneralLogicData.SkillIds[i] == _badgeId)
				return i;
		}
		return 0;
	}

	public virtual int GetTitleId()
	{
		return TitleTextIdBase + GetRow();
	}

	public virtual int GetDisplayIcon()
	{
		return CommunityGeneralLogicData.GetSkillTarget(_badgeId);
	}

	/// <summary>
	/// The guild level the badge needs.
	/// </summary>
	public virtual int GetUnlockLevel()
	{
		return CommunityGeneralLogicData.SkillLevels[GetRow()];
	}

	/// <summary>
	/// The guild experience its next level costs.
	/// </summary>
	public virtual int GetExpType()
	{
		return CommunityGeneralLogicData.SkillCosts[GetRow()];
	}

	/// <summary>
	/// The effect text with "#1" replaced by the first effect's value at this level: its base plus
	/// its step for every level above 1.
	/// </summary>
	public virtual string GetDescription()
	{
		int row = GetRow();
		string text = LocalizationGeneralLogicData.GetText(DescriptionTextIdBase + row);
		if (CommunityGeneralLogicData.SkillEffectCounts[row] > 0)
		{
			float value = CommunityGeneralLogicData.SkillEffectValues[row][0][0] + (_level - 1) * CommunityGeneralLogicData.SkillEffectValues[row][0][3];
			text = new Regex("#1").Replace(text, string.Empty + value);
		}
		return text;
	}
}
