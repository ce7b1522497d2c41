/*
 * TestHit returns a bool from a force flag, a distance, an angle and an integer layer.
 */
using UnityEngine;

namespace Combat
{
	public interface IHitTest
	{
		bool TestHit(bool force, float distance, float angle, int layer);
	}
}
