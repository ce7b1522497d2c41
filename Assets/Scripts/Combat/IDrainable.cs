/*
 * Exposes one float getter that supplies a drain rate.
 */
using UnityEngine;

namespace Combat
{
	public interface IDrainable
	{
		float GetDrainRate();
	}
}
