/*
 * Offers a reload-ready flag, a float reload time and a no-argument Reload call.
 */
using UnityEngine;

namespace Combat
{
	public interface IReloadable
	{
		bool IsReloadReady();
		float GetReloadTime();
		void Reload();
	}
}
