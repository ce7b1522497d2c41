/*
 * Reports integer level, max level, level count and XP, plus float progress.
 */
using UnityEngine;

namespace Combat
{
	public interface ILevelStats
	{
		int GetLevelCount();
		int GetMaxLevel();
		int GetXp();
		float GetProgress();
		int GetLevel();
	}
}
