/*
 * Runs a character who fires an automatic weapon, either the player or a mirrored opponent. On
 * each frame, UpdateState calls HandleShootingInput, which reads the control counter, runs a
 * fire-rate countdown, pays for each shot with ammo or HP, and calls the _onShoot delegate. The
 * constructor picks that delegate from the weapon's bullet mod: a cone at weapon range, a cone two
 * screen widths long, or a single nearest target. Each hit goes through InteractiveManager, which
 * asks GetAttackInfo for damage, so a shot method must set _currentInteractiveType (and, for
 * bullets, _isCritical) before it interacts. UpdateAnimation layers shoot, hit and ready clips
 * over the standby and run clips. The flame and laser particles are re-aimed and switched on or
 * off from _isShooting by input, reset, refresh and cooldown updates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Combat;

[Serializable]
public class PlayerWithAutogun : BasePlayerState, IAttackInfo
{
    /// <summary>
    /// True while shots are being fired. It is set when the trigger counter goes down, and cleared
    /// on release, when no shot can be paid for, on state exit, on reset and by StopShooting.
    /// UpdateAnimation and both particle updates read it.
    /// </summary>
    protected bool _isShooting;
    /// <summary>
    /// Stays true after ammo runs out, so the empty sound keeps playing while the trigger is held;
    /// only a release clears it.
    /// </summary>
    protected bool _isTriggerDown;
    /// <summary>
    /// Ammo store, sized once in the constructor. A paid shot takes one from it.
    /// </summary>
    protected Counter _ammo;
    /// <summary>
    /// Countdown to the next shot. A shot fires only on frames when it equals _currentCD exactly,
    /// which happens only right after it is assigned that value.
    /// </summary>
    protected SafeFloat _CDTimeLeft;
    protected string STANDBY_ANI;
    protected string RUN_ANI;
    protected string RUN_SHOOT;
    protected string STANDBY_SHOOT;
    protected string STANDBY_SHOOT_ONCE;
    protected string STANDBY_HOLD;
    protected string STANDBY_DROP;
    protected string STANDBY_HIT;
    protected string RUN_HIT;
    protected string STANDBY_READY_WEAPON;
    protected string RUN_READY_WEAPON;
    protected string DIE_ANI;
    /// <summary>
    /// Base seconds between shots, 1 / attacks per second; at 5 attacks per second it is 0.2.
    /// </summary>
    protected SafeFloat CD;
    /// <summary>
    /// Shoot clip speeds are set to ANIMATION_CD / _currentCD. With a 0.2 s cooldown that is 0.1667
    /// / 0.2 ≈ 0.83, so a clip plays slower as the cooldown grows.
    /// </summary>
    protected float ANIMATION_CD;
    protected SafeFloat CRITICAL_RATE;
    protected SafeFloat MAX_MISS_RATE;
    /// <summary>
    /// Half-width of the random spread in whole degrees. A shot angle is drawn between minus and
    /// plus this value.
    /// </summary>
    protected SafeInt SHOOT_RAND_ANGLE;
    protected int SHOOT_POSITION_OFFSET_X;
    protected int SHOOT_POSITION_OFFSET_Y;
    /// <summary>
    /// Cooldown now in use. GetShotCooldown recomputes it on each reload, so it can be shorter than
    /// CD while HP is low.
    /// </summary>
    protected SafeFloat _currentCD;
    protected float CAMERA_SHAKE_TIME;
    protected float CAMERA_SHAKE_RANGE;
    protected Vector3 BULLET_INIT_POSITION_SHIFT;
    protected Vector2 BULLET_INIT_SPEED_X_RANGE;
    protected Vector2 BULLET_INIT_SPEED_Y_RANGE;
    protected Vector2 BULLET_INIT_SPEED_Z_RANGE;
    protected Vector2 BULLET_INIT_SCALE_RANGE;
    protected int BULLET_ROTATE_SPEED;
    protected int BULLET_HIT_GROUND_LIMITED;
    /// <summary>
    /// How many releases of the trigger on an empty gun it takes before the weapon switches to
    /// fist, when there is no HP fallback.
    /// </summary>
    [NonSerialized]
    protected static int FistChangeDelay = 3;
    /// <summary>
    /// Counts down from FistChangeDelay and is reset to it after the switch.
    /// </summary>
    protected int _changeToFistTimeLeft;
    /// <summary>
    /// Set on trigger release and cleared by the empty-ammo branch, so the fist countdown moves
    /// once per release rather than once per frame.
    /// </summary>
    protected bool _justUp;
    protected string _bulletMod;
    protected GameObject _flameParticle;
    protected GameObject _laserParticle;
    protected GameObject _insidePowerParticle;
    /// <summary>
    /// Shot routine, picked once in the constructor and called once per shot.
    /// </summary>
    protected Boo.Lang.ICallable _onShoot;
    /// <summary>
    /// Rolled only in ShootBullet, before TryInteract, so that GetAttackInfo and the explosion
    /// check read the value for the current shot.
    /// </summary>
    protected bool _isCritical;
    /// <summary>
    /// The default of 0 marks ordinary hits, and ExplosionInteractiveType is 1.
    /// _currentInteractiveType holds one of the two and picks the damage branch in GetAttackInfo.
    /// </summary>
    [NonSerialized]
    protected static int NormalInteractiveType;
    [NonSerialized]
    protected static int ExplosionInteractiveType = 1;
    protected int _currentInteractiveType;

    /// <summary>
    /// Reads every per-weapon setting from tables indexed by weaponType. Some settings are scaled
    /// by player stats. The constructor then builds the gun firer, the ammo store and the shot
    /// routine, and applies the animation settings last.
    /// </summary>
    public PlayerWithAutogun(Animation animation, Transform playerTransform, BasicPlayer player, GameObject gunObject, int weaponId, int weaponLevel, int controlId, int weaponType, int[] targetTypes, int[] interactiveTypes)
        :base(animation, playerTransform, player, weaponId, weaponLevel, controlId, weaponType, targetTypes, interactiveTypes)
    {
        STANDBY_ANI = WeaponGeneralLogicV2.StandbyAnimations[weaponType];
        STANDBY_READY_WEAPON = WeaponGeneralLogicV2.StandbyReadyWeaponAnimations[weaponType];
        RUN_ANI = WeaponGeneralLogicV2.RunAnimations[weaponType];
        RUN_SHOOT = WeaponGeneralLogicV2.RunShootAnimations[weaponType];
        STANDBY_SHOOT = WeaponGeneralLogicV2.StandbyShootAnimations[weaponType];
        STANDBY_SHOOT_ONCE = WeaponGeneralLogicV2.StandbyShootOnceAnimations[weaponType];
        STANDBY_HOLD = WeaponGeneralLogicV2.StandbyHoldAnimations[weaponType];
        STANDBY_DROP = WeaponGeneralLogicV2.StandbyDropAnimations[weaponType];
        STANDBY_HIT = WeaponGeneralLogicV2.StandbyHitAnimations[weaponType];
        RUN_HIT = WeaponGeneralLogicV2.RunHitAnimations[weaponType];
        RUN_READY_WEAPON = WeaponGeneralLogicV2.RunReadyWeaponAnimations[weaponType];
        DIE_ANI = "All_Die";
        // For example, 4 attacks per second at this level gives a CD of 0.25 s.
        CD = new SafeFloat(1f / WeaponGeneralLogicV2.GetAttackSpeedPerSecond(weaponType, weaponLevel));
        ANIMATION_CD = 0.1667f;
        CRITICAL_RATE = new SafeFloat(WeaponGeneralLogicV2.CriticalRates[weaponType]);
        MAX_MISS_RATE = new SafeFloat(WeaponGeneralLogicV2.MaxMissRates[weaponType]);
        // The accuracy ratio narrows the spread, and the result is truncated to an int. A table
        // angle of 10 with a ratio of 0.3 gives (int)7 = 7 degrees.
        SHOOT_RAND_ANGLE = new SafeInt((int)(WeaponGeneralLogicV2.ShootRandAngles[weaponType] * (1 - player.ACCURATE_ANGLE_DOWN_RATIO.value)));
        _currentCD = new SafeFloat(CD.value);
        SHOOT_POSITION_OFFSET_X = (int)WeaponGeneralLogicDataV2.GetShootPositionOffset(weaponType).x;
        SHOOT_POSITION_OFFSET_Y = (int)WeaponGeneralLogicDataV2.GetShootPositionOffset(weaponType).y;
        CAMERA_SHAKE_TIME = WeaponGeneralLogicDataV2.GetCameraShakeTime(weaponType);
        // The shake amplitude scales with the camera's default smoothing.
        CAMERA_SHAKE_RANGE = BasicCamera.DefaultSmoothing * WeaponGeneralLogicDataV2.GetCameraShakeRange(weaponType);
        BULLET_INIT_POSITION_SHIFT = WeaponGeneralLogicV2.BulletInitPositionShifts[weaponType];
        BULLET_INIT_SPEED_X_RANGE = WeaponGeneralLogicV2.BulletInitSpeedXRanges[weaponType];
        BULLET_INIT_SPEED_Y_RANGE = WeaponGeneralLogicV2.BulletInitSpeedYRanges[weaponType];
        BULLET_INIT_SPEED_Z_RANGE = WeaponGeneralLogicV2.BulletInitSpeedZRanges[weaponType];
        BULLET_INIT_SCALE_RANGE = WeaponGeneralLogicV2.BulletInitScaleRanges[weaponType];
        BULLET_ROTATE_SPEED = WeaponGeneralLogicV2.BulletRotateSpeeds[weaponType];
        BULLET_HIT_GROUND_LIMITED = WeaponGeneralLogicV2.BulletHitGroundLimits[weaponType];
        // Tag01 is added to the tags that every TryInteract call in the shot methods passes along.
        _interactiveType.Add(InteractiveManager.Tag01);
        _isShooting = false;
        _isTriggerDown = false;
        // The bullet mod is looked up by weapon ID, while the other settings above are looked up
        // by weapon type.
        _bulletMod = WeaponGeneralLogicV2.BULLET_MOD_NAME_LIST[_weaponID.value];
        // The power-shot mod builds its own gun object from an asset, and the gunObject argument
        // goes unused.
        if (_bulletMod == "element_power_shot_1")
        {
            GameObject prefab = AssetBundleDataV2.LoadAsset(PlayerData.POWER_SHOT_GUN_PATH) as GameObject;
            _gunFirer = new GunFirer(PlayerData.GUN_ALIAS, UnityEngine.Object.Instantiate(prefab) as GameObject, 1);
        }
        else _gunFirer = new GunFirer(PlayerData.GUN_ALIAS, gunObject, 1);
        // Capacity is MAX_AMMO × (1 + AMO_RATIO). The +0.001 stops float error from truncating one
        // round away: 100 × 1.1 may come out as 109.9999, and 109.9999 + 0.001 casts to 110.
        _ammo = new Counter((int)(MAX_AMMO.value * (1 + _basicPlayer.AMO_RATIO.value) + 0.001f));
        _CDTimeLeft = new SafeFloat((float)0);
        // The fist countdown starts full.
        _changeToFistTimeLeft = FistChangeDelay;
        _justUp = false;

        // The flame mod uses ShootNormal, the laser mod uses ShootLaser, and any other mod uses
        // ShootBullet. Each particle object is created only if it is still missing.
        if (_bulletMod == "flame_1")
        {
            _onShoot = new CompilerGenerated.ButtonCallback(ShootNormal);
            if (_flameParticle == null) CreateFlameEffect();
        }
        else if (_bulletMod == "laser_1")
        {
            _onShoot = new CompilerGenerated.ButtonCallback(ShootLaser);
            if (_laserParticle == null) CreateLaserEffect();
        }
        else _onShoot = new CompilerGenerated.ButtonCallback(ShootBullet);

        // The inside-power effect is created only when the bonus attack ratio is positive and the
        // level is a bonus level. Otherwise _insidePowerParticle stays null, and the later
        // visibility calls skip it.
        if (!(_insideWorldAttackUpRatio.value <= 0) && LevelGeneralLogicV2.IsBonusLevel())
            CreateInsidePowerEffect();
        // Has to run after _currentCD is set, because it divides by it.
        ConfigureAnimations();
    }

    /// <summary>
    /// Zero local offset, used to place the inside-power particle on the muzzle transform.
    /// </summary>
    [NonSerialized]
    private static Vector3 BULLET_HOLE_LOCAL_POS = Vector3.zero;
    /// <summary>
    /// Standby shoot clips blend on the base layer. Run-shoot, both hit clips and run-ready are
    /// additive on layer 1, so they play over running. Standby-ready sits on layer 2, and death on
    /// layer 10 with ClampForever, so it overrides everything and holds its last frame. The method
    /// also re-randomises the eye-blink timer, and both the constructor and ResetState call it.
    /// </summary>
    public override void ConfigureAnimations()
    {
        _playerAnimation[STANDBY_SHOOT].speed = ANIMATION_CD / _currentCD.value;
        _playerAnimation[STANDBY_SHOOT].blendMode = AnimationBlendMode.Blend;
        _playerAnimation[STANDBY_SHOOT_ONCE].speed = ANIMATION_CD / _currentCD.value;
        _playerAnimation[STANDBY_SHOOT_ONCE].blendMode = AnimationBlendMode.Blend;
        _playerAnimation[STANDBY_HOLD].blendMode = AnimationBlendMode.Blend;
        _playerAnimation[STANDBY_DROP].blendMode = AnimationBlendMode.Blend;
        _playerAnimation[RUN_SHOOT].layer = 1;
        _playerAnimation[RUN_SHOOT].speed = ANIMATION_CD / _currentCD.value;
        _playerAnimation[RUN_SHOOT].blendMode = AnimationBlendMode.Additive;
        _playerAnimation[STANDBY_HIT].layer = 1;
        _playerAnimation[STANDBY_HIT].blendMode = AnimationBlendMode.Additive;
        _playerAnimation[STANDBY_HIT].speed = 1.5f;
        _playerAnimation[RUN_HIT].layer = 1;
        _playerAnimation[RUN_HIT].blendMode = AnimationBlendMode.Additive;
        _playerAnimation[RUN_HIT].speed = 2.0f;
        _playerAnimation[STANDBY_READY_WEAPON].layer = 2;
        _playerAnimation[STANDBY_READY_WEAPON].blendMode = AnimationBlendMode.Blend;
        _playerAnimation[RUN_READY_WEAPON].layer = 1;
        // Run-ready starts 0.1 s into its clip.
        _playerAnimation[RUN_READY_WEAPON].time = 0.1f;
        _playerAnimation[RUN_READY_WEAPON].blendMode = AnimationBlendMode.Additive;
        _playerAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
        _playerAnimation[DIE_ANI].layer = 10;
        _playerAnimation[DIE_ANI].blendMode = AnimationBlendMode.Blend;
        _flapEyeLeftTime = UnityEngine.Random.value * MAX_FLAP_EYE_LEFT_TIME;
    }

    /// <summary>
    /// During the action state nothing extra happens. Otherwise input is read only when the level
    /// is not finished and the player is not incapacitated, while animation and gun effects keep
    /// updating either way.
    /// </summary>
    public override void UpdateState()
    {
        base.UpdateState();
        if (MonoBasicLevel.levelManager.IsInActionState())
        {
        }
        else
        {
            if (!MonoBasicLevel.levelManager.IsFinishedState())
                if (!_basicPlayer.IsIncapacitated()) HandleShootingInput();
            UpdateAnimation();
            _gunFirer.UpdateEffects();
        }
    }

    /// <summary>
    /// Capacity as held by the counter, fixed at construction.
    /// </summary>
    public override int GetMaxAmmo()
    {
        return _ammo.GetMax();
    }

    public override int GetAmmo()
    {
        return _ammo.GetCount();
    }

    /// <summary>
    /// Adds a flat amount of ammo.
    /// </summary>
    public override void UpdateCurrentTotalAmmo(int a)
    {
        _ammo.Add(a);
    }

    /// <summary>
    /// Adds ammo as a fraction of capacity, through Counter.AddRatio.
    /// </summary>
    public override void RegainRatioResource(float a)
    {
        _ammo.AddRatio(a);
    }

    /// <summary>
    /// Nothing changes while _isStopAnimation is set. Death plays once. Otherwise the clips follow
    /// the standby or walk state and _isShooting, then blink, hit and ready overlays are applied,
    /// and shoot clip speeds are refreshed.
    /// </summary>
    protected virtual void UpdateAnimation()
    {
        if (_isStopAnimation)
        {
        }
        else if (_currentState == CURRENT_STATE_DIE)
        {
            // The IsPlaying check keeps the death clip and face from restarting every frame.
            if (!_playerAnimation.IsPlaying(DIE_ANI))
            {
                _playerAnimation.Stop();
                _playerAnimation.Play(DIE_ANI);
                _basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC6);
            }
        }
        else
        {
            if (_currentState == CURRENT_STATE_STANDBY)
            {
                // Starts the looping shoot clip unless the single-shot finishing clip is still
                // running, so releasing and pressing again quickly does not cut the finishing clip
                // off.
                if (_isShooting)
                {
                    if (!_playerAnimation.IsPlaying(STANDBY_SHOOT))
                        if (!_playerAnimation.IsPlaying(STANDBY_SHOOT_ONCE)) _playerAnimation.Play(STANDBY_SHOOT);
                }
                else if (_playerAnimation.IsPlaying(STANDBY_SHOOT))
                {
                    // When the trigger is released mid-loop, the loop is swapped for the
                    // single-shot clip at the same time, so the pose does not jump. Hold and then
                    // drop are queued after it to lower the gun.
                    float time = _playerAnimation[STANDBY_SHOOT].time;
                    _playerAnimation.Stop();
                    AnimationState temp = _playerAnimation.CrossFadeQueued(STANDBY_SHOOT_ONCE, 0, QueueMode.PlayNow);
                    AnimationState temp2 = _playerAnimation.CrossFadeQueued(STANDBY_HOLD, 0, QueueMode.CompleteOthers);
                    temp = _playerAnimation.CrossFadeQueued(STANDBY_DROP, 0, QueueMode.CompleteOthers);
                    _playerAnimation[STANDBY_SHOOT_ONCE].time = time;
                }
                // Coming from a run, the clip cross-fades straight to standby. Otherwise standby
                // is queued with CompleteOthers, so the hold and drop clips finish first.
                if (_playerAnimation.IsPlaying(RUN_ANI)) _playerAnimation.CrossFade(STANDBY_ANI);
                else
                {
                    AnimationState temp3 = _playerAnimation.CrossFadeQueued(STANDBY_ANI, 0, QueueMode.CompleteOthers);
                }
                if (_playerAnimation.IsPlaying(RUN_SHOOT)) _playerAnimation.Stop(RUN_SHOOT);
            }
            else if (_currentState == CURRENT_STATE_WALK)
            {
                // Walking clears every standby overlay before the run clip takes over.
                if (_playerAnimation.IsPlaying(STANDBY_SHOOT)) _playerAnimation.Stop(STANDBY_SHOOT);
                if (_playerAnimation.IsPlaying(STANDBY_SHOOT_ONCE)) _playerAnimation.Stop(STANDBY_SHOOT_ONCE);
                if (_playerAnimation.IsPlaying(STANDBY_HOLD)) _playerAnimation.Stop(STANDBY_HOLD);
                if (_playerAnimation.IsPlaying(STANDBY_DROP)) _playerAnimation.Stop(STANDBY_DROP);
                if (_playerAnimation.IsPlaying(STANDBY_READY_WEAPON)) _playerAnimation.Stop(STANDBY_READY_WEAPON);
                _playerAnimation.CrossFade(RUN_ANI, 0);
                if (_isShooting)
                {
                    if (!_playerAnimation.IsPlaying(RUN_SHOOT))
                    {
                        // Run-shoot restarts from its first frame each time shooting begins while
                        // walking.
                        _playerAnimation[RUN_SHOOT].time = 0;
                        _playerAnimation.Play(RUN_SHOOT);
                    }
                }
                else if (_playerAnimation.IsPlaying(RUN_SHOOT)) _playerAnimation.Stop(RUN_SHOOT);
            }
            // Blink timer. When it falls below zero, it is re-rolled in [0,
            // MAX_FLAP_EYE_LEFT_TIME], and a second roll at or above FLAP_EYE_FREQUENCY_LOW picks
            // face C2, otherwise C3.
            if (!(_flapEyeLeftTime < 0)) _flapEyeLeftTime -= UnityEngine.Time.deltaTime;
            else
            {
                _flapEyeLeftTime = UnityEngine.Random.value * MAX_FLAP_EYE_LEFT_TIME;
                if (UnityEngine.Random.value >= FLAP_EYE_FREQUENCY_LOW) _basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC2);
                else _basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC3);
            }
            // With attacking NPCs the run plays at 2.5 speed and face C5 is shown. Without them
            // the speed returns to 1.3, and a standby-hit clip that has reached its end is
            // stopped.
            if (_basicPlayer.HasAttackingNpcs())
            {
                _playerAnimation[RUN_ANI].speed = 2.5f;
                _basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC5);
            }
            else
            {
                _playerAnimation[RUN_ANI].speed = 1.3f;
                if (_playerAnimation.IsPlaying(STANDBY_HIT))
                    if (!(_playerAnimation[STANDBY_HIT].normalizedTime < 1.0f)) _playerAnimation.Stop(STANDBY_HIT);
            }
            // A pending hit plays the hit clip for the current state and shows face C5.
            if (_basicPlayer.IsHitPending())
            {
                if (_currentState == CURRENT_STATE_STANDBY)
                {
                    if (!_playerAnimation.IsPlaying(STANDBY_HIT)) _playerAnimation.Play(STANDBY_HIT);
                }
                else if (_currentState == CURRENT_STATE_WALK)
                    if (!_playerAnimation.IsPlaying(RUN_HIT)) _playerAnimation.Play(RUN_HIT);
                _basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC5);
            }
            // A one-shot request, cleared here after the ready clip for the current state is
            // started.
            if (_onReadyWeapon)
            {
                _onReadyWeapon = false;
                if (_currentState == CURRENT_STATE_STANDBY)
                {
                    if (!_playerAnimation.IsPlaying(STANDBY_READY_WEAPON)) _playerAnimation.Play(STANDBY_READY_WEAPON);
                }
                else if (_currentState == CURRENT_STATE_WALK)
                    if (!_playerAnimation.IsPlaying(RUN_READY_WEAPON)) _playerAnimation.Play(RUN_READY_WEAPON);
            }
            // Speeds are reapplied each frame because _currentCD can change at every reload.
            if (_playerAnimation.IsPlaying(STANDBY_SHOOT)) _playerAnimation[STANDBY_SHOOT].speed = ANIMATION_CD / _currentCD.value;
            if (_playerAnimation.IsPlaying(STANDBY_SHOOT_ONCE)) _playerAnimation[STANDBY_SHOOT_ONCE].speed = ANIMATION_CD / _currentCD.value;
            if (_playerAnimation.IsPlaying(RUN_SHOOT)) _playerAnimation[RUN_SHOOT].speed = ANIMATION_CD / _currentCD.value;
        }
    }

    /// <summary>
    /// Reads the control counter for slot _weaponControlID + 1, decides whether a shot can be paid
    /// for, and fires at most one shot per frame when the countdown allows it. Finally it refreshes
    /// the particles.
    /// </summary>
    private void HandleShootingInput()
    {
        if (_currentState == CURRENT_STATE_DIE || !_basicPlayer.CanAttack()) return;
        IEnemyCounter ii = _basicPlayer.GetController();
        // The trigger is down when the counter equals RetryLimitB and no ready animation is
        // pending. On the first frame of shooting, the countdown is set equal to the cooldown, so
        // the check below fires on this same frame.
        if (ii.GetCounter(_weaponControlID + 1).Equals(GlobalVars.RetryLimitB)
            && (!_onReadyWeapon))
        {
            _isTriggerDown = true;
            if (!_isShooting)
            {
                _currentCD.value = GetShotCooldown();
                _isShooting = true;
                _CDTimeLeft.value = _currentCD.value;
            }
        }
        // The trigger is released when the counter equals RetryLimitA or RetryLimitC.
        if (ii.GetCounter(_weaponControlID + 1).Equals(GlobalVars.RetryLimitA)
            || ii.GetCounter(_weaponControlID + 1).Equals(GlobalVars.RetryLimitC))
        {
            _isShooting = false;
            _isTriggerDown = false;
            _justUp = true;
        }
        // Infinite ammo or a non-empty counter allows a shot. Otherwise the HP route below may
        // allow it.
        bool canShoot = _ammoInfinite;
        if (!canShoot) canShoot = !_ammo.IsEmpty();
        // Without ammo, shooting can still go on by paying HP, using the same per-shot cost that
        // a shot below deducts. Only done when the HP-to-ammo rate is positive, which also keeps the
        // division non-zero.
        if (!canShoot && _basicPlayer.HP_TO_AMMO_RATE.value > 0)
            canShoot = _basicPlayer.GetMaxHp() / 100f / _ammo.GetMax() / _basicPlayer.HP_TO_AMMO_RATE.value < _basicPlayer.GetCurrentHp();
        // HP example: max HP 1000, capacity 100 and rate 0.5 give 1000 / 100 / 100 / 0.5 = 0.2 HP
        // per shot. Shooting stops once current HP is no more than that.
        if (!canShoot)
        {
            _isShooting = false;
            if (_isTriggerDown)
                if (!_soundList[SoundEmpty].isPlaying)
                {
                    PlaySound(SoundEmpty);
                    _basicPlayer.GetCvManager().PlayAmmoEmptySound();
                    // Only the first empty trigger frame after a release counts, and only when
                    // there is no HP fallback. With a delay of 3, the third such release switches
                    // to fist and refills the countdown.
                    if (_justUp)
                    {
                        _justUp = false;
                        if (!(_basicPlayer.HP_TO_AMMO_RATE.value > 0))
                            if ((_changeToFistTimeLeft -= 1) <= 0)
                            {
                                _basicPlayer.SwitchToFist();
                                _changeToFistTimeLeft = FistChangeDelay;
                            }
                    }
                }
        }
		// Time since the last shot. It is reset after each shot.
		_currentFirstShotTime += Time.deltaTime;
        if (_isShooting)
        {
            // Fires on the trigger-down frame and on the frame after each reload below, so the
            // first shot comes at once and later shots follow once per cooldown period.
            if (_CDTimeLeft.value == _currentCD.value)
            {
                OnAttackTriggered();
                // A shot counts as first when at least _firstShotTime has passed since the
                // previous one. The shot method and GetAttackInfo read the flag, and it is cleared
                // right after the shot.
                _isFirstShot = !(_currentFirstShotTime < _firstShotTime.value);
                // This branch is reached with an empty counter only when the HP route allowed the
                // shot, because otherwise _isShooting was cleared above.
                if (_ammo.IsEmpty()
                    && !_ammoInfinite)
                {
                    _basicPlayer.ConsumeHp(_basicPlayer.GetMaxHp() / 100f / _ammo.GetMax() / _basicPlayer.HP_TO_AMMO_RATE.value);
                    _basicPlayer.PlayAmmoEffect(3, 5);
                }
                else
                {
                    // With infinite ammo it decreases by 0, so OnAmmoConsumed still runs every
                    // shot.
                    _ammo.Decrease(_ammoInfinite ? 0 : 1);
                    OnAmmoConsumed();
                }
                // Runs the shot routine picked in the constructor, which deals the damage.
                object prc6 = _onShoot.Call(new object[0]);
                PlaySound(SoundShoot);
                _isFirstShot = false;
                _currentFirstShotTime = 0;
            }

            // When the countdown reaches zero, the cooldown is recomputed and the countdown
            // refilled. Any overshoot is dropped, so at 60 fps a 0.2 s cooldown takes a whole
            // number of frames.
            _CDTimeLeft.value = _CDTimeLeft.value - UnityEngine.Time.deltaTime;
            if (!(_CDTimeLeft.value > 0))
            {
                _currentCD.value = GetShotCooldown();
                _CDTimeLeft.value = _currentCD.value;
            }
        }

        // Runs even when not shooting, so the emitters turn off after release.
        UpdateFlameEffect();
        UpdateLaserEffect();
    }

    /// <summary>
    /// Hides the inside-power effect. ResetState shows it again.
    /// </summary>
    public override void OnStateExit()
    {
        base.OnStateExit();
        if (_isShooting) _isShooting = false;
        if (((_insidePowerParticle != null))) MonoBasicLevel.levelManager.GetParticleManager().SetParticleVisible(_insidePowerParticle, false);
    }

    /// <summary>
    /// The muzzle is the body position plus an offset. The X offset is subtracted for the player
    /// and added for others, which mirrors the side the shot comes from. Each shot draws the visual
    /// bullet, shakes the camera and spawns a bullet-hit particle.
    /// </summary>
    private void FireGun(float radian, float z, Vector3 missPosition, bool status)
    {
        float x = _playerTransform.position.x;
        float y = _playerTransform.position.y;
        float z1 = _playerTransform.position.z;
        if (_basicPlayer.IsPlayer()) x -= SHOOT_POSITION_OFFSET_X;
        else x += SHOOT_POSITION_OFFSET_X;
        y += SHOOT_POSITION_OFFSET_Y;
        _gunFirer.Fire(x, y, z1, z, radian, missPosition, status);
        MonoBasicLevel.levelManager.GetMainCamera().Shake(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
        Vector3 bulletInitPotisionShift = BULLET_INIT_POSITION_SHIFT;
        // The particle's X shift is mirrored when status is true; ShootBullet passes IsPlayer() as
        // status.
        if (status) bulletInitPotisionShift.x = -bulletInitPotisionShift.x;
        MonoBasicLevel.levelManager.GetParticleManager().AddBulletHit(_playerTransform.position + bulletInitPotisionShift, _basicPlayer.IsPlayer(), BULLET_INIT_SPEED_X_RANGE, BULLET_INIT_SPEED_Y_RANGE, BULLET_INIT_SPEED_Z_RANGE, BULLET_INIT_SCALE_RANGE, BULLET_ROTATE_SPEED, BULLET_HIT_GROUND_LIMITED);
    }

    /// <summary>
    /// Restores the base cooldown and clears the countdown, so the next trigger press fires at
    /// once. It stops shooting and refreshes the effects, shows the inside-power effect, clears
    /// first-shot state, and reapplies the animation settings with the restored cooldown.
    /// </summary>
    public override void ResetState(Vector3 position, bool flag)
    {
        base.ResetState(position, flag);
        _currentCD.value = CD.value;
        _CDTimeLeft.value = 0f;
        if (_isShooting)
        {
            _isShooting = false;
            UpdateFlameEffect();
            UpdateLaserEffect();
        }
        if (((_insidePowerParticle != null))) MonoBasicLevel.levelManager.GetParticleManager().SetParticleVisible(_insidePowerParticle, true);

        _currentFirstShotTime = 0;
        _isFirstShot = false;
        ConfigureAnimations();
        _gunFirer.ResetPositions();
    }

    /// <summary>
    /// Re-syncs the particles and clips with the current flags.
    /// </summary>
    public override void RefreshAnimation()
    {
        base.RefreshAnimation();
        UpdateFlameEffect();
        UpdateLaserEffect();
        UpdateAnimation();
    }

    /// <summary>
    /// Keeps effects in step while the cooldown update runs.
    /// </summary>
    public override void UpdateCooldown()
    {
        base.UpdateCooldown();
        _gunFirer.UpdateEffects();
        UpdateFlameEffect();
        UpdateLaserEffect();
    }

    /// <summary>
    /// A reach that covers everything, for this attacker.
    /// </summary>
    public override int GetReach()
    {
        return 999999;
    }

    /// <summary>
    /// Called for each target during an interaction, with the branch chosen by
    /// _currentInteractiveType. Example, normal branch: ATTACK 100 with crit bonus 0.5 gives 100 ×
    /// 2.5 = 250, and a first-shot ratio of 1.5 makes that 375. A long-range ratio of 0.1 at an x
    /// distance of 300 then adds 30, before the general multiplier and the attack modifiers are
    /// applied.
    /// </summary>
    public override AttackData GetAttackInfo(IAttackerUnit a)
    {
        float damage = ATTACK.value;
        int explodeEffect = 0;
        int criticalEffect = 0;
        if (_currentInteractiveType == NormalInteractiveType)
        {
            if (_isCritical)
            {
                damage *= 2 + _basicPlayer.CRITICAL_DAMAGE_UP.value;
                criticalEffect = 2;
            }
            else criticalEffect = 1;
            if (_isFirstShot)
            {
                damage *= _firstShotRatio.value;
                // The first-shot effect code 3 overrides the critical code.
                criticalEffect = 3;
            }
            explodeEffect = 1;
        }
        else if (_currentInteractiveType == ExplosionInteractiveType)
        {
            // Explosion damage uses only its own ratio; critical and first-shot bonuses do not
            // apply to it.
            damage *= _basicPlayer.AUTOGUN_CRITICAL_EXPLODE_DAMAGE_RATIO.value;
            criticalEffect = 1;
            explodeEffect = 0;
        }
        if (!(_longRageStrikeRatio.value <= 0))
            damage += _longRageStrikeRatio.value * Mathf.Abs(_playerTransform.position.x - a.GetPosition().x);
        damage *= GetDamageMultiplier();
        return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), damage, GetHitDirection(a), true, 0, 0, DataLogicV2.GetElementGroup(_weaponID.value), DataLogicV2.GetElementIndex(_weaponID.value), DataLogicV2.GetWeaponTypeIndex(_weaponID.value), 2, explodeEffect, criticalEffect));
    }

    public virtual int GetHitForce()
    {
        return 0;
    }

    /// <summary>
    /// Clears only the shooting flag. If the trigger counter still reads down, the next input frame
    /// starts shooting again.
    /// </summary>
    public override void StopShooting()
    {
        _isShooting = false;
    }

    /// <summary>
    /// Below the HP threshold the cooldown shrinks. CD 0.2 with a faster ratio of 0.25 gives 0.2 /
    /// 1.25 = 0.16 s.
    /// </summary>
    public virtual float GetShotCooldown()
    {
        float resultCD = CD.value;
        if (_basicPlayer.GetHpRate() < _basicPlayer.LESS_HP_FASTER_AUTOGUN_HP_THRESHOLD.value)
            resultCD /= 1 + _basicPlayer.LESS_HP_FASTER_AUTOGUN_FASTER_RATIO.value;
        return resultCD;
    }

    /// <summary>
    /// Changes the base cooldown. It takes effect at the next reload through GetShotCooldown, or at
    /// ResetState.
    /// </summary>
    public override void SetCooldown(float a)
    {
        CD.value = a;
    }

    public override float GetCooldown()
    {
        return CD.value;
    }

    /// <summary>
    /// The effect starts hidden and is shown by ResetState. It is attached to the gun transform
    /// only when that path exists, and otherwise stays unparented.
    /// </summary>
    protected virtual void CreateInsidePowerEffect()
    {
        _insidePowerParticle = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/InsidePowerParticle") as GameObject) as GameObject;
        MonoBasicLevel.levelManager.GetParticleManager().SetRenderQueue(_insidePowerParticle, ParticleData.RENDER_QUEUE);
        MonoBasicLevel.levelManager.GetParticleManager().SetParticleVisible(_insidePowerParticle, false);
        Transform temp = _playerTransform.Find("Player_01 1/UpBody/AutoShotSniperLeftArm/GunWithHand/Autogun/Autogun 1");
        if (((temp != null)))
        {
            _insidePowerParticle.transform.parent = temp;
            _insidePowerParticle.transform.localPosition = BULLET_HOLE_LOCAL_POS;
            _insidePowerParticle.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// All three emitters start off, and UpdateFlameEffect turns them on. The particle is parented
    /// to the gun, set 130 units back along local X.
    /// </summary>
    protected virtual void CreateFlameEffect()
    {
        _flameParticle = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/Blaze") as GameObject) as GameObject;
        _flameParticle.transform.Find("fire").renderer.materials[0].renderQueue = ParticleData.RENDER_QUEUE;
        _flameParticle.transform.Find("ball").renderer.materials[0].renderQueue = ParticleData.RENDER_QUEUE;
        _flameParticle.transform.Find("spark").renderer.materials[0].renderQueue = ParticleData.RENDER_QUEUE;
        _flameParticle.transform.Find("fire").particleEmitter.emit = false;
        _flameParticle.transform.Find("ball").particleEmitter.emit = false;
        _flameParticle.transform.Find("spark").particleEmitter.emit = false;
        Transform temp = _playerTransform.Find("Player_01 1/UpBody/AutoShotSniperLeftArm/GunWithHand/Autogun/Autogun 1");
        if (temp != null)
        {
            _flameParticle.transform.parent = temp;
            _flameParticle.transform.position = temp.position;
            _flameParticle.transform.localScale = Vector3.one;
            _flameParticle.transform.localPosition = new Vector3(-130, 0, _flameParticle.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Left unparented, because UpdateLaserEffect places it at the muzzle each update. It starts
    /// stopped and cleared.
    /// </summary>
    protected virtual void CreateLaserEffect()
    {
        _laserParticle = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/AutogunLaserParticle") as GameObject) as GameObject;
        _laserParticle.transform.renderer.materials[0].renderQueue = ParticleData.RENDER_QUEUE;
        _laserParticle.transform.Find("FireStarsTrail").renderer.materials[0].renderQueue = ParticleData.RENDER_QUEUE;
        _laserParticle.transform.Find("Rays").renderer.materials[0].renderQueue = ParticleData.RENDER_QUEUE;
        _laserParticle.transform.Find("Line").renderer.materials[0].renderQueue = ParticleData.RENDER_QUEUE;
        _laserParticle.transform.Find("Smoke").renderer.materials[0].renderQueue = ParticleData.RENDER_QUEUE;
        _laserParticle.transform.Find("Smoke02").renderer.materials[0].renderQueue = ParticleData.RENDER_QUEUE;
        _laserParticle.transform.Find("Star").renderer.materials[0].renderQueue = ParticleData.RENDER_QUEUE;
        ShurikenParticleManager.StopParticles(_laserParticle.transform);
        ShurikenParticleManager.ClearParticles(_laserParticle.transform);
    }

    /// <summary>
    /// Hits every target in a cone, which is used by the flame mod. The int Random.Range excludes
    /// its maximum, so an angle of 5 yields a degree in [-5, 4], and 0 yields 0. The player's angle
    /// is reflected to face -x: 0.087 becomes π - 0.087, and -0.087 becomes -π + 0.087.
    /// </summary>
    protected virtual void ShootNormal()
    {
        float radian = UnityEngine.Random.Range(-SHOOT_RAND_ANGLE.value, SHOOT_RAND_ANGLE.value) * 0.017453292f;
        float zdis = WeaponGeneralLogicV2.WEAPON_HIT_RANGE[_weaponID.value];
        if (_basicPlayer.IsPlayer())
        {
            zdis = -zdis;
            if (!(radian <= 0)) radian = Mathf.PI - radian;
            else radian = -Mathf.PI - radian;
        }
        _currentInteractiveType = NormalInteractiveType;
        List<IAttackerUnit> control = CollisionManager.GetEntitiesInConeSorted((IAttackerUnit)this, radian, zdis, EntityData.GetTargetTypes(_basicPlayer.IsSpecialType()));
        bool flag = false;
        // Records how many targets this shot reached.
        _flamedNPCNumber.value = control.Count;
        IAttackerUnit i;
        foreach (IAttackerUnit iii in control)
        {
            i = iii;
            InteractiveManager.TryInteract((IAttackerUnit)this, i, _interactiveType.ToArray());
            // At most one RegainEyeHPR per shot, when any target's hit force matches the eye
            // NPC's.
            if (!flag && i is BaseNPC)
                if (_basicPlayer.GetEyeNPC() != null)
                    if ((i as BaseNPC).GetHitForce() == _basicPlayer.GetEyeNPC().GetHitForce()) flag = true;
        }
        if (flag) _basicPlayer.RegainEyeHPR();
    }

    /// <summary>
    /// Same cone logic as ShootNormal, but with a range of two screen widths, and it does not
    /// update the target count.
    /// </summary>
    protected virtual void ShootLaser()
    {
        float radian = UnityEngine.Random.Range(-SHOOT_RAND_ANGLE.value, SHOOT_RAND_ANGLE.value) * 0.017453292f;
        float zdis = GlobalVars.GetScreenWidthForAspect() * 2;
        if (_basicPlayer.IsPlayer())
        {
            zdis = -zdis;
            if (!(radian <= 0)) radian = Mathf.PI - radian;
            else radian = -Mathf.PI - radian;
        }
        _currentInteractiveType = NormalInteractiveType;
        List<IAttackerUnit> control = CollisionManager.GetEntitiesInConeSorted((IAttackerUnit)this, radian, zdis, EntityData.GetTargetTypes(_basicPlayer.IsSpecialType()));
        bool flag = false;
        IAttackerUnit i;
        foreach (IAttackerUnit iii in control)
        {
            i = iii;
            InteractiveManager.TryInteract((IAttackerUnit)this, i, _interactiveType.ToArray());
            if (!flag && i is BaseNPC)
                if (_basicPlayer.GetEyeNPC() != null)
                    if ((i as BaseNPC).GetHitForce() == _basicPlayer.GetEyeNPC().GetHitForce()) flag = true;
        }
        if (flag) _basicPlayer.RegainEyeHPR();
    }

    /// <summary>
    /// Targets only the nearest entity along the shot angle. A first shot has no spread. The miss
    /// endpoint aa lies two screen widths along the angle and is then made relative to the player.
    /// </summary>
    protected virtual void ShootBullet()
    {
        float radian = (!_isFirstShot) ? UnityEngine.Random.Range(-SHOOT_RAND_ANGLE.value, SHOOT_RAND_ANGLE.value) * 0.017453292f : 0;
        float yradian = radian * LevelConstants.FieldOfViewTangent;
        if (_basicPlayer.IsPlayer())
        {
            if (!(radian <= 0))
            {
                radian = Mathf.PI - radian;
                yradian = Mathf.PI - yradian;
            }
            else
            {
                radian = -Mathf.PI - radian;
                yradian = -Mathf.PI - yradian;
            }
        }
        _currentInteractiveType = NormalInteractiveType;
        IAttackerUnit hit = CollisionManager.FindNearestAhead((IAttackerUnit)this, radian, EntityData.GetTargetTypes(_basicPlayer.IsSpecialType()));
        float zade = GlobalVars.GetScreenWidthForAspect() * 2;
        if (_basicPlayer.IsPlayer()) zade = -zade;
        Vector3 aa;
        aa = default(Vector3);
        aa = _playerTransform.position;
        aa.x = aa.x + Mathf.Abs(zade) * Mathf.Cos(radian);
        aa.z = aa.z + Mathf.Abs(zade) * Mathf.Sin(radian);
        aa.y = aa.z * LevelConstants.FieldOfViewTangent;
        aa -= _playerTransform.position;
        float a1;
        if (!ReferenceEquals(hit, null))
        {
            // Signed x distance to the target. Zero becomes -1 for the player and 1 otherwise, so
            // the distance still points the facing way.
            a1 = hit.GetPosition().x - _playerTransform.position.x;
            if (a1 == 0) if (_basicPlayer.IsPlayer()) a1 = -1;
                else a1 = 1;
            // A found target is hit only when IsMissed refuses the miss, or on a first
            // shot. Otherwise the shot misses and hit becomes null. Critical status is rolled only
            // for shots that land.
            if ((!IsMissed(a1, MAX_MISS_RATE.value)) || _isFirstShot)
            {
                // On a hit, the bullet ends at the target and zade becomes the signed x distance.
                aa = hit.GetPosition() - _playerTransform.position;
                zade = a1;
                if ((RollChance(CRITICAL_RATE.value))) _isCritical = true;
                else _isCritical = false;
                // The interaction's return value replaces hit, and the NPC and explosion checks
                // below use that value.
                hit = InteractiveManager.TryInteract((IAttackerUnit)this, hit, _interactiveType.ToArray());
            }
            else hit = null;
        }
        if (hit is BaseNPC) OnHitNpc();
        if (hit is BaseNPC)
            if (_basicPlayer.GetEyeNPC() != null)
                if ((hit as BaseNPC).GetHitForce() == _basicPlayer.GetEyeNPC().GetHitForce()) _basicPlayer.RegainEyeHPR();
        // The visual bullet is drawn after damage. yradian sets its vertical angle, and aa sets
        // its end offset.
        FireGun(yradian, zade, aa, _basicPlayer.IsPlayer());
        // A landed critical with a positive explode range switches to the explosion type. Then
        // every entity gathered within that range of the target's x and z gets a Tag01
        // interaction.
        if ((!(ReferenceEquals(hit, null))) && _isCritical && (!(_basicPlayer.AUTOGUN_CRITICAL_EXPLODE_RANGE.value <= 0)))
        {
            _currentInteractiveType = ExplosionInteractiveType;
            Vector3 aaa = hit.GetPosition();
            List<IAttackerUnit> c1 = CollisionManager.GatherBlockingEntities(aaa.x, aaa.z, EntityData.GetTargetTypes(_basicPlayer.IsSpecialType()), _basicPlayer.AUTOGUN_CRITICAL_EXPLODE_RANGE.value);
            for (int i = 0; i < c1.Count; i++)
            {
                InteractiveManager.ApplyInteraction((IAttackerUnit)this, c1[i], new int[] { InteractiveManager.Tag01 });
            }
        }
    }

    /// <summary>
    /// Acts only when the flame particle exists and this state is the player's current one. Dead or
    /// inactive turns everything off. Shooting emits fire and ball along the facing direction, with
    /// -x for the player. Idle stops those two, and the spark drifts upward and backward.
    /// </summary>
    protected virtual void UpdateFlameEffect()
    {
        if (_flameParticle == null) return;
        bool aa = GetStateId() == _basicPlayer.GetCurrentPlayerState().GetStateId();
        Transform p1 = _flameParticle.transform.Find("fire");
        Transform p2 = _flameParticle.transform.Find("ball");
        Transform p3 = _flameParticle.transform.Find("spark");
        if (p1 == null || p2 == null || p3 == null) return;
        float lx = _playerTransform.position.x;
        float ly = _playerTransform.position.y;
        float lz = _playerTransform.position.z;
        ly += SHOOT_POSITION_OFFSET_Y;
        if (_basicPlayer.IsPlayer()) lx -= SHOOT_POSITION_OFFSET_X;
        else lx += SHOOT_POSITION_OFFSET_X;
        // All three emitters stop, and the method returns before spark emission is forced back on
        // below.
        if ((!aa) || _basicPlayer.IsDead2())
        {
            if (p1.particleEmitter.emit) p1.particleEmitter.emit = false;
            if (p2.particleEmitter.emit) p2.particleEmitter.emit = false;
            if (p3.particleEmitter.emit) p3.particleEmitter.emit = false;
            return;
        }
        if (_isShooting)
        {
            if (!p1.particleEmitter.emit) p1.particleEmitter.emit = true;
            if (!p2.particleEmitter.emit) p2.particleEmitter.emit = true;
            if (_basicPlayer.IsPlayer())
            {
                p1.particleEmitter.worldVelocity = new Vector3(-600, 0, 0);
                p3.particleEmitter.worldVelocity = new Vector3(-500, 0, 0);
                ((ParticleAnimator)p1.GetComponent(typeof(ParticleAnimator))).worldRotationAxis = new Vector3(0, 0, -1);
                ((ParticleAnimator)p3.GetComponent(typeof(ParticleAnimator))).worldRotationAxis = new Vector3(0, 0, -1);
                // The ball sits at local z -5 for the player and +5 otherwise. The idle branch
                // keeps the same depths.
                p2.transform.localPosition = new Vector3(p2.transform.localPosition.x, p2.transform.localPosition.y, -5);
            }
            else
            {
                p1.particleEmitter.worldVelocity = new Vector3(600, 0, 0);
                p3.particleEmitter.worldVelocity = new Vector3(500, 0, 0);
                ((ParticleAnimator)p1.GetComponent(typeof(ParticleAnimator))).worldRotationAxis = new Vector3(0, 0, 1);
                ((ParticleAnimator)p3.GetComponent(typeof(ParticleAnimator))).worldRotationAxis = new Vector3(0, 0, 1);
                p2.transform.localPosition = new Vector3(p2.transform.localPosition.x, p2.transform.localPosition.y, 5);
            }
        }
        else
        {
            if (p1.particleEmitter.emit) p1.particleEmitter.emit = false;
            if (p2.particleEmitter.emit) p2.particleEmitter.emit = false;
            if (_basicPlayer.IsPlayer())
            {
                p3.particleEmitter.worldVelocity = new Vector3(100, 400, 0);
                ((ParticleAnimator)p3.GetComponent(typeof(ParticleAnimator))).worldRotationAxis = new Vector3(0, 0, -1);
                p2.transform.localPosition = new Vector3(p2.transform.localPosition.x, p2.transform.localPosition.y, -5);
            }
            else
            {
                p3.particleEmitter.worldVelocity = new Vector3(-100, 400, 0);
                ((ParticleAnimator)p3.GetComponent(typeof(ParticleAnimator))).worldRotationAxis = new Vector3(0, 0, 1);
                p2.transform.localPosition = new Vector3(p2.transform.localPosition.x, p2.transform.localPosition.y, 5);
            }
        }
        // The spark keeps emitting whenever the state is active, whether or not it is shooting.
        if (!p3.particleEmitter.emit) p3.particleEmitter.emit = true;
    }

    /// <summary>
    /// Rotates the laser to yaw 0 for the player and 180 otherwise. Its localPosition is set from
    /// world coordinates plus the muzzle offset and z -5, which places it correctly only because
    /// CreateLaserEffect leaves it unparented.
    /// </summary>
    protected virtual void UpdateLaserEffect()
    {
        if (_laserParticle == null) return;
        bool aa = GetStateId() == _basicPlayer.GetCurrentPlayerState().GetStateId();
        if (_basicPlayer.IsPlayer())
        {
            _laserParticle.transform.localEulerAngles = new Vector3(_laserParticle.transform.localEulerAngles.x, 0, _laserParticle.transform.localEulerAngles.z);
            _laserParticle.transform.localPosition = _playerTransform.position + new Vector3(-SHOOT_POSITION_OFFSET_X, SHOOT_POSITION_OFFSET_Y, -5);
        }
        else
        {
            _laserParticle.transform.localEulerAngles = new Vector3(_laserParticle.transform.localEulerAngles.x, 180, _laserParticle.transform.localEulerAngles.z);
            _laserParticle.transform.localPosition = _playerTransform.position + new Vector3(SHOOT_POSITION_OFFSET_X, SHOOT_POSITION_OFFSET_Y, -5);
        }
        // Plays only while this state is current, the player is alive and shooting is on, and it
        // stops otherwise.
        if (!aa || _basicPlayer.IsDead2() || (!_isShooting))
            ShurikenParticleManager.StopParticles(_laserParticle.transform);
        else ShurikenParticleManager.PlayParticles(_laserParticle.transform);
    }
}
