/*
 * Gives integer radius and hit force, a Vector3 position, and a validity check on an attacker with
 * its AttackData.
 */
using UnityEngine;

namespace Combat
{
	public interface IHitInfoProvider
	{
		int GetRadius();
		bool IsValid(IAttackerUnit attacker, AttackData data);
		UnityEngine.Vector3 GetPosition();
		int GetHitForce();
	}
}
