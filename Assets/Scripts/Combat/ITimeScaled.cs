/*
 * Has a single SetTimeScale method taking one float scale.
 */
using UnityEngine;

namespace Combat
{
	public interface ITimeScaled
	{
		void SetTimeScale(float scale);
	}
}
