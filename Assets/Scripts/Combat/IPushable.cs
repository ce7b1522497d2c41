/*
 * Has a single Push method taking a float force and a float angle.
 */
using UnityEngine;

namespace Combat
{
	public interface IPushable
	{
		void Push(float force, float angle);
	}
}
