/*
 * Has two float getters, one for depth and one for flinch duration.
 */
using UnityEngine;

namespace Combat
{
	public interface IDepthStats
	{
		float GetDepth();
		float GetFlinchDuration();
	}
}
