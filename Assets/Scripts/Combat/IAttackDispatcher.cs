/*
 * Dispatches AttackData for an attacker, tagged with an integer kind.
 */
using UnityEngine;

namespace Combat
{
	public interface IAttackDispatcher
	{
		void Dispatch(int kind, IAttackerUnit attacker, AttackData data);
	}
}
