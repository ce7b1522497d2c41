/*
 * Flinches by a float amount; the flinch-value getter takes an includeBonus flag.
 */
using UnityEngine;

namespace Combat
{
	public interface IFlinchHandler
	{
		void Flinch(float amount);
		float GetFlinchValue(bool includeBonus);
	}
}
