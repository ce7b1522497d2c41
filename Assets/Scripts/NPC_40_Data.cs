/*
 * Holds the tuning values for one NPC type as public static fields, and derives a few per-index
 * values from private bases. The Uv arrays have lengths that are multiples of four. Each one sits
 * beside an int rate, a float array and an int array. The For methods take an int index into the
 * shared NPCData tables bne, bnf and bng and multiply a private base by the entry found there. The
 * same index therefore scales range, speed and stagger together.
 */
using UnityEngine;

[System.Serializable]
public class NPC_40_Data {

	//Misc
	public static float BaseWidth = 66.0f;
	public static float BaseHeight = 66.0f;
	public static float MaxDistance = 120.0f;
	public static float Multiplier = 1.0f;
	public static float ScreenHeight = 866.0f;
	public static float Spacing = 0.11f;
	
	public static float Angle = 90.0f;
	public static float HalfAngle = 45.0f;
	public static float MaxHealth = 100.0f;
	
	public static float Threshold = 0.8f;
	public static float Cooldown = 800.0f;
	
	public static int FrameCount = 60;
	public static int MaxFrames = 100;
	
	public static float Scale = 2f;
	
	/// <summary>
	/// Changing a base here changes the result for every index at once, because each For method
	/// multiplies it by a per-index factor.
	/// </summary>
	static float BaseMeleeRange = 70.0f;
	static float BaseAttackRange = 50.0f;
	static float BaseSpeed = 0.75f;
	static float BaseTurnFactor = 0.33333f;
	static float BaseStagger = 12.0f;
	
	public static float Jitter = 0.1f;
	
	public static Vector2[] FrameUvs = {
		new Vector2(0.50390625f, 0.3359375f),
		new Vector2(0.8378906f, 0.3359375f),
		new Vector2(0.50390625f, 0.6640625f),
		new Vector2(0.8378906f, 0.6640625f),
	};
	public static int FrameRate = 10;
	public static float[] FrameTimes = {
		0.0f
	};
	public static int[] FrameIndices= {
		0
	};
	
	public static float FrameDuration = 0.125f;
	public static Vector2[] HitUvs = {
		new Vector2(0.31445312f, 0.66796875f),
		new Vector2(0.6484375f, 0.66796875f),
		new Vector2(0.31445312f, 0.99609375f),
		new Vector2(0.6484375f, 0.99609375f),
		new Vector2(0.65234375f, 0.66796875f),
		new Vector2(0.9863281f, 0.66796875f),
		new Vector2(0.65234375f, 0.99609375f),
		new Vector2(0.9863281f, 0.99609375f),
	};
	public static int HitFrameRate = 10;
	 public static float[] HitTimes = {
		0.0f, 0.1f,
	};
	public static int[] HitIndices= {
		0
	};
	
	public static float HitScale = 1.0f;
	public static Vector2[] IdleUvs = {
		new Vector2(0.16601562f, 0.3359375f),
		new Vector2(0.5f, 0.3359375f),
		new Vector2(0.16601562f, 0.6640625f),
		new Vector2(0.5f, 0.6640625f),
		new Vector2(0.65234375f, 0.66796875f),
		new Vector2(0.9863281f, 0.66796875f),
		new Vector2(0.65234375f, 0.99609375f),
		new Vector2(0.9863281f, 0.99609375f),
		new Vector2(0.31445312f, 0.66796875f),
		new Vector2(0.6484375f, 0.66796875f),
		new Vector2(0.31445312f, 0.99609375f),
		new Vector2(0.6484375f, 0.99609375f),
		new Vector2(0.65234375f, 0.66796875f),
		new Vector2(0.9863281f, 0.66796875f),
		new Vector2(0.65234375f, 0.99609375f),
		new Vector2(0.9863281f, 0.99609375f),
	};
	public static int IdleFrameRate = 10;
	 /// <summary>
	 /// Four ascending values from 0.0 to 0.975, the same count as the four entries in IdleIndices
	 /// below.
	 /// </summary>
	 public static float[] IdleTimes = {
		0.0f, 0.85f, 0.9f, 0.975f,
	};
	public static int[] IdleIndices= {
		0,1,2,3
	};
	
	 public static float NoTarget = 99999.0f;
	public static Vector2[] DeathUvs = {
		new Vector2(0.31445312f, 0.00390625f),
		new Vector2(0.6484375f, 0.00390625f),
		new Vector2(0.31445312f, 0.33203125f),
		new Vector2(0.6484375f, 0.33203125f),
	};
	public static int DeathFrameRate = 10;
	 public static float[] DeathTimes = {
		0.0f
	};
	public static int[] DeathIndices= {
		0
	};
	
	//Speed
	
	public static float MeleeRangeFor(int a)
	{
		// Example: with bne[a] equal to 1.5, this returns 70 * 1.5 = 105. AttackRangeFor reads the
		// same bne entry, so both ranges grow or shrink together for a given index.
		return BaseMeleeRange * NPCData.bne[a];
	}
	
	public static float AttackRangeFor(int a)
	{
		return BaseAttackRange * NPCData.bne[a];
	}
	
	public static float SpeedFor(int a)
	{
		// Speed takes its factor from bnf, not bne, so it can be tuned per index apart from the
		// two ranges.
		return BaseSpeed * NPCData.bnf[a];
	}
	
	public static float TurnFactorFor(int a)
	{
		// The index is ignored, so every index gets the same turn factor.
		return BaseTurnFactor;
	}
	
	//Health
	public static int StaggerFor(int a)
	{
		// The product is cast to int, which truncates toward zero. For example, a bng entry of 1.3
		// gives 12 * 1.3 = 15.6, which is returned as 15.
		return (int)(BaseStagger * NPCData.bng[a]);
	}
}
