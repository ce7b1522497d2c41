/*
 * Player buff that counts a timer down by Time.deltaTime on each ApplyEffect call; when it drops
 * below zero, the timer resets from AMMO_REGEN_CD and ammo is restored by AMMO_REGEN_RATIO. It
 * expires once the player is dead.
 */
using System;
using UnityEngine;

[Serializable]
public class AmmoBuff : BasePlayerBuff
{
	protected SafeFloat _timer;
	
	public AmmoBuff(BasicPlayer player) : base(10000000f, player, BuffData.BuffTypeId23)
	{
		_timer = new SafeFloat(_player.AMMO_REGEN_CD.value);
	}
	
	protected override void ApplyEffect()
	{
		if(_player.IsDead2())
		{
			ExpireNow();
			return;
		}
		
		_timer.value -= UnityEngine.Time.deltaTime;
		if(_timer.value < 0)
		{
			_timer.value = _player.AMMO_REGEN_CD.value;
			float increase = _player.AMMO_REGEN_RATIO.value;
			_player.RestoreAmmoRatio(increase);
			
			_player.PlayAmmoEffect(10, 15);
		}
	}
}
