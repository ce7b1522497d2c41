/*
 * Swap takes no arguments; the swap cooldown is reported as a float.
 */
using UnityEngine;

namespace Combat
{
	public interface ISwappable
	{
		void Swap();
		float GetSwapCooldown();
	}
}
