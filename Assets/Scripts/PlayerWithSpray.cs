/*
 * A spray weapon's player state, which takes its animation names and tuning values from
 * WeaponGeneralLogicV2 tables indexed by weaponType and then handles firing and animation every
 * frame. UpdateState calls CheckTriggerDown, which counts down the cooldown, spends ammo and sets
 * _onShoot. UpdateAnimation then reads _onShoot, the current state, pending hits and the
 * ready-weapon flag to choose clips and faces. A shot goes through OnAttackTriggered, which plays
 * the sound, calls Shoot for the spray particle and camera shake, and applies any active skills.
 * Ammo is held in a Counter, and after repeated trigger attempts with no ammo the player is
 * switched to fists.
 */
using UnityEngine;
using Combat;

[System.Serializable]
public class PlayerWithSpray : BasePlayerState
{
    /// <summary>
    /// Clip names resolved from weaponType in the constructor; ConfigureAnimations indexes
    /// _playerAnimation with each of them, so every one must name a clip on that Animation.
    /// </summary>
    protected string STANDBY_ANI;
    protected string RUN_ANI;
    protected string RUN_SHOOT;
    protected string STANDBY_SHOOT;
    protected string STANDBY_HOLD;
    protected string STANDBY_DROP;
    protected string STANDBY_HIT;
    protected string RUN_HIT;
    protected string STANDBY_READY_WEAPON;
    protected string RUN_READY_WEAPON;
    protected string DIE_ANI;


    /// <summary>
    /// CheckTriggerDown clears this at the start of each check and sets it only in the frame a shot
    /// fires; UpdateAnimation reads it later in the same UpdateState.
    /// </summary>
    protected bool _onShoot;
    protected Counter _ammo;
    /// <summary>
    /// Seconds until the next shot may fire. Each CheckTriggerDown subtracts Time.deltaTime and the
    /// value can go below zero; a shot is allowed at zero or less and reloads it from CD.
    /// </summary>
    protected SafeFloat _CDTimeLeft;

    /// <summary>
    /// Seconds between shots, the reciprocal of attacks per second: 4 attacks per second gives
    /// 0.25.
    /// </summary>
    protected SafeFloat CD;
    protected SafeFloat CRITICAL_RATE;
    protected SafeFloat MAX_MISS_RATE;
    protected SafeInt SHOOT_RAND_ANGLE;
    protected SafeFloat ACTIVE_RANGE;
    protected int SHOOT_POSITION_OFFSET_X;
    protected int SHOOT_POSITION_OFFSET_Y;

    protected float CAMERA_SHAKE_TIME;
    protected float CAMERA_SHAKE_RANGE;

    //bullet init configs
    protected Vector3 BULLET_INIT_POSITION_SHIFT;
    protected Vector2 BULLET_INIT_SPEED_X_RANGE;
    protected Vector2 BULLET_INIT_SPEED_Y_RANGE;
    protected Vector2 BULLET_INIT_SPEED_Z_RANGE;
    protected Vector2 BULLET_INIT_SCALE_RANGE;
    protected int BULLET_ROTATE_SPEED;
    protected int BULLET_HIT_GROUND_LIMITED;


    /// <summary>
    /// Counts down once for each empty-ammo attempt; when it reaches zero the player switches to
    /// fists and it reloads from ChangeToFistTime.
    /// </summary>
    protected int _changeToFistTimeLeft;
    protected string _bulletMod;


    public PlayerWithSpray(Animation thisPlayerAnimation, Transform thisPlayerTransform, BasicPlayer thisPlayer, GameObject thisGameObject, int thisPlayerID, int weaponLevel, int weaponControlID, int weaponType, int[] passiveSkillID, int[] activeSkillID)
        : base(thisPlayerAnimation, thisPlayerTransform, thisPlayer, thisPlayerID, weaponLevel, weaponControlID, weaponType, passiveSkillID, activeSkillID)
    {
        STANDBY_ANI = WeaponGeneralLogicV2.StandbyAnimations[weaponType];
        RUN_ANI = WeaponGeneralLogicV2.RunAnimations[weaponType];
        RUN_SHOOT = WeaponGeneralLogicV2.RunShootAnimations[weaponType];
        STANDBY_SHOOT = WeaponGeneralLogicV2.StandbyShootAnimations[weaponType];
        STANDBY_HOLD = WeaponGeneralLogicV2.StandbyHoldAnimations[weaponType];
        STANDBY_DROP = WeaponGeneralLogicV2.StandbyDropAnimations[weaponType];
        STANDBY_HIT = WeaponGeneralLogicV2.StandbyHitAnimations[weaponType];
        RUN_HIT = WeaponGeneralLogicV2.RunHitAnimations[weaponType];
        STANDBY_READY_WEAPON = WeaponGeneralLogicV2.StandbyReadyWeaponAnimations[weaponType];
        RUN_READY_WEAPON = WeaponGeneralLogicV2.RunReadyWeaponAnimations[weaponType];
        DIE_ANI = "All_Die";

        // ATTACK and MAX_AMMO come from the level-dependent getters, while the critical, miss,
        // angle and range values depend on weaponType alone.
        ATTACK = new SafeInt(WeaponGeneralLogicV2.GetAttackValue(weaponType, weaponLevel), 1f);
        MAX_AMMO = new SafeInt(WeaponGeneralLogicV2.GetMaxBulletsNumber(weaponType, weaponLevel));
        CD = new SafeFloat(1f / WeaponGeneralLogicV2.GetAttackSpeedPerSecond(weaponType, weaponLevel));
        CRITICAL_RATE = new SafeFloat(WeaponGeneralLogicV2.CriticalRates[weaponType]);
        MAX_MISS_RATE = new SafeFloat(WeaponGeneralLogicV2.MaxMissRates[weaponType]);
        // The base spread is reduced by the player's accuracy ratio and truncated to an int: a
        // base of 20 with a ratio of 0.25 gives 20 × 0.75 = 15.
        SHOOT_RAND_ANGLE = new SafeInt((int)(WeaponGeneralLogicV2.ShootRandAngles[weaponType] * (1 - thisPlayer.ACCURATE_ANGLE_DOWN_RATIO.value)));
        ACTIVE_RANGE = new SafeFloat(WeaponGeneralLogicV2.AttackRadii[weaponType]);
        SHOOT_POSITION_OFFSET_X = (int)WeaponGeneralLogicDataV2.GetShootPositionOffset(weaponType).x;
        SHOOT_POSITION_OFFSET_Y = (int)WeaponGeneralLogicDataV2.GetShootPositionOffset(weaponType).y;
        CAMERA_SHAKE_TIME = WeaponGeneralLogicDataV2.GetCameraShakeTime(weaponType);
        // The shake range is the weapon's value scaled by the camera's default smoothing; Shoot
        // uses it together with CAMERA_SHAKE_TIME.
        CAMERA_SHAKE_RANGE = BasicCamera.DefaultSmoothing * WeaponGeneralLogicDataV2.GetCameraShakeRange(weaponType);

        BULLET_INIT_POSITION_SHIFT = WeaponGeneralLogicV2.BulletInitPositionShifts[weaponType];
        BULLET_INIT_SPEED_X_RANGE = WeaponGeneralLogicV2.BulletInitSpeedXRanges[weaponType];
        BULLET_INIT_SPEED_Y_RANGE = WeaponGeneralLogicV2.BulletInitSpeedYRanges[weaponType];
        BULLET_INIT_SPEED_Z_RANGE = WeaponGeneralLogicV2.BulletInitSpeedZRanges[weaponType];
        BULLET_INIT_SCALE_RANGE = WeaponGeneralLogicV2.BulletInitScaleRanges[weaponType];
        BULLET_ROTATE_SPEED = WeaponGeneralLogicV2.BulletRotateSpeeds[weaponType];
        BULLET_HIT_GROUND_LIMITED = WeaponGeneralLogicV2.BulletHitGroundLimits[weaponType];

        _onShoot = false;
        _gunFirer = new GunFirer(PlayerData.angleOffsetOfAllProjectiles, thisGameObject, 1);

        // A MAX_AMMO of 30 with an AMO_RATIO of 0.1 gives 30 × 1.1; if that product lands just
        // below 33, the added 0.001 keeps the truncation at 33.
        _ammo = new Counter((int)(MAX_AMMO.value * (1f + _basicPlayer.AMO_RATIO.value) + 0.001f));   //delta to prevent float reducing float precision
        _CDTimeLeft = new SafeFloat(0);

        _bulletMod = WeaponGeneralLogicV2.BULLET_MOD_NAME_LIST[_weaponID.value];
        _changeToFistTimeLeft = ChangeToFistTime;

        // This runs last because it indexes _playerAnimation with the clip names assigned above.
        ConfigureAnimations();
    }
    /// <summary>
    /// With a value of 3 the counter goes 3→2, 2→1, 1→0, so the switch to fists happens on the
    /// third empty attempt.
    /// </summary>
    [System.NonSerialized]
    protected static int ChangeToFistTime = 3;

    /// <summary>
    /// Standby, shoot, hold and drop blend on layer 0. Run-shoot, both hit clips and run-ready are
    /// additive overlays on layer 1. Standby-ready sits on layer 2, and death is on layer 10 with
    /// ClampForever so its final pose is held. Run-ready starts 0.1 seconds into its clip.
    /// </summary>
    public override void ConfigureAnimations()
    {
        _playerAnimation[STANDBY_SHOOT].blendMode = AnimationBlendMode.Blend;
        _playerAnimation[STANDBY_HOLD].blendMode = AnimationBlendMode.Blend;
        _playerAnimation[STANDBY_DROP].blendMode = AnimationBlendMode.Blend;
        _playerAnimation[RUN_SHOOT].layer = 1;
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
        _playerAnimation[RUN_READY_WEAPON].time = 0.1f;
        _playerAnimation[RUN_READY_WEAPON].blendMode = AnimationBlendMode.Additive;
        _playerAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
        _playerAnimation[DIE_ANI].layer = 10;
        _playerAnimation[DIE_ANI].blendMode = AnimationBlendMode.Blend;

        // Starts the blink countdown at a random point between 0 and MAX_FLAP_EYE_LEFT_TIME.
        _flapEyeLeftTime = Random.value * MAX_FLAP_EYE_LEFT_TIME;
    }

    /// <summary>
    /// After the base update, a finished level returns before the animation and effect updates. An
    /// incapacitated player skips only the trigger check; animation and effects still update.
    /// </summary>
    public override void UpdateState()
    {
        base.UpdateState();
        if (MonoBasicLevel.levelManager.IsFinishedState() == true)
        {
            return;
        }
        if (MonoBasicLevel.levelManager.IsFinishedState() == false)
        {
            if (_basicPlayer.IsIncapacitated() == false)
            {
                CheckTriggerDown();
            }
        }
        UpdateAnimation();
        _gunFirer.UpdateEffects();
    }
    public override int GetAmmo()
    {
        return _ammo.GetCount();
    }
    public override int GetMaxAmmo()
    {
        return _ammo.GetMax();
    }
    public override void UpdateCurrentTotalAmmo(int newAmmoValue)
    {
        _ammo.Add(newAmmoValue);
    }
    public override void RegainRatioResource(float newAmmoMaxValue)
    {
        _ammo.AddRatio(newAmmoMaxValue);
    }
    /// <summary>
    /// Order matters: death returns early; then locomotion is chosen, followed by blinking, run
    /// speed, shooting, hits and weapon-ready. A later step can replace a clip or face set earlier
    /// in the same frame.
    /// </summary>
    protected virtual void UpdateAnimation()
    {
        if (_isStopAnimation)
        {
            return;
        }

        // The die clip is started only if it is not already playing, so it begins once and is then
        // left clamped on its last frame.
        if (_currentState == CURRENT_STATE_DIE)
        {
            if (_playerAnimation.IsPlaying(DIE_ANI) == false)
            {
                _playerAnimation.Stop();
                bool playRes = _playerAnimation.Play(DIE_ANI);
                _basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC6);
            }
            return;
        }

        if (_currentState == CURRENT_STATE_STANDBY)
        {
            // Coming from run, standby cross-fades in at once. Otherwise it is queued with
            // CompleteOthers, so a shoot, hold and drop chain in progress finishes first.
            if (_playerAnimation.IsPlaying(RUN_ANI) == true)
            {
                _playerAnimation.CrossFade(STANDBY_ANI);
            }
            else
            {
                AnimationState runToStandbyState = _playerAnimation.CrossFadeQueued(STANDBY_ANI, 0.0f, QueueMode.CompleteOthers);
            }
        }
        else if ((_currentState == CURRENT_STATE_WALK))
        {
            // The standby shoot, hold, drop and ready clips are blend clips, so they are stopped
            // before run is cross-faded in with zero fade time.
            if (_playerAnimation.IsPlaying(STANDBY_SHOOT) == true)
            {
                _playerAnimation.Stop(STANDBY_SHOOT);
            }
            if (_playerAnimation.IsPlaying(STANDBY_HOLD) == true)
            {
                _playerAnimation.Stop(STANDBY_HOLD);
            }
            if (_playerAnimation.IsPlaying(STANDBY_DROP) == true)
            {
                _playerAnimation.Stop(STANDBY_DROP);
            }
            if (_playerAnimation.IsPlaying(STANDBY_READY_WEAPON) == true)
            {
                _playerAnimation.Stop(STANDBY_READY_WEAPON);
            }
            _playerAnimation.CrossFade(RUN_ANI, 0.0f);
        }

        //Random flap eye
        if (_flapEyeLeftTime < 0)
        {
            // A new random interval up to MAX_FLAP_EYE_LEFT_TIME is drawn after every blink, and the
            // face chosen depends on FLAP_EYE_FREQUENCY_LOW.
            _flapEyeLeftTime = Random.value * MAX_FLAP_EYE_LEFT_TIME;
            if (Random.value < FLAP_EYE_FREQUENCY_LOW)
            {
                _basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC3);
            }
            else
            {
                _basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC2);
            }
        }
        else
        {
            _flapEyeLeftTime -= Time.deltaTime;
        }


        //apply speed
        if (_basicPlayer.HasAttackingNpcs() == true)
        {
            // While NPCs are attacking, run plays at 2.5× speed and face C5 is set every frame,
            // which overrides the blink face chosen above.
            _playerAnimation[RUN_ANI].speed = 2.5f;
            _basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC5);
        }
        else
        {
            _playerAnimation[RUN_ANI].speed = 1.3f;

            if (_playerAnimation.IsPlaying(STANDBY_HIT) == true)
            {
                // Outside attack, a standby hit clip is stopped once normalizedTime reaches 1,
                // meaning one full pass has played.
                if (_playerAnimation[STANDBY_HIT].normalizedTime >= 1)
                {
                    _playerAnimation.Stop(STANDBY_HIT);
                }
            }
        }


        //attack
        if (_onShoot)
        {
            if (_currentState == CURRENT_STATE_STANDBY)
            {
                // Everything is stopped, then shoot plays immediately, with hold and drop each
                // queued to start when the clip before it completes.
                _playerAnimation.Stop();
                AnimationState shootState = _playerAnimation.CrossFadeQueued(STANDBY_SHOOT, 0.0f, QueueMode.PlayNow);
                AnimationState holdState = _playerAnimation.CrossFadeQueued(STANDBY_HOLD, 0.0f, QueueMode.CompleteOthers);
                AnimationState dropState = _playerAnimation.CrossFadeQueued(STANDBY_DROP, 0.0f, QueueMode.CompleteOthers);
            }
            else if (_currentState == CURRENT_STATE_WALK)
            {
                if (_playerAnimation.IsPlaying(RUN_SHOOT) == true)
                {
                    // If run-shoot is already playing it is rewound to 0, so each new shot
                    // restarts the overlay.
                    _playerAnimation[RUN_SHOOT].time = 0;
                }
                else
                {
                    bool runShootPlayRes = _playerAnimation.Play(RUN_SHOOT);
                }
            }
        }

        //by hit
        if (_basicPlayer.IsHitPending() == true)
        {
            if (_currentState == CURRENT_STATE_STANDBY)
            {
                if (_playerAnimation.IsPlaying(STANDBY_HIT) == false)
                {
                    _playerAnimation.Play(STANDBY_HIT);
                }
            }
            else if (_currentState == CURRENT_STATE_WALK)
            {
                if (_playerAnimation.IsPlaying(RUN_HIT) == false)
                {
                    bool runHitPlayRes = _playerAnimation.Play(RUN_HIT);
                }
            }
            // A pending hit sets face C5 whatever the state, overriding the earlier face choices
            // this frame.
            _basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC5);
        }

	    if (_onReadyWeapon)
        {
            // The flag is cleared here, so each request plays the ready-weapon clip at most once.
            _onReadyWeapon = false;
            if (_currentState == CURRENT_STATE_STANDBY)
            {
                if (_playerAnimation.IsPlaying(STANDBY_READY_WEAPON) == false)
                {
                    bool standbyReadyWeaponPlayRes = _playerAnimation.Play(STANDBY_READY_WEAPON);
                }
            }
            else if (_currentState == CURRENT_STATE_WALK)
            {
                if (_playerAnimation.IsPlaying(RUN_READY_WEAPON) == false)
                {
                    _playerAnimation.Play(RUN_READY_WEAPON);
                }
            }
        }
    }

    /// <summary>
    /// The cooldown only ticks after the die and CanAttack checks pass, so time spent dead or
    /// unable to attack does not shorten the wait.
    /// </summary>
    private void CheckTriggerDown()
    {
        if (_currentState == CURRENT_STATE_DIE)
        {
            return;
        }
        if (_basicPlayer.CanAttack() == false)
        {
            return;
        }

        _CDTimeLeft.value -= Time.deltaTime;
        _onShoot = false;
        IEnemyCounter inputInterface = _basicPlayer.GetController();
        // Firing is considered only when the controller counter for slot _weaponControlID + 1
        // equals GlobalVars.RetryLimitB.
        if (inputInterface.GetCounter(_weaponControlID + 1) == GlobalVars.RetryLimitB)
        {
            // A shot also waits while a weapon-ready request is pending, even if the cooldown has
            // run out.
            if (_CDTimeLeft.value <= 0 && !_onReadyWeapon)
            {
                if (_ammo.IsEmpty() == false || _ammoInfinite == true)
                {
                    // The cooldown reloads before ammo is spent; with CD at 0.25 the next shot
                    // needs at least 0.25 seconds of accumulated deltaTime.
                    _CDTimeLeft.value = CD.value;
                    Counter temp = _ammo;
                    int v;

                    // With infinite ammo the counter is decreased by 0, yet OnAmmoConsumed and the
                    // attack still run.
                    if (_ammoInfinite == true) v = 0; else v = 1;

                    temp.Decrease(v);

                    OnAmmoConsumed();
                    _onShoot = true;

                    IAttackerUnit temp2 = InteractiveManager.TryInteract(this, _basicPlayer, _interactiveType.ToArray());
                    OnAttackTriggered();
                }
                else
                {
                    PlaySound(SoundEmpty);
                    _basicPlayer.GetCvManager().PlayAmmoEmptySound();

                    // The counter is decremented first and then compared, and this happens in
                    // every frame this branch runs with the cooldown at or below zero.
                    if ((_changeToFistTimeLeft -= 1) <= 0)
                    {
                        _basicPlayer.SwitchToFist();
                        _changeToFistTimeLeft = ChangeToFistTime;
                    }
                }
            }
        }
    }
    /// <summary>
    /// After the base handling, the shot sound and Shoot run, then each active skill name is
    /// matched. Heal plays an effect. Sacrifice costs HP and grants its buff only if the player
    /// survives, otherwise it resets combat state. Frosty armor applies only when it is not already
    /// on. Purify runs with its duration.
    /// </summary>
    public override void OnAttackTriggered()
    {
        base.OnAttackTriggered();
        PlaySound(SoundShoot);


        Shoot(_basicPlayer.IsPlayer());

        string[] activeSkillNameArray = GetActiveStateList();
        foreach (string skillName in activeSkillNameArray)
        {
            if (skillName == "heal")
            {
                _basicPlayer.PlayMedicEffect();
            }
            else if (skillName == "sacrifice")
            {
                // The cost is a fraction of max HP: 200 max HP with a ratio of 0.1 consumes 20.
                _basicPlayer.ConsumeHp(_basicPlayer.GetMaxHp() * _sacrificeHPRatio.value);
                if (_basicPlayer.IsDead2() == false)
                {
                    _basicPlayer.ApplySacrificeBuff(_sacrificeTime.value, _sacrificeDmgAddRatio.value);
                }
                else
                {
                    _basicPlayer.ResetCombatState();
                }
            }
            else if (skillName == "frosty_armor" && !_frostyArmorOn)
            {
                _basicPlayer.ApplyFrostyArmor(_frostyArmorReduceDmg.value, _frostyArmorTime.value, _frostyFieldRange.value, _frostyFieldDamage.value);
            }
            else if (skillName == "purify")
            {
                bool playRes = _basicPlayer.Purify(_purifyLastTime.value);
            }
        }

    }
    /// <summary>
    /// Adds a spray particle effect at the player's position, keyed by _bulletMod and whether this
    /// is the player, then shakes the main camera.
    /// </summary>
    private void Shoot(bool haveTarget)
    {
        MonoBasicLevel.levelManager.GetParticleManager().AddSprayEffect(_playerTransform.position, _basicPlayer.IsPlayer(), _bulletMod);
        MonoBasicLevel.levelManager.GetMainCamera().Shake(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
    }

    /// <summary>
    /// Clearing the cooldown lets the first trigger after a reset fire at once. Animation settings
    /// are then reapplied and the firer positions reset.
    /// </summary>
    public override void ResetState(Vector3 newStandbyPosition, bool isSameDirection)
    {
        base.ResetState(newStandbyPosition, isSameDirection);

        _CDTimeLeft.value = 0;

        ConfigureAnimations();
        _gunFirer.ResetPositions();

    }
    public override void RefreshAnimation()
    {
        base.RefreshAnimation();
        UpdateAnimation();
    }
    public override void UpdateCooldown()
    {
        base.UpdateCooldown();
        _gunFirer.UpdateEffects();
    }

    /// <summary>
    /// Reach is a fixed 999999 here, independent of ACTIVE_RANGE.
    /// </summary>
    public override int GetReach()
    {
        return 999999;
    }

    /// <summary>
    /// Only CD changes here; a countdown already running in _CDTimeLeft is untouched, so the new
    /// value first applies after the next shot.
    /// </summary>
    public override void SetCooldown(float newCd)
    {
        CD.value = newCd;
    }
    public override float GetCooldown()
    {
        return CD.value;
    }
}
