/*
 * Simulates a thrown object that starts with a randomized velocity, falls under gravity and
 * bounces off a sloped ground line a set number of times, losing speed on each bounce. On the
 * final bounce it calls OnLanded and then spawns any area effects named by the player state. The
 * constructor copies many numeric values from the given player state into fields, and most
 * interface getters return those copies, while a few read the owning player each time they are
 * called. Kill plays an explosion and flags the object, and Release frees the sound and the
 * shadow. Subclasses must override OnLanded and __nf25a3ecbac0116fdbb747757, since the base
 * versions throw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Combat;

[Serializable]
public class BaseThrower : BaseDynamicObject, IAttackSource, IDurabilitySource, ILevelStats, IDepthStats, Blinded, Charmable, Fearable, IMovementStats, IDamageCurve, ICooldownTimer, IDodgeRoll, IAimSource, IAttackFactory, IProjectileLauncher, IEnergySource, IUnitStats, ILifeStats, IAttackBuilder, IPositionStats, IRangeStats, IEffectHost, ISpeedStats, IRecoilStats, ISkillStats{

	/// <summary>
	/// Starts false, is set by MarkToDestroy and is reported by IsMarkedForDestroy.
	/// </summary>
	protected bool _isToBeDestroyed;
	protected AudioSource _explodeSound;
	protected BasicPlayer _playerOwner = null;
	protected int _weaponID;
	/// <summary>
	/// Velocity in world units per second, added to the position each frame in UpdateState. Its y
	/// part gains gravity every frame and is negated on each bounce.
	/// </summary>
	protected Vector3 _speed;
	/// <summary>
	/// Counts bounces so far and is compared against _hitGroundTotalCount to decide when motion
	/// stops and landing logic runs.
	/// </summary>
	protected int _hitGroundCount;
	protected int _rotateAngleSpeed;
	protected int _hitGroundTotalCount;
	/// <summary>
	/// Multiplies the whole velocity on every bounce.
	/// </summary>
	protected float _slowRatio;
	/// <summary>
	/// Shadow taken from the particle manager, released and cleared in Release.
	/// </summary>
	protected ShadowParticle _shadow;
	protected float _activeRatio;
	protected float _attackValue;
	protected BasePlayerState _playerState;

	protected List<int> _interactiveType;

	protected float _penetrateRatio;
	protected float _freezeRatio;
	protected float _freezeTime;
	protected float _healRatio;
	protected float _healValue;
	protected float _wideFireDamage;
	protected float _wideFireTime;
	protected float _wideFireRange;
	protected float _ratioDamageRatio;
	protected float _immobilizeRatio;
	protected float _immobilizeDamageRatio;
	protected float _immobilizeTime;
	protected float _summonRatio;
	protected float _summonHPRatio;
	protected float _summonAttackRatio;
	protected bool _summonAfterDead;
	protected float _antiShieldUp;
	protected float _fireRatio;
	protected float _fireDamageRatio;
	protected float _fireTime;
	protected float _weaponSlowRatio;
	protected float _weaponSlowDownRatio;
	protected float _weaponSlowTime;
	protected float _weakRatio;
	protected float _weakDownRatio;
	protected float _weakTime;
	protected float _fragileRatio;
	protected float _fragileDownRatio;
	protected float _fragileTime;

	protected float _blindRatio;
	protected float _blindTime;
	protected float _sheepRatio;
	protected float _sheepTime;
	protected float _deEliteRatio;
	protected float _thunderRatio;
	protected float _thunderDamage;
	protected float _instantKillRatio;
	protected float _killExplodeDamageRatio;
	protected float _killExplodeRange;
	protected float _deWeakDamage;
	protected float _deFragileDamage;

	protected float _paralyzeRatio;
	protected float _paralyzeLastTime;
	protected float _lightFieldAddHp;
	protected float _lightFieldReduceDmg;
	protected float _curseFieldDebuffLastTime;
	protected float _rangeExplosionRatio;
	protected float _rangeExplosionRange;
	protected float _rangeExplosionDmgRatio;

	protected float _induceExplodeRange;
	protected float _induceExplodeDamage;
	protected float _induceExplodeRetreat;

	protected int _blackFireBuffNum;
	protected int _blackFireBuffMaxNum;
	protected int _blackFireExplodeBuffBaseNum;
	protected float _blackFireExplodeDamage;
	protected float _blackFireBuffAtkUpRatio;

	public BaseThrower(GameObject monoRef, int soulPoint, int direction, Vector3 pos, bool inverted, Vector2 speedX, Vector2 speedY, Vector2 speedZ, int rotateAngleSpeed, int hitGroundNum, BasicPlayer basicPlayer, bool rotate, float SlowRatio, float shadowScale,
						string explodeSFXName, int weaponID, BasePlayerState playerState, bool particleScaled)
	: base(monoRef, soulPoint, (int)pos.x, (int)pos.z, direction, false, particleScaled) {

		// The base constructor received x and z truncated to ints, so the exact position,
		// including y, is set here.
		_dynamicObjTransform.position = (pos);
		_isToBeDestroyed = false;


		_playerOwner = basicPlayer;
		_weaponID = weaponID;

		// Each thrower gets its own instance of the named sound prefab, so it can be paused,
		// played and destroyed on its own. Looping is off, so the sound plays once.
		_explodeSound = ((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(explodeSFXName) as GameObject)).GetComponent(typeof(AudioSource)) as AudioSource;
		_explodeSound.loop = false;

		_rotateAngleSpeed = rotateAngleSpeed;
		_hitGroundTotalCount = hitGroundNum;
		// Each axis is drawn between the x and y components of its Vector2. For example, speedX of
		// (2, 5) gives an x speed between 2 and 5.
		_speed = new Vector3(UnityEngine.Random.Range(speedX.x, speedX.y), UnityEngine.Random.Range(speedY.x, speedY.y), UnityEngine.Random.Range(speedZ.x, speedZ.y));
		// Inverting reverses horizontal travel and mirrors the object by setting its x scale to
		// the negated current y scale.
		if(inverted) {
			_speed.x = -_speed.x;
			float scalerX = -_dynamicObjTransform.localScale.y;

			Vector3 scaleValue = _dynamicObjTransform.localScale;
			scaleValue.x = scalerX;


			_dynamicObjTransform.localScale = scaleValue;


		}

		if(rotate) {
			// Integer Random.Range excludes its upper bound, so the starting angle is a whole
			// degree from 0 to 359.
			int angle = UnityEngine.Random.Range(0, 360);
			Vector3 rotateValue = _dynamicObjTransform.localEulerAngles;
			rotateValue.z = angle;

			_dynamicObjTransform.localEulerAngles = (rotateValue);
		}

		// A value of -1 selects the shared default ParticleData.fhl, and any other value is used
		// as given.
		if(SlowRatio == -1) _slowRatio = ParticleData.fhl; else _slowRatio = SlowRatio;
		_hitGroundCount = 0;
   		_shadow = MonoBasicLevel.levelManager.GetParticleManager().AddShadow(_dynamicObjTransform, shadowScale);


   		_playerState = playerState;

		// These values are read once here, so the getters below do not see later changes to the
		// player state. ApplyAreaEffects and AddEffect, by contrast, call _playerState directly.
		_interactiveType = playerState.__n0ce3940bebf2b22a5d2108ec();
		_penetrateRatio = _playerState.__nf0f639189843668f480629df();



		_freezeRatio = _playerState.__n742ef2bb209e9ea73760a276();
		_freezeTime = _playerState.__n5ef358b2b0d9ec7733f53e68();
		_healValue = _playerState.__ne707bb0255363ce4af4d59c8();
		_healRatio = _playerState.__n907fc8ee5625eb4ce539e155();
		_wideFireDamage = _playerState.__na8d5dd63fba471ebcb1f3e8f();
		_wideFireTime = _playerState.__n2d8a2f07b3508ed650e91220();
		_wideFireRange = _playerState.__na7f9045547466ec8dd4ae6db();
		_ratioDamageRatio = _playerState.__n873003201bf934ec46e1bb3e();
		_immobilizeRatio = _playerState.__n05565904fe65aa6c49626e54();
		_immobilizeDamageRatio = _playerState.__n76041893ded822cad95e7825();
		_immobilizeTime = _playerState.__ndf5a59a3fc11519aaa5e9566();
		_summonRatio = _playerState.__ncde0a477c1bd5d1169068fae();
		_summonHPRatio = _playerState.__nba3f41a0f9a89d07b7bfb26e();
		_summonAttackRatio = _playerState.__ne52a17ac92fe77c8d553d5a4();
		_summonAfterDead = _playerState.__n88a570240d07fd1ed883b7b9();
		_antiShieldUp = _playerState.__n7060584c3e59f0b2f12f34aa();
		_fireRatio = _playerState.__n62c5e5f8411632eb7f39af42();
		_fireDamageRatio = _playerState.__n9c85ae29c8bdc4831e0bebe9();
		_fireTime = _playerState.__n14016934aaeb3931346dc771();
		_weaponSlowRatio = _playerState.__n50cff72c8e550546d661ec23();
		_weaponSlowDownRatio = _playerState.__nd4ea3fc5537ce615543ea44f();
		_weaponSlowTime = _playerState.__ndffc5883aeb580c84ea339b2();
		_weakRatio = _playerState.__nbd3dd7a61e34584edd374ac1();
		_weakDownRatio = _playerState.__nf038decc242e73ab95e6a7bc();
		_weakTime = _playerState.__n2d37035d29adb13da1bc43a5();
		_fragileRatio = _playerState.__n690ba5b8a42559f61d848e99();
		_fragileDownRatio = _playerState.__n434437dd2e551013d4d24b6c();
		_fragileTime = _playerState.__nb0dc5c381a7c21a3fa9fdc2b();
		_blindRatio = _playerState.__n80416d354a8d496f8fa74c5b();
		_blindTime = _playerState.__nf334b7ac5bcab376b6d8bcbf();
		_sheepRatio = _playerState.__ne36943f76016107417e1f078();
		_sheepTime = _playerState.__ned804b775aa34afd5d7e38e5();
		_deEliteRatio = _playerState.__n556fc67dccaa745d4770d698();
		_thunderRatio = _playerState.__nc8375c97ff4de7ffd388c9d4();
		_thunderDamage = _playerState.__n76003d0023ae381a7c0a88a2();
		_instantKillRatio = _playerState.__n0cbe2530826620a35c083d1e();
		_killExplodeDamageRatio = _playerState.__n2aebe12132ddb192f4a5160f();
		_killExplodeRange = _playerState.__n12817a5c94a1c41ccc6fa011();
		_deWeakDamage = _playerState.__naa885d1d2fc9879a4af1d726();
		_deFragileDamage = _playerState.__n9429193a40303966886d9f1d();

		_paralyzeRatio = _playerState.__ne7d8059f4dab08d0644e81d8();
		_paralyzeLastTime = _playerState.__n6bfa5bd58e24750ac6e6ff1e();
		_lightFieldAddHp = _playerState.__n24425aff3642fda4c9e82267();
		_lightFieldReduceDmg = _playerState.__nce450ce86e9a9f5c0e100236();
		_curseFieldDebuffLastTime = _playerState.__na5d1bfc41f7c667e3904d7c6();
		_rangeExplosionRatio = _playerState.__nb669f1eb3408b4c95222011b();
		_rangeExplosionRange =_playerState.__n2deb7fbb54e355c629190636();
		_rangeExplosionDmgRatio = _playerState.__n63423999811162719c22b4c7();

		_induceExplodeRange = _playerState.__n47f844a39ac23142445523cb();
		_induceExplodeDamage = _playerState.__n0d8956e2d0bb1d75564b4539();
		_induceExplodeRetreat = _playerState.__n131cb2a662cfa434ccfd981f();

		_blackFireBuffNum = _playerState.__nca358758f6d27e6cf4527293();
		_blackFireBuffMaxNum = _playerState.__nd06f5aa956644f69c80b9236();
		_blackFireExplodeBuffBaseNum = _playerState.__n48a107005a3501ec9657e995();
		_blackFireExplodeDamage = _playerState.__n9cf3dfc3c7e7762c2089883a();
		_blackFireBuffAtkUpRatio = _playerState.__nb8bb74ad7ace7895f89696e6();

	}



	protected override void UpdateView() { }

	/// <summary>
	/// Runs every frame. It handles the explosion sound, the bounce, the movement and the spin, and
	/// triggers landing once the bounce count is reached.
	/// </summary>
	protected override void UpdateState() {
		// While the level manager reports the action state, a playing explosion sound is paused.
		// Otherwise, a sound whose playback position is not zero is played again, unless sound is
		// muted.
		if(MonoBasicLevel.levelManager.IsInActionState()) {
			if(_explodeSound.isPlaying) _explodeSound.Pause();
		} else {
			if(_explodeSound.time != 0) if(!AudioGeneralLogicV2.IsSoundMuted()) _explodeSound.Play();
		}
		// After the last bounce, the object no longer moves or spins. With a total of 0, this
		// returns on every frame, so the object never moves and never lands.
		if(_hitGroundCount >= _hitGroundTotalCount) return;
		// The ground is the line y = z * FieldOfViewTangent, so objects farther back in z meet it
		// higher up. A bounce scales the velocity, reverses its vertical part and snaps y onto the
		// ground. For example, a speed of (4, -6, 0) with _slowRatio 0.5 becomes (2, 3, 0).
		if(_dynamicObjTransform.position.y < _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent) {
			_hitGroundCount++;
			_speed *= _slowRatio;
			_speed.y = -_speed.y;
			float y = _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent;

			Vector3 newPos = (_dynamicObjTransform.position);
			newPos.y = y;

			_dynamicObjTransform.position = (newPos);
		}
		// The position advances with the current velocity first, and only then is gravity from
		// ParticleData.fhi added to the vertical speed for the next frame.
		_dynamicObjTransform.position = _dynamicObjTransform.position + _speed * Time.deltaTime;
		_speed.y = _speed.y + ParticleData.fhi * Time.deltaTime;

		// Spin follows horizontal travel. Moving toward +x lowers the z angle, and otherwise the
		// angle rises, by _rotateAngleSpeed degrees per second.
		if(_speed.x > 0) {
			float completeRotate = _dynamicObjTransform.localEulerAngles.z - _rotateAngleSpeed * Time.deltaTime;
			Vector3 rotateValue = _dynamicObjTransform.localEulerAngles;
			rotateValue.z = completeRotate;
			_dynamicObjTransform.localEulerAngles = (rotateValue);
		} else {
			float completeRotate = _dynamicObjTransform.localEulerAngles.z + _rotateAngleSpeed * Time.deltaTime;
			Vector3 rotateValue = _dynamicObjTransform.localEulerAngles;
			rotateValue.z = completeRotate;
			_dynamicObjTransform.localEulerAngles = (rotateValue);
		}

		// This runs in the same frame the final bounce is counted. Later frames return early at
		// the bounce check, so OnLanded and ApplyAreaEffects run once when the total is reached.
		if(_hitGroundCount >= _hitGroundTotalCount) {
			OnLanded();

			ApplyAreaEffects();
		}
	}


	/// <summary>
	/// Called on the final bounce, before ApplyAreaEffects. The base throws, so any subclass that
	/// can land must override it.
	/// </summary>
	protected virtual void OnLanded(){
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}

	/// <summary>
	/// Reads the effect names from the player state at landing time. For each recognised name, it
	/// spawns an area at the truncated x and z of the current position, owned by _playerOwner.
	/// Unrecognised names are skipped, and a repeated name spawns another area.
	/// </summary>
	public virtual void ApplyAreaEffects() {
		string[] functional = _playerState.__n421dd6c30feb9149b349ae67();

		foreach(string funcName in functional) {

			if(funcName == "wide_fire") {
				// Asks the player state again for the same values that were copied into
				// _wideFireDamage, _wideFireTime and _wideFireRange, so this uses current values
				// rather than the copies.
				MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnFireArea((int)_dynamicObjTransform.position.x, (int)_dynamicObjTransform.position.z, _playerState.__na8d5dd63fba471ebcb1f3e8f(), _playerState.__n2d8a2f07b3508ed650e91220(), _playerState.__na7f9045547466ec8dd4ae6db(),_playerOwner);
			} else if(funcName == "area_hp_regen") {
				MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateHPArea((int)_dynamicObjTransform.position.x, (int)_dynamicObjTransform.position.z, _playerState.__nab34c342b3b99152861b162b(), _playerState.__n91f2c23bfd965fd6fbf8c7b3(), _playerState.__n0c5490ca2f6d61c2d410e790(),_playerOwner);
			} else if(funcName == "area_stimulate") {
				MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnStimulateArea((int)_dynamicObjTransform.position.x, (int)_dynamicObjTransform.position.z, _playerState.__nb4cc09a903fa62a167ff8ad0(), _playerState.__n5ea6d85d0fbe5fe428c0ac09(), _playerState.__n14c85afd45ee6028313acea4(),_playerOwner);
			}
		}
	}


	/// <summary>
	/// Only sets the flag; removing the object is left to whatever checks IsMarkedForDestroy.
	/// </summary>
	public virtual void MarkToDestroy() {
 		_isToBeDestroyed = true;
	}


	public override bool IsMarkedForDestroy() {
 		return _isToBeDestroyed;
	}

	public override void Tick() { base.Tick();}

	public override void Release(){
		// Destroying the sound object after one clip length lets an explosion started by Kill
		// finish playing.
		UnityEngine.Object.Destroy(_explodeSound.gameObject, _explodeSound.clip.length);
		if(_shadow != null) {
			_shadow.MarkForDestruction();
			// Clearing the field makes a second Release skip the shadow.
			_shadow = null;
		}
		base.Release();
	}

	/// <summary>
	/// The base throws, so subclasses that use this member must override it.
	/// </summary>
	public virtual void __nf25a3ecbac0116fdbb747757() => throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);

	/// <summary>
	/// Shows the explosion effect and sound at the current position, then only flags the object
	/// instead of removing it.
	/// </summary>
	public override void Kill() {

		MonoBasicLevel.levelManager.GetParticleManager().AddPlayerExplodeEffect(_dynamicObjTransform.position);
		if(!AudioGeneralLogicV2.IsSoundMuted()) _explodeSound.Play();
		MarkToDestroy();
	}


	/// <summary>
	/// Each getter here returns the field it reads, whatever its name. For example, GetCooldown
	/// yields the copied _freezeTime and GetRemaining yields _freezeRatio.
	/// </summary>
	public virtual float GetCooldown() { return _freezeTime; }
	public virtual float GetRemaining() { return _freezeRatio; }
	public virtual float GetHealRatio() { return _healRatio; }
	public virtual float GetHealValue() { return _healValue; }


	/// <summary>
	/// Damage is scaled by _ratioDamageRatio, so 100 damage with a ratio of 1.5 gives 150 before
	/// ApplyAttackModifiers. The direction flag is true when the target's x is less than this
	/// object's x.
	/// </summary>
	public virtual AttackData BuildAttack(float damage, IAttackerUnit atkTarget) => DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), damage * _ratioDamageRatio, (atkTarget.GetPosition().x - _dynamicObjTransform.position.x < 0), false, 0, 0, 1, 6, 15, 2, 0, 1));
	public virtual float GetBuildTime() { return _ratioDamageRatio; }
	public virtual float GetFireRate() { return _immobilizeTime; }
	public virtual float GetProjectileSpeed() { return _immobilizeDamageRatio; }
	/// <summary>
	/// Succeeds when a uniform value from 0 to 1 is at most _immobilizeRatio minus rand. In PvP
	/// levels, that threshold is also capped at PvPGeneralLogic.kre. For example, 0.3 - 0.1 gives
	/// about a 20% chance, and a negative threshold never succeeds.
	/// </summary>
	public virtual bool CanLaunch(float rand) {
		float ratio = _immobilizeRatio - rand;
		float randomValue = UnityEngine.Random.value;
		if(MonoBasicLevel.levelManager.IsPvPLevel()) ratio = Mathf.Min(ratio, PvPGeneralLogic.kre);

 		return randomValue <= ratio ? true : false;
	}

	/// <summary>
	/// Uses the same roll as CanLaunch, with _summonRatio and without the PvP cap.
	/// </summary>
	public virtual bool IsInRange(float rand){
		float ratio = _summonRatio - rand;
		float randomValue = UnityEngine.Random.value;

		return randomValue <= ratio ? true : false;
	}

	public virtual bool IsActive() { return _summonAfterDead; }
	public virtual float GetPower() { return _summonHPRatio; }
	public virtual float GetDuration() { return _summonAttackRatio; }

	/// <summary>
	/// Forwards to the player state rather than storing the evaluator here.
	/// </summary>
	public virtual void AddEffect(IEffectEvaluator iWSBP) => _playerState.__n3d73c0c831c942c1996ca667(iWSBP);


	/// <summary>
	/// These read the owner's values each time they are called, so they follow changes on the
	/// owner, unlike the copied fields.
	/// </summary>
	public virtual float GetMinReach() => _playerOwner.SLOW_NPC_DOWN_RATIO.value;
	public virtual float GetMaxReach() => _playerOwner.SLOW_NPC_DOWN_SPEED_RATIO.value;
	public virtual float GetReachFalloff() => _playerOwner.SLOW_NPC_DOWN_TIME.value;
	public virtual int GetSkillLevel() => 0;
	/// <summary>
	/// The level comes from the owner's GetHitForce, and the owner itself serves as the combo chain
	/// for every attack built here.
	/// </summary>
	public override int GetLevel() => _playerOwner.GetHitForce();
	public override IComboChain GetNextCombo() => _playerOwner;

	/// <summary>
	/// Unlike BuildAttack, this carries zero damage, takes its element and weapon slots from
	/// DataLogicV2 lookups on _weaponID, and skips ApplyAttackModifiers.
	/// </summary>
	public virtual AttackData GetAttackInfo(IAttackerUnit atkTarget) => new AttackData(GetNextCombo(), 0, (atkTarget.GetPosition().x - _dynamicObjTransform.position.x < 0), false, 0, 0, DataLogicV2.GetElementGroup(_weaponID),
		DataLogicV2.GetElementIndex(_weaponID), DataLogicV2.GetWeaponTypeIndex(_weaponID), 2, 0, 1);
	public virtual float GetSkillPower() { return _weaponSlowRatio; }
	public virtual float GetSkillCost() { return _weaponSlowDownRatio; }
	public virtual float GetSkillCooldown() { return _weaponSlowTime; }
	public virtual float GetMoveSpeed() { return _fireRatio; }
	/// <summary>
	/// Scales the copied _fireDamageRatio by _attackValue.
	/// </summary>
	public virtual float GetTurnSpeed() { return _fireDamageRatio * _attackValue; }
	/// <summary>
	/// Combines the copied _fireTime with the owner's FIRE_BUFF_TIME_UP, which is read at call
	/// time.
	/// </summary>
	public virtual float GetAcceleration() { return _fireTime + _playerOwner.FIRE_BUFF_TIME_UP.value; }
	public virtual float GetRecoilX() { return _weakRatio; }
	public virtual float GetRecoilY() { return _weakDownRatio; }
	public virtual float GetRecoilRecovery() { return _weakTime; }
	public virtual float GetCurveStart() { return _fragileRatio; }
	public virtual float GetCurveEnd() { return _fragileDownRatio; }
	public virtual float GetCurveSpeed() { return _fragileTime; }

	public virtual float GetEnergy() { return _instantKillRatio; }

	public virtual float GetBlindChance() {return _deEliteRatio;}
	public virtual float GetMaxMoveSpeed() { return _thunderRatio; }
	public virtual float GetSprintSpeed() { return _thunderDamage; }

	/// <summary>
	/// Scales _killExplodeDamageRatio by _attackValue, the same factor GetTurnSpeed uses.
	/// </summary>
	public virtual float GetAttackPower() { return _killExplodeDamageRatio * _attackValue;}
	public virtual float GetDefensePower() { return _killExplodeRange; }

	public virtual float GetAttackRange() { return _antiShieldUp; }
	public virtual AttackData GetAttackData(IAttackerUnit atkTarget) { return GetAttackInfo(atkTarget); }

	public virtual float GetPositionX() { return _sheepRatio; }
	public virtual float GetPositionY() { return _sheepTime; }
	public virtual float GetDepth() { return _blindRatio; }
	public virtual float GetFlinchDuration() { return _blindTime; }


	/// <summary>
	/// Builds attacks the same way as BuildAttack, but uses the fixed copied damages _deWeakDamage
	/// and _deFragileDamage instead of a scaled input.
	/// </summary>
	public virtual AttackData GetFearAttack(IAttackerUnit atkTarget) => DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _deWeakDamage, (atkTarget.GetPosition().x - _dynamicObjTransform.position.x < 0), false, 0, 0, 0, 0, 15, 2, 0, 1));
	public virtual AttackData GetCharmAttack(IAttackerUnit atkTarget) => DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _deFragileDamage, (atkTarget.GetPosition().x - _dynamicObjTransform.position.x < 0), false, 0, 0, 0, 0, 15, 2, 0, 1));

	public virtual float GetRollDistance() { return _paralyzeRatio; }
	public virtual float GetRollDuration() { return _paralyzeLastTime; }
	/// <summary>
	/// Uses the same roll as IsInRange, with _paralyzeRatio as the base chance.
	/// </summary>
	public virtual bool CanRoll(float rand) {
		float localParalyzeRatio = _paralyzeRatio - rand;
		float randomValue = UnityEngine.Random.value;

		return randomValue <= localParalyzeRatio ? true : false;
	}
	public virtual float GetMaxLife() { return _lightFieldAddHp; }
	public virtual float GetCurrentLife() { return _lightFieldReduceDmg; }

	/// <summary>
	/// Returns the weapon ID passed to the constructor, which GetAttackInfo also uses for its
	/// element lookups.
	/// </summary>
	public override int GetDefaultID() {
		return _weaponID;
	}

	public virtual float GetRangeExplosionRatio() { return _rangeExplosionRatio; }
	public virtual float GetRangeExplosionRange() { return _rangeExplosionRange; }
	public virtual float GetRangeExplosionDmgRatio() { return _rangeExplosionDmgRatio; }

	/// <summary>
	/// Damage comes from the owner's ICE_EXPLOSION_DAMAGE at call time, and the result then passes
	/// through ApplyAttackModifiers.
	/// </summary>
	public virtual AttackData CreateAttack(IAttackerUnit atkTarget) {
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _playerOwner.ICE_EXPLOSION_DAMAGE.value,
			(atkTarget.GetPosition().x - _dynamicObjTransform.position.x < 0), false, 0, 0, 1, 2, 15, 2, 0, 1));
	}

	/// <summary>
	/// These return the integer and float black-fire values copied from the player state in the
	/// constructor.
	/// </summary>
	public virtual int GetLevelCount() { return _blackFireBuffNum; }
	public virtual int GetMaxLevel() { return _blackFireBuffMaxNum; }
	public virtual int GetXp() { return _blackFireExplodeBuffBaseNum; }
	public virtual float GetProgress() { return _blackFireExplodeDamage; }
	public virtual float GetDurability() { return _blackFireBuffAtkUpRatio; }
}
