/*
 * Gives move speed, turn speed and acceleration as floats, plus an integer level.
 */
using UnityEngine;

namespace Combat
{
	public interface IMovementStats
	{
		float GetMoveSpeed();
		float GetTurnSpeed();
		float GetAcceleration();
		int GetLevel();
	}
}
