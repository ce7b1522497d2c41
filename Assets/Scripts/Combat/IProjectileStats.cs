/*
 * Gives speed, direction and lifetime getters, plus the distance to a given Vector3 point.
 */
using UnityEngine;

namespace Combat
{
	public interface IProjectileStats
	{
		float GetDistanceTo(UnityEngine.Vector3 point);
		float GetSpeed();
		UnityEngine.Vector3 GetDirection();
		float GetLifetime();
	}
}
