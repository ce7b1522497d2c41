/*
 * Gives another NPC kind most of NPC_10_Data's fields and the same methods, with different
 * numbers. Pursuit and threat ranges are shorter, the pulse factor is higher, FalloffFactor is 5
 * and RingFactor is 7. All values are static, shared by every reader and not serialized by Unity.
 */
using UnityEngine;

[System.Serializable]
public class NPC_110_Data
{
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
	private static float PulseFactor = 6f;
	private static float FalloffFactor = 5f;

	public static float ArcRadius = 1.916f;
	public static float ArcHeight = 0.834f;

	private static float RingFactor = 7f;

	public static float PursuitDistance = 300f;
	public static float ThreatRange = 800f;
	public static float Jitter = 0.1f;

	/// <summary>
	/// Quads in this class use the min/min, max/max, max/min, min/max corner order of NPC_100_Data,
	/// not the order used in NPC_10_Data.
	/// </summary>
	public static Vector2[] SpriteUvs = new Vector2[]{new Vector2(0.6230469f, 0.05078125f), new Vector2(0.90234375f, 0.36328125f), new Vector2(0.90234375f, 0.05078125f), new Vector2(0.6230469f, 0.36328125f)};
	public static int SpriteFrameCount = 10;
	public static float[] SpriteWeights = new float[1];
	public static int[] SpriteIndices = new int[1];
	public static float SpriteStep = 0.125f;

	public static Vector2[] HurtUvs = new Vector2[]{new Vector2(0.29296875f, 0.68359375f), new Vector2(0.5722656f, 0.99609375f), new Vector2(0.5722656f, 0.68359375f), new Vector2(0.29296875f, 0.99609375f),
													new Vector2(0.5761719f, 0.68359375f), new Vector2(0.85546875f, 0.99609375f), new Vector2(0.85546875f, 0.68359375f), new Vector2(0.5761719f, 0.99609375f)};
	public static int HurtFrameCount = 10;
	public static float[] HurtWeights = new float[]{0f, 0.1f};
	public static int[] HurtIndices = new int[1];
	public static float HurtStep = 1f;

	/// <summary>
	/// Four frames. The first is its own rectangle, the second and fourth repeat HurtUvs' second
	/// frame, and the third repeats HurtUvs' first frame.
	/// </summary>
	public static Vector2[] DeathUvs = new Vector2[]{new Vector2(0.625f, 0.3671875f), new Vector2(0.9042969f, 0.6796875f), new Vector2(0.9042969f, 0.3671875f), new Vector2(0.625f, 0.6796875f),
													new Vector2(0.5761719f, 0.68359375f), new Vector2(0.85546875f, 0.99609375f), new Vector2(0.85546875f, 0.68359375f), new Vector2(0.5761719f, 0.99609375f),
													new Vector2(0.29296875f, 0.68359375f), new Vector2(0.5722656f, 0.99609375f), new Vector2(0.5722656f, 0.68359375f), new Vector2(0.29296875f, 0.99609375f),
													new Vector2(0.5761719f, 0.68359375f), new Vector2(0.85546875f, 0.99609375f), new Vector2(0.85546875f, 0.68359375f), new Vector2(0.5761719f, 0.99609375f)};
	public static int DeathFrameCount = 10;
	/// <summary>
	/// Ascending per-frame values, matched slot for slot by DeathIndices 0..3.
	/// </summary>
	public static float[] DeathWeights = new float[]{0f, 0.85f, 0.9f, 0.975f};
	public static int[] DeathIndices = new int[]{0, 1, 2, 3};
	public static float NoTargetDistance = 99999f;

	public static Vector2[] IdleUvs = new Vector2[]{new Vector2(0.33984375f, 0.26757812f), new Vector2(0.6191406f, 0.5800781f), new Vector2(0.6191406f, 0.26757812f), new Vector2(0.33984375f, 0.5800781f)};
	public static int IdleFrameCount = 10;
	public static float[] IdleWeights = new float[1];
	public static int[] IdleIndices = new int[1];

	public static float ScaleRadius(int c){return RadiusFactor * NPCData.bne[c];}
	public static float ScaleSpread(int c){return SpreadFactor * NPCData.bnf[c];}
	public static float FallbackWeight(int c){return FallbackValue;}
	/// <summary>
	/// 6 * 0.5 = 3 returns 3, while 6 * 0.49 = 2.94 truncates to 2.
	/// </summary>
	public static int ComputePulseCount(int c){return (int)(PulseFactor * NPCData.bng[c]);}
	/// <summary>
	/// Same falloff curve as NPC_10_Data, scaled by 5. Level 1 gives 5 and level 36 gives 2.5. From
	/// level 64 upward, the 0.1 floor holds the result at 0.5. Levels under 1 exceed 5 because
	/// there is no upper clamp.
	/// </summary>
	public static float ComputeFalloff(int level)
	{
		float falloff = -(level - 1f) / 70f + 1;
		if (!(falloff >= 0.1f)) falloff = 0.1f;
		return FalloffFactor * falloff;
	}
	/// <summary>
	/// Uses the same NPCData.bnf entry as ScaleSpread, so ScaleRing is 7 / 0.8 = 8.75 times
	/// ScaleSpread. An entry of 2 gives 14 here and 1.6 there.
	/// </summary>
	public static float ScaleRing(int c){return RingFactor * NPCData.bnf[c];}
}
