using UnityEngine;

namespace Combat
{
	public interface ILookTarget
	{
		float GetLookDistance();
		/// <summary>
		/// Distance and position are exposed separately.
		/// </summary>
		UnityEngine.Vector3 GetLookPosition();
	}
}
