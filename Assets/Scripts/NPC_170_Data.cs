/*
 * Holds tuning values and sprite rect tables for one more NPC type, set once in a static
 * constructor that C# runs before any static member is first used, so all readers share one
 * initialized copy. Each getter indexes by level: health is scaled by NPCData.bne, alert range by
 * NPCData.bnf and the query count by NPCData.bng. The slow factor switches at level 2, as in
 * NPC_130_Data.
 */
using UnityEngine;

[System.Serializable]
public class NPC_170_Data
{
		[System.NonSerialized] public static float BodyWidth;
		[System.NonSerialized] public static float BodyHeight;
		[System.NonSerialized] public static float SightRange;
		[System.NonSerialized] public static float SpeedScale;
		[System.NonSerialized] public static float MaxDistance;
		[System.NonSerialized] public static float TurnRate;
		[System.NonSerialized] public static float PatrolRange;
		[System.NonSerialized] public static float ChaseRange;
		[System.NonSerialized] public static float AttackRange;
		[System.NonSerialized] public static float Friction;
		[System.NonSerialized] public static float ProjectileRange;
		[System.NonSerialized] public static int MaxHealth;
		[System.NonSerialized] public static int MaxStamina;
		[System.NonSerialized] public static int MaxShield;
		[System.NonSerialized] private static float HealthBase;
		[System.NonSerialized] private static float AlertRangeBase;
		[System.NonSerialized] private static float SlowFactor;
		[System.NonSerialized] private static float QueryBase;
		[System.NonSerialized] public static float RecoilScale;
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
		
		static NPC_170_Data()
		{
				// shield is a local, and (int)0.3f truncates to 0, so MaxShield is 0.
				float shield = 0.3f;
				BodyWidth = 33f;
				BodyHeight = 33f;
				SightRange = 120f;
				SpeedScale = 1f;
				MaxDistance = 866f;
				TurnRate = 0.11f;
				PatrolRange = 100f;
				ChaseRange = 50f;
				AttackRange = 110f;
				Friction = 0.8f;
				ProjectileRange = 800f;
				MaxHealth = 60;
				MaxStamina = 100;
				MaxShield = (int)shield;
				// These private bases are read only by GetHealthScaled, GetAlertRange,
				// GetSlowFactor and GetQueryCount.
				HealthBase = 160f;
				// With a base of 1, GetAlertRange returns the NPCData.bnf entry itself.
				AlertRangeBase = 1f;
				SlowFactor = 0.33333f;
				QueryBase = 16f;
				RecoilScale = 0.1f;
				// Each group of four Vector2 entries uses two x values and two y values. The idle
				// and death arrays hold one group, walk holds two and attack holds four.
				IdleUvRects = new Vector2[]{new Vector2(0.30273438f, 0.017578125f), new Vector2(0.56640625f, 0.19335938f), new Vector2(0.56640625f, 0.017578125f), new Vector2(0.30273438f, 0.19335938f)};
				IdleFrameCount = 15;
				// Single-element arrays whose only entry defaults to 0.
				IdleFrameTimes = new float[1];
				IdleFrameIndices = new int[1];
				IdleFrameDuration = 0.125f;
				WalkUvRects = new Vector2[]{new Vector2(0.5644531f, 0.8203125f), new Vector2(0.828125f, 0.99609375f), new Vector2(0.828125f, 0.8203125f), new Vector2(0.5644531f, 0.99609375f), new Vector2(0.5644531f, 0.640625f), new Vector2(0.828125f, 0.81640625f), new Vector2(0.828125f, 0.640625f), new Vector2(0.5644531f, 0.81640625f)};
				WalkFrameCount = 15;
				WalkFrameTimes = new float[]{0f, 0.1f};
				WalkFrameIndices = new int[1];
				WalkSpeedScale = 1f;
				AttackUvRects = new Vector2[]{new Vector2(0.5644531f, 0.4609375f), new Vector2(0.828125f, 0.63671875f), new Vector2(0.828125f, 0.4609375f), new Vector2(0.5644531f, 0.63671875f), new Vector2(0.5644531f, 0.640625f), new Vector2(0.828125f, 0.81640625f), new Vector2(0.828125f, 0.640625f), new Vector2(0.5644531f, 0.81640625f), new Vector2(0.5644531f, 0.8203125f), new Vector2(0.828125f, 0.99609375f), new Vector2(0.828125f, 0.8203125f), new Vector2(0.5644531f, 0.99609375f), new Vector2(0.5644531f, 0.640625f), new Vector2(0.828125f, 0.81640625f), new Vector2(0.828125f, 0.640625f), new Vector2(0.5644531f, 0.81640625f)};
				AttackFrameCount = 15;
				// There are four ascending times and indices 0 to 3, the same count as the groups
				// in AttackUvRects.
				AttackFrameTimes = new float[]{0f, 0.85f, 0.9f, 0.975f};
				AttackFrameIndices = new int[]{0, 1, 2, 3};
				AttackHoldTime = 99999f;
				DeathUvRects = new Vector2[]{new Vector2(0.30273438f, 0.19726562f), new Vector2(0.56640625f, 0.37304688f), new Vector2(0.56640625f, 0.19726562f), new Vector2(0.30273438f, 0.37304688f)};
				DeathFrameCount = 15;
				DeathFrameTimes = new float[1];
				DeathFrameIndices = new int[1];
		}
		
		public static float GetHealthScaled(int level)
		{
				// Multiplies 160 by the NPCData.bne entry at index level. An entry of 1.5 gives
				// 240.
				return HealthBase * NPCData.bne[level];
		}
		
		public static float GetAlertRange(int level)
		{
				// Uses NPCData.bnf, a different table from the one GetHealthScaled uses, so level
				// must be a valid index in both.
				return AlertRangeBase * NPCData.bnf[level];
		}
		
		public static float GetSlowFactor(int level)
		{
				// Levels up to 2, including negative levels, get 0.66666. Level 3 and above get
				// SlowFactor, which is 0.33333.
				return level > 2 ? SlowFactor : 0.66666f;
		}
		
		public static int GetQueryCount(int level)
		{
				// The cast truncates: 16 × an entry of 1.1 is 17.6, which is returned as 17.
				return (int)(QueryBase * NPCData.bng[level]);
		}
}
