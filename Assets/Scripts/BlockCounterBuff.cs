/*
 * Gives a player block-counter attack-up and damage-reduction ratios for a duration taken from the
 * player, and shows two particles from construction on. OnAdded keeps the larger of each ratio and
 * the player's current one. Release zeroes both ratios and hides the particles unless another buff
 * is replacing this one.
 */
using System;
using UnityEngine;

[Serializable]
public class BlockCounterBuff : BasePlayerBuff
{
	//Init预备数据
	private SafeFloat _attackUp;
	private SafeFloat _damageDown;
	
	//数据
	public BlockCounterBuff(BasicPlayer player) : base(player.BLOCK_COUNTER_TIME.value, player, BuffData.BuffTypeId38)
	{
		_attackUp = new SafeFloat(_player.BLOCK_COUNTER_ATTACK_UP_RATIO.value);
		_damageDown = new SafeFloat(_player.BLOCK_COUNTER_DAMAGE_REDUCE_RATIO.value);
		_player.ShowEffectParticle("Effect/PureParticle/AttackUp2Particle", true, null);
		_player.ShowEffectParticle("Effect/PureParticle/DefenceUpParticle", true, null);
	}
	
	//逻辑
	public override void OnAdded()
	{
		// For example, a current 0.2 against this buff's 0.3 gives 0.3, while a stronger current
		// value is kept.
		_player.CURRENT_BLOCK_COUNTER_ATTACK_UP_RATIO.value = Mathf.Max(_attackUp.value, _player.CURRENT_BLOCK_COUNTER_ATTACK_UP_RATIO.value);
		_player.CURRENT_BLOCK_COUNTER_DAMAGE_REDUCE_RATIO.value = Mathf.Max(_damageDown.value, _player.CURRENT_BLOCK_COUNTER_DAMAGE_REDUCE_RATIO.value);
	}
	public override void Release()
	{
		_player.CURRENT_BLOCK_COUNTER_DAMAGE_REDUCE_RATIO.value = 0;
		_player.CURRENT_BLOCK_COUNTER_ATTACK_UP_RATIO.value = 0;
		if (!IsBeingReplaced())
		{
			_player.ShowEffectParticle("Effect/PureParticle/AttackUp2Particle", false, null);
			_player.ShowEffectParticle("Effect/PureParticle/DefenceUpParticle", false, null);
		}
	}
	protected override void ApplyEffect()
	{
	}
	
}
