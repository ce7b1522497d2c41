/*
 * Has getters for fire rate and projectile speed; CanLaunch checks a given float time.
 */
using UnityEngine;

namespace Combat
{
	public interface IProjectileLauncher
	{
		float GetFireRate();
		float GetProjectileSpeed();
		bool CanLaunch(float time);
	}
}
