using UnityEngine;

namespace Combat
{
	public interface IPoisonable
	{
		/// <summary>
		/// Takes an amount only, with no duration or source.
		/// </summary>
		void ApplyPoison(float amount);
	}
}
