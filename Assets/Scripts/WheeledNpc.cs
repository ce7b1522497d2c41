/*
 * Drives a wheeled enemy through a small state machine: it waits in place until a target comes
 * near, warms up on a timer, then runs along X in the way it faces, and may randomly dash when the
 * target is ahead and close, going back to running when the dash timer ends. UpdateState picks the
 * behaviour for the current state and calls NPC_MovementV2 and Monster_AttackFunc on each active
 * frame; both read GetCurrentSpeed, whose value depends on that same state. The animation update
 * copies _currentState into the animator's "State" integer, sets the hit flags and faces, and
 * spins both wheel bones. TakeDamage only adds to a retreat vector and flags a retreat hit, which
 * the animation update turns into an animator flag; ResetState puts the NPC in the stop state and
 * sets up its timers and attack target.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 150号怪（类似游戏里的钢甲怪）
/// </summary>
[Serializable]
public class WheeledNpc : BaseNPCG 
{
    public WheeledNpc(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
    	List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
    	: base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID)
    {
    }

    protected int NPC_TYPE = 150;
    // Set while the cart waits; the first knockback makes it run.
    protected bool BECOMENATRIUM_WHENATK;
    /// <summary>
    /// This value is used both as a _currentState value and as the animator's "State" integer, so
    /// it must match what the animator controller expects for the warm-up clip.
    /// </summary>
    [NonSerialized]
    protected static int StateWarmUp = 2;//踮脚
    /// <summary>
    /// Like StateWarmUp, this is written both to _currentState and to the animator "State" integer
    /// when a dash starts.
    /// </summary>
    [NonSerialized]
    protected static int StateDash = 4;//加速
    [NonSerialized]
    protected static int DieFadeType = 4;
    /// <summary>
    /// Index into _soundList. The dash only plays the horn when that sound is not already playing,
    /// so back-to-back dashes don't restart it.
    /// </summary>
    [NonSerialized]
    protected static int HornSoundIndex = 5;
    private int _defaultRenderQueue = 0;
    [NonSerialized]
    protected static float FlapEyeInterval = 5;//眨眼间隔
    protected float _flapEyeLeftTime = 0;//眨眼剩余时间
    /// <summary>
    /// Seconds between two attack interactions once a target is in reach.
    /// </summary>
    [NonSerialized]
    protected static float AttackCooldown = 1;
    /// <summary>
    /// Seconds between two dash rolls while running.
    /// </summary>
    [NonSerialized]
    protected static float AccCooldown = 1.2f;
    /// <summary>
    /// Read in the stop state: false sets localScale.x to the negative of localScale.z, true sets
    /// it equal, which chooses the idle facing.
    /// </summary>
    protected bool _initFaceLeft;//第一次待机朝向左还是右
    protected float _attackCDTimeLeft = 0;//攻击冷却剩余时间
    protected float _accCDTimeLeft = 0;//加速冷却
    protected float WHEEL_ANGLE_SPEED = 0; //轮子转动速度
    protected float WHEEL_ACC_ANGLE_SPEED = 0; //轮子加速时转动速度
    /// <summary>
    /// Both clip names are hashed with Animator.StringToHash on every frame and compared with the
    /// current state hash; a clip renamed in the controller but not here would fall through to the
    /// throw in the animation update.
    /// </summary>
    protected string START_ANI_NAME = "150GunStart"; //起步
    protected string ACC_ANI_NAME = "150GunMoveAcc"; //加速

    /// <summary>
    /// 获取移动速度
    /// </summary>
    /// <returns></returns>
    public virtual float GetCurrentSpeed()
    {
        // Warm-up and run share 1.1 times the base speed, and dash uses 5 times: with
        // MAX_NORMAL_MOVE_SPEED 2 and SPEED_UP_RATIO 1, that gives 2.2 against 10.
        if (_currentState == StateWarmUp)
        {
            return MAX_NORMAL_MOVE_SPEED * 1.1f * SPEED_UP_RATIO;
        }
        else if (_currentState == RUN_STATE)
        {
            return MAX_NORMAL_MOVE_SPEED * 1.1f * SPEED_UP_RATIO;
        }
        else if (_currentState == StateDash)
        {
            return MAX_NORMAL_MOVE_SPEED * 5 * SPEED_UP_RATIO;
        }
        // Any other state, such as stop or die, gives zero.
        return 0;
    }

    /// <summary>
    /// 初始化
    /// </summary>
	protected override void ResetState(bool v)
    {
        _speedX = 0;
        _speedZ = 0;
        // This needs a Renderer with at least one material somewhere under _npcView; otherwise
        // GetComponentInChildren returns null and this line throws.
        _defaultRenderQueue = this._npcView.GetComponentInChildren<Renderer>().materials[0].renderQueue;
        _retreatDistanceX = 0;
        _retreatDistanceZ = 0;
        _currentState = STOP_STATE;
        // The stop state's timer comes from the shared per-state table, indexed by the state
        // value.
        _currentStateTimeLeft = STATE_TIME_INTERVAL[STOP_STATE];
        OnInitObjectProperty();
        PlaySound(BORN_SOUND_INDEX);
        // The first blink delay is random, so NPCs reset in the same frame do not blink together.
        _flapEyeLeftTime = UnityEngine.Random.value * FlapEyeInterval;
    }

    /// <summary>
    /// 更新动画
    /// </summary>
    protected override void __n7a53cc5deb60512f3dacacc7()
    {
        // While paused, no flags, faces or wheel angles change.
        if (IsAnimationPaused())
        {
            return;
        }
        // Speed goes back to 1 on every frame, because the run and start/accelerate branches below
        // override it.
        _npcAnimator.speed = 1;
        var stateInfo = _npcAnimator.GetCurrentAnimatorStateInfo(0);
        var statehash = stateInfo.nameHash;
        if (statehash == UnityEngine.Animator.StringToHash(BORN_ANI_NAME))
        {
            if (_currentState == StateWarmUp)
            {
                _npcAnimator.SetInteger("State", StateWarmUp);
            }
        }
        else if (statehash == UnityEngine.Animator.StringToHash(RUN_ANI_NAME))
        {
            // The run clip is scaled by how fast this NPC moves compared with the base run speed:
            // MAX_NORMAL_MOVE_SPEED 3 over NPC_BASE_RUN_SPEED 2 gives 1.5, which is then
            // multiplied by SLOW_SPEED_RATIO while slowed.
            _npcAnimator.speed = (MAX_NORMAL_MOVE_SPEED / NPC_BASE_RUN_SPEED) * (IsSlowed() ? SLOW_SPEED_RATIO : 1);
            // This keeps the dash or die value already written by UpdateState from being
            // overwritten with run.
            if ((_currentState != StateDash && _currentState != DIE_STATE))
            {
                _npcAnimator.SetInteger("State", RUN_STATE);
            }

        }
        else if (statehash == UnityEngine.Animator.StringToHash(START_ANI_NAME) || statehash == UnityEngine.Animator.StringToHash(ACC_ANI_NAME))
        {
            if (_currentState == DIE_STATE)
            {
                // A very large speed makes the start or accelerate clip finish at once, so the
                // animator can move on toward the die clip.
                _npcAnimator.speed = 99999;
            }
            _npcAnimator.SetInteger("State", RUN_STATE);
        }
        else if (statehash == UnityEngine.Animator.StringToHash(DIE_1_ANI_NAME))
        {
            if (!IsFrozen())
            {
                _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA4);
            }
            // The value -1 matches no state this class sets, so the die clip is left to play.
            _npcAnimator.SetInteger("State", -1);
        }
        else
        {
            // Any animator state not listed above is treated as an error, so new clips need a
            // branch here.
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }

        if (stateInfo.nameHash == UnityEngine.Animator.StringToHash(RUN_ANI_NAME) || stateInfo.nameHash == UnityEngine.Animator.StringToHash(START_ANI_NAME) ||  stateInfo.nameHash == UnityEngine.Animator.StringToHash(ACC_ANI_NAME))
        {
            // Retreat hits, flagged by TakeDamage, drive a separate animator bool from plain hits;
            // both are cleared on frames without a hit.
            if (_onHit)
            {
                if(_retreatHit)
                    _npcAnimator.SetBool("OnHitRetreat", true);
                else
                    _npcAnimator.SetBool("OnHit", true);
                _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA3);
            }
            else
            {
                _npcAnimator.SetBool("OnHit", false);
                _npcAnimator.SetBool("OnHitRetreat", false);
            }
            //眨眼
            if (_flapEyeLeftTime >= 0)
            {
                _flapEyeLeftTime -= Time.deltaTime;//眨眼剩余时间倒数
            }

            // The timer counts down only while it is not negative. When it crosses zero, a new
            // delay is drawn and the blink face is shown: with 0.01 s left and a 0.02 s frame, it
            // reaches -0.01 and resets.
            if (_flapEyeLeftTime < 0)
            {
                _flapEyeLeftTime = UnityEngine.Random.value * FlapEyeInterval;
                _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA2);//替换贴图
            }
        }

        //轮子转动动画
        if (stateInfo.nameHash == UnityEngine.Animator.StringToHash(ACC_ANI_NAME)) {
            // Both wheel bones turn about local Z by angle speed times frame time, using the
            // faster rate only while the accelerate clip plays. The bones are looked up by path,
            // so renaming them in the prefab breaks this.
            var f = _npcTransform.Find("WholeBody/FrontWheel/JWheelFront").localEulerAngles.z + Time.deltaTime * WHEEL_ACC_ANGLE_SPEED;
            var v3 = _npcTransform.Find("WholeBody/FrontWheel/JWheelFront").localEulerAngles;
            v3.z = f;
            _npcTransform.Find("WholeBody/FrontWheel/JWheelFront").localEulerAngles = v3;

            var f1 = _npcTransform.Find("WholeBody/BackWheel/JWheelBack").localEulerAngles.z + Time.deltaTime * WHEEL_ACC_ANGLE_SPEED;
            var v31 = _npcTransform.Find("WholeBody/BackWheel/JWheelBack").localEulerAngles;
            v31.z = f1;
            _npcTransform.Find("WholeBody/BackWheel/JWheelBack").localEulerAngles = v31;
        } else {
            var f = _npcTransform.Find("WholeBody/FrontWheel/JWheelFront").localEulerAngles.z + Time.deltaTime * WHEEL_ANGLE_SPEED;
            var v3 = _npcTransform.Find("WholeBody/FrontWheel/JWheelFront").localEulerAngles;
            v3.z = f;
            _npcTransform.Find("WholeBody/FrontWheel/JWheelFront").localEulerAngles = v3;

            var f1 = _npcTransform.Find("WholeBody/BackWheel/JWheelBack").localEulerAngles.z + Time.deltaTime * WHEEL_ANGLE_SPEED;
            var v31 = _npcTransform.Find("WholeBody/BackWheel/JWheelBack").localEulerAngles;
            v31.z = f1;
            _npcTransform.Find("WholeBody/BackWheel/JWheelBack").localEulerAngles = v31;
        }
    }

    /// <summary>
    /// 状态更新
    /// </summary>
	protected override void UpdateState()
    {
        var thisRef = this;
        var state = thisRef._currentState;
        if (state == STOP_STATE)
        {
            //原地待机，由朝向判断向后或者向前
            var destZRotation = !thisRef._initFaceLeft ? -thisRef._npcTransform.localScale.z : thisRef._npcTransform.localScale.z;
            {
                // Only X is written, taking its size from Z, which keeps the scale magnitude and
                // sets the facing sign.
                var v = thisRef._npcTransform.localScale;
                v.x = destZRotation;
                thisRef._npcTransform.localScale = v;
            }
            if (thisRef.HasAttackTarget())
            {
                // Warm-up starts when localScale.x is non-zero and the target is within
                // PatrolRange on X, or at once whatever the distance when the level design is a
                // LevelDesignV3B.
                if ((thisRef._npcTransform.localScale.x != 0) && (UnityEngine.Mathf.Abs(thisRef._attackTarget.GetPosition().x - thisRef._npcTransform.position.x) <= NPC_150_Data.PatrolRange || MonoBasicLevel.levelManager.GetLevelDesign() as LevelDesignV3B != null))
                {
                    thisRef._currentState = StateWarmUp;
                    thisRef._currentStateTimeLeft = STATE_TIME_INTERVAL[StateWarmUp];
                }
            }
        }
        else if (state == StateWarmUp)
        {
            //踮脚
            this.NPC_MovementV2();
            // Attacks keep being checked during warm-up, not only while running.
            this.Monster_AttackFunc();
            this._currentStateTimeLeft -= Time.deltaTime;
            // Warm-up ends on its timer. Run does not reset _currentStateTimeLeft, so dash sets
            // its own timer.
            if (this._currentStateTimeLeft <= 0)
            {
                this._currentState = RUN_STATE;
            }
        }
        else if (state == RUN_STATE)
        {
            //移动 不能出屏幕
            this._speedX = ((!this.IsFlipped() ? 1 : -1)) * this.GetCurrentSpeed();

            // The dash cooldown only counts down in the run state, so time spent dashing does not
            // shorten it.
            if (thisRef._accCDTimeLeft > 0) {
                thisRef._accCDTimeLeft -= Time.deltaTime;
            }

            this.NPC_MovementV2();
            this.Monster_AttackFunc();

            //小于距离范围后随机加速
            if (!this.IsBoss() && !this.IsFrozen())
            {
                if (this.HasAttackTarget())
                {
                    // A dash needs the target ahead: a flipped NPC needs it to the left, and an
                    // unflipped one needs it level with or to the right.
                    if (((this.IsFlipped() && this._attackTarget.GetPosition().x < this._npcTransform.position.x) ||
                        (!this.IsFlipped() && !(this._attackTarget.GetPosition().x < this._npcTransform.position.x)))) 
                    {
                        if (UnityEngine.Mathf.Abs(this._attackTarget.GetPosition().x - this._npcTransform.position.x) <= NPC_150_Data.ChaseRange) {
                            if (thisRef._accCDTimeLeft <= 0) {
                                thisRef._accCDTimeLeft = AccCooldown;
                                // Random.value is below 0.7 about 70% of the time, so a roll
                                // starts a dash roughly seven times in ten. The cooldown is reset
                                // above whether or not the roll succeeds, so the NPC rolls
                                // at most once every AccCooldown seconds (1.2 s) while the hero
                                // stays in range.
                                if (!(UnityEngine.Random.value >= 0.7f)) {
                                    thisRef._currentState = StateDash;
                                    thisRef._currentStateTimeLeft = STATE_TIME_INTERVAL[StateDash];
                                    // The animator gets the dash value at once, and the animation
                                    // update then leaves it in place while in the dash state.
                                    _npcAnimator.SetInteger("State", StateDash);
                                    if (!(_soundList[HornSoundIndex].isPlaying))
                                        PlaySound(HornSoundIndex);
                                }
                            }
                        }
                    }
                }
            }

            //检查是否超过攻击距离
            if (this.HasAttackTarget())
            {
                //面朝向
                if (!(UnityEngine.Mathf.Abs(this._attackTarget.GetPosition().x - this._npcTransform.position.x) < NPC_150_Data.ProjectileRange))
                {
                    // Facing and plane snapping only happen while the target is at least
                    // ProjectileRange away on X; closer in, the NPC keeps its heading and may
                    // drive past.
                    if (this._npcTransform.position.x <= this._attackTarget.GetPosition().x)
                    {
                        var destZRotation = -this._npcTransform.localScale.z;
                        {
                            var v = this._npcTransform.localScale;
                            v.x = destZRotation;
                            this._npcTransform.localScale = v;
                        }
                    }
                    else
                    {
                        var destZRotation = this._npcTransform.localScale.z;
                        {
                            var v = this._npcTransform.localScale;
                            v.x = destZRotation;
                            this._npcTransform.localScale = v;
                        }
                    }
                    //尝试自动切换到同一平面
                    if (!(this.IsBoss()))
                    {
                        {
                            // A non-boss jumps straight onto the target's Y and Z, so its X-only
                            // movement stays on the target's line.
                            var v = this._npcTransform.position;
                            v.y = this._attackTarget.GetPosition().y;
                            this._npcTransform.position = v;
                        }
                        {
                            var v = this._npcTransform.position;
                            v.z = this._attackTarget.GetPosition().z;
                            this._npcTransform.position = v;
                        }
                    }
                    else
                    {
                        // A boss picks a fresh random Z between the level's lower and upper bounds
                        // on each frame this branch runs.
                        float destPos = MonoBasicLevel.levelManager.GetLowerZ() + (UnityEngine.Random.value) * (MonoBasicLevel.levelManager.GetUpperZ() - MonoBasicLevel.levelManager.GetLowerZ());
                        {
                            var v = this._npcTransform.position;
                            v.z = destPos;
                            this._npcTransform.position = v;
                        }
                        // Y is derived from Z with the level's view tangent, keeping the boss on
                        // the ground plane as the camera sees it.
                        var destYPos = this._npcTransform.position.z * LevelConstants.FieldOfViewTangent;
                        {
                            var v = this._npcTransform.position;
                            v.y = destYPos;
                            this._npcTransform.position = v;
                        }
                    }
                }
            }
        }
        else if (state == StateDash)
        {
            //加速
            this.NPC_MovementV2();
            this.Monster_AttackFunc();
            this._currentStateTimeLeft -= Time.deltaTime;
            // When the timer set at dash start runs out, the NPC goes back to running; speed then
            // drops from 5 times to 1.1 times the base through the clamp in NPC_MovementV2.
            if (this._currentStateTimeLeft <= 0)
            {
                this._currentState = RUN_STATE;
            }
        }
        else if (state == DIE_STATE)
        {
            //死
            this.UpdateDie();
            // The die timer keeps counting down past zero; no state change happens here.
            this._currentStateTimeLeft -= Time.deltaTime;
            // The flasher starts once the remaining time falls to ShadowTotalBlur, and the
            // IsFlashing check keeps it from restarting on every later frame.
            if (this._currentStateTimeLeft <= NPCData.ShadowTotalBlur)
            {
                if (!(this._dieFlasher.IsFlashing()))
                    this._dieFlasher.Start(NPCData.ShadowSampleCount);
            }
            if (!(this.IsFrozen()))
            {
                this._npcAnimator.SetInteger("State", DIE_STATE);
                this._faceMgr.SwitchFace(CharacterFaceData.FaceOptionA4);
            }
            // The die render queue is applied on every die frame.
            this.SetAllSortingRenderQueue(DieFadeType);
        }
        else
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }

    /// <summary>
    /// 攻击
    /// </summary>
    protected virtual void Monster_AttackFunc()
    {
        // Bosses use a different set of interactable item types from normal NPCs.
        var interactiveConfigs = !IsBoss() ? EntityData.NORMAL_1_CAN_INTERACT_ITEM_TYPE_DEFAULT : EntityData.NORMAL_1_CAN_INTERACT_ITEM_TYPE_BOSS;

        //攻击CD
        if (this._attackCDTimeLeft > 0)
        {
            this._attackCDTimeLeft -= Time.deltaTime;
        }
        if (this._attackCDTimeLeft <= 0)
        {
            if (this.HasAttackTarget())
            {
                // Reach is a full 3D distance, not only X, so a target on another Z line is out of
                // reach.
                if ((UnityEngine.Vector3.Distance(this._attackTarget.GetPosition(), this._npcTransform.position) < VELOCITY_2_ATTACK))
                {
                    if (!(this.IsFrozen()))
                    {
                        // The cooldown is reset only when an attack actually fires, so a frozen
                        // NPC attacks as soon as it thaws.
                        this._attackCDTimeLeft = AttackCooldown;
                        InteractiveManager.InteractAllByTags(this, interactiveConfigs, new int[] { InteractiveManager.Tag01 });
                    }
                }
            }
        }
        // This interaction runs on every call, whatever the cooldown, range or frozen state.
        InteractiveManager.InteractAllByTags(this, new int[] { EntityData.NORMAL_1_CAN_INTERACT_ITEM_ATTACK_HIGH }, new int[] { InteractiveManager.Tag01 });
    }

    protected override void OnInitObjectProperty()
    {
        base.OnInitObjectProperty();
        // Without a target set elsewhere, the level's player becomes the target, which the state
        // and attack checks rely on.
        if (this._attackTarget == null)
            this._attackTarget = (Combat.IHitInfoProvider)MonoBasicLevel.levelManager.GetPlayer();
    }


    protected virtual void NPC_MovementV2()
    {
        // A disabled NPC keeps its speed value but does not move.
        if (this.IsDisabled())
            return;
        // If the speed sign disagrees with the facing, it is mirrored, so turning around keeps the
        // magnitude but reverses direction.
        if (this.IsFlipped() && _speedX > 0 || (!this.IsFlipped() && !(this._speedX >= 0)))
        {
            _speedX *= -1;
        }
        // Each frame adds speed times frame time in the facing direction, then damps by BurstDelay
        // times frame time: at 2.2 speed and 0.02 s, 2.2 becomes 2.244 before damping.
        if (this.IsFlipped())
        {
            _speedX -= GetCurrentSpeed() * Time.deltaTime;
            _speedX *= 1 - NPCData.BurstDelay * Time.deltaTime;
        }
        else
        {
            _speedX += GetCurrentSpeed() * Time.deltaTime;
            _speedX *= 1 - NPCData.BurstDelay * Time.deltaTime;
        }
        // The magnitude is clamped to the state's speed with the sign kept, so dropping from dash
        // to run cuts the speed at once.
        if (!(UnityEngine.Mathf.Abs(this._speedX) <= this.GetCurrentSpeed()))
        {
            _speedX = this.GetCurrentSpeed() * UnityEngine.Mathf.Sign(_speedX);
        }
        // The step shrinks with slowing: with a speed rate of 0.5 and a slow weight of 1, the
        // factor is 1 - 0.5 * 1 = 0.5; with a slow weight of 0 it is 1.
        var xDistance = (this._speedX * Time.deltaTime) * (1 - (1 - this.GetSpeedRate()) * this.GetSlowWeight()) * (1 - SHEEP_SLOW_RATIO);

        {
            var v = this._npcTransform.position;
            v.x = this._npcTransform.position.x + xDistance;
            this._npcTransform.position = v;
        }
        //第一步、尝试X，碰撞则恢复
        if (!(CollisionManager.FindFirstHit(this, new int[]{ EntityData.CM_HEROID }, CollisionManager.HeightCheck) == null))
        {
            // If the new X overlaps the hero, the move is undone, so the NPC stops at the hero
            // rather than passing through.
            var v = this._npcTransform.position;
            v.x = this._npcTransform.position.x - xDistance;
            this._npcTransform.position = v;
        }
    }

    public override void TakeDamage(int attackValue, float hurtAngle)
    {
        // Hits are ignored once HP is empty.
        if (this._HP.IsEmpty())
            return;

        // The hit is scaled by the product of the retreat ratios, shield and per-level resistance,
        // then truncated by the int cast: 10 times 0.35 gives 3.
        attackValue = (int)(attackValue * (STRONG_RETREAT_RATIO * HARD_SKIN_RETREAT_RATIO * NPC_150_Data.MaxShield * NPCData.GetRetreatResistance(MonoBasicLevel.levelManager.GetDesignLevelIndex(), this.GetNpcType())));

        if (this._currentState != DIE_STATE)
        {
            // The first hit clears the flag before StartRun, so later hits don't call it again.
            if (this.BECOMENATRIUM_WHENATK)
            {
                this.BECOMENATRIUM_WHENATK = false;
                StartRun();
            }

            // The retreat is added along hurtAngle in radians: 10 at angle 0 adds 10 on X, and 10
            // at π/2 adds 10 on Z. Repeated hits add up.
            this._retreatDistanceX += attackValue * UnityEngine.Mathf.Cos(hurtAngle);
            this._retreatDistanceZ += attackValue * UnityEngine.Mathf.Sin(hurtAngle);
            this._retreatHit = true;
        }
    }

    public virtual bool CanBeFrozen()
    {
        // Always false for this NPC.
        return false;
    }
    protected override void HandleDeath(bool throughAchievement, bool isLittlePigHit)
    {
        // The death particle is added at the current position before the base death handling runs.
        MonoBasicLevel.levelManager.GetParticleManager().AddPlayerDie(this._npcTransform.position);
        base.HandleDeath(throughAchievement, isLittlePigHit);
    }

    public virtual float GetAttackAngle(UnityEngine.Vector3 position)
    {
        // The Z offset is pushed 50 away from zero before Atan2, so the angle always has a Z part.
        // With dz 0 and dx 50 it gives atan2(-50, 50) = -π/4, and with dz 10 and dx 0 it gives
        // atan2(60, 0) = π/2. The result is in radians, the unit TakeDamage passes to Cos and Sin.
        var angle = position.z - this._npcTransform.position.z <= 0 ? UnityEngine.Mathf.Atan2(position.z - this._npcTransform.position.z - 50, position.x - this._npcTransform.position.x) : UnityEngine.Mathf.Atan2(position.z - this._npcTransform.position.z + 50, position.x - this._npcTransform.position.x);
        return angle;
    }

    public virtual float GetRetreatDistance(UnityEngine.Vector3 position)
    {
        // Dashing NPCs are pushed back farther: with RETREAT_DISTANCE 10, this gives 12 while
        // dashing and 7 in any other state.
        float retreatDistance = (this._currentState != StateDash ? RETREAT_DISTANCE * 0.7f : RETREAT_DISTANCE * 1.2f);
        return retreatDistance;
    }


}
