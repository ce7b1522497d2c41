/*
 * Blinds a player for a set time. While the buff is active, the player gets a random offset of
 * -100 to 100 on each axis, re-rolled every 1 to 1.5 seconds, and a blind particle sits on the
 * player's transform. Once the player dies or less than the fade-out time remains, the particle is
 * detached and faded out. Release clears the offset and returns any particle still held.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BlindBuff : BasePlayerBuff
{
	protected Vector3 _randPosition;
	protected float _changePositionTime;
	protected NPCBlindEffectParticle _playerBlind;
	protected float _time;
	
	public BlindBuff(BasicPlayer player, float time) : base(time, player, BuffData.BuffTypeId13)
	{
		_time = time;
	}
	
	public override void OnAdded()
	{
		_changePositionTime = 0;
		_player.UpdateCurrentWeapon();
		_randPosition = new Vector3(UnityEngine.Random.value * 200 - 100, UnityEngine.Random.value * 200 - 100, UnityEngine.Random.value * 200 - 100);
		
		// This writes a shared static table entry, so the new lifetime also holds for any later
		// lookup of this particle kind.
		ParticleData.PARTICLE_LIFE_TIME[ParticleData.NPC_STUN_BLIND] = _time;
		
		_playerBlind = MonoBasicLevel.levelManager.GetParticleManager().AddNPCBlindEffect(_player.GetTransform());
		
		if (_playerBlind != null)
		{
			_playerBlind.GetTransform().localPosition = PlayerData.GetBlindPowderPosition();
		}
	}
	
	protected override void ApplyEffect()
	{
		if (!_player.IsDead2() && GetTimeLeft() >= ParticleData.NPC_STUN_FADE_OUT_TIME)
		{
			// OnAdded starts this at zero, so the first tick drops below zero and re-rolls at
			// once.
			_changePositionTime -= Time.deltaTime;
			if (_changePositionTime < 0)
			{
				// Random.value lies in [0,1], so the next re-roll comes 1 to 1.5 seconds later.
				_changePositionTime = 1 + UnityEngine.Random.value / 2;
				_randPosition = new Vector3(UnityEngine.Random.value * 200 - 100, UnityEngine.Random.value * 200 - 100, UnityEngine.Random.value * 200 - 100);
			}
			_player.SetSecondaryRandomPosition(_randPosition);
			return;
		}
		if (_playerBlind != null)
		{
			BlindFadeOut();
		}
	}
	
	protected virtual void BlindFadeOut()
	{
		Transform pBlindParent = _player.GetTransform().Find("BlindEffect(Clone)(Clone)");
		if (pBlindParent)
		{
			// Moving the effect up to the player's parent stops it following the player. Nulling
			// the reference keeps Release from releasing it a second time.
			pBlindParent.parent = pBlindParent.parent.parent;
			_playerBlind.BeginFadeOut();
			_playerBlind = null;
		}
	}
	
	public override void Release()
	{
		_player.SetSecondaryRandomPosition(Vector3.zero);
		
		if (_playerBlind != null)
		{
			// A particle that was already faded out has been detached, so only one still under the
			// player is moved off before release.
			if (_playerBlind.GetTransform().parent == _player.GetTransform())
			{
				_playerBlind.GetTransform().parent = _playerBlind.GetTransform().parent.parent;
			}
			MonoBasicLevel.levelManager.GetParticleManager().ReleaseParticle(ParticleData.NPC_STUN_BLIND, _playerBlind);
			_playerBlind = null;
		}
	}
}
