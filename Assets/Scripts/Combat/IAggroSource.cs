/*
 * Exposes one float getter that supplies an aggro range value.
 */
using UnityEngine;

namespace Combat
{
	public interface IAggroSource
	{
		float GetAggroRange();
	}
}
