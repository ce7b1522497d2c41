using UnityEngine;

namespace Combat
{
	public interface IBurnable
	{
		/// <summary>
		/// IsBurning reports state; Ignite takes an amount and a duration.
		/// </summary>
		void Ignite(float amount, float duration);
		bool IsBurning();
	}
}
