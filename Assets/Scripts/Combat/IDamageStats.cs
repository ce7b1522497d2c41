/*
 * Has two float getters that keep base damage separate from bonus damage.
 */
using UnityEngine;

namespace Combat
{
	public interface IDamageStats
	{
		float GetBaseDamage();
		float GetBonusDamage();
	}
}
