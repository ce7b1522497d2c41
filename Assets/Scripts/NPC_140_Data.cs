/*
 * Holds fixed tuning values for another NPC type as static fields shared by every caller: size,
 * turn and dash timings, health, stamina and shield caps, projectile and physics numbers, and
 * sprite rect tables with frame data. The getters take a level. GetAlertRange, GetAlertDelay and
 * GetQueryCount scale a private base by the entry at that index in NPCData.bne, NPCData.bnf or
 * NPCData.bng. GetSlowFactor returns its base without reading level.
 */
using UnityEngine;

[System.Serializable]
public class NPC_140_Data
{
		[System.NonSerialized] public static float BodyWidth = 70f;
		[System.NonSerialized] public static float BodyHeight = 80f;
		[System.NonSerialized] public static float SightRange = 120f;
		[System.NonSerialized] public static float SpeedScale = 1f;
		[System.NonSerialized] public static float MaxDistance = 866f;
		[System.NonSerialized] public static float TurnDelay = 0.4f;
		[System.NonSerialized] public static float DashDuration = 2f;
		[System.NonSerialized] public static float JumpAngle = 90f;
		[System.NonSerialized] public static float ReturnAngle = 45f;
		[System.NonSerialized] public static float PatrolRange = 100f;
		[System.NonSerialized] public static float Friction = 0.8f;
		[System.NonSerialized] public static int MaxHealth = 60;
		[System.NonSerialized] public static int MaxStamina = 100;
		[System.NonSerialized] public static float MaxShield = 60;
		[System.NonSerialized] public static float StunTime = 3f;
		[System.NonSerialized] public static float ReloadTime = 3f;
		[System.NonSerialized] public static float ShotCooldown = 10;
		[System.NonSerialized] public static float BurstCooldown = 20;
		[System.NonSerialized] public static float ProjectileSpeed = 750;
		[System.NonSerialized] public static float ProjectileScale = 2.17f;
		[System.NonSerialized] public static float Drag = 0.99f;
		[System.NonSerialized] public static float Bounce = 0.26f;
		[System.NonSerialized] public static float Knockback = 1.25f;
		[System.NonSerialized] public static float AimJitter = 0.0833f;
		[System.NonSerialized] public static float Recoil = 0.936f;
		/// <summary>
		/// These private bases are reached only through the getters: AlertRangeBase through
		/// GetAlertRange, AlertDelayBase through GetAlertDelay, SlowFactor through GetSlowFactor
		/// and QueryBase through GetQueryCount.
		/// </summary>
		[System.NonSerialized] private static float AlertRangeBase = 60f;
		[System.NonSerialized] private static float AlertDelayBase = 20f;
		[System.NonSerialized] private static float SlowFactor = 0.33333f;
		[System.NonSerialized] private static float QueryBase = 6f;
		[System.NonSerialized] public static float TurnRate = 0.1f;
		/// <summary>
		/// Each group of four Vector2 entries uses two x values and two y values. The idle and
		/// death arrays hold one group, walk holds two and attack holds four.
		/// </summary>
		[System.NonSerialized] public static Vector2[] IdleUvRects = new Vector2[]{new Vector2(0.43554688f, 0.009765625f), new Vector2(0.86328125f, 0.3359375f), new Vector2(0.86328125f, 0.009765625f), new Vector2(0.43554688f, 0.3359375f)};
		[System.NonSerialized] public static int IdleFrameCount = 15;
		/// <summary>
		/// new float[1] and new int[1] each hold a single element, which defaults to 0.
		/// </summary>
		[System.NonSerialized] public static float[] IdleFrameTimes = new float[1];
		[System.NonSerialized] public static int[] IdleFrameIndices = new int[1];
		[System.NonSerialized] public static float IdleFrameDuration = 0.125f;
		[System.NonSerialized] public static Vector2[] WalkUvRects = new Vector2[]{new Vector2(0.00390625f, 0.6699219f), new Vector2(0.43164062f, 0.99609375f), new Vector2(0.43164062f, 0.6699219f), new Vector2(0.00390625f, 0.99609375f), new Vector2(0.43554688f, 0.6699219f), new Vector2(0.86328125f, 0.99609375f), new Vector2(0.86328125f, 0.6699219f), new Vector2(0.43554688f, 0.99609375f)};
		[System.NonSerialized] public static int WalkFrameCount = 15;
		/// <summary>
		/// This array has two entries, the same count as the groups in WalkUvRects.
		/// </summary>
		[System.NonSerialized] public static float[] WalkFrameTimes = new float[]{0.0f, 0.1f};
		[System.NonSerialized] public static int[] WalkFrameIndices = new int[1];
		[System.NonSerialized] public static float WalkSpeedScale = 1f;
		[System.NonSerialized] public static Vector2[] AttackUvRects = new Vector2[]{new Vector2(0.00390625f, 0.22070312f), new Vector2(0.43164062f, 0.546875f), new Vector2(0.43164062f, 0.22070312f), new Vector2(0.00390625f, 0.546875f), new Vector2(0.43554688f, 0.6699219f), new Vector2(0.86328125f, 0.99609375f), new Vector2(0.86328125f, 0.6699219f), new Vector2(0.43554688f, 0.99609375f), new Vector2(0.00390625f, 0.6699219f), new Vector2(0.43164062f, 0.99609375f), new Vector2(0.43164062f, 0.6699219f), new Vector2(0.00390625f, 0.99609375f), new Vector2(0.43554688f, 0.6699219f), new Vector2(0.86328125f, 0.99609375f), new Vector2(0.86328125f, 0.6699219f), new Vector2(0.43554688f, 0.99609375f)};
		[System.NonSerialized] public static int AttackFrameCount = 15;
		/// <summary>
		/// There are four ascending times and indices 0 to 3, matching the four groups in
		/// AttackUvRects.
		/// </summary>
		[System.NonSerialized] public static float[] AttackFrameTimes = new float[]{0f, 0.85f, 0.9f, 0.975f};
		[System.NonSerialized] public static int[] AttackFrameIndices = new int[]{0, 1, 2, 3};
		[System.NonSerialized] public static float AttackHoldTime = 99999f;
		[System.NonSerialized] public static Vector2[] DeathUvRects = new Vector2[]{new Vector2(0.43554688f, 0.33984375f), new Vector2(0.86328125f, 0.6660156f), new Vector2(0.86328125f, 0.33984375f), new Vector2(0.43554688f, 0.6660156f)};
		[System.NonSerialized] public static int DeathFrameCount = 15;
		[System.NonSerialized] public static float[] DeathFrameTimes = new float[1];
		[System.NonSerialized] public static int[] DeathFrameIndices = new int[1];
		
		/// <summary>
		/// Multiplies 60 by the NPCData.bne entry at index level, so level must be a valid index
		/// there. With an entry of 2, the range is 120.
		/// </summary>
		public static float GetAlertRange(int level)
		{
				return AlertRangeBase * NPCData.bne[level];
		}
		
		/// <summary>
		/// Uses NPCData.bnf rather than the NPCData.bne table used by GetAlertRange, so the two
		/// values can scale apart at the same level. With an entry of 0.5, the delay is 20 × 0.5 =
		/// 10.
		/// </summary>
		public static float GetAlertDelay(int level)
		{
				return AlertDelayBase * NPCData.bnf[level];
		}
		
		/// <summary>
		/// Returns 0.33333 for every level because level is not read, unlike the level-dependent
		/// GetSlowFactor in NPC_130_Data.
		/// </summary>
		public static float GetSlowFactor(int level)
		{
				return SlowFactor;
		}
		
		public static int GetQueryCount(int level)
		{
				// The (int) cast truncates: 6 × an entry of 1.25 is 7.5, which is returned as 7.
				return (int)(QueryBase * NPCData.bng[level]);
		}
}
