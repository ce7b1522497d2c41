/*
 * Spends stamina by amount and duration, reports a has-stamina flag, and has a cost getter with
 * includeBonus.
 */
using UnityEngine;

namespace Combat
{
	public interface IStaminaCost
	{
		void SpendStamina(float amount, float duration);
		bool HasStamina();
		float GetStaminaCost(bool includeBonus);
	}
}
