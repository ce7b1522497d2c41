/*
 * Has three float getters that describe a damage curve: start, end and speed.
 */
using UnityEngine;

namespace Combat
{
	public interface IDamageCurve
	{
		float GetCurveStart();
		float GetCurveEnd();
		float GetCurveSpeed();
	}
}
