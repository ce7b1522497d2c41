/*
 * The cooldown query takes an includeBonus flag and a float time; ResetCooldown takes no
 * arguments.
 */
using UnityEngine;

namespace Combat
{
	public interface ICooldownHandler
	{
		bool IsCoolingDown(bool includeBonus, float time);
		void ResetCooldown();
	}
}
