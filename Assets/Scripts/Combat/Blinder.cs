/*
 * Combat interface offering a deflecting check, a blind resistance value and a Blind action.
 */
using UnityEngine;

namespace Combat
{
	public interface Blinder
	{
		bool IsDeflecting();
		float GetBlindResistance();
		void Blind();
	}
}
