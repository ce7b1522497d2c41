/*
 * Holds static tuning and sprite data for an NPC kind that has none of the chase, attack, hearing
 * or turn values of the other classes. Instead it has unit weight, shield ratio, burst count and
 * trail length, each with a getter. One rectangle is heavily reused: the idle quad also fills both
 * attack frames and three of the four walk frames.
 */
using UnityEngine;

[System.Serializable]
public class NPC_120_Data
{
	public static float MoveSpeed = 125f;
	public static float SightRange = 160f;
	public static float SpawnHeight = 120f;
	public static float Scale = 1f;
	public static float ViewDistance = 866f;
	public static float PatrolRadius = 5f;
	public static float ArcRatio = 1.66667f;
	public static float UnitWeight = 1f;
	public static float ShieldRatio = 0.75f;
	public static float BurstCount = 10f;
	public static float TrailLength = 300f;
	public static int FrameRate = 60;
	public static int MaxCount = 100;

	private static float RadiusFactor = 100f;
	private static float FallbackValue = 0.666667f;
	private static float PulseFactor = 12f;

	public static float Cooldown = 0.1f;

	/// <summary>
	/// Corner order is min/min, max/max, max/min, min/max, as in NPC_100_Data.
	/// </summary>
	public static Vector2[] IdleUvs = new Vector2[]{new Vector2(0.453125f, 0.6230469f), new Vector2(0.8066406f, 0.99609375f), new Vector2(0.8066406f, 0.6230469f), new Vector2(0.453125f, 0.99609375f)};
	public static int IdleFrameCount = 11;
	public static float[] IdleWeights = new float[1];
	public static int[] IdleIndices = new int[1];
	public static float IdleStep = 0.125f;

	public static Vector2[] AttackUvs = new Vector2[]{new Vector2(0.453125f, 0.6230469f), new Vector2(0.8066406f, 0.99609375f), new Vector2(0.8066406f, 0.6230469f), new Vector2(0.453125f, 0.99609375f),
														new Vector2(0.453125f, 0.6230469f), new Vector2(0.8066406f, 0.99609375f), new Vector2(0.8066406f, 0.6230469f), new Vector2(0.453125f, 0.99609375f)};
	public static int AttackFrameCount = 11;
	public static float[] AttackWeights = new float[]{0f, 0.1f};
	public static int[] AttackIndices = new int[1];
	public static float AttackStep = 1f;

	public static Vector2[] WalkUvs = new Vector2[]{new Vector2(0.00390625f, 0.24609375f), new Vector2(0.35742188f, 0.6191406f), new Vector2(0.35742188f, 0.24609375f), new Vector2(0.00390625f, 0.6191406f),
													new Vector2(0.453125f, 0.6230469f), new Vector2(0.8066406f, 0.99609375f), new Vector2(0.8066406f, 0.6230469f), new Vector2(0.453125f, 0.99609375f),
													new Vector2(0.453125f, 0.6230469f), new Vector2(0.8066406f, 0.99609375f), new Vector2(0.8066406f, 0.6230469f), new Vector2(0.453125f, 0.99609375f),
													new Vector2(0.453125f, 0.6230469f), new Vector2(0.8066406f, 0.99609375f), new Vector2(0.8066406f, 0.6230469f), new Vector2(0.453125f, 0.99609375f)};
	public static int WalkFrameCount = 11;
	public static float[] WalkWeights = new float[]{0f, 0.85f, 0.9f, 0.975f};
	public static int[] WalkIndices = new int[]{0, 1, 2, 3};
	public static float NoTargetDistance = 99999f;

	/// <summary>
	/// The hit frame covers the same y range as the idle quad but a different x range.
	/// </summary>
	public static Vector2[] HitUvs = new Vector2[]{new Vector2(0.00390625f, 0.6230469f), new Vector2(0.35742188f, 0.99609375f), new Vector2(0.35742188f, 0.6230469f), new Vector2(0.00390625f, 0.99609375f)};
	public static int HitFrameCount = 11;
	public static float[] HitWeights = new float[1];
	public static int[] HitIndices = new int[1];

	/// <summary>
	/// Each getter ignores c and returns its field times 1. The result is exactly the static field,
	/// including any change made to it at runtime.
	/// </summary>
	public static float GetUnitWeight(int c){return UnitWeight * 1;}
	public static float GetShieldRatio(int c){return ShieldRatio * 1;}
	public static float GetBurstCount(int c){return BurstCount * 1;}
	public static float GetTrailLength(int c){return TrailLength * 1;}
	/// <summary>
	/// Only radius and pulse scale with NPCData tables here. There is no ScaleSpread, so nothing in
	/// this class reads NPCData.bnf.
	/// </summary>
	public static float ScaleRadius(int c){return RadiusFactor * NPCData.bne[c];}
	public static float FallbackWeight(int c){return FallbackValue;}
	/// <summary>
	/// 12 * 0.25 = 3 returns 3, and any entry from 0 up to just under 1/12 yields 0 after
	/// truncation.
	/// </summary>
	public static int ComputePulseCount(int c){return (int)(PulseFactor * NPCData.bng[c]);}
}
