/*
 * Adds a float buff; the buff-resistance getter takes an includeBonus flag.
 */
using UnityEngine;

namespace Combat
{
	public interface IBuffTarget
	{
		void AddBuff(float amount);
		float GetBuffResistance(bool includeBonus);
	}
}
