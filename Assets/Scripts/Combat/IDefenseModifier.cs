/*
 * Applies defense by amount, duration and an integer source; the getter takes includeBonus.
 */
using UnityEngine;

namespace Combat
{
	public interface IDefenseModifier
	{
		void ApplyDefense(float amount, float duration, int source);
		float GetDefenseValue(bool includeBonus);
	}
}
