/*
 * Exposes one float getter that supplies a weakness factor.
 */
using UnityEngine;

namespace Combat
{
	public interface IWeaknessSource
	{
		float GetWeaknessFactor();
	}
}
