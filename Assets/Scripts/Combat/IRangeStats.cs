/*
 * Gives minimum reach, maximum reach and reach falloff, all as floats.
 */
using UnityEngine;

namespace Combat
{
	public interface IRangeStats
	{
		float GetMinReach();
		float GetMaxReach();
		float GetReachFalloff();
	}
}
