/*
 * Pairs a float bleed-resistance getter with a Vector3 look position.
 */
using UnityEngine;

namespace Combat
{
	public interface ILookTarget
	{
		float GetBleedResistance();
		UnityEngine.Vector3 GetLookPosition();
	}
}
