/*
 * Applies knockback by force, angle and duration; IsKnockedBack reports a bool.
 */
using UnityEngine;

namespace Combat
{
	public interface IKnockback
	{
		void ApplyKnockback(float force, float angle, float duration);
		bool IsKnockedBack();
	}
}
