/*
 * Adds a debuff burst to an exploding enemy and reports stored weakness and fragility values
 * through two interfaces. Explode picks one of two InteractiveManager tags at random and applies
 * it to a group or to the player before the base explosion runs. The recoil getters return
 * _weakDownRatio and _weakTime, and the curve getters return _fragileDownRatio and _fragileTime,
 * with both start values fixed at 1.
 */
using System;
using Combat;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class WeakeningNpc : NPC_130, IDamageCurve, IRecoilStats
{
	public WeakeningNpc(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
		List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
		: base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID)
	{
	}

	protected float _weakDownRatio;
	
	protected float _weakTime;
	
	protected float _fragileDownRatio;
	
	protected float _fragileTime;
	
	[NonSerialized]
	protected static float StatusDuration = 260;
	
	protected override void Explode()
	{
		// Random.value lies between 0 and 1, so Tag17 is chosen when it is at most 0.5, about half
		// the time.
		int tag = UnityEngine.Random.value <= 0.5f ? InteractiveManager.Tag17 : InteractiveManager.Tag16;
		
		// When __n653b3bb3e18ef84d5b1e8ff9() is true, the tag goes to everything in the
		// EntityData.hft group.
		if (this.__n653b3bb3e18ef84d5b1e8ff9())
		{
			InteractiveManager.InteractAllByTags(this, EntityData.hft, new int[] {tag});
		}
		else
		{
			BasicPlayer player = MonoBasicLevel.levelManager.GetPlayer();
			
			// A living player from the level manager gets the tag directly. Otherwise the tag
			// is broadcast to the EntityData.hfz group.
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator((object) player, (object)null) && player.IsAlive())
			{
				InteractiveManager.ApplyInteraction(this, player, new int[] {tag});
			}
			else
			{
				InteractiveManager.InteractAllByTags(this, EntityData.hfz, new int[] {tag});
			}
		}
		
		// 死亡时发射减益属性
		base.Explode();
	}

	public virtual float GetRecoilX() => 1;

	public virtual float GetRecoilY() => this._weakDownRatio;

	public virtual float GetRecoilRecovery() => this._weakTime;
	
	public virtual float GetCurveStart() => 1;

	public virtual float GetCurveEnd() => this._fragileDownRatio;

	public virtual float GetCurveSpeed() => this._fragileTime;
}
