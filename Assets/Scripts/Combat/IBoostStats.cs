/*
 * Has two float getters, one for boost power and one for boost duration.
 */
using UnityEngine;

namespace Combat
{
	public interface IBoostStats
	{
		float GetBoostPower();
		float GetBoostDuration();
	}
}
