/*
 * Has one ResetState method that takes no arguments and returns nothing.
 */
using UnityEngine;

namespace Combat
{
	public interface IResettable
	{
		void ResetState();
	}
}
