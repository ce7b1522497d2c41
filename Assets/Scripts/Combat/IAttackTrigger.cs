/*
 * Has one method that triggers for the given IAttackerUnit, with no result.
 */
using UnityEngine;

namespace Combat
{
	public interface IAttackTrigger
	{
		void Trigger(IAttackerUnit attacker);
	}
}
