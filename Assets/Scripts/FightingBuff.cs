using System;
using UnityEngine;

[Serializable]
public class FightingBuff : BasePlayerBuff
{
	private SafeFloat _attackUp;
	private SafeFloat _speedUp;
	
	public FightingBuff(BasicPlayer player, float attackUp, float speedUp, float time) : base(time, player, BuffData.BuffTypeId15)
	{
		_attackUp = new SafeFloat(attackUp);
		_speedUp = new SafeFloat(speedUp);
	}
	
	protected override void ApplyEffect()
	{
		// This is reapplied every tick, keeping whichever is larger, this buff's value or the
		// current one. Release resets both to zero.
		_player.FIGHTING_ATTACK_UP_RATIO.value = Mathf.Max(_attackUp.value, _player.FIGHTING_ATTACK_UP_RATIO.value);
		_player.FIGHTING_SPEED_UP_RATIO.value = Mathf.Max(_speedUp.value, _player.FIGHTING_SPEED_UP_RATIO.value);
	}
	
	public override void Release()
	{
		_player.FIGHTING_ATTACK_UP_RATIO.value = 0;
		_player.FIGHTING_SPEED_UP_RATIO.value = 0;
	}
}
