/*
 * Exposes one float getter that supplies an energy value.
 */
using UnityEngine;

namespace Combat
{
	public interface IEnergySource
	{
		float GetEnergy();
	}
}
