/*
 * Offers a range test by distance, an active flag, level, power and duration, and AddEffect taking
 * an IEffectEvaluator.
 */
using UnityEngine;

namespace Combat
{
	public interface IEffectHost
	{
		bool IsInRange(float distance);
		bool IsActive();
		int GetLevel();
		float GetPower();
		float GetDuration();
		void AddEffect(IEffectEvaluator effect);
	}
}
