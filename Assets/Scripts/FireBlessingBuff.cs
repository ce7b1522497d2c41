/*
 * Raises the player's fire-time bonus and keeps one fire-ball particle orbiting above the player,
 * lasting until the player is no longer alive. Each tick rewrites the bonus, spawns a missing ball
 * and moves it along its orbit. Release zeroes the bonus and returns the balls to the pool.
 * OnActivated returns the balls and forgets them, so the next tick spawns new ones.
 */
using System;
using UnityEngine;
using Combat;

///<summary>
///火祝福buff
///</summary>	
[Serializable]
public class FireBlessingBuff : BasePlayerBuff
{
	protected SafeFloat _setFireTimeUp;
	private BaseShurikenParticle[] _particleEffect;
	private int _ballNumbers;
	
	public FireBlessingBuff(BasicPlayer player,float fireTimeUp) : base(9999999, player, BuffData.BuffTypeId28)
	{
		_setFireTimeUp = new SafeFloat(0);
		_ballNumbers = 1;

		_setFireTimeUp.value = fireTimeUp;
		_particleEffect = new BaseShurikenParticle[_ballNumbers];
	}

	protected override void ApplyEffect()
	{
		// The fire time bonus is rewritten every tick. Release sets it back to zero.
		_player.FIRE_BUFF_TIME_UP.value = _setFireTimeUp.value;
		UpdateFireBalls();
		if(!_player.IsAlive())
			ExpireNow();
	}	

	public virtual void UpdateFireBalls()
	{
		for(int i = 0 ; i < _ballNumbers; i++)
		{
			BaseShurikenParticle tEffect = null;
			if(_particleEffect[i] == null)
			{
				tEffect = MonoBasicLevel.levelManager.GetShurikenParticleManager().SpawnParticle(ShurikenParticleData.FIRE_BALL, _player.GetPosition() + new Vector3(0, 70, 0));						
				_particleEffect[i] = tEffect;				
			}	
			tEffect = _particleEffect[i];
			
			if(tEffect == null) continue;
			//移动
			float angle = (Time.time*0.5f + 0.25f);
			Vector3	_angleOffSet = Vector3.left * 120;

			_angleOffSet = Quaternion.Euler (0,(360 * angle)%360,(120* angle) % 360 ) * _angleOffSet;
			// Scaling the height to 30 percent flattens the 120-unit orbit vertically before it is
			// raised by 90.
			_angleOffSet.y *= 0.3f;
			tEffect.GetTransform().position = _player.GetPosition() +  _angleOffSet;
			
			//上升
			tEffect.GetTransform().position = new Vector3(tEffect.GetTransform().position.x,tEffect.GetTransform().position.y + 90,tEffect.GetTransform().position.z);
		}
	}
	
	public override void Release()
	{
		_player.FIRE_BUFF_TIME_UP.value = 0;
		for(int i = 0 ; i < _ballNumbers; i++)
		{
			if(_particleEffect[i] != null) _particleEffect[i].ReturnToPool();
		}
	}
	
	public override void OnActivated()
	{
		for(int i = 0 ; i < _ballNumbers; i++)
		{
			if(_particleEffect[i] != null)
			{
				_particleEffect[i].ReturnToPool();
				_particleEffect[i] = null;
			}
		}
	}
	
	public override void OnPause()
	{
		
	}
	
	public override void OnResume()
	{
	}
	
	public virtual IComboChain GetPlayerTarget()
	{
		return _player as IComboChain;
	}
}
