/*
 * Has getters for roll distance and roll duration; CanRoll checks a given float time.
 */
using UnityEngine;

namespace Combat
{
	public interface IDodgeRoll
	{
		float GetRollDistance();
		float GetRollDuration();
		bool CanRoll(float time);
	}
}
