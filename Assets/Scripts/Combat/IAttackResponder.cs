/*
 * Is notified when attacked by an IAttackerUnit, and reports a float response delay.
 */
using UnityEngine;

namespace Combat
{
	public interface IAttackResponder
	{
		void OnAttacked(IAttackerUnit attacker);
		float GetResponseDelay();
	}
}
