using UnityEngine;

namespace Combat
{
	public interface IStunnable
	{
		/// <summary>
		/// Restores this fraction of max HP; Daze is a separate call.
		/// </summary>
		void RestoreHpRatio(float ratio);
		void Daze(float duration);
	}
}
