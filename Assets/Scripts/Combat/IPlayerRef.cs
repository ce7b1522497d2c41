/*
 * Exposes a string name, a Unity Transform and an integer id.
 */
using UnityEngine;

namespace Combat
{
	public interface IPlayerRef
	{
		string GetName();
		UnityEngine.Transform GetTransform();
		int GetId();
	}
}
