/*
 * Takes an impact by force and angle, reports an impacting flag, and has a force getter with
 * includeBonus.
 */
using UnityEngine;

namespace Combat
{
	public interface IImpactHandler
	{
		void Impact(float force, float angle);
		bool IsImpacting();
		float GetImpactForce(bool includeBonus);
	}
}
