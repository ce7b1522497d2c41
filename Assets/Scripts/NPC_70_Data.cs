/*
 * Defines the tuning values for an NPC type whose fields end in 7, in the same layout as the other
 * data classes, with four derived-value methods. SpanFor7, ScaleFor7 and TicksFor7 multiply a
 * private base by the entry at the given index in NPCData.bne, bnf and bng respectively.
 * FactorFor7 picks one of two constants from the index alone and reads no table.
 */
using UnityEngine;

[System.Serializable]
public class NPC_70_Data {
	
	//Misc
	public static float Reach7 = 33.0f;
	public static float Distance7 = 33.0f;
	public static float Span7 = 120.0f;
	public static float Scale7 = 1.0f;
	public static float Height7 = 866.0f;
	public static float Chance7 = 0.11f;
	
	public static float Speed7 = 100.0f;
	public static float Pitch7 = 50.0f;
	public static float Extent7 = 110.0f;
	
	public static float Ratio7 = 0.8f;
	public static float Ceiling7 = 800.0f;
	
	public static int Frames7 = 60;
	public static int Rate7 = 100;
	
	/// <summary>
	/// The cast truncates 0.3 toward zero, so Seed7 starts at 0.
	/// </summary>
	public static int Seed7 = (int)0.3f;
	
	static float BaseSpan7 = 160.0f;
	/// <summary>
	/// With a base of 1.0, ScaleFor7 returns the bnf entry itself.
	/// </summary>
	static float BaseScale7 = 1.0f;
	static float BaseFactor7 = 0.33333f;
	static float BaseTicks7 = 16.0f;
	
	public static float Jitter7 = 0.1f;
	public static Vector2[] BodyUvs7 = {
		new Vector2(0.30273438f, 0.017578125f),
		new Vector2(0.56640625f, 0.017578125f),
		new Vector2(0.30273438f, 0.19335938f),
		new Vector2(0.56640625f, 0.19335938f),
	};
	public static int Count7 = 14;
	public static float[] Values7 = {
		0.0f
	};
	public static int[] Marks7= {
		0
	};
	
	public static float Step7 = 0.125f;
	public static Vector2[] HeadUvs7 = {
		new Vector2(0.5644531f, 0.8203125f),
		new Vector2(0.828125f, 0.8203125f),
		new Vector2(0.5644531f, 0.99609375f),
		new Vector2(0.828125f, 0.99609375f),
		new Vector2(0.5644531f, 0.640625f),
		new Vector2(0.828125f, 0.640625f),
		new Vector2(0.5644531f, 0.81640625f),
		new Vector2(0.828125f, 0.81640625f),
	 };
	public static int Count7b = 14;
	 public static float[] Steps7 = {
		0.0f, 0.1f,
	};
	public static int[] Marks7b= {
		0
	};
	
	public static float Gain7 = 1.0f;
	public static Vector2[] LegUvs7 = {
		new Vector2(0.5644531f, 0.4609375f),
		new Vector2(0.828125f, 0.4609375f),
		new Vector2(0.5644531f, 0.63671875f),
		new Vector2(0.828125f, 0.63671875f),
		new Vector2(0.5644531f, 0.640625f),
		new Vector2(0.828125f, 0.640625f),
		new Vector2(0.5644531f, 0.81640625f),
		new Vector2(0.828125f, 0.81640625f),
		new Vector2(0.5644531f, 0.8203125f),
		new Vector2(0.828125f, 0.8203125f),
		new Vector2(0.5644531f, 0.99609375f),
		new Vector2(0.828125f, 0.99609375f),
		new Vector2(0.5644531f, 0.640625f),
		new Vector2(0.828125f, 0.640625f),
		new Vector2(0.5644531f, 0.81640625f),
		new Vector2(0.828125f, 0.81640625f),
	 };
	public static int Count7c = 14;
	 public static float[] Levels7 = {
		0.0f, 0.85f, 0.9f, 0.975f,
	};
	public static int[] Order7= {
		0,1,2,3
	};
	
	 public static float Sentinel7 = 99999.0f;
	public static Vector2[] TailUvs7 = {
		new Vector2(0.30273438f, 0.19726562f),
		new Vector2(0.56640625f, 0.19726562f),
		new Vector2(0.30273438f, 0.37304688f),
		new Vector2(0.56640625f, 0.37304688f),
	 };
	public static int Count7d = 14;
	 public static float[] Pool7 = {
		0.0f
	};
	public static int[] Bins7= {
		0
	};
	
	//Speed
	
	public static float SpanFor7(int a)
	{
		// Example: a bne entry of 1.25 gives 160 * 1.25 = 200.
		return BaseSpan7 * NPCData.bne[a];
	}
	
	public static float ScaleFor7(int a)
	{
		return BaseScale7 * NPCData.bnf[a];
	}
	
	public static float FactorFor7(int a)
	{
		// Indices 3 and above get 0.33333, the same value as BaseTurnFactor in NPC_40_Data. Index
		// 2 and below, including negative indices, get 0.66666.
		return a > 2 ? BaseFactor7 : 0.66666f;
	}
	
	//Health
	public static int TicksFor7(int a)
	{
		// The cast truncates. For example, a bng entry of 0.9 gives 16 * 0.9 = 14.4, which is
		// returned as 14.
		return (int)(BaseTicks7 * NPCData.bng[a]);
	}
}
