/*
 * Combat interface that builds the fear AttackData aimed at a given target.
 */
using UnityEngine;

namespace Combat
{
	public interface Fearable
	{
		AttackData GetFearAttack(IAttackerUnit target);
	}
}
