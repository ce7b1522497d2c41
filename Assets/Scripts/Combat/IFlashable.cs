/*
 * Flashes for a float duration; the flash-value getter takes an includeBonus flag.
 */
using UnityEngine;

namespace Combat
{
	public interface IFlashable
	{
		void Flash(float duration);
		float GetFlashValue(bool includeBonus);
	}
}
