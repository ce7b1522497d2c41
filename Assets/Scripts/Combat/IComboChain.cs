/*
 * Each link reports an integer class and returns the next IComboChain link.
 */
using UnityEngine;

namespace Combat
{
	public interface IComboChain
	{
		int GetClass();
		IComboChain GetNextCombo();
	}
}
