/*
 * Has two float getters, one for maximum life and one for current life.
 */
using UnityEngine;

namespace Combat
{
	public interface ILifeStats
	{
		float GetMaxLife();
		float GetCurrentLife();
	}
}
