/*
 * Sets the values for another NPC type in a static constructor instead of field initializers:
 * size, patrol, chase and projectile ranges, combat caps and sprite rect tables, all held in
 * static fields shared by every caller. C# runs the constructor once, before any static member is
 * first accessed, so no field or getter sees the unset defaults. GetHealthScaled and GetAlertRange
 * scale private bases by the entry at index level in NPCData.bne and NPCData.bnf. GetQueryCount
 * truncates a product with NPCData.bng.
 */
using UnityEngine;

[System.Serializable]
public class NPC_150_Data
{
		[System.NonSerialized] public static float BodyWidth;
		[System.NonSerialized] public static float BodyHeight;
		[System.NonSerialized] public static float SightRange;
		[System.NonSerialized] public static float SpeedScale;
		[System.NonSerialized] public static float MaxDistance;
		[System.NonSerialized] public static float PatrolRange;
		[System.NonSerialized] public static float ChaseRange;
		[System.NonSerialized] public static float ProjectileRange;
		[System.NonSerialized] public static float AttackRange;
		[System.NonSerialized] public static float AttackDamage;
		[System.NonSerialized] public static int MaxHealth;
		[System.NonSerialized] public static int MaxStamina;
		[System.NonSerialized] public static int MaxShield;
		[System.NonSerialized] public static float AimRange;
		[System.NonSerialized] private static float HealthBase;
		[System.NonSerialized] private static float AlertRangeBase;
		[System.NonSerialized] private static float SlowFactor;
		[System.NonSerialized] private static float QueryBase;
		[System.NonSerialized] public static float TurnRate;
		[System.NonSerialized] public static Vector2[] IdleUvRects;
		[System.NonSerialized] public static int IdleFrameCount;
		[System.NonSerialized] public static float[] IdleFrameTimes;
		[System.NonSerialized] public static int[] IdleFrameIndices;
		[System.NonSerialized] public static float IdleFrameDuration;
		[System.NonSerialized] public static Vector2[] WalkUvRects;
		[System.NonSerialized] public static int WalkFrameCount;
		[System.NonSerialized] public static float[] WalkFrameTimes;
		[System.NonSerialized] public static int[] WalkFrameIndices;
		[System.NonSerialized] public static float WalkSpeedScale;
		[System.NonSerialized] public static Vector2[] AttackUvRects;
		[System.NonSerialized] public static int AttackFrameCount;
		[System.NonSerialized] public static float[] AttackFrameTimes;
		[System.NonSerialized] public static int[] AttackFrameIndices;
		[System.NonSerialized] public static float AttackHoldTime;
		[System.NonSerialized] public static Vector2[] DeathUvRects;
		[System.NonSerialized] public static int DeathFrameCount;
		[System.NonSerialized] public static float[] DeathFrameTimes;
		[System.NonSerialized] public static int[] DeathFrameIndices;
		
		static NPC_150_Data()
		{
				// health and shield are locals whose only use is to set MaxHealth and MaxShield.
				float health = 60f;
				float shield = 0.3f;
				BodyWidth = 500f;
				BodyHeight = 500f;
				SightRange = 120f;
				SpeedScale = 1f;
				MaxDistance = 866f;
				PatrolRange = 800;
				ChaseRange = 550;
				ProjectileRange = 1000;
				AttackRange = 100f;
				AttackDamage = 100f;
				// (int)60f is exactly 60, but the next cast loses the fraction: (int)0.3f
				// truncates to 0, so MaxShield is 0.
				MaxHealth = (int)health;
				MaxStamina = 100;
				MaxShield = (int)shield;
				AimRange = 150;
				// These private bases are read by GetHealthScaled, GetAlertRange, GetSlowFactor
				// and GetQueryCount respectively.
				HealthBase = 30f;
				AlertRangeBase = 15f;
				SlowFactor = 0.33333f;
				QueryBase = 4f;
				TurnRate = 0.1f;
				// The idle and death rect arrays hold one group of four Vector2 entries, walk
				// holds two and attack holds four. Each group is built from two x values and two y
				// values.
				IdleUvRects = new Vector2[]{new Vector2(0.5214844f, 0.1328125f), new Vector2(0.85546875f, 0.41796875f), new Vector2(0.85546875f, 0.1328125f), new Vector2(0.5214844f, 0.41796875f)};
				IdleFrameCount = 4;
				// Single-element arrays whose only entry defaults to 0.
				IdleFrameTimes = new float[1];
				IdleFrameIndices = new int[1];
				IdleFrameDuration = 0.125f;
				WalkUvRects = new Vector2[]{new Vector2(0.5878906f, 0.7109375f), new Vector2(0.921875f, 0.99609375f), new Vector2(0.921875f, 0.7109375f), new Vector2(0.5878906f, 0.99609375f), new Vector2(0.5878906f, 0.421875f), new Vector2(0.921875f, 0.70703125f), new Vector2(0.921875f, 0.421875f), new Vector2(0.5878906f, 0.70703125f)};
				WalkFrameCount = 4;
				WalkFrameTimes = new float[]{0.0f, 0.1f};
				WalkFrameIndices = new int[1];
				WalkSpeedScale = 1f;
				AttackUvRects = new Vector2[]{new Vector2(0.00390625f, 0.36132812f), new Vector2(0.33789062f, 0.6464844f), new Vector2(0.33789062f, 0.36132812f), new Vector2(0.00390625f, 0.6464844f), new Vector2(0.5878906f, 0.421875f), new Vector2(0.921875f, 0.70703125f), new Vector2(0.921875f, 0.421875f), new Vector2(0.5878906f, 0.70703125f), new Vector2(0.5878906f, 0.7109375f), new Vector2(0.921875f, 0.99609375f), new Vector2(0.921875f, 0.7109375f), new Vector2(0.5878906f, 0.99609375f), new Vector2(0.5878906f, 0.421875f), new Vector2(0.921875f, 0.70703125f), new Vector2(0.921875f, 0.421875f), new Vector2(0.5878906f, 0.70703125f)};
				AttackFrameCount = 4;
				// There are four ascending times and indices 0 to 3, the same count as the groups
				// in AttackUvRects.
				AttackFrameTimes = new float[]{0f, 0.85f, 0.9f, 0.975f};
				AttackFrameIndices = new int[]{0, 1, 2, 3};
				AttackHoldTime = 99999f;
				DeathUvRects = new Vector2[]{new Vector2(0.00390625f, 0.072265625f), new Vector2(0.33789062f, 0.35742188f), new Vector2(0.33789062f, 0.072265625f), new Vector2(0.00390625f, 0.35742188f)};
				DeathFrameCount = 4;
				DeathFrameTimes = new float[1];
				DeathFrameIndices = new int[1];
		}
		
		public static float GetHealthScaled(int level)
		{
				// Uses the NPCData.bne entry at index level, so level must be valid there. An
				// entry of 2 gives 30 × 2 = 60.
				return HealthBase * NPCData.bne[level];
		}
		
		public static float GetAlertRange(int level)
		{
				// Uses NPCData.bnf, not bne, so alert range scales by a different table than
				// health. An entry of 3 gives 15 × 3 = 45.
				return AlertRangeBase * NPCData.bnf[level];
		}
		
		public static float GetSlowFactor(int level)
		{
				// Always returns 0.33333 because level is not read.
				return SlowFactor;
		}
		
		public static int GetQueryCount(int level)
		{
				// The cast truncates: 4 × an entry of 1.3 is 5.2, which is returned as 5.
				return (int)(QueryBase * NPCData.bng[level]);
		}
}
