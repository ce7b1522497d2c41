/*
 * Exposes one float getter that supplies a sight range.
 */
using UnityEngine;

namespace Combat
{
	public interface ISightSource
	{
		float GetSightRange();
	}
}
