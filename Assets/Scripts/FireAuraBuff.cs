/*
 * Once per second, damages every target of the types EntityData picks by whether the player is a
 * special type, and lasts until the player dies. Each pulse runs an interaction with this buff as
 * the attacker. GetReach supplies the attack range, and GetAttackInfo builds the hit from the
 * stored attack value.
 */
using System;
using UnityEngine;
using Combat;

///<summary>
///业火光环buff
///</summary>	
[Serializable]
public class FireAuraBuff : BasePlayerBuff, IAttackInfo, IComboChain
{
	//数据
	private SafeFloat _attackValue;
	private SafeInt _attackRange;
	private float _cdTimeLeft;
	private float CD;
	
	//数据
	public FireAuraBuff(BasicPlayer player, float attackValue, float attackRange) : base(9999999, player, BuffData.BuffTypeId17)
	{
		CD = 1;
		_attackValue  = new SafeFloat(attackValue);
		// The range is truncated to a whole number, so 150.7 becomes 150.
		_attackRange = new SafeInt((int)attackRange);
		_cdTimeLeft = CD;
	}
	
	//逻辑
	protected override void ApplyEffect()
	{
		if(_cdTimeLeft > 0)
		{
			_cdTimeLeft -= Time.deltaTime;
			if(_cdTimeLeft <= 0)
			{
				_cdTimeLeft =  CD;
				//对区域内敌人造成伤害;
				InteractiveManager.InteractAllByTags(this, EntityData.GetTargetTypes(_player.IsSpecialType()), new int[]{ InteractiveManager.Tag01});
			}
		}
		
		if(!_player.IsAlive())
		{
			ExpireNow();
		}
	}	
	
	public override void Release()
	{
		// Zero halts the countdown in ApplyEffect, which only runs while the remainder is
		// positive.
		_cdTimeLeft = 0;
	}
	
	//接口
	public override int GetReach()
	{
		// The reach carries the attack range.
		return _attackRange.value;
	}
	
	public virtual  AttackData GetAttackInfo(IAttackerUnit target)
	{
		// The direction flag is true when the target stands left of the player.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), 
		_attackValue.value, 
		target.GetPosition().x - _player.GetPosition().x < 0,
		false, 
		0,
		0,                                          
		1,
		3,
		15, 
		2, 
		0, 
		1));
	}
	
	public virtual int GetHitForce()
	{
		return _player.GetHitForce();
	}
	
	
	public virtual IComboChain GetNextCombo ()
	{
		return _player as IComboChain;
	}
	
}
