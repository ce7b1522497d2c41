using UnityEngine;

namespace Combat
{
	public interface IArmorSource
	{
		/// <summary>
		/// Armor is exposed as one float with no bonus flag.
		/// </summary>
		float GetArmor();
	}
}
