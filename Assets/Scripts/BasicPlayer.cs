/*
 * Holds one player character's runtime state and combat rules: its views, HP resource, weapon
 * states, buff manager, flashers and a large set of SafeFloat and SafeInt stat values. A melee hit
 * runs through Player_DoHit, which blocks part of it and passes the rest to Player_DoNonblockHit;
 * that takes HP, flashes, and resets combat state once HP is empty. InitStatFields gives every
 * SafeFloat and SafeInt field of this class a zero value, so it must run before the hit path or
 * any stat is read. Most interface members only forward to other methods of the player, so several
 * interface names share one behavior.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Combat;

[Serializable]
public partial class BasicPlayer : ITargetListener, IHitInfoProvider, IAttackInfo, IGuardable, IPatrolable, IAttackCaster, IDeflectHandler, IResistHandler, IFlinchHandler, ICooldownHandler, ITimeScaled, IAttackerUnit, Charmer, Fearer, IHitTest, IComboChain, IKnockback, IDefenseModifier, IStaminaCost, IShieldState, ICooldownTimer, IBuffTarget, IStunnable, IAttackHandler, IHitReceiver, IBlockable, IProjectileLauncher, ISpawnable, IPoisonable, IFreezable, IAttackResponder, IBurnable, IAimTarget, IAttackValidator, IFlashable, ISlowable, IPushable, IEffectHost, IPausable, IAimPoint, ISwappable, IImpactHandler
{
    //////////////////runtime variables//////////////////
	private int _runtimeID;
	protected int _typeID;
	private GameObject _playerView;
	private Animation _playerAnimation;
	private Transform _playerTransform;
	private GameObject _gunFireView;
    private List<BaseNPC> _attackNPCList;

    private bool _onHit = false;
	private float _moveSpeed;
	
	private Flasher _goodFlasher;
	private Flasher _medicFlasher;
	/// <summary>
	/// Started in Player_DoNonblockHit only when a hit actually takes HP, so a fully blocked hit
	/// does not flash.
	/// </summary>
	private Flasher _hitFlasher;
	private Flasher _reviveFlasher;
	private Flasher _furyFlasher;
	
	/// <summary>
	/// Lowered through ConsumeHp; after each hit that takes HP, Player_DoNonblockHit checks IsEmpty
	/// and runs ResetCombatState when it holds.
	/// </summary>
	protected BoundedResource HitPoints;
	
	protected float _minHPRatio;
	private float _speedRatio;
	
    private BasePlayerState _currentWeaponState;
    /// <summary>
    /// RefreshWeaponStates refills every entry to full, so the array and each of its elements must
    /// be set before that call.
    /// </summary>
    private BasePlayerState[] _weaponStateList;
    private BasePlayerState _fistState;
	
	private BuffManager _buffManager;
	private CVManager _CVManager;
	
	//hurt move
	private float _beforeRetreatX;
	private float _beforeRetreatZ;
	/// <summary>
	/// StopAction zeroes both retreat distances, so a knockback still pending moves the player no
	/// further.
	/// </summary>
	private float _retreatDistanceX;
	private float _retreatDistanceZ;
	private float _retreatFreezeTimeLeft;

    public bool _isFriend;

    /// <summary>
    /// InitStatFields finds this field and every other SafeFloat and SafeInt field by reflection on
    /// its type and sets it to zero, so a new stat of either type declared in this class starts at
    /// zero with no extra code.
    /// </summary>
    public SafeFloat PISTOL_ATTACK_UP;
    public SafeFloat SHOTGUN_ATTACK_UP;
    public SafeFloat NEAR_ATTACK_UP;
    public SafeFloat AUTOGUN_ATTACK_UP;
    public SafeFloat SNIPER_ATTACK_UP;
    public SafeFloat RPG_ATTACK_UP;
    public SafeFloat THROWER_ATTACK_UP;
    public SafeFloat PLACE_ATTACK_UP;
    
    public SafeFloat ALL_ATTACK_UP;
    public SafeFloat ELITE_ATTACK_UP;
    
    public SafeFloat FIST_ATTACK_UP;
    public SafeFloat SPD_UP;
	public SafeFloat SPD_DOWN;
    public SafeFloat AMO_RATIO;
    public SafeFloat HP_RATIO;
    public SafeFloat ALL_DAMAGE_DOWN;
    public SafeFloat ALL_DAMAGE_UP;
    public SafeFloat MELEE_DAMAGE_DOWN;
    public SafeFloat RANGED_DAMAGE_DOWN;
    public SafeFloat CNT_DOWN_RATIO;
    public SafeFloat PVP_IMMOBILIZE_TIME_DOWN_RATIO;
    public SafeFloat PVP_FREEZE_TIME_DOWN_RATIO;
    public SafeFloat PVP_BLIND_TIME_DOWN_RATIO;
    public SafeFloat PVP_SHEEP_TIME_DOWN_RATIO;
    public SafeFloat PVP_PARALYZE_TIME_DOWN_RATIO;
    public SafeFloat BLACKHOLE_RESISTANCE;
    //invest
    
    public SafeFloat BIG_SUPPLY_RATIO;
    public SafeFloat IMT_RATIO;
    public SafeFloat DODGE_RATIO;
    public SafeFloat MNY_RATIO;
    public SafeFloat HPR_VALUE;
    public SafeFloat BEHIT_HPR_RATIO;
    public SafeFloat BEHIT_HPR_VALUE;
    public SafeFloat BEHIT_HPR_CD;
    protected float _behitRegenCD;
    
    public SafeInt RAG_PICKER_ADD_RADIUS;
    public SafeInt VIP_RAG_PICKER_ADD_RADIUS;
    public SafeFloat LEECH_RATIO;
    public SafeFloat MELEE_LEECH_RATIO;
    public SafeFloat FREEZE_CNT_TIME_UP;
    public SafeFloat FIRE_BUFF_TIME_UP;
    public SafeFloat FIRE_ATTACK_UP;
    //poss
    
    public SafeFloat UNTOUCH_RATIO;
    public SafeFloat UNTOUCH_HURT;
    public SafeFloat UNTOUCH_RETREAT;
    
    public SafeFloat ICE_SHIELD_RATIO;
    public SafeFloat ICE_SHIELD_TIME;
    
    public SafeFloat BEHIT_SUMMON_RATIO;
    public SafeFloat BEHIT_SUMMON_HP_RATIO;
    public SafeInt BEHIT_SUMMON_MAX_NUM;
    public List<IEffectEvaluator> _summoneeList;
    
    public SafeFloat FUR_ATK_RATIO;
    public SafeFloat FUR_SPD_RATIO;
    
    public SafeFloat LOWHP_ATTACK_RATIO;
    public SafeFloat LOWHP_SPEED_RATIO;
    public SafeFloat LOWHP_THRESHOLD;
    
    public SafeFloat IMMOB_CNT_TIME_UP;
    public SafeFloat IMMOB_DAMAGE_RATIO;
    public SafeFloat IMMOB_ADD_RATIO;
    
    public SafeFloat SUMMON_HP_UP_RATIO;
    public SafeFloat SUMMON_ATTACK_UP_RATIO;
    /// <summary>
    /// Read by Player_DoHit as the share of each melee hit that is blocked, capped by
    /// MELEE_BLOCK_VALUE.
    /// </summary>
    public SafeFloat MELEE_BLOCK_RATIO;
    public SafeFloat MELEE_BLOCK_VALUE;
    
    public SafeFloat FIRE_AURA_DAMAGE;
    public SafeFloat FIRE_AURA_RANGE;
    public SafeFloat EVIL_KING_EYE_CD;
    //skill
    public SafeFloat RETREAT_UP;
    public SafeFloat CRITICAL_CHANCE_UP;
    public SafeFloat CRITICAL_DAMAGE_UP;
    public SafeFloat HP_TO_AMMO_RATE;
    public SafeFloat NEAR_ATTACK_SPEED_UP;
    public SafeFloat DE_HPR_RATIO;
    public SafeFloat KILL_REGEN_ENHANCE_TIMES;
    public SafeFloat KILL_REGEN_RATIO;
    public SafeFloat KILL_REGEN_HPR_VALUE;
    public SafeFloat SWORD_SWIRL_ENHANCE_TIMES;
    public SafeFloat SWORD_SWIRL_RATIO;
    public SafeFloat SWORD_SWIRL_RETREAT;
    public SafeFloat SWORD_SWIRL_HURT;
    public SafeFloat INSTANT_KILL_ENHANCE_TIMES;
    public SafeFloat INSTANT_KILL_RATIO;
    public SafeFloat BLACKHOLE_TIME_UP;
    public SafeFloat BLACKHOLE_RANGE_UP;
    public SafeFloat BLACKHOLE_DAMAGE_UP;
    public SafeFloat BLACKHOLE_STACK_RATIO;
    public SafeFloat BLACKHOLE_STACK_TIME;
    public SafeFloat BLACKHOLE_ALL_ATTACK_UP;
    public SafeFloat DAMAGE_LIMIT_RATIO;
    public SafeFloat DAMAGE_LIMIT_MAX_RATIO;
    public SafeFloat SACRIFICE_ALL_ATTACK_UP;
    public SafeFloat ICE_BLESSING_TIME_UP;
    public SafeFloat ICE_EXPLOSION_DAMAGE;
    public SafeFloat FIRE_BLESSING_TIME_UP;
    public SafeFloat FIRE_AREA_EXPLOSION_RATIO;
    public SafeFloat FIRE_AREA_EXPLOSION_DAMAGE;
    public SafeFloat FIRE_AREA_EXPLOSION_RANGE;
    public SafeFloat LIGHTNING_BLOCK_RATIO;
    public SafeFloat LIGHTNING_BLOCK_TIME;
    public SafeFloat RANGED_BLOCK_RATIO;
    public SafeFloat RANGED_BLOCK_MAX_VALUE;
    public SafeFloat KILLER_REVIVE_HP_RATIO;
    public SafeFloat KILLER_REVIVE_AMMO_RATIO;
    public SafeInt LIVE_MUSIC_NOTE;
    public SafeInt CHRISTMAS_SNOW;
    public SafeInt HALLOWEEN_PUMKIN;
    
    public SafeFloat LIGHTNING_SHIELD_DAMAGE;
    public SafeFloat LIGHTNING_SHIELD_RATIO;
    public SafeFloat LIGHTNING_SHIELD_TIME;
    public SafeFloat SNEAK_WAIT_TIME;
    public SafeFloat SNEAK_KEEP_TIME;
    public SafeFloat SNEAK_HP_UP_RATIO;
    public SafeFloat ACCURATE_MISS_DOWN_RATIO;
    public SafeFloat ACCURATE_ANGLE_DOWN_RATIO;
    
    /// <summary>
    /// InitStatFields sets only SafeFloat and SafeInt fields, so these SafeList fields get no value
    /// from it.
    /// </summary>
    public SafeList<float> AUTO_MISSLE_CD;
    public SafeList<float> AUTO_MISSLE_DAMAGE;
    
    //optional
    public SafeFloat LESS_WEIGHT_MORE_ATK_THRESHOLD;
    public SafeFloat LESS_WEIGHT_MORE_ATK_ADD_RATIO;
    public SafeInt LESS_ENEMY_FURY_THRESHOLD;
    public SafeFloat LESS_ENEMY_FURY_DMG_REDUCE_RATIO;
    public SafeFloat LESS_ENEMY_FURY_ATK_ADD_RATIO;
    public SafeFloat AMMO_REGEN_CD;
    public SafeFloat AMMO_REGEN_RATIO;
    
    public SafeFloat DRAGON_BORN_HP_THRESHOLD;
    public SafeFloat LESS_WEIGHT_MORE_CRI_THRESHOLD;
    public SafeFloat LESS_WEIGHT_MORE_CRI_ADD_RATIO;
    public SafeFloat LESS_WEIGHT_MORE_SPD_THRESHOLD;
    public SafeFloat LESS_WEIGHT_MORE_SPD_ADD_RATIO;
    public SafeFloat LESS_WEIGHT_MORE_SPD_DODGE_ADD_RATIO;
    public SafeFloat KILL_REGEN_HP_VALUE_2;
    public SafeFloat KILL_REGEN_AMMO_VALUE_2;
    public SafeFloat LESS_HP_MORE_DEFENCE_HP_UNIT;
    public SafeFloat LESS_HP_MORE_DEFENCE_ALL_DAMAGE_DOWN_UNIT;
    public SafeFloat LESS_HP_MORE_DEFENCE_BLACK_FIRE_ENHANCE_RATIO;
    public SafeFloat HP_RATIO_BLACK_FIRE_ENHANCE_RATIO;
    public SafeFloat SNIPER_CRITICAL_ATTACK_UP;
    public SafeFloat MORE_HP_STRONG_SNIPER_HP_THRESHOLD;
    public SafeFloat MORE_HP_STRONG_SNIPER_CRITICAL_ATTACK_UP_RATIO;
    public SafeFloat MORE_HP_STRONG_SNIPER_AIM_TIME_DECREASE_RATIO;
    public SafeFloat LESS_HP_FASTER_AUTOGUN_HP_THRESHOLD;
    public SafeFloat LESS_HP_FASTER_AUTOGUN_FASTER_RATIO;
    public SafeInt IMMUNITY_1;
    public SafeFloat AUTOGUN_CRITICAL_EXPLODE_RANGE;
    public SafeFloat AUTOGUN_CRITICAL_EXPLODE_DAMAGE_RATIO;
    public SafeInt BLACK_FIRE_EXPLODE_BUFF_BASE_NUM;
    public SafeFloat BLACK_FIRE_EXPLODE_DAMAGE;
    public SafeFloat BLACK_FIRE_EXPLODE_BLACK_FIRE_ENHANCE_DAMAGE;
    public SafeFloat ASTRICT_SLOW_RANGE;
    public SafeFloat ASTRICT_SLOW_RATIO;

    public SafeFloat DAMAGE_REFLEX_CHANCE;
    public SafeFloat DAMAGE_REFLEX_RATIO;
    public SafeFloat DAMAGE_REFLEX_LIMIT;
    private float _reflexDamage;
    public bool NEAR_BLOCK;

    public SafeFloat BLOCK_COUNTER_TIME;
    public SafeFloat BLOCK_COUNTER_ATTACK_UP_RATIO;
    public SafeFloat BLOCK_COUNTER_DAMAGE_REDUCE_RATIO;
    /// <summary>
    /// OnHitSuccess zeroes both current block counter values once a near swing lands.
    /// </summary>
    public SafeFloat CURRENT_BLOCK_COUNTER_ATTACK_UP_RATIO;
    public SafeFloat CURRENT_BLOCK_COUNTER_DAMAGE_REDUCE_RATIO;


    public SafeInt TURRET_MASTER_ADD_COUNT;
    public SafeFloat TURRET_MASTER_EXTEND_TIME;
    public SafeFloat TURRET_MASTER_ADD_DAMAGE_RATIO;

    public SafeFloat RPG_MASTER_AMMO_UP_RATIO;
    public SafeFloat RPG_MASTER_SPEED_UP_RATIO;
    public SafeFloat RPG_BLASTWAVE_CHANCE;
    public SafeFloat RPG_BLASTWAVE_DAMAGE_RATIO;

    public SafeFloat ALL_ATTACK_REDUCE;

    //optional for role
    public SafeFloat LIGHTNING_BLOCK_RATIO_ROLE_ADD;
    public SafeFloat RANGED_BLOCK_RATIO_ROLE_ADD;
    public SafeFloat KILLER_REVIVE_HP_RATIO_ROLE_ADD;
    public SafeFloat KILLER_REVIVE_AMMO_RATIO_ROLE_ADD;

	//bless optional
    public SafeFloat BUFF_PISTOL_ATTACK_UP;
    public SafeFloat BUFF_SHOTGUN_ATTACK_UP;
    public SafeFloat BUFF_NEAR_ATTACK_UP;
    public SafeFloat BUFF_AUTOGUN_ATTACK_UP;
    public SafeFloat BUFF_SNIPER_ATTACK_UP;
    public SafeFloat BUFF_RPG_ATTACK_UP;
    public SafeFloat BUFF_THROWER_ATTACK_UP;
    public SafeFloat BUFF_PLACE_ATTACK_UP;
    public SafeFloat BUFF_ATTACK_UP_POSSIBILITY;
    public SafeFloat BUFF_ATTACK_UP_LAST_TIME;
    public SafeFloat BUFF_ATTACK_UP_EFFECT;
    public SafeFloat BUFF_SLOW_RATIO;
    public SafeFloat BUFF_SHEEP_SLOW_RATIO;
    public SafeFloat I_PISTOL_ATTACK_UP;
    public SafeFloat I_SHOTGUN_ATTACK_UP;
    public SafeFloat I_NEAR_ATTACK_UP;
    public SafeFloat I_AUTOGUN_ATTACK_UP;
    public SafeFloat I_SNIPER_ATTACK_UP;
    public SafeFloat I_RPG_ATTACK_UP;
    public SafeFloat I_THROWER_ATTACK_UP;
    public SafeFloat I_PLACE_ATTACK_UP;
	public SafeFloat SLOW_NPC_DOWN_RATIO;
    public SafeFloat SLOW_NPC_DOWN_SPEED_RATIO;
    public SafeFloat SLOW_NPC_DOWN_TIME;

    public SafeFloat GUN_PRE_RATIO;
    public SafeFloat GUN_CRI_RATIO;
    public SafeFloat EPL_RANGE_INC;
    public SafeFloat NEAR_CD_RATIO;
    public SafeFloat EXP_RATIO;

	private GameObject _leechParticle;
    private ParticleEmitter _leechParticleEmitter;
    private float _leechEffectReduceTimeLeft;

	private ParticleEmitter _blessedEmitter1;
	private ParticleEmitter _blessedEmitter2;
	private ParticleEmitter _blessedEmitter3;
	private int _activateCount;
	
	private GameObject _blackSacrificeParticle;
    private ParticleEmitter _blackSacrificeParticleEmitter;
	private float _blackSacrificeEffectEmitTimeLeft;
	
	private bool _isLocal;
    protected IEnemyCounter _controller;
	
	private ShadowParticle _shadow;
	
	protected CharacterFaceManager _faceMgr;

	//skill
	protected FuryPossiveSkill _furyPossiveSkill;
	protected UnTouchPossiveSkill _unTouchPossiveSkill;
	protected SwordSwirlPossiveSkill _swordSwirlPossiveSkill;
	protected RevivePossiveSkill _revivePossiveSkill;
	protected MTPossiveSkill _MTPossiveSkill;
	protected SneakPossiveSkill _sneakPossiveSkill;
	protected WingmanPossiveSkill _wingmanPossiveSkill;
	protected BlackHoleStackPossiveSkill _blackHoleStackPossiveSkill;
	protected AttackUpBuffPossiveSkill _attackUpBuffPossiveSkill;
	protected PushBackPossiveSkill _pushBackPossiveSkill;
	
	private bool _reviveSkipped;
	private bool _revivePlay;
	private float _reviveActLeftTime;
    /// <summary>
    /// InitStatFields also zeroes non-public SafeInt fields such as this one, _EXPLevel and
    /// _badgeIID, because its search includes non-public fields.
    /// </summary>
    private SafeInt _reviveTime;

    protected SafeInt _EXPLevel;

    private bool _showAmmoHint;

    protected GameObject _HPBar;
    protected Mesh _HPBarInner;
    protected float _HPBarInnerUVXMAX;
    protected float _HPBarInnerUVXMIN;
    private RoleTexture _roleTexture;

    private float _chaosLeftTime;
    private float _haltLeftTime;
    private float _immobilizedLeftTime;

    private BossPlayerElectEffectParticle _playerElect;

    private float _pulledThrowLeftTime;
    private float _pulledBackLeftTime;
    private Vector3 _pulledPosition;

    private ChaosParticle _chaosParticle;

    private HaltParticle _haltParticle;

    private GameObject _lowHPFuryParticle;

    public Vector3 _randPosition;

    private GameObject _lessEnemyFuryParticle;
    private float _lessEnemyFuryRefreshTimeLeft;
    
    private GameObject _moreHPStrongerSniperParticle;
    
    private GameObject _lessHPFasterAutogunParticle;

    private GameObject _dragonBornShieldParticle;

    private bool _isReviving;

    private bool _hasBeenHit;
    private int _beHitTimes;

    public int _currentInteractiveType;

    public SafeFloat STIMULATE_ATTACK_UP_RATIO;
    public SafeFloat STIMULATE_SPEED_UP_RATIO;
    public SafeFloat FIGHTING_ATTACK_UP_RATIO;
    public SafeFloat FIGHTING_SPEED_UP_RATIO;
    public SafeFloat FRAGILE_RATIO;
    public SafeFloat WEAK_RATIO;
    public SafeFloat REDUCE_DMG_RATIO;
    public SafeFloat FROSTY_REDUCE_DMG_BUFF_TYPE;

    //保底数据
    private float _toLevelSaveMeTimeLeft = DefaultTimeLeft;

    protected int _roleIID;
    protected int[] _costumeIIDList;
    protected int[] _weaponIIDList;
    protected int[] _possiveIIDList;
    protected SafeInt _badgeIID;
    protected int[] _costumeLevelList;
    protected int[] _weaponLevelList;
    protected int[] _possiveLevelList;
    protected SafeInt _badgeLevel;
    protected int[] _costumeStarList;
    protected int[] _weaponStarList;
    protected int[] _possiveStarList;
    protected int[,] _costumePropLevelMap;
    protected int[,] _weaponPropLevelMap;
    protected int[,] _possivePropLevelMap;
    protected int _totlaCost;

    protected List<GameObject> _continuesHurtFlyText;
    /// <summary>
    /// addFirstApperContinuesText sets this back to zero, together with the fly-text spacing.
    /// </summary>
    protected int _lastBeAttackLevel;
    protected int CONTINUES_FLY_TEXT_DISTANCE;
    private float RETREAT_FREEZE_TIME;

    //hurt model
    private int _canNotAttackCount;
    private bool _canMove;
    private bool _isInvincible;

    protected GameObject _blockEffectView;
    /// <summary>
    /// Played by Player_DoHit only when something was blocked and the sound is not muted.
    /// </summary>
    protected AudioSource _blockAudioSource;

    /// <summary>
    /// Being a SafeFloat, this is also zeroed by InitStatFields.
    /// </summary>
    protected SafeFloat _useNearWeaponTimeElapse;

    protected Dictionary<string, GameObject> _effectParticles;

    [NonSerialized]
    private static bool IsInitialized;

	/// <summary>
	/// Resets the hurt-text run: it fixes the spacing between stacked damage numbers and clears the
	/// last attack level.
	/// </summary>
	private void addFirstApperContinuesText(){
		// Damage numbers of a quick run of hits keep this far apart on screen.
		CONTINUES_FLY_TEXT_DISTANCE = 30;
		_lastBeAttackLevel = 0;
	}

	/// <summary>
	/// Takes v from the current HP, not below zero; the callers deal with a player it kills.
	/// </summary>
	public virtual void ConsumeHp(float v){
		HitPoints.Consume(v);
	}

	/// <summary>
	/// A melee hit from the front: MELEE_BLOCK_RATIO of it is blocked, at most MELEE_BLOCK_VALUE,
	/// and the block effect and sound play when anything was blocked.
	/// </summary>
	protected virtual void Player_DoHit(float damage){
		// The block is the smaller of the ratio share and the cap. For example, damage 100, ratio
		// 0.3 and cap 20 give min(30, 20) = 20 blocked. With a ratio of 0 nothing is blocked and
		// no effect plays.
		float blocked = Mathf.Min(damage * MELEE_BLOCK_RATIO.value, MELEE_BLOCK_VALUE.value);
		if (blocked > 0){
			MonoBasicLevel.levelManager.GetParticleManager().SetParticleVisible(_blockEffectView, IsPlayer());
			// Only the sound depends on the mute setting; the block particle shows either way.
			if (!AudioGeneralLogicV2.IsSoundMuted()) _blockAudioSource.Play();
		}
		// A negative block, from a negative ratio or cap, counts as zero, so blocking never adds
		// damage. Continuing the example, 100 - 20 leaves 80 to pass on.
		Player_DoNonblockHit(damage - Mathf.Max(0, blocked));
	}

	protected virtual void Player_DoNonblockHit(float damage){
		// The early return keeps a fully blocked hit from consuming HP or starting the hit flash.
		// For example, damage 100 against a block of 100 leaves 0 and stops here.
		if (damage <= 0) return;
		ConsumeHp(damage);
		_hitFlasher.Start();
		// HP is consumed before this check, so the combat reset runs on the very hit that empties
		// HP.
		if (HitPoints.IsEmpty()) ResetCombatState();
	}

	/// <summary>
	/// A retrieved equipment refills every weapon.
	/// </summary>
	protected virtual void RefreshWeaponStates(){
		// A ratio of 1 refills each weapon's resource completely.
		for (int i = 0; i < _weaponStateList.Length; i++) _weaponStateList[i].RegainRatioResource(1f);
	}

	/// <summary>
	/// In each Has/Update pair below, Has tells whether the skill object exists and Update calls
	/// straight into it. Update is therefore only for use after Has has returned true.
	/// </summary>
	private bool HasSwordAuraChild(){ return _furyPossiveSkill != null; }
	private void UpdateSwordAura(){ _furyPossiveSkill.ClearFury(); }
	private bool HasSwordSwirlProtect(){ return _swordSwirlPossiveSkill != null; }
	private void UpdateSwordSwirlProtect(){ _swordSwirlPossiveSkill.Reset(); }
	private bool HasUnPossiveContinuesHP(){ return _unTouchPossiveSkill != null; }
	private void UpdateUnPossiveContinuesHP(){ _unTouchPossiveSkill.Reset(); }
	/// <summary>
	/// While the mass teleport plays the player is not knocked back; it ends with the player.
	/// </summary>
	private bool HasPossiveKnife(){ return _MTPossiveSkill != null && _MTPossiveSkill.IsActive(); }
	/// <summary>
	/// After the release the field is null, so HasPossiveKnife returns false until a new skill
	/// object is assigned.
	/// </summary>
	private void UpdatePossiveKnife(){ ReleaseMTPossiveSkill(); }

	public virtual void ReleaseMTPossiveSkill(){
		// The null guard makes a repeated release do nothing.
		if (_MTPossiveSkill == null) return;
		_MTPossiveSkill.DestroyEffect();
		// The effect is destroyed before the reference is dropped, so the skill's effect is not
		// left behind unreachable.
		_MTPossiveSkill = null;
	}

	/// <summary>
	/// A near swing hit: a block counter bonus waiting for it is used up.
	/// </summary>
	public virtual void OnHitSuccess(){
		// Both the attack bonus and the damage reduction are cleared together, so neither outlasts
		// the hit that used it.
		CURRENT_BLOCK_COUNTER_ATTACK_UP_RATIO.value = 0;
		CURRENT_BLOCK_COUNTER_DAMAGE_REDUCE_RATIO.value = 0;
	}

	/// <summary>
	/// The level's area bounds hold the player everywhere but in PvP, where the arena's range does.
	/// </summary>
	protected virtual bool UsesAreaBounds(){
		// PvP levels return false, so there the arena's range limits the player instead of the
		// area bounds.
		return !MonoBasicLevel.levelManager.IsPvPLevel();
	}

	/// <summary>
	/// Random.value lies in [0, 1], so a ratio of 0 never plays the hit sound and a ratio of 0.25
	/// plays it on about one call in four.
	/// </summary>
	public virtual void PlayHurtAudio(float index, float ratio){
		// ratio is the chance that the hurt voice plays at all.
		if (UnityEngine.Random.value < ratio) _CVManager.PlayHitSound();
	}

	//the names the other classes call these members by
	public virtual bool __n317d6174138939d58d64b45e(){ return IsSpecialType(); }
	public virtual BaseNPC __n32d601c70a69e1bafea7da46(){ return GetEyeNPC(); }
	public virtual BaseNPC GetLockedTarget(){ return GetEyeNPC(); }
	public virtual void __n4e354948009000152409650b(){ RegainEyeHPR(); }
	public virtual void OnLockedTargetHit(){ RegainEyeHPR(); }
	public virtual Vector3 __n8f11b05da785e43e713d0377(){ return GetPosition(); }
	public virtual int __nf9535535516e208e35e9c0e7(){ return GetHitForce(); }
	public virtual int[] __n5cbce9f3c747dbf42c733cf4(){ return GetArmorList(); }
	public virtual BasePlayerState GetCurrentState(){ return GetCurrentPlayerState(); }
	public virtual GameObject GetModel(){ return GetActivePlayerView(); }
	public virtual GameObject GetSkin(){ return GetActivePlayerView(); }
	public virtual GameObject OnGet_PlayerSkin(){ return GetActivePlayerView(); }
	public virtual void SwitchToWeapon(){ RestoreWeapon(); }
	public virtual void OnGet_Healed(float v, bool fullScreenEffect){ AddHp(v, fullScreenEffect); }
	/// <summary>
	/// _EXPLevel is a SafeInt, so this reads zero until a level is assigned after InitStatFields.
	/// </summary>
	public virtual int GetPlayerLevel(){ return _EXPLevel.value; }
	/// <summary>
	/// Passes the pull time, handle time and position to ApplyPull in the same order.
	/// </summary>
	public virtual void StartPull(float pullTime, float handleTime, Vector3 position){ ApplyPull(pullTime, handleTime, position); }
	public virtual bool IsBeingPulled(){ return IsPulled(); }
	public virtual void CancelPull(){ ClearPull(); }

	/// <summary>
	/// A halt (AddBuff) is resisted as much as an immobilize is shortened in PvP.
	/// </summary>
	public virtual float GetBuffResistance(bool isMainWeapon){ return PVP_IMMOBILIZE_TIME_DOWN_RATIO.value; }

	/// <summary>
	/// Whether it burns: the protecting fire that Ignite puts on.
	/// </summary>
	public virtual bool __n2ddedf015e6c0e0dd7763db9(){ return HasProtectBuff(); }

	/// <summary>
	/// A story dialog stops the player: no shot goes on and no knockback moves it.
	/// </summary>
	public virtual void StopAction(){
		// Needs _currentWeaponState to be set; only the current weapon is told to stop shooting.
		_currentWeaponState.StopShooting();
		_retreatDistanceX = 0;
		_retreatDistanceZ = 0;
	}

	/// <summary>
	/// These members forward to GetEyeNPC and RegainEyeHPR in the same way as the eye members
	/// above.
	/// </summary>
	public virtual BaseNPC getLinkedNPC(){ return GetEyeNPC(); }
	public virtual void recoverOneForce(){ RegainEyeHPR(); }
	public virtual BaseNPC GetTrySpecialCharacter(){ return GetEyeNPC(); }
	public virtual void RemoveTrySpecialCharacterAIID(){ RegainEyeHPR(); }
	public virtual BaseNPC GetSwordWaveOwner(){ return GetEyeNPC(); }
	public virtual void ClearSwordWaveOwner(){ RegainEyeHPR(); }
	public virtual float GetCurrentWeight(){ return GetWeightRatio(); }
	public virtual BuffManager GetBuffController(){ return _buffManager; }
	public virtual bool __nc086d62aecdc7277f649cf91(){ return HasBeenHit(); }
	/// <summary>
	/// The camera comes from the level manager, so every player gets the same main camera.
	/// </summary>
	public virtual BasicCamera GetCameraController(){ return MonoBasicLevel.levelManager.GetMainCamera(); }
	public virtual bool __nad007c5c39db8f02734805c4(){ return IsDead2(); }

	//a called friend's help (InLevelFriendButton): a dead player is revived, a living one is
	//fully supplied, with the medic effect
	public virtual bool __n681cb22cc02adb99fd6f5eab(){ return IsDead2(); }
	public virtual void __n4c989e7b0bdd8d9c81d6e18d(){ Revive(); }
	public virtual void __n53bd9133146631a2a2a89188(){ ReceiveSupply(1f); }
	public virtual void __n4b3ad3a092aaa00fb3f57db4(){ PlayMedicEffect(); }

	/// <summary>
	/// The stat fields are declared without a value: each starts as a zero bonus, but the near
	/// weapons' cooldown factor at 1.
	/// </summary>
	private void InitStatFields(){
		// The search covers public and non-public instance fields visible on BasicPlayer, so
		// fields declared only in a subclass are not set here. Existing values are replaced, so
		// calling this after stats are filled resets them all to zero.
		foreach (System.Reflection.FieldInfo field in typeof(BasicPlayer).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)){
			// Each field gets its own new zero value rather than a shared one.
			if (field.FieldType == typeof(SafeFloat)) field.SetValue(this, new SafeFloat(0));
			else if (field.FieldType == typeof(SafeInt)) field.SetValue(this, new SafeInt(0));
		}
		// This must follow the loop, which would otherwise reset it to zero; a cooldown factor of
		// 1 leaves near weapon cooldowns unchanged.
		NEAR_CD_RATIO.value = 1;
	}
}
