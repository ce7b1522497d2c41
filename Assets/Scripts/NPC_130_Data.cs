/*
 * Holds fixed tuning values and sprite tables for one NPC type: body size, movement and combat
 * numbers, health and stamina caps, and rect arrays with frame data for idle, walk, attack and
 * death. Callers read the public fields directly. The private bases are read only by the static
 * getters, which take a level and either return a constant or scale a base by the NPCData.bne or
 * NPCData.bng entry at that index.
 */
using UnityEngine;

[System.Serializable]
public class NPC_130_Data
{
		/// <summary>
		/// Every field here is static, so all code that reads NPC_130_Data shares one copy, and a
		/// change made at runtime is seen by every caller.
		/// </summary>
		[System.NonSerialized] public static float BodyWidth = 66f;
		[System.NonSerialized] public static float BodyHeight = 66f;
		[System.NonSerialized] public static float SightRange = 120f;
		[System.NonSerialized] public static float SpeedScale = 1f;
		[System.NonSerialized] public static float MaxDistance = 866f;
		[System.NonSerialized] public static float Cooldown = 5f;
		[System.NonSerialized] public static float JumpHeight = 1.6f;
		[System.NonSerialized] public static float AttackRange = 100;
		[System.NonSerialized] public static float AttackDamage = 10;
		[System.NonSerialized] public static float ChaseRange = 300;
		[System.NonSerialized] public static int MaxHealth = 60;
		[System.NonSerialized] public static int MaxStamina = 100;
		/// <summary>
		/// HealthBase, SlowFactor and QueryBase are private, so outside code reaches them through
		/// GetHealthScaled, GetSlowFactor and GetQueryCount.
		/// </summary>
		[System.NonSerialized] private static float HealthBase = 160f;
		[System.NonSerialized] private static float SlowFactor = 0.33333f;
		[System.NonSerialized] private static float QueryBase = 12;
		[System.NonSerialized] public static float TurnRate = 0.1f;
		/// <summary>
		/// Each group of four Vector2 entries is built from two x values and two y values.
		/// IdleUvRects and DeathUvRects hold one group, WalkUvRects holds two and AttackUvRects
		/// holds four.
		/// </summary>
		[System.NonSerialized] public static Vector2[] IdleUvRects = new Vector2[]{new Vector2(0.35546875f, 0.00390625f), new Vector2(0.703125f, 0.33203125f), new Vector2(0.703125f, 0.00390625f), new Vector2(0.35546875f, 0.33203125f)};
		[System.NonSerialized] public static int IdleFrameCount = 8;
		/// <summary>
		/// new float[1] and new int[1] each create one element, which defaults to 0.
		/// </summary>
		[System.NonSerialized] public static float[] IdleFrameTimes = new float[1];
		[System.NonSerialized] public static int[] IdleFrameIndices = new int[1];
		[System.NonSerialized] public static float IdleFrameDuration = 0.125f;
		[System.NonSerialized] public static Vector2[] WalkUvRects = new Vector2[]{new Vector2(0.00390625f, 0.66796875f), new Vector2(0.3515625f, 0.99609375f), new Vector2(0.3515625f, 0.66796875f), new Vector2(0.00390625f, 0.99609375f), new Vector2(0.35546875f, 0.66796875f), new Vector2(0.703125f, 0.99609375f), new Vector2(0.703125f, 0.66796875f), new Vector2(0.35546875f, 0.99609375f)};
		[System.NonSerialized] public static int WalkFrameCount = 8;
		[System.NonSerialized] public static float[] WalkFrameTimes = new float[]{0.0f, 0.1f};
		[System.NonSerialized] public static int[] WalkFrameIndices = new int[1];
		[System.NonSerialized] public static float WalkSpeedScale = 1f;
		[System.NonSerialized] public static Vector2[] AttackUvRects = new Vector2[]{new Vector2(0.00390625f, 0.328125f), new Vector2(0.3515625f, 0.65625f), new Vector2(0.3515625f, 0.328125f), new Vector2(0.00390625f, 0.65625f), new Vector2(0.35546875f, 0.66796875f), new Vector2(0.703125f, 0.99609375f), new Vector2(0.703125f, 0.66796875f), new Vector2(0.35546875f, 0.99609375f), new Vector2(0.00390625f, 0.66796875f), new Vector2(0.3515625f, 0.99609375f), new Vector2(0.3515625f, 0.66796875f), new Vector2(0.00390625f, 0.99609375f), new Vector2(0.35546875f, 0.66796875f), new Vector2(0.703125f, 0.99609375f), new Vector2(0.703125f, 0.66796875f), new Vector2(0.35546875f, 0.99609375f)};
		[System.NonSerialized] public static int AttackFrameCount = 8;
		/// <summary>
		/// There are four ascending times and four indices, 0 to 3, which is the same count as the
		/// groups in AttackUvRects.
		/// </summary>
		[System.NonSerialized] public static float[] AttackFrameTimes = new float[]{0f, 0.85f, 0.9f, 0.975f};
		[System.NonSerialized] public static int[] AttackFrameIndices = new int[]{0, 1, 2, 3};
		[System.NonSerialized] public static float AttackHoldTime = 99999f;
		[System.NonSerialized] public static Vector2[] DeathUvRects = new Vector2[]{new Vector2(0.35546875f, 0.3359375f), new Vector2(0.703125f, 0.6640625f), new Vector2(0.703125f, 0.3359375f), new Vector2(0.35546875f, 0.6640625f)};
		[System.NonSerialized] public static int DeathFrameCount = 8;
		[System.NonSerialized] public static float[] DeathFrameTimes = new float[1];
		[System.NonSerialized] public static int[] DeathFrameIndices = new int[1];
		
		/// <summary>
		/// This getter and the next two do not read level and return their field unchanged: 100, 10
		/// and 300, unless the public fields are reassigned.
		/// </summary>
		public static float GetAttackRange(int level)
		{
				return AttackRange * 1;
		}
		
		public static float GetAttackDamage(int level)
		{
				return AttackDamage * 1;
		}
		
		public static float GetChaseRange(int level)
		{
				return ChaseRange * 1;
		}
		
		/// <summary>
		/// Multiplies HealthBase by the NPCData.bne entry at index level, so level must be a valid
		/// index there. With an entry of 1.5, the result is 160 × 1.5 = 240.
		/// </summary>
		public static float GetHealthScaled(int level)
		{
				return HealthBase * NPCData.bne[level];
		}
		
		public static float GetSlowFactor(int level)
		{
				// Levels 0, 1 and 2, and any negative level, get 0.66666. Level 3 and above get
				// SlowFactor, which is 0.33333.
				return level > 2 ? SlowFactor : 0.66666f;
		}
		
		public static int GetQueryCount(int level)
		{
				// The cast truncates toward zero: 12 × an entry of 1.1 gives 13.2, which is
				// returned as 13.
				return (int)(QueryBase * NPCData.bng[level]);
		}
}
