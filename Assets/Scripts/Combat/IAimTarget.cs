/*
 * Reports a Vector3 position and accepts Launch with speed, angle, direction and duration.
 */
using UnityEngine;

namespace Combat
{
	public interface IAimTarget
	{
		UnityEngine.Vector3 GetPosition();
		void Launch(float speed, float angle, UnityEngine.Vector3 direction, float duration);
	}
}
