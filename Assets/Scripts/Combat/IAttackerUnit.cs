using UnityEngine;

namespace Combat
{
	public interface IAttackerUnit
	{
		UnityEngine.Vector3 GetPosition();
		int GetTouchRadius();
		int GetRadius();
		int GetFaction();
		int GetBlockRadius();
		int GetReach();
		float GetHeightValue();
		int GetClass();
		bool IsAlive();
		/// <summary>
		/// IsAlive and IsPlayer are flags; all identifiers here are ints.
		/// </summary>
		bool IsPlayer();
	}
}
