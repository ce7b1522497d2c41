/*
 * Applies an effect by integer kind, amount and duration; the range getter takes includeBonus.
 */
using UnityEngine;

namespace Combat
{
	public interface IEffectEvaluator
	{
		void ApplyEffect(int kind, float amount, float duration);
		float GetEffectRange(bool includeBonus);
	}
}
