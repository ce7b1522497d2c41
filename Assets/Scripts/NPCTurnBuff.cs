/*
 * NPC buff that turns an NPC for a while. OnAdded stops its attack, scales its HP and attack by
 * the given ratios, adds a summoned particle at its head offset and plays a summon sound unless
 * muted. While that particle exists, each ApplyEffect call counts down the summon cooldown; when
 * the cooldown passes zero, it hits the NPC with a modified attack that has the level's player as
 * attacker. When the NPC is killed, the particle is detached and faded out. Release frees any
 * remaining particle, plays a born effect and a sound, and destroys the summon sound.
 */
using UnityEngine;
using System;

/// <summary>
/// NPC回合buff.
/// </summary>
[Serializable]
public class NPCTurnBuff : BaseNPCBuff
{
	//是不是局部召唤
	protected bool _isLocalSummoned = false;
	protected float _hpRatio = 0f;
	protected float _attackRatio = 0f;
	//再次命中的伤害时间
	protected float _summonTimeLeft = 0f;
	protected NPCSummonedEffectParticle _npcSummoned;
	protected AudioSource _audioSource;

	public NPCTurnBuff(BaseNPC npc, float time, bool isLocalSummoned, float hpRatio, float attackRatio) : 
		base(time, npc, BuffData.NpcTurnBuffTypeId)
	{
		this._isLocalSummoned = isLocalSummoned;
		this._hpRatio = hpRatio;
		this._attackRatio = attackRatio;
		// Marks the buff's time to never be refreshed.
		setNeverRefreshTime(true);
	}

	public override void OnAdded()
	{
		_npc.StopAttack();
		_npc.ScaleAttackPower(_hpRatio,_attackRatio);
		_npcSummoned = MonoBasicLevel.levelManager.GetParticleManager().AddNPCSummonedEffect(_npc.GetTransform());
		if (_npcSummoned != null)
			_npcSummoned.GetTransform().localPosition = NPCData.GetHeadOffset(_npc.GetNpcType());
		if (!AudioGeneralLogicV2.IsSoundMuted())
		{
			_audioSource = ((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.SummonSound))).GetComponent(typeof(AudioSource)) as AudioSource;
			_audioSource.loop = false;
			_audioSource.Play();
		}
		_summonTimeLeft = PlayerData.summonCDTime;
	}

	protected override void ApplyEffect()
	{
		// Once transferBuff has cleared the particle, the countdown and the repeated hits stop.
		if (_npcSummoned == null)
		{
			return;
		}
		_summonTimeLeft -= Time.deltaTime;
		// Once the timer is below zero the hit lands and the timer starts over, so the hit repeats
		// every summon cooldown.
		if (_summonTimeLeft < 0)
		{
			_summonTimeLeft = PlayerData.summonCDTime;
			//那时候是用玩家做的伤害,所以这里攻击对象换做玩家
			BasicPlayer player = MonoBasicLevel.levelManager.GetPlayer();
			AttackData attackData = new AttackData(player,1,!_npc.IsFacingLeft(),false,0,0,0,0,
			                                       15,2,0,4);
			attackData = DataLogicV2.ApplyAttackModifiers(attackData);
			bool hited = _npc.IsValid(player,attackData);
		}
		if (_npc.IsKilled())
		{
			transferBuff();
		}
	}

	protected virtual void transferBuff()
	{
		//将summon播到本身上
		Transform chiledNPC = _npc.GetTransform().Find("SummonNPCEffect(Clone)(Clone)");
		if (chiledNPC)
		{
			//这一步是必须的,因为NPCSummpnePartical自己会remove自己
			chiledNPC.parent = chiledNPC.parent.parent;
			_npcSummoned.StartFadeOut();
			_npcSummoned = null;
		}
	}

	public override void Release()
	{
		if (_npcSummoned != null)
		{
			//启动 Buff倒计时
			if (_npcSummoned.GetTransform().parent == _npc.GetTransform())
			{
				_npcSummoned.GetTransform().parent = _npcSummoned.GetTransform().parent.parent;
			}
			MonoBasicLevel.levelManager.GetParticleManager().ReleaseParticle(ParticleData.summonLeftTime, _npcSummoned);
			_npcSummoned = null;
		}
		MonoBasicLevel.levelManager.GetParticleManager().AddBornEffect(_npc.GetPosition(), false);
		AudioSource sourceSound = ((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.ThrowAbandonSound))).GetComponent(typeof(AudioSource)) as AudioSource;
		sourceSound.loop = false;
		if(!AudioGeneralLogicV2.IsSoundMuted())
		{
			sourceSound.Play();
			UnityEngine.Object.Destroy(sourceSound.gameObject,sourceSound.clip.length);
		}
		// _audioSource is set only if sound was unmuted in OnAdded.
		if(_audioSource)
			UnityEngine.Object.Destroy(_audioSource.gameObject);
	}

	public virtual bool isLocalSummoned()
	{
		return _isLocalSummoned;
	}

	/// <summary>The NPC fights for the player until the buff's time is over.</summary>
	public virtual bool IsTurnFinished()
	{
		return IsExpired();
	}
}
