using UnityEngine;
using System;


[System.Serializable]
public class NpcStatProvider : DashNpc
{
	/// <summary>
	/// Each value comes from a shared static table, so all instances return the same values.
	/// </summary>
	override public float GetLogicValueOne()
	{
		return PossiveGeneralLogicDataV2.SlotHeight;
	}
	override public float GetLogicValueTwo()
	{
		return PossiveGeneralLogicDataV2.ItemPaddingY;
	}
	override public float GetLogicValueThree()
	{
		return PossiveGeneralLogicDataV2.FadeInDuration;
	}
	override public float GetLogicValueFour()
	{
		return PossiveGeneralLogicDataV2.HudOffsetY;
	}
	override public float GetLogicValueFive()
	{
		return PossiveGeneralLogicDataV2.TooltipOffsetY;
	}
	override public float GetLogicValueSix()
	{
		return PossiveGeneralLogicDataV2.PulseScale;
	}
}
