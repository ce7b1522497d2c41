/*
 * Returns a resolved-attack count and resolved AttackData for each attacker.
 */
using UnityEngine;

namespace Combat
{
	public interface IAttackResolver
	{
		int GetResolvedCount();
		AttackData GetResolvedAttack(IAttackerUnit attacker);
	}
}
