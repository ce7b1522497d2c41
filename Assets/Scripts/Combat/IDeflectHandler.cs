/*
 * Offers a deflect-chance getter with includeBonus, an is-deflecting flag, and Deflect taking
 * force, angle, attacker and a combo link.
 */
using UnityEngine;

namespace Combat
{
	public interface IDeflectHandler
	{
		float GetDeflectChance(bool includeBonus);
		bool IsDeflecting();
		void Deflect(float force, float angle, IAttackerUnit attacker, IComboChain combo);
	}
}
