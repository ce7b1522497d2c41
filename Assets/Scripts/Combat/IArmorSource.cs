using UnityEngine;

namespace Combat
{
	public interface IArmorSource
	{
		/// <summary>
		/// The ammo ratio is one float with no bonus flag.
		/// </summary>
		float GetAmmoRatio();
	}
}
