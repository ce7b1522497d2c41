/*
 * Stores one NPC kind's movement, sensing and combat tuning, plus its sprite animation data, as
 * static fields. A few values are derived from shared NPCData tables. Because every member is
 * static, all readers share one copy, and a change made at runtime is seen everywhere. Unity's
 * serializer skips static fields, so [System.Serializable] shows none of them in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class NPC_01_Data
{
	public static float MoveSpeed = 66f;
	public static float SideSpeed = 66f;
	public static float SightRange = 120f;
	public static float Scale = 1f;
	public static float ViewDistance = 866f;
	public static float TurnRate = 0.11f;
	public static float ChaseRange = 90f;
	public static float TurretTurnRate = 45f;
	public static float Health = 100f;
	public static float Accuracy = 0.8f;
	public static float HearDistance = 800f;
	public static int FrameRate = 60;
	public static int MaxCount = 100;

	private static float RadiusFactor = 40f;
	private static float SpreadFactor = 0.75f;
	private static float FallbackValue = 0.33333f;
	private static float PulseFactor = 4f;

	public static float Cooldown = 0.1f;

	/// <summary>
	/// Four corners of one frame's rectangle, in the order min-x/min-y, max-x/min-y, min-x/max-y,
	/// max-x/max-y. Each new float[1] or new int[1] array below holds a single default 0.
	/// </summary>
	public static Vector2[] IdleUvs = new Vector2[]{new Vector2(0.34570312f, 0.3359375f), new Vector2(0.68359375f, 0.3359375f), new Vector2(0.34570312f, 0.6640625f), new Vector2(0.68359375f, 0.6640625f)};
	public static int IdleFrameCount = 10;
	public static float[] IdleWeights = new float[1];
	public static int[] IdleIndices = new int[1];
	public static float IdleStep = 0.125f;

	/// <summary>
	/// Eight entries make two four-corner frames, matched by the two values in AttackWeights.
	/// </summary>
	public static Vector2[] AttackUvs = new Vector2[]{new Vector2(0.00390625f, 0.66796875f), new Vector2(0.34179688f, 0.66796875f), new Vector2(0.00390625f, 0.99609375f), new Vector2(0.34179688f, 0.99609375f),
														new Vector2(0.34570312f, 0.66796875f), new Vector2(0.68359375f, 0.66796875f), new Vector2(0.34570312f, 0.99609375f), new Vector2(0.68359375f, 0.99609375f)};
	public static int AttackFrameCount = 10;
	public static float[] AttackWeights = new float[]{0f, 0.1f};
	public static int[] AttackIndices = new int[1];
	public static float AttackStep = 1f;

	/// <summary>
	/// Sixteen entries form four frames in the same corner order, matched slot for slot by the four
	/// WalkWeights and WalkIndices. The second and fourth frames are the same rectangle.
	/// </summary>
	public static Vector2[] WalkUvs = new Vector2[]{new Vector2(0.00390625f, 0.3359375f), new Vector2(0.34179688f, 0.3359375f), new Vector2(0.00390625f, 0.6640625f), new Vector2(0.34179688f, 0.6640625f),
													new Vector2(0.34570312f, 0.66796875f), new Vector2(0.68359375f, 0.66796875f), new Vector2(0.34570312f, 0.99609375f), new Vector2(0.68359375f, 0.99609375f),
													new Vector2(0.00390625f, 0.66796875f), new Vector2(0.34179688f, 0.66796875f), new Vector2(0.00390625f, 0.99609375f), new Vector2(0.34179688f, 0.99609375f),
													new Vector2(0.34570312f, 0.66796875f), new Vector2(0.68359375f, 0.66796875f), new Vector2(0.34570312f, 0.99609375f), new Vector2(0.68359375f, 0.99609375f)};
	public static int WalkFrameCount = 10;
	public static float[] WalkWeights = new float[]{0f, 0.85f, 0.9f, 0.975f};
	public static int[] WalkIndices = new int[]{0, 1, 2, 3};
	public static float NoTargetDistance = 99999f;

	public static Vector2[] HitUvs = new Vector2[]{new Vector2(0.00390625f, 0.00390625f), new Vector2(0.34179688f, 0.00390625f), new Vector2(0.00390625f, 0.33203125f), new Vector2(0.34179688f, 0.33203125f)};
	public static int HitFrameCount = 10;
	public static float[] HitWeights = new float[1];
	public static int[] HitIndices = new int[1];

	/// <summary>
	/// NPCData.bne is read at the moment of the call, so the result is never cached. c must be a
	/// valid index into it.
	/// </summary>
	public static float ScaleRadius(int c){return RadiusFactor * NPCData.bne[c];}
	public static float ScaleSpread(int c){return SpreadFactor * NPCData.bnf[c];}
	/// <summary>
	/// Chooses between two constants by c: c = 3 or more gives 0.33333, while c = 2 or anything
	/// lower gives 0.66666.
	/// </summary>
	public static float PickFallbackWeight(int c){return c > 2 ? FallbackValue : 0.66666f;}
	/// <summary>
	/// The cast truncates toward zero, so an entry of 0.9 gives 4 * 0.9 = 3.6 and returns 3.
	/// </summary>
	public static int ComputePulseCount(int c){return (int)(PulseFactor * NPCData.bng[c]);}
}
