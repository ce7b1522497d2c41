/*
 * Receives a hit from an IAttackerUnit and reports a float hit strength.
 */
using UnityEngine;

namespace Combat
{
	public interface IHitReceiver
	{
		void OnHit(IAttackerUnit attacker);
		float GetHitStrength();
	}
}
