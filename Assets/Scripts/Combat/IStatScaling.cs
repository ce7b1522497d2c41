/*
 * Gives base, bonus and knockback scale factors, each returned as a float.
 */
using UnityEngine;

namespace Combat
{
	public interface IStatScaling
	{
		float GetBaseScale();
		float GetBonusScale();
		float GetKnockbackScale();
	}
}
