/*
 * Sets a float shield amount; the shield getter takes an includeBonus flag.
 */
using UnityEngine;

namespace Combat
{
	public interface IShieldState
	{
		void SetShield(float amount);
		float GetShieldValue(bool includeBonus);
	}
}
