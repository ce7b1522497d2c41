/// <summary>
/// Drives a player's thrown or placed weapon each frame. It spends ammo, or HP when ammo is out, on
/// a cooldown, then spawns a grenade, lure, mine or turret object. UpdateState runs the base
/// update, then the firing logic, then the animation and face logic in that order. This lets the
/// _onShoot flag set while firing start the shoot animation in the same frame. The constructor
/// loads per-weapon tables indexed by weapon ID and must finish its own fields before
/// ConfigureAnimations sets up animation layers, which ResetState repeats.
/// </summary>
[System.Serializable]
public class PlayerWithThrow : BasePlayerState
{
    /// <summary>
    /// Set true only on a frame where a throw fires, and cleared at the start of every frame in
    /// which the player can attack; _playerExpression reads it to start the shoot animation.
    /// </summary>
    protected bool _onShoot;
    /// <summary>
    /// Holds current and maximum ammo; the maximum also sets the HP cost of a throw once ammo runs
    /// out.
    /// </summary>
    protected Counter _ammo;
    /* 射击内部延时?同我们配置的CD参数值类似但不完全是同一个值 */
    protected SafeFloat _CDTimeLeft;
    /* 人物动画(武器) */
    protected string STANDBY_ANI;
    protected string RUN_ANI;
    protected string RUN_SHOOT;
    protected string STANDBY_SHOOT;
    protected string STANDBY_HIT;
    protected string RUN_HIT;

    /// <summary>
    /// The standby ready animation plays on layer 2 as a blend, while the running one plays
    /// additively on layer 1 (see ConfigureAnimations).
    /// </summary>
    protected string STANDBY_READY_WEAPON;
    protected string RUN_READY_WEAPON;
    protected string DIE_ANI;
    /* 武器属性 */
    protected SafeFloat CD;
    protected SafeFloat CRITICAL_RATE;
    protected SafeFloat MAX_MISS_RATE;
    /// <summary>
    /// The weapon's base spread angle reduced by the player's accuracy ratio; among the spawners it
    /// is passed only to the autogun battery.
    /// </summary>
    protected SafeInt SHOOT_RAND_ANGLE;
    /* 发射投掷/放置道具位置偏移量 */
    protected int SHOOT_POSITION_OFFSET_X;
    protected int SHOOT_POSITION_OFFSET_Y;
    /* 放置投射道具位置偏移量 */
    protected UnityEngine.Vector3 BULLET_INIT_POSITION_SHIFT;
    /// <summary>
    /// The three range fields are filled from GetTrapSize, GetTrapSizeLimit and GetTrapPivot, and
    /// the next two from GetTrapRespawnTime and GetTrapCharges; all go unchanged to the spawners,
    /// except that the X range is raised while walking.
    /// </summary>
    protected UnityEngine.Vector2 BULLET_INIT_SPEED_X_RANGE;
    protected UnityEngine.Vector2 BULLET_INIT_SPEED_Y_RANGE;
    protected UnityEngine.Vector2 BULLET_INIT_SPEED_Z_RANGE;
    protected int BULLET_ROTATE_SPEED;
    protected int BULLET_HIT_GROUND_LIMITED;
    [System.NonSerialized]
    protected static int ChangeToFistTime = 3;
    protected int _changeToFistTimeLeft;
    [System.NonSerialized]
    protected static float ThrowEmptyTime = 0.001f;
    protected float _toThrowEmptyTimeLeft;

    /// <summary>
    /// Reads animation names and stats from tables indexed by weaponID, so an ID outside those
    /// tables fails here.
    /// </summary>
    public PlayerWithThrow(UnityEngine.Animation runtimeAnimation, UnityEngine.Transform runtimeTransform,
            BasicPlayer player, UnityEngine.GameObject playerObject, int weaponControlID, int weaponLevel,
            int initAmmo, int weaponID, int[] upcontrolIDs, int[] upLevels) : base(runtimeAnimation, runtimeTransform,
                    player, weaponControlID, weaponLevel, initAmmo, weaponID, upcontrolIDs, upLevels)
    {
        /* 武器动画初始化 */
        STANDBY_ANI = WeaponGeneralLogicV2.StandbyAnimations[weaponID];
        RUN_ANI = WeaponGeneralLogicV2.RunAnimations[weaponID];
        RUN_SHOOT = WeaponGeneralLogicV2.RunShootAnimations[weaponID];
        STANDBY_SHOOT = WeaponGeneralLogicV2.StandbyShootAnimations[weaponID];
        STANDBY_HIT = WeaponGeneralLogicV2.StandbyHitAnimations[weaponID];
        RUN_HIT = WeaponGeneralLogicV2.RunHitAnimations[weaponID];

        STANDBY_READY_WEAPON = WeaponGeneralLogicV2.StandbyReadyWeaponAnimations[weaponID];
        RUN_READY_WEAPON = WeaponGeneralLogicV2.RunReadyWeaponAnimations[weaponID];
        DIE_ANI = "All_Die";
        /* 武器属性初始化 */
        CD = new SafeFloat(1.0f / WeaponGeneralLogicV2.GetAttackSpeedPerSecond(weaponID, weaponLevel));
        CRITICAL_RATE = new SafeFloat(WeaponGeneralLogicV2.CriticalRates[weaponID]);
        MAX_MISS_RATE = new SafeFloat(WeaponGeneralLogicV2.MaxMissRates[weaponID]);
        // E.g. a table angle of 20 with a ratio of 0.25 gives (int)(20 * 0.75) = 15; the cast
        // truncates toward zero.
        SHOOT_RAND_ANGLE = new SafeInt((int)(WeaponGeneralLogicV2.ShootRandAngles[weaponID]
                    * (1 - player.ACCURATE_ANGLE_DOWN_RATIO.value)));
        // Offsets are truncated to whole numbers.
        SHOOT_POSITION_OFFSET_X = (int)WeaponGeneralLogicDataV2.GetShootPositionOffset(weaponID).x;
        SHOOT_POSITION_OFFSET_Y = (int)WeaponGeneralLogicDataV2.GetShootPositionOffset(weaponID).y;
        BULLET_INIT_POSITION_SHIFT = WeaponGeneralLogicDataV2.GetTrapOffset(weaponID);
        BULLET_INIT_SPEED_X_RANGE = WeaponGeneralLogicDataV2.GetTrapSize(weaponID);
        BULLET_INIT_SPEED_Y_RANGE = WeaponGeneralLogicDataV2.GetTrapSizeLimit(weaponID);
        BULLET_INIT_SPEED_Z_RANGE = WeaponGeneralLogicDataV2.GetTrapPivot(weaponID);
        BULLET_ROTATE_SPEED = WeaponGeneralLogicDataV2.GetTrapRespawnTime(weaponID);
        BULLET_HIT_GROUND_LIMITED = WeaponGeneralLogicDataV2.GetTrapCharges(weaponID);

        /* 游戏状态控制变量初始化 */
        _onShoot = false;
        // The 0.001 keeps float error from cutting a whole result down by one, e.g. 10 * 1.3
        // evaluating to 12.999… still gives 13.
        _ammo = new Counter((int)(MAX_AMMO.value * (1.0f + _basicPlayer.AMO_RATIO.value) + 0.001f));
        _CDTimeLeft = new SafeFloat(0);
        // The empty-click counter starts full.
        _changeToFistTimeLeft = ChangeToFistTime;
        _toThrowEmptyTimeLeft = 0;
        /* 武器选择改变时, 主体部分动画播放方式和一些状态变量可能需要修改, 此方法调用必须在本地状态变量完成之后 */
        ConfigureAnimations();
    }

    /* 设置当前武器动画(动画与播放方式都设定好) */
    public override void ConfigureAnimations()
    {
        // Shoot, hit and running ready animations play additively on layer 1 over the base standby
        // or run clip. The death clip sits on layer 10 with ClampForever, so it overrides the
        // others and holds its last frame.
        _playerAnimation[STANDBY_SHOOT].blendMode = UnityEngine.AnimationBlendMode.Blend;
        _playerAnimation[RUN_SHOOT].layer = 1;
        _playerAnimation[RUN_SHOOT].blendMode = UnityEngine.AnimationBlendMode.Additive;

        _playerAnimation[STANDBY_HIT].layer = 1;
        _playerAnimation[STANDBY_HIT].blendMode = UnityEngine.AnimationBlendMode.Additive;
        _playerAnimation[STANDBY_HIT].speed = 1.5f;

        _playerAnimation[RUN_HIT].layer = 1;
        _playerAnimation[RUN_HIT].blendMode = UnityEngine.AnimationBlendMode.Additive;
        _playerAnimation[RUN_HIT].speed = 2f;

        _playerAnimation[STANDBY_READY_WEAPON].layer = 2;
        _playerAnimation[STANDBY_READY_WEAPON].blendMode = UnityEngine.AnimationBlendMode.Blend;

        _playerAnimation[RUN_READY_WEAPON].layer = 1;
        // The running ready animation starts 0.1 seconds into the clip.
        _playerAnimation[RUN_READY_WEAPON].time = 0.1f;
        _playerAnimation[RUN_READY_WEAPON].blendMode = UnityEngine.AnimationBlendMode.Additive;

        _playerAnimation[DIE_ANI].wrapMode = UnityEngine.WrapMode.ClampForever;
        _playerAnimation[DIE_ANI].layer = 10;
        _playerAnimation[DIE_ANI].blendMode = UnityEngine.AnimationBlendMode.Blend;
        // The blink timer starts at a random point in [0, MAX_FLAP_EYE_LEFT_TIME].
        _flapEyeLeftTime = UnityEngine.Random.value * MAX_FLAP_EYE_LEFT_TIME;
    }

    public override void UpdateState()
    {
        // Once the level is finished, neither firing nor animation updates run.
        base.UpdateState();
        if (MonoBasicLevel.levelManager.IsFinishedState())
            return;
        // Firing is skipped in the action state or while the player is incapacitated, but
        // animations still update.
        if (!(MonoBasicLevel.levelManager.IsInActionState())
                && (!_basicPlayer.IsIncapacitated()))
            _playerShoot();    /* 这一行是处理抛掷/放置武器开火逻辑 */
        _playerExpression();
    }
    /// <summary>
    /// Ammo queries and refills go to the counter; the ratio refill adds a share of capacity.
    /// </summary>
    public override int GetAmmo()
    {
        return _ammo.GetCount();
    }
    public override int GetMaxAmmo()
    {
        return _ammo.GetMax();
    }
    public override void UpdateCurrentTotalAmmo(int initAmmo)
    {
        _ammo.Add(initAmmo);
    }
    public override void RegainRatioResource(float rate)
    {
        _ammo.AddRatio(rate);
    }

    /* 表情动画 */
    protected virtual void _playerExpression()
    {
        // While animations are stopped, nothing here changes clips or faces.
        if (_isStopAnimation)
            return;
        if (_currentState == BasePlayerState.CURRENT_STATE_DIE)
        {
            // The death clip starts only once: everything else is stopped first, and later frames
            // return early while it plays.
            if (!_playerAnimation.IsPlaying(DIE_ANI))
            {
                _playerAnimation.Stop();
                bool temp = _playerAnimation.Play(DIE_ANI);
                _basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC6);
            }
            return;
        }
        if (_currentState == BasePlayerState.CURRENT_STATE_STANDBY)
        {
            // Leaving a run crossfades to standby at once; otherwise standby is queued behind the
            // clips now playing.
            if (_playerAnimation.IsPlaying(RUN_ANI))
            {
                _playerAnimation.CrossFade(STANDBY_ANI);
            }
            else
            {
                _playerAnimation.CrossFadeQueued(STANDBY_ANI, 0,
                                            UnityEngine.QueueMode.CompleteOthers);
            }
        }
        else if (_currentState == BasePlayerState.CURRENT_STATE_WALK)
        {
            // Standing shoot and ready clips are stopped so they do not carry over into the run.
            if (_playerAnimation.IsPlaying(STANDBY_SHOOT))
                _playerAnimation.Stop(STANDBY_SHOOT);
            if (_playerAnimation.IsPlaying(STANDBY_READY_WEAPON))
                _playerAnimation.Stop(STANDBY_READY_WEAPON);
            _playerAnimation.CrossFade(RUN_ANI, 0);
        }
        /* 处理动画播放 */
        if (_flapEyeLeftTime < 0)
        {
            _flapEyeLeftTime = UnityEngine.Random.value
                                                * MAX_FLAP_EYE_LEFT_TIME;
            if (UnityEngine.Random.value < FLAP_EYE_FREQUENCY_LOW)
                _basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC3);
            else
                _basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC2);
        }
        else
            _flapEyeLeftTime -= UnityEngine.Time.deltaTime;

        // While NPCs are attacking, the run plays faster (2.5 instead of 1.3) and face C5 is
        // shown, overriding the blink face.
        if (_basicPlayer.HasAttackingNpcs())
        {
            _playerAnimation[RUN_ANI].speed = 2.5f;
            _basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC5);
        }
        else
        {
            _playerAnimation[RUN_ANI].speed = 1.3f;
            // A standing hit clip is stopped once it has played through (normalizedTime of 1 or
            // more).
            if (_playerAnimation.IsPlaying(STANDBY_HIT))
                if (_playerAnimation[STANDBY_HIT].normalizedTime >= 1.0f)
                    _playerAnimation.Stop(STANDBY_HIT);
        }
        // Standing shots stop every clip and snap to the shoot clip; running shots rewind the
        // additive clip if it is already playing so rapid throws restart it.
        if (_onShoot)
        {
            if (_currentState == BasePlayerState.CURRENT_STATE_STANDBY)
            {
                _playerAnimation.Stop();
                _playerAnimation.CrossFade(STANDBY_SHOOT, 0);
            }
            else if (_currentState == BasePlayerState.CURRENT_STATE_WALK)
            {
                if (_playerAnimation.IsPlaying(RUN_SHOOT))
                {
                    _playerAnimation[RUN_SHOOT].time = 0;
                }
                else
                {
                    _playerAnimation.Play(RUN_SHOOT);
                }
            }
        }
        // A pending hit plays the matching hit clip only if it is not already playing, and always
        // sets face C5.
        if (_basicPlayer.IsHitPending())
        {
            if (_currentState == BasePlayerState.CURRENT_STATE_STANDBY)
            {
                if (!_playerAnimation.IsPlaying(STANDBY_HIT))
                {
                    bool temp = _playerAnimation.Play(STANDBY_HIT);
                }
            }
            else if (_currentState == BasePlayerState.CURRENT_STATE_WALK)
                if (!_playerAnimation.IsPlaying(RUN_HIT))
                {
                    bool temp = _playerAnimation.Play(RUN_HIT);
                }
            _basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC5);
        }
        if (_onReadyWeapon)
        {
            // The ready flag is consumed here, so the ready clip is requested once per weapon
            // change.
            _onReadyWeapon = false;
            if (_currentState == BasePlayerState.CURRENT_STATE_STANDBY)
            {
                if (!_playerAnimation.IsPlaying(STANDBY_READY_WEAPON))
                {
                    bool temp = _playerAnimation.Play(STANDBY_READY_WEAPON);
                }
            }
            else if (_currentState == BasePlayerState.CURRENT_STATE_WALK)
            {
                if (!_playerAnimation.IsPlaying(RUN_READY_WEAPON))
                    _playerAnimation.Play(RUN_READY_WEAPON);
            }
        }
    }
    /* 用于处理开火逻辑 */
    private void _playerShoot()
    {
        // A dead player never fires.
        if (_currentState == BasePlayerState.CURRENT_STATE_DIE)
            return;
        if (_basicPlayer.CanAttack())
        {
            // The cooldown only counts down while the player can attack, and can go below zero.
            _CDTimeLeft.value -= UnityEngine.Time.deltaTime;
            _onShoot = false;

            // Firing also needs this controller's counter for the weapon slot (_weaponControlID +
            // 1) to equal GlobalVars.RetryLimitB.
            Combat.IEnemyCounter lc = _basicPlayer.GetController();
            // A throw is allowed with infinite ammo, with rounds left, or when HP can be spent as
            // ammo and the HP cost per throw is below the current HP.
            bool canShoot = _ammoInfinite || !_ammo.IsEmpty()
                    || (_basicPlayer.HP_TO_AMMO_RATE.value > 0
                        && (_basicPlayer.GetMaxHp() / 100.0f / _ammo.GetMax()
                        / _basicPlayer.HP_TO_AMMO_RATE.value
                                                    < _basicPlayer.GetCurrentHp()));
            // Example HP cost: max HP 1000, max ammo 10, rate 0.5 gives 1000 / 100 / 10 / 0.5 = 2
            // HP per throw, so current HP must be above 2.
            if (lc.GetCounter(_weaponControlID + 1) == GlobalVars.RetryLimitB
                    && (_CDTimeLeft.value <= 0
                       ) && (!_onReadyWeapon))
            {
                /* 没子弹了, 播放点击的声音 */
                if (!canShoot)
                {
                    // Empty clicks are still gated by the cooldown, yet do not reset it, so once
                    // it is spent one plays every frame the gate holds.
                    PlaySound(BasePlayerState.SoundEmpty);
                    _basicPlayer.GetCvManager().PlayAmmoEmptySound();

                    // The fist switch counts down only when HP cannot be turned into ammo; the
                    // counter is refilled after each switch and is not refilled by successful
                    // throws.
                    if (_basicPlayer.HP_TO_AMMO_RATE.value <= 0)
                    {
                        _changeToFistTimeLeft -= 1;
                        if (_changeToFistTimeLeft <= 0)
                        {
                            _basicPlayer.SwitchToFist();
                            _changeToFistTimeLeft = ChangeToFistTime;
                        }
                    }
                }
                else /* 有子弹了 */
                {
                    // Each throw restarts the cooldown from CD.
                    _CDTimeLeft.value = CD.value;
                    // Ammo is out but canShoot passed, so the HP path was allowed: the throw is
                    // paid in HP, using the same cost as the check above.
                    if (_ammo.IsEmpty() && (!_ammoInfinite))
                    {
                        _basicPlayer.ConsumeHp(
                                    _basicPlayer.GetMaxHp() / 100.0f
                                    / _ammo.GetMax()
                                    / _basicPlayer.HP_TO_AMMO_RATE.value);
                        _basicPlayer.PlayAmmoEffect(3, 5);
                    }
                    else
                    {
                        // With infinite ammo nothing is taken, but OnAmmoConsumed still runs for
                        // every throw.
                        _ammo.Decrease((_ammoInfinite) ? 0 : 1);
                        OnAmmoConsumed();
                    }

                    // Setting the throw countdown here makes the check below spawn the object,
                    // normally within this same call.
                    _onShoot = true;
                    OnAttackTriggered();
                    _toThrowEmptyTimeLeft = ThrowEmptyTime;
                    PlaySound(BasePlayerState.SoundShoot);
                }
            }
            if (_toThrowEmptyTimeLeft > 0)
            {
                _toThrowEmptyTimeLeft -= UnityEngine.Time.deltaTime;
                if (_toThrowEmptyTimeLeft <= 0)
                    SpawnThrowable();
            }
        }
    }
    /// <summary>
    /// Spawns the thrown object at the player's position plus a fixed shift, whose X is mirrored
    /// for the player's side. The spawner is chosen by the item name's first four letters. Any
    /// other prefix, or a place item not among the three batteries, throws INVALID_STATE_EXCEPTION.
    /// </summary>
    protected virtual void SpawnThrowable()
    {
        /* 投射道具生成初始化位置 */
        UnityEngine.Vector3 after = BULLET_INIT_POSITION_SHIFT;

        /* 投射道具初始化速度 */
        UnityEngine.Vector2 speedX = BULLET_INIT_SPEED_X_RANGE;

        /* 计算人物扩散效果 */
        float baseInaccuracy = WeaponGeneralLogicV2.BASE_INACCURACY_NO_MOVE[_weaponID.value];
        // Example: base 2 plus retreat 1 gives 3, times (1 + 0.5) gives 4.5; the maximum is the
        // table factor times this value.
        float inaccuracy = (WeaponGeneralLogicV2.BASE_INACCURACY[_weaponID.value]
                            + _retreatUp.value) * (1 + _basicPlayer.RETREAT_UP.value);
        float maxInaccuracy = WeaponGeneralLogicV2.MAX_INACCURACY[_weaponID.value] * inaccuracy;
        float frameInaccuracy = WeaponGeneralLogicV2.INACCURACY_PER_SECOND[_weaponID.value];
        float minWarpage = WeaponGeneralLogicV2.getMinWarpage(_weaponID.value, _weaponLevel.value);
        float maxWarpage = WeaponGeneralLogicV2.getMaxWarpage(_weaponID.value, _weaponLevel.value);
        float grenadeWarpage = WeaponGeneralLogicV2.getGrenadeWarpage(_weaponID.value, _weaponLevel.value);
        float epl = WeaponGeneralLogicV2.EPL[_weaponID.value];
        float cutTime = WeaponGeneralLogicV2.CUT_TIME[_weaponID.value];
        float dir = WeaponGeneralLogicV2.DIR[_weaponID.value];

        /* 人物移动加武器射速, 给投掷武器速度加成 */
        if (_currentState == BasePlayerState.CURRENT_STATE_WALK)
        {
            // Walking adds a quarter of the move speed to both ends of the X range, e.g. move
            // speed 4 raises each by 1.
            speedX.x += _basicPlayer.GetMoveSpeed() * 0.25f;
            speedX.y += _basicPlayer.GetMoveSpeed() * 0.25f;
        }
        /* 武器发射初始位置校正 */
        if (_basicPlayer.IsPlayer())
            after.x = -after.x;
        int Attack = ATTACK.value;

        // A name shorter than four characters makes Substring throw ArgumentOutOfRangeException.
        string effectType = WeaponGeneralLogicV2.ItemNames[_weaponID.value].Substring(0, 4);
        if (effectType.Equals("indu"))
        {
            // Lure-type throwers take warpage and epl values but no attack or critical values.
            MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnInduceThrower
            (_basicPlayer.GetPosition() + after, _basicPlayer.IsPlayer(), speedX,
                  BULLET_INIT_SPEED_Y_RANGE, BULLET_INIT_SPEED_Z_RANGE, BULLET_ROTATE_SPEED, BULLET_HIT_GROUND_LIMITED,
                  _basicPlayer, _basicPlayer.GetHitForce(), (int)minWarpage, maxWarpage, grenadeWarpage,
                  (int)epl, cutTime, _weaponID.value, this);
        }
        else if (effectType.Equals("bomb"))
        {
            // Grenades and mines add the player's range increase to the base inaccuracy.
            MonoBasicLevel.levelManager.GetDynamicObjectManager()
            .SpawnGrenadeThrower(_basicPlayer.GetPosition() + after,
                  _basicPlayer.IsPlayer(), speedX, BULLET_INIT_SPEED_Y_RANGE,
                  BULLET_INIT_SPEED_Z_RANGE, BULLET_ROTATE_SPEED, BULLET_HIT_GROUND_LIMITED, _basicPlayer,
                  _basicPlayer.GetHitForce(), Attack, CRITICAL_RATE.value,
                  baseInaccuracy + _basicPlayer.EPL_RANGE_INC.value, inaccuracy, maxInaccuracy, frameInaccuracy,
                  _weaponID.value, this);
        }
        else if (effectType.Equals("trap"))
            MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnMineThrower
            (_basicPlayer.GetPosition() + after, _basicPlayer.IsPlayer(),
                  speedX, BULLET_INIT_SPEED_Y_RANGE, BULLET_INIT_SPEED_Z_RANGE, BULLET_ROTATE_SPEED,
                  BULLET_HIT_GROUND_LIMITED, _basicPlayer, _basicPlayer.GetHitForce(), Attack,
                  CRITICAL_RATE.value, baseInaccuracy + _basicPlayer.EPL_RANGE_INC.value, inaccuracy,
                  maxInaccuracy, frameInaccuracy, (int)epl, _weaponID.value, this);
        else if (effectType.Equals("plac"))
        {
            // Placed turrets gain the player's extra count on epl before it is truncated to int.
            epl += _basicPlayer.TURRET_MASTER_ADD_COUNT.value;
            // The spawned turret is stored here, but nothing further uses it in this method.
            BaseThrower placeWeapon = null;
            // 火箭炮电池
            if (WeaponGeneralLogicV2.ItemNames[_weaponID.value].StartsWith("place_rpg_battery"))
                placeWeapon = MonoBasicLevel.levelManager.GetDynamicObjectManager()
                              .SpawnBatteryAThrower(_basicPlayer.GetPosition() + after,
                                    _basicPlayer.IsPlayer(), speedX,
                                    BULLET_INIT_SPEED_Y_RANGE, BULLET_INIT_SPEED_Z_RANGE, BULLET_ROTATE_SPEED,
                                    BULLET_HIT_GROUND_LIMITED, _basicPlayer,
                                    _basicPlayer.GetHitForce(), maxWarpage, (int)epl,
                                    dir, Attack, CD.value, CRITICAL_RATE.value, baseInaccuracy, inaccuracy,
                                    maxInaccuracy, frameInaccuracy, _weaponID.value, this);
            // 自动步枪电池
            else if (WeaponGeneralLogicV2.ItemNames[_weaponID.value].StartsWith("place_autogun_battery"))
                placeWeapon = MonoBasicLevel.levelManager.GetDynamicObjectManager()
                              .SpawnBatteryBThrower(_basicPlayer.GetPosition() + after,
                                    _basicPlayer.IsPlayer(), speedX,
                                    BULLET_INIT_SPEED_Y_RANGE, BULLET_INIT_SPEED_Z_RANGE, BULLET_ROTATE_SPEED,
                                    BULLET_HIT_GROUND_LIMITED, _basicPlayer,
                                    _basicPlayer.GetHitForce(), maxWarpage, (int)epl,
                                    Attack, CD.value, CRITICAL_RATE.value, MAX_MISS_RATE.value,
                                    SHOOT_RAND_ANGLE.value, _weaponID.value, this);
            // 充能电池
            else if (WeaponGeneralLogicV2.ItemNames[_weaponID.value].StartsWith("place_field_battery"))
                placeWeapon = MonoBasicLevel.levelManager.GetDynamicObjectManager()
                              .SpawnBatteryCThrower(_basicPlayer.GetPosition() + after,
                                    _basicPlayer.IsPlayer(), speedX,
                                    BULLET_INIT_SPEED_Y_RANGE, BULLET_INIT_SPEED_Z_RANGE, BULLET_ROTATE_SPEED,
                                    BULLET_HIT_GROUND_LIMITED, _basicPlayer,
                                    _basicPlayer.GetHitForce(), maxWarpage, Attack, frameInaccuracy, baseInaccuracy,
                                    maxInaccuracy, inaccuracy, CRITICAL_RATE.value, (int)epl,
                                    _weaponID.value, this);
            else
                throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        else
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
    /// <summary>
    /// A reset clears the cooldown so the next throw is ready, then reapplies the animation
    /// settings.
    /// </summary>
    public override void ResetState(UnityEngine.Vector3 posAdder, bool faceRight)
    {
        base.ResetState(posAdder, faceRight);
        _CDTimeLeft.value = 0f;
        ConfigureAnimations();
    }
    /// <summary>
    /// Reruns the animation and face logic without firing.
    /// </summary>
    public override void RefreshAnimation()
    {
        base.RefreshAnimation();
        _playerExpression();
    }
    /// <summary>
    /// Changes only the cooldown length; a countdown already running keeps its current value until
    /// the next throw.
    /// </summary>
    public override void SetCooldown(float alpha)
    {
        CD.value = alpha;
    }
    public override float GetCooldown()
    {
        return CD.value;
    }
}
