/*
 * Checks visibility against an IAttackerUnit, and has float distance and height getters.
 */
using UnityEngine;

namespace Combat
{
	public interface ITargetable
	{
		bool IsTargetVisible(IAttackerUnit attacker);
		float GetDistance();
		float GetHeight();
	}
}
