/*
 * Runs a weapon state in which the weapon must charge before each shot, then fires one shot
 * through a cone that can pass through several targets. Each frame, UpdateState decides the
 * movement state, then calls UpdateShooting to advance the charge, cooldown and super-charge
 * visuals, then UpdateAnimation to pick animation layers and faces from the same flags. A charge
 * starts when the controller counter for this weapon equals RetryLimitB. RetryLimitA or
 * RetryLimitC cancels the charge before it completes, or fires once it has completed. Firing sets
 * _isCritical and _isSuperCharge, which GetAttackInfo reads to compute damage. Each shot is paid
 * in ammo, or in HP when ammo is short and an HP-to-ammo rate is set.
 */
using System;
[Serializable]
public class PlayerWithSniper : BasePlayerState, Combat.IAttackInfo
{
    /// <summary>
    /// True only during the frame a shot is fired. UpdateShooting clears it each frame once
    /// CanAttack passes, and UpdateAnimation reads it to play the shoot animation.
    /// </summary>
    protected bool _onShoot;
    protected bool _isCharging;
    protected Counter _ammo;
    /// <summary>
    /// Lowered by deltaTime every shooting frame and allowed to go negative. A new charge may start
    /// only when it is at or below zero, and firing resets it to Cooldown.
    /// </summary>
    protected SafeFloat _CDTimeLeft;
    protected SafeFloat _ChargeTimeLeft;
    [NonSerialized]
    protected static float ChargeSoundWindowStart = 0;
    [NonSerialized]
    protected static int ChargeLowSoundIndex = 3;
    [NonSerialized]
    protected static int ChargeHighSoundIndex = 4;
    [NonSerialized]
    protected static float ChargeSoundWindowMid = 0.4F;
    [NonSerialized]
    protected static int ChargeReadySoundIndex = 5;
    [NonSerialized]
    protected static int FistChangeDelay = 3;
    [NonSerialized]
    protected static UnityEngine.Vector3 ChargeEffectScale = new UnityEngine.Vector3(0.95F,0.85F,0.95F);
    protected string STANDBY_ANI;
    protected string RUN_ANI;
    protected string STANDBY_SHOOT;
    protected string STANDBY_HOLD;
    protected string STANDBY_HIT;
    protected string RUN_HIT;
    protected string STANDBY_READY_WEAPON;
    protected string RUN_READY_WEAPON;
    protected string LINE_ANI;
    protected string DieAnimation;
    protected SafeFloat Cooldown;
    protected SafeFloat CHARGE_TIME;
    protected float ANI_CHARGE_TIME;
    protected SafeFloat CRITICAL_RATE;
    protected SafeFloat MAX_MISS_RATE;
    protected SafeInt SHOOT_RAND_ANGLE;
    protected int SHOOT_POSITION_OFFSET_X;
    protected int SHOOT_POSITION_OFFSET_Y;
    /// <summary>
    /// Duration of the current charge, computed by CalculateChargeTime when the charge starts. The
    /// playback speed of the hold animation is derived from it.
    /// </summary>
    protected SafeFloat _currentChargeTime;
    protected float CAMERA_SHAKE_TIME;
    protected float CAMERA_SHAKE_RANGE;
    protected UnityEngine.Vector3 BULLET_INIT_POSITION_SHIFT;
    protected UnityEngine.Vector2 BULLET_INIT_SPEED_X_RANGE;
    protected UnityEngine.Vector2 BULLET_INIT_SPEED_Y_RANGE;
    protected UnityEngine.Vector2 BULLET_INIT_SPEED_Z_RANGE;
    protected UnityEngine.Vector2 BULLET_INIT_SCALE_RANGE;
    protected int BULLET_ROTATE_SPEED;
    protected int BULLET_HIT_GROUND_LIMITED;
    [NonSerialized]
    protected static string ChargePrepareAnimation = "SniperChargePrepareAni";
    [NonSerialized]
    protected static string ChargeReadyAnimation = "SniperChargeReadyAni";
    /// <summary>
    /// Countdown of empty attempts left before the switch to fist. It starts at FistChangeDelay and
    /// is reset to it after each switch.
    /// </summary>
    protected int _changeToFistTimeLeft;
    protected bool _isCritical;
    protected UnityEngine.GameObject _superChargeParticle;
    protected UnityEngine.GameObject _superChargeLightEffect;
    protected UnityEngine.Animation _superChargeLightAnimation;
    /// <summary>
    /// Alternates the charge light between its prepare and ready animations. It becomes true when
    /// prepare starts and false when ready starts.
    /// </summary>
    protected bool _superChargeAniReady;
    [NonSerialized]
    protected static int PierceTargetLimit = 5;
    public PlayerWithSniper(
        UnityEngine.Animation playerAnimation, 
        UnityEngine.Transform playerTransform, 
        BasicPlayer basicPlayer, 
        UnityEngine.GameObject gunObject, 
        int weaponControlId, 
        int weaponLevel, 
        int weaponSlot, 
        int weaponId, 
        int[] interactiveTypes, 
        int[] activeSkillTypes)
         : 
        base(playerAnimation, playerTransform, basicPlayer, weaponControlId, weaponLevel, weaponSlot, weaponId, interactiveTypes, activeSkillTypes)
    {
        // Each per-weapon table is indexed by weaponId, so weaponId must be a valid index into all
        // of them.
        STANDBY_ANI = WeaponGeneralLogicV2.StandbyAnimations[weaponId];
        RUN_ANI = WeaponGeneralLogicV2.RunAnimations[weaponId];
        STANDBY_SHOOT = WeaponGeneralLogicV2.StandbyShootAnimations[weaponId];
        STANDBY_HOLD = WeaponGeneralLogicV2.StandbyHoldAnimations[weaponId];
        STANDBY_HIT = WeaponGeneralLogicV2.StandbyHitAnimations[weaponId];
        RUN_HIT = WeaponGeneralLogicV2.RunHitAnimations[weaponId];
        STANDBY_READY_WEAPON = WeaponGeneralLogicV2.StandbyReadyWeaponAnimations[weaponId];
        RUN_READY_WEAPON = WeaponGeneralLogicV2.RunReadyWeaponAnimations[weaponId];
        LINE_ANI = WeaponGeneralLogicV2.kzp[weaponId];
        DieAnimation = "All_Die";
        Cooldown = new SafeFloat(1f / WeaponGeneralLogicV2.GetAttackSpeedPerSecond(weaponId, weaponLevel) - WeaponGeneralLogicV2.kyi[weaponId]);
        ANI_CHARGE_TIME = 0.6F;
        CRITICAL_RATE = new SafeFloat(WeaponGeneralLogicV2.CriticalRates[weaponId]);
        MAX_MISS_RATE = new SafeFloat(WeaponGeneralLogicV2.MaxMissRates[weaponId]);
        // Spread is narrowed by the player's accuracy ratio and truncated to an int. Example: 10 ×
        // (1 − 0.25) = 7.5 becomes 7.
        SHOOT_RAND_ANGLE = new SafeInt((int)(WeaponGeneralLogicV2.ShootRandAngles[weaponId] * (1 - basicPlayer.ACCURATE_ANGLE_DOWN_RATIO.value)));
        SHOOT_POSITION_OFFSET_X = (int)WeaponGeneralLogicDataV2.GetShootPositionOffset(weaponId).x;
        SHOOT_POSITION_OFFSET_Y = (int)WeaponGeneralLogicDataV2.GetShootPositionOffset(weaponId).y;
        CAMERA_SHAKE_TIME = WeaponGeneralLogicDataV2.GetCameraShakeTime(weaponId);
        // Shake range is the per-weapon range scaled by the camera's DefaultSmoothing.
        CAMERA_SHAKE_RANGE = BasicCamera.DefaultSmoothing * WeaponGeneralLogicDataV2.GetCameraShakeRange(weaponId);
        BULLET_INIT_POSITION_SHIFT = WeaponGeneralLogicV2.BulletInitPositionShifts[weaponId];
        BULLET_INIT_SPEED_X_RANGE = WeaponGeneralLogicV2.BulletInitSpeedXRanges[weaponId];
        BULLET_INIT_SPEED_Y_RANGE = WeaponGeneralLogicV2.BulletInitSpeedYRanges[weaponId];
        BULLET_INIT_SPEED_Z_RANGE = WeaponGeneralLogicV2.BulletInitSpeedZRanges[weaponId];
        BULLET_INIT_SCALE_RANGE = WeaponGeneralLogicV2.BulletInitScaleRanges[weaponId];
        BULLET_ROTATE_SPEED = WeaponGeneralLogicV2.BulletRotateSpeeds[weaponId];
        BULLET_HIT_GROUND_LIMITED = WeaponGeneralLogicV2.BulletHitGroundLimits[weaponId];
        // Base charge time is shortened by the _chargeDown ratio. Example: 0.8 × (1 − 0.25) = 0.6
        // s.
        CHARGE_TIME = new SafeFloat(WeaponGeneralLogicV2.kyi[weaponId] * (1 - _chargeDown.value));
        _currentChargeTime = new SafeFloat(CHARGE_TIME.value);
        // _interactiveType is passed to InteractiveManager.TryInteract for every hit target. When
        // it contains Tag37, the added entry in _weaponskill_activeType is later appended to the
        // target types of each shot.
        _interactiveType.Add(InteractiveManager.Tag01);
        if (InteractiveManager.ListContainsTag(_interactiveType, InteractiveManager.Tag37))
            _weaponskill_activeType.Add(EntityData.hcp);
        // Each of these three sounds is instantiated from its asset, set not to loop, and appended
        // to _soundList in this order.
        UnityEngine.AudioSource upSound = (UnityEngine.AudioSource)((UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.SniperUpSound) as UnityEngine.GameObject)).GetComponent(typeof(UnityEngine.AudioSource));
        upSound.loop = false;
        _soundList.Add(upSound);
        UnityEngine.AudioSource aimedSound = (UnityEngine.AudioSource)((UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.SniperAimedSound) as UnityEngine.GameObject)).GetComponent(typeof(UnityEngine.AudioSource));
        aimedSound.loop = false;
        _soundList.Add(aimedSound);
        UnityEngine.AudioSource chargedSound = (UnityEngine.AudioSource)((UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.FullyChargedSound) as UnityEngine.GameObject)).GetComponent(typeof(UnityEngine.AudioSource));
        chargedSound.loop = false;
        _soundList.Add(chargedSound);
        _onShoot = false;
        _isCharging = false;
        _gunFirer = new GunFirer(PlayerData.fnx, gunObject, 1);
        // The 0.001 offset keeps float error from truncating the ammo count one too low. Example:
        // 10 × (1 + 0.3) can evaluate to 12.9999, and the offset lets it become 13 instead of 12.
        _ammo = new Counter((int)(MAX_AMMO.value * (1f + _basicPlayer.AMO_RATIO.value) + 0.001F));
        _CDTimeLeft = new SafeFloat(0);
        _ChargeTimeLeft = new SafeFloat(0);
        _changeToFistTimeLeft = FistChangeDelay;
        this.ConfigureAnimations();
        // The super-charge particle starts with emission off, offset 9 units along x (+9 for
        // non-player, −9 for player), 100 along y and 5 along z from the player. UpdateShooting
        // moves it to follow each frame.
        _superChargeParticle = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/SuperChargeParticle") as UnityEngine.GameObject);
        _superChargeParticle.particleEmitter.emit = false;
        _superChargeParticle.renderer.materials[0].renderQueue = ParticleData.fim;
        _superChargeParticle.transform.position = _basicPlayer.GetPosition() + new UnityEngine.Vector3((_basicPlayer.IsPlayer()?9:-9),100,5);
        _superChargeLightEffect = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/Particle/SniperChargeEffect") as UnityEngine.GameObject);
        // A zero scale hides the light effect until a super charge is ready.
        _superChargeLightEffect.transform.localScale = UnityEngine.Vector3.zero;
        _superChargeLightEffect.transform.Find("SniperChargeInner").renderer.materials[0].renderQueue = ParticleData.fim;
        _superChargeLightAnimation = _superChargeLightEffect.animation;
        _superChargeLightAnimation[ChargePrepareAnimation].speed = 1;
        _superChargeLightAnimation[ChargeReadyAnimation].speed = 1;
    }
    /// <summary>
    /// Assigns animation layers so the clips can stack: the death clip on layer 10 overrides
    /// everything, shoot and line on layer 3, hold and standby-ready on layer 2, and the hit and
    /// run-ready clips on layer 1. Most overlay clips blend additively.
    /// </summary>
    public override void ConfigureAnimations()
    {
        _playerAnimation[STANDBY_SHOOT].layer = 3;
        _playerAnimation[STANDBY_SHOOT].blendMode = UnityEngine.AnimationBlendMode.Blend;
        _playerAnimation[STANDBY_HOLD].layer = 2;
        // Stretches the hold animation over the charge duration. Example: a 1.2 s charge gives a
        // speed of 0.6 / 1.2 = 0.5.
        _playerAnimation[STANDBY_HOLD].speed = ANI_CHARGE_TIME / _currentChargeTime.value;
        _playerAnimation[STANDBY_HOLD].blendMode = UnityEngine.AnimationBlendMode.Additive;
        _playerAnimation[STANDBY_HIT].layer = 1;
        _playerAnimation[STANDBY_HIT].blendMode = UnityEngine.AnimationBlendMode.Additive;
        _playerAnimation[STANDBY_HIT].speed = 1.5F;
        _playerAnimation[RUN_HIT].layer = 1;
        _playerAnimation[RUN_HIT].blendMode = UnityEngine.AnimationBlendMode.Additive;
        _playerAnimation[RUN_HIT].speed = 2;
        _playerAnimation[STANDBY_READY_WEAPON].layer = 2;
        _playerAnimation[STANDBY_READY_WEAPON].blendMode = UnityEngine.AnimationBlendMode.Blend;
        _playerAnimation[RUN_READY_WEAPON].layer = 1;
        // Run-ready playback starts 0.1 s into the clip.
        _playerAnimation[RUN_READY_WEAPON].time = 0.1F;
        _playerAnimation[RUN_READY_WEAPON].blendMode = UnityEngine.AnimationBlendMode.Additive;
        _playerAnimation[LINE_ANI].layer = 3;
        _playerAnimation[LINE_ANI].blendMode = UnityEngine.AnimationBlendMode.Additive;
        _playerAnimation[DieAnimation].wrapMode = UnityEngine.WrapMode.ClampForever;
        _playerAnimation[DieAnimation].layer = 10;
        _playerAnimation[DieAnimation].blendMode = UnityEngine.AnimationBlendMode.Blend;
        // The blink timer starts at a random value so blinks do not line up.
        _flapEyeLeftTime = UnityEngine.Random.value * BasePlayerState.MAX_FLAP_EYE_LEFT_TIME;
    }
    public override void UpdateState()
    {
        // Retreating, incapacitated or dead players lose any charge, cooldown and super-charge
        // progress, and the super-charge effects are hidden at once.
        if (_basicPlayer.IsRetreating() || _basicPlayer.IsIncapacitated() || _basicPlayer.IsDead2())
        {
            _onShoot = false;
            _CDTimeLeft.value = 0;
            _isCharging = false;
            _ChargeTimeLeft.value = 0;
            _isSuperCharge = false;
            _currentSuperChargeTime = 0;
            _superChargeParticle.particleEmitter.emit = false;
            _superChargeLightEffect.transform.localScale = UnityEngine.Vector3.zero;
            _superChargeLightAnimation.Stop();
        }
        // While charging or cooling down, base.UpdateState is skipped and the state is held at
        // standby (unless dead), so the player stays in place until the shot cycle ends.
        if (_isCharging || 0 < _CDTimeLeft.value)
        {
            if (_currentState != BasePlayerState.CURRENT_STATE_DIE)
                _currentState = BasePlayerState.CURRENT_STATE_STANDBY;
        }
        else
        {
            base.UpdateState();
        }
        // Shooting, animation and effect updates run only while IsInActionState() returns false.
        // Shooting is further skipped in the finished state and while incapacitated.
        if (!MonoBasicLevel.levelManager.IsInActionState())
        {
            if (!MonoBasicLevel.levelManager.IsFinishedState())
                if (!_basicPlayer.IsIncapacitated())
                    this.UpdateShooting();
            this.UpdateAnimation();
            this.RefreshEffect();
            _gunFirer.UpdateEffects();
        }
    }
    private void UpdateAnimation()
    {
        // _isStopAnimation freezes all animation changes made by this method.
        if (_isStopAnimation)
            return;
        if (_currentState == BasePlayerState.CURRENT_STATE_DIE)
        {
            // The death clip is started once and clamps on its last frame, so this branch does
            // nothing on later frames.
            if (!_playerAnimation.IsPlaying(DieAnimation))
            {
                _playerAnimation.Stop();
                _playerAnimation.Play(DieAnimation);
                _basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC6);
            }
        }
        else
        {
            if (_currentState == BasePlayerState.CURRENT_STATE_STANDBY)
            {
                // In standby, the hold layer plays while charging, is swapped for the shoot clip
                // on the frame a shot fires, and is stopped otherwise. The base standby loop
                // cross-fades underneath in every case.
                if (_isCharging)
                    _playerAnimation.CrossFade(STANDBY_HOLD,0);
                else if (_onShoot)
                {
                    _playerAnimation.Stop(STANDBY_HOLD);
                    _playerAnimation.Play(STANDBY_SHOOT);
                }
                else
                    _playerAnimation.Stop(STANDBY_HOLD);
                _playerAnimation.CrossFade(STANDBY_ANI);
            }
            else if (_currentState == BasePlayerState.CURRENT_STATE_WALK)
            {
                // Starting to walk cancels the standby-ready clip and any hold pose.
                if (_playerAnimation.IsPlaying(STANDBY_READY_WEAPON))
                    _playerAnimation.Stop(STANDBY_READY_WEAPON);
                _playerAnimation.CrossFade(RUN_ANI,0);
                _playerAnimation.Stop(STANDBY_HOLD);
            }
            // Blink countdown. When it passes below zero, it is rerolled and one of two faces is
            // chosen by a random draw against FLAP_EYE_FREQUENCY_LOW.
            if (0 <= _flapEyeLeftTime)
                _flapEyeLeftTime -= UnityEngine.Time.deltaTime;
            else
            {
                _flapEyeLeftTime = UnityEngine.Random.value * BasePlayerState.MAX_FLAP_EYE_LEFT_TIME;
                if (BasePlayerState.FLAP_EYE_FREQUENCY_LOW <= UnityEngine.Random.value)
                    _basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC2);
                else
                    _basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC3);
            }
            // Running speed and facial expression depend on whether NPCs are attacking. A finished
            // standby-hit clip is stopped only when none are attacking.
            if (!_basicPlayer.HasAttackingNpcs())
            {
                _playerAnimation[RUN_ANI].speed = 1.3F;
                if (_playerAnimation.IsPlaying(STANDBY_HIT))
                    if (!(_playerAnimation[STANDBY_HIT].normalizedTime < 1))
                        _playerAnimation.Stop(STANDBY_HIT);
            }
            else
            {
                _playerAnimation[RUN_ANI].speed = 2.5F;
                _basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC5);
            }
            // While holding, the hold speed is kept in sync with the current charge time. The face
            // changes once half the charge remains, and the line clip starts when the charge
            // reaches zero.
            if (_playerAnimation.IsPlaying(STANDBY_HOLD))
            {
                _playerAnimation[STANDBY_HOLD].speed = ANI_CHARGE_TIME / _currentChargeTime.value;
                if (_ChargeTimeLeft.value <= _currentChargeTime.value * 0.5F)
                {
                    _basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC4);
                    if (_ChargeTimeLeft.value <= 0)
                        if (!_playerAnimation.IsPlaying(LINE_ANI))
                            _playerAnimation.Play(LINE_ANI);
                }
            }
            else if (_playerAnimation.IsPlaying(LINE_ANI))
                _playerAnimation.Stop(LINE_ANI);
            // A pending hit plays the hit clip that matches the current state, if it is not
            // already playing.
            if (_basicPlayer.IsHitPending())
            {
                if (_currentState == BasePlayerState.CURRENT_STATE_STANDBY)
                {
                    if (!_playerAnimation.IsPlaying(STANDBY_HIT))
                        _playerAnimation.Play(STANDBY_HIT);
                }
                else if (_currentState == BasePlayerState.CURRENT_STATE_WALK)
                {
                    if (!_playerAnimation.IsPlaying(RUN_HIT))
                        _playerAnimation.Play(RUN_HIT);
                }
                _basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC5);
            }
            // _onReadyWeapon is a one-shot request: it is cleared here, and the ready clip for the
            // current state is played.
            if (_onReadyWeapon)
            {
                _onReadyWeapon = false;
                if (_currentState == BasePlayerState.CURRENT_STATE_STANDBY)
                {
                    if (!_playerAnimation.IsPlaying(STANDBY_READY_WEAPON))
                        _playerAnimation.Play(STANDBY_READY_WEAPON);
                }
                else if (_currentState == BasePlayerState.CURRENT_STATE_WALK)
                {
                    if (!_playerAnimation.IsPlaying(RUN_READY_WEAPON))
                        _playerAnimation.Play(RUN_READY_WEAPON);
                }
            }
        }
    }
    private void UpdateShooting()
    {
        int holdLoops;
        float holdTime;
        int ammoCost;
        float shootAngle;
        float bulletAngle;
        float shootRange;
        UnityEngine.Vector3 targetOffset;
        bool hitMarkedTarget;
        float missDistance;
        int[] targetTypes;
        System.Collections.Generic.List<Combat.IAttackerUnit> targets;
        bool isMiss;
        bool hitNpc;
        int index;
        Combat.IAttackerUnit target;
        UnityEngine.GameObject explodeParticle;
        float rotationY;
        UnityEngine.Quaternion rotation;
        if (_currentState == BasePlayerState.CURRENT_STATE_DIE)
            return;
        if (!_basicPlayer.CanAttack())
            return;
        // The cooldown ticks only while the player can attack and is not dead.
        _CDTimeLeft.value -= UnityEngine.Time.deltaTime;
        _onShoot = false;
        Combat.IEnemyCounter controller = _basicPlayer.GetController();
        // Super charge is allowed either when the counter's first value covers the full super
        // charge cost, or, with a positive HP-to-ammo rate, when the HP that cost would convert to
        // stays below the current HP. The HP price per unit of ammo is max HP / 100 / the
        // counter's second value / HP_TO_AMMO_RATE.
        bool canSuperCharge = _superChargeCost.value <= _ammo.GetCount() || _ammo.GetCount() < _superChargeCost.value && 0 < _basicPlayer.HP_TO_AMMO_RATE.value && _superChargeCost.value * _basicPlayer.GetMaxHp() / 100f / _ammo.GetMax() / _basicPlayer.HP_TO_AMMO_RATE.value < _basicPlayer.GetCurrentHp();
        // A shot is possible with infinite ammo, with any ammo left, or when the HP price of one
        // ammo is below current HP. Example: max HP 1000, counter max 10 and rate 2 price one ammo
        // at 1000 / 100 / 10 / 2 = 0.5 HP.
        bool canShoot = _ammoInfinite || !_ammo.IsEmpty() || 0 < _basicPlayer.HP_TO_AMMO_RATE.value && _basicPlayer.GetMaxHp() / 100f / _ammo.GetMax() / _basicPlayer.HP_TO_AMMO_RATE.value < _basicPlayer.GetCurrentHp();
        // A charge can start only when the weapon's counter equals RetryLimitB, the cooldown has
        // expired and no ready-weapon clip is pending.
        if (controller.GetCounter(_weaponControlID + 1) == GlobalVars.RetryLimitB)
            if (0 >= _CDTimeLeft.value)
                if (!_onReadyWeapon)
                {
                    if (!canShoot)
                    {
                        // An empty attempt counts only while the empty sound is not already
                        // playing, so holding the input does not count every frame. Without an
                        // HP-to-ammo rate, the third counted attempt switches to fist.
                        if (!_soundList[BasePlayerState.SoundEmpty].isPlaying)
                        {
                            this.PlaySound(BasePlayerState.SoundEmpty);
                            _basicPlayer.GetCvManager().PlayAmmoEmptySound();
                            if (0 >= _basicPlayer.HP_TO_AMMO_RATE.value)
                                if (0 >= (_changeToFistTimeLeft -= 1))
                                {
                                    _basicPlayer.SwitchToFist();
                                    _changeToFistTimeLeft = FistChangeDelay;
                                }
                        }
                    }
                    else if (!_isCharging)
                    {
                        // Charge time is fixed when the charge begins, and super-charge progress
                        // starts from zero.
                        _currentChargeTime.value = this.CalculateChargeTime();
                        _isCharging = true;
                        _ChargeTimeLeft.value = _currentChargeTime.value;
                        _currentSuperChargeTime = 0;
                        _isSuperCharge = false;
                    }
                }
        if (_isCharging)
        {
            _ChargeTimeLeft.value -= UnityEngine.Time.deltaTime;
            if (0 < _ChargeTimeLeft.value)
            {
                // Before the charge completes, RetryLimitA or RetryLimitC cancels it with no shot
                // fired and no ammo spent.
                if (controller.GetCounter(_weaponControlID + 1) == GlobalVars.RetryLimitA || controller.GetCounter(_weaponControlID + 1) == GlobalVars.RetryLimitC)
                {
                    _isCharging = false;
                    _ChargeTimeLeft.value = 0;
                    _currentSuperChargeTime = 0;
                    _isSuperCharge = false;
                }
                // holdTime is the position inside the current loop of the hold clip. Example: time
                // 1.3 with length 0.5 gives 2 loops and holdTime 0.3.
                holdLoops = (int)(_playerAnimation[STANDBY_HOLD].time / _playerAnimation[STANDBY_HOLD].length);
                holdTime = _playerAnimation[STANDBY_HOLD].time - _playerAnimation[STANDBY_HOLD].length * holdLoops;
                // Each charge sound plays when holdTime falls inside its 0.1 s window and that
                // sound is not already playing.
                if (!(holdTime <= ChargeSoundWindowStart) && !(ChargeSoundWindowStart + 0.1F <= holdTime))
                    if (!_soundList[ChargeLowSoundIndex].isPlaying)
                        this.PlaySound(ChargeLowSoundIndex);
                if (!(holdTime <= ChargeSoundWindowMid) && !(ChargeSoundWindowMid + 0.1F <= holdTime))
                    if (!_soundList[ChargeHighSoundIndex].isPlaying)
                        this.PlaySound(ChargeHighSoundIndex);
            }
            else
            {
                // Once the charge completes, every extra frame the input is held adds to the
                // super-charge time.
                _currentSuperChargeTime += UnityEngine.Time.deltaTime;
                if (controller.GetCounter(_weaponControlID + 1) == GlobalVars.RetryLimitA || controller.GetCounter(_weaponControlID + 1) == GlobalVars.RetryLimitC)
                {
                    // At the firing moment, a super charge requires the extra hold to reach
                    // _superChargeTime and canSuperCharge, as computed earlier this frame, to be
                    // true.
                    this.OnAttackTriggered();
                    _isSuperCharge = _superChargeTime.value <= _currentSuperChargeTime && canSuperCharge;
                    _isCharging = false;
                    _CDTimeLeft.value = Cooldown.value;
                    // The cost is 0 with infinite ammo, the super-charge cost (truncated) for a
                    // super charge, and 1 otherwise.
                    ammoCost = (int)(_ammoInfinite?0:(_isSuperCharge?_superChargeCost.value:1));
                    // When the ammo left is below ammoCost and ammo is not infinite, the shot is
                    // paid in HP at ammoCost times the per-ammo HP price.
                    if (_ammo.GetCount() < ammoCost && !_ammoInfinite)
                    {
                        _basicPlayer.ConsumeHp(ammoCost * _basicPlayer.GetMaxHp() / 100f / _ammo.GetMax() / _basicPlayer.HP_TO_AMMO_RATE.value);
                        _basicPlayer.PlayAmmoEffect(3,5);
                    }
                    else
                    {
                        // When enough ammo remains, it is deducted and OnAmmoConsumed is notified.
                        // The HP branch above leaves the ammo count unchanged.
                        _ammo.Decrease(ammoCost);
                        this.OnAmmoConsumed();
                    }
                    _onShoot = true;
                    // The random spread in degrees is converted to radians, and the bullet's
                    // visual angle is scaled by FieldOfViewTangent.
                    shootAngle = UnityEngine.Random.Range(-SHOOT_RAND_ANGLE.value,SHOOT_RAND_ANGLE.value) * 0.017453292F;
                    bulletAngle = shootAngle * LevelConstants.FieldOfViewTangent;
                    // For IsPlayer the angle is reflected across the vertical axis so the shot
                    // points toward −x. Example: 0.122 rad becomes π − 0.122 ≈ 3.02 rad, and
                    // −0.122 becomes −π + 0.122.
                    if (_basicPlayer.IsPlayer())
                        if (0 < shootAngle)
                        {
                            shootAngle = 3.14159265F - shootAngle;
                            bulletAngle = 3.14159265F - bulletAngle;
                        }
                        else
                        {
                            shootAngle = -3.14159265F - shootAngle;
                            bulletAngle = -3.14159265F - bulletAngle;
                        }
                    // Range is twice the screen width, negated for IsPlayer to match the mirrored
                    // direction.
                    shootRange = GlobalVars.GetScreenWidthForAspect() * 2;
                    if (_basicPlayer.IsPlayer())
                        shootRange = -shootRange;
                    targetOffset = default(UnityEngine.Vector3);
                    targetOffset = _playerTransform.position;
                    // The end point uses the absolute range, so the direction comes only from the
                    // angle. y is then set from the absolute z times FieldOfViewTangent, and the
                    // player position is subtracted at the end to leave an offset.
                    targetOffset.x += UnityEngine.Mathf.Abs(shootRange) * UnityEngine.Mathf.Cos(shootAngle);
                    targetOffset.z += UnityEngine.Mathf.Abs(shootRange) * UnityEngine.Mathf.Sin(shootAngle);
                    targetOffset.y = targetOffset.z * LevelConstants.FieldOfViewTangent;
                    targetOffset -= _playerTransform.position;
                    hitMarkedTarget = false;
                    missDistance = shootRange;
                    // Target types are the base types for this player, followed by any
                    // weapon-skill types. Example: 3 base types and 1 skill type give an array of
                    // 4.
                    targetTypes = new int[EntityData.GetTargetTypes(_basicPlayer.IsSpecialType()).Length + _weaponskill_activeType.Count];
                    EntityData.GetTargetTypes(_basicPlayer.IsSpecialType()).CopyTo(targetTypes, 0);
                    _weaponskill_activeType.CopyTo(targetTypes, EntityData.GetTargetTypes(_basicPlayer.IsSpecialType()).Length);
                    targets = CollisionManager.GetEntitiesInConeSorted(this,shootAngle,shootRange,targetTypes);
                    // Critical and miss are each rolled once per shot. A single miss skips every
                    // target, and _isCritical stays set until the next shot for GetAttackInfo to
                    // read.
                    if (this.RollChance(CRITICAL_RATE.value))
                        _isCritical = true;
                    else
                        _isCritical = false;
                    isMiss = this.IsMissed(missDistance,MAX_MISS_RATE.value);
                    hitNpc = false;
                    index = 0;
                    while (index < targets.Count)
                    {
                        if (index < PierceTargetLimit || EntityClassifier.IsOfClass(targets[index].GetClass(),DynamicObjectData.ObjectIdEntry33))
                            if (!isMiss)
                            {
                                target = targets[index];
                                Combat.IAttackerUnit interacted = InteractiveManager.TryInteract(this,target,_interactiveType.ToArray());
                                // A hit NPC counts as the marked target when its GetHitForce
                                // equals that of GetEyeNPC(). Hitting it triggers RegainEyeHPR
                                // after the loop.
                                if (!hitMarkedTarget && target is BaseNPC && null != _basicPlayer.GetEyeNPC())
                                    if ((target as BaseNPC).GetHitForce() == _basicPlayer.GetEyeNPC().GetHitForce())
                                        hitMarkedTarget = true;
                                if (target is BaseNPC)
                                    hitNpc = true;
                            }
                        index++;
                    }
                    if (hitNpc)
                        this.OnHitNpc();
                    if (hitMarkedTarget)
                        _basicPlayer.RegainEyeHPR();
                    // The bullet visuals and shoot sound play whether or not any target was hit.
                    this.FireBullet(bulletAngle,shootRange,targetOffset,_basicPlayer.IsPlayer());
                    this.PlaySound(BasePlayerState.SoundShoot);
                    if (_isSuperCharge)
                    {
                        explodeParticle = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/SuperChargeExplodeParticle") as UnityEngine.GameObject);
                        explodeParticle.transform.position = _basicPlayer.GetPosition() + new UnityEngine.Vector3((_basicPlayer.IsPlayer()?9:-9),100,0);
                        explodeParticle.transform.renderer.materials[0].renderQueue = ParticleData.fim;
                    }
                    // Clearing these now means the visuals block below hides the super-charge
                    // effects in this same frame.
                    _currentSuperChargeTime = 0;
                    _isSuperCharge = false;
                }
            }
        }
        // Super-charge visuals run only when the weapon has a positive super-charge ratio. They
        // are hidden with no progress, shown with the light animations once the charge is ready
        // and affordable, and shown as particles only while progress builds and the charge is
        // affordable.
        if (0 < _superChargeRatio.value)
        {
            if (0 >= _currentSuperChargeTime)
            {
                _superChargeParticle.particleEmitter.emit = false;
                _superChargeLightEffect.transform.localScale = UnityEngine.Vector3.zero;
                _superChargeLightAnimation.Stop();
            }
            else if (_superChargeTime.value <= _currentSuperChargeTime && canSuperCharge)
            {
                _superChargeParticle.particleEmitter.emit = true;
                // The ready sound plays only on the transition from hidden (zero scale) to shown.
                if (!_soundList[ChargeReadySoundIndex].isPlaying)
                    if (UnityEngine.Vector3.zero == _superChargeLightEffect.transform.localScale)
                        this.PlaySound(ChargeReadySoundIndex);
                rotationY = _basicPlayer.IsPlayer()?0:180;
                rotation = _superChargeLightEffect.transform.localRotation;
                rotation.y = rotationY;
                _superChargeLightEffect.transform.localRotation = rotation;
                _superChargeLightEffect.transform.localScale = ChargeEffectScale;
                // Prepare starts when neither clip is playing and the flag is false. On later
                // frames, once prepare finishes, ready starts and the flag clears, so the two
                // clips alternate.
                if (!_superChargeAniReady)
                    if (!_superChargeLightAnimation.IsPlaying(ChargePrepareAnimation))
                        if (!_superChargeLightAnimation.IsPlaying(ChargeReadyAnimation))
                        {
                            _superChargeLightAnimation.Play(ChargePrepareAnimation);
                            _superChargeAniReady = true;
                        }
                if (_superChargeAniReady)
                    if (!_superChargeLightAnimation.IsPlaying(ChargePrepareAnimation))
                        if (!_superChargeLightAnimation.IsPlaying(ChargeReadyAnimation))
                        {
                            _superChargeLightAnimation.Play(ChargeReadyAnimation);
                            _superChargeAniReady = false;
                        }
            }
            else if (canSuperCharge)
            {
                _superChargeParticle.particleEmitter.emit = true;
                _superChargeAniReady = false;
            }
        }
        // Both effects follow the player every frame, mirrored on x by whether this is the player.
        _superChargeParticle.transform.position = _basicPlayer.GetPosition() + new UnityEngine.Vector3((_basicPlayer.IsPlayer()?9:-9),100,5);
        _superChargeLightEffect.transform.position = _basicPlayer.GetPosition() + new UnityEngine.Vector3((_basicPlayer.IsPlayer()?9:-9),0,0);
    }
    /// <summary>
    /// Applies the high-HP bonus only when the HP rate is above the threshold. Example: 0.8 s × (1
    /// − 0.25) = 0.6 s.
    /// </summary>
    protected virtual float CalculateChargeTime()
    {
        float chargeTime;
        chargeTime = CHARGE_TIME.value;
        if (_basicPlayer.GetHpRate() <= _basicPlayer.MORE_HP_STRONG_SNIPER_HP_THRESHOLD.value)
            return chargeTime;
        chargeTime *= 1 - _basicPlayer.MORE_HP_STRONG_SNIPER_AIM_TIME_DECREASE_RATIO.value;
        return chargeTime;
    }
    protected virtual void FireBullet(
        float bulletAngle, 
        float shootRange, 
        UnityEngine.Vector3 targetOffset, 
        bool mirrored)
    {
        float shootX;
        float shootY;
        float shootZ;
        UnityEngine.Vector3 shellShift;
        shootX = _playerTransform.position.x;
        shootY = _playerTransform.position.y;
        shootZ = _playerTransform.position.z;
        // Each shot shakes the camera and ejects a shell offset by BULLET_INIT_POSITION_SHIFT,
        // with x mirrored when mirrored is true.
        MonoBasicLevel.levelManager.GetMainCamera().Shake(CAMERA_SHAKE_TIME,CAMERA_SHAKE_RANGE);
        shellShift = BULLET_INIT_POSITION_SHIFT;
        if (mirrored)
            shellShift.x = -shellShift.x;
        MonoBasicLevel.levelManager.GetParticleManager().AddBulletHit(_playerTransform.position + shellShift,_basicPlayer.IsPlayer(),BULLET_INIT_SPEED_X_RANGE,BULLET_INIT_SPEED_Y_RANGE,BULLET_INIT_SPEED_Z_RANGE,BULLET_INIT_SCALE_RANGE,BULLET_ROTATE_SPEED,BULLET_HIT_GROUND_LIMITED);
        // The muzzle offset is subtracted on x for IsPlayer and added otherwise, matching the
        // mirrored aim.
        if (_basicPlayer.IsPlayer())
            shootX -= SHOOT_POSITION_OFFSET_X;
        else
            shootX += SHOOT_POSITION_OFFSET_X;
        shootY += SHOOT_POSITION_OFFSET_Y;
        // Weapons whose kxm entry is black_shot_1 or black_shot_2 fire without range or angle and
        // spawn a BlackArrow. The early return also skips the elect_shot_1 effect.
        if (WeaponGeneralLogicV2.kxm[_weaponID.value] == "black_shot_1" || WeaponGeneralLogicV2.kxm[_weaponID.value] == "black_shot_2")
        {
            _gunFirer.Fire(shootX,shootY,shootZ,mirrored);
            BlackArrow blackArrow = MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateBlackArrow(new UnityEngine.Vector3(shootX,shootY,shootZ),mirrored);
            return;
        }
        _gunFirer.Fire(shootX,shootY,shootZ,shootRange,bulletAngle,targetOffset,mirrored);
        if (WeaponGeneralLogicV2.kxm[_weaponID.value] == "elect_shot_1")
            MonoBasicLevel.levelManager.GetParticleManager().AddElectSniperEffect(new UnityEngine.Vector3(shootX,shootY,shootZ),mirrored);
    }
    public override void OnStateExit()
    {
        base.OnStateExit();
        // Leaving the state hides the super-charge particle and light so they do not linger for
        // another weapon.
        _superChargeParticle.particleEmitter.emit = false;
        _superChargeLightEffect.transform.localScale = UnityEngine.Vector3.zero;
        _superChargeLightAnimation.Stop();
    }
    public override void ResetState(UnityEngine.Vector3 position, bool flag)
    {
        base.ResetState(position,flag);
        // Restores the base charge time before ConfigureAnimations recomputes the hold speed from
        // it, and clears every charge, cooldown and shot flag.
        _currentChargeTime.value = CHARGE_TIME.value;
        _CDTimeLeft.value = 0;
        _ChargeTimeLeft.value = 0;
        _currentSuperChargeTime = 0;
        _isSuperCharge = false;
        _onShoot = false;
        _isCharging = false;
        this.ConfigureAnimations();
        _gunFirer.ResetPositions();
        _superChargeParticle.particleEmitter.emit = false;
        _superChargeLightEffect.transform.localScale = UnityEngine.Vector3.zero;
        _superChargeLightAnimation.Stop();
    }
    public override void RefreshAnimation()
    {
        base.RefreshAnimation();
        // Re-applies this weapon's animation choices after the base refresh.
        this.UpdateAnimation();
    }
    public override void UpdateCooldown()
    {
        base.UpdateCooldown();
        // Effects keep updating on cooldown ticks as well as on state updates.
        this.RefreshEffect();
        _gunFirer.UpdateEffects();
    }
    public override int GetMaxAmmo()
    {
        return _ammo.GetMax();
    }
    public override int GetAmmo()
    {
        return _ammo.GetCount();
    }
    public override void UpdateCurrentTotalAmmo(int amount)
    {
        // Adds raw ammo, while RegainRatioResource adds a ratio of the ammo; both are applied by
        // Counter.
        _ammo.Add(amount);
    }
    public override void RegainRatioResource(float amount)
    {
        _ammo.AddRatio(amount);
    }
    public override int GetReach()
    {
        return 999999;
    }
    /// <summary>
    /// Damage starts at ATTACK. A critical multiplies it by 2 + CRITICAL_DAMAGE_UP, plus a high-HP
    /// bonus above the threshold, and a super charge multiplies it again by _superChargeRatio and
    /// overrides the kind to 3. Long-range strike then adds ratio × horizontal distance. Example:
    /// 100 × 2.5 = 250, × 2 = 500, + 0.1 × 300 = 530, before GetDamageMultiplier.
    /// </summary>
    public override AttackData GetAttackInfo(Combat.IAttackerUnit target)
    {
        float damage;
        int attackKind;
        damage = ATTACK.value;
        attackKind = default(int);
        if (_isCritical)
        {
            float criticalRatio;
            criticalRatio = 2 + _basicPlayer.CRITICAL_DAMAGE_UP.value;
            if (_basicPlayer.MORE_HP_STRONG_SNIPER_HP_THRESHOLD.value < _basicPlayer.GetHpRate())
                criticalRatio += _basicPlayer.MORE_HP_STRONG_SNIPER_CRITICAL_ATTACK_UP_RATIO.value;
            damage *= criticalRatio;
            attackKind = 2;
        }
        else
            attackKind = 1;
        if (_isSuperCharge)
        {
            damage *= _superChargeRatio.value;
            attackKind = 3;
        }
        if (0 < _longRageStrikeRatio.value)
            damage += _longRageStrikeRatio.value * UnityEngine.Mathf.Abs(_playerTransform.position.x - target.GetPosition().x);
        damage *= this.GetDamageMultiplier();
        return DataLogicV2.ApplyAttackModifiers(new AttackData(this.GetNextCombo(),damage,this.GetHitDirection(target),true,0,0,DataLogicV2.GetElementGroup(_weaponID.value),DataLogicV2.GetElementIndex(_weaponID.value),DataLogicV2.GetWeaponTypeIndex(_weaponID.value),2,0,attackKind));
    }
    public virtual int GetHitForce()
    {
        return 0;
    }
    public override void SetCooldown(float value)
    {
        // The new value takes effect at the next shot, when _CDTimeLeft is reset from Cooldown.
        Cooldown.value = value;
    }
    public override float GetCooldown()
    {
        return Cooldown.value;
    }
}
