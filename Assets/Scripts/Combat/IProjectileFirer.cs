/*
 * Fire takes an integer kind, count, source and target, plus a float speed.
 */
using UnityEngine;

namespace Combat
{
	public interface IProjectileFirer
	{
		void Fire(int kind, int count, int source, float speed, int target);
	}
}
