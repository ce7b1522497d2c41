/*
 * Has callbacks for acquiring and for losing a target, each given an IAttackInfo.
 */
using UnityEngine;

namespace Combat
{
	public interface ITargetListener
	{
		void OnTargetAcquired(IAttackInfo target);
		void OnTargetLost(IAttackInfo target);
	}
}
