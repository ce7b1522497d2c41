/*
 * Gives max move speed and sprint speed as floats, plus an integer level.
 */
using UnityEngine;

namespace Combat
{
	public interface ISpeedStats
	{
		float GetMaxMoveSpeed();
		float GetSprintSpeed();
		int GetLevel();
	}
}
