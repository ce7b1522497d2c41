/*
 * Gives current, minimum and maximum float range, plus an integer level.
 */
using UnityEngine;

namespace Combat
{
	public interface IRangeProvider
	{
		float GetRange();
		float GetMinimumRange();
		float GetMaximumRange();
		int GetLevel();
	}
}
