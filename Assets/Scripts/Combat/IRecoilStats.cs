/*
 * Gives the recoil X and Y components plus a recovery value, all as floats.
 */
using UnityEngine;

namespace Combat
{
	public interface IRecoilStats
	{
		float GetRecoilX();
		float GetRecoilY();
		float GetRecoilRecovery();
	}
}
