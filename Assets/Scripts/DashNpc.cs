/*
 * Drives a ground NPC through a born, run, attack and die state machine, with a charge (dash)
 * added on top of ordinary chasing. UpdateState runs the per-frame logic: it ticks cooldowns,
 * moves the NPC through MoveTowardsTarget, and switches to ATTACK_STATE, where UpdateAttackState
 * lunges at the target and then lands one hit. __n7a53cc5deb60512f3dacacc7 reads the same state
 * and dash fields to pick clips and faces. A z value of GlobalVars.MinCameraHeight in
 * _dashTargetPos marks "no charge in progress", and both methods test for it. ResetState has to
 * run first, because it sets the cooldowns, this sentinel and the saved render queue.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Combat;

[Serializable]	// 石洞兔
public class DashNpc : BaseNPC
{
	#region 数据段
	protected string RUN_ANI;
	protected string HIT_ANI;
	protected string ATTACK_ANI;
	protected string DieAnimation;
	protected string DIE_ANI_NOT_DRAMATICALLY;
	protected string BORN_ANI;
	
	// dash专用
	protected string DASH_ANI;
	
	protected int NPC_TYPE;
	// Seconds until the next hit of a charge that has reached its target.
	protected float _aftermathCoolDown;

	// Minions come with a leader (a unique NPC) and do not charge on their own.
	protected virtual bool IsMinion()
	{
		// Any positive _uniqueID counts as a minion, and MoveTowardsTarget returns at once for a
		// minion, so it never moves or charges through that method.
		return _uniqueID > 0;
	}


	#endregion
	
	protected float _attackCDTimeLeft;
	protected int _defaultRenderQueue;
	
	protected float _dashCDTimeLeft;		// 冲锋冷却时间
	protected Vector3 _dashTargetPos;		// 冲锋点
	protected float _dashActiveCDTimeLeft;	// 冲锋选敌冷却时间
	
	// 技能相关参数
	protected float ATTACK_CD_TIME;	// 普通攻击CD的时间
	protected float STOP_MOVE_RANGE;	// 停止追击的距离
	
	protected float DASH_MIN_RANGE;		// 最小冲击距离
	protected float DASH_MAX_RANGE;		// 最大冲击距离
	protected float DASH_CD_TIME;		// 冲锋冷却时间
	protected float DASH_ACTIVE_CD_TIME;// 主动冲锋CD
	protected float DASH_SPEED;				// 冲锋速度
	protected float BORN_CD_TIME;				// 出生后的冲锋冷却时间

	protected float _flapEyeLeftTime;			// 眨眼剩余时间
	
	protected bool _syncDashJustStarted;
	/// <summary>
	/// Holds the selection countdown as it was just before that frame's decrement in
	/// MoveTowardsTarget.
	/// </summary>
	protected float _lastDashActiveCDTimeLeft;
	
	public DashNpc(UnityEngine.GameObject __c, int __t, int __custom_leftClickRadius, bool __custom_hp, int __custom_STRONG_RETREAT_RATIO, List<int> __val_0, List<int> __val_1, List<int> __val_2, List<int> __val_3, List<int> __val_4, bool __notDieDramatically, bool __notNeedHp, int __difficultFactor) : base(__c, __t, __custom_leftClickRadius, __custom_hp, __custom_STRONG_RETREAT_RATIO, __val_0, __val_1, __val_2, __val_3, __val_4, __notDieDramatically, __notNeedHp, __difficultFactor)
	{
		// Clip names follow the model: stem + action.
		RUN_ANI = ClipPrefix() + "Run";
		HIT_ANI = ClipPrefix() + "Hit";
		ATTACK_ANI = ClipPrefix() + "Attack";
		BORN_ANI = ClipPrefix() + "Born";
		DASH_ANI = ClipPrefix() + "Dash";
	}
	
	// 攻击相关参数
	[NonSerialized]
	static protected int 	AttackSoundIndex			= 4;
	[NonSerialized]
	static protected float AttackHitWindowStart		= 0.1f;		// 攻击音效伴随的时间节点
	[NonSerialized]
	static protected float FlapEyeInterval			= 5f;		// 眨眼的最大间隔
	[NonSerialized]
	static protected float HitWindowPadding			= 0.2f;
	
	#region 内部状态逻辑
	// 基本参数声明
	
	#region
	virtual public float GetDashActiveCdTime() // get DASH_ACTIVE_CD_TIME
	{
		return DASH_ACTIVE_CD_TIME;
	}
	
	virtual public float GetDashSpeed() // get DASH_SPEED
	{
		return DASH_SPEED;
	}
	#endregion
	
	public override void ConfigureAnimations()
	{
		// 区分动画类型
		_npcAnimation.wrapMode = WrapMode.Loop;
		// Scales the run clip by the ratio of the NPC's move speed to the base run speed, so the
		// feet keep pace with movement.
		_npcAnimation[RUN_ANI].speed 
			= MAX_NORMAL_MOVE_SPEED / NPC_BASE_RUN_SPEED 
			* ((IsAlive())? BaseNPC.DIE_ANIMATION_SPEED_FACTOR: 1);	// 死了的话动作会慢很多
		
		// dash动画配置
		_npcAnimation[DASH_ANI].speed 		= 1.4f;
		
		// hit动画配置
		_npcAnimation[HIT_ANI].layer 	= 3;
		// Layer 3 with additive blending lets the hit clip play over run or dash without replacing
		// them, and WrapMode.Once makes it play once per trigger.
		_npcAnimation[HIT_ANI].blendMode = AnimationBlendMode.Additive;
		_npcAnimation[HIT_ANI].weight 	= 1;
		_npcAnimation[HIT_ANI].wrapMode = WrapMode.Once;
		_npcAnimation[HIT_ANI].speed 	= 1f;
		
		// die动画配置
		_npcAnimation[DieAnimation].speed 		= 1.2f;
		// ClampForever holds the last frame, so the body stays in its final death pose.
		_npcAnimation[DieAnimation].wrapMode 	= WrapMode.ClampForever;
		
		// born动画配置
		_npcAnimation[BORN_ANI].wrapMode = WrapMode.ClampForever;
	}
	
	protected override void ResetState(bool isBorn)
	{
		_speedX 					= 0;
		_speedZ 					= 0;
		ConfigureAnimations();
		_aftermathCoolDown			= 0;
		_inCurrentAttack				= false;
		_attackCDTimeLeft			= ATTACK_CD_TIME;
		
		// Saves the render queue of the first material so the end of BORN_STATE can put it back.
		_defaultRenderQueue 		= ((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue;
		
		_retreatDistanceX			= 0;
		_retreatDistanceZ			= 0;
		
		// A false isBorn means the NPC still has to come out of its hole. A true isBorn skips the
		// born timer and effect and goes straight to RUN_STATE.
		if(!isBorn)
		{
			// Not yet born: play the hole spawn first and enter RUN_STATE only after the born
			// countdown runs out.
			_currentState = BORN_STATE;	// 其实大部分应该开始就是ready
			_currentStateTimeLeft = STATE_TIME_INTERVAL[BORN_STATE];
			PlayBornEffect();	// 地洞出生逻辑
		}
		else
			_currentState = RUN_STATE;
		
		// A random start in [0, FlapEyeInterval), that is 0 to 5 seconds, keeps NPCs from blinking
		// in step.
		_flapEyeLeftTime = UnityEngine.Random.value * FlapEyeInterval;

		// The first charge waits BORN_CD_TIME instead of DASH_CD_TIME.
		_dashCDTimeLeft = BORN_CD_TIME;
		_dashActiveCDTimeLeft = DASH_ACTIVE_CD_TIME;
		
		_dashTargetPos.z = GlobalVars.MinCameraHeight;	// 消除冲锋数据
		
		_syncDashJustStarted = false;
	}
	
	
	protected override void __n7a53cc5deb60512f3dacacc7()
	{
		int currentState = _currentState;
		if (currentState == BORN_STATE)
		{
			_npcAnimation.CrossFade (BORN_ANI);
		}
		else if (currentState == RUN_STATE)
		{
			if(IsAnimationPaused())// 动画被锁定时不切换动画
			{
			}
			else if(_dashTargetPos.z == GlobalVars.MinCameraHeight)	// 没在dash才播放动画
			{
				// 判断是闲置跑还是跑动
				if(NPC_30_Data.EnableDashRun)	// enable dash feature
				{
					// 冲锋选敌冷却中要慢慢跑
					if(!(_dashActiveCDTimeLeft <= 0) && !(_dashActiveCDTimeLeft >= DASH_ACTIVE_CD_TIME))
					{
						_npcAnimation.CrossFade(DASH_ANI);
						_npcAnimation[DASH_ANI].speed = 0.4f;
					}
					else
					{
						_npcAnimation.CrossFade(RUN_ANI);
					}
				}
				else
				{
					_npcAnimation.CrossFade(RUN_ANI);
				}
			}
			else // 冲刺动作
			{
				// This is an active charge. Setting the speed back to 1.4 undoes the 0.4 set
				// during the wind-up.
				_npcAnimation.CrossFade(DASH_ANI);
				_npcAnimation[DASH_ANI].speed = 1.4f;
			}
			
			// FACE自动播放
			if (_flapEyeLeftTime >= 0)
				_flapEyeLeftTime -= UnityEngine.Time.deltaTime;
			
			// Because HIT_ANI sits on an additive layer, Play here overlays the hit on whichever
			// run or dash clip was crossfaded above.
			if(_onHit)
			{
				_npcAnimation.Play(HIT_ANI);
				_faceMgr.SwitchFace(CharacterFaceData.FaceOptionA3);
			}
			
			// When the countdown drops below zero, the NPC blinks and the countdown is rearmed
			// with a new random interval.
			if (_flapEyeLeftTime < 0)
			{
				_flapEyeLeftTime = UnityEngine.Random.value * FlapEyeInterval;
				_faceMgr.SwitchFace(CharacterFaceData.FaceOptionA2);
			}
		}
		else if (currentState == ATTACK_STATE)
		{
			_npcAnimation.CrossFade(ATTACK_ANI, 0.1f);
			// Wraps the looping clip time into one cycle. For example, a length of 0.5 and a time
			// of 1.23 give iteration 2 and an in-cycle time of 0.23.
			int animationCurrentIter	= (int)(_npcAnimation[ATTACK_ANI].time / _npcAnimation[ATTACK_ANI].length);
			float aniFullFlapTime 		= _npcAnimation[ATTACK_ANI].time - _npcAnimation[ATTACK_ANI].length * animationCurrentIter;
			// The sound starts only while the in-cycle time is between 0.1 and 0.2 seconds. The
			// isPlaying check stops it restarting on every frame of that window.
			if(aniFullFlapTime > AttackHitWindowStart
				&& aniFullFlapTime < (AttackHitWindowStart + 0.1f)	// 音效有一定forgiving期才触发
			)
			{
				if(!_soundList[AttackSoundIndex].isPlaying)
					PlaySound(AttackSoundIndex);
			}
		}
		else if (currentState == DIE_STATE)
		{
			if(!IsBusy())
			{
				if(_notDieDramatically)
					DieAnimation		= DIE_ANI_NOT_DRAMATICALLY;
				bool val 		= _npcAnimation.Play(DieAnimation);
				_faceMgr.SwitchFace(CharacterFaceData.FaceOptionA4);	// 死亡眼睛
			}
		}
		else
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		} 
	}
	
	protected override void UpdateState()
	{
		int currentState = _currentState;
		if (currentState == BORN_STATE)
		{
			// The timer equals its starting value only before the first decrement, so the born
			// sound plays on one frame.
			if (_currentStateTimeLeft == STATE_TIME_INTERVAL[BORN_STATE])
				PlaySound(BaseNPC.BORN_SOUND_INDEX);
			
			_currentStateTimeLeft -= Time.deltaTime;
			if (_currentStateTimeLeft <= 0)
			{
				((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue = _defaultRenderQueue;
				_currentState = RUN_STATE;
			}
		}
		else if (currentState == RUN_STATE)
		{
			_attackCDTimeLeft -= Time.deltaTime;
			UpdateRetreat();
			MoveTowardsTarget();
			// The NPC attacks only if it is free to act, its cooldown has gone below zero, and the
			// target is not a flourite target of the protected class. Entering the attack drops
			// any charge and restarts both dash cooldowns, so a charge never carries on after an
			// attack.
			if(!IsDisabled() && !HasSheepBuff() && CanStartAttack() && _attackCDTimeLeft < 0 && (!IsTargetFlourite() || !EntityClassifier.IsOfClass((_attackTarget as IAttackerUnit).GetClass(), EntityData.ProtectedClass)))
			{
				// 消除冲锋数据
				_dashTargetPos.z = GlobalVars.MinCameraHeight;
				
				_dashCDTimeLeft = DASH_CD_TIME;
				_dashActiveCDTimeLeft = DASH_ACTIVE_CD_TIME;
				
				_currentState = ATTACK_STATE;
				_currentStateTimeLeft = STATE_TIME_INTERVAL[ATTACK_STATE];
			}
		}
		else if (currentState == ATTACK_STATE)
		{
			UpdateAttackState();
		}
		else if (currentState == DIE_STATE)
		{
			UpdateDie();
			
			// ani
			_currentStateTimeLeft -= Time.deltaTime;
			if (_currentStateTimeLeft <= NPCData.ShadowTotalBlur)
			{
				if(!_dieFlasher.IsFlashing())
					_dieFlasher.Start(NPCData.ShadowSampleCount);
			}
		}
		else
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		} 
	}
	#endregion
	
	/// <summary>
	/// The attack has two phases. The NPC first lunges until it is in reach, then it waits
	/// ATTACK_FULLTIME, lands one hit and goes back to RUN_STATE.
	/// </summary>
	protected virtual void UpdateAttackState()
	{
		if(!HasAttackTarget()) return;
		
		Vector3 targetPos = _attackTarget.GetPosition();
		if(_inCurrentAttack)
		{
			float vecZoom = targetPos.x - _npcTransform.position.x;
			// Flips the sign of localScale.x so the model faces the target, using the size of
			// localScale.z as the value. For example, a target to the right with x positive sets x
			// to -z.
			if(vecZoom > 0 && _npcTransform.localScale.x > 0)
			{
				vecZoom = -_npcTransform.localScale.z;
				Vector3 tv = _npcTransform.localScale;
				tv.x = vecZoom; _npcTransform.localScale = tv;
			}
			else if(vecZoom < 0 && _npcTransform.localScale.x < 0)
			{
				vecZoom = _npcTransform.localScale.z;
				Vector3 tv = _npcTransform.localScale;
				tv.x = vecZoom; _npcTransform.localScale = tv;
			}
			// 实际攻击
			_aftermathCoolDown -= Time.deltaTime;
			if(_aftermathCoolDown <= 0)
			{
				// 发信号
				BeginAttack();
				_aftermathCoolDown = ATTACK_FULLTIME;	// recover cooldown
				
				// do hit
				DoHit();
				
				// check hit
				ResetAttackFlags();

				// end attack logic
				_inCurrentAttack		= false;
				_aftermathCoolDown 	= 0;
				_attackCDTimeLeft 	= ATTACK_CD_TIME;
				// A depleted unit stays in ATTACK_STATE so death handling can take over.
				if(!_HP.IsEmpty())
				{
					_currentState = RUN_STATE;
					_currentStateTimeLeft = STATE_TIME_INTERVAL[RUN_STATE];
				}
			}
		}
		else
		{
			float speedX 			= targetPos.x - _npcTransform.position.x;
			float speedZ			= targetPos.z - _npcTransform.position.z;
			Vector2 speed 			= new Vector2(speedX, speedZ);
			// The normalized x-z direction times ATTACK_DASH_SPEED times deltaTime gives a step
			// that does not depend on frame rate. The height is recomputed from the new z.
			float boostSpeedX 		= speed.normalized.x * ATTACK_DASH_SPEED * Time.deltaTime;
			float boostSpeedZ 		= speed.normalized.y * ATTACK_DASH_SPEED * Time.deltaTime;
			_npcTransform.position 	= new Vector3(
				_npcTransform.position.x + boostSpeedX, (_npcTransform.position.z + boostSpeedZ) * LevelConstants.FieldOfViewTangent,
				_npcTransform.position.z + boostSpeedZ
			);
			
			// Vertical gap is scaled by VERTICAL_DISTANCE_FACTOR; the reach threshold is
			// ATTACK_AFTERMATH_RANGE plus the target's GetRadius().
			if(Vector2.Distance(new Vector2(0, 0), new Vector2(targetPos.x - _npcTransform.position.x, (targetPos.z - _npcTransform.position.z) * BaseNPC.VERTICAL_DISTANCE_FACTOR)) < ATTACK_AFTERMATH_RANGE + _attackTarget.GetRadius())
			{
				_inCurrentAttack 		= true;
				_aftermathCoolDown 	= ATTACK_FULLTIME;
				_attackCDTimeLeft 	= 0;
			}
		}
	}
	
	/// <summary>
	/// Picks a destination, handles the charge cooldowns, and hands the move to CollisionManager.
	/// Returning early while within STOP_MOVE_RANGE of the target also stops the dash cooldowns
	/// from ticking.
	/// </summary>
	virtual protected void MoveTowardsTarget()
	{
		// 处理冲锋逻辑 ================================================================= BEGIN
		
		// 猪流氓加手下不执行
		if(IsMinion()) return;
		
		// 计算当前攻击的对象
		Vector3 targetPos = _npcTransform.position;
		// Without an attack target, both remaining branches fall back to the player's position.
		if(HasAttackTarget())
			targetPos	= _attackTarget.GetPosition();
		else if(IsTargetFlourite())
			targetPos	= MonoBasicLevel.levelManager.GetPlayer().GetPosition();
		else	// default
			targetPos	= MonoBasicLevel.levelManager.GetPlayer().GetPosition();
		
		float dis = Vector2.Distance(new Vector2(_npcTransform.position.x, _npcTransform.position.z), new Vector2(targetPos.x, targetPos.z));

		// 如果距离太近了
		if(dis < STOP_MOVE_RANGE)
			return;
		
		// 如果冲锋开始了，看看是否已到冲锋点
		if(_dashTargetPos.z != GlobalVars.MinCameraHeight)
		{
			// Arriving within STOP_MOVE_RANGE of the recorded charge point ends the charge and
			// restarts both cooldowns.
			if(Vector2.Distance(new Vector2(_npcTransform.position.x, _npcTransform.position.z), new Vector2(_dashTargetPos.x, _dashTargetPos.z)) < STOP_MOVE_RANGE)
			{
				_dashTargetPos.z = GlobalVars.MinCameraHeight;
				_dashCDTimeLeft = DASH_CD_TIME;
				_dashActiveCDTimeLeft = DASH_ACTIVE_CD_TIME;					
			}
		}
		
		//------------冲锋逻辑------冲锋技能CD时间还没到------
		_dashCDTimeLeft -= Time.deltaTime;
		// The selection countdown ticks only while the target is strictly inside the
		// (DASH_MIN_RANGE, DASH_MAX_RANGE) band. Leaving the band rearms it to full, so the target
		// has to stay in the band for the whole countdown.
		if(_dashCDTimeLeft < 0)
		{
			// 位置合适，执行冲锋选敌冷却
			if(	dis > DASH_MIN_RANGE
				&& dis < DASH_MAX_RANGE)
			{
				if(!IsDisabled() && !HasSheepBuff())
				{
					_lastDashActiveCDTimeLeft = _dashActiveCDTimeLeft;	// 记录最后的CD时间
					_dashActiveCDTimeLeft -= Time.deltaTime;
					// The charge point is locked to the target's position at that moment and is
					// not overwritten while a charge is active.
					if(_dashActiveCDTimeLeft < 0 && _dashTargetPos.z == GlobalVars.MinCameraHeight)
					{
						// 位置合适，记录冲锋点
						_dashTargetPos = targetPos;
					}
				}
			}
			else
			{
				// 位置不合适，重置冲锋选敌冷却
				_dashActiveCDTimeLeft = DASH_ACTIVE_CD_TIME;
			}
		}

		// replace target position
		if(HasSheepBuff())
		{
			// Under sheep or disabled effects, the NPC heads for an offset from its own position
			// instead of the target.
			targetPos = _npcTransform.position + _sheepPosition;
		}
		else if(IsDisabled())
		{
			targetPos = _npcTransform.position + _blindPosition;
		}
		
		// 执行实际的移动逻辑
		CollisionManager.MoveNpcTowards(this, targetPos);
		
		// 处理冲锋逻辑 ================================================================= END
	}
	
	#region 重载受伤逻辑
	protected override void ApplyHit(bool right, float direction, int damageTypeForAniAndSound, int damageToDisplay, int isEat, int EntityType, int hitTriggerType, BasicPlayer gameObjectConponent)
	{
		// 死了不做伤害结算
		if(_HP.IsEmpty()) return;
		
		// Hits that arrive after HP is empty are ignored. After the base handling, the hit clip
		// speed is set back to 1.
		base.ApplyHit(right, direction, damageTypeForAniAndSound, damageToDisplay, isEat, EntityType, hitTriggerType, gameObjectConponent);	// 播放声音
		
		// 石洞兔不需要被硬块的体验
		_npcAnimation[HIT_ANI].speed 	= 1f;
	}
	public override void TakeDamage(int value, float direction)
	{
		// 死了不做伤害结算
		if(_HP.IsEmpty()) return;		
		
		// Scales the value by the product of three ratios. For example, 10 × 0.5 gives 5.
		value = (int)(value *(STRONG_RETREAT_RATIO * HARD_SKIN_RETREAT_RATIO * NPCData.GetRetreatResistance(MonoBasicLevel.levelManager.GetLevelID(), GetNpcType()) ));
		// 播放声音和硬直判别
		if(_currentState != DIE_STATE)
		{
			// Any hit cancels a lunge or a pending strike and returns the NPC to RUN_STATE, unless
			// it is dying.
			_currentState = RUN_STATE;
				
			if(_inCurrentAttack == true)
			{
				_inCurrentAttack = false;
				
				// revert health sub
				ResetAttackFlags();
			}
			
			// Adds to the knockback vector along direction in radians. For example, 5 at direction
			// 0 adds 5 to X and 0 to Z.
			_retreatDistanceX 		+= value * Mathf.Cos(direction);
			_retreatDistanceZ 		+= value * Mathf.Sin(direction);
			
			// 石洞兔不需要被硬块的体验
			_npcAnimation[HIT_ANI].speed 	= 0.3f;
		}
	}
	#endregion
	
	#region 普通攻击相关逻辑
	// 检查攻击是否生效逻辑
	protected virtual void DoHit()
	{
		// Applies one interaction to the target with a fixed set of InteractiveManager tags.
		InteractiveManager.ApplyInteraction(this, _attackTarget as IAttackerUnit
			, new int[] {InteractiveManager.Tag01, InteractiveManager.Tag12, InteractiveManager.Tag29, InteractiveManager.Tag30, InteractiveManager.Tag31, InteractiveManager.Tag33, InteractiveManager.Tag41});
	}
	
	// 检查攻击是否生效逻辑
	public override bool CanStartAttack()
	{
		return	base.CanStartAttack();
	}
	
	public override void ResetAttackFlags()
	{
		base.ResetAttackFlags();
	}
	#endregion
	
	/// <summary>
	/// The setters let outside code drive a charge. A target position whose z is not
	/// GlobalVars.MinCameraHeight is treated as an active charge by both MoveTowardsTarget and the
	/// animation code.
	/// </summary>
	virtual public void SetDashActiveCdTime(float value)// set _dashActiveCDTimeLeft
	{
		_dashActiveCDTimeLeft = value;
	}
	virtual public void SetDashTargetPos(UnityEngine.Vector3 value)// set _dashTargetPos
	{
		_dashTargetPos = value;
	}
	virtual public UnityEngine.Vector3 GetDashTargetPos()// get _dashTargetPos
	{
		return _dashTargetPos;
	}
	virtual public void SetSyncDashJustStarted(bool value)// set _syncDashJustStarted
	{
		_syncDashJustStarted = value;
	}
	
	#region
	/// <summary>
	/// These getters return shared static values and no per-instance state.
	/// </summary>
	virtual public float GetLogicValueOne()
	{
		return PossiveGeneralLogicDataV2.SlotWidth;
	}
	
	virtual public float GetLogicValueTwo()
	{
		return PossiveGeneralLogicDataV2.ItemPaddingX;
	}
	
	virtual public float GetLogicValueThree()
	{
		return PossiveGeneralLogicDataV2.BounceDuration;
	}
	
	virtual public float GetLogicValueFour()
	{
		return PossiveGeneralLogicDataV2.HudOffsetX;
	}
	
	virtual public float GetLogicValueFive()
	{
		return PossiveGeneralLogicDataV2.TooltipOffsetX;
	}
	
	virtual public float GetLogicValueSix()
	{
		return PossiveGeneralLogicDataV2.PulseDuration;
	}
	#endregion
}
