/*
 * Applies resistance by amount, duration and an integer source; the getter takes includeBonus.
 */
using UnityEngine;

namespace Combat
{
	public interface IResistHandler
	{
		void ApplyResistance(float amount, float duration, int source);
		float GetResistance(bool includeBonus);
	}
}
