/*
 * Holds static tuning and sprite animation data for a second NPC kind. It has the same layout as
 * NPC_01_Data, plus spawn, patrol and retreat settings. All members are static and shared. The
 * helper methods scale private factors by entries that are looked up by c in NPCData tables at
 * call time.
 */
using UnityEngine;

[System.Serializable]
public class NPC_100_Data
{
	public static float MoveSpeed = 43f;
	public static float WalkSpeed = 33f;
	public static float SightRange = 120f;
	public static float Scale = 1f;
	public static float ViewDistance = 866f;
	public static float TurnRate = 0.2f;
	public static float ChaseMultiplier = 2f;
	public static float ChaseRange = 95f;
	public static float AttackRange = 85f;
	public static float FleeRange = 105f;
	public static float Accuracy = 0.8f;
	public static float HearDistance = 1500f;
	public static int FrameRate = 60;
	public static int MaxCount = 100;
	public static float Cooldown = 45f;
	public static float SpawnHeight = 120f;
	public static float SpawnDistance = 430f;
	public static float PatrolRadius = 5f;
	public static float PatrolChance = 0.5f;
	public static float PatrolDelay = 3f;
	public static float RetreatDistance = 1500f;
	public static bool IsAggressive = true;

	private static float RadiusFactor = 60f;
	private static float SpreadFactor = 15f;
	private static float FallbackValue = 0.33333f;
	private static float PulseFactor = 6f;

	public static float Jitter = 0.1f;

	/// <summary>
	/// Corners are listed min/min, max/max, max/min, min/max, which differs from the order in
	/// NPC_01_Data. Every quad in this class uses this order.
	/// </summary>
	public static Vector2[] IdleUvs = new Vector2[]{new Vector2(0.65625f, 0.6640625f), new Vector2(0.98046875f, 1f), new Vector2(0.98046875f, 0.6640625f), new Vector2(0.65625f, 1f)};
	public static int IdleFrameCount = 8;
	public static float[] IdleWeights = new float[1];
	public static int[] IdleIndices = new int[1];
	public static float IdleStep = 0.125f;

	/// <summary>
	/// Two frames of four corners each. The second frame is also the second and fourth frame of
	/// WalkUvs, and the first frame is WalkUvs' third.
	/// </summary>
	public static Vector2[] AttackUvs = new Vector2[]{new Vector2(0f, 0.6640625f), new Vector2(0.32421875f, 1f), new Vector2(0.32421875f, 0.6640625f), new Vector2(0f, 1f),
														new Vector2(0f, 0.32421875f), new Vector2(0.32421875f, 0.66015625f), new Vector2(0.32421875f, 0.32421875f), new Vector2(0f, 0.66015625f)};
	public static int AttackFrameCount = 8;
	public static float[] AttackWeights = new float[]{0f, 0.1f};
	public static int[] AttackIndices = new int[1];
	public static float AttackStep = 1f;

	public static Vector2[] WalkUvs = new Vector2[]{new Vector2(0.328125f, 0.6640625f), new Vector2(0.65234375f, 1f), new Vector2(0.65234375f, 0.6640625f), new Vector2(0.328125f, 1f),
													new Vector2(0f, 0.32421875f), new Vector2(0.32421875f, 0.66015625f), new Vector2(0.32421875f, 0.32421875f), new Vector2(0f, 0.66015625f),
													new Vector2(0f, 0.6640625f), new Vector2(0.32421875f, 1f), new Vector2(0.32421875f, 0.6640625f), new Vector2(0f, 1f),
													new Vector2(0f, 0.32421875f), new Vector2(0.32421875f, 0.66015625f), new Vector2(0.32421875f, 0.32421875f), new Vector2(0f, 0.66015625f)};
	public static int WalkFrameCount = 8;
	/// <summary>
	/// Ascending values, one per walk frame. WalkIndices maps those four slots to 0..3 in order.
	/// </summary>
	public static float[] WalkWeights = new float[]{0f, 0.85f, 0.9f, 0.975f};
	public static int[] WalkIndices = new int[]{0, 1, 2, 3};
	public static float NoTargetDistance = 99999f;

	public static Vector2[] HitUvs = new Vector2[]{new Vector2(0.328125f, 0.32421875f), new Vector2(0.65234375f, 0.66015625f), new Vector2(0.65234375f, 0.32421875f), new Vector2(0.328125f, 0.66015625f)};
	public static int HitFrameCount = 8;
	public static float[] HitWeights = new float[1];
	public static int[] HitIndices = new int[1];

	/// <summary>
	/// c must index NPCData.bne. With RadiusFactor 60, an entry of 1.5 yields 90.
	/// </summary>
	public static float ScaleRadius(int c){return RadiusFactor * NPCData.bne[c];}
	public static float ScaleSpread(int c){return SpreadFactor * NPCData.bnf[c];}
	/// <summary>
	/// Ignores c and always returns 0.33333, unlike NPC_01_Data.PickFallbackWeight, which chooses
	/// by c.
	/// </summary>
	public static float FallbackWeight(int c){return FallbackValue;}
	/// <summary>
	/// The cast truncates: 6 * 0.75 = 4.5 returns 4, and any entry under 1/6 returns 0.
	/// </summary>
	public static int ComputePulseCount(int c){return (int)(PulseFactor * NPCData.bng[c]);}
}
