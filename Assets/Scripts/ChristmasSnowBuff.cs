/*
 * Keeps a snow particle 260 units above a player for an effectively unlimited time and expires
 * once the player is no longer alive. The particle is spawned lazily on a tick whenever none is
 * held, which includes after OnActivated or Release returns it to the pool.
 */
using System;
using UnityEngine;
using Combat;

[Serializable]
public class ChristmasSnowBuff: BasePlayerBuff
{
	BaseShurikenParticle _particleEffect;
	
	public ChristmasSnowBuff(BasicPlayer player)
		: base(9999999, player, BuffData.BuffTypeId34)
	{
	}

	protected override void ApplyEffect()
	{
		if(_particleEffect == null)
			_particleEffect = MonoBasicLevel.levelManager.GetShurikenParticleManager().SpawnParticle(ShurikenParticleData.CHRISTMAS_SNOW, _player.GetPosition());

		_particleEffect.GetTransform().position = _player.GetPosition();
		_particleEffect.GetTransform().position = new Vector3(_particleEffect.GetTransform().position.x,_particleEffect.GetTransform().position.y + 260,_particleEffect.GetTransform().position.z);
		if(!_player.IsAlive()) ExpireNow();
	}
	
	public override void Release()
	{
		if(_particleEffect != null)
		{
			_particleEffect.ReturnToPool();
			_particleEffect = null;
		}
	}
	
	/// <summary>
	/// Dropping the particle here makes the next tick spawn a fresh one.
	/// </summary>
	public override void OnActivated()
	{
		if(_particleEffect != null)
		{
			_particleEffect.ReturnToPool();
			_particleEffect = null;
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
		// The as cast yields null when the player is not an IComboChain.
		return _player as IComboChain;
	}
	
}
