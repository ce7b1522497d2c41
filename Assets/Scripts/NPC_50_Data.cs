/*
 * Stores the tuning values for another NPC type as public static fields, laid out like the other
 * data classes. Each Uv array has a length that is a multiple of four and is followed by an int
 * count, a float array and an int array. Four For methods derive values from private bases. Three
 * of them multiply by the entry of NPCData.bne, bnf or bng at the given index, and InnerFactorFor
 * returns its base unchanged.
 */
using UnityEngine;

[System.Serializable]
public class NPC_50_Data {

	//Misc
	public static float Reach = 100.0f;
	public static float Length = 132.0f;
	public static float Interval = 120.0f;
	public static float Weight = 1.0f;
	public static float Height = 866.0f;
	public static float Budget = 10000.0f;
	
	public static float Width = 55.0f;
	public static float Depth = 45.0f;
	public static float Radius = 65.0f;

	public static float Ratio = 0.8f;
	public static float Limit = 800.0f;
	
	public static int Ticks = 60;
	public static int Capacity = 100;
	
	public static float Drag = 0.4f;
	
	/// <summary>
	/// This is evaluated once, when the class is first initialized, so a later change to
	/// BasicCamera.DefaultSmoothing does not update Shake.
	/// </summary>
	public static float Shake = BasicCamera.DefaultSmoothing * 10.0f;
	public static float Lifetime = 200.0f;
	
	static float BaseInnerReach = 30.0f;
	static float BaseOuterReach = 45.0f;
	static float BaseInnerFactor = 0.33333f;
	static float BaseTicks = 3.0f;
	
	public static float Jitter = 0.1f;
	
	public static Vector2[] HeadUvs = {
		new Vector2(0.62109375f, 0.6699219f),
		new Vector2(0.92578125f, 0.6699219f),
		new Vector2(0.62109375f, 0.99609375f),
		new Vector2(0.92578125f, 0.99609375f),
	};
	public static int SegmentCount = 15;
	public static float[] SegmentValues = {
		0.0f
	};
	public static int[] SegmentIndices= {
		0
	};
	
	public static float Step = 0.125f;
	public static Vector2[] BodyUvs = {
		new Vector2(0.00390625f, 0.6699219f),
		new Vector2(0.30859375f, 0.6699219f),
		new Vector2(0.00390625f, 0.99609375f),
		new Vector2(0.30859375f, 0.99609375f),
		new Vector2(0.00390625f, 0.33984375f),
		new Vector2(0.30859375f, 0.33984375f),
		new Vector2(0.00390625f, 0.6660156f),
		new Vector2(0.30859375f, 0.6660156f),
	};
	public static int SegmentTotal = 15;
	 public static float[] Steps = {
		0.0f, 0.1f,
	};
	public static int[] Marks= {
		0
	};
	
	public static float Gain = 1.0f;
	public static Vector2[] LegUvs = {
		new Vector2(0.00390625f, 0.009765625f),
		new Vector2(0.30859375f, 0.009765625f),
		new Vector2(0.00390625f, 0.3359375f),
		new Vector2(0.30859375f, 0.3359375f),
		new Vector2(0.00390625f, 0.33984375f),
		new Vector2(0.30859375f, 0.33984375f),
		new Vector2(0.00390625f, 0.6660156f),
		new Vector2(0.30859375f, 0.6660156f),
		new Vector2(0.00390625f, 0.6699219f),
		new Vector2(0.30859375f, 0.6699219f),
		new Vector2(0.00390625f, 0.99609375f),
		new Vector2(0.30859375f, 0.99609375f),
		new Vector2(0.00390625f, 0.33984375f),
		new Vector2(0.30859375f, 0.33984375f),
		new Vector2(0.00390625f, 0.6660156f),
		new Vector2(0.30859375f, 0.6660156f),
	};
	public static int Tally = 15;
	 public static float[] Levels = {
		0.0f, 0.85f, 0.9f, 0.975f,
	};
	public static int[] Order= {
		0,1,2,3
	};
	
	 public static float Sentinel = 99999.0f;
	public static Vector2[] TailUvs = {
		new Vector2(0.3125f, 0.6699219f),
		new Vector2(0.6171875f, 0.6699219f),
		new Vector2(0.3125f, 0.99609375f),
		new Vector2(0.6171875f, 0.99609375f),
	};
	public static int Slots = 15;
	 public static float[] Pool = {
		0.0f
	};
	public static int[] Bins= {
		0
	};
	
	//Speed
	
	public static float InnerReachFor(int a)
	{
		// Example: a bne entry of 2.0 gives 30 * 2.0 = 60.
		return BaseInnerReach * NPCData.bne[a];
	}
	
	public static float OuterReachFor(int a)
	{
		// This reads bnf while InnerReachFor reads bne, so the two reaches scale by different
		// tables for the same index. The outer reach is not bound to stay above the inner one:
		// with bne 2.0 and bnf 1.0, inner is 60 and outer is 45.
		return BaseOuterReach * NPCData.bnf[a];
	}
	
	public static float InnerFactorFor(int a)
	{
		// Returns the same value for every index, whatever is passed.
		return BaseInnerFactor;
	}
	
	//Health
	public static int TicksFor(int a)
	{
		// The cast truncates. For example, a bng entry of 1.5 gives 3 * 1.5 = 4.5, which is
		// returned as 4.
		return (int)(BaseTicks * NPCData.bng[a]);
	}
}
