using ICallable = Boo.Lang.ICallable;
using Combat;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BaseExplosion : BaseDynamicObject, IAttackSource, IAttackInfo, IDepthStats, Blinded, Charmable, Fearable, IMovementStats, IDamageCurve, ICooldownTimer, IDodgeRoll, IAimSource, IAttackFactory, IProjectileLauncher, IEnergySource, IUnitStats, IAttackBuilder, IPositionStats, IRangeStats, IEffectHost, ISpeedStats, IRecoilStats, ISkillStats
{
	/// <summary>
	/// The base receives x and z truncated to int, but the transform keeps the exact float position
	/// set below.
	/// </summary>
	public BaseExplosion(GameObject game_object, int p_depth, Vector3 p_vec3, BasicPlayer p_player, BasePlayerState p_player_state, List<int> p_interactive_type, float p_atk_val, float p_crt_rate, float p_atk_radius, float p_ret_max, float p_ret_min, float p_atk_mni_val, float p_atk_time, float p_trg_time, float p_atv_time, int p_atk_type, ICallable p_explor) : base(game_object, DynamicObjectData.ObjectIdEntry37, (int)p_vec3.x, (int)p_vec3.z, p_depth, false)
	{
		_activeTimeLeft = 0.3f;
		// World y is derived from depth: z times the field-of-view tangent. A point at z 10
		// therefore sits at height 10 × tangent, which keeps the sprite aligned with the tilted
		// camera.
		_dynamicObjTransform.position = new Vector3(p_vec3.x, p_vec3.z * LevelConstants.FieldOfViewTangent, p_vec3.z);
		_isToBeDestroyed = false;
		_playerOwner = p_player;
		_playerState = p_player_state;
		_interactiveType = p_interactive_type;
		// These values are copied once at construction, so later changes to the player state do
		// not reach this explosion. With a null state, every modifier keeps its default of 0 or
		// false.
		if (_playerState != null)
		{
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
		}
		_attackValue = p_atk_val;
		_criticalRate = p_crt_rate;
		_attackMinValue = p_atk_mni_val;
		_attackRadius = p_atk_radius;
		_retreatMax = p_ret_max;
		_retreatMin = p_ret_min;
		_attackType = p_atk_type;
		_attackTime = p_atk_time;
		_triggerTime = p_trg_time;
		_explorView = p_explor;
		// The view callback is invoked once with the final placed position; its return value is
		// not used.
		if (_explorView != null)
		{
			object call_ret = _explorView.Call(new object[] { _dynamicObjTransform.position });
		}
		_activeTimeLeft = p_atv_time;
	}
	
	protected override void UpdateView()
	{
	}
	
	protected override void UpdateState()
	{
		// All three timers drop by the same frame delta. Each action fires on the first frame its
		// timer reaches zero or below.
		_activeTimeLeft = _activeTimeLeft - Time.deltaTime;
		_attackTime = _attackTime - Time.deltaTime;
		_triggerTime = _triggerTime - Time.deltaTime;
		// _isAttacked makes the hit happen only once, even though _attackTime keeps going further
		// negative on later frames.
		if (_attackTime <= 0)
		{
			if (!_isAttacked)
			{
				ApplyAttackOnce();
				_isAttacked = true;
			}
		}
		if (_triggerTime <= 0 && !_triggered)
		{
			ApplyBlackHoleOnTrigger();
			_triggered = true;
		}
		// Written as "not greater than zero", so a NaN timer also ends the explosion. The attack
		// and trigger checks come first, so if all timers expire in the same frame, both still run
		// before the removal flag is set.
		if (!(_activeTimeLeft > 0))
		{
			OnActiveTimeExpired();
		}
	}
	
	protected virtual void OnActiveTimeExpired()
	{
		MarkForDestruction();
	}
	
	/// <summary>
	/// Stores the centre x at hit time, since GetAttackInfo measures knockback angles from it. It
	/// then rolls the critical flag for this hit and runs one tag-filtered interaction against
	/// targets of the owner's type.
	/// </summary>
	protected virtual void ApplyAttackOnce()
	{
		_originalX = _dynamicObjTransform.position.x;
		// Without a player state, the explosion is never critical.
		if (_playerState != null && _playerState.__n70c756aca20fa6fa9a13a080(_criticalRate))
		{
			_isCritical = true;
		}
		else
		{
			_isCritical = false;
		}
		List<IAttackerUnit> interactable_list = InteractiveManager.InteractAllByTags(this, EntityData.GetTargetTypes(_playerOwner.IsSpecialType()), _interactiveType.ToArray());
		bool is_npc = false;
		int i = 0;
		// is_npc becomes true if any BaseNPC is reached. The loop stops early at an NPC whose
		// value matches the owner's, so targets after that one are not examined.
		while (i < interactable_list.Count)
		{
			if (interactable_list[i] is BaseNPC)
			{
				is_npc = true;
			}
			if (interactable_list[i] is BaseNPC && _playerOwner.__n32d601c70a69e1bafea7da46() != null)
			{
				if ((interactable_list[i] as BaseNPC).__nf9535535516e208e35e9c0e7() == _playerOwner.__n32d601c70a69e1bafea7da46().__nf9535535516e208e35e9c0e7())
				{
					_playerOwner.__n4e354948009000152409650b();
					break;
				}
			}
			i++;
		}
		// The state call runs at most once per explosion, however many NPCs were in the list.
		if (is_npc)
		{
			if (_playerState != null)
			{
				_playerState.__n65d0cdc55364cc2d9439ebcf();
			}
		}
	}
	
	/// <summary>
	/// Each "black_hole" entry in the state's list spawns its own area at the truncated centre
	/// position, so duplicate entries spawn duplicate areas.
	/// </summary>
	public virtual void ApplyBlackHoleOnTrigger()
	{
		if (_playerState == null)
		{
			return;
		}
		foreach (string trigger_string in _playerState.__n421dd6c30feb9149b349ae67())
		{
			if (trigger_string == "black_hole")
			{
				BlackHoleArea black_hole_area = MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnBlackHoleArea((int)_dynamicObjTransform.position.x, (int)_dynamicObjTransform.position.z, _playerState.__n9eefa461c6e7babd740914c9(), _playerState.__n7f5465b4bea12e7c94f8ff2e(), _playerState.__n317c76914708afb1538c2d74(), _playerOwner);
			}
		}
	}
	
	/// <summary>
	/// Only sets a flag; IsMarkedForDestroy exposes it so the owning manager can remove the object.
	/// </summary>
	public virtual void MarkForDestruction()
	{
		_isToBeDestroyed = true;
	}
	
	public override bool IsMarkedForDestroy()
	{
		return _isToBeDestroyed;
	}
	
	public override void Tick()
	{
		base.Tick();
	}
	
	public override void Release()
	{
		base.Release();
	}
	
	/// <summary>
	/// Throws unless a subclass overrides it.
	/// </summary>
	public virtual void Explode()
	{
		throw new System.Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}
	
	/// <summary>
	/// Kill removes nothing immediately; it only marks the object, the same as expiry does.
	/// </summary>
	public override void Kill()
	{
		MarkForDestruction();
	}
	
	public virtual  float GetCooldown()
	{
		return _freezeTime;
	}
	
	public virtual  float GetRemaining()
	{
		return _freezeRatio;
	}
	
	public virtual  float GetHealRatio()
	{
		return _healRatio;
	}
	
	public virtual  float GetHealValue()
	{
		return _healValue;
	}
	
	/// <summary>
	/// Damage is the given value scaled by _ratioDamageRatio. The facing flag is true when the
	/// target lies left of the centre.
	/// </summary>
	public virtual  AttackData BuildAttack(float p_atk_val, IAttackerUnit p_atk_unit)
	{
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), p_atk_val * _ratioDamageRatio, p_atk_unit.GetPosition().x - _dynamicObjTransform.position.x < 0,
			false, 0, 0, 1, 6, 15, 2, 0, 1));
	}
	
	public virtual  float GetBuildTime()
	{
		return _ratioDamageRatio;
	}
	
	public virtual  float GetFireRate()
	{
		return _immobilizeTime;
	}
	
	public virtual  float GetProjectileSpeed()
	{
		return _immobilizeDamageRatio;
	}
	
	/// <summary>
	/// The chance is _immobilizeRatio minus the target's reduction, tested against Random.value in
	/// [0,1]. For example, 0.3 − 0.1 gives about a 20% chance. In PvP levels, p is further capped
	/// at PvPGeneralLogic.kre. A p at or below zero only passes if the roll is exactly 0 and p is
	/// 0.
	/// </summary>
	public virtual  bool CanLaunch(float monster_probability_reduce)
	{
		float p = _immobilizeRatio - monster_probability_reduce;
		float rand = UnityEngine.Random.value;
		if (MonoBasicLevel.levelManager.IsPvPLevel())
		{
			p = Mathf.Min(p, PvPGeneralLogic.kre);
		}
		return (((rand <= p) ? 1 : 0) != 0);
	}
	
	/// <summary>
	/// Same roll as CanLaunch, using _summonRatio, with no PvP cap.
	/// </summary>
	public virtual  bool IsInRange(float monster_probability_reduce)
	{
		float p = _summonRatio - monster_probability_reduce;
		float rand = UnityEngine.Random.value;
		return (((rand <= p) ? 1 : 0) != 0);
	}
	
	public virtual  bool IsActive()
	{
		return _summonAfterDead;
	}
	
	public virtual  float GetPower()
	{
		return _summonHPRatio;
	}
	
	public virtual  float GetDuration()
	{
		return _summonAttackRatio;
	}
	
	public virtual  void AddEffect(IEffectEvaluator p_motioninfluence)
	{
		if (_playerState != null)
		{
			_playerState.__n3d73c0c831c942c1996ca667(p_motioninfluence);
		}
	}
	
	public virtual  float GetMinReach()
	{
		return _playerOwner.SLOW_NPC_DOWN_RATIO.value;
	}
	
	public virtual  float GetMaxReach()
	{
		return _playerOwner.SLOW_NPC_DOWN_SPEED_RATIO.value;
	}
	
	public virtual  float GetReachFalloff()
	{
		return _playerOwner.SLOW_NPC_DOWN_TIME.value;
	}
	
	public virtual  int GetSkillLevel()
	{
		return 0;
	}
	
	public override  int GetLevel()
	{
		return _playerOwner.GetHitForce();
	}
	
	public override  IComboChain GetNextCombo()
	{
		return _playerOwner;
	}
	
	public virtual  float GetSkillPower()
	{
		return _weaponSlowRatio;
	}
	
	public virtual  float GetSkillCost()
	{
		return _weaponSlowDownRatio;
	}
	
	public virtual  float GetSkillCooldown()
	{
		return _weaponSlowTime;
	}
	
	public virtual  float GetMoveSpeed()
	{
		return _fireRatio;
	}
	
	/// <summary>
	/// Scales with this explosion's base attack value rather than returning a raw ratio.
	/// </summary>
	public virtual  float GetTurnSpeed()
	{
		return _fireDamageRatio * _attackValue;
	}
	
	public virtual  float GetAcceleration()
	{
		return _fireTime;
	}
	
	public virtual  float GetRecoilX()
	{
		return _weakRatio;
	}
	
	public virtual  float GetRecoilY()
	{
		return _weakDownRatio;
	}
	
	public virtual  float GetRecoilRecovery()
	{
		return _weakTime;
	}
	
	public virtual  float GetCurveStart()
	{
		return _fragileRatio;
	}
	
	public virtual  float GetCurveEnd()
	{
		return _fragileDownRatio;
	}
	
	public virtual  float GetCurveSpeed()
	{
		return _fragileTime;
	}
	
	public virtual  float GetEnergy()
	{
		return _instantKillRatio;
	}
	
	public virtual  float GetBlindChance()
	{
		return _deEliteRatio;
	}
	
	public virtual  float GetMaxMoveSpeed()
	{
		return _thunderRatio;
	}
	
	public virtual  float GetSprintSpeed()
	{
		return _thunderDamage;
	}
	
	/// <summary>
	/// Also multiplied by the base attack value; for example, a ratio of 0.5 and an attack of 200
	/// give 100.
	/// </summary>
	public virtual  float GetAttackPower()
	{
		return _killExplodeDamageRatio * _attackValue;
	}
	
	public virtual  float GetDefensePower()
	{
		return _killExplodeRange;
	}
	
	public virtual  float GetAttackRange()
	{
		return _antiShieldUp;
	}
	
	/// <summary>
	/// Forwards to GetAttackInfo, so it shares the distance falloff and critical handling.
	/// </summary>
	public virtual  AttackData GetAttackData(IAttackerUnit p_unit)
	{
		return GetAttackInfo(p_unit);
	}
	
	public virtual  float GetPositionX()
	{
		return _sheepRatio;
	}
	
	public virtual  float GetPositionY()
	{
		return _sheepTime;
	}
	
	public virtual  float GetDepth()
	{
		return _blindRatio;
	}
	
	public virtual  float GetFlinchDuration()
	{
		return _blindTime;
	}
	
	/// <summary>
	/// Fixed damage from _deWeakDamage, with no distance falloff or critical multiplier.
	/// </summary>
	public virtual  AttackData GetFearAttack(IAttackerUnit p_unit)
	{
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _deWeakDamage, p_unit.GetPosition().x - _dynamicObjTransform.position.x < 0,
			false, 0, 0, 0, 0, 15, 2, 0, 1));
	}
	
	public virtual  AttackData GetCharmAttack(IAttackerUnit p_unit)
	{
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _deFragileDamage, p_unit.GetPosition().x - _dynamicObjTransform.position.x < 0,
			false, 0, 0, 0, 0, 15, 2, 0, 1));
	}
	
	public virtual  float GetRollDistance()
	{
		return _paralyzeRatio;
	}
	
	public virtual  float GetRollDuration()
	{
		return _paralyzeLastTime;
	}
	
	/// <summary>
	/// Same probability test as IsInRange, using _paralyzeRatio.
	/// </summary>
	public virtual  bool CanRoll(float monster_probability_reduce)
	{
		float p = _paralyzeRatio - monster_probability_reduce;
		float rand = UnityEngine.Random.value;
		return (((rand <= p) ? 1 : 0) != 0);
	}
	
	public override  int GetReach()
	{
		return (int)_attackRadius;
	}
	
	/// <summary>
	/// Damage falls off linearly from _attackValue at the centre to _attackMinValue at the radius
	/// edge. Example: radius 100, target 25 away gives a ratio of 0.75; with attack 200 and minimum
	/// 40, the damage is 160 × 0.75 + 40 = 160.
	/// </summary>
	public virtual  AttackData GetAttackInfo(IAttackerUnit p_unit)
	{
		Vector3 p_target_pos = p_unit.GetPosition();
		float dx = p_target_pos.x - _dynamicObjTransform.position.x;
		float dz = p_target_pos.z - _dynamicObjTransform.position.z;
		float dr = Mathf.Sqrt(dx * dx + dz * dz);
		float distance_ratio = 1 - (dr / _attackRadius);
		// Targets beyond the radius clamp to a ratio of 0 and take the minimum value, never less.
		// A zero radius also ends at 0, because NaN or −infinity fails the comparison.
		distance_ratio = ((distance_ratio >= 0) ? distance_ratio : 0);
		float result_attack_val = (_attackValue - _attackMinValue) * distance_ratio + _attackMinValue;
		int critical_flag = 0;
		if (_isCritical)
		{
			// A critical hit multiplies by 2 plus the owner's bonus; a bonus of 0.5 gives a
			// multiplier of 2.5. The flag passed on is 2 for a critical hit and 1 otherwise.
			result_attack_val *= 2 + _playerOwner.CRITICAL_DAMAGE_UP.value;
			critical_flag = 2;
		}
		else
		{
			critical_flag = 1;
		}
		if (_playerState != null)
		{
			result_attack_val *= _playerState.__na7c8b8d447cd4c99415c906a();
		}
		// Knockback uses the same distance ratio, from _retreatMin at the edge to _retreatMax at
		// the centre. The angle is measured from _originalX, which is only set in ApplyAttackOnce,
		// so calls made before the hit measure from x 0.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), result_attack_val, p_unit.GetPosition().x - _dynamicObjTransform.position.x < 0, true
			, _retreatMin + (_retreatMax - _retreatMin) * distance_ratio, Mathf.Atan2(p_target_pos.z - _dynamicObjTransform.position.z, p_target_pos.x - _originalX), 1, (int)_attackType, 15, 2,
			0, critical_flag));
	}
	
	/// <summary>
	/// Damage comes from the owner's ICE_EXPLOSION_DAMAGE value at call time, not from the
	/// snapshot.
	/// </summary>
	public virtual  AttackData CreateAttack(IAttackerUnit p_unit)
	{
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _playerOwner.ICE_EXPLOSION_DAMAGE.value, p_unit.GetPosition().x - _dynamicObjTransform.position.x < 0,
			false, 0, 0, 1, 2, 15, 2, 0, 1));
	}
	
	protected bool _isToBeDestroyed;
	
	protected BasicPlayer _playerOwner;
	
	private float _attackRadius;
	
	protected float _attackValue;
	
	protected float _attackType;
	
	private float _retreatMax;
	
	private float _retreatMin;
	
	protected float _criticalRate;
	
	private float _attackMinValue;
	
	protected bool _isCritical;
	
	/// <summary>
	/// Centre x captured when the hit fires; GetAttackInfo uses it for the knockback angle.
	/// </summary>
	private float _originalX;
	
	protected float _activeRatio;
	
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
	
	/// <summary>
	/// Seconds until the explosion marks itself for destruction.
	/// </summary>
	protected float _activeTimeLeft;
	
	/// <summary>
	/// Seconds until the single area hit; _isAttacked records that it has happened.
	/// </summary>
	protected float _attackTime;
	
	protected bool _isAttacked;
	
	/// <summary>
	/// Seconds until the black-hole check; _triggered keeps it to one run.
	/// </summary>
	protected float _triggerTime;
	
	protected bool _triggered;
	
	/// <summary>
	/// Callback that receives the spawn position once, from the constructor.
	/// </summary>
	protected ICallable _explorView;
}
