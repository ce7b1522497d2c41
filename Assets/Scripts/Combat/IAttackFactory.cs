/*
 * A single factory method that produces AttackData from an IAttackerUnit.
 */
using UnityEngine;

namespace Combat
{
	public interface IAttackFactory
	{
		AttackData CreateAttack(IAttackerUnit attacker);
	}
}
