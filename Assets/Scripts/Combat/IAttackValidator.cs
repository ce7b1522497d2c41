/*
 * Checks an attacker with its AttackData, and exposes minimum and maximum range and an integer hit
 * limit.
 */
using UnityEngine;

namespace Combat
{
	public interface IAttackValidator
	{
		bool IsValid(IAttackerUnit attacker, AttackData data);
		float GetMinRange();
		int GetHitLimit();
		float GetMaxRange();
	}
}
