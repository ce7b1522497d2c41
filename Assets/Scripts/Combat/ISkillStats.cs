/*
 * Gives skill power, cost and cooldown as floats, and the skill level as an integer.
 */
using UnityEngine;

namespace Combat
{
	public interface ISkillStats
	{
		float GetSkillPower();
		float GetSkillCost();
		float GetSkillCooldown();
		int GetSkillLevel();
	}
}
