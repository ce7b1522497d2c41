/*
 * Static tables for buffs, indexed by buff type id from 0 to 38. They give each type a replacement
 * priority and the BuffManager slot it occupies, and list the types that a type-37 buff blocks.
 */
using UnityEngine;

[System.Serializable]
public class BuffData {


public static int BuffTypeId01 = 1;
public static int BuffTypeId02 = 2;
public static int BuffTypeId03 = 3;
public static int BuffTypeId04 = 4;
public static int NpcTurnBuffTypeId = 5;
public static int BuffTypeId06 = 6;
public static int BuffTypeId07 = 7;
public static int BuffTypeId08 = 8;
public static int BuffTypeId09 = 9;
public static int BuffTypeId10 = 10;
public static int BuffTypeId11 = 11;
public static int BuffTypeId12 = 12;
public static int BuffTypeId13 = 13;
public static int StimulateBuffTypeId = 14;
public static int BuffTypeId15 = 15;
public static int ProtectingBuffTypeId = 16;
public static int BuffTypeId17 = 17;
public static int EvilKingEyeBuffTypeId = 18;
public static int BuffTypeId19 = 19;
public static int BuffTypeId20 = 20;
public static int BuffTypeId21 = 21;
public static int BuffTypeId22 = 22;
public static int BuffTypeId23 = 23;
public static int BuffTypeId24 = 24;
public static int BuffTypeId25 = 25;
public static int BuffTypeId26 = 26;
public static int BuffTypeId27 = 27;
public static int BuffTypeId28 = 28;
public static int BuffTypeId29 = 29;
public static int BuffTypeId30 = 30;
public static int NpcBlackFireBuffTypeId = 31;
public static int BuffTypeId32 = 32;
public static int BuffTypeId33 = 33;
public static int BuffTypeId34 = 34;
public static int BuffTypeId35 = 35;
public static int BuffTypeId36 = 36;
public static int BuffTypeId37 = 37;
public static int BuffTypeId38 = 38;
 
/// <summary>
/// TryAddBuff compares these values. A newcomer replaces the slot's occupant when its priority is
/// at least as high, so type 3 (100) displaces type 4 (98) but type 4 cannot displace type 3.
/// </summary>
public static int[] BuffPriorities = {0,100,100,100,98,100,100,100,100,100,100,100,100,99,100,100,100,100,100,100,100,101,100,100,98
	,100,100,100,100,100,100,100,100,100,100,100,100,100,100};
/// <summary>
/// Types that share a slot cannot be held together: types 3, 4, 12, 13, 21 and 24 all map to slot
/// 18, and types 10 and 11 map to slot 9.
/// </summary>
public static int[] BuffSlotIndices = {0,1,2,18,18,4,5,6,7,8,9,9,18,18,10,11,12,13,14,15,3,18,17,16,18,19,20,21,22,23,24,25
	,26,27,28,29,30,31,32};

/// <summary>
/// Static initializers run in text order, so this must stay below BuffSlotIndices. It takes the
/// last entry (32) as the highest slot, which gives BuffManager 33 slots.
/// </summary>
public static int MaxBuffSlotIndex = BuffSlotIndices[ BuffSlotIndices.Length-1 ];

public static int[] ExclusiveBuffTypeIds = {BuffTypeId08,BuffTypeId03,BuffTypeId02,BuffTypeId10,BuffTypeId11,BuffTypeId13,
BuffTypeId12,BuffTypeId09,BuffTypeId04,BuffTypeId20,BuffTypeId24};

}
