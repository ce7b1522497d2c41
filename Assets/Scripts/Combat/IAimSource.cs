using UnityEngine;

namespace Combat
{
	public interface IAimSource
	{
		/// <summary>
		/// The heal ratio is a fraction of max HP; the heal value is a flat amount of HP.
		/// </summary>
		float GetHealRatio();
		float GetHealValue();
	}
}
