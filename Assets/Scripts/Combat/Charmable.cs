/*
 * Combat interface that builds the charm AttackData aimed at a given target.
 */
using UnityEngine;

namespace Combat
{
	public interface Charmable
	{
		AttackData GetCharmAttack(IAttackerUnit target);
	}
}
