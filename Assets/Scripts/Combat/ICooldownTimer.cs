/*
 * Has two float getters, one for the full cooldown and one for the remaining time.
 */
using UnityEngine;

namespace Combat
{
	public interface ICooldownTimer
	{
		float GetCooldown();
		float GetRemaining();
	}
}
