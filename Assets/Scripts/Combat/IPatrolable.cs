/*
 * Patrol takes no arguments; the patrol radius is reported as a float.
 */
using UnityEngine;

namespace Combat
{
	public interface IPatrolable
	{
		void Patrol();
		float GetPatrolRadius();
	}
}
