/*
 * Supplies a float attack range and AttackData for a given attacker.
 */
using UnityEngine;

namespace Combat
{
	public interface IAttackSource
	{
		float GetAttackRange();
		AttackData GetAttackData(IAttackerUnit attacker);
	}
}
