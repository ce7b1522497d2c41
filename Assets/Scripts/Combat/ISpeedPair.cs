/*
 * Has two float getters for the X and Y speed components.
 */
using UnityEngine;

namespace Combat
{
	public interface ISpeedPair
	{
		float GetSpeedX();
		float GetSpeedY();
	}
}
