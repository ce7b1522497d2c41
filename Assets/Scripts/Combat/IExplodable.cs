/*
 * Explode takes a float radius, a float force and an integer source.
 */
using UnityEngine;

namespace Combat
{
	public interface IExplodable
	{
		void Explode(float radius, float force, int source);
	}
}
