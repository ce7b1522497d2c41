using UnityEngine;

namespace Combat
{
	public interface IStunnable
	{
		/// <summary>
		/// Stun and Daze take the same duration parameter but are separate calls.
		/// </summary>
		void Stun(float duration);
		void Daze(float duration);
	}
}
