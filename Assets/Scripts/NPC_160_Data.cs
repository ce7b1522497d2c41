/*
 * Sets the values for an NPC type in a static constructor that C# runs once before any static
 * member is first used, so every field and getter sees these values and not zero or null. Besides
 * the size, range, health and sprite fields, each animation has a second set of rects in an Alt
 * array with its own frame count: 24, against 4 for the main set. The getters multiply a base by
 * the NPCData.bne or NPCData.bnf entry at index level, return a field as it is, or truncate a
 * product with NPCData.bng.
 */
using UnityEngine;

[System.Serializable]
public class NPC_160_Data
{
		[System.NonSerialized] public static float BodyWidth;
		[System.NonSerialized] public static float BodyHeight;
		[System.NonSerialized] public static float SightRange;
		[System.NonSerialized] public static float SpeedScale;
		[System.NonSerialized] public static float MaxDistance;
		[System.NonSerialized] public static float PatrolRange;
		[System.NonSerialized] public static float ChaseRange;
		[System.NonSerialized] public static float ProjectileRange;
		/// <summary>
		/// ShotLimitRange has no getter, while ShotRange is returned by GetShotRange, so the two
		/// are set and read separately.
		/// </summary>
		[System.NonSerialized] public static float ShotLimitRange;
		[System.NonSerialized] public static float AttackRange;
		[System.NonSerialized] public static float AttackDamage;
		[System.NonSerialized] public static int MaxHealth;
		[System.NonSerialized] public static int MaxStamina;
		[System.NonSerialized] public static int MaxShield;
		[System.NonSerialized] public static float AimRange;
		/// <summary>
		/// HealthScale and AlertRange are public, unlike the private bases used in the other NPC
		/// data classes, so callers can read or change them directly as well as through
		/// GetHealthScaled and GetAlertRange.
		/// </summary>
		[System.NonSerialized] public static float HealthScale;
		[System.NonSerialized] public static float AlertRange;
		[System.NonSerialized] public static float ShotRange;
		[System.NonSerialized] private static float SearchRangeBase;
		[System.NonSerialized] private static float StunDurationBase;
		[System.NonSerialized] private static float SlowFactor;
		[System.NonSerialized] private static float QueryBase;
		[System.NonSerialized] public static float TurnRate;
		[System.NonSerialized] public static Vector2[] IdleUvRects;
		/// <summary>
		/// Each Alt array has the same group count as its main array: one group for idle and death,
		/// two for walk and four for attack.
		/// </summary>
		[System.NonSerialized] public static Vector2[] IdleAltUvRects;
		[System.NonSerialized] public static int IdleFrameCount;
		[System.NonSerialized] public static int IdleAltFrameCount;
		[System.NonSerialized] public static float[] IdleFrameTimes;
		[System.NonSerialized] public static int[] IdleFrameIndices;
		[System.NonSerialized] public static float IdleFrameDuration;
		[System.NonSerialized] public static Vector2[] WalkUvRects;
		[System.NonSerialized] public static Vector2[] WalkAltUvRects;
		[System.NonSerialized] public static int WalkFrameCount;
		[System.NonSerialized] public static int WalkAltFrameCount;
		[System.NonSerialized] public static float[] WalkFrameTimes;
		[System.NonSerialized] public static int[] WalkFrameIndices;
		[System.NonSerialized] public static float WalkSpeedScale;
		[System.NonSerialized] public static Vector2[] AttackUvRects;
		[System.NonSerialized] public static Vector2[] AttackAltUvRects;
		[System.NonSerialized] public static int AttackFrameCount;
		[System.NonSerialized] public static int AttackAltFrameCount;
		[System.NonSerialized] public static float[] AttackFrameTimes;
		[System.NonSerialized] public static int[] AttackFrameIndices;
		[System.NonSerialized] public static float AttackHoldTime;
		[System.NonSerialized] public static Vector2[] DeathUvRects;
		[System.NonSerialized] public static Vector2[] DeathAltUvRects;
		[System.NonSerialized] public static int DeathFrameCount;
		[System.NonSerialized] public static int DeathAltFrameCount;
		[System.NonSerialized] public static float[] DeathFrameTimes;
		[System.NonSerialized] public static int[] DeathFrameIndices;
		
		static NPC_160_Data()
		{
				// health and shield are locals used only to set MaxHealth and MaxShield.
				float health = 60f;
				float shield = 0.3f;
				BodyWidth = 500f;
				BodyHeight = 350f;
				SightRange = 120f;
				SpeedScale = 1f;
				MaxDistance = 866f;
				PatrolRange = 800;
				ChaseRange = 100;
				ProjectileRange = 400;
				ShotLimitRange = 1000;
				AttackRange = 100f;
				AttackDamage = 100f;
				MaxHealth = (int)health;
				MaxStamina = 100;
				// (int)0.3f truncates toward zero, so MaxShield is 0.
				MaxShield = (int)shield;
				AimRange = 150;
				HealthScale = 15f;
				AlertRange = 5f;
				ShotRange = 100f;
				// These four bases are private, so outside code reaches them only through
				// GetSearchRange, GetStunDuration, GetSlowFactor and GetQueryCount.
				SearchRangeBase = 60f;
				StunDurationBase = 10f;
				SlowFactor = 0.33333f;
				QueryBase = 8f;
				TurnRate = 0.1f;
				// Each group of four Vector2 entries uses two x values and two y values. The main
				// and Alt arrays follow the same layout.
				IdleUvRects = new Vector2[]{new Vector2(0.20800781f, 0.23046875f), new Vector2(0.41210938f, 0.5761719f), new Vector2(0.41210938f, 0.23046875f), new Vector2(0.20800781f, 0.5761719f)};
				IdleAltUvRects = new Vector2[]{new Vector2(0.5673828f, 0.041015625f), new Vector2(0.71875f, 0.34179688f), new Vector2(0.71875f, 0.041015625f), new Vector2(0.5673828f, 0.34179688f)};
				IdleFrameCount = 4;
				IdleAltFrameCount = 24;
				// Single-element arrays whose only entry defaults to 0.
				IdleFrameTimes = new float[1];
				IdleFrameIndices = new int[1];
				IdleFrameDuration = 0.125f;
				WalkUvRects = new Vector2[]{new Vector2(0.001953125f, 0.23046875f), new Vector2(0.20605469f, 0.5761719f), new Vector2(0.20605469f, 0.23046875f), new Vector2(0.001953125f, 0.5761719f), new Vector2(0.33789062f, 0.6503906f), new Vector2(0.5419922f, 0.99609375f), new Vector2(0.5419922f, 0.6503906f), new Vector2(0.33789062f, 0.99609375f)};
				WalkAltUvRects = new Vector2[]{new Vector2(0.4140625f, 0.34570312f), new Vector2(0.5654297f, 0.6464844f), new Vector2(0.5654297f, 0.34570312f), new Vector2(0.4140625f, 0.6464844f), new Vector2(0.5673828f, 0.34570312f), new Vector2(0.71875f, 0.6464844f), new Vector2(0.71875f, 0.34570312f), new Vector2(0.5673828f, 0.6464844f)};
				WalkFrameCount = 4;
				WalkAltFrameCount = 24;
				WalkFrameTimes = new float[]{0f, 0.1f};
				WalkFrameIndices = new int[1];
				WalkSpeedScale = 1f;
				AttackUvRects = new Vector2[]{new Vector2(0.5439453f, 0.6503906f), new Vector2(0.7480469f, 0.99609375f), new Vector2(0.7480469f, 0.6503906f), new Vector2(0.5439453f, 0.99609375f), new Vector2(0.33789062f, 0.6503906f), new Vector2(0.5419922f, 0.99609375f), new Vector2(0.5419922f, 0.6503906f), new Vector2(0.33789062f, 0.99609375f), new Vector2(0.001953125f, 0.23046875f), new Vector2(0.20605469f, 0.5761719f), new Vector2(0.20605469f, 0.23046875f), new Vector2(0.001953125f, 0.5761719f), new Vector2(0.33789062f, 0.6503906f), new Vector2(0.5419922f, 0.99609375f), new Vector2(0.5419922f, 0.6503906f), new Vector2(0.33789062f, 0.99609375f)};
				AttackAltUvRects = new Vector2[]{new Vector2(0.7207031f, 0.34570312f), new Vector2(0.8720703f, 0.6464844f), new Vector2(0.8720703f, 0.34570312f), new Vector2(0.7207031f, 0.6464844f), new Vector2(0.5673828f, 0.34570312f), new Vector2(0.71875f, 0.6464844f), new Vector2(0.71875f, 0.34570312f), new Vector2(0.5673828f, 0.6464844f), new Vector2(0.4140625f, 0.34570312f), new Vector2(0.5654297f, 0.6464844f), new Vector2(0.5654297f, 0.34570312f), new Vector2(0.4140625f, 0.6464844f), new Vector2(0.5673828f, 0.34570312f), new Vector2(0.71875f, 0.6464844f), new Vector2(0.71875f, 0.34570312f), new Vector2(0.5673828f, 0.6464844f)};
				AttackFrameCount = 4;
				AttackAltFrameCount = 24;
				// There are four ascending times and indices 0 to 3, the same count as the groups
				// in both attack rect arrays.
				AttackFrameTimes = new float[]{0f, 0.85f, 0.9f, 0.975f};
				AttackFrameIndices = new int[]{0, 1, 2, 3};
				AttackHoldTime = 99999f;
				DeathUvRects = new Vector2[]{new Vector2(0.75f, 0.6503906f), new Vector2(0.95410156f, 0.99609375f), new Vector2(0.95410156f, 0.6503906f), new Vector2(0.75f, 0.99609375f)};
				DeathAltUvRects = new Vector2[]{new Vector2(0.4140625f, 0.041015625f), new Vector2(0.5654297f, 0.34179688f), new Vector2(0.5654297f, 0.041015625f), new Vector2(0.4140625f, 0.34179688f)};
				DeathFrameCount = 4;
				DeathAltFrameCount = 24;
				DeathFrameTimes = new float[1];
				DeathFrameIndices = new int[1];
		}
		
		public static float GetHealthScaled(int level)
		{
				// Multiplies HealthScale (15) by the NPCData.bne entry at index level. An entry of
				// 2 gives 30.
				return HealthScale * NPCData.bne[level];
		}
		
		public static float GetAlertRange(int level)
		{
				// Also uses NPCData.bne, the same table as health and search range, so all three
				// scale together for a given level. An entry of 2 gives 5 × 2 = 10.
				return AlertRange * NPCData.bne[level];
		}
		
		public static float GetShotRange(int level)
		{
				// Returns ShotRange unchanged for every level.
				return ShotRange * 1;
		}
		
		public static float GetSearchRange(int level)
		{
				// Multiplies 60 by the same NPCData.bne entry, so level must be a valid index
				// there. An entry of 2 gives 120.
				return SearchRangeBase * NPCData.bne[level];
		}
		
		public static float GetStunDuration(int level)
		{
				// In this class, only the stun duration uses NPCData.bnf: 10 × an entry of 0.5 is
				// 5.
				return StunDurationBase * NPCData.bnf[level];
		}
		
		public static float GetSlowFactor(int level)
		{
				// Always returns 0.33333, whatever the level.
				return SlowFactor;
		}
		
		public static int GetQueryCount(int level)
		{
				// The cast truncates toward zero: 8 × an entry of 1.2 is 9.6, which is returned as
				// 9.
				return (int)(QueryBase * NPCData.bng[level]);
		}
}
