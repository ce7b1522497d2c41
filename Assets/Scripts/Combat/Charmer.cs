/*
 * Combat interface offering a stamina check and a handler for ranged hits with their attack data.
 */
using UnityEngine;

namespace Combat
{
	public interface Charmer
	{
		bool HasStamina();
		void OnHitByRanged(IAttackerUnit attacker, AttackData atkData);
	}
}
