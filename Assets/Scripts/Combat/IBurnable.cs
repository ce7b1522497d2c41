using UnityEngine;

namespace Combat
{
	public interface IBurnable
	{
		/// <summary>
		/// Ignite takes an amount and a duration; the other member reports whether it burns.
		/// </summary>
		void Ignite(float amount, float duration);
		bool __n2ddedf015e6c0e0dd7763db9();
	}
}
