/*
 * Pause takes no arguments; the pause time is reported as a float.
 */
using UnityEngine;

namespace Combat
{
	public interface IPausable
	{
		void Pause();
		float GetPauseTime();
	}
}
