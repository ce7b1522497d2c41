/*
 * Exposes one float getter that supplies a health value.
 */
using UnityEngine;

namespace Combat
{
	public interface IHealthSource
	{
		float GetHealth();
	}
}
