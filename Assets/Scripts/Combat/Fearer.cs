/*
 * Combat interface offering an impacting check and a callback taking the fearing attacker and its
 * attack data.
 */
using UnityEngine;

namespace Combat
{
	public interface Fearer
	{
		bool IsImpacting();
		void OnFeared(IAttackerUnit attacker, AttackData atkData);
	}
}
