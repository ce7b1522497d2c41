/*
 * Exposes one integer getter that reports a combo count.
 */
using UnityEngine;

namespace Combat
{
	public interface IComboCounter
	{
		int GetComboCount();
	}
}
