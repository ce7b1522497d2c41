/*
 * Handles an attacker's AttackData and reports whether the handler is busy.
 */
using UnityEngine;

namespace Combat
{
	public interface IAttackHandler
	{
		void HandleAttack(IAttackerUnit attacker, AttackData data);
		bool IsBusy();
	}
}
