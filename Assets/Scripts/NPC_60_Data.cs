/*
 * Keeps the tuning values for an NPC type whose fields carry a 6 suffix, plus two methods that
 * scale private bases by per-index entries of the shared NPCData tables. SpanFor reads bne and
 * TicksFor6 reads bng, and nothing here reads bnf. Every other field is a plain public static that
 * any code can overwrite at run time. Because there is one copy per class, a write is seen by
 * every reader.
 */
using UnityEngine;

[System.Serializable]
public class NPC_60_Data {

	//Misc
	public static float Reach6 = 200.0f;
	public static float Distance = 450.0f;
	public static float Span = 120.0f;
	public static float Scale6 = 1.0f;
	public static float Height6 = 866.0f;
	
	public static int Frames6 = 60;
	public static int Rate6 = 100;
	
	/// <summary>
	/// These are declared float but written as integer literals, which C# converts implicitly, so
	/// they store 100, 500, 20 and 3 exactly.
	/// </summary>
	public static float Speed6 = 100;
	public static float Extent6 = 500;
	public static float Padding = 20;
	public static float Gap = 3;
	
	public static float Ceiling = 1800;
	public static float Pieces = 4;
	public static float Sides = 6;
	
	public static float Chance = 0.2f;
	
	/// <summary>
	/// This BaseTicks is private to this class and separate from the field of the same name in
	/// NPC_50_Data, so changing one leaves the other alone.
	/// </summary>
	static float BaseSpan = 150.0f;
	static float BaseTicks = 1.0f;
	
	public static float Pitch = 0.1f;
	public static Vector2[] BodyUvs = {
		new Vector2(0.3359375f, 0.2265625f),
		new Vector2(0.6640625f, 0.2265625f),
		new Vector2(0.3359375f, 0.609375f),
		new Vector2(0.6640625f, 0.609375f),
	};
	public static int Steps6 = 13;
	public static float[] Values6 = {
		0.0f
	};
	public static int[] Marks6= {
		0
	};
	
	public static float Step6 = 0.125f;
	public static Vector2[] HeadUvs = {
		new Vector2(0.00390625f, 0.61328125f),
		new Vector2(0.33203125f, 0.61328125f),
		new Vector2(0.00390625f, 0.99609375f),
		new Vector2(0.33203125f, 0.99609375f),
		new Vector2(0.3359375f, 0.61328125f),
		new Vector2(0.6640625f, 0.61328125f),
		new Vector2(0.3359375f, 0.99609375f),
		new Vector2(0.6640625f, 0.99609375f),
	 };
	public static int Tally6 = 13;
	 public static float[] Steps6b = {
		0.0f, 0.1f,
	};
	public static int[] Marks6b= {
		0
	};
	
	public static float Gain6 = 1.0f;
	public static Vector2[] LegUvs = {
		new Vector2(0.66796875f, 0.61328125f),
		new Vector2(0.99609375f, 0.61328125f),
		new Vector2(0.66796875f, 0.99609375f),
		new Vector2(0.99609375f, 0.99609375f),
		new Vector2(0.3359375f, 0.61328125f),
		new Vector2(0.6640625f, 0.61328125f),
		new Vector2(0.3359375f, 0.99609375f),
		new Vector2(0.6640625f, 0.99609375f),
		new Vector2(0.00390625f, 0.66796875f),
		new Vector2(0.34179688f, 0.66796875f),
		new Vector2(0.00390625f, 0.99609375f),
		new Vector2(0.34179688f, 0.99609375f),
		new Vector2(0.3359375f, 0.61328125f),
		new Vector2(0.6640625f, 0.61328125f),
		new Vector2(0.3359375f, 0.99609375f),
		new Vector2(0.6640625f, 0.99609375f),
	 };
	public static int Tally6b = 13;
	 /// <summary>
	 /// Holds the same four values, 0.0 to 0.975, and the same index order, 0 to 3, as Levels and
	 /// Order in NPC_50_Data.
	 /// </summary>
	 public static float[] Levels6 = {
		0.0f, 0.85f, 0.9f, 0.975f,
	};
	public static int[] Order6= {
		0,1,2,3
	};
	
	 public static float Sentinel6 = 99999.0f;
	public static Vector2[] TailUvs = {
		new Vector2(0.00390625f, 0.2265625f),
		new Vector2(0.33203125f, 0.2265625f),
		new Vector2(0.00390625f, 0.609375f),
		new Vector2(0.33203125f, 0.609375f),
	 };
	public static int Slots6 = 13;
	 public static float[] Pool6 = {
		0.0f
	};
	public static int[] Bins6= {
		0
	};
	
	//Speed
	
	public static float SpanFor(int a)
	{
		// Example: a bne entry of 0.8 gives 150 * 0.8 = 120.
		return BaseSpan * NPCData.bne[a];
	}
	
	//Health
	public static int TicksFor6(int a)
	{
		// With a base of 1, the result is just the bng entry truncated to int. An entry of 1.9
		// gives 1, and any entry from 0 up to but not including 1 gives 0.
		return (int)(BaseTicks * NPCData.bng[a]);
	}
}
