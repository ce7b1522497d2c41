/*
 * Scores a hit from a position, integer points and a critical flag, and exposes base and bonus
 * scores.
 */
using UnityEngine;

namespace Combat
{
	public interface IHitScorer
	{
		float GetScoreBase();
		float GetScoreBonus();
		float ScoreHit(UnityEngine.Vector3 position, int points, bool critical);
	}
}
