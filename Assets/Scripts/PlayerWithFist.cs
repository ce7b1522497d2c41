/*
 * A fist melee attack state for a player: it loads its timings and ranges from the weapon tables
 * and drives one swing per cooldown. Each frame UpdateState calls UpdateAttack, then
 * UpdateAnimation. UpdateAttack starts a swing when the controller counter allows it. After a
 * trigger delay it resolves hits in a ring in front of the player, and GetAttackInfo supplies the
 * damage for each target. A freeze timer set by each swing holds the player in standby.
 * SetCooldown rescales the cooldown, the animation speed and the later freeze and trigger delays
 * against the cooldown stored at construction.
 */
using Combat;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fist state that also serves as the attack source (IAttackInfo) for hits resolved during its
/// swings.
/// </summary>
[Serializable]
public class PlayerWithFist : BasePlayerState, IAttackInfo
{
    /// <summary>
    /// The fist uses the weapon tables' row FistWeaponID, the first near weapon's (the tables have
    /// no row 0); weaponControlID is the slot of the
    /// weapon it stands in for (SetWeaponControlId changes it on every switch).
    /// </summary>
    public PlayerWithFist(Animation animation, Transform transform, BasicPlayer player, GameObject gunObject, int weaponControlID, int weaponLevel, int weaponStar) : base(animation, transform, player, weaponControlID, weaponLevel, weaponStar, FistWeaponID, new int[0], new int[0])
    {
        STANDBY_ANI = WeaponGeneralLogicV2.StandbyAnimations[FistWeaponID];
        RUN_ANI = WeaponGeneralLogicV2.RunAnimations[FistWeaponID];
        STANDBY_SHOOT = WeaponGeneralLogicV2.StandbyShootAnimations[FistWeaponID];
        RUN_SHOOT = WeaponGeneralLogicV2.RunShootAnimations[FistWeaponID];
        STANDBY_HIT = WeaponGeneralLogicV2.StandbyHitAnimations[FistWeaponID];
        RUN_HIT = WeaponGeneralLogicV2.RunHitAnimations[FistWeaponID];
        STANDBY_READY_WEAPON = WeaponGeneralLogicV2.StandbyReadyWeaponAnimations[FistWeaponID];
        RUN_READY_WEAPON = WeaponGeneralLogicV2.RunReadyWeaponAnimations[FistWeaponID];
        DIE_ANI = "All_Die";
        // Cooldown is seconds per attack divided by the speed bonus; for example 2 attacks per
        // second with a bonus of 0.25 gives 1 / 2 / 1.25 = 0.4 s, before the NEAR_CD_RATIO scaling
        // further down.
        CD = new SafeFloat(1f / WeaponGeneralLogicV2.GetAttackSpeedPerSecond(FistWeaponID, weaponLevel) / (1 + player.NEAR_ATTACK_SPEED_UP.value));
        ANIMATION_CD = 0.333f;
        CRITICAL_RATE = new SafeFloat(WeaponGeneralLogicV2.CriticalRates[FistWeaponID]);
        MAX_MISS_RATE = new SafeFloat(WeaponGeneralLogicV2.MaxMissRates[FistWeaponID]);
        ATTACK_RADIUS = new SafeFloat(WeaponGeneralLogicV2.AttackRadii[FistWeaponID]);
        // The freeze shrinks with the same speed bonus as the cooldown, so faster swings also lock
        // the player in standby for less time.
        SHOOT_FREEZE_TIME = new SafeFloat(WeaponGeneralLogicV2.ShootFreezeTimes[FistWeaponID] / (1 + player.NEAR_ATTACK_SPEED_UP.value));
        ATTACK_TRIGGER_TIME = new SafeFloat(WeaponGeneralLogicV2.AttackTriggerTimes[FistWeaponID]);
        ATTACK_HALF_DEGREE = new SafeFloat(WeaponGeneralLogicV2.AttackHalfDegrees[FistWeaponID]);
        ATTACK_INNER_FACTOR = new SafeFloat(WeaponGeneralLogicV2.AttackInnerFactors[FistWeaponID]);
        ATTACK_NPC_RATIO = new SafeFloat(FistNpcAttackRatio);
        CAMERA_SHAKE_TIME = WeaponGeneralLogicDataV2.GetCameraShakeTime(FistWeaponID);
        CAMERA_SHAKE_RANGE = BasicCamera.DefaultSmoothing * WeaponGeneralLogicDataV2.GetCameraShakeRange(FistWeaponID);
        SHOOT_RAND_ANGLE = 0;
        // The base retreat plus the flat bonus is scaled by the percentage bonus; for example (1 +
        // 0.5) * (1 + 0.2) = 1.8.
        RETREAT_DISTANCE = new SafeFloat((WeaponGeneralLogicV2.RetreatDistances[FistWeaponID] + _retreatUp.value) * (1 + _basicPlayer.RETREAT_UP.value));
        _interactiveType.Add(InteractiveManager.Tag01);
        // HitState and MissState index these two sounds, after the three of the base state.
        AudioSource hitSound = (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.StickHit2Sound) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource;
        hitSound.loop = false;
        _soundList.Add(hitSound);
        AudioSource waveSound = (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.NearWeaponWaveSound) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource;
        waveSound.loop = false;
        _soundList.Add(waveSound);
        _onShoot = false;
        // The ratio is applied before _oldCD is captured, so later SetCooldown ratios are measured
        // against this final value.
        CD.value *= _basicPlayer.NEAR_CD_RATIO.value;
        _oldCD = CD.value;
        _cdRatio = 1;
        _CDTimeLeft = 0;
        _shootFreezeTimeLeft = 0;
        // A negative trigger time means no swing is pending; UpdateAttack only counts the timer
        // down while it is zero or above.
        _attackTriggerTimeLeft = -0.1f;
        // Must run after CD is final, because the swing animation speed is ANIMATION_CD / CD.
        ConfigureAnimations();
    }

    [NonSerialized]
    public static int FistWeaponID = 6;

    [NonSerialized]
    protected static float FistNpcAttackRatio = 1.5f;

    /// <summary>
    /// Sets layers, blend modes and speeds for each clip, then seeds the blink timer with a random
    /// delay. The two swing clips play at ANIMATION_CD / CD so that one swing fills the cooldown;
    /// with CD 0.666 and ANIMATION_CD 0.333, they play at half speed.
    /// </summary>
    public override void ConfigureAnimations()
    {
        _playerAnimation[STANDBY_SHOOT].layer = 5;
        _playerAnimation[STANDBY_SHOOT].speed = (ANIMATION_CD / CD.value);
        _playerAnimation[STANDBY_SHOOT].blendMode = AnimationBlendMode.Additive;
        _playerAnimation[RUN_SHOOT].layer = 5;
        _playerAnimation[RUN_SHOOT].speed = (ANIMATION_CD / CD.value);
        _playerAnimation[RUN_SHOOT].blendMode = AnimationBlendMode.Additive;
        _playerAnimation[STANDBY_HIT].layer = 1;
        _playerAnimation[STANDBY_HIT].blendMode = AnimationBlendMode.Additive;
        _playerAnimation[STANDBY_HIT].speed = 1.5f;
        _playerAnimation[RUN_HIT].layer = 1;
        _playerAnimation[RUN_HIT].blendMode = AnimationBlendMode.Additive;
        _playerAnimation[RUN_HIT].speed = 2f;
        _playerAnimation[STANDBY_READY_WEAPON].layer = 2;
        _playerAnimation[STANDBY_READY_WEAPON].blendMode = AnimationBlendMode.Blend;
        _playerAnimation[RUN_READY_WEAPON].layer = 1;
        _playerAnimation[RUN_READY_WEAPON].blendMode = AnimationBlendMode.Additive;
        // The death clip holds its last frame, and its layer 10 sits above every other clip used
        // here.
        _playerAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
        _playerAnimation[DIE_ANI].layer = 10;
        _playerAnimation[DIE_ANI].blendMode = AnimationBlendMode.Blend;
        _flapEyeLeftTime = UnityEngine.Random.value * BasePlayerState.MAX_FLAP_EYE_LEFT_TIME;
    }

    /// <summary>
    /// While a swing's freeze is running and the player is not retreating, the base update is
    /// skipped and the state stays standby, which stops the player's walk state during a punch. A
    /// dead state is never overwritten.
    /// </summary>
    public override void UpdateState()
    {
        if (!(this._shootFreezeTimeLeft <= 0f) && !_basicPlayer.IsRetreating())
        {
            if (this._currentState != BasePlayerState.CURRENT_STATE_DIE)
            {
                this._currentState = BasePlayerState.CURRENT_STATE_STANDBY;
            }
        }
        else
        {
            base.UpdateState();
        }
        // In an action state the level pauses all timers and attacks, but the state logic above
        // has already run this frame.
        if (MonoBasicLevel.levelManager.IsInActionState())
        {
            return;
        }
        if (!(this._shootFreezeTimeLeft <= 0f))
        {
            this._shootFreezeTimeLeft -= Time.deltaTime;
        }
        if (!MonoBasicLevel.levelManager.IsFinishedState() && !this._basicPlayer.IsIncapacitated())
        {
            this.UpdateAttack();
        }
        // Applied again after UpdateAttack, because a swing that started this frame sets a fresh
        // freeze that the check at the top did not see.
        if (!(this._shootFreezeTimeLeft <= 0f) && this._currentState != BasePlayerState.CURRENT_STATE_DIE)
        {
            this._currentState = BasePlayerState.CURRENT_STATE_STANDBY;
        }
        this.UpdateAnimation();
    }

    /// <summary>
    /// Returns only the values last passed to SetAmmo; the fist keeps no ammo count of its own.
    /// </summary>
    public override int GetMaxAmmo()
    {
        return this._displayAmmoMax;
    }

    public override int GetAmmo()
    {
        return this._displayAmmo;
    }

    /// <summary>
    /// Does nothing, because the fist has no ammo to add to.
    /// </summary>
    public override void UpdateCurrentTotalAmmo(int a)
    {
    }

    /// <summary>
    /// Does nothing, because the fist has no resource to refill.
    /// </summary>
    public override void RegainRatioResource(float a)
    {
    }

    /// <summary>
    /// Turns the current state and the one-frame flags (_onShoot, hit pending, _onReadyWeapon) into
    /// clip playback and facial expressions. Death returns early so that no later branch can
    /// override the death clip.
    /// </summary>
    private void UpdateAnimation()
    {
        if (this._isStopAnimation)
        {
            return;
        }
        if (this._currentState == BasePlayerState.CURRENT_STATE_DIE)
        {
            // The death clip is started only once, after stopping all other clips; later frames
            // just let it clamp.
            if (!this._playerAnimation.IsPlaying(this.DIE_ANI))
            {
                this._playerAnimation.Stop();
                this._playerAnimation.Play(this.DIE_ANI);
                this._basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC6);
            }
            return;
        }
        if (this._currentState == BasePlayerState.CURRENT_STATE_STANDBY)
        {
            this._playerAnimation.CrossFade(this.STANDBY_ANI);
        }
        else if (this._currentState == BasePlayerState.CURRENT_STATE_WALK)
        {
            // When the player starts walking mid-swing, the swing moves to the run clip at the
            // same time offset, so the punch keeps going instead of restarting.
            if (this._playerAnimation.IsPlaying(this.STANDBY_SHOOT))
            {
                float a = this._playerAnimation[this.STANDBY_SHOOT].time;
                this._playerAnimation.Stop(this.STANDBY_SHOOT);
                this._playerAnimation.Play(this.RUN_SHOOT);
                this._playerAnimation[this.RUN_SHOOT].time = a;
            }
            if (this._playerAnimation.IsPlaying(this.STANDBY_READY_WEAPON))
            {
                this._playerAnimation.Stop(this.STANDBY_READY_WEAPON);
            }
            // A fade time of zero switches to the run loop immediately.
            this._playerAnimation.CrossFade(this.RUN_ANI, 0f);
        }
        // Blink timer: when it goes below zero, a new random delay is drawn and one of two faces
        // is chosen by comparing a random roll with FLAP_EYE_FREQUENCY_LOW.
        if (!(this._flapEyeLeftTime < 0f))
        {
            this._flapEyeLeftTime -= Time.deltaTime;
        }
        else
        {
            this._flapEyeLeftTime = UnityEngine.Random.value * BasePlayerState.MAX_FLAP_EYE_LEFT_TIME;
            if (!(UnityEngine.Random.value >= BasePlayerState.FLAP_EYE_FREQUENCY_LOW))
            {
                this._basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC3);
            }
            else
            {
                this._basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC2);
            }
        }
        if (this._basicPlayer.HasAttackingNpcs())
        {
            this._playerAnimation[this.RUN_ANI].speed = 2.5f;
            this._basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC5);
        }
        else
        {
            this._playerAnimation[this.RUN_ANI].speed = 1.3f;
            // A finished standby hit clip (normalizedTime of 1 or more) is stopped only when no
            // NPCs are attacking; while NPCs attack it stays as it is.
            if (this._playerAnimation.IsPlaying(this.STANDBY_HIT) && !(this._playerAnimation[this.STANDBY_HIT].normalizedTime < 1f))
            {
                this._playerAnimation.Stop(this.STANDBY_HIT);
            }
        }
        if (this._onShoot)
        {
            // A new swing restarts the standby swing clip near its start. If the clip is not
            // playing, all clips are stopped and the standby loop is played under the additive
            // swing layer.
            if (this._currentState == BasePlayerState.CURRENT_STATE_STANDBY)
            {
                if (this._playerAnimation.IsPlaying(this.STANDBY_SHOOT))
                {
                    this._playerAnimation[this.STANDBY_SHOOT].time = 0.02f;
                }
                else
                {
                    this._playerAnimation.Stop();
                    this._playerAnimation.Play(this.STANDBY_ANI);
                    this._playerAnimation.Play(this.STANDBY_SHOOT);
                    this._playerAnimation[this.STANDBY_SHOOT].time = 0.02f;
                }
            }
            else if (this._currentState == BasePlayerState.CURRENT_STATE_WALK)
            {
                // Within UpdateState a started swing forces standby, so a walking state with
                // _onShoot set breaks that order and is raised as an invalid state.
                throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
            }
        }
        if (this._playerAnimation.IsPlaying(this.STANDBY_SHOOT))
        {
            // The first 70% of the swing plays at the cooldown-matched speed and the rest at
            // normal speed 1.
            if (!(this._playerAnimation[this.STANDBY_SHOOT].normalizedTime <= 0.7f))
            {
                this._playerAnimation[this.STANDBY_SHOOT].speed = 1f;
            }
            else
            {
                this._playerAnimation[this.STANDBY_SHOOT].speed = (ANIMATION_CD / CD.value);
            }
        }
        if (this._basicPlayer.IsHitPending())
        {
            if (this._currentState == BasePlayerState.CURRENT_STATE_STANDBY)
            {
                if (!this._playerAnimation.IsPlaying(this.STANDBY_HIT))
                {
                    this._playerAnimation.Play(this.STANDBY_HIT);
                }
            }
            else if (this._currentState == BasePlayerState.CURRENT_STATE_WALK && !this._playerAnimation.IsPlaying(this.RUN_HIT))
            {
                this._playerAnimation.Play(this.RUN_HIT);
            }
            this._basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC5);
        }
        // The ready flag is consumed here, so the ready clip is requested only once for each time
        // the flag is set.
        if (this._onReadyWeapon)
        {
            this._onReadyWeapon = false;
            if (this._currentState == BasePlayerState.CURRENT_STATE_STANDBY)
            {
                if (!this._playerAnimation.IsPlaying(this.STANDBY_READY_WEAPON))
                {
                    this._playerAnimation.Play(this.STANDBY_READY_WEAPON);
                }
            }
            else if (this._currentState == BasePlayerState.CURRENT_STATE_WALK && !this._playerAnimation.IsPlaying(this.RUN_READY_WEAPON))
            {
                this._playerAnimation.Play(this.RUN_READY_WEAPON);
                this._playerAnimation[this.RUN_READY_WEAPON].time = 0.02f;
            }
        }
    }

    /// <summary>
    /// Counts the cooldown down and starts a swing when allowed. It resolves the hit once, on the
    /// frame the trigger timer drops below zero. _onShoot is cleared at the start, so it stays true
    /// for at most the single frame on which a swing begins.
    /// </summary>
    private void UpdateAttack()
    {
        if (this._currentState == BasePlayerState.CURRENT_STATE_DIE || !_basicPlayer.CanAttack())
        {
            return;
        }
        this._CDTimeLeft -= Time.deltaTime;
        this._onShoot = false;
        IEnemyCounter a = _basicPlayer.GetController();
        // A swing needs the controller counter for slot _weaponControlID + 1 to equal
        // GlobalVars.RetryLimitB, no pending weapon ready and a cooldown at or below zero.
        if (a.GetCounter(this._weaponControlID + 1) == GlobalVars.RetryLimitB && !this._onReadyWeapon && !(this._CDTimeLeft > 0f))
        {
            this._CDTimeLeft = CD.value;
            // Freeze and trigger delays are scaled by _cdRatio, so a halved cooldown also halves
            // both of them.
            this._shootFreezeTimeLeft = SHOOT_FREEZE_TIME.value * this._cdRatio;
            this._attackTriggerTimeLeft = ATTACK_TRIGGER_TIME.value * this._cdRatio;
            this._onShoot = true;
        }
        if (!(this._attackTriggerTimeLeft < 0f))
        {
            this._attackTriggerTimeLeft -= Time.deltaTime;
            // The timer crosses below zero once per swing, and after that it stays negative, so
            // the hit logic cannot repeat until the next swing resets it.
            if (!(this._attackTriggerTimeLeft >= 0f))
            {
                this.OnAttackTriggered();
                // The half angle is converted from degrees to radians, and the inner radius is
                // ATTACK_INNER_FACTOR times the outer radius, which gives a ring sector around the
                // player.
                List<IAttackerUnit> i = CollisionManager.GetEntitiesInRing(this, ATTACK_HALF_DEGREE.value * 0.0174532924f, ATTACK_INNER_FACTOR.value * ATTACK_RADIUS.value, ATTACK_RADIUS.value, EntityData.GetTargetTypes(_basicPlayer.IsSpecialType()));
                bool r = false;
                float w = default(float);
                // The critical roll is made once per swing, so every target of that swing shares
                // the result through _isCritical, which GetAttackInfo reads.
                if (this.RollChance(CRITICAL_RATE.value))
                {
                    this._isCritical = true;
                }
                else
                {
                    this._isCritical = false;
                }
                foreach (IAttackerUnit x in i)
                {
                    Vector3 y = x.GetPosition();
                    // The X offset to the target goes to IsMissed; a zero offset becomes -1 for a
                    // player and 1 otherwise.
                    w = (y.x - this._playerTransform.position.x);
                    if (w == 0f)
                    {
                        if (_basicPlayer.IsPlayer())
                        {
                            w = -1f;
                        }
                        else
                        {
                            w = 1f;
                        }
                    }
                    if (!this.IsMissed(w, MAX_MISS_RATE.value))
                    {
                        InteractiveManager.TryInteract(this, x, _interactiveType.ToArray());
                        // r records whether the eye NPC was among the targets that were not
                        // missed, so RegainEyeHPR runs at most once per swing.
                        if (!r && x is BaseNPC && _basicPlayer.GetEyeNPC() != null)
                        {
                            if ((x as BaseNPC).__nf9535535516e208e35e9c0e7() == _basicPlayer.GetEyeNPC().__nf9535535516e208e35e9c0e7())
                            {
                                r = true;
                            }
                        }
                    }
                }
                if (r)
                {
                    _basicPlayer.RegainEyeHPR();
                }
                // Sound and shake depend only on whether any target was in the ring, not on
                // whether any hit landed; a swing with targets picks one of two hit sounds at 50%
                // each.
                if (i.Count > 0)
                {
                    if (!(UnityEngine.Random.value >= 0.5f))
                    {
                        this.PlaySound(BasePlayerState.SoundShoot);
                    }
                    else
                    {
                        this.PlaySound(HitState);
                    }
                    this.ShakeCamera(false);
                }
                else
                {
                    this.PlaySound(MissState);
                }
            }
        }
    }

    /// <summary>
    /// Passing true shakes at ReducedShakeRatio (0.25) of the full range; UpdateAttack passes
    /// false.
    /// </summary>
    private void ShakeCamera(bool a)
    {
        if (!a)
        {
            MonoBasicLevel.levelManager.GetMainCamera().Shake(this.CAMERA_SHAKE_TIME, this.CAMERA_SHAKE_RANGE);
        }
        else
        {
            MonoBasicLevel.levelManager.GetMainCamera().Shake(this.CAMERA_SHAKE_TIME, this.CAMERA_SHAKE_RANGE * ReducedShakeRatio);
        }
    }

    /// <summary>
    /// After the base reset, all fist timers go back to idle, with the trigger at -0.1 so that
    /// nothing pending fires. The animations are set up again with the current CD.
    /// </summary>
    public override void ResetState(Vector3 a, bool b)
    {
        base.ResetState(a, b);
        this._CDTimeLeft = 0;
        this._shootFreezeTimeLeft = 0;
        this._attackTriggerTimeLeft = -0.1f;
        this.ConfigureAnimations();
    }

    public override void RefreshAnimation()
    {
        base.RefreshAnimation();
        this.UpdateAnimation();
    }

    public virtual void SetAmmo(int a, int b)
    {
        this._displayAmmo = a;
        this._displayAmmoMax = b;
    }

    public virtual void SetWeaponControlId(int a)
    {
        this._weaponControlID = a;
    }

    /// <summary>
    /// Returns a fixed large reach; the real hit range comes from ATTACK_RADIUS in the ring query.
    /// </summary>
    public override int GetReach()
    {
        return 999999;
    }

    /// <summary>
    /// Damage is ATTACK times ATTACK_NPC_RATIO for entities of class EntityData.gzu, then times (2
    /// + crit bonus) on a critical, then times (1 + fist bonus). For example, 10 becomes 15, then
    /// 37.5 with a crit bonus of 0.5, then 45 with a fist bonus of 0.2. The angle is atan2 of the
    /// target's offset in the XZ plane.
    /// </summary>
    public override AttackData GetAttackInfo(IAttackerUnit a)
    {
        Vector3 b = a.GetPosition();
        float z = this.ATTACK.value;
        float by;
        if (EntityClassifier.IsOfClass(a.GetClass(), EntityData.gzu))
        {
            by = this.ATTACK_NPC_RATIO.value;
        }
        else
        {
            by = 1f;
        }
        float g = z * by;
        int i;
        if (this._isCritical)
        {
            g *= 2f + _basicPlayer.CRITICAL_DAMAGE_UP.value;
            i = 2;
        }
        else
        {
            i = 1;
        }
        g *= 1f + _basicPlayer.FIST_ATTACK_UP.value;
        return DataLogicV2.ApplyAttackModifiers((new AttackData(this.GetNextCombo(), g, _basicPlayer.IsPlayer(), true, this.RETREAT_DISTANCE.value, Mathf.Atan2(b.z - this._playerTransform.position.z, b.x - this._playerTransform.position.x), 0, 0, 13, 0, 0, i)));
    }

    public virtual int GetHitForce()
    {
        return 0;
    }

    /// <summary>
    /// Also rescales both swing clips. _cdRatio compares the new value with the cooldown stored at
    /// construction, so a cooldown that goes from 0.4 to 0.2 gives 0.5 and halves the freeze and
    /// trigger delays of later swings.
    /// </summary>
    public override void SetCooldown(float a)
    {
        this.CD.value = a;
        this._playerAnimation[this.STANDBY_SHOOT].speed = (this.ANIMATION_CD / this.CD.value);
        this._playerAnimation[this.RUN_SHOOT].speed = (this.ANIMATION_CD / this.CD.value);
        this._cdRatio = a / this._oldCD;
    }

    public override float GetCooldown()
    {
        return this.CD.value;
    }

    /// <summary>
    /// Only clears this frame's swing flag; timers that are already running keep counting.
    /// </summary>
    public override void StopShooting()
    {
        this._onShoot = false;
    }

    [NonSerialized]
    public static float ReducedShakeRatio = 0.25f;

    protected bool _onShoot;

    /// <summary>
    /// Seconds until the next swing may start; it keeps falling below zero while idle.
    /// </summary>
    protected float _CDTimeLeft;

    /// <summary>
    /// Seconds the player stays held in standby after a swing started.
    /// </summary>
    protected float _shootFreezeTimeLeft;

    /// <summary>
    /// Seconds until the current swing resolves its hits; a negative value means none is pending.
    /// </summary>
    protected float _attackTriggerTimeLeft;

    protected string STANDBY_ANI;

    protected string RUN_ANI;

    protected string STANDBY_SHOOT;

    protected string STANDBY_HIT;

    protected string RUN_HIT;

    protected string STANDBY_READY_WEAPON;

    protected string RUN_READY_WEAPON;

    protected string DIE_ANI;

    protected string RUN_SHOOT;

    protected SafeFloat CD;

    protected SafeFloat ATTACK_TRIGGER_TIME;

    /// <summary>
    /// Base length in seconds of the swing clip, used to match the clip speed to CD.
    /// </summary>
    protected float ANIMATION_CD;

    protected SafeFloat SHOOT_FREEZE_TIME;

    protected SafeFloat CRITICAL_RATE;

    protected SafeFloat MAX_MISS_RATE;

    protected int SHOOT_RAND_ANGLE;

    protected SafeFloat RETREAT_DISTANCE;

    protected SafeFloat ATTACK_RADIUS;

    protected SafeFloat ATTACK_HALF_DEGREE;

    protected SafeFloat ATTACK_INNER_FACTOR;

    protected SafeFloat ATTACK_NPC_RATIO;

    protected float CAMERA_SHAKE_TIME;

    protected float CAMERA_SHAKE_RANGE;

    protected int _displayAmmo;

    protected int _displayAmmoMax;

    protected bool _isCritical;

    /// <summary>
    /// The cooldown at construction, the fixed reference for _cdRatio.
    /// </summary>
    private float _oldCD;

    /// <summary>
    /// Factor applied to freeze and trigger delays, which SetCooldown updates.
    /// </summary>
    private float _cdRatio;

    [NonSerialized]
    protected static int HitState = 3;

    [NonSerialized]
    protected static int MissState = 4;
}
