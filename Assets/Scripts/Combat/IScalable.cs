/*
 * Has a single SetScale method taking one float scale factor.
 */
using UnityEngine;

namespace Combat
{
	public interface IScalable
	{
		void SetScale(float scale);
	}
}
