/*
 * A DashNpc variant whose constructor passes every argument unchanged to the base, and whose six
 * logic-value getters each return a field of PossiveGeneralLogicDataV2 in place of the base
 * result.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


[System.Serializable]
public class NpcStatProvider : DashNpc
{
	/// <summary>
	/// Nothing is set here, so all instance state comes from the DashNpc constructor.
	/// </summary>
	public NpcStatProvider(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
		List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
		: base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID)
	{
	}

	/// <summary>
	/// Each value comes from a shared static table, so all instances return the same values.
	/// </summary>
	override public float GetLogicValueOne()
	{
		return PossiveGeneralLogicDataV2.SlotHeight;
	}
	/// <summary>
	/// Each getter reads its field on every call and caches nothing.
	/// </summary>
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
