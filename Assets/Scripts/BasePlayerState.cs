using System;
using System.Collections.Generic;
using UnityEngine;
using Combat;

/// <summary>
/// Base of every weapon state of a player (PlayerWithFist and the PlayerWith* states). It holds
/// what all weapons share: the owner and its animation, the weapon's id, slot and level, the
/// attack and ammo values, the weapon's skill values, the sounds, and the stand/run/die state
/// that UpdateState works out from the controller each frame. BasicPlayer drives it:
/// ResetState and Activate when the weapon is taken up, UpdateState while it is current,
/// UpdateCooldown while it is not, OnStateExit and Deactivate when it is put away.
/// </summary>
[Serializable]
public abstract class BasePlayerState : IAttackerUnit, IAttackInfo
{
    //states
    [NonSerialized]
    public static int CURRENT_STATE_STANDBY = 0;
    [NonSerialized]
    public static int CURRENT_STATE_WALK = 1;
    [NonSerialized]
    public static int CURRENT_STATE_DIE = 2;
    //sounds: indices of _soundList; subclasses append their own sounds after these three
    [NonSerialized]
    public static int SoundShoot = 0;
    [NonSerialized]
    public static int SoundReady = 1;
    [NonSerialized]
    public static int SoundEmpty = 2;
    //blink
    [NonSerialized]
    public static float MAX_FLAP_EYE_LEFT_TIME = 4f;
    [NonSerialized]
    public static float FLAP_EYE_FREQUENCY_LOW = 0.3f;
    /// <summary>
    /// Highest weapon id of each sword wave skin, in rising order (SwordWave buckets by it).
    /// </summary>
    [NonSerialized]
    public static int[] WEAPON_LIST = new int[] { 0, 40, 80, 120 };
    [NonSerialized]
    private static int StateCount = 0;

    protected BasicPlayer _basicPlayer;
    protected Animation _playerAnimation;
    protected Transform _playerTransform;

    protected SafeInt _weaponID;
    protected int _weaponControlID;
    protected SafeInt _weaponLevel;
    protected SafeInt _weaponStar;
    protected int[] _skillIds;
    protected int[] _skillLevels;
    private int _stateId;

    protected int _currentState;
    protected float _flapEyeLeftTime;
    protected bool _isStopAnimation;
    protected bool _onReadyWeapon;
    protected List<int> _interactiveType;
    protected List<AudioSource> _soundList;
    protected GunFirer _gunFirer;
    protected bool _ammoInfinite;

    protected SafeInt ATTACK;
    protected SafeInt MAX_AMMO;

    //weapon skills read by the subclasses
    protected SafeFloat _retreatUp;
    protected SafeFloat _longRageStrikeRatio;
    protected SafeFloat _insideWorldAttackUpRatio;
    protected SafeFloat _bladeWaveRatio;
    protected SafeFloat _bladeWaveAddAtk;
    protected SafeFloat _bladeWaveRange;
    protected bool _hasMoreComboMoreAtk;
    protected SafeFloat _firstShotTime;
    protected SafeFloat _firstShotRatio;
    protected SafeFloat _chargeDown;
    protected SafeFloat _superChargeRatio;
    protected SafeFloat _superChargeTime;
    protected SafeInt _superChargeCost;
    protected SafeFloat _tripleBulletDamageRatio;
    protected SafeFloat _penetrateRatio;
    protected SafeFloat _penetrateIndRatio;
    protected SafeFloat _penetrateAttackUp;
    protected SafeFloat _chainLightningRatio;
    protected SafeFloat _chainLightningRange;
    protected SafeInt _chainLightningTimes;
    protected SafeFloat _frostyArmorReduceDmg;
    protected SafeFloat _frostyArmorTime;
    protected SafeFloat _frostyFieldRange;
    protected SafeFloat _frostyFieldDamage;
    protected bool _frostyArmorOn;
    protected SafeFloat _purifyLastTime;
    protected SafeFloat _sacrificeHPRatio;
    protected SafeFloat _sacrificeTime;
    protected SafeFloat _sacrificeDmgAddRatio;
    protected SafeFloat _leechRatio;
    protected SafeFloat _killerHPValue;
    protected SafeFloat _hitRegenAmmoRatio;
    protected SafeFloat _approachRate;
    protected SafeFloat _variableTrapTime;
    protected List<int> _weaponskill_activeType;

    //weapon skills read by the thrown, fired and placed objects of this weapon
    protected float _freezeRatio, _freezeTime, _healValue, _healRatio;
    protected float _wideFireDamage, _wideFireTime, _wideFireRange, _ratioDamageRatio;
    protected float _immobilizeRatio, _immobilizeDamageRatio, _immobilizeTime;
    protected float _summonRatio, _summonHPRatio, _summonAttackRatio;
    protected bool _summonAfterDead;
    protected float _antiShieldUp, _fireRatio, _fireDamageRatio, _fireTime;
    protected float _slowRatio, _slowDownRatio, _slowTime;
    protected float _weakRatio, _weakDownRatio, _weakTime;
    protected float _fragileRatio, _fragileDownRatio, _fragileTime;
    protected float _blindRatio, _blindTime, _sheepRatio, _sheepTime, _deEliteRatio;
    protected float _thunderRatio, _thunderDamage, _instantKillRatio;
    protected float _killExplodeDamageRatio, _killExplodeRange, _deWeakDamage, _deFragileDamage;
    protected float _paralyzeRatio, _paralyzeLastTime, _lightFieldAddHp, _lightFieldReduceDmg, _curseFieldDebuffLastTime;
    protected float _rangeExplosionRatio, _rangeExplosionRange, _rangeExplosionDmgRatio;
    protected float _induceExplodeRange, _induceExplodeDamage, _induceExplodeRetreat;
    protected int _blackFireBuffNum, _blackFireBuffMaxNum, _blackFireExplodeBuffBaseNum;
    protected float _blackFireExplodeDamage, _blackFireBuffAtkUpRatio;
    protected float _hpRegenAreaValue, _hpRegenAreaTime, _hpRegenAreaRange;
    protected float _stimulateAreaRatio, _stimulateAreaTime, _stimulateAreaRange;
    protected float _blackHoleTime, _blackHoleRange, _blackHoleDamage;
    protected float _clusterBombNumber, _clusterBombDamage;
    protected List<string> _activeSkillNames;
    protected List<IEffectEvaluator> _effects;

    //runtime values of some weapons
    protected float _currentFirstShotTime;
    protected bool _isFirstShot;
    protected SafeInt _flamedNPCNumber;
    protected bool _isSuperCharge;
    protected float _currentSuperChargeTime;
    protected int _LeftBulletNum;
    protected float _currentBulletTime;
    [NonSerialized]
    protected static float TRIPE_FIRE_DELAY = 0.15f;
    protected int _hitNpcCount;
    protected int _attackCount;

    public BasePlayerState(Animation playerAnimation, Transform playerTransform, BasicPlayer player, int weaponControlID, int weaponLevel, int weaponStar, int weaponID, int[] skillIds, int[] skillLevels)
    {
        _playerAnimation = playerAnimation;
        _playerTransform = playerTransform;
        _basicPlayer = player;
        _weaponControlID = weaponControlID;
        _weaponLevel = new SafeInt(weaponLevel);
        _weaponStar = new SafeInt(weaponStar);
        _weaponID = new SafeInt(weaponID);
        _skillIds = skillIds;
        _skillLevels = skillLevels;
        _stateId = ++StateCount;

        _currentState = CURRENT_STATE_STANDBY;
        _interactiveType = new List<int>();
        _weaponskill_activeType = new List<int>();
        _activeSkillNames = new List<string>();
        _effects = new List<IEffectEvaluator>();
        _flamedNPCNumber = new SafeInt(0);

        ATTACK = new SafeInt(WeaponGeneralLogicV2.GetAttackValue(weaponID, weaponLevel));
        MAX_AMMO = new SafeInt(WeaponGeneralLogicV2.GetMaxBulletsNumber(weaponID, weaponLevel));

        _soundList = new List<AudioSource>();
        _soundList.Add(CreateSound(AudioData.WeaponFireSounds[weaponID > 0 && weaponID < AudioData.WeaponFireSounds.Length ? weaponID : 0]));
        _soundList.Add(CreateSound(AudioData.WeaponReadySound));
        _soundList.Add(CreateSound(AudioData.FireEmptySound));

        ReadWeaponSkills();
    }

    private AudioSource CreateSound(string path)
    {
        AudioSource sound = (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(path) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource;
        sound.loop = false;
        return sound;
    }

    /// <summary>
    /// Reads the weapon's skills: skill i of _skillIds has its parameters 0 to 2 in the skill
    /// table for this weapon id. A skill not named here adds no value but still counts as an
    /// active skill name.
    /// </summary>
    private void ReadWeaponSkills()
    {
        _retreatUp = new SafeFloat(0); _longRageStrikeRatio = new SafeFloat(0); _insideWorldAttackUpRatio = new SafeFloat(0);
        _bladeWaveRatio = new SafeFloat(0); _bladeWaveAddAtk = new SafeFloat(0); _bladeWaveRange = new SafeFloat(0);
        _firstShotTime = new SafeFloat(0); _firstShotRatio = new SafeFloat(1); _chargeDown = new SafeFloat(0);
        _superChargeRatio = new SafeFloat(0); _superChargeTime = new SafeFloat(0); _superChargeCost = new SafeInt(1);
        _tripleBulletDamageRatio = new SafeFloat(0); _penetrateRatio = new SafeFloat(0); _penetrateIndRatio = new SafeFloat(0);
        _penetrateAttackUp = new SafeFloat(0); _chainLightningRatio = new SafeFloat(0); _chainLightningRange = new SafeFloat(0);
        _chainLightningTimes = new SafeInt(0); _frostyArmorReduceDmg = new SafeFloat(0); _frostyArmorTime = new SafeFloat(0);
        _frostyFieldRange = new SafeFloat(0); _frostyFieldDamage = new SafeFloat(0); _purifyLastTime = new SafeFloat(0);
        _sacrificeHPRatio = new SafeFloat(0); _sacrificeTime = new SafeFloat(0); _sacrificeDmgAddRatio = new SafeFloat(0);
        _leechRatio = new SafeFloat(0); _killerHPValue = new SafeFloat(0); _hitRegenAmmoRatio = new SafeFloat(0);
        _approachRate = new SafeFloat(1); _variableTrapTime = new SafeFloat(0);
        if (_skillIds == null) return;
        for (int i = 0; i < _skillIds.Length; i++)
        {
            if (_skillIds[i] <= 0) continue;
            string name = EquipmentGeneralLogicData.GetSkillName(_skillIds[i]);
            if (name == string.Empty) continue;
            float p0 = SkillParam(i, 0), p1 = SkillParam(i, 1), p2 = SkillParam(i, 2);
            _activeSkillNames.Add(name);
            switch (name)
            {
                case "retreat_up": _retreatUp.value += p0; break;
                case "long_range_strike": _longRageStrikeRatio.value += p0; break;
                case "inside_world_attack_up": _insideWorldAttackUpRatio.value += p0; break;
                case "blade_wave": _bladeWaveRatio.value = p0; _bladeWaveAddAtk.value = p1; _bladeWaveRange.value = p2; break;
                case "more_combo_more_attack": _hasMoreComboMoreAtk = true; break;
                case "first_shot": _firstShotTime.value = p0; _firstShotRatio.value = p1; break;
                case "charge_down": _chargeDown.value += p0; break;
                case "super_charge": _superChargeRatio.value = p0; _superChargeTime.value = p1; _superChargeCost.value = (int)p2; break;
                case "triple_bullet": _tripleBulletDamageRatio.value = p0; break;
                case "penetrate": _penetrateRatio.value = p0; _penetrateAttackUp.value = p1; break;
                case "penetrate_ind": _penetrateIndRatio.value = p0; break;
                case "chain_lightning": _chainLightningRatio.value = p0; _chainLightningRange.value = p1; _chainLightningTimes.value = (int)p2; break;
                case "frosty_armor": _frostyArmorReduceDmg.value = p0; _frostyArmorTime.value = p1; _frostyFieldRange.value = p2; _frostyFieldDamage.value = ATTACK.value * p0; break;
                case "purify": _purifyLastTime.value = p0; break;
                case "sacrifice": _sacrificeHPRatio.value = p0; _sacrificeTime.value = p1; _sacrificeDmgAddRatio.value = p2; break;
                case "leech": _leechRatio.value += p0; break;
                case "killer_hp": _killerHPValue.value += p0; break;
                case "hit_regen_ammo": _hitRegenAmmoRatio.value += p0; break;
                case "approach": _approachRate.value = p0; break;
                case "variable_trap": _variableTrapTime.value = p0; break;
                case "freeze": _freezeRatio = p0; _freezeTime = p1; break;
                case "heal": _healValue = p0; _healRatio = p1; break;
                case "wide_fire": _wideFireDamage = p0; _wideFireTime = p1; _wideFireRange = p2; break;
                case "ratio_damage": _ratioDamageRatio = p0; break;
                case "immobilize": _immobilizeRatio = p0; _immobilizeDamageRatio = p1; _immobilizeTime = p2; break;
                case "summon": _summonRatio = p0; _summonHPRatio = p1; _summonAttackRatio = p2; break;
                case "summon_after_dead": _summonAfterDead = true; break;
                case "anti_shield": _antiShieldUp = p0; break;
                case "fire": _fireRatio = p0; _fireDamageRatio = p1; _fireTime = p2; break;
                case "slow": _slowRatio = p0; _slowDownRatio = p1; _slowTime = p2; break;
                case "weak": _weakRatio = p0; _weakDownRatio = p1; _weakTime = p2; break;
                case "fragile": _fragileRatio = p0; _fragileDownRatio = p1; _fragileTime = p2; break;
                case "blind": _blindRatio = p0; _blindTime = p1; break;
                case "sheep": _sheepRatio = p0; _sheepTime = p1; break;
                case "de_elite": _deEliteRatio = p0; break;
                case "thunder": _thunderRatio = p0; _thunderDamage = p1; break;
                case "instant_kill": _instantKillRatio = p0; break;
                case "kill_explode": _killExplodeDamageRatio = p0; _killExplodeRange = p1; break;
                case "de_weak": _deWeakDamage = p0; break;
                case "de_fragile": _deFragileDamage = p0; break;
                case "paralyze": _paralyzeRatio = p0; _paralyzeLastTime = p1; break;
                case "light_field": _lightFieldAddHp = p0; _lightFieldReduceDmg = p1; break;
                case "curse_field": _curseFieldDebuffLastTime = p0; break;
                case "range_explosion": _rangeExplosionRatio = p0; _rangeExplosionRange = p1; _rangeExplosionDmgRatio = p2; break;
                case "induce_explode": _induceExplodeRange = p0; _induceExplodeDamage = p1; _induceExplodeRetreat = p2; break;
                case "black_fire": _blackFireBuffNum = (int)p0; _blackFireBuffMaxNum = (int)p1; _blackFireBuffAtkUpRatio = p2; break;
                case "black_fire_explode": _blackFireExplodeBuffBaseNum = (int)p0; _blackFireExplodeDamage = p1; break;
                case "area_hp_regen": _hpRegenAreaValue = p0; _hpRegenAreaTime = p1; _hpRegenAreaRange = p2; break;
                case "area_stimulate": _stimulateAreaRatio = p0; _stimulateAreaTime = p1; _stimulateAreaRange = p2; break;
                case "black_hole": _blackHoleTime = p0; _blackHoleRange = p1; _blackHoleDamage = p2; break;
                case "cluster_bomb": _clusterBombNumber = p0; _clusterBombDamage = p1; break;
            }
        }
    }

    /// <summary>
    /// A skill parameter grows by a tenth for every level the skill has above 1.
    /// </summary>
    private float SkillParam(int index, int param)
    {
        float value = EquipmentGeneralLogicData.GetSkillParamValue(_weaponID.value, _skillIds[index], param);
        int level = (_skillLevels != null && index < _skillLevels.Length) ? _skillLevels[index] : 1;
        return param == 0 && level > 1 ? value * (1f + 0.1f * (level - 1)) : value;
    }

    //////////////////// flow ////////////////////

    /// <summary>
    /// Called once after the state is built: the state starts standing, with no ready-weapon
    /// animation pending.
    /// </summary>
    public virtual void ResetAction()
    {
        _currentState = CURRENT_STATE_STANDBY;
        _onReadyWeapon = false;
        _isStopAnimation = false;
        _flapEyeLeftTime = UnityEngine.Random.value * MAX_FLAP_EYE_LEFT_TIME;
    }

    /// <summary>
    /// The state becomes the current weapon: the ready-weapon animation and sound are due.
    /// </summary>
    public virtual void Activate()
    {
        _onReadyWeapon = true;
        _isStopAnimation = false;
        PlaySound(SoundReady);
    }

    /// <summary>
    /// The state stops being the current weapon.
    /// </summary>
    public virtual void Deactivate()
    {
        _onReadyWeapon = false;
        StopShooting();
    }

    /// <summary>
    /// Left as the current weapon or before a respawn: shooting stops and no sound goes on.
    /// </summary>
    public virtual void OnStateExit()
    {
        StopShooting();
        _frostyArmorOn = false;
        for (int i = 0; i < _soundList.Count; i++) if (_soundList[i] != null && _soundList[i].isPlaying) _soundList[i].Stop();
    }

    public virtual void OnRevive()
    {
        _currentState = CURRENT_STATE_STANDBY;
        _isStopAnimation = false;
        _onReadyWeapon = true;
    }

    /// <summary>
    /// Puts the player at pos, facing the way IsPlayer reads (isPlayer), standing.
    /// </summary>
    public virtual void ResetState(Vector3 pos, bool isPlayer)
    {
        _playerTransform.position = pos;
        _basicPlayer.SetFacingDirection(isPlayer);
        _currentState = _basicPlayer.IsDead2() ? CURRENT_STATE_DIE : CURRENT_STATE_STANDBY;
        _isStopAnimation = false;
        _onReadyWeapon = false;
        _isFirstShot = false;
        _currentFirstShotTime = 0;
        _isSuperCharge = false;
        _currentSuperChargeTime = 0;
        _LeftBulletNum = 0;
        _currentBulletTime = 0;
    }

    /// <summary>
    /// Works out the state from the owner and the controller and moves the owner: dead gives
    /// the die state; a moving stick walks the owner at its speed in the stick's direction (the
    /// owner keeps facing its side); otherwise it stands.
    /// </summary>
    public virtual void UpdateState()
    {
        if (_basicPlayer.IsDead2())
        {
            _currentState = CURRENT_STATE_DIE;
            return;
        }
        IEnemyCounter controller = _basicPlayer.GetController();
        if (MonoBasicLevel.levelManager.IsInActionState() || controller == null || !controller.IsEnemyNear()
            || !_basicPlayer.IsMovable() || _basicPlayer.IsIncapacitated() || _basicPlayer.IsRetreating())
        {
            _currentState = CURRENT_STATE_STANDBY;
            return;
        }
        _currentState = CURRENT_STATE_WALK;
        float radian = controller.GetEnemyCount() * Mathf.Deg2Rad;
        // The player turns the way it walks: a yaw of 0 faces negative x (IsPlayer), 180 positive x.
        if (Mathf.Abs(Mathf.Cos(radian)) > 0.01f) _basicPlayer.SetFacingDirection(Mathf.Cos(radian) < 0);
        float distance = _basicPlayer.GetMoveSpeed() * _basicPlayer.GetSpeedRatio() * (1f + _basicPlayer.SPD_UP.value - _basicPlayer.SPD_DOWN.value) * Time.deltaTime;
        Vector3 position = _playerTransform.position;
        position.x += distance * Mathf.Cos(radian);
        position.z += distance * Mathf.Sin(radian);
        position.y = position.z * LevelConstants.FieldOfViewTangent;
        _playerTransform.position = position;
    }

    /// <summary>
    /// Late in the frame: a dead owner holds the die state whatever the update set.
    /// </summary>
    public virtual void RefreshAnimation()
    {
        if (_basicPlayer.IsDead2()) _currentState = CURRENT_STATE_DIE;
    }

    /// <summary>
    /// Sets the animation settings of the weapon; the subclasses set their clips. The blink
    /// timer starts at a random point.
    /// </summary>
    public virtual void ConfigureAnimations()
    {
        _flapEyeLeftTime = UnityEngine.Random.value * MAX_FLAP_EYE_LEFT_TIME;
    }

    /// <summary>
    /// Runs every frame while the weapon is not the current one.
    /// </summary>
    public virtual void UpdateCooldown()
    {
        if (_isFirstShot == false) _currentFirstShotTime += Time.deltaTime;
    }

    public virtual void StopShooting()
    {
        _isSuperCharge = false;
        _currentSuperChargeTime = 0;
        _LeftBulletNum = 0;
    }

    /// <summary>
    /// The owner took a hit: a pending triple shot and a charge are lost.
    /// </summary>
    public virtual void GetHurt()
    {
        StopShooting();
        _isFirstShot = false;
        _currentFirstShotTime = 0;
    }

    /// <summary>
    /// The owner is knocked back: the weapon stops firing.
    /// </summary>
    public virtual void RetreatSelf()
    {
        StopShooting();
    }

    /// <summary>
    /// The owner's HP ran out: the die state is taken at once.
    /// </summary>
    public virtual void UpdateBlood()
    {
        _currentState = CURRENT_STATE_DIE;
        StopShooting();
    }

    //////////////////// ammo ////////////////////

    /// <summary>
    /// Rounds left, and the most the weapon holds.
    /// </summary>
    public abstract int GetAmmo();
    public abstract int GetMaxAmmo();
    /// <summary>
    /// Adds delta rounds (less than zero takes them away).
    /// </summary>
    public abstract void UpdateCurrentTotalAmmo(int delta);
    /// <summary>
    /// Gives back the ratio of the most the weapon holds.
    /// </summary>
    public abstract void RegainRatioResource(float ratio);
    public abstract float GetCooldown();
    public abstract void SetCooldown(float value);

    /// <summary>
    /// True when the weapon has nothing left to shoot.
    /// </summary>
    public virtual bool CanDash() { return !_ammoInfinite && GetAmmo() <= 0; }
    public virtual bool IsUnlimitedAmmo() { return _ammoInfinite; }
    public virtual void SetUnlimitedAmmo(bool value) { _ammoInfinite = value; }
    /// <summary>
    /// While a frost armour holds, this weapon does not cast it again; putting the weapon away
    /// forgets it, as the off signal may then go to another weapon.
    /// </summary>
    public virtual void ApplyFrostyArmorBuff(bool on) { _frostyArmorOn = on; }

    public virtual float getAnimationSpeed() { return GetCooldown(); }
    public virtual void setAnimationSpeed(float value) { SetCooldown(value); }

    //////////////////// identity ////////////////////

    /// <summary>
    /// The slot of the weapon (the fist takes the slot of the weapon it replaces).
    /// </summary>
    public virtual int GetWeaponIndex() { return _weaponControlID; }
    public virtual int GetWeaponTex() { return _weaponID.value; }
    public virtual int GetWeaponId() { return _weaponID.value; }
    public virtual int GetStateId() { return _stateId; }
    public virtual BasicPlayer GetPlayerRole() { return _basicPlayer; }
    public virtual float GetLeechRatio() { return _leechRatio.value; }
    public virtual float GetKillerHPValue() { return _killerHPValue.value; }

    //////////////////// attack ////////////////////

    public virtual IComboChain GetNextCombo() { return _basicPlayer; }

    /// <summary>
    /// True when the target lies at smaller x than the owner, the way the hit pushes it.
    /// </summary>
    public virtual bool GetHitDirection(IAttackerUnit target)
    {
        float dx = target.GetPosition().x - _playerTransform.position.x;
        if (dx == 0) return _basicPlayer.IsPlayer();
        return dx < 0;
    }

    /// <summary>
    /// The critical roll: the rate plus the owner's critical chance bonus.
    /// </summary>
    public virtual bool RollChance(float rate)
    {
        return UnityEngine.Random.value < rate + _basicPlayer.CRITICAL_CHANCE_UP.value;
    }

    /// <summary>
    /// The miss roll for a target dx away along x: the miss chance grows with the distance up
    /// to maxMissRate at two screen widths, lowered by the owner's accuracy bonus.
    /// </summary>
    public virtual bool IsMissed(float dx, float maxMissRate)
    {
        float range = GlobalVars.GetScreenWidthForAspect() * 2f;
        float ratio = range > 0 ? Mathf.Min(1f, Mathf.Abs(dx) / range) : 1f;
        return UnityEngine.Random.value < maxMissRate * ratio * (1f - _basicPlayer.ACCURATE_MISS_DOWN_RATIO.value);
    }

    /// <summary>
    /// Damage multiplier of the weapon: the owner's attack bonus, the inside-world bonus on a
    /// bonus level, and the low-HP fury bonus.
    /// </summary>
    public virtual float GetDamageMultiplier()
    {
        float multiplier = 1f + _basicPlayer.ALL_ATTACK_UP.value;
        if (LevelGeneralLogicV2.IsBonusLevel()) multiplier += _insideWorldAttackUpRatio.value;
        if (_basicPlayer.GetHpRate() < _basicPlayer.LOWHP_THRESHOLD.value) multiplier += _basicPlayer.LOWHP_ATTACK_RATIO.value;
        return multiplier;
    }

    public virtual float GetChainLightningAttack() { return ATTACK.value * _chainLightningRatio.value * GetDamageMultiplier(); }

    /// <summary>
    /// A shot or swing of the weapon went off.
    /// </summary>
    public virtual void OnAttackTriggered()
    {
        _attackCount++;
        _basicPlayer.ResetNearWeaponTime();
    }

    /// <summary>
    /// Drops the effects (from AddEffect) whose units are gone; as for the owner's summonees, a
    /// unit counts while IsAlive() returns true.
    /// </summary>
    public virtual void RefreshEffect()
    {
        _effects.RemoveAll(e => !(e is IAttackerUnit) || !((IAttackerUnit)e).IsAlive());
    }

    /// <summary>
    /// A round was spent: the weapon's ammo regen skill may give it back.
    /// </summary>
    public virtual void OnAmmoConsumed()
    {
        if (_hitRegenAmmoRatio.value > 0 && UnityEngine.Random.value < _hitRegenAmmoRatio.value * 0.5f) UpdateCurrentTotalAmmo(1);
    }

    /// <summary>
    /// An NPC was hit by this weapon or by what it fired: counted, and the ammo regen skill may
    /// give a round back.
    /// </summary>
    public virtual void OnHitNpc()
    {
        _hitNpcCount++;
        if (_hitRegenAmmoRatio.value > 0 && UnityEngine.Random.value < _hitRegenAmmoRatio.value) UpdateCurrentTotalAmmo(1);
    }

    public virtual void AddEffect(IEffectEvaluator effect) { if (effect != null && !_effects.Contains(effect)) _effects.Add(effect); }
    public virtual List<int> GetInteractiveTypes() { return _interactiveType; }
    public virtual string[] GetActiveStateList() { return _activeSkillNames.ToArray(); }
    public virtual float GetApproachRate() { return _approachRate.value; }
    public virtual float GetVariableTrap() { return _variableTrapTime.value; }

    public virtual void PlaySound(int index)
    {
        if (AudioGeneralLogicV2.IsSoundMuted()) return;
        if (index >= 0 && index < _soundList.Count && _soundList[index] != null) _soundList[index].Play();
    }

    public virtual void StopSound(int index)
    {
        if (index >= 0 && index < _soundList.Count && _soundList[index] != null && _soundList[index].isPlaying) _soundList[index].Stop();
    }

    //////////////////// IAttackerUnit, IAttackInfo ////////////////////

    public virtual Vector3 GetPosition() { return _playerTransform.position; }
    public virtual int GetTouchRadius() { return _basicPlayer.GetFaction(); }
    public virtual int GetRadius() { return _basicPlayer.GetHitForce(); }
    public virtual int GetFaction() { return _basicPlayer.GetFaction(); }
    public virtual int GetBlockRadius() { return _basicPlayer.GetBlockRadius(); }
    public virtual int GetReach() { return 999999; }
    public virtual float GetHeightValue() { return _basicPlayer.GetHeightValue(); }
    public virtual int GetClass() { return _basicPlayer.GetClass(); }
    public virtual bool IsAlive() { return _basicPlayer.IsAlive(); }
    public virtual bool IsPlayer() { return _basicPlayer.IsPlayer(); }
    public virtual int GetHitForce() { return _basicPlayer.GetHitForce(); }

    public virtual AttackData GetAttackInfo(IAttackerUnit target)
    {
        return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), ATTACK.value * GetDamageMultiplier(), GetHitDirection(target), true, 0, 0, DataLogicV2.GetElementGroup(_weaponID.value), DataLogicV2.GetElementIndex(_weaponID.value), DataLogicV2.GetWeaponTypeIndex(_weaponID.value), 2, 0, 1));
    }

    //////////////////// names the fired objects use ////////////////////

    public virtual bool __n70c756aca20fa6fa9a13a080(float rate) { return RollChance(rate); }
    public virtual bool PercentageCalculation(float rate) { return RollChance(rate); }
    public virtual bool __n21fd949f7935c73e159508bb(float dx, float maxMissRate) { return IsMissed(dx, maxMissRate); }
    public virtual void __n65d0cdc55364cc2d9439ebcf() { OnHitNpc(); }
    public virtual void Hit() { OnHitNpc(); }
    public virtual void SetActiveTime() { OnHitNpc(); }
    public virtual void OnBulletHit() { OnHitNpc(); }
    public virtual float __na7c8b8d447cd4c99415c906a() { return GetDamageMultiplier(); }
    public virtual float GetFavorite() { return GetDamageMultiplier(); }
    public virtual float GetAttackRatio() { return GetDamageMultiplier(); }
    public virtual string[] __n421dd6c30feb9149b349ae67() { return GetActiveStateList(); }
    public virtual List<int> __n0ce3940bebf2b22a5d2108ec() { return GetInteractiveTypes(); }
    public virtual void __n3d73c0c831c942c1996ca667(IEffectEvaluator effect) { AddEffect(effect); }
    public virtual float __nf0f639189843668f480629df() { return _penetrateRatio.value; }
    public virtual float __n742ef2bb209e9ea73760a276() { return _freezeRatio; }
    public virtual float __n5ef358b2b0d9ec7733f53e68() { return _freezeTime; }
    public virtual float __ne707bb0255363ce4af4d59c8() { return _healValue; }
    public virtual float __n907fc8ee5625eb4ce539e155() { return _healRatio; }
    public virtual float __na8d5dd63fba471ebcb1f3e8f() { return _wideFireDamage; }
    public virtual float __n2d8a2f07b3508ed650e91220() { return _wideFireTime; }
    public virtual float __na7f9045547466ec8dd4ae6db() { return _wideFireRange; }
    public virtual float __n873003201bf934ec46e1bb3e() { return _ratioDamageRatio; }
    public virtual float __n05565904fe65aa6c49626e54() { return _immobilizeRatio; }
    public virtual float __n76041893ded822cad95e7825() { return _immobilizeDamageRatio; }
    public virtual float __ndf5a59a3fc11519aaa5e9566() { return _immobilizeTime; }
    public virtual float __ncde0a477c1bd5d1169068fae() { return _summonRatio; }
    public virtual float __nba3f41a0f9a89d07b7bfb26e() { return _summonHPRatio; }
    public virtual float __ne52a17ac92fe77c8d553d5a4() { return _summonAttackRatio; }
    public virtual bool __n88a570240d07fd1ed883b7b9() { return _summonAfterDead; }
    public virtual float __n7060584c3e59f0b2f12f34aa() { return _antiShieldUp; }
    public virtual float __n62c5e5f8411632eb7f39af42() { return _fireRatio; }
    public virtual float __n9c85ae29c8bdc4831e0bebe9() { return _fireDamageRatio; }
    public virtual float __n14016934aaeb3931346dc771() { return _fireTime; }
    public virtual float __n50cff72c8e550546d661ec23() { return _slowRatio; }
    public virtual float __nd4ea3fc5537ce615543ea44f() { return _slowDownRatio; }
    public virtual float __ndffc5883aeb580c84ea339b2() { return _slowTime; }
    public virtual float __nbd3dd7a61e34584edd374ac1() { return _weakRatio; }
    public virtual float __nf038decc242e73ab95e6a7bc() { return _weakDownRatio; }
    public virtual float __n2d37035d29adb13da1bc43a5() { return _weakTime; }
    public virtual float __n690ba5b8a42559f61d848e99() { return _fragileRatio; }
    public virtual float __n434437dd2e551013d4d24b6c() { return _fragileDownRatio; }
    public virtual float __nb0dc5c381a7c21a3fa9fdc2b() { return _fragileTime; }
    public virtual float __n80416d354a8d496f8fa74c5b() { return _blindRatio; }
    public virtual float __nf334b7ac5bcab376b6d8bcbf() { return _blindTime; }
    public virtual float __ne36943f76016107417e1f078() { return _sheepRatio; }
    public virtual float __ned804b775aa34afd5d7e38e5() { return _sheepTime; }
    public virtual float __n556fc67dccaa745d4770d698() { return _deEliteRatio; }
    public virtual float __nc8375c97ff4de7ffd388c9d4() { return _thunderRatio; }
    public virtual float __n76003d0023ae381a7c0a88a2() { return _thunderDamage; }
    public virtual float __n0cbe2530826620a35c083d1e() { return _instantKillRatio; }
    public virtual float __n2aebe12132ddb192f4a5160f() { return _killExplodeDamageRatio; }
    public virtual float __n12817a5c94a1c41ccc6fa011() { return _killExplodeRange; }
    public virtual float __naa885d1d2fc9879a4af1d726() { return _deWeakDamage; }
    public virtual float __n9429193a40303966886d9f1d() { return _deFragileDamage; }
    public virtual float __ne7d8059f4dab08d0644e81d8() { return _paralyzeRatio; }
    public virtual float __n6bfa5bd58e24750ac6e6ff1e() { return _paralyzeLastTime; }
    public virtual float __n24425aff3642fda4c9e82267() { return _lightFieldAddHp; }
    public virtual float __nce450ce86e9a9f5c0e100236() { return _lightFieldReduceDmg; }
    public virtual float __na5d1bfc41f7c667e3904d7c6() { return _curseFieldDebuffLastTime; }
    public virtual float __nb669f1eb3408b4c95222011b() { return _rangeExplosionRatio; }
    public virtual float __n2deb7fbb54e355c629190636() { return _rangeExplosionRange; }
    public virtual float __n63423999811162719c22b4c7() { return _rangeExplosionDmgRatio; }
    public virtual float __n47f844a39ac23142445523cb() { return _induceExplodeRange; }
    public virtual float __n0d8956e2d0bb1d75564b4539() { return _induceExplodeDamage; }
    public virtual float __n131cb2a662cfa434ccfd981f() { return _induceExplodeRetreat; }
    public virtual int __nca358758f6d27e6cf4527293() { return _blackFireBuffNum; }
    public virtual int __nd06f5aa956644f69c80b9236() { return _blackFireBuffMaxNum; }
    public virtual int __n48a107005a3501ec9657e995() { return _blackFireExplodeBuffBaseNum; }
    public virtual float __n9cf3dfc3c7e7762c2089883a() { return _blackFireExplodeDamage; }
    public virtual float __nb8bb74ad7ace7895f89696e6() { return _blackFireBuffAtkUpRatio; }
    public virtual float __nab34c342b3b99152861b162b() { return _hpRegenAreaValue; }
    public virtual float __n91f2c23bfd965fd6fbf8c7b3() { return _hpRegenAreaTime; }
    public virtual float __n0c5490ca2f6d61c2d410e790() { return _hpRegenAreaRange; }
    public virtual float __nb4cc09a903fa62a167ff8ad0() { return _stimulateAreaRatio; }
    public virtual float __n5ea6d85d0fbe5fe428c0ac09() { return _stimulateAreaTime; }
    public virtual float __n14c85afd45ee6028313acea4() { return _stimulateAreaRange; }
    public virtual float __n9eefa461c6e7babd740914c9() { return _blackHoleTime; }
    public virtual float __n7f5465b4bea12e7c94f8ff2e() { return _blackHoleRange; }
    public virtual float __n317c76914708afb1538c2d74() { return _blackHoleDamage; }
    public virtual int __n92eba72bd612cf1d4846597b() { return (int)_clusterBombNumber; }
    public virtual float __nc3cc23dd4a7202e19f344b6a() { return _clusterBombDamage * ATTACK.value * GetDamageMultiplier(); }
}
