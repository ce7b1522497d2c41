/*
 * Gives attack and defense power as floats, plus an integer level.
 */
using UnityEngine;

namespace Combat
{
	public interface IUnitStats
	{
		float GetAttackPower();
		float GetDefensePower();
		int GetLevel();
	}
}
