/*
 * Has a single Freeze method taking a float amount and a float duration.
 */
using UnityEngine;

namespace Combat
{
	public interface IFreezable
	{
		void Freeze(float amount, float duration);
	}
}
