/*
 * Offers alive and can-attack flags, a float range and a no-argument Reset.
 */
using UnityEngine;

namespace Combat
{
	public interface IAttackable
	{
		bool IsAlive();
		float GetRange();
		bool CanAttack();
		void Reset();
	}
}
