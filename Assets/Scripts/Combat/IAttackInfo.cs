/*
 * Gives integer reach and hit force, plus AttackData for a given attacker.
 */
using UnityEngine;

namespace Combat
{
	public interface IAttackInfo
	{
		int GetReach();
		AttackData GetAttackInfo(IAttackerUnit attacker);
		int GetHitForce();
	}
}
