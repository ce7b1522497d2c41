/*
 * Drives a flying NPC with a near attack and a far attack, each with its own cooldown counter,
 * trigger delay and distance checks, through a born, run, attack and die state machine.
 * UpdateState runs every frame: in RUN_STATE it counts both cooldowns down and picks an attack
 * type, and in ATTACK_STATE UpdateAttackState first arms the chosen attack and then fires
 * DoNearAttack or DoFarAttack after the trigger delay. Three jet particle instances are created in
 * OnReset, pulsed and turned to match facing in OnAnimationUpdated, and destroyed in OnDespawn,
 * which clears the fields so the next reset builds them again.
 */
using UnityEngine;
using System.Collections.Generic;
using Combat;

[System.Serializable]
public class JetAttackNPC : BaseFlyNPC
{
	protected int NPC_TYPE;
	/// <summary>
	/// Render queue of the first material on the first Renderer found under the view, read on every
	/// ResetState; a view with no child Renderer makes that read throw.
	/// </summary>
	private int _defaultRenderQueue;

	protected int[] _interactTypeList;
	protected int _attackType;
	/// <summary>
	/// Stored in _attackType when ATTACK_STATE is entered, and later used to pick which attack is
	/// armed and fired.
	/// </summary>
	protected readonly static int NearAttackType=0;
	protected readonly static int FarAttackType=1;

	/// <summary>
	/// Counts down only in RUN_STATE, and an attack may start once it drops below zero; it is set
	/// back to the full NEAR_ATTACK_CD_TIME when the attack fires.
	/// </summary>
	protected float _nearAttackCDTimeLeft;
	protected float NEAR_ATTACK_CD_TIME;
	protected float NEAR_ATTACK_TRIGGER_TIME;
	protected float NEAR_ATTACK_CAN_ATTACK_X_RANGE;
	protected float NEAR_ATTACK_CAN_ATTACK_Z_RANGE;
	protected float NEAR_ATTACK_DAMAGE_X_RANGE;
	protected float NEAR_ATTACK_DAMAGE_Z_RANGE;

	protected float _farAttackCDTimeLeft;
	protected float FAR_ATTACK_CD_TIME;
	protected float FAR_ATTACK_TRIGGER_TIME;
	protected float FAR_ATTACK_CAN_ATTACK_X_RANGE;
	protected float FAR_ATTACK_CAN_ATTACK_Z_RANGE;
	protected float FAR_ATTACK_DAMAGE_X_RANGE;
	protected float FAR_ATTACK_DAMAGE_Z_RANGE;
	/// <summary>
	/// Distance along x that the NPC is moved in its facing direction right after a far attack
	/// fires.
	/// </summary>
	protected float FAR_ATTACK_MOVE_RANGE;

	protected Transform _frontJetParticle;
	protected Transform _backJetParticle;
	protected Transform _wingJetParticle;
	protected float _particleTime;

	public JetAttackNPC(GameObject npcView, int vitalityMax, int attackValue,
			bool goldPrize, int bloodPrize, List<int> goldPrizeList, List<int> bloodPrizeList,
			List<int> itemPrizeRateList, List<int> scrollPrizeRateList, List<int> candyPrizeRateList,
			bool isInAlewaysAlertList,bool isBoss,int defendValue)
			: base(npcView, vitalityMax, attackValue, goldPrize, bloodPrize,
				goldPrizeList, bloodPrizeList,itemPrizeRateList, scrollPrizeRateList, candyPrizeRateList,
					isInAlewaysAlertList,isBoss,defendValue)
	{
	}


	/// <summary>
	/// Both cooldown counters start full, so a reset NPC spends a whole cooldown in RUN_STATE
	/// before either attack can start; the base reset runs last, after these fields are set.
	/// </summary>
	protected override void ResetState(bool isNewBorn)
	{
		_speedX=0;	_speedZ=0;	_attackTimeLeft=0;
		_inCurrentAttack=false;
		_defaultRenderQueue=((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue;

		_retreatDistanceX=0;
		_retreatDistanceZ=0;

		_nearAttackCDTimeLeft=NEAR_ATTACK_CD_TIME;
		_farAttackCDTimeLeft=FAR_ATTACK_CD_TIME;
		base.ResetState(isNewBorn);
	}


	/// <summary>
	/// One jet pulse lasts 0.1 s, growing the engine scale from 1.0 to 1.2 and back.
	/// </summary>
	protected readonly static float ParticlePulseTime=0.1f;
	protected readonly static float ParticleScaleMin=1.0f;
	protected readonly static float ParticleScaleMax=1.2f;
	protected readonly static int NearAttackSoundIndex=5;
	protected readonly static int FarAttackSoundIndex=6;
	protected readonly static int MoveSoundIndex=7;

	protected override void OnReset()
	{
		_particleTime=0;
		// Each jet is built only while its field is null, so repeated resets reuse existing
		// instances; the Find paths must exist under the NPC or the parenting step throws.
		if(_frontJetParticle==null)
		{
			_frontJetParticle=MonoBasicLevel.levelManager.GetParticleManager().getWaterStripParticleInstance();
			_frontJetParticle.particleEmitter.worldVelocity=new Vector3(200,-100,0);
			_frontJetParticle.particleEmitter.rndVelocity=new Vector3(0,400,0);
			_frontJetParticle.particleEmitter.minEmission=400;
			_frontJetParticle.particleEmitter.maxEmission=400;

			Transform frontEngine=_npcTransform.Find("Body/Jets/FrontJet/FrontEngine");
			frontEngine.localScale=Vector3.one;
			_frontJetParticle.parent=frontEngine;
			_frontJetParticle.localPosition=new Vector3(0,0,0.5f);
			_frontJetParticle.localScale=Vector3.one;
		}

		if(_backJetParticle==null)
		{
			_backJetParticle=MonoBasicLevel.levelManager.GetParticleManager().getWaterStripParticleInstance();
			_backJetParticle.particleEmitter.worldVelocity=new Vector3(200,0,0);
			_backJetParticle.particleEmitter.rndVelocity=new Vector3(0,200,0);
			_backJetParticle.particleEmitter.minEmission=400;
			_backJetParticle.particleEmitter.maxEmission=400;

			Transform backEngine=_npcTransform.Find("Body/Jets/BackJet/BackEngine");
			backEngine.localScale=Vector3.one;
			_backJetParticle.parent=backEngine;
			_backJetParticle.localPosition=new Vector3(0,0,-0.5f);
			_backJetParticle.localScale=Vector3.one;
		}

		if(_wingJetParticle==null)
		{
			_wingJetParticle=MonoBasicLevel.levelManager.GetParticleManager().getWaterStripParticleInstance();
			_wingJetParticle.particleEmitter.worldVelocity=new Vector3(200,0,0);
			_wingJetParticle.particleEmitter.rndVelocity=new Vector3(0,200,0);
			_wingJetParticle.particleEmitter.minEmission=400;
			_wingJetParticle.particleEmitter.maxEmission=400;

			Transform wingEngine=_npcTransform.Find("Body/Jets/Wing/WingEngine");
			wingEngine.localScale=Vector3.one;
			_wingJetParticle.parent=wingEngine;
			_wingJetParticle.localPosition=new Vector3(0,0,-0.5f);
			_wingJetParticle.localScale=Vector3.one;
		}
	}
	/// <summary>
	/// Scale follows a triangle wave: at _particleTime 0.025 the second lerp gives 1.1, at exactly
	/// 0.05 it is still in that branch and gives 1.2, at 0.075 the first lerp gives
	/// Lerp(1.2,1.0,0.5)=1.1, and past 0.1 the timer resets and scale is 1.0. The scale goes on the
	/// engine transform that holds the particle.
	/// </summary>
	protected override void OnAnimationUpdated()
	{
		float scale=0;
		_particleTime+=Time.deltaTime;
		if(_particleTime>ParticlePulseTime)
		{
			_particleTime=0;
			scale=ParticleScaleMin;
		}
		else if(_particleTime>ParticlePulseTime/2)
			scale=Mathf.Lerp(ParticleScaleMax,ParticleScaleMin,((_particleTime*2)/ParticlePulseTime)-1);
		else
			scale=Mathf.Lerp(ParticleScaleMin,ParticleScaleMax,(_particleTime/ParticlePulseTime)*2);

		if(_frontJetParticle)
		{
			_frontJetParticle.parent.localScale=Vector3.one*scale;
			Vector3 frontVelocity=_frontJetParticle.particleEmitter.worldVelocity;
			// Only the sign of x is changed and the magnitude is kept through Abs, so calling this
			// every frame never drifts the speed; front and wing blow toward +x when flipped and
			// back jets toward the other side.
			frontVelocity.x=(IsFlipped()?1:-1)*Mathf.Abs(frontVelocity.x);
			_frontJetParticle.particleEmitter.worldVelocity=frontVelocity;
		}
		if(_backJetParticle)
		{
			_backJetParticle.parent.localScale=Vector3.one*scale;
			Vector3 backVelocity=_backJetParticle.particleEmitter.worldVelocity;
			backVelocity.x=(IsFlipped()?-1:1)*Mathf.Abs(backVelocity.x);
			_backJetParticle.particleEmitter.worldVelocity=backVelocity;
		}
		if(_wingJetParticle)
		{
			_wingJetParticle.parent.localScale=Vector3.one*scale;
			Vector3 wingVelocity=_wingJetParticle.particleEmitter.worldVelocity;
			wingVelocity.x=(IsFlipped()?1:-1)*Mathf.Abs(wingVelocity.x);
			_wingJetParticle.particleEmitter.worldVelocity=wingVelocity;
		}
	}
	/// <summary>
	/// Shrinking the engine to zero hides it before the particle is destroyed, and nulling the
	/// field lets OnReset create a new instance.
	/// </summary>
	protected override void OnDespawn()
	{
		if(_frontJetParticle)
		{
			_frontJetParticle.parent.localScale=Vector3.zero;
			GameObject.Destroy(_frontJetParticle.gameObject);
			_frontJetParticle=null;
		}
		if(_backJetParticle)
		{
			_backJetParticle.parent.localScale=Vector3.zero;
			GameObject.Destroy(_backJetParticle.gameObject);
			_backJetParticle=null;
		}
		if(_wingJetParticle)
		{
			_wingJetParticle.parent.localScale=Vector3.zero;
			GameObject.Destroy(_wingJetParticle.gameObject);
			_wingJetParticle=null;
		}
	}

	protected override void UpdateState()
	{
		int state=_currentState;
		//攻击预备状态
		if(state==BORN_STATE)
		{
			// The sound plays only on the frame when the timer still equals the full born
			// interval, which is before the first decrement.
			if(_currentStateTimeLeft==STATE_TIME_INTERVAL[BORN_STATE])
				PlaySound(ATTACK_SOUND_INDEX);
			_currentStateTimeLeft-=Time.deltaTime;
			if(_currentStateTimeLeft<=0)
			{
				_currentState=RUN_STATE;
				_npcAnimator.SetInteger("State",(int)RUN_STATE);
			}
		}
		//正常状态
		else if(state==RUN_STATE)
		{
			_nearAttackCDTimeLeft-=Time.deltaTime;
			_farAttackCDTimeLeft-=Time.deltaTime;
			FaceAttackTarget();
			UpdateMovement();
			if(!_onHit&&!IsStunned())
			{
				// The near check comes first, so when both attacks are ready and in range the near
				// one wins and the far cooldown keeps counting. Entering the attack state does not
				// reset either cooldown; that happens only when the attack fires.
				if(CanNearAttack()&&_nearAttackCDTimeLeft<0)
				{
					_attackType=NearAttackType;
					_currentState=ATTACK_STATE;
					_currentStateTimeLeft=(float)STATE_TIME_INTERVAL[ATTACK_STATE];
					_npcAnimator.SetInteger("State",(int)ATTACK_STATE);
				}
				else if(CanFarAttack()&&_farAttackCDTimeLeft<0)
				{
					_attackType=FarAttackType;
					_currentState=ATTACK_STATE;
					_currentStateTimeLeft=(float)STATE_TIME_INTERVAL[ATTACK_STATE];
					_npcAnimator.SetInteger("State",(int)ATTACK_STATE);
				}
			}
		}
		//攻击状态
		else if(state==ATTACK_STATE)
		{
			UpdateAttackState();
			_currentStateTimeLeft-=Time.deltaTime;
			if(_currentStateTimeLeft<0)
			{
				// With empty HP the unit stays in ATTACK_STATE rather than going back to
				// RUN_STATE.
				if(!_HP.IsEmpty())
					_currentState=RUN_STATE;
			}
		}
		//死亡状态
		else if(state==DIE_STATE)
		{
			UpdateDie();
			_currentStateTimeLeft-=Time.deltaTime;
			// The IsFlashing guard starts the die flasher once, on the first frame the remaining
			// time reaches NPCData.ShadowTotalBlur.
			if(_currentStateTimeLeft<=NPCData.ShadowTotalBlur&&!_dieFlasher.IsFlashing())
				_dieFlasher.Start(NPCData.ShadowSampleCount);
			_CheckNPCDestroyed(DieFlashRate);
		}
		else
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	/// <summary>
	/// Works in two phases: the first call arms the chosen attack and returns, and later calls
	/// count down the trigger delay and fire. With no attack target, neither phase runs.
	/// </summary>
	protected virtual void UpdateAttackState()
	{
		if(!HasAttackTarget())
			return;

		Vector3 targetPosition=_attackTarget.GetPosition();

		if(_inCurrentAttack==false)
		{
			if(_attackType==NearAttackType)
			{
				// The cooldown holding exactly its full value marks the attack as already fired in
				// this attack state. RUN_STATE only enters an attack once the cooldown is below
				// zero, so the first frame here always arms the attack. Zeroing the cooldown stops
				// a second arming, and the reset after firing blocks re-arming until the state
				// ends.
				if(_nearAttackCDTimeLeft!=NEAR_ATTACK_CD_TIME)
				{
					_inCurrentAttack=true;
					_attackTimeLeft=NEAR_ATTACK_TRIGGER_TIME;
					_nearAttackCDTimeLeft=0;
				}
			}
			else if(_attackType==FarAttackType)
			{
				if(_farAttackCDTimeLeft!=FAR_ATTACK_CD_TIME)
				{
					_inCurrentAttack=true;
					_attackTimeLeft=FAR_ATTACK_TRIGGER_TIME;
					_farAttackCDTimeLeft=0;
					// The move sound is played only if that index exists in the list and it is not
					// already playing, so it is never restarted mid-play.
					if(MoveSoundIndex<_soundList.Count)
						if(!_soundList[MoveSoundIndex].isPlaying)
							PlaySound(MoveSoundIndex);
				}
			}
			return;
		}

		// With a trigger time of 0.3 and frames of about 0.0167 s, the attack fires on roughly the
		// 18th frame after arming.
		_attackTimeLeft-=Time.deltaTime;
		if(_attackTimeLeft<=0)
		{
			PlaySound(ATTACK_SOUND_INDEX);

			//重设攻击cd
			if(_attackType==NearAttackType)
			{
				DoNearAttack();
				_nearAttackCDTimeLeft=NEAR_ATTACK_CD_TIME;
			}
			else if(_attackType==FarAttackType)
			{
				//移动到之前超出的区域
				DoFarAttack();
				// The NPC jumps FAR_ATTACK_MOVE_RANGE toward its facing: at x=100 with a range of
				// 300 it lands at 400 when not flipped and at -200 when flipped.
				float dirX=_npcTransform.position.x+(IsFlipped()?-1:1)*FAR_ATTACK_MOVE_RANGE;
				Vector3 pos=_npcTransform.position;pos.x=dirX;
				_npcTransform.position=pos;

				// A far attack resets both cooldowns, so a near attack cannot follow at once,
				// while a near attack resets only its own counter.
				_nearAttackCDTimeLeft=NEAR_ATTACK_CD_TIME;
				_farAttackCDTimeLeft=FAR_ATTACK_CD_TIME;
			}

			StopAttack();
			_inCurrentAttack=false;
			_attackTimeLeft=0;
		}
	}

	protected virtual void DoNearAttack()
	{
		// Hits go to the opposite side: player units target enemy directions and other units
		// target hero directions.
		int[] enemyDir=IsPlayer()?EntityData.ENEMY_DIR:EntityData.HERO_DIR;
		// The Z damage range is divided by VERTICAL_DISTANCE_FACTOR here, which turns it back into
		// world units.
		List<IAttackerUnit> foeList=InteractiveManager.InteractAllAround(
			this,NEAR_ATTACK_DAMAGE_Z_RANGE/VERTICAL_DISTANCE_FACTOR,NEAR_ATTACK_DAMAGE_X_RANGE,enemyDir,_interactTypeList);

		if(!_soundList[NearAttackSoundIndex].isPlaying)
			PlaySound(NearAttackSoundIndex);
	}

	/// <summary>
	/// Both distances must be strictly inside the can-attack ranges: with an X range of 200, a
	/// target 150 away passes and one exactly 200 away fails.
	/// </summary>
	protected virtual bool CanNearAttack()
	{
		if(!HasAttackTarget())           return false;
		if(IsOutOfBounds())                  return false;

		float deltaX=Mathf.Abs(_attackTarget.GetPosition().x-_npcTransform.position.x);
		// The Z distance is scaled by VERTICAL_DISTANCE_FACTOR before it is compared with the ranges. The
		// damage ranges are divided by it when passed to InteractAllAround.
		float deltaZ=Mathf.Abs(_attackTarget.GetPosition().z-_npcTransform.position.z)*VERTICAL_DISTANCE_FACTOR;
		if(deltaX>=NEAR_ATTACK_CAN_ATTACK_X_RANGE)
			return false;
		if(deltaZ>=NEAR_ATTACK_CAN_ATTACK_Z_RANGE)
			return false;
		return true;
	}

	protected virtual void DoFarAttack()
	{
		int[] enemyDir=IsPlayer()?EntityData.ENEMY_DIR:EntityData.HERO_DIR;
		InteractiveManager.InteractAllAround(
			this,FAR_ATTACK_DAMAGE_Z_RANGE/VERTICAL_DISTANCE_FACTOR,FAR_ATTACK_DAMAGE_X_RANGE,enemyDir,_interactTypeList);

		// The sword effect starts 175 units ahead of the NPC in its facing direction and 120 units
		// above it.
		int isFlipXInt=IsFlipped()?-1:1;
		Vector3 startPos=_npcTransform.position
		+new Vector3(isFlipXInt*175,120,0);
		MonoBasicLevel.levelManager.GetParticleManager().AddNPC290Sword(
			startPos,IsFlipped());

		if(!_soundList[FarAttackSoundIndex].isPlaying)
			PlaySound(FarAttackSoundIndex);
	}

	/// <summary>
	/// X must fall in an open band: above FAR_ATTACK_CAN_ATTACK_X_RANGE, which works as a minimum
	/// here, and below FAR_ATTACK_DAMAGE_X_RANGE. With 200 and 600, targets at 150 and 600 fail and
	/// one at 400 passes, so the far attack only covers ground the near attack leaves out.
	/// </summary>
	protected virtual bool CanFarAttack()
	{
		if(!HasAttackTarget())   return false;
		if(IsOutOfBounds())          return false;

		float deltaX=Mathf.Abs(_attackTarget.GetPosition().x-_npcTransform.position.x);
		float deltaZ=Mathf.Abs(_attackTarget.GetPosition().z-_npcTransform.position.z)*VERTICAL_DISTANCE_FACTOR;

		if(deltaX>=FAR_ATTACK_DAMAGE_X_RANGE||deltaX<=FAR_ATTACK_CAN_ATTACK_X_RANGE
			||deltaZ>=FAR_ATTACK_CAN_ATTACK_Z_RANGE)
			return false;
		return true;
	}

	/// <summary>
	/// Each tuning getter returns a static field of PossiveGeneralLogicDataV2 unchanged, so every
	/// instance shares the value unless a subclass overrides the getter.
	/// </summary>
	public override float GetMoveSpeed()
	{
		return PossiveGeneralLogicDataV2.PanelMarginRight;
	}

	public virtual float GetTurnSpeed()
	{
		return PossiveGeneralLogicDataV2.IconSizeLarge;
	}

	public virtual float GetAttackRange()
	{
		return PossiveGeneralLogicDataV2.ShakeIntensity;
	}

	public virtual float GetRetreatDistance()
	{
		return PossiveGeneralLogicDataV2.HudPadding;
	}
	/// <summary>
	/// Like the getters above, this returns a shared static value and does not depend on the
	/// current state or target.
	/// </summary>
	public virtual float GetChaseRange()
	{
		return PossiveGeneralLogicDataV2.TooltipHeight;
	}
	public virtual float GetPatrolSpeed()
	{
		return PossiveGeneralLogicDataV2.TransitionSpeed;
	}

}
