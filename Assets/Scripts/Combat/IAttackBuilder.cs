/*
 * Builds AttackData from a float time and an IAttackerUnit, and reports its build time.
 */
using UnityEngine;

namespace Combat
{
	public interface IAttackBuilder
	{
		AttackData BuildAttack(float time, IAttackerUnit attacker);
		float GetBuildTime();
	}
}
