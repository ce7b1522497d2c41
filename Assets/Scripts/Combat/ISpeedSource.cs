/*
 * Exposes one float getter that supplies a base speed.
 */
using UnityEngine;

namespace Combat
{
	public interface ISpeedSource
	{
		float GetBaseSpeed();
	}
}
