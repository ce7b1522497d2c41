/*
 * Combat interface with one member, a blind chance as a float.
 */
using UnityEngine;

namespace Combat
{
	public interface Blinded
	{
		float GetBlindChance();
	}
}
