/*
 * Casts for a given IAttackerUnit and reports the cast time as a float.
 */
using UnityEngine;

namespace Combat
{
	public interface IAttackCaster
	{
		void Cast(IAttackerUnit attacker);
		float GetCastTime();
	}
}
