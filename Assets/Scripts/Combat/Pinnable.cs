using UnityEngine;

namespace Combat
{
	/// <summary>
	/// A unit that an attacker implementing IResettable is reset by on contact; it has no members.
	/// </summary>
	public interface Pinnable
	{
	}
}
