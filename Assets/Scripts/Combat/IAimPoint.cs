/*
 * Pairs a float thunder-resistance getter with a Vector3 position getter.
 */
using UnityEngine;

namespace Combat
{
	public interface IAimPoint
	{
		float GetThunderResistance();
		UnityEngine.Vector3 GetPosition();
	}
}
