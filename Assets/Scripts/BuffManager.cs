/*
 * Keeps at most one buff per slot in a fixed array. Each type id maps to a slot through BuffData,
 * and several types can map to the same slot. UpdateBuffs drops expired buffs and ticks the rest.
 * TryAddBuff decides by priority whether a new buff takes a slot. The typed getters check that the
 * wanted type sits in its slot before casting the buff and reading it.
 */
using UnityEngine;

[System.Serializable]
public class BuffManager {

	public BuffManager()
	{
		_buffList = new BaseBuff[BuffData.MaxBuffSlotIndex+1];
	}

	public virtual void UpdateBuffs()
	{
		// A buff is released and its slot cleared on the update after it expires. UpdateBuff
		// already ran ApplyEffect once on the frame its time went to zero or below.
		for(var i = 0; i < _buffList.Length; i++)
		{
			if(_buffList[i] == null)
				continue;
			if(_buffList[i].IsExpired())
			{
				_buffList[i].Release();
				_buffList[i] = null;
				continue;
			}
			_buffList[i].UpdateBuff();
		}

	}

	public virtual bool TryAddBuff(BaseBuff inBuff)
	{
		// While a type-37 buff is held, every type in ExclusiveBuffTypeIds is refused.
		if ( CheckIsAntiBuff() ) { 
			for( var n = 0 ; n < BuffData.ExclusiveBuffTypeIds.Length ; n++ ) {
				if ( inBuff.GetTypeId() == BuffData.ExclusiveBuffTypeIds[n] ) { 
					return false; 
				}
			}
		}

			
		// GetBuff looks up by slot, so the current occupant may be a different type that shares
		// the slot. Equal priority also counts as winning, so adding the same type again replaces
		// the old buff with the new one.
		var tempBaseBuff = GetBuff(inBuff.GetTypeId());
		if(tempBaseBuff != null)
		{
			if(BuffData.BuffPriorities[tempBaseBuff.GetTypeId()] <= BuffData.BuffPriorities[inBuff.GetTypeId()])
			{
				// The flag is set before Release so that a Release override can tell a replacement
				// from an ordinary removal.
				var oldIsBeingReplaced = tempBaseBuff.SetBeingReplaced(true);

				tempBaseBuff.Release();

				var oldIsReplacement = inBuff.SetReplacement(true);

				PlaceBuff(inBuff);
				return true;
			}else
			{
				return false;								
			}
		}
		PlaceBuff(inBuff);
		return true;
	}

	public virtual BaseBuff GetBuff(int inTypeID)
	{
		// Ids outside 0 to 38 fall outside BuffSlotIndices and throw. The buff returned is
		// whatever occupies the slot, whatever its type.
		return _buffList[BuffData.BuffSlotIndices[inTypeID]];
	}

	public virtual void PlaceBuff( BaseBuff inBuff )
	{
		// OnAdded runs before the buff is stored in the slot. The slot's previous occupant is
		// overwritten without a Release here, so TryAddBuff releases it first.
		inBuff.OnAdded();
		_buffList[BuffData.BuffSlotIndices[inBuff.GetTypeId()]] = inBuff;
	}	
	
	public virtual void RemoveBuff( int inTypeID )
	{
		if(CheckHasBuff(inTypeID))
		{
			_buffList[BuffData.BuffSlotIndices[inTypeID]].Release();
			_buffList[BuffData.BuffSlotIndices[inTypeID]] = null;
		}
	}	
	
	public virtual bool HasBuffTypeId03()
	{
		return CheckHasBuff(BuffData.BuffTypeId03);
	}

	public virtual bool HasBuffTypeId20()
	{
		return CheckHasBuff(BuffData.BuffTypeId20);
	}

	public virtual bool HasBuffTypeId12()
	{
		return CheckHasBuff(BuffData.BuffTypeId12);
	}

	public virtual bool HasBuffTypeId13()
	{
		return CheckHasBuff(BuffData.BuffTypeId13);
	}

	public virtual bool HasBuffTypeId21()
	{
		return CheckHasBuff(BuffData.BuffTypeId21);
	}

	public virtual bool HasBuffTypeId04()
	{
		return CheckHasBuff(BuffData.BuffTypeId04);
	}

	public virtual bool HasBuffTypeId24()
	{
		return CheckHasBuff(BuffData.BuffTypeId24);
	}

	public virtual bool HasNpcTurnBuff()
	{
		return CheckHasBuff(BuffData.NpcTurnBuffTypeId);
	}

	public virtual bool IsNpcTurnBuffExpired()
	{
		if(!CheckHasBuff(BuffData.NpcTurnBuffTypeId))
			return true;
		var turnBuff = GetBuff(BuffData.NpcTurnBuffTypeId) as NPCTurnBuff;
		// A turn buff that is missing counts as expired.
		return turnBuff.IsTurnFinished();
	}

	public virtual bool HasBuffTypeId06()
	{
		return CheckHasBuff(BuffData.BuffTypeId06);
	}

	public virtual float GetStimulateValue()
	{
		// -9999 marks that no stimulate buff is held.
		if(!CheckHasBuff(BuffData.StimulateBuffTypeId))
			return -9999;
		var stimulateBuff = GetBuff(BuffData.StimulateBuffTypeId) as StimulateBuff;
		return stimulateBuff.GetAttackUpRatio();
	}

	/// <summary>
	/// Additive share of the incoming damage that the buffs add: a sacrifice trades its attack
	/// bonus for as much extra damage taken.
	/// </summary>
	public virtual float GetDamageTakenModifier()
	{
		if(!CheckHasBuff(BuffData.BuffTypeId22))
			return 0;
		var sacrificeBuff = GetBuff(BuffData.BuffTypeId22) as SacrificeBuff;
		return sacrificeBuff.GetAttackUpRatio();
	}

	public virtual bool HasBuffTypeId15()
	{
		return CheckHasBuff(BuffData.BuffTypeId15);
	}

	public virtual bool HasBuffTypeId16()
	{
		return CheckHasBuff(BuffData.ProtectingBuffTypeId);
	}

	public virtual void AbsorbDamage(float inDamage)
	{
		if(!CheckHasBuff(BuffData.ProtectingBuffTypeId))
			return;
		
		var shieldBuff = GetBuff(BuffData.ProtectingBuffTypeId) as ProtectingBuff;
		
		shieldBuff.AbsorbDamage(inDamage);
	}

	public virtual BaseNPC GetEvilKingEyeBuffNpc()
	{
		if(!CheckHasBuff(BuffData.EvilKingEyeBuffTypeId))
			return null;
		var buff = GetBuff(BuffData.EvilKingEyeBuffTypeId) as EvilKingEyeBuff;
		return buff.GetMarkedNpc();
		
	}

	public virtual void RefreshEvilKingEyeBuff()
	{
		if(!CheckHasBuff(BuffData.EvilKingEyeBuffTypeId))
			return;
		var buff = GetBuff(BuffData.EvilKingEyeBuffTypeId) as EvilKingEyeBuff;
		buff.ReleaseMark();
	}

	public virtual void ActivateEvilKingEyeBuff()
	{
		if(!CheckHasBuff(BuffData.EvilKingEyeBuffTypeId))
			return;
		var buff = GetBuff(BuffData.EvilKingEyeBuffTypeId) as EvilKingEyeBuff;
		buff.OnActivated();
	}

	public virtual bool HasBuffTypeId10()
	{
		return CheckHasBuff(BuffData.BuffTypeId10);
	}

	public virtual bool HasBuffTypeId11()
	{
		return CheckHasBuff(BuffData.BuffTypeId11);
	}

	public virtual bool HasBuffTypeId02()
	{
		return CheckHasBuff(BuffData.BuffTypeId02);
	}

	public virtual bool HasBuffTypeId09()
	{
		return CheckHasBuff(BuffData.BuffTypeId09);
	}

	public virtual bool HasBuffTypeId08()
	{
		return CheckHasBuff(BuffData.BuffTypeId08);
	}

	public virtual bool HasBuffTypeId22()
	{
		return CheckHasBuff(BuffData.BuffTypeId22);
	}

	public virtual bool HasBuffTypeId26()
	{
		return CheckHasBuff(BuffData.BuffTypeId26);
	}

	public virtual bool CheckIsAntiBuff()
	{
		return CheckHasBuff(BuffData.BuffTypeId37);
	}

	public virtual int GetBlackFireDamage()
	{
		if(!CheckHasBuff(BuffData.NpcBlackFireBuffTypeId)) return 0;
		var _buff = GetBuff(BuffData.NpcBlackFireBuffTypeId) as NPCBlackFireBuff;
		return _buff.BuffNum();
	}

	public virtual int GetBlackFireExplodedTimes()
	{
		if(!CheckHasBuff(BuffData.NpcBlackFireBuffTypeId)) return 0;
		var _buff = GetBuff(BuffData.NpcBlackFireBuffTypeId) as NPCBlackFireBuff;
		return _buff.ExplodedTimes();
	}

	public virtual bool HasBuffTypeId32()
	{
		return CheckHasBuff(BuffData.BuffTypeId32);
	}

	public virtual bool HasAnyExclusiveBuff()
	{
		for( var n = 0 ; n < BuffData.ExclusiveBuffTypeIds.Length ; n++ ) {
			if ( CheckHasBuff(BuffData.ExclusiveBuffTypeIds[n]) ) {
				return true;
			}
		}
		return false;
	}

	public virtual void RemoveExclusiveBuffs() {
		for( var n = 0 ; n < BuffData.ExclusiveBuffTypeIds.Length ; n++ ) {
			if ( CheckHasBuff(BuffData.ExclusiveBuffTypeIds[n]) ) {
				RemoveBuff(BuffData.ExclusiveBuffTypeIds[n]);
			}
		}
	}
		
	public virtual bool CheckHasBuff(int inTypeID)
	{
		var _baseBuff = GetBuff( inTypeID );
		// The type check keeps one type from being reported as present when another type that
		// shares its slot is there. With type 3 in slot 18, checking type 4 returns false.
		if ( _baseBuff != null && (_baseBuff.GetTypeId() == inTypeID) ) { return true; }
		return false;
	}

	public virtual void ClearAllBuffs()
	{
		for(var i = 0 ; i < _buffList.Length ; i++ )
		{
			if(_buffList[i] == null)
				continue;
			_buffList[i].Release();
			_buffList[i] = null;
			continue;
		}
	}

	/// <summary>
	/// Lengthens every buff that runs out by the given seconds; permanent ones have no end to move.
	/// </summary>
	public virtual void AddBuffTime(float inTime)
	{
		for(var i = 0 ; i < _buffList.Length ; i++ )
		{
			if(_buffList[i] == null || _buffList[i].IsPermanent())
				continue;
			_buffList[i].AddTime(inTime);
		}
	}

	public virtual float GetBuffTimeLeft(int inTypeID)
	{
		var _baseBuff = GetBuff(inTypeID);
		// This uses GetBuff without a type check, so it returns the time of whichever buff sits in
		// the slot, even when that buff is a different type sharing it.
		if(_baseBuff == null)
			return 0;
		return _baseBuff.GetTimeLeft();
	}

	public virtual void RemoveNonPermanentBuffs()
	{
		for(var i = 0 ; i < _buffList.Length ; i++ )
		{
			if(_buffList[i] == null)
				continue;
			if(_buffList[i].IsPermanent())
				continue;
			_buffList[i].Release();
			_buffList[i] = null;
			continue;
		}
	}

	public virtual void ActivateAllBuffs()
	{
		for(var i = 0 ; i < _buffList.Length ; i++ )
		{
			if(_buffList[i] == null)
				continue;
			_buffList[i].OnActivated();
		}
	}

	public virtual bool IsPaused()
	{
		return _isPause;
	}

	public virtual void PauseBuffs()
	{
		for(var i = 0 ; i < _buffList.Length ; i++ )
		{
			if(_buffList[i] == null)
				continue;

			_buffList[i].OnPause();
		}
		// Only this flag records the pause; UpdateBuffs does not read it.
		_isPause = true;
	}

	public virtual void ResumeBuffs()
	{
		for(var i = 0 ; i < _buffList.Length ; i++ )
		{
			if(_buffList[i] == null)
				continue;
			_buffList[i].OnResume();
		}
		_isPause = false;
	}

	private BaseBuff[] _buffList;
	private bool _isPause;

}
