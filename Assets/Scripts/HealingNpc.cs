/*
 * Adds two float fields to the explosive enemy and returns them unchanged through two virtual
 * getters, so subclasses can override what callers read.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Combat;

/// <summary>
/// Exposes heal ratio and heal value through the IAimSource accessors.
/// </summary>
[Serializable]
public class HealingNpc : ExplosiveNpc, IAimSource
{
	public HealingNpc(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
		List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
		: base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID)
	{
	}

	/// <summary>
	/// GetHealRatio returns this unchanged, with no clamping or scaling here.
	/// </summary>
	protected float _healRatio;
	
	/// <summary>
	/// GetHealValue returns this unchanged.
	/// </summary>
	protected float _healValue;
	
	public virtual float GetHealRatio() => this._healRatio;
	
	public virtual float GetHealValue() => this._healValue;
}
