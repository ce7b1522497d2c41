/*
 * Reports a spawned flag, and Spawn takes a float delay.
 */
using UnityEngine;

namespace Combat
{
	public interface ISpawnable
	{
		bool IsSpawned();
		void Spawn(float delay);
	}
}
