/*
 * Reports enemy count, a counter looked up by index, a nearness flag and a float enemy distance.
 */
using UnityEngine;

namespace Combat
{
	public interface IEnemyCounter
	{
		int GetCounter(int index);
		int GetEnemyCount();
		bool IsEnemyNear();
		float GetEnemyDistance();
	}
}
