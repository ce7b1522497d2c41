/*
 * Slows by amount, duration and an integer source; the resistance getter takes includeBonus.
 */
using UnityEngine;

namespace Combat
{
	public interface ISlowable
	{
		void Slow(float amount, float duration, int source);
		float GetSlowResistance(bool includeBonus);
	}
}
