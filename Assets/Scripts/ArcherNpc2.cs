using UnityEngine;
using System;
using System.Collections.Generic;
using Combat;

[System.Serializable]
public class ArcherNpc2 : BaseNPC
{
	//Animations
	protected int NPC_TYPE;
	/// <summary>
	/// Clip names are built in the constructor from ClipPrefix(), so these hold full clip names.
	/// </summary>
	protected string RUN_ANI;
	protected string HIT_ANI;
	protected string SHORT_RANGE_ATTACK_ANI;
	protected string LONG_RANGE_ATTACK_ANI;
	protected string AFTER_LONG_RANGE_ATTACK_ANI;
	protected string DIE_ANI;
	protected string BORN_ANI;
	
	//short range attack vars
	protected float SHORT_RANGE_ATTACK_FREEZING_TIME;//short range attack time,it makes no move on x z plane.
	protected float RUSH_SHORT_RANGE_ATTACK_RADIUS;//if the target is in this range,it will start an rush attack.
	protected float NEAR_SHORT_RANGE_ATTACK_RADIUS;//if the target is in this range,it will start an attack,and vice versa.
	protected float FAR_SHORT_RANGE_ATTACK_RADIUS;//if the target is not in this range,it will cancel the attack.
	/// <summary>
	/// Multiplies the z offset in melee distance checks, so z distance counts less or more than x
	/// distance.
	/// </summary>
	protected float SHORT_RANGE_ATTACK_RANGE_Z_RATIO;
	protected float RUSH_TO_SHORT_RANGE_ATTACK_SPEED;//rush to short range attack.
	/// <summary>
	/// Counts down between melee hits; each time it reaches zero, one OnAttack fires and it is
	/// refilled with SHORT_RANGE_ATTACK_FREEZING_TIME.
	/// </summary>
	protected float _shortRangeAttackTimeLeft;//time left
	protected bool _isShortRangeAttacking;
	public float SHORT_RANGE_ATTACK_VALUE;

	//long range attack vars
    [NonSerialized]
    protected static float LongRangeAttackCooldown;
    [NonSerialized]
    protected static float ArrowReleaseRatio;
    [NonSerialized]
    public static float ArrowPower;
    protected float _arrowPower = ArrowPower;//this archer's own copy, set before the base constructor scales it
    [NonSerialized]
    protected static float LongRangeMaxDistance;
    [NonSerialized]
    protected static float LongRangeMinDistance;
    /// <summary>
    /// Refilled to LongRangeAttackCooldown after each attack or reset, and counted down only inside
    /// CanShootArrow while the target sits in the long-range band.
    /// </summary>
    protected float _longRangeAttackCDTimeLeft;//charge confront time left
    protected bool _onLongRangeAttacking;
    /// <summary>
    /// Set when a long-range attack finishes, so the run state plays the additive after-attack
    /// clip; ResetAttackFlags clears it.
    /// </summary>
    protected bool _onLeaveLongRangeAttacking;
    /// <summary>
    /// Guards against spawning more than one arrow per long-range attack.
    /// </summary>
    protected bool _arrowShooted;

    [NonSerialized]
    protected static int ShortRangeAttackStateId = BaseNPC.ATTACK_STATE;
    [NonSerialized]
    protected static int LongRangeAttackStateId = 5;
    [NonSerialized]
    protected static int RushSoundIndex = 4;
	[NonSerialized]
	protected static float RushSoundTiming = 0.5f;
    [NonSerialized]
    protected static int ShortRangeSoundIndex = 5;
    [NonSerialized]
    protected static float ShortRangeSoundTiming = 1.45f;
	/// <summary>
	/// Random countdown to the next eye-flap face, ticked only while running.
	/// </summary>
	protected float _flapEyeLeftTime;

    [NonSerialized]
    protected static float EyeFlapInterval = 5f;

    /// <summary>
    /// Offset from the archer's position to the arrow spawn point; its x part is negated when the
    /// model is mirrored.
    /// </summary>
    protected Vector3 CREATE_FIRE_ARROW_SHIFT_VEC;
    protected float ARROW_START_ANGLE;

    /// <summary>
    /// Renderer queue of the skin captured at reset and restored when the born state ends.
    /// </summary>
    private int _defaultRenderQueue;

    private bool _constantsInitialized;

    public ArcherNpc2(
        GameObject npcPrefab,
        int runtimeID, int type, bool attackChanceAdjustmentPlayer1, int attackChanceAdjustmentPlayer2,
        List<int> sheepNPCTypes, List<int> blindNPCTypes, List<int> blizzardNPCTypes, List<int> flameNPCTypes, List<int> thunderboltNPCTypes,
        bool preBorn, bool forDoor, int pdpCondition
    ) : base (
        npcPrefab,
        runtimeID, type, attackChanceAdjustmentPlayer1, attackChanceAdjustmentPlayer2,
        sheepNPCTypes, blindNPCTypes, blizzardNPCTypes, flameNPCTypes, thunderboltNPCTypes,
        preBorn, forDoor, pdpCondition
    )
	{
        // Clip names follow the model: stem + action.
        RUN_ANI = ClipPrefix() + "Run";
        HIT_ANI = ClipPrefix() + "Hit";
        SHORT_RANGE_ATTACK_ANI = ClipPrefix() + "ShortRangeAttack";
        LONG_RANGE_ATTACK_ANI = ClipPrefix() + "LongRangeAttack";
        AFTER_LONG_RANGE_ATTACK_ANI = ClipPrefix() + "AfterLongRangeAttack";
        DIE_ANI = ClipPrefix() + "Die";
        BORN_ANI = ClipPrefix() + "Born";
        // This flag is an instance field, so the arrow offset and launch angle are assigned on
        // every construction.
        if (_constantsInitialized == false)
        {
            CREATE_FIRE_ARROW_SHIFT_VEC = new Vector3(-63.3631f, 137.6214f, 0);
            ARROW_START_ANGLE = 30f;
            _constantsInitialized = true;
        }
    }

    public override void ConfigureAnimations()
	{
        // Loop is the default; the clips set to Once or ClampForever below override it.
        _npcAnimation.wrapMode = WrapMode.Loop;

        AnimationState runState = _npcAnimation[RUN_ANI];
        // Scales run playback to the actual move speed, e.g. max speed 300 over base run speed 150
        // plays the run clip at 2x, then multiplied by SLOW_SPEED_RATIO while slowed.
        float runSpeedRatio = MAX_NORMAL_MOVE_SPEED / NPC_BASE_RUN_SPEED;
        runState.speed = runSpeedRatio * (IsSlowed() ? BaseNPC.SLOW_SPEED_RATIO : 1);

        // The hit and after-long-range clips sit on layer 3 with additive blending, so they play
        // once on top of the run clip instead of replacing it.
        _npcAnimation[HIT_ANI].layer = 3;
        _npcAnimation[HIT_ANI].blendMode = AnimationBlendMode.Additive;
        _npcAnimation[HIT_ANI].weight = 1f;
        _npcAnimation[HIT_ANI].wrapMode = WrapMode.Once;
        _npcAnimation[HIT_ANI].speed = 1f;

        _npcAnimation[DIE_ANI].speed = 1.2f;
        // ClampForever holds the final death pose after the clip ends.
        _npcAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;

        _npcAnimation[AFTER_LONG_RANGE_ATTACK_ANI].layer = 3;
        _npcAnimation[AFTER_LONG_RANGE_ATTACK_ANI].blendMode = AnimationBlendMode.Additive;
        _npcAnimation[AFTER_LONG_RANGE_ATTACK_ANI].weight = 1f;
        _npcAnimation[AFTER_LONG_RANGE_ATTACK_ANI].wrapMode = WrapMode.Once;

        _npcAnimation[BORN_ANI].wrapMode = WrapMode.ClampForever;
    }

    protected override void ResetState(bool skipBorn)
    {
		 _speedX = 0;
		 _speedZ = 0;
		 // Animations are reconfigured first, so the run speed reflects the slow state at the
		 // moment of reset.
		 ConfigureAnimations();
		_shortRangeAttackTimeLeft = 0;
		_isShortRangeAttacking = false;
		// Starting with a full cooldown means a fresh archer cannot fire an arrow immediately.
		_longRangeAttackCDTimeLeft = LongRangeAttackCooldown;
		_onLongRangeAttacking = false;
		_onLeaveLongRangeAttacking = false;
		_arrowShooted = false;

        // Captured here so UpdateState can restore this queue when the born state ends.
        _defaultRenderQueue = _npcTransform.Find("NPC_Skin").renderer.materials[0].renderQueue;
        
		_retreatDistanceX = 0;
		_retreatDistanceZ = 0;

        // With skipBorn the born animation, timer and effect are bypassed and the archer starts
        // running at once.
        if (skipBorn == false)
        {
            _currentState = BORN_STATE;
            _currentStateTimeLeft = STATE_TIME_INTERVAL[BORN_STATE];
            PlayBornEffect();
        }
        else
        {
            _currentState = RUN_STATE;
        }

		_flapEyeLeftTime = UnityEngine.Random.value * EyeFlapInterval;

        // Gives the fire particle the ordinary NPC particle queue and stops emission;
        // LongRangeAttackUpdate turns emission on only during an attack.
        _npcTransform.Find("NPC_10/UpBody/RightArm/RightHand/Arrow/Arrow 1/FireParticle").renderer.materials[0].renderQueue = (ParticleData.ORDINARY_NPC_PARTICLE_RENDER_QUEUE);
        _npcTransform.Find("NPC_10/UpBody/RightArm/RightHand/Arrow/Arrow 1/FireParticle").particleEmitter.emit = false;

    }

    /// <summary>
    /// Chooses animation and face per state and throws on any state it does not know.
    /// </summary>
    protected override void __n7a53cc5deb60512f3dacacc7()
    {
        int state = _currentState;
        if (state == BORN_STATE)
        {
            _npcAnimation.CrossFade(BORN_ANI);
        }
        else if (state == RUN_STATE)
        {
            _npcAnimation.CrossFade(RUN_ANI);

            if (_flapEyeLeftTime >= 0)
            {
                _flapEyeLeftTime -= Time.deltaTime;
            }

            if (_onHit == true)
            {
                _npcAnimation.Play(HIT_ANI);
                _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA3);
            }

            // When the countdown drops below zero it is re-rolled to a random value in [0,
            // EyeFlapInterval) and the blink face is shown.
            if (_flapEyeLeftTime < 0)
            {
                _flapEyeLeftTime = UnityEngine.Random.value * EyeFlapInterval;
                _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA2);
            }

            if (_onLeaveLongRangeAttacking == true)
            {
                _npcAnimation.Play(AFTER_LONG_RANGE_ATTACK_ANI);
                // Starts the after-attack clip slightly past zero rather than at its first frame.
                _npcAnimation[AFTER_LONG_RANGE_ATTACK_ANI].time = 0.02f;
            }
        }
        else if (state == ShortRangeAttackStateId)
        {
            _npcAnimation.CrossFade(SHORT_RANGE_ATTACK_ANI, 0.1f);
        }
        else if (state == LongRangeAttackStateId)
        {
            if (_onLongRangeAttacking == true)
            {
                _npcAnimation.CrossFade(LONG_RANGE_ATTACK_ANI, 0.1f);
            }

            // The long-range clip loops, so its time is reduced modulo its length; e.g. length 2
            // and time 4.55 gives n = 2 and realtime 0.55, inside the rush sound window of 0.5 to
            // 0.6.
            int n = (int)(_npcAnimation[LONG_RANGE_ATTACK_ANI].time / _npcAnimation[LONG_RANGE_ATTACK_ANI].length);
            float realtime = _npcAnimation[LONG_RANGE_ATTACK_ANI].time - _npcAnimation[LONG_RANGE_ATTACK_ANI].length * n;

            //预备声
            if (realtime > RushSoundTiming && realtime < RushSoundTiming + 0.1f)
            {
                // Each sound plays only when not already playing, the archer is not a sheep and
                // not busy.
                if (_soundList[RushSoundIndex].isPlaying == false)
                {
                    if (HasSheepBuff() == false)
                    {
                        if (IsBusy() == false && HasSheepBuff() == false)
                        {
                            PlaySound(RushSoundIndex);
                        }
                    }
                }
            }

            //攻击声
            if (realtime > ShortRangeSoundTiming && realtime < ShortRangeSoundTiming + 0.1f)
            {
                if (_soundList[ShortRangeSoundIndex].isPlaying == false)
                {
                    if (HasSheepBuff() == false)
                    {
                        if (IsBusy() == false && HasSheepBuff() == false)
                        {
                            PlaySound(ShortRangeSoundIndex);
                        }
                    }
                }
            }
        }
        else if (state == DIE_STATE)
        {
            if (IsBusy() == false)
            {
            	// When _notDieDramatically is set, the death clip name is replaced with a fixed
            	// clip name, and the field keeps that value afterwards.
            	if(_notDieDramatically) DIE_ANI = "NPC_110Die_2";
                _npcAnimation.Play(DIE_ANI);
                _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA4);
            }
        }
        else
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }

    protected override void UpdateState()
    {
        int state = _currentState;
        //BOrn
        if (state == BORN_STATE)
        {
            // The timer is set exactly to the interval on entry and only decremented afterwards,
            // so this equality holds only on the first born frame and the born sound plays once.
            if (_currentStateTimeLeft == STATE_TIME_INTERVAL[BORN_STATE])
            {
                PlaySound(BORN_SOUND_INDEX);
            }

            _currentStateTimeLeft -= Time.deltaTime;
            if (_currentStateTimeLeft <= 0)
            {
				_npcTransform.Find("NPC_Skin").renderer.materials[0].renderQueue = _defaultRenderQueue;
                _currentState = RUN_STATE;
            }
        }

        //正常行
        else if (state == RUN_STATE)
        {
            // Movement and retreat run every run-state frame, before the disabled and sheep
            // checks, so a disabled or sheep archer still moves.
            UpdateRetreat();
            MoveTowardTarget();
    
            //judge our condition according to the curr map and other conditions.
            if (IsDisabled() == true) return;
            if (HasSheepBuff() == true) return;
            
            //一定是正常的行走表现（无任何技能效果 ）
            if (IsNearEnoughForRush() == true)
            {
                //note, we let the arrive(caused by special skill) in first place.
                _currentState = ShortRangeAttackStateId;
                // Rush is checked first, so a target close enough for melee never triggers an
                // arrow on the same frame.
                _currentStateTimeLeft = STATE_TIME_INTERVAL[ShortRangeAttackStateId];
            }
            else if (CanShootArrow() == true)
            {
                // CanShootArrow has already run down the cooldown, so while this confront
                // condition holds for a type-1 player the archer waits and fires as soon as it
                // clears.
                if (_cartoonConfront() == true && EntityClassifier.IsOfClass((_attackTarget as IAttackerUnit).GetClass(), EntityData.PLAYER_TYPE_1) == true)
                {
                    //we do nothing;
                }
                else
                {
                    _currentState = LongRangeAttackStateId;
                    _currentStateTimeLeft = STATE_TIME_INTERVAL[LongRangeAttackStateId];
                }
            }
        }

        //SHORT_RANGE_ATTACK ANIMATION
        else if (state == ShortRangeAttackStateId)
        {
            ShortRangeAttackUpdate();
        }

        //LONG_RANGE_ATTACK ANIMATION
        else if (state == LongRangeAttackStateId)
        {
            LongRangeAttackUpdate();
        }
        

        //DIE
        else if (state == DIE_STATE)
        {
            UpdateDie();

            //shrink
            _currentStateTimeLeft -= Time.deltaTime;
            // Once the remaining die time falls to NPCData.ShadowTotalBlur, the die flasher starts
            // once and is not restarted while it is flashing.
            if (_currentStateTimeLeft <= NPCData.ShadowTotalBlur)
            {
                if (_dieFlasher.IsFlashing() == false)
                {
                    _dieFlasher.Start(NPCData.ShadowSampleCount);
                }
            }
        }

        else
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }

    //attack sheep according to AI conditions with psrt 1 out.
    virtual protected bool IsNearEnoughForRush()
    {
        // Without a player target there is nothing to rush at.
        if (IsTargetPlayer() == false) return false;
        Vector3 playerPos = this._attackTarget.GetPosition();
        float distX = playerPos.x - _npcTransform.position.x;
        // Example: dx 30, dz 80 and ratio 0.5 give distZ 40 and realDist 50, compared against the
        // rush radius plus the target's radius.
        float distZ = (playerPos.z - _npcTransform.position.z) * SHORT_RANGE_ATTACK_RANGE_Z_RATIO;
        float realDist = Mathf.Sqrt(distX * distX + distZ * distZ);
		if (realDist < RUSH_SHORT_RANGE_ATTACK_RADIUS + _attackTarget.GetRadius())
		{
			return true;
		}
		return false;
    }
    
    
    //prepare(rotation) for attcking and attack
    virtual protected void ShortRangeAttackUpdate() //attack sheep
	{
        
        // Each call either rushes toward the target until within the near radius, or, once
        // attacking, faces it, lands hits on a timer and leaves the state when it moves beyond the
        // far radius.
        if (IsTargetPlayer() == false) return;

        Vector3 playerPos = this._attackTarget.GetPosition();
		if(_isShortRangeAttacking == true)
        {
								
			//for rotation
			float distX = playerPos.x - _npcTransform.position.x;
			// A positive x scale faces negative x; when the target is to the right the x scale
			// becomes the negated z scale, and when the target is left it becomes the positive z
			// scale.
			if(distX > 0 && this._npcTransform.localScale.x > 0)
			{
					_npcTransform.localScale = new Vector3(_npcTransform.localScale.z * (-1), _npcTransform.localScale.y,_npcTransform.localScale.z);
			}
			else if(distX < 0 && this._npcTransform.localScale.x <0)
			{
					_npcTransform.localScale = new Vector3(_npcTransform.localScale.z,_npcTransform.localScale.y,_npcTransform.localScale.z);
			}
		
			_shortRangeAttackTimeLeft -= Time.deltaTime;
			if(_shortRangeAttackTimeLeft <= 0)
			{
				// Refilling before OnAttack keeps hits spaced by SHORT_RANGE_ATTACK_FREEZING_TIME.
				_shortRangeAttackTimeLeft = SHORT_RANGE_ATTACK_FREEZING_TIME;
				//for atack
				OnAttack();
				
				//sound
				if(_soundList[HIT_SOUND_INDEX].isPlaying == false)
				{
					PlaySound(HIT_SOUND_INDEX);
				}
			}	
			
            //attacking stop
            if (IsTargetPlayer() == false 
                || Vector2.Distance(new Vector2(0, 0),new Vector2(playerPos.x - _npcTransform.position.x,(playerPos.z - _npcTransform.position.z) * SHORT_RANGE_ATTACK_RANGE_Z_RATIO)) > FAR_SHORT_RANGE_ATTACK_RADIUS + _attackTarget.GetRadius())
            {
                _isShortRangeAttacking = false;
				_shortRangeAttackTimeLeft = 0;

                StopAttack();
                
                _currentState = RUN_STATE;
                _currentStateTimeLeft = STATE_TIME_INTERVAL[RUN_STATE];

                // Leaving melee refills the arrow cooldown, so the archer does not shoot straight
                // after a melee.
                _longRangeAttackCDTimeLeft = LongRangeAttackCooldown;

            }
        }
        else//rushing to attack sheep
        {
            float distX = playerPos.x - _npcTransform.position.x;
            float distZ = playerPos.z - _npcTransform.position.z;//note,not ratio
            // The rush direction uses the raw z offset without the range ratio, so movement speed
            // is equal in every direction.
            float speedXTmp = new Vector2(distX, distZ).normalized.x * RUSH_TO_SHORT_RANGE_ATTACK_SPEED * Time.deltaTime;
            float speedZTmp = new Vector2(distX, distZ).normalized.y * RUSH_TO_SHORT_RANGE_ATTACK_SPEED * Time.deltaTime;
            // The y coordinate is derived from the new z times the field-of-view tangent rather
            // than kept from the old position.
            _npcTransform.position = new Vector3(_npcTransform.position.x + speedXTmp, (_npcTransform.position.z + speedZTmp) * LevelConstants.FieldOfViewTangent, _npcTransform.position.z + speedZTmp);


            //then,try to arrive
            if (Vector2.Distance(new Vector2(0, 0), new Vector2(playerPos.x - _npcTransform.position.x, (playerPos.z - _npcTransform.position.z) * SHORT_RANGE_ATTACK_RANGE_Z_RATIO)) 
                    < NEAR_SHORT_RANGE_ATTACK_RADIUS + _attackTarget.GetRadius())
            {
                this._isShortRangeAttacking = true;
                _shortRangeAttackTimeLeft = SHORT_RANGE_ATTACK_FREEZING_TIME;

                BeginAttack();

            }

        }
    }
    
    //don't want to be stuck.allways update the position.
    virtual protected void MoveTowardTarget()
    {
        // A disabled archer does not move here.
        if (this.IsDisabled() == true) return;

        Vector3 tmpPos = _npcTransform.position;
        if (IsTargetPlayer() == true)
        {
            tmpPos = _attackTarget.GetPosition();
        }
        else if (_cartoonConfront() == true)
        {
            tmpPos = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
        }
        // A sheep archer ignores the target and moves toward its own position plus _sheepPosition.
        if (HasSheepBuff() == true)
        {
            tmpPos = _npcTransform.position + _sheepPosition;
        }
        else if (IsDisabled() == true)
        {
            tmpPos = _npcTransform.position + _blindPosition;
        }

        // CollisionManager performs the actual movement toward the chosen point.
        CollisionManager.MoveNpcTowards(this, tmpPos);
    }
    
    //before being blind, one needs to reset the list at this stage.
    override protected void InterruptAttacking(bool blind, bool sheepConfig)
    {
        // The melee flag is cleared and the attack stopped before the base interruption runs.
        if (this._isShortRangeAttacking == true)
        {
            this._isShortRangeAttacking = false;
            this.StopAttack();
        }
		base.InterruptAttacking(blind, sheepConfig);
    }

    protected override void ApplyHit(bool playSound, float targetTime, int preY, int retreatDistance, int stunDist, int genre, int longLastingStrongBlindMaxLevel, BasicPlayer player)
    {
		// A dead archer ignores further hits.
		if (_HP.IsEmpty())
		{
			return ;
		}
        base.ApplyHit(playSound, targetTime, preY, retreatDistance, stunDist, genre, longLastingStrongBlindMaxLevel, player);
        // Restores normal hit clip speed after TakeDamage slowed it to 0.3.
        _npcAnimation[HIT_ANI].speed = 1.0f;
    }

    //retreat value.
    override public void TakeDamage(int retreatValue, float angle)
    {
		if (_HP.IsEmpty())
		{
			return ;
		}	
		
		// Retreat is scaled by strong, hard-skin and per-level resistance, then truncated; e.g.
		// 100 with a product of 0.45 gives 45.
		retreatValue = (int)(retreatValue * (STRONG_RETREAT_RATIO * HARD_SKIN_RETREAT_RATIO * NPCData.GetRetreatResistance(MonoBasicLevel.levelManager.GetDesignLevelIndex(), GetNpcType())));
        if (_currentState != DIE_STATE)
        {
            // Any non-dying state is forced back to run, which also ends a long-range attack in
            // progress.
            _currentState = RUN_STATE;
            //interrupt the short range attack with the retreat
            if (this._isShortRangeAttacking == true)
            {
                this._isShortRangeAttacking = false;
                this.StopAttack();
            }
            
            //interrupt the confront attack before being shot with the retreat.
            if (this._longRangeAttackCDTimeLeft <= 0)
            {
                _longRangeAttackCDTimeLeft = LongRangeAttackCooldown;
            }
  
            // Retreat accumulates along the hit angle, e.g. 45 at angle 0 adds 45 to x and 0 to z;
            // UpdateRetreat consumes it in the run state.
            _retreatDistanceX = _retreatDistanceX + retreatValue * Mathf.Cos(angle);
            _retreatDistanceZ = _retreatDistanceZ + retreatValue * Mathf.Sin(angle);
            _npcAnimation[HIT_ANI].speed = 0.3f;
        }
    }

    virtual protected bool CanShootArrow()
    {
        if (IsTargetPlayer() == false) return false;
        Vector3 playerPos = this._attackTarget.GetPosition();
        float distX = playerPos.x - _npcTransform.position.x;
        // Unlike the melee checks, this distance uses the raw z offset with no ratio.
        float distZ = playerPos.z - _npcTransform.position.z;

        float realDist = Mathf.Sqrt(distX * distX + distZ * distZ);
        // Example: with a band of 200 to 800, a target 500 away counts the cooldown down; outside
        // the band the cooldown stays frozen.
        if (realDist <= LongRangeMaxDistance
            && realDist >= LongRangeMinDistance)
        {
            if (_longRangeAttackCDTimeLeft > 0  )
            {
				_longRangeAttackCDTimeLeft -= Time.deltaTime;
			}
            if (_longRangeAttackCDTimeLeft <= 0)
            {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Runs the timed long-range attack: turns the fire particle on at the start, spawns one arrow
    /// partway through, and returns to running when the timer ends.
    /// </summary>
    virtual protected void LongRangeAttackUpdate() //attack sheep
    {
        if (IsTargetPlayer() == false) return;

        Vector3 playerPos = this._attackTarget.GetPosition();

        // The timer still equals the full interval only on the first frame after entering this
        // state.
        if (_currentStateTimeLeft == STATE_TIME_INTERVAL[LongRangeAttackStateId])
        {//beginning
            _onLongRangeAttacking = true;
            _arrowShooted = false;
            //let particle emit
            _npcTransform.Find("NPC_10/UpBody/RightArm/RightHand/Arrow/Arrow 1/FireParticle").particleEmitter.emit = true;
        }
        _currentStateTimeLeft -= Time.deltaTime;
        // Example: interval 2 and release ratio 0.4 give 1.2, so the arrow leaves once less than
        // 1.2 s remain, about 0.8 s into the attack.
        float middleLastTime = STATE_TIME_INTERVAL[LongRangeAttackStateId] * (1 - ArrowReleaseRatio);
        if (_currentStateTimeLeft < middleLastTime)
        {
            if (_arrowShooted == false)
            {
                _arrowShooted = true;
                // With positive x scale the archer faces negative x; it aims at the target only if
                // the target is more than LongRangeMinDistance to that side, otherwise at a point
                // LongRangeMinDistance ahead on its own z.
                if (_npcTransform.localScale.x > 0)//正
                {
                    if (_attackTarget.GetPosition().x - _npcTransform.position.x + LongRangeMinDistance < 0)
                    {
                        // The spawn y is the offset's y alone, not added to the archer's height.
                        MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnFireArrow(
                        _npcTransform.position.x + CREATE_FIRE_ARROW_SHIFT_VEC.x,
                        CREATE_FIRE_ARROW_SHIFT_VEC.y,
                        _npcTransform.position.z + CREATE_FIRE_ARROW_SHIFT_VEC.z,
                                ARROW_START_ANGLE,
                                (int)playerPos.x,
                                (int)playerPos.z,
						_arrowPower,
                        (float)RETREAT_DISTANCE, this, _runtimeID
                          );
                    }
                    else
                    {
                        MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnFireArrow(
                        _npcTransform.position.x + CREATE_FIRE_ARROW_SHIFT_VEC.x,
                        CREATE_FIRE_ARROW_SHIFT_VEC.y,
                        _npcTransform.position.z + CREATE_FIRE_ARROW_SHIFT_VEC.z,
                                ARROW_START_ANGLE,
                                (int)(_npcTransform.position.x - LongRangeMinDistance),
                                (int)(_npcTransform.position.z),
						_arrowPower,
                        (float)RETREAT_DISTANCE, this, _runtimeID
                          );
                    }
                }
                else//反
                {
                    // Mirrored facing: the x offset is subtracted and the fallback point lies
                    // LongRangeMinDistance toward positive x.
                    if (_attackTarget.GetPosition().x - _npcTransform.position.x - LongRangeMinDistance > 0)
                    {
                        MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnFireArrow(
                        _npcTransform.position.x - CREATE_FIRE_ARROW_SHIFT_VEC.x,
                        CREATE_FIRE_ARROW_SHIFT_VEC.y,
                        _npcTransform.position.z + CREATE_FIRE_ARROW_SHIFT_VEC.z,
                            ARROW_START_ANGLE,
                                (int)playerPos.x,
                                (int)playerPos.z,
						_arrowPower,
                        (float)RETREAT_DISTANCE, this, _runtimeID
                          );
                    }
                    else
                    {
                        MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnFireArrow(
                        _npcTransform.position.x - CREATE_FIRE_ARROW_SHIFT_VEC.x,
                        CREATE_FIRE_ARROW_SHIFT_VEC.y,
                        _npcTransform.position.z + CREATE_FIRE_ARROW_SHIFT_VEC.z,
                                ARROW_START_ANGLE,
                                (int)(_npcTransform.position.x + LongRangeMinDistance),
                                (int)(_npcTransform.position.z),
						_arrowPower,
                        (float)RETREAT_DISTANCE, this, _runtimeID
                          );
                    }
                }
            }
        }

        // On finishing, emission stops, the cooldown refills and the after-attack clip is flagged
        // for the run state.
        if (_currentStateTimeLeft <= 0)
        {

            //remove...
            _npcTransform.Find("NPC_10/UpBody/RightArm/RightHand/Arrow/Arrow 1/FireParticle").particleEmitter.emit = false;
            _currentState = RUN_STATE;
            _currentStateTimeLeft = STATE_TIME_INTERVAL[RUN_STATE];
            _longRangeAttackCDTimeLeft = LongRangeAttackCooldown;

            _onLeaveLongRangeAttacking = true;

        }
    }
    
    override public void ResetAttackFlags()
    {
        base.ResetAttackFlags();
        this._onLongRangeAttacking = false;
        this._onLeaveLongRangeAttacking = false;
    }
    
    /// <summary>
    /// Stopping is passed to the base only outside the long-range state.
    /// </summary>
    override public void StopAttack()
    {
        if (_currentState != LongRangeAttackStateId)
        {
            base.StopAttack();
        }
    }
    
    virtual public float GetRangeZRatio()
    {
        return SHORT_RANGE_ATTACK_RANGE_Z_RATIO;
    }




    /// <summary>
    /// Truncated to int, so fractional radii are dropped.
    /// </summary>
    virtual public int GetFarAttackRange()
    {
        // The target's radius is added only while there is a target, matching the distance
        // checks elsewhere.
        return (int)(FAR_SHORT_RANGE_ATTACK_RADIUS + (IsTargetPlayer() == false ? 0 : _attackTarget.GetRadius()));
	}
	
	public override AttackData BuildAttackData(IAttackerUnit attackTarget)
	{
		Vector3 kPos = attackTarget.GetPosition();
		// The attack angle is the direction from the archer to the target in the x-z plane, via
		// Atan2 of the z and x offsets.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), SHORT_RANGE_ATTACK_VALUE, IsPlayer(), true, RETREAT_DISTANCE, Mathf.Atan2(kPos.z - _npcTransform.position.z, kPos.x - _npcTransform.position.x), 0, 0, 0, 0, 0, 1));
	}

	public override void ScaleAttackPower(float stageRatio, float attackRatio)
	{
		base.ScaleAttackPower(stageRatio, attackRatio);
		// Both melee and arrow power are multiplied in place, so each call compounds on earlier
		// scaling.
		SHORT_RANGE_ATTACK_VALUE *= attackRatio;
        _arrowPower *= attackRatio;

	}
}
