/*
 * Has two float getters for the X and Y position components.
 */
using UnityEngine;

namespace Combat
{
	public interface IPositionStats
	{
		float GetPositionX();
		float GetPositionY();
	}
}
