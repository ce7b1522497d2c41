/*
 * Exposes one float getter that supplies a bleed rate.
 */
using UnityEngine;

namespace Combat
{
	public interface IBleedSource
	{
		float GetBleedRate();
	}
}
