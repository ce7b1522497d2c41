/*
 * Exposes one float getter that supplies a crit chance value.
 */
using UnityEngine;

namespace Combat
{
	public interface ICritChance
	{
		float GetCritChance();
	}
}
