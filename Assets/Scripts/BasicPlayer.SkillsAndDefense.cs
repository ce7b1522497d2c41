/*
 * Resets a unit on respawn, adds and queries status buffs through `_buffManager`, keeps
 * condition-driven skill particles in sync, and resolves incoming damage for BasicPlayer. Most
 * status entry points build a buff around this instance and hand it to `TryAddBuff`. The matching
 * query methods ask the same manager whether a buff type id is present. The `Update...Particle`
 * methods switch emission from the HP rate or the NPC count, then pin each particle's local z to
 * -5 for the player and to 5 otherwise. `TestHit` applies damage, then either resets combat state
 * on empty HP or records the hit. `ShowEffectParticle` caches one instantiated particle per
 * resource path, so later calls only change its visibility.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Combat;

public partial class BasicPlayer : ITargetListener, IHitInfoProvider, IAttackInfo, IGuardable, IPatrolable, IAttackCaster, IDeflectHandler, IResistHandler, IFlinchHandler, ICooldownHandler, ITimeScaled, IAttackerUnit, Charmer, Fearer, IHitTest, IComboChain, IKnockback, IDefenseModifier, IStaminaCost, IShieldState, ICooldownTimer, IBuffTarget, IStunnable, IAttackHandler, IHitReceiver, IBlockable, IProjectileLauncher, ISpawnable, IPoisonable, IFreezable, IAttackResponder, IBurnable, IAimTarget, IAttackValidator, IFlashable, ISlowable, IPushable, IEffectHost, IPausable, IAimPoint, ISwappable, IImpactHandler
{ 
//#######################################################
//# Instance Methods
//#######################################################
	 

	
	public virtual void Respawn(Vector3 pos) {
		// The position is set before the weapon states are reset, and each state's reset receives
		// this same respawn position.
		_playerTransform.position = pos ;
		// Scale is set to one here. HandleAttack derives its facing flag from the sign of
		// localScale.x, so it reads as not flipped.
		_playerTransform.localScale = new Vector3(1, 1, 1) ;
		
		// The active weapon state runs its exit logic before the loop below resets every non-null
		// state in the list.
		_currentWeaponState.OnStateExit() ;
		_faceMgr.ResetToDefault() ;
		
		int i ;
		for (i=0 ; i<_weaponStateList.Length ; i++) {
			if (_weaponStateList[i] != null)
				_weaponStateList[i].ResetState( pos, IsPlayer() ) ;
		}
		
		// Each passive skill field may be null, so each is checked before its reset call; together
		// these calls clear fury, stacks and buffs gathered before respawn.
		if (_furyPossiveSkill != null)
			_furyPossiveSkill.ClearFury() ;
		if (_revivePossiveSkill != null)
			_revivePossiveSkill.StopEffect() ;
		if (_unTouchPossiveSkill != null)
			_unTouchPossiveSkill.Reset() ;
		if (_pushBackPossiveSkill != null)
			_pushBackPossiveSkill.Reset() ;
		if (_swordSwirlPossiveSkill != null)
			_swordSwirlPossiveSkill.Reset() ;
		if (_sneakPossiveSkill != null)
			_sneakPossiveSkill.ResetState() ;
		if (_wingmanPossiveSkill != null)
			_wingmanPossiveSkill.Reset() ;
		if (_blackHoleStackPossiveSkill != null)
			_blackHoleStackPossiveSkill.ClearBuff() ;
		if (_attackUpBuffPossiveSkill != null)
			_attackUpBuffPossiveSkill.ClearBuffs() ;
		

		// The four condition-driven particles are switched off here; their `Update` methods turn
		// them back on once their HP or NPC-count condition holds again.
		if (_lessEnemyFuryParticle != null)
			MonoBasicLevel.levelManager.GetParticleManager().SetParticleVisible(_lessEnemyFuryParticle, false) ;
		
		if (_moreHPStrongerSniperParticle != null)
			_moreHPStrongerSniperParticle.particleEmitter.emit = false ;
		
		if (_lessHPFasterAutogunParticle != null)
			_lessHPFasterAutogunParticle.particleEmitter.emit = false ;
		
		if (_dragonBornShieldParticle != null)
			_dragonBornShieldParticle.transform.particleSystem.enableEmission = false ;

		// All buffs are activated first; then buff types 20, 08 and 03 are removed only when
		// present, in the same way `Purify` removes them.
		_buffManager.ActivateAllBuffs() ;
		
		if (_buffManager.HasBuffTypeId20())
			_buffManager.RemoveBuff(BuffData.BuffTypeId20) ;
		if (_buffManager.HasBuffTypeId08())
			_buffManager.RemoveBuff(BuffData.BuffTypeId08) ;
		if (_buffManager.HasBuffTypeId03())
			_buffManager.RemoveBuff(BuffData.BuffTypeId03) ;
	}
		

	 
	/// <summary>
	/// Calls `ApplyStack` on the black-hole stack skill when this unit has one, and does nothing
	/// otherwise.
	/// </summary>
	public virtual void ClearBlackHoleStack() {
		
		if(_blackHoleStackPossiveSkill != null){
			_blackHoleStackPossiveSkill.ApplyStack() ;
		}
	}


	
	/// <summary>
	/// Has no effect on a dead or invulnerable unit; otherwise offers a `WeakBuff` with the given
	/// ratio and duration to the buff manager.
	/// </summary>
	public virtual void Impact( float weaknessRatio, float time ) {
		if (IsDead2() || IsInvulnerable())
			return ;
		
		bool dummy = _buffManager.TryAddBuff( new WeakBuff(this, weaknessRatio, time) ) ;
	}
		
	 
	/// <summary>
	/// True while buff type 10 is present; `OnFeared` removes this same type.
	/// </summary>
	public virtual bool IsImpacting() {
		return _buffManager.HasBuffTypeId10() ;
	}
		
	 
	public virtual float GetImpactForce(bool isFireAsMainWeapon) {
		return 0.0f ;
	}
	
	
	/// <summary>
	/// Uses the same dead or invulnerable guard as `Impact`, then offers a `FragileBuff` with the
	/// given ratio and duration.
	/// </summary>
	public virtual void SpendStamina( float fragileRatio, float time ) {
		if (IsDead2() || IsInvulnerable())
			return ;
		
		_buffManager.TryAddBuff( new FragileBuff(this, fragileRatio, time) ) ;
	}
		
	 
	/// <summary>
	/// True while buff type 11 is present; `OnHitByRanged` removes this same type.
	/// </summary>
	public virtual bool HasStamina() {
		return _buffManager.HasBuffTypeId11() ;
	}
		
	 
	public virtual float GetStaminaCost(bool isFireAsMainWeapon) {
		return 0.0f ;
	}


	 
	public virtual void UpdateLowHPFuryParticle() {
		if (_lowHPFuryParticle == null)
			return ;
		
		
		// Inclusive test: with a threshold of 0.3, an HP rate of 0.3 turns emission on and 0.31
		// turns it off. The flasher is started or reset only when `IsFlashing` disagrees, so
		// repeated calls do not restart it.
		if (GetHpRate() <= LOWHP_THRESHOLD.value
			&& !IsDead2()
		) {
			_lowHPFuryParticle.particleEmitter.emit = true ;
			
			if ( ! _furyFlasher.IsFlashing() )
				_furyFlasher.Start( PlayerData.FURY ) ;
		}
		else {
			_lowHPFuryParticle.particleEmitter.emit = false ;
			
			if ( _furyFlasher.IsFlashing() )
				_furyFlasher.Reset() ;
		}
		
		
		// Runs on every call whichever branch was taken; the other `Update...Particle` methods set
		// z the same way.
		int addZ = IsPlayer() ? -5 : 5 ;
		Vector3 pos = _lowHPFuryParticle.transform.localPosition ;
		pos.z = addZ ;
		_lowHPFuryParticle.transform.localPosition = pos ;
	}
		
	 
	public virtual void UpdateLessEnemyFuryParticle() {
		if (_lessEnemyFuryParticle == null) {
			return ;
		}
	
		// The countdown uses frame time, so visibility is re-evaluated only when it reaches zero,
		// and it then restarts at `HalfRatio` instead of querying the NPC count on every call.
		_lessEnemyFuryRefreshTimeLeft -= Time.deltaTime ;
		if (_lessEnemyFuryRefreshTimeLeft <= 0) {
			_lessEnemyFuryRefreshTimeLeft = HalfRatio ;
							
			// Shown only when the attack bonus ratio is positive, fewer NPCs than the threshold
			// remain, and the unit is alive; with a threshold of 3, two NPCs show it and three
			// hide it.
			if (LESS_ENEMY_FURY_ATK_ADD_RATIO.value > 0
				&& MonoBasicLevel.levelManager.GetNpcManager().CountNPCs() < LESS_ENEMY_FURY_THRESHOLD.value
				&& !IsDead2()
			) {
				MonoBasicLevel.levelManager.GetParticleManager().SetParticleVisible(_lessEnemyFuryParticle, true) ;
			}
			else {
				MonoBasicLevel.levelManager.GetParticleManager().SetParticleVisible(_lessEnemyFuryParticle, false) ;				
			}
		}
		
		
		int addZ = IsPlayer() ? -5 : 5 ;
		Vector3 pos = _lessEnemyFuryParticle.transform.localPosition ;
		pos.z = addZ ;
		_lessEnemyFuryParticle.transform.localPosition = pos ;
	}
		
	 
	public virtual void UpdateMoreHPStrongerSniperParticle() {
		if (_moreHPStrongerSniperParticle == null) {
			return ;
		}
					
		// Strict comparison: at exactly the threshold, emission is off.
		if (GetHpRate() > MORE_HP_STRONG_SNIPER_HP_THRESHOLD.value
			&& !IsDead2()
		)
			_moreHPStrongerSniperParticle.particleEmitter.emit = true ;
		else
			_moreHPStrongerSniperParticle.particleEmitter.emit = false ;
		
		
		int addZ = IsPlayer() ? -5 : 5 ;
		Vector3 pos = _moreHPStrongerSniperParticle.transform.localPosition ;
		pos.z = addZ ;
		_moreHPStrongerSniperParticle.transform.localPosition = pos ;
	}
		
	 
	public virtual void UpdateLessHPFasterAutogunParticle() {
		if (_lessHPFasterAutogunParticle == null) {
			return ;
		}
		
		
		// Strict less-than: at exactly the threshold emission stays off, and a dead unit never
		// emits.
		if (GetHpRate() < LESS_HP_FASTER_AUTOGUN_HP_THRESHOLD.value
			&& !IsDead2()
		)
			_lessHPFasterAutogunParticle.particleEmitter.emit = true ;
		else
			_lessHPFasterAutogunParticle.particleEmitter.emit = false ;
		
		
		int addZ = IsPlayer() ? -5 : 5 ;
		Vector3 pos = _lessHPFasterAutogunParticle.transform.localPosition ;
		pos.z = addZ ;
		_lessHPFasterAutogunParticle.transform.localPosition = pos ;
	}
		
	 
	public virtual void UpdateDragonBornShieldParticle() {
		if (_dragonBornShieldParticle == null) {
			return ;
		}
		
		
		// Toggles the `particleSystem` emission flag instead of `particleEmitter`, under the same
		// strict below-threshold rule as the autogun particle.
		if (GetHpRate() < DRAGON_BORN_HP_THRESHOLD.value && !IsDead2())
			_dragonBornShieldParticle.transform.particleSystem.enableEmission = true ;
		else
			_dragonBornShieldParticle.transform.particleSystem.enableEmission = false ;
		
		
		int addZ = IsPlayer() ? -5 : 5 ;
		Vector3 pos = _dragonBornShieldParticle.transform.localPosition ;
		pos.z = addZ ;
		_dragonBornShieldParticle.transform.localPosition = pos ;
	}
		
	
	/// <summary>
	/// `stateID` indexes the list directly, so it must lie within `_weaponStateList` bounds.
	/// </summary>
	public virtual bool IsWeaponStateCurrent(int stateID) {
		return ( _weaponStateList[stateID] == _currentWeaponState ) ;
	}

	public virtual int GetRoleId() {
		return _roleIID ;
	}
	

	public virtual void HandleAttack( IAttackerUnit attacker, AttackData atkData ) {
		// Zero or negative damage returns before any buff is removed or any particle is spawned.
		if (atkData.GetAtkDmg() <= 0)
			return ;

		_buffManager.RemoveBuff( BuffData.BuffTypeId03 ) ;

		bool hit = IsValid( attacker, atkData ) ;

		// The hit particle is placed at this unit and flipped when `localScale.x` is negative.
		MonoBasicLevel.levelManager.GetParticleManager().AddHit( _playerTransform.position, _playerTransform.localScale.x < 0 ) ;
	}
		
	 

	/// <summary>
	/// Returns false at once when an enemy is near; otherwise returns true only if every counter
	/// from 1 to `DefaultSlotCount` inclusive equals `GlobalVars.MaxConcurrentDownloads`.
	/// </summary>
	public virtual bool IsWeaponSlotsEmpty() {
		if (_controller.IsEnemyNear()) {
			return false ;
		}
		else {
			int i ;
			for (i=1 ; i<=WeaponGeneralLogicDataV2.DefaultSlotCount ; i++) {
				if (_controller.GetCounter(i) != GlobalVars.MaxConcurrentDownloads) {
					return false ;
				}
			}
			return true ;
		}
	}

	public virtual WingmanPossiveSkill GetWingmanSkill() {
		return _wingmanPossiveSkill ;
	}

	public virtual BlackHoleStackPossiveSkill GetBlackHoleStackSkill() {
		return _blackHoleStackPossiveSkill ;
	}
		
	 

	/// <summary>
	/// Forwards to the attack-up passive skill and does nothing if this unit has none.
	/// </summary>
	public virtual void AddAttackUpBuff( string buffName, float value, float time ) {
		if (_attackUpBuffPossiveSkill != null)
			_attackUpBuffPossiveSkill.ApplyBuff( buffName, value, time ) ;
	}
		
	

	public virtual SneakPossiveSkill GetSneakPossiveSkill() {
		return _sneakPossiveSkill ;
	}
		
	 

	public virtual Renderer GetPlayerRenderer() {
		// Searches the `_playerView` children for `Player_Skin` on each call.
		return _playerView.transform.Find("Player_Skin").renderer ;
	}
		
	
	public virtual float GetThunderResistance() {
		return 0 ;
	}

	public virtual float GetBlockAmount( bool isFireAsMainWeapon ) {
		return 0 ;
	}

	/// <summary>
	/// Adds a `FireBuff` with no dead or invulnerable guard, unlike `Impact`.
	/// </summary>
	public virtual void ApplyDefense(float dmgRatio, float time, int dmgCount) {
		ApplyFireBuff( dmgRatio, time, dmgCount ) ;
	}
	
	public virtual void ApplyFireBuff(float dmgRatio, float time, int dmgCount) {
		_buffManager.TryAddBuff( new FireBuff(this, dmgRatio, time, dmgCount) ) ;
	}
	

	public virtual float GetDefenseValue(bool isFireAsMainWeapon) {
		return 0.0f ;
	}
	
	

	public virtual float GetDeflectChance( bool isMainWeapon ) {
		// The chance is the same `BLACKHOLE_RESISTANCE` value for either weapon.
		return BLACKHOLE_RESISTANCE.value ;
	}
	

	public virtual bool IsDeflecting() {
		return false ;
	}

	public virtual void Deflect(float inTime, float outTime, IAttackerUnit attacker, IComboChain hole) {
		// Because `attacker` is converted with `as`, any attacker that is not a `BlackHoleArea`
		// reaches the `BlackHoleBuff` as null.
		bool dummy = _buffManager.TryAddBuff( new BlackHoleBuff(this, attacker as BlackHoleArea, inTime, outTime) ) ;
	}

	public virtual void SpawnBurnEffect() {
		// Every call loads and instantiates a new one-shot burn particle. The particle is parented
		// to this unit with its first material in the front effect render queue, at local offset
		// (0, 120, 5).
		GameObject particleObject = ((GameObject)UnityEngine.Object.Instantiate( AssetBundleDataV2.LoadAsset("Effect/PureParticle/BurnOneShotParticle") as GameObject)) ;
		particleObject.transform.parent = GetTransform() ;
		particleObject.renderer.materials[0].renderQueue = ParticleData.FRONT_EFFECT_PARTICLE_LAYER ;
		particleObject.transform.localPosition = new Vector3(0, 120, 5) ;
	}

	/// <summary>
	/// Forwards the timing and count unchanged to `ApplyBleedBuff`.
	/// </summary>
	public virtual void ApplyResistance(float inTime, float outTime, int damageCount) {
		ApplyBleedBuff( inTime, outTime, damageCount ) ;
	}

	public virtual void ApplyBleedBuff(float inTime, float outTime, int damageCount) {
		_buffManager.TryAddBuff( new BleedBuff(this, inTime, outTime, damageCount) ) ;
	}

	public virtual float GetResistance(bool isMainWeapon) {
		return 0.0f ;
	}

	public virtual void Slow(float inTime, float outTime, int damageCount) {
		// Only the two times are passed on; `damageCount` does not reach the slow buff.
		ApplySlowBuff( inTime, outTime ) ;
	}

	public virtual float GetSlowResistance(bool isMainWeapon) {
		return 0.0f ;
	}
	 

	public virtual void ApplySlowBuff(float inTime, float outTime) {
		bool hit = _buffManager.TryAddBuff( new SlowBuff(this, inTime, outTime) ) ;
	}
		
	 

	public virtual void ApplySacrificeBuff(float inTime, float outTime) {
		bool hit = _buffManager.TryAddBuff( new SacrificeBuff(this, inTime, outTime) ) ;
	}
		
	 
	
	/// <summary>
	/// Tests conditions in order and stops at the first true one: buff 03, sheep, disabled, busy,
	/// frosty reduction, spawned. Disabled counts here only for a special type; `IsStunned` counts
	/// it for every unit, and `IsSilenced` skips it.
	/// </summary>
	public virtual bool IsIncapacitated() {
		bool nightmare = _buffManager.HasBuffTypeId03() ;
		if (!nightmare) {
			nightmare = HasSheepBuff() ;
		}
		if (!nightmare) {
			nightmare = IsDisabled();
			if(nightmare){
				nightmare = IsSpecialType() ;
			}
		}
		if (!nightmare) {
			nightmare = IsBusy() ;
		}
		if (!nightmare) {
			nightmare = IsFrostyDamageReduced() ;
		}
		if (!nightmare) {
			nightmare = IsSpawned() ;
		}
		return nightmare ;
	}
	 
	public virtual bool IsSilenced() {
		bool nightmare = _buffManager.HasBuffTypeId03() ;
		if (!nightmare) {
			nightmare = HasSheepBuff() ;
		}
		if (!nightmare) {
			nightmare = IsBusy() ;
		}
		if (!nightmare) {
			nightmare = IsFrostyDamageReduced() ;
		}
		if (!nightmare) {
			nightmare = IsSpawned() ;
		}
		return nightmare ;
	}
	
	public virtual bool IsStunned() {
		bool nightmare = _buffManager.HasBuffTypeId03() ;
		if (!nightmare) {
			nightmare = HasSheepBuff() ;
		}
		if (!nightmare) {
			nightmare = IsDisabled() ;
		}
		if (!nightmare) {
			nightmare = IsBusy() ;
		}
		if (!nightmare) {
			nightmare = IsFrostyDamageReduced() ;
		}
		if (!nightmare) {
			nightmare = IsSpawned() ;
		}
		return nightmare ;
	}
	 

	public virtual void Flash( float inTime ) {
		// The duration is shortened by the PvP ratio; for example, `inTime` 4 with a ratio of 0.25
		// gives 3.
		bool dummy = _buffManager.TryAddBuff( new SheepBuff(this, inTime * (1 - PVP_SHEEP_TIME_DOWN_RATIO.value) ) ) ;		
	}
		
	 
	public virtual float GetFlashValue( bool isMainWeapon ) {
		return 0.0f ;
	}
	 
	
	/// <summary>
	/// Sheep state is read as buff type 12.
	/// </summary>
	public virtual bool HasSheepBuff() {
		return _buffManager.HasBuffTypeId12() ;
	}

	public virtual void SetRandomPosition( Vector3 position ) {
		_randPosition = position ;
	}

	public virtual void UpdateCurrentWeapon() {
		if (_currentWeaponState != null)
			_currentWeaponState.ResetAction() ;
	}

	public virtual void Flinch( float time ) {
		// The blind buff and the screen effect use the same reduced time; for example, time 2 with
		// a ratio of 0.5 gives 1. The screen effect is skipped for a special type.
		_buffManager.TryAddBuff( new BlindBuff(this, time * (1 - PVP_BLIND_TIME_DOWN_RATIO.value)) ) ;
		
		if (!IsSpecialType())
			MonoBasicLevel.levelManager.GetParticleManager().OpenPlayerBlindedScreenEffect( time * (1 - PVP_BLIND_TIME_DOWN_RATIO.value) ) ;
	}

	public virtual float GetFlinchValue( bool isMainWeapon ) {
		return 0.0f ;
	}
		
	 

	/// <summary>
	/// Writes the same `_randPosition` field as `SetRandomPosition`.
	/// </summary>
	public virtual void SetSecondaryRandomPosition( Vector3 position ) {
		_randPosition = position ;
	}
		
	 
	public virtual bool IsDisabled() {
		// Disabled while buff type 13 or 21 is present.
		bool nightmare = _buffManager.HasBuffTypeId13() ;
		if (!nightmare) {
			nightmare = _buffManager.HasBuffTypeId21();
		}
		return nightmare ;
	}
		
	 

	public virtual void SetShield( float time ) {
		// Skipped once HP is empty; otherwise the freeze time is reduced by the PvP ratio, for
		// example 2 seconds at 0.25 becomes 1.5, and 0 is passed as the last `FreezeBuff`
		// argument.
		if ( HitPoints.IsEmpty() )
			return ;
		bool dummy = _buffManager.TryAddBuff( new FreezeBuff(this, time * (1.0f - PVP_FREEZE_TIME_DOWN_RATIO.value), 0 ) ) ;
	}
		 
	public virtual void ApplyFrostyArmor( float time, float breakArmorDmg, float reflectDmgRatio, float damageBonus ) {
		// An empty HP pool leaves the armor off; otherwise all four values go into a
		// `FrostyArmorBuff`.
		if ( HitPoints.IsEmpty() ) {
		}
		else {
			bool dummy = _buffManager.TryAddBuff( new FrostyArmorBuff(this, time, breakArmorDmg, reflectDmgRatio, damageBonus) ) ;
		}
	}
		
	 
	public virtual float GetShieldValue( bool isMainWeapon ) {
		return 0.0f ;
	}
	 
		
	 
	
	

	public virtual bool IsBusy() {
		return _buffManager.HasBuffTypeId03() ;
	}
		
	 

	public virtual bool IsFrostyDamageReduced() {
		// Always true while `FROSTY_REDUCE_DMG_BUFF_TYPE` is positive, which makes
		// `IsIncapacitated`, `IsSilenced` and `IsStunned` true as well; only at zero or below does
		// the result depend on buff type 26.
		return ( FROSTY_REDUCE_DMG_BUFF_TYPE.value <= 0 ? _buffManager.HasBuffTypeId26() : true ) ;
	}
		
	
	public virtual int GetHitLimit() {
		return 1 ;
	}


	public virtual float GetMaxRange() {
		return HitPoints.GetFillRatio() ;
	}

	public virtual float Player_GetMinHPRatio() {
		return _minHPRatio ;
	}
	

	public virtual void OnFeared(IAttackerUnit attacker, AttackData atkData) {
		// Removing buff type 10 ends `IsImpacting` before the attack is passed to `IsValid`.
		_buffManager.RemoveBuff( BuffData.BuffTypeId10 ) ;
		
		bool hit = IsValid( attacker, atkData ) ;
	}

	public virtual void OnHitByRanged(IAttackerUnit attacker, AttackData atkData) {
		// Removing buff type 11 ends `HasStamina` before the attack is passed to `IsValid`.
		_buffManager.RemoveBuff( BuffData.BuffTypeId11 ) ;

		bool hit = IsValid( attacker, atkData ) ;
	}

	public virtual float GetRangedBlockRatio() {
		// The base ratio and the role addition are summed without clamping.
		return RANGED_BLOCK_RATIO.value + RANGED_BLOCK_RATIO_ROLE_ADD.value ;
	}
	

	public virtual bool TestHit( bool isFireAsMainWeapon, float damage, float damageTime, int damageCount ) {
		// An invulnerable unit returns true without taking damage.
		if (IsInvulnerable()) {
			return true ;
		}

		// For example, damage 10 with `GetMinRange` 0.5 plus `damageTime` 0.02 with max HP 500
		// gives 5 + 10 = 15.
		float hitDmg = damage * GetMinRange() + damageTime * GetMaxHp() ;
		
		// `Player_DoHit` is chosen only when the weapon flag differs from `IsPlayer()` and
		// `HasAttackingNpcs()` is true; otherwise `Player_DoNonblockHit` is used.
		if (isFireAsMainWeapon != IsPlayer() && HasAttackingNpcs()) {
			Player_DoHit( hitDmg ) ;	
		}
		else {
			Player_DoNonblockHit( hitDmg ) ;
		}
			
		if (GlobalVars.IsShadowEnabled) {
			// The text shows two decimals, so 15 is shown as -15.00.
			MonoGizmoManager.GetInstance().PopupTextAtWorld( _playerTransform.position, "-" + hitDmg.ToString("F2") ) ;
		}
		
		PlayHitFeedback( true ) ;
		
		// Empty HP resets combat state and returns false, while a survivor returns true. Only a
		// nonzero `damageCount` triggers the hurt reaction, the sneak reset when the unit can
		// move, and the hit counters.
		if ( HitPoints.IsEmpty() ) {
			ResetCombatState() ;
		}
		else {
			if (damageCount != 0) {
				_currentWeaponState.GetHurt() ;
			
				if (_sneakPossiveSkill != null && _canMove)
					_sneakPossiveSkill.ResetState() ;
					
				_hasBeenHit = true ;
				_beHitTimes += 1 ;
			}
			
			return true ;
		}
		return false ;
	}
		
	
	public virtual bool IsSpawned() {
		return _buffManager.HasBuffTypeId32() ;
	}

	public virtual void Spawn( float time ) {
		if (IsDead2() || IsInvulnerable())
			return ;
		
		// Uses the same guard as `Impact`; `IsSpawned` reads buff type 32.
		bool dummy = _buffManager.TryAddBuff( new ImprisonBuff(this, time) ) ;
	}
		
	 
	
	public virtual void Launch( float startTime, float endTime, Vector3 target, float speed ) {
		// Skipped once HP is empty; otherwise a `PullBuff` moves the unit toward `target` at
		// `speed`.
		if (HitPoints.IsEmpty())
			return ;
		_buffManager.TryAddBuff( new PullBuff(this, startTime, endTime, target, speed) ) ;
	}
		
	 
	public virtual void ResetNearWeaponTime() {
		// Zero lies inside the window that `IsCoolingDown` tests.
		_useNearWeaponTimeElapse.value = 0 ;
	}

	public virtual bool IsCoolingDown( bool isUseNearWeapon, float maxBlockInterval ) {
		// Runs when `NEAR_BLOCK` is set or the weapon is not the near one. It blocks and adds a
		// `BlockCounterBuff` only for an elapsed time from 0 up to, but not including,
		// `maxBlockInterval`; for example, 0.2 blocks with an interval of 0.5. A negative elapsed
		// time never blocks.
		if (NEAR_BLOCK || ! isUseNearWeapon) {
			if ( _useNearWeaponTimeElapse.value >= 0 && _useNearWeaponTimeElapse.value < maxBlockInterval ) {
				bool dummy = _buffManager.TryAddBuff( new BlockCounterBuff(this) ) ;
				return true ;
			}
		}
		else {
			return false ;
		}
		return false ;
	}

	public virtual void ResetCooldown() {
		// The block particle always plays; the block sound plays only when audio is not muted.
		_blockEffectView.particleSystem.Play() ;
		if ( ! AudioGeneralLogicV2.IsSoundMuted() )
			_blockAudioSource.Play() ;
	}

	 
	public virtual bool CanGuardAgainst( IAttackerUnit caster ) {
		// The player guards against casters at a greater x and others against casters at a smaller
		// x; an equal x never counts.
		return ( IsPlayer() ? (caster.GetPosition().x > _playerTransform.position.x) : (caster.GetPosition().x < _playerTransform.position.x) ) ;
	}

	public virtual void Guard() {
		// Spawns the grow shuriken particle 100 units above this unit.
		BaseShurikenParticle dummy = MonoBasicLevel.levelManager.GetShurikenParticleManager().SpawnEmittingParticle( ShurikenParticleData.GROW_SHURIKEN_TYPE, _playerTransform.position + new Vector3(0, 100, 0), 1 ) ;
	}
		
	 

	public virtual bool Purify( float time ) {
		// Clears exclusive buffs and types 20, 08 and 03, then adds a `PurifyBuff`; the return
		// value is false on every path.
		_buffManager.RemoveExclusiveBuffs() ;

		if (_buffManager.HasBuffTypeId20())
			_buffManager.RemoveBuff(BuffData.BuffTypeId20) ;
		if (_buffManager.HasBuffTypeId08())
			_buffManager.RemoveBuff(BuffData.BuffTypeId08) ;
		if (_buffManager.HasBuffTypeId03())
			_buffManager.RemoveBuff(BuffData.BuffTypeId03) ;
		
		bool hit = _buffManager.TryAddBuff( new PurifyBuff(time, this) ) ;
		
		return false ;
	}

	public virtual void ShowEffectParticle( string resourcePath, bool isByEffect, ICallable iCallableAction ) {
		GameObject particle = null ;
		
		// A cached entry is reused; a missing or null one is instantiated below.
		if (_effectParticles.ContainsKey( resourcePath )) {
			particle = _effectParticles[ resourcePath ] ;
		}
			
		if (particle == null) {
			particle = ((GameObject)UnityEngine.Object.Instantiate( AssetBundleDataV2.LoadAsset(resourcePath) as GameObject)) ;
			
			// With a callback, the new particle is passed to it and placement is left to the
			// callback; otherwise it is parented at this unit's origin with the front render
			// queue.
			if ( iCallableAction != null ) {
				object dummy = iCallableAction.Call( new object[]{particle} ) ;
			}
			else {
				particle.transform.parent = _playerTransform ;
				particle.transform.localPosition = Vector3.zero ;
				MonoBasicLevel.levelManager.GetParticleManager().SetRenderQueue( particle, ParticleData.FRONT_EFFECT_PARTICLE_LAYER ) ;
			}
			
			// A key that held null is overwritten; a new key is added.
			if (_effectParticles.ContainsKey( resourcePath ))
				_effectParticles[ resourcePath ] = particle ;
			else
				_effectParticles.Add( resourcePath, particle ) ;
		}
		
		// Visibility follows `isByEffect` on every call, whether the particle was cached or new.
		MonoBasicLevel.levelManager.GetParticleManager().SetParticleVisible( particle, isByEffect ) ;
	}
	
 }
