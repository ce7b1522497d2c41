/*
 * Block takes an amount and a duration; the block-amount getter takes an includeBonus flag.
 */
using UnityEngine;

namespace Combat
{
	public interface IBlockable
	{
		void Block(float amount, float duration);
		float GetBlockAmount(bool includeBonus);
	}
}
