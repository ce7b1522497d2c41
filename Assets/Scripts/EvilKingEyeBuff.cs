/*
 * Periodically marks an NPC chosen by the NPC manager and lasts until the player dies. A cooldown
 * counts down each tick; when it runs out it restarts and the mark moves to a newly chosen NPC.
 * ReleaseMark hits the marked NPC with this buff's attack through an interaction, then clears the
 * mark and restarts the cooldown. Each mark change cancels the old NPC's mark effect before
 * starting the new one's.
 */
using System;
using UnityEngine;
using Combat;

///<summary>
///邪月之瞳的Buff
///</summary>	
[Serializable]
public class EvilKingEyeBuff : BasePlayerBuff, IAttackInfo, IComboChain
{
	private float _cdTimeLeft;
	private SafeFloat CD;
	private BaseNPC _marked;
	
	public EvilKingEyeBuff(BasicPlayer player, float cd) : base(9999999, player, BuffData.EvilKingEyeBuffTypeId)
	{
		CD = new SafeFloat(cd);
		_cdTimeLeft = CD.value;
	}

	protected override void ApplyEffect()
	{
		// Counting only runs while the remainder is positive, so after Release sets it to zero the
		// buff stops re-marking.
		if (_cdTimeLeft > 0)
		{
			_cdTimeLeft -= Time.deltaTime;
			if (_cdTimeLeft <= 0)
			{
				_cdTimeLeft = CD.value;
				SetMarkingState(FindNearestEnemy());
			}
		}
		if (!_player.IsAlive())
		{
			ExpireNow();
		}
	}

	public override void Release()
	{
		_cdTimeLeft = 0;
		SetMarkingState(null);
	}

	
	/// <summary>
	/// The interaction is applied only when the marked NPC reports IsAlive but not IsNPCDead. Either
	/// way the mark is dropped and the cooldown restarts.
	/// </summary>
	public virtual void ReleaseMark()
	{
		if(_marked != null)
		{
			if(_marked.IsAlive())
			{
				if(!_marked.IsNPCDead())
				{		 
					InteractiveManager.ApplyInteraction(this, _marked, new int[]{ InteractiveManager.Tag01});
				}
			}
		}
		
		_cdTimeLeft = CD.value;
		SetMarkingState(null);
	}
	
	private void SetMarkingState(BaseNPC marking)
    {
		// The previous NPC is cancelled first, so at most one NPC holds this buff's mark.
		if(_marked != null)
		{
			_marked.MarkedCancel();
		}
		
		_marked = marking;
		
		if(_marked != null)
		{
			_marked.MarkedEffectStart();
		}
	}
	
	public  virtual BaseNPC FindNearestEnemy()		
	{
		return MonoBasicLevel.levelManager.GetNpcManager().GetNPCForMark();
	}
	
	public  virtual   BaseNPC GetMarkedNpc()		
	{
		return _marked;
	}
	
	public override int GetReach()		
	{
		return 999999;
	}
	
	public  virtual  AttackData GetAttackInfo(IAttackerUnit target)
	{
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(),
		1,
		!target.IsPlayer(),
		false, 
		0,
		0,
		0,
		0,
		15, 
		2, 
		0, 
		4));
	}
	
	public  virtual int GetHitForce()	
	{
		return _player.GetHitForce();
	}
	
	public virtual IComboChain GetNextCombo ()
	{
		return _player as IComboChain;
	}
	
	public override void OnActivated()
	{
		_cdTimeLeft = CD.value;
		SetMarkingState(null);
	}

}
