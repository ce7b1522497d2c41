/*
 * Checks whether guarding against an IAttackerUnit is possible; Guard takes no arguments.
 */
using UnityEngine;

namespace Combat
{
	public interface IGuardable
	{
		bool CanGuardAgainst(IAttackerUnit attacker);
		void Guard();
	}
}
