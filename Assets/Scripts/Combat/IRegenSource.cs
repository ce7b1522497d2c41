/*
 * Exposes one float getter that supplies a regen rate.
 */
using UnityEngine;

namespace Combat
{
	public interface IRegenSource
	{
		float GetRegenRate();
	}
}
