/*
 * Exposes one float getter that supplies a mana value.
 */
using UnityEngine;

namespace Combat
{
	public interface IManaSource
	{
		float GetMana();
	}
}
