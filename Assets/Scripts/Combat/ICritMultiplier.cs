/*
 * Exposes one float getter, GetMultiplier, that supplies a crit scaling value.
 */
using UnityEngine;

namespace Combat
{
	public interface ICritMultiplier
	{
		float GetMultiplier();
	}
}
