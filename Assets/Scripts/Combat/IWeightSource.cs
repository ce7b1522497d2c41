/*
 * Exposes one float getter that supplies a weight value.
 */
using UnityEngine;

namespace Combat
{
	public interface IWeightSource
	{
		float GetWeight();
	}
}
