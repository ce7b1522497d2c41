/*
 * Combat interface giving a minimum and a maximum range as floats.
 */
using UnityEngine;

namespace Combat
{
	public interface Dodger
	{
		float GetMinRange();
		float GetMaxRange();
	}
}
