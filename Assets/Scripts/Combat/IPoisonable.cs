using UnityEngine;

namespace Combat
{
	public interface IPoisonable
	{
		/// <summary>
		/// Refills every weapon slot by this fraction of its ammo.
		/// </summary>
		void RestoreAmmoRatio(float ratio);
	}
}
