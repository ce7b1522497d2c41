/*
 * Drives an enemy that either rushes in for a close swing or fires an arrow from range, run as a
 * per-frame state machine over born, run, short-range, long-range and die states. UpdateState
 * advances timers, moves the NPC and picks transitions. __n7a53cc5deb60512f3dacacc7 reads the same
 * _currentState and turns it into clips, face changes and timed sounds. Flags such as
 * _onLongRangeAttacking and _onLeaveLongRangeAttacking are set on the logic side and read on the
 * animation side. ResetState seeds the cooldown, the blink timer and the cached render queue that
 * the updates later use.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
//前攻 远攻
public class ArcherNpc : BaseNPC
{

    protected int NPC_TYPE;
    protected string RUN_ANI;
    protected string HIT_ANI;
    protected string SHORT_RANGE_ATTACK_ANI;
    protected string LONG_RANGE_ATTACK_ANI;
    protected string AFTER_LONG_RANGE_ATTACK_ANI;
    protected string DIE_ANI;
    protected string BORN_ANI;

    /// <summary>
    /// Seconds until the next OnAttack during a close swing; it is refilled from
    /// SHORT_RANGE_ATTACK_FREEZING_TIME each time it runs out.
    /// </summary>
    protected float _shortRangeAttackTimeLeft;
    /// <summary>
    /// False while the NPC is still rushing toward the target inside the short-range state; true
    /// once it is within the NEAR radius and BeginAttack has been called.
    /// </summary>
    protected bool _isShortRangeAttacking;
    /// <summary>
    /// Only counts down inside CanStartLongRangeAttack, so it runs only in run state, within
    /// LongRangeAttackMaxDistance, and when no short-range start took priority. A shot may begin
    /// once it reaches zero.
    /// </summary>
    protected float _longRangeAttackCDTimeLeft;
    protected bool _onLongRangeAttacking;//正在射箭，播完了，才算真的远射完了，否则一射完就跑远了，不好看
    /// <summary>
    /// Set when a shot ends. The run branch of the animation code plays the after-shot clip while
    /// this stays set, and ResetAttackFlags clears it.
    /// </summary>
    protected bool _onLeaveLongRangeAttacking;
    /// <summary>
    /// Limits each long-range attack to one arrow; it is cleared on that attack's first frame.
    /// </summary>
    protected bool _arrowShooted;

    /// <summary>
    /// The close swing shares ATTACK_STATE's value. Both state chains test it before
    /// LongRangeAttackState.
    /// </summary>
    [NonSerialized]
    protected static int ShortRangeAttackState = ATTACK_STATE;
    [NonSerialized]
    protected static int LongRangeAttackState = 5;
    /// <summary>
    /// Index into _soundList for the first bow sound; it pairs with FirstAttackSoundTime, the
    /// offset in seconds into the looping long-range clip. The second pair works the same way.
    /// </summary>
    [NonSerialized]
    protected static int FirstAttackSoundIndex = 4;
    [NonSerialized]
    protected static float FirstAttackSoundTime = 0.5f;
    [NonSerialized]
    protected static int SecondAttackSoundIndex = 5;
    [NonSerialized]
    protected static float SecondAttackSoundTime = 1.45f;
    /// <summary>
    /// Upper bound, in seconds, of the random wait between blinks.
    /// </summary>
    [NonSerialized]
    protected static float FlapEyeMaxInterval = 5;
    /// <summary>
    /// Render queue of the first material on the first child Renderer, captured on reset and
    /// written back when the born state ends.
    /// </summary>
    protected int _defaultRenderQueue;

    /// <summary>
    /// Seconds between OnAttack calls while the close swing lasts.
    /// </summary>
    protected float SHORT_RANGE_ATTACK_FREEZING_TIME;
    /// <summary>
    /// 从击打范围开始挥击，此时应改变为攻击动作，从该范围开始计时并且一直判定是否伤害，判定击打
    /// </summary>
    protected float RUSH_SHORT_RANGE_ATTACK_RADIUS;
    /// <summary>
    /// 为了让人看起开始挥击击打的范围，如果为0则看起来是不合理的
    /// 从该范围开始挥击，改变动作为攻击动作
    /// </summary>
    protected float NEAR_SHORT_RANGE_ATTACK_RADIUS;
    /// <summary>
    /// 只有超出该距离时才停止挥击动作
    /// </summary>
    protected float FAR_SHORT_RANGE_ATTACK_RADIUS;
    /// <summary>
    /// Multiplies z offsets before the short-range distance checks, so the swing area is stretched
    /// or squashed along z relative to x.
    /// </summary>
    protected float SHORT_RANGE_ATTACK_RANGE_Z_RATIO;
    /// <summary>
    /// 近攻范围总是大概向前挥击，因此特殊化处理，此时与前攻NPC不同，不计时只看范围
    /// </summary>
    protected float RUSH_TO_SHORT_RANGE_ATTACK_SPEED;
    /// <summary>
    /// Damage sent in BuildAttackData; ScaleAttackPower multiplies it.
    /// </summary>
    public float SHORT_RANGE_ATTACK_VALUE;


    [NonSerialized]
    protected static float LongRangeAttackCooldown;
    /// <summary>
    /// Fraction of the long-range state's duration that passes before the arrow is released.
    /// </summary>
    [NonSerialized]
    protected static float ArrowShootTimeRatio;
    [NonSerialized]
    public static float ArrowSpeedY;
    protected float _arrowSpeedY = ArrowSpeedY;//this archer's own copy, set before the base constructor scales it
    [NonSerialized]
    protected static float ArrowSpeedX;
    [NonSerialized]
    protected static float LongRangeAttackMaxDistance;
    protected float _flapEyeLeftTime;

    /// <summary>
    /// Hands every argument to BaseNPC, then builds the clip names from ClipPrefix. The animation
    /// component must hold clips with those names, or the indexer lookups in ConfigureAnimations
    /// get null.
    /// </summary>
    public ArcherNpc(GameObject mod, int id, int maxHP, bool interval, int score,
                   List<int> basicSoulsStar, List<int> normalSoulsStar, List<int> hardSoulsStar, List<int> hardestSoulsStar, List<int> resistMagicHardLevels,
                   bool notDieDramatically, bool canBeKilledByKnife, int lowestLevel) :
        base(mod, id, maxHP, interval, score,
              basicSoulsStar, normalSoulsStar, hardSoulsStar, hardestSoulsStar, resistMagicHardLevels,
              notDieDramatically, canBeKilledByKnife, lowestLevel)
    {
        // Clip names follow the model: stem + action.
        RUN_ANI = ClipPrefix() + "Run";
        HIT_ANI = ClipPrefix() + "Hit";
        SHORT_RANGE_ATTACK_ANI = ClipPrefix() + "ShortRangeAttack";
        LONG_RANGE_ATTACK_ANI = ClipPrefix() + "LongRangeAttack";
        AFTER_LONG_RANGE_ATTACK_ANI = ClipPrefix() + "AfterLongRangeAttack";
        DIE_ANI = ClipPrefix() + "Die";
        BORN_ANI = ClipPrefix() + "Born";
    }

    //[base]
    public override void ConfigureAnimations()
    {
        // Loop is the default; clips that must end or hold their last frame override it below.
        _npcAnimation.wrapMode = WrapMode.Loop;
        // The run clip speed follows move speed. If MAX_NORMAL_MOVE_SPEED is twice
        // NPC_BASE_RUN_SPEED, the clip plays at 2, and slowing multiplies that by
        // SLOW_SPEED_RATIO.
        _npcAnimation[RUN_ANI].speed = MAX_NORMAL_MOVE_SPEED / NPC_BASE_RUN_SPEED * (IsSlowed() ? SLOW_SPEED_RATIO : 1);

        // On its own layer with additive blending, the hit clip plays on top of the run clip
        // instead of replacing it.
        _npcAnimation[HIT_ANI].layer = (int)AnimLayer.Hit;
        _npcAnimation[HIT_ANI].blendMode = AnimationBlendMode.Additive;
        _npcAnimation[HIT_ANI].weight = 1;
        _npcAnimation[HIT_ANI].wrapMode = WrapMode.Once;//关掉循环
        _npcAnimation[HIT_ANI].speed = 1;

        // Death plays a little faster and clamps, holding the final pose.
        _npcAnimation[DIE_ANI].speed = 1.2f;
        _npcAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;

        // The after-shot clip is overlaid the same way as the hit clip, once per play.
        _npcAnimation[AFTER_LONG_RANGE_ATTACK_ANI].layer = (int)AnimLayer.Hit;
        _npcAnimation[AFTER_LONG_RANGE_ATTACK_ANI].blendMode = AnimationBlendMode.Additive;
        _npcAnimation[AFTER_LONG_RANGE_ATTACK_ANI].weight = 1;
        _npcAnimation[AFTER_LONG_RANGE_ATTACK_ANI].wrapMode = WrapMode.Once;//关掉循环

        // The born clip clamps so its last pose holds until the state switches to run.
        _npcAnimation[BORN_ANI].wrapMode = WrapMode.ClampForever;
    }

    protected override void ResetState(bool isBorn)
    {
        _speedX = 0;
        _speedZ = 0;
        // Reapplying clip settings also refreshes the run speed for the current slow state.
        ConfigureAnimations();
        //<--短距离攻击相关
        _shortRangeAttackTimeLeft = 0;
        _isShortRangeAttacking = false;
        //-->远距离攻击CD
        _longRangeAttackCDTimeLeft = LongRangeAttackCooldown;
        _onLongRangeAttacking = false;
        _onLeaveLongRangeAttacking = false;
        _arrowShooted = false;
        //<--闪烁
        _defaultRenderQueue = ((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue;
        //<--击退
        _retreatDistanceX = 0;
        _retreatDistanceZ = 0;
        // When isBorn is false the born sequence runs first, with its timer and effect; when it is
        // true the NPC goes straight to running.
        if (!isBorn)
        {
            _currentState = BORN_STATE;
            _currentStateTimeLeft = STATE_TIME_INTERVAL[BORN_STATE];
            PlayBornEffect();
        }
        else
        {
            _currentState = RUN_STATE;
        }
        // A random start spreads blinks so NPCs reset together do not blink in step.
        _flapEyeLeftTime = UnityEngine.Random.value * FlapEyeMaxInterval;
    }
    /// <summary>
    /// Maps the state to animation each frame. Run state also drives blinking, the hit overlay and
    /// the after-shot overlay, and long-range state triggers bow sounds at fixed clip offsets.
    /// </summary>
    protected override void __n7a53cc5deb60512f3dacacc7()
    {
        int currentState = _currentState;
        if (currentState == BORN_STATE)
        {
            _npcAnimation.CrossFade(BORN_ANI);
        }
        else if (currentState == RUN_STATE)
        {
            // CrossFade to the clip already playing is repeated every frame; only a change of
            // state changes what is shown.
            _npcAnimation.CrossFade(RUN_ANI);

            // The blink timer only ticks in run state, so blinks pause during attacks.
            if (_flapEyeLeftTime >= 0) _flapEyeLeftTime -= Time.deltaTime;

            if (_onHit == true)
            {
                // Plays the hit overlay on every call while _onHit is set.
                bool isPlaySucceed = _npcAnimation.Play(HIT_ANI);
                _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA3);
            }
            // Once the timer passes zero, it is rerolled and the blink face is shown.
            if (_flapEyeLeftTime < 0)
            {
                _flapEyeLeftTime = UnityEngine.Random.value * FlapEyeMaxInterval;
                _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA2);
            }
            if (_onLeaveLongRangeAttacking)
            {
                bool isPlaySucceed = _npcAnimation.Play(AFTER_LONG_RANGE_ATTACK_ANI);
                // While the flag stays set the clip is restarted and pinned to 0.02 s on every
                // call; ResetAttackFlags clears the flag.
                _npcAnimation[AFTER_LONG_RANGE_ATTACK_ANI].time = 0.02f;

            }
        }
        else if (currentState == ShortRangeAttackState)
        {
            // One cross-fade covers both the rush and swing phases of the short-range state.
            _npcAnimation.CrossFade(SHORT_RANGE_ATTACK_ANI, 0.1f);
        }
        else if (currentState == LongRangeAttackState)
        {
            // Only fades in while the flag is set; UpdateLongRangeAttack sets it on the attack's
            // first frame.
            if (_onLongRangeAttacking)
            {
                _npcAnimation.CrossFade(LONG_RANGE_ATTACK_ANI, 0.1f);
            }
            // Wraps the looping clip time into a single pass. Example: time 5.0 with length 2.0
            // gives iterTime 2 and curTime 1.0.
            int iterTime = (int)(_npcAnimation[LONG_RANGE_ATTACK_ANI].time / _npcAnimation[LONG_RANGE_ATTACK_ANI].length);
            float curTime = _npcAnimation[LONG_RANGE_ATTACK_ANI].time - _npcAnimation[LONG_RANGE_ATTACK_ANI].length * iterTime;
            // Each sound has a 0.1 s window. The isPlaying check keeps consecutive frames inside
            // that window from starting it again.
            if (curTime > FirstAttackSoundTime && curTime < FirstAttackSoundTime + 0.1f)
            {
                if (!_soundList[FirstAttackSoundIndex].isPlaying)
                {
                    // Stunned, frozen or sheep-transformed archers stay silent.
                    if (!IsStunned() &&
                        !IsFrozen() &&
                        !HasSheepBuff())
                        PlaySound(FirstAttackSoundIndex);
                }
            }
            if (curTime > SecondAttackSoundTime && curTime < SecondAttackSoundTime + 0.1f)
            {
                if (!_soundList[SecondAttackSoundIndex].isPlaying)
                {
                    if (!IsStunned() &&
                        !IsFrozen() &&
                        !HasSheepBuff())
                        PlaySound(SecondAttackSoundIndex);
                }
            }
        }
        else if (currentState == DIE_STATE)
        {
            if (!IsFrozen())
            {
                // The field itself is overwritten, so the fixed clip name stays in use for this
                // object from then on.
                if (_notDieDramatically) DIE_ANI = "NPC_10Die_2";
                bool isPlaySucceed = _npcAnimation.Play(DIE_ANI);
                _faceMgr.SwitchFace(CharacterFaceData.FaceOptionA4);
            }
        }
        else
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }
    /// <summary>
    /// Advances the state machine each frame. Run state is the hub: it moves the NPC and is the
    /// only place attacks start, and every attack path and TakeDamage return to it.
    /// </summary>
    protected override void UpdateState()
    {
        int currentState = _currentState;
        if (currentState == BORN_STATE)
        {
            // The timer equals its start value only on the first born frame, so the sound plays
            // once.
            if (_currentStateTimeLeft == STATE_TIME_INTERVAL[BORN_STATE])
            {
                PlaySound(BORN_SOUND_INDEX);
            }
            _currentStateTimeLeft -= Time.deltaTime;
            if (_currentStateTimeLeft <= 0)
            {
                ((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue = _defaultRenderQueue;
                // The render queue cached in ResetState is restored first, so the born look does
                // not carry into running.
                _currentState = RUN_STATE;
            }
        }
        else if (currentState == RUN_STATE)
        {
            // Pending knockback is applied before steering toward the target.
            UpdateRetreat();
            MoveTowardTarget();
            // Blinded or sheep-transformed archers keep moving but never start an attack.
            if (!IsBlinded() &&
                !HasSheepBuff())
            {
                // Short range is checked first; the long-range check, and with it the cooldown
                // countdown, only runs when no swing starts.
                if (CanStartShortRangeAttack())
                {
                    _currentState = ShortRangeAttackState;
                    _currentStateTimeLeft = STATE_TIME_INTERVAL[ShortRangeAttackState];
                }
                else if (CanStartLongRangeAttack())
                {
                    // Skips the shot only when the target is flourite and its class is
                    // EntityType_Fourite; otherwise the long-range state begins.
                    if (!IsTargetFlourite() || !EntityClassifier.IsOfClass((_attackTarget as Combat.IAttackerUnit).GetClass(), EntityData.EntityType_Fourite))
                    {
                        _currentState = LongRangeAttackState;
                        _currentStateTimeLeft = STATE_TIME_INTERVAL[LongRangeAttackState];
                    }
                }
            }
        }
        else if (currentState == ShortRangeAttackState)
        {
            // This state has no timer of its own; it ends only when the target moves past the FAR
            // radius or something else changes _currentState.
            UpdateShortRangeAttack();
        }
        else if (currentState == LongRangeAttackState)
        {
            UpdateLongRangeAttack();
        }
        else if (currentState == DIE_STATE)
        {
            // After death, the flasher starts once the remaining time drops to ShadowTotalBlur;
            // IsFlashing stops it restarting on later frames.
            UpdateDie();
            _currentStateTimeLeft -= Time.deltaTime;
            if (_currentStateTimeLeft <= NPCData.ShadowTotalBlur)
            {
                if (!_dieFlasher.IsFlashing())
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
    /// <summary>
    /// Uses the z-scaled distance. Example: dx 30 and raw dz 80 with ratio 0.5 give dz 40 and
    /// distance 50. With a RUSH radius of 40 and a target radius of 15, 50 &lt; 55, so a swing
    /// starts.
    /// </summary>
    protected virtual bool CanStartShortRangeAttack()
    {
        if (IsTargetPlayer())
        {
            Vector3 targetPosition = _attackTarget.GetPosition();
            float dx = targetPosition.x - _npcTransform.position.x;
            float dz = (targetPosition.z - _npcTransform.position.z) * SHORT_RANGE_ATTACK_RANGE_Z_RATIO;//将z坐标从25度的世界坐标转换为平常坐标
            float distance = Mathf.Sqrt(dx * dx + dz * dz);
            // The target's radius widens every short-range radius by the same amount.
            if (distance < RUSH_SHORT_RANGE_ATTACK_RADIUS + _attackTarget.GetRadius())//开始计时
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Runs in two phases: a rush toward the target until it is inside the NEAR radius, then a
    /// timed swing until it moves past the FAR radius.
    /// </summary>
    protected virtual void UpdateShortRangeAttack()
    {
        if (!IsTargetPlayer()) return;
        Vector3 targetPosition = _attackTarget.GetPosition();
        if (_isShortRangeAttacking == true)//【正在近距离攻击】
        {
            float targetDirectionX = targetPosition.x - _npcTransform.position.x;
            if (targetDirectionX > 0)//有时目标跑到远射击比较远的地方突然转弯，如果缩放不对应朝向则NPC朝远处向前射击；只有范围突变且局域化的转弯，目标被迂回不可能有这样的效果
            {
                if (_npcTransform.localScale.x > 0)//朝向和Local缩放不对应-->转弯
                {
                    // A positive x scale faces toward negative x, matching the -ArrowSpeedX shot
                    // below. The new x scale is built from the z scale with the needed sign.
                    float tmpLocalX = -_npcTransform.localScale.z;
                    Vector3 tmpLocalScale = _npcTransform.localScale;
                    _npcTransform.localScale = tmpLocalScale = new Vector3(tmpLocalX,
                                                                            tmpLocalScale.y,
                                                                            tmpLocalScale.z);
                }
            }
            if (targetDirectionX < 0)
            {
                if (_npcTransform.localScale.x < 0)
                {
                    float tmpLocalX = _npcTransform.localScale.z;
                    Vector3 tmpLocalScale = _npcTransform.localScale;
                    _npcTransform.localScale = tmpLocalScale = new Vector3(tmpLocalX,
                                                                            tmpLocalScale.y,
                                                                            tmpLocalScale.z);
                }
            }

            _shortRangeAttackTimeLeft -= Time.deltaTime;
            // The timer is filled at BeginAttack, so the first OnAttack comes one full
            // SHORT_RANGE_ATTACK_FREEZING_TIME after the swing starts, then repeats at that
            // interval.
            if (_shortRangeAttackTimeLeft <= 0)//【攻击时间为0，则判断击打范围】
            {
                _shortRangeAttackTimeLeft = SHORT_RANGE_ATTACK_FREEZING_TIME;
                OnAttack();
                if (!_soundList[SWEEP_SOUND_INDEX].isPlaying) PlaySound(SWEEP_SOUND_INDEX);
            }
            // Exit uses the FAR radius, while entry uses the NEAR radius. When FAR is larger, a
            // target hovering at the edge does not make the swing toggle every frame.
            if (!IsTargetPlayer() ||
                Vector2.Distance(new Vector2(0, 0), new Vector2(targetPosition.x - _npcTransform.position.x, (targetPosition.z - _npcTransform.position.z) * SHORT_RANGE_ATTACK_RANGE_Z_RATIO)) > FAR_SHORT_RANGE_ATTACK_RADIUS + _attackTarget.GetRadius())//远距离转换为前行状态，判断是否远离了目标
            {
                _isShortRangeAttacking = false;
                _shortRangeAttackTimeLeft = 0;
                StopAttack();
                _currentState = RUN_STATE;
                _currentStateTimeLeft = STATE_TIME_INTERVAL[RUN_STATE];
                // Leaving the swing refills the long-range cooldown, so the archer cannot shoot
                // the moment the target steps back.
                _longRangeAttackCDTimeLeft = LongRangeAttackCooldown;
            }
        }
        else//移动逼近目标--一两步就行了
        {
            float dx = targetPosition.x - _npcTransform.position.x;
            float dz = targetPosition.z - _npcTransform.position.z;
            // The direction uses the raw z offset, unlike the scaled offset in the distance
            // checks. A zero offset normalizes to zero, so the NPC does not move.
            Vector2 direction = new Vector2((dx), (dz));
            float movx = direction.normalized.x * RUSH_TO_SHORT_RANGE_ATTACK_SPEED * Time.deltaTime;
            float movz = direction.normalized.y * RUSH_TO_SHORT_RANGE_ATTACK_SPEED * Time.deltaTime;
            // Height is derived from the new z through FieldOfViewTangent rather than kept from
            // the old position.
            _npcTransform.position = new Vector3(_npcTransform.position.x + movx,
                                                    (_npcTransform.position.z+movz) * LevelConstants.FieldOfViewTangent,
                                                    _npcTransform.position.z+movz);
            // Once inside the NEAR radius plus the target's radius, the swing starts with a full
            // timer.
            if (Vector2.Distance(new Vector2(0, 0), new Vector2(targetPosition.x - _npcTransform.position.x, (targetPosition.z - _npcTransform.position.z) * SHORT_RANGE_ATTACK_RANGE_Z_RATIO)) < NEAR_SHORT_RANGE_ATTACK_RADIUS + _attackTarget.GetRadius())//逼进范围
            {
                _isShortRangeAttacking = true;
                _shortRangeAttackTimeLeft = SHORT_RANGE_ATTACK_FREEZING_TIME;
                BeginAttack();
            }
        }
    }


    protected virtual void MoveTowardTarget()
    {
        if (IsFrozen()) return;
        // Defaults to the NPC's own position, so an NPC with neither a player nor a flourite
        // target stays in place.
        Vector3 targetPosition = _npcTransform.position;
        if (IsTargetPlayer())
        {
            targetPosition = _attackTarget.GetPosition();
        }
        else if (IsTargetFlourite())
        {
            targetPosition = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
        }
        // The sheep offset wins over the blind offset, and both replace any target position.
        if (HasSheepBuff())
        {
            targetPosition = _npcTransform.position + _sheepPosition;
        }
        else if (IsBlinded())
        {
            targetPosition = _npcTransform.position + _blindPosition;
        }
        CollisionManager.MoveNpcTowards(this, targetPosition);
    }
    protected override void InterruptAttacking(bool force, bool silent)
    {
        // The short-range flag is cleared here before the base class handles the rest.
        if (_isShortRangeAttacking)
        {
            _isShortRangeAttacking = false;
            StopAttack();
        }
        base.InterruptAttacking(force, silent);
    }
    protected override void ApplyHit(bool isKnife, float retreatAngle, int tmpSlowSpeed, int slowSpeedRatio, int sheepSpeed, int sheepSpeedRatio, int blindSpeed, BasicPlayer attackTarget)
    {
        // A dead NPC ignores further hits.
        if (_HP.IsEmpty()) return;

        base.ApplyHit(isKnife, retreatAngle, tmpSlowSpeed, slowSpeedRatio, sheepSpeed, sheepSpeedRatio, blindSpeed, attackTarget);

        // Restores the normal hit clip speed after TakeDamage slowed it to 0.3.
        _npcAnimation[HIT_ANI].speed = 1;
    }
    protected virtual bool CanStartLongRangeAttack()
    {
        if (IsTargetPlayer())
        {
            Vector3 targetPosition = _attackTarget.GetPosition();
            float dx = targetPosition.x - _npcTransform.position.x;
            float dz = targetPosition.z - _npcTransform.position.z;

            // Unlike the short-range check, this distance uses the unscaled z offset.
            float rawTargetDistance = Mathf.Sqrt(dx * dx + dz * dz);
            if (rawTargetDistance <= LongRangeAttackMaxDistance)
            {
                // The cooldown only counts down on frames when this is called and the target is in
                // range.
                if (_longRangeAttackCDTimeLeft > 0)
                {
                    _longRangeAttackCDTimeLeft -= Time.deltaTime;
                }
                if (_longRangeAttackCDTimeLeft <= 0)
                {
                    return true;
                }
            }
        }
        return false;
    }
    protected virtual void UpdateLongRangeAttack()
    {
        if (!IsTargetPlayer()) return;
        Vector3 targetPosition = _attackTarget.GetPosition();
        // The timer equals the value UpdateState set only on the first frame, which arms the flags
        // for this shot.
        if (_currentStateTimeLeft == STATE_TIME_INTERVAL[LongRangeAttackState])
        {
            _onLongRangeAttacking = true;
            _arrowShooted = false;

        }
        _currentStateTimeLeft -= Time.deltaTime;
        // The arrow fires when the remaining time drops below this. Example: an interval of 2 s
        // and a ratio of 0.6 give 0.8 s, so the shot comes 1.2 s in.
        float arrowShootTimeLeft = STATE_TIME_INTERVAL[LongRangeAttackState] * (1 - ArrowShootTimeRatio);
        if (_currentStateTimeLeft < arrowShootTimeLeft)
        {
            if (!_arrowShooted)
            {
                _arrowShooted = true;
                // The facing from localScale picks the arrow's x direction; position is truncated
                // to int for CreateArrow.
                if (_npcTransform.localScale.x > 0)
                {
                    Arrow arrow = MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateArrow((int)(_npcTransform.position.x), (int)(_npcTransform.position.z),
                        -ArrowSpeedX, _arrowSpeedY,
                        RETREAT_DISTANCE, this, _runtimeID);
                }
                else
                {
                    Arrow arrow = MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateArrow((int)(_npcTransform.position.x), (int)(_npcTransform.position.z),
                        ArrowSpeedX, _arrowSpeedY,
                        RETREAT_DISTANCE, this, _runtimeID);
                }
            }
        }
        // The state ends by refilling the cooldown and raising the after-shot flag for the
        // animation side.
        if (_currentStateTimeLeft <= 0)
        {
            _currentState = RUN_STATE;
            _currentStateTimeLeft = STATE_TIME_INTERVAL[RUN_STATE];
            _longRangeAttackCDTimeLeft = LongRangeAttackCooldown;
            _onLeaveLongRangeAttacking = true;
        }
    }
    public override void ResetAttackFlags()
    {
        base.ResetAttackFlags();
        // Clears both long-range animation flags; _onLongRangeAttacking otherwise stays set after
        // the state ends.
        _onLongRangeAttacking = false;
        _onLeaveLongRangeAttacking = false;
    }


    //[virtual]
    public override void TakeDamage(int retreatDistance, float retreatAngle)
    {
        if (_HP.IsEmpty()) return;

        // The push is scaled by the combined ratios and truncated. Example: 100 with a product of
        // 0.45 becomes 45.
        retreatDistance = (int)(retreatDistance * (STRONG_RETREAT_RATIO * HARD_SKIN_RETREAT_RATIO * NPCData.GetRetreatResistance(MonoBasicLevel.levelManager.GetDesignLevelIndex(), GetNPCID())));
        if (_currentState != DIE_STATE)
        {
            // Any hit while alive forces run state, cutting off a swing or a shot in progress.
            // _arrowShooted is re-armed on the next shot's first frame.
            _currentState = RUN_STATE;
            if (_isShortRangeAttacking)
            {
                _isShortRangeAttacking = false;
                StopAttack();
            }
            // A partly counted cooldown is kept; only a finished one is refilled.
            if (_longRangeAttackCDTimeLeft <= 0) _longRangeAttackCDTimeLeft = LongRangeAttackCooldown;

            // Knockback accumulates across hits until UpdateRetreat consumes it.
            _retreatDistanceX += retreatDistance * Mathf.Cos(retreatAngle);
            _retreatDistanceZ += retreatDistance * Mathf.Sin(retreatAngle);

            // Slows the hit clip to fit the knockback; ApplyHit sets it back to 1.
            _npcAnimation[HIT_ANI].speed = 0.3f;
        }
    }
    public override void StopAttack()
    {
        // During long-range state the base StopAttack is skipped. TakeDamage switches to run
        // first, so its call still reaches the base.
        if (_currentState != LongRangeAttackState)
        {
            base.StopAttack();
        }
    }
    public virtual float GetShortRangeZRatio()
    {
        return SHORT_RANGE_ATTACK_RANGE_Z_RATIO;
    }
    public virtual int GetAttackRange()
    {
        // Adds the target's radius only for a player target, and truncates to int.
        return (int)(FAR_SHORT_RANGE_ATTACK_RADIUS + (IsTargetPlayer() ? _attackTarget.GetRadius() : 0));
    }
    public override AttackData BuildAttackData(Combat.IAttackerUnit attackTarget)
    {
        Vector3 targetPosition = attackTarget.GetPosition();
        // The angle runs from the NPC to the target, in radians, from unscaled x and z offsets.
        return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(),
                                                                    SHORT_RANGE_ATTACK_VALUE,
                                                                    IsPlayer(),
                                                                    true,
                                                                    RETREAT_DISTANCE,
                                                                    Mathf.Atan2(targetPosition.z - _npcTransform.position.z, targetPosition.x - _npcTransform.position.x),
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    1));
    }
    public override void ScaleAttackPower(float hpMultiples, float attackMultiples)
    {
        base.ScaleAttackPower(hpMultiples, attackMultiples);
        // Each call multiplies again, so repeated calls compound.
        SHORT_RANGE_ATTACK_VALUE *= attackMultiples;
        // The arrow's attack value grows with attack power, for this archer alone.
        _arrowSpeedY *= attackMultiples;
    }
}
