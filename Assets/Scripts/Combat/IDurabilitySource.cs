/*
 * Exposes one float getter that supplies a durability value.
 */
using UnityEngine;

namespace Combat
{
	public interface IDurabilitySource
	{
		float GetDurability();
	}
}
