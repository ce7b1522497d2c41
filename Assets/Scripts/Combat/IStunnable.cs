using UnityEngine;

namespace Combat
{
	public interface IStunnable
	{
		/// <summary>
		/// Restores this fraction of max HP; RestoreHp adds a flat amount of HP instead.
		/// </summary>
		void RestoreHpRatio(float ratio);
		void RestoreHp(float hp);
	}
}
