/*
 * Holds shared static settings: a field-of-view angle with its tangent, a reference screen size,
 * and tag values with a mask splitting an int's top bits from the rest.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelConstants {
	[NonSerialized]
	public static int Reserved1;

	[NonSerialized]
	public static int Reserved2;

	[NonSerialized]
	public static int FieldOfViewDegrees = 25;

	/// <summary>
	/// Computed once when the class initializes, after FieldOfViewDegrees is set: tan(25°) ≈ 0.466.
	/// Changing FieldOfViewDegrees later does not update it.
	/// </summary>
	[NonSerialized]
	public static float FieldOfViewTangent = (float)Mathf.Tan((float)((Mathf.Deg2Rad * FieldOfViewDegrees)));

	[NonSerialized]
	public static int ReferenceWidth = 480;

	[NonSerialized]
	public static int ReferenceHeight = 960;

	/// <summary>
	/// The tags are 0x10000000 through 0x40000000, so they occupy only bits 28 and above.
	/// </summary>
	[NonSerialized]
	public static int TypeTag1 = 268435456;

	[NonSerialized]
	public static int TypeTag2 = 536870912;

	[NonSerialized]
	public static int TypeTag3 = 805306368;

	[NonSerialized]
	public static int TypeTag4 = 1073741824;

	/// <summary>
	/// 0x0FFFFFFF keeps the low 28 bits and clears every bit the tag values use.
	/// </summary>
	[NonSerialized]
	public static int TypeTagMask = 268435455;

}
