/*
 * Holds static tuning and sprite data for an NPC kind that adds arc, ring, pursuit, threat and
 * morale settings to the common movement and sensing values. Its animations are named Sprite,
 * Hurt, Death and Idle. ComputeFalloff is the one method that does more than multiply: it lowers a
 * factor linearly with level and clamps it from below.
 */
using UnityEngine;

[System.Serializable]
public class NPC_10_Data
{
	/// <summary>
	/// Has no initializer, so it reads 0f until some code assigns it.
	/// </summary>
	public static float CachedValue;

	public static float MoveSpeed = 50f;
	public static float WalkSpeed = 50f;
	public static float SightRange = 120f;
	public static float Scale = 1f;
	public static float ViewDistance = 866f;
	public static float TurnRate = 0.11f;
	public static float ChaseRange = 90f;
	public static float AttackRange = 65f;
	public static float FleeRange = 100f;
	public static float Accuracy = 0.8f;
	public static float HearDistance = 800f;
	public static int FrameRate = 60;
	public static int MaxCount = 100;

	private static float RadiusFactor = 50f;
	private static float SpreadFactor = 0.8f;
	private static float FallbackValue = 0.666666f;
	private static float PulseFactor = 5f;
	private static float FalloffFactor = 3f;

	public static float ArcRadius = 1.916f;
	public static float ArcHeight = 0.834f;

	private static float RingFactor = 13.5f;

	public static float PursuitDistance = 2000f;
	public static float Jitter = 0.5f;
	public static float ThreatRange = 2400f;
	public static float Morale = 0.8f;
	public static float AlertRange = 550f;
	public static float Cooldown = 0.1f;

	/// <summary>
	/// Corner order is min-x/min-y, max-x/min-y, min-x/max-y, max-x/max-y, the same as NPC_01_Data.
	/// </summary>
	public static Vector2[] SpriteUvs = new Vector2[]{new Vector2(0.66015625f, 0.125f), new Vector2(0.984375f, 0.125f), new Vector2(0.66015625f, 0.44726562f), new Vector2(0.984375f, 0.44726562f)};
	public static int SpriteFrameCount = 10;
	public static float[] SpriteWeights = new float[1];
	public static int[] SpriteIndices = new int[1];
	public static float SpriteStep = 0.125f;

	public static Vector2[] HurtUvs = new Vector2[]{new Vector2(0.00390625f, 0.140625f), new Vector2(0.328125f, 0.140625f), new Vector2(0.00390625f, 0.46289062f), new Vector2(0.328125f, 0.46289062f),
													new Vector2(0.15625f, 0.6738281f), new Vector2(0.48046875f, 0.6738281f), new Vector2(0.15625f, 0.99609375f), new Vector2(0.48046875f, 0.99609375f)};
	public static int HurtFrameCount = 10;
	public static float[] HurtWeights = new float[]{0f, 0.1f};
	public static int[] HurtIndices = new int[1];
	public static float HurtStep = 1f;

	/// <summary>
	/// Four frames of four corners. The second and fourth repeat HurtUvs' second frame, and the
	/// third repeats HurtUvs' first frame.
	/// </summary>
	public static Vector2[] DeathUvs = new Vector2[]{new Vector2(0.484375f, 0.6738281f), new Vector2(0.80859375f, 0.6738281f), new Vector2(0.484375f, 0.99609375f), new Vector2(0.80859375f, 0.99609375f),
													new Vector2(0.15625f, 0.6738281f), new Vector2(0.48046875f, 0.6738281f), new Vector2(0.15625f, 0.99609375f), new Vector2(0.48046875f, 0.99609375f),
													new Vector2(0.00390625f, 0.140625f), new Vector2(0.328125f, 0.140625f), new Vector2(0.00390625f, 0.46289062f), new Vector2(0.328125f, 0.46289062f),
													new Vector2(0.15625f, 0.6738281f), new Vector2(0.48046875f, 0.6738281f), new Vector2(0.15625f, 0.99609375f), new Vector2(0.48046875f, 0.99609375f)};
	public static int DeathFrameCount = 10;
	public static float[] DeathWeights = new float[]{0f, 0.85f, 0.9f, 0.975f};
	public static int[] DeathIndices = new int[]{0, 1, 2, 3};
	public static float NoTargetDistance = 99999f;

	public static Vector2[] IdleUvs = new Vector2[]{new Vector2(0.33203125f, 0.24414062f), new Vector2(0.65625f, 0.24414062f), new Vector2(0.33203125f, 0.56640625f), new Vector2(0.65625f, 0.56640625f)};
	public static int IdleFrameCount = 10;
	public static float[] IdleWeights = new float[1];
	public static int[] IdleIndices = new int[1];

	public static float ScaleRadius(int c){return RadiusFactor * NPCData.bne[c];}
	public static float ScaleSpread(int c){return SpreadFactor * NPCData.bnf[c];}
	public static float FallbackWeight(int c){return FallbackValue;}
	public static int ComputePulseCount(int c){return (int)(PulseFactor * NPCData.bng[c]);}
	/// <summary>
	/// Returns FalloffFactor times a multiplier that is 1 at level 1 and drops by 1/70 per level,
	/// floored at 0.1. Level 1 gives 3, level 36 gives 3 * 0.5 = 1.5, and level 64 or above gives
	/// 0.3. Levels below 1 push the result above 3, because only the lower end is clamped.
	/// </summary>
	public static float ComputeFalloff(int level)
	{
		float falloff = -(level - 1f) / 70f + 1;
		if (!(falloff >= 0.1f)) falloff = 0.1f;
		return FalloffFactor * falloff;
	}
	/// <summary>
	/// Reads the same NPCData.bnf entry as ScaleSpread, but with RingFactor 13.5 instead of 0.8.
	/// For the same c, ScaleRing therefore returns 16.875 times ScaleSpread.
	/// </summary>
	public static float ScaleRing(int c){return RingFactor * NPCData.bnf[c];}
}
