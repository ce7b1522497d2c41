using UnityEngine;

namespace Combat
{
	public interface IAimSource
	{
		/// <summary>
		/// Angle and speed are plain floats; their units are not fixed here.
		/// </summary>
		float GetAimAngle();
		float GetAimSpeed();
	}
}
