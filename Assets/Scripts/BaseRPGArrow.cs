/*
 * A player-fired rocket that moves along x on each state update and explodes on its first frontal
 * hit, or on its first update when flagged to explode immediately. At the explosion it rolls one
 * critical result for the blast and checks the weapon's name. The blackhole names hand damage to a
 * spawned explosion object. Every other name damages all tagged units in range, shows a particle
 * effect and may send a blast wave. Every explosion then shakes the camera, plays the sound,
 * spawns the player state's area effects and marks the rocket for removal. The many interface
 * getters hand the values copied at the shot to the units that are hit, and GetAttackInfo turns
 * distance into falloff damage and knockback.
 */
using UnityEngine;
using UnityScript.Lang;
using Combat;

[System.Serializable]
public class BaseRPGArrow : BaseDynamicObject, IAttackSource, IAttackInfo, IDurabilitySource, ILevelStats, IDepthStats, Blinded, Charmable, Fearable, IMovementStats, IDamageCurve, ICooldownTimer, IDodgeRoll, IAimSource, IAttackFactory, IProjectileLauncher, IEnergySource, IUnitStats, IAttackBuilder, IPositionStats, IRangeStats, IEffectHost, ISpeedStats, IRecoilStats, ISkillStats
{
	/// <summary>
	/// Set only by MarkToDestroy and reported by IsMarkedForDestroy; nothing clears it, so a marked
	/// rocket stays marked.
	/// </summary>
	protected bool _isToBeDestroyed = false;

	/// <summary>
	/// Units per second along x. The sign is the direction: a positive value mirrors the model, and
	/// a negative value makes SpawnBlastWave send its wave leftward.
	/// </summary>
	protected float _speedX = 0;

	protected float _distanceX = 0;

	/// <summary>
	/// Damage at the centre of the blast. GetAttackInfo blends it down toward _attackMinValue at
	/// the edge of _attackRadius, and two getters scale their results by it.
	/// </summary>
	protected float _attackValue = 0;

	protected float _attackMinValue = 0;

	/// <summary>
	/// Divisor in the distance falloff of GetAttackInfo; GetReach hands it out truncated to an int.
	/// </summary>
	protected float _attackRadius = 0;

	/// <summary>
	/// Knockback range: a target at the centre gets _retreatMax and a target at or beyond the
	/// radius gets _retreatMin.
	/// </summary>
	protected float _retreatMax = 0;

	protected float _retreatMin = 0;

	protected bool _explodeImmediate = false;

	protected AudioSource _explodeSound = null;

	protected BasicPlayer _playerOwner = null;

	protected int _weaponID = 0;

	/// <summary>
	/// Despite the name, UpdateState overwrites it each frame with the current x, so the knockback
	/// angle in GetAttackInfo is measured from where the rocket is now.
	/// </summary>
	protected float _originalX = 0;

	[System.NonSerialized]
	public static float ShakeStrengthX;

	[System.NonSerialized]
	public static float ShakeStrengthY;

	protected BasePlayerState _playerState = null;

	/// <summary>
	/// Tag list used to pick which units the explosion touches; the blackhole path passes a fresh
	/// copy of it to the spawned explosion.
	/// </summary>
	protected System.Collections.Generic.List<int> _interactiveType = null;

	protected float _penetrateRatio = 0;

	protected float _freezeRatio = 0;

	protected float _freezeTime = 0;

	protected float _healRatio = 0;

	protected float _healValue = 0;

	protected float _wideFireDamage = 0;

	protected float _wideFireTime = 0;

	protected float _wideFireRange = 0;

	protected float _ratioDamageRatio = 0;

	protected float _immobilizeRatio = 0;

	protected float _immobilizeDamageRatio = 0;

	protected float _immobilizeTime = 0;

	protected float _summonRatio = 0;

	protected float _summonHPRatio = 0;

	protected float _summonAttackRatio = 0;

	protected bool _summonAfterDead = false;

	protected float _antiShieldUp = 0;

	protected float _fireRatio = 0;

	protected float _fireDamageRatio = 0;

	protected float _fireTime = 0;

	protected float _weaponSlowRatio = 0;

	protected float _weaponSlowDownRatio = 0;

	protected float _weaponSlowTime = 0;

	protected float _weakRatio = 0;

	protected float _weakDownRatio = 0;

	protected float _weakTime = 0;

	protected float _fragileRatio = 0;

	protected float _fragileDownRatio = 0;

	protected float _fragileTime = 0;

	protected float _blindRatio = 0;

	protected float _blindTime = 0;

	protected float _sheepRatio = 0;

	protected float _sheepTime = 0;

	protected float _deEliteRatio = 0;

	protected float _thunderRatio = 0;

	protected float _thunderDamage = 0;

	protected float _instantKillRatio = 0;

	protected float _killExplodeDamageRatio = 0;

	protected float _killExplodeRange = 0;

	protected float _deWeakDamage = 0;

	protected float _deFragileDamage = 0;

	protected float _paralyzeRatio = 0;

	protected float _paralyzeLastTime = 0;

	protected int _blackFireBuffNum = 0;

	protected int _blackFireBuffMaxNum = 0;

	protected int _blackFireExplodeBuffBaseNum = 0;

	protected float _blackFireExplodeDamage = 0;

	protected float _blackFireBuffAtkUpRatio = 0;

	protected float _criticalRate = 0;

	/// <summary>
	/// Rolled once per explosion in UpdateState and read by GetAttackInfo for every target, so all
	/// units hit by one blast share the same critical result.
	/// </summary>
	protected bool _isCritical = false;

	/// <summary>
	/// Zero disables the blast wave; the check in UpdateState requires a value above zero.
	/// </summary>
	protected float _blastWaveDamage = 0;

	[System.NonSerialized]
	protected static int BaseObjectId = DynamicObjectData.ObjectIdEntry04;

	/// <summary>
	/// The player's rocket: it flies straight at its speed and bursts on the first enemy it meets
	/// (at once when explodeImmediate), hurting everything in its radius. A rocket allowed a blast
	/// wave may send one, as strong as the owner's blast wave share of blastWaveBaseDamage.
	/// Skill values are snapshots of the player state taken at the shot.
	/// </summary>
	public BaseRPGArrow(GameObject prefab, Vector3 position, int runtimeID, float speedX, float attackValue, float criticalRate, float attackRadius, float retreatMax, float retreatMin, float attackMinValue, bool explodeImmediate, BasicPlayer playerOwner, int weaponID, BasePlayerState playerState, bool canBlastWave, float blastWaveBaseDamage)
		: base(prefab, BaseObjectId, (int)position.x, (int)position.z, runtimeID, false)
	{
		// The base constructor gets x and z truncated to ints; setting the transform here restores
		// the exact float position, including y.
		_dynamicObjTransform.position = position;
		_speedX = speedX;
		_attackValue = attackValue;
		_criticalRate = criticalRate;
		_attackRadius = attackRadius;
		_retreatMax = retreatMax;
		_retreatMin = retreatMin;
		_attackMinValue = attackMinValue;
		_explodeImmediate = explodeImmediate;
		_playerOwner = playerOwner;
		_weaponID = weaponID;
		// Seeds the x that GetAttackInfo uses for the knockback angle, in case the rocket explodes
		// before UpdateState has refreshed it.
		_originalX = position.x;
		// Example: base 100 with an owner ratio of 0.3 gives 30. When canBlastWave is false the
		// value is 0, which turns the blast wave off.
		_blastWaveDamage = canBlastWave ? blastWaveBaseDamage * playerOwner.RPG_BLASTWAVE_DAMAGE_RATIO.value : 0;
		// The model faces left; a rightward rocket is mirrored.
		if (!(speedX <= 0))
		{
			Vector3 localScale = _dynamicObjTransform.localScale;
			localScale.x = -localScale.x;
			_dynamicObjTransform.localScale = localScale;
		}
		// Each rocket creates its own sound object; Release destroys it after the clip length so
		// that it is not left in the scene.
		_explodeSound = (GameObject.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.RpgExplodeSound) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource;
		_explodeSound.loop = false;

		_playerState = playerState;
		// The values from here on come from the player state at the moment of the shot.
		// ApplyWeaponEffects, by contrast, reads the player state again at the explosion.
		_interactiveType = _playerState.__n0ce3940bebf2b22a5d2108ec();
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
		_blackFireBuffNum = _playerState.__nca358758f6d27e6cf4527293();
		_blackFireBuffMaxNum = _playerState.__nd06f5aa956644f69c80b9236();
		_blackFireExplodeBuffBaseNum = _playerState.__n48a107005a3501ec9657e995();
		_blackFireExplodeDamage = _playerState.__n9cf3dfc3c7e7762c2089883a();
		_blackFireBuffAtkUpRatio = _playerState.__nb8bb74ad7ace7895f89696e6();
	}

	protected override void UpdateView()
	{
	}

	protected override void UpdateState()
	{
		// While the level manager reports the action state the explosion sound is held paused.
		// Once it leaves that state, a sound that has started (a nonzero time) is played again
		// unless sound is muted.
		if (MonoBasicLevel.levelManager.IsInActionState())
		{
			if (_explodeSound.isPlaying)
			{
				_explodeSound.Pause();
			}
		}
		else if (_explodeSound.time != 0)
		{
			if (!AudioGeneralLogicV2.IsSoundMuted())
			{
				_explodeSound.Play();
			}
		}
		// The per-frame step is speed times frame time: at -20 units per second and 0.05 s the
		// rocket moves 1 unit left.
		_distanceX += _speedX * Time.deltaTime;
		_dynamicObjTransform.position = new Vector3(_dynamicObjTransform.position.x + _speedX * Time.deltaTime, _dynamicObjTransform.position.y, _dynamicObjTransform.position.z);
		_originalX = _dynamicObjTransform.position.x;
		// CheckCollision is evaluated first, so even a rocket flagged to explode immediately is
		// snapped next to any target it is touching.
		if (CheckCollision() || _explodeImmediate)
		{
			// The critical roll must come before any damage is dealt, because GetAttackInfo reads
			// _isCritical for each target.
			if (_playerState.__n70c756aca20fa6fa9a13a080(_criticalRate))
			{
				_isCritical = true;
			}
			else
			{
				_isCritical = false;
			}
			// The weapon id is mapped to a name, and the name picks the explosion style here and
			// the particle effect in SpawnArrowEffect.
			string text = WeaponGeneralLogicV2.kxm[_weaponID];
			bool flag = true;
			string text2 = text;
			int i;
			// Blackhole rockets deal no direct damage here; they spawn an explosion object that
			// receives the rocket's damage, radius, knockback and tag values.
			if (text2 == "rpg_arrow_blackhole_1" || text2 == "rpg_arrow_blackhole_2")
			{
				flag = false;
				System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
				list.AddRange(_interactiveType.ToArray());
				BaseExplosion blackHole = MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnBaseExplosion(_dynamicObjTransform.position, _playerOwner, _playerState, list, _attackValue, _criticalRate, _attackRadius, _retreatMax, _retreatMin, _attackMinValue, DynamicObjectData.ThresholdA, DynamicObjectData.ThresholdB, DynamicObjectData.ThresholdC, 5, new CompilerGenerated.ParticleCallback(((ShurikenParticleManager)MonoBasicLevel.levelManager.GetShurikenParticleManager()).SpawnElevated));
			}
			if (flag)
			{
				// Applies this rocket's attack to every unit found for the owner's target types
				// and the tag list.
				System.Collections.Generic.List<IAttackerUnit> list2 = InteractiveManager.InteractAllByTags(this, EntityData.GetTargetTypes(_playerOwner.IsSpecialType()), _interactiveType.ToArray());
				bool flag2 = false;
				// Flags when any NPC was hit. It stops early at the first NPC whose hit force
				// equals that of the unit returned by the owner's __n32d601c70a69e1bafea7da46 and
				// calls the owner's __n4e354948009000152409650b once. That NPC has already set the
				// flag, so the early stop never hides a hit.
				for (i = 0; i < list2.Count; i++)
				{
					if (list2[i] is BaseNPC)
					{
						flag2 = true;
					}
					if (list2[i] is BaseNPC && _playerOwner.__n32d601c70a69e1bafea7da46() != null && (list2[i] as BaseNPC).GetHitForce() == _playerOwner.__n32d601c70a69e1bafea7da46().GetHitForce())
					{
						_playerOwner.__n4e354948009000152409650b();
						break;
					}
				}
				// The player state call runs once per explosion, no matter how many NPCs were hit.
				if (flag2)
				{
					_playerState.__n65d0cdc55364cc2d9439ebcf();
				}
				SpawnArrowEffect();
				// Needs a positive wave damage and Random.value below the owner's chance. With a
				// chance of 0.25, about one explosion in four sends a wave, and a chance of 0
				// never does.
				if (!(_blastWaveDamage <= 0) && !(Random.value >= _playerOwner.RPG_BLASTWAVE_CHANCE.value))
				{
					SpawnBlastWave();
				}
			}
			// Runs for every explosion, including blackhole rockets, and before the rocket is
			// marked for removal.
			MonoBasicLevel.levelManager.GetMainCamera().Shake(ShakeStrengthX, ShakeStrengthY);
			if (!AudioGeneralLogicV2.IsSoundMuted())
			{
				_explodeSound.Play();
			}
			// Spawns the area effects the player state lists at the explosion point, then flags
			// the rocket so its owner can remove it.
			ApplyWeaponEffects();
			MarkToDestroy();
		}
	}

	public virtual void SpawnBlastWave()
	{
		// The position is truncated to ints, and the last argument is true when the rocket flies
		// leftward, so the wave keeps the rocket's direction.
		BlastWave blastWave = MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnBlastWave(_playerOwner, _playerState, (int)_dynamicObjTransform.position.x, (int)_dynamicObjTransform.position.z, 0.5f, _blastWaveDamage, _speedX < 0);
	}

	public virtual void ApplyWeaponEffects()
	{
		// Each listed name spawns its area at the truncated explosion position. Names not matched
		// below are ignored, and a name listed twice spawns twice.
		string[] array = _playerState.__n421dd6c30feb9149b349ae67();
		for (int i = 0; i < array.Length; i++)
		{
			string text = array[i];
			if (text == "wide_fire")
			{
				MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnFireArea((int)_dynamicObjTransform.position.x, (int)_dynamicObjTransform.position.z, _playerState.__na8d5dd63fba471ebcb1f3e8f(), _playerState.__n2d8a2f07b3508ed650e91220(), _playerState.__na7f9045547466ec8dd4ae6db(), _playerOwner);
			}
			else if (text == "area_hp_regen")
			{
				HPArea hPArea = MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateHPArea((int)_dynamicObjTransform.position.x, (int)_dynamicObjTransform.position.z, _playerState.__nab34c342b3b99152861b162b(), _playerState.__n91f2c23bfd965fd6fbf8c7b3(), _playerState.__n0c5490ca2f6d61c2d410e790(), _playerOwner);
			}
			else if (text == "area_stimulate")
			{
				MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnStimulateArea((int)_dynamicObjTransform.position.x, (int)_dynamicObjTransform.position.z, _playerState.__nb4cc09a903fa62a167ff8ad0(), _playerState.__n5ea6d85d0fbe5fe428c0ac09(), _playerState.__n14c85afd45ee6028313acea4(), _playerOwner);
			}
			else if (text == "cluster_bomb")
			{
				// The cluster bombs get their own critical roll, separate from the _isCritical
				// roll that the blast damage uses.
				MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnClusterBombs((int)_dynamicObjTransform.position.x, (int)_dynamicObjTransform.position.z, _playerState.__n92eba72bd612cf1d4846597b(), _playerState.__nc3cc23dd4a7202e19f344b6a(), _playerState.__n70c756aca20fa6fa9a13a080(_criticalRate), _playerOwner);
			}
		}
	}

	public virtual void MarkToDestroy()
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

	protected virtual bool CheckCollision()
	{
		// Looks for the first unit in front of the rocket that matches the owner's target types.
		IAttackerUnit target = CollisionManager.FindFirstHit(this, EntityData.GetTargetTypes(_playerOwner.IsSpecialType()), CollisionManager.FrontCheck);
		if (target != null)
		{
			// Snaps the rocket to one unit short of the target on the side it came from. Example:
			// rocket at x 10.6 and target at x 12 puts the rocket at 11, so the blast centre and
			// effect sit beside the target.
			if (_dynamicObjTransform.position.x < target.GetPosition().x)
			{
				_dynamicObjTransform.position = new Vector3(target.GetPosition().x - 1, _dynamicObjTransform.position.y, _dynamicObjTransform.position.z);
			}
			else
			{
				_dynamicObjTransform.position = new Vector3(target.GetPosition().x + 1, _dynamicObjTransform.position.y, _dynamicObjTransform.position.z);
			}
			return true;
		}
		return false;
	}

	public override void Release()
	{
		// The destruction is delayed by the clip length so that an explosion sound that has just
		// started can finish after the rocket is released.
		Object.Destroy(_explodeSound.gameObject, _explodeSound.clip.length);
		base.Release();
	}

	public override void Kill()
	{
		// Kill shows the explosion effect and sound and flags the rocket, but deals no damage,
		// rolls no critical, sends no blast wave, spawns no areas and does not shake the camera.
		SpawnArrowEffect();
		if (!AudioGeneralLogicV2.IsSoundMuted())
		{
			_explodeSound.Play();
		}
		MarkToDestroy();
	}

	public override int GetRadius()
	{
		return DynamicObjectData.NearRange;
	}

	public override float GetHeightValue()
	{
		return 1;
	}

	public override IComboChain GetNextCombo()
	{
		// Attacks built by this rocket name the owning player as their source.
		return _playerOwner;
	}

	/// <summary>
	/// Like most of the getters below, this returns a value copied in the constructor and does not
	/// read the player state again.
	/// </summary>
	public virtual float GetCooldown()
	{
		return _freezeTime;
	}

	public virtual float GetRemaining()
	{
		return _freezeRatio;
	}

	public virtual float GetHealRatio()
	{
		return _healRatio;
	}

	public virtual float GetHealValue()
	{
		return _healValue;
	}

	public virtual AttackData BuildAttack(float a, IAttackerUnit b)
	{
		// Damage is a scaled by the copied ratio: a = 200 with a ratio of 0.1 gives 20 before
		// ApplyWeaponEffects-style modifiers are applied by DataLogicV2. The direction flag is
		// true when the target lies left of the rocket.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), a * _ratioDamageRatio, b.GetPosition().x - _dynamicObjTransform.position.x < 0, false, 0, 0, 1, 6, 15, 2, 0, 1));
	}

	public virtual float GetBuildTime()
	{
		return _ratioDamageRatio;
	}

	public virtual float GetFireRate()
	{
		return _immobilizeTime;
	}

	public virtual float GetProjectileSpeed()
	{
		return _immobilizeDamageRatio;
	}

	public virtual bool CanLaunch(float a)
	{
		// Succeeds when a roll in [0,1] is not above _immobilizeRatio minus a. A ratio of 0.3 with
		// a = 0.1 succeeds about 20% of the time, and a negative difference never succeeds.
		float num = _immobilizeRatio - a;
		float value = Random.value;
		return !(value > num);
	}

	public virtual bool IsInRange(float a)
	{
		// Same roll as CanLaunch, using _summonRatio: a ratio of 0.5 with a = 0 succeeds about
		// half the time.
		float num = _summonRatio - a;
		float value = Random.value;
		return !(value > num);
	}

	public virtual bool IsActive()
	{
		return _summonAfterDead;
	}

	public virtual float GetPower()
	{
		return _summonHPRatio;
	}

	public virtual float GetDuration()
	{
		return _summonAttackRatio;
	}

	public virtual void AddEffect(IEffectEvaluator a)
	{
		// Forwards the evaluator to the player state; the rocket keeps no copy of it.
		_playerState.__n3d73c0c831c942c1996ca667(a);
	}

	public virtual float GetMinReach()
	{
		// Unlike the copied fields, these three read the owner's current values at call time.
		return _playerOwner.SLOW_NPC_DOWN_RATIO.value;
	}

	public virtual float GetMaxReach()
	{
		return _playerOwner.SLOW_NPC_DOWN_SPEED_RATIO.value;
	}

	public virtual float GetReachFalloff()
	{
		return _playerOwner.SLOW_NPC_DOWN_TIME.value;
	}

	public virtual int GetSkillLevel()
	{
		return 0;
	}

	public override int GetLevel()
	{
		// The level reported is the owner's hit force, read at call time.
		return _playerOwner.GetHitForce();
	}

	public virtual float GetSkillPower()
	{
		return _weaponSlowRatio;
	}

	public virtual float GetSkillCost()
	{
		return _weaponSlowDownRatio;
	}

	public virtual float GetSkillCooldown()
	{
		return _weaponSlowTime;
	}

	public virtual float GetMoveSpeed()
	{
		return _fireRatio;
	}

	public virtual float GetTurnSpeed()
	{
		// Scaled by the attack value: a ratio of 0.5 on an attack value of 200 gives 100.
		return _fireDamageRatio * _attackValue;
	}

	public virtual float GetAcceleration()
	{
		// The copied time plus the owner's current bonus, so a bonus gained after the shot still
		// counts.
		return _fireTime + _playerOwner.FIRE_BUFF_TIME_UP.value;
	}

	public virtual float GetRecoilX()
	{
		return _weakRatio;
	}

	public virtual float GetRecoilY()
	{
		return _weakDownRatio;
	}

	public virtual float GetRecoilRecovery()
	{
		return _weakTime;
	}

	public virtual float GetCurveStart()
	{
		return _fragileRatio;
	}

	public virtual float GetCurveEnd()
	{
		return _fragileDownRatio;
	}

	public virtual float GetCurveSpeed()
	{
		return _fragileTime;
	}

	public virtual float GetEnergy()
	{
		return _instantKillRatio;
	}

	public virtual float GetBlindChance()
	{
		return _deEliteRatio;
	}

	public virtual float GetMaxMoveSpeed()
	{
		return _thunderRatio;
	}

	public virtual float GetSprintSpeed()
	{
		return _thunderDamage;
	}

	public virtual float GetAttackPower()
	{
		// Scaled like GetTurnSpeed: a ratio of 1.5 on an attack value of 200 gives 300.
		return _killExplodeDamageRatio * _attackValue;
	}

	public virtual float GetDefensePower()
	{
		return _killExplodeRange;
	}

	public virtual float GetAttackRange()
	{
		return _antiShieldUp;
	}

	public virtual AttackData GetAttackData(IAttackerUnit a)
	{
		// Returns the same distance-based attack as GetAttackInfo.
		return GetAttackInfo(a);
	}

	public virtual float GetPositionX()
	{
		return _sheepRatio;
	}

	public virtual float GetPositionY()
	{
		return _sheepTime;
	}

	public virtual float GetDepth()
	{
		return _blindRatio;
	}

	public virtual float GetFlinchDuration()
	{
		return _blindTime;
	}

	public virtual AttackData GetFearAttack(IAttackerUnit a)
	{
		// A fixed damage from the copied value, with no distance falloff and no critical.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _deWeakDamage, a.GetPosition().x - _dynamicObjTransform.position.x < 0, false, 0, 0, 0, 0, 15, 2, 0, 1));
	}

	public virtual AttackData GetCharmAttack(IAttackerUnit a)
	{
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _deFragileDamage, a.GetPosition().x - _dynamicObjTransform.position.x < 0, false, 0, 0, 0, 0, 15, 2, 0, 1));
	}

	public virtual float GetRollDistance()
	{
		return _paralyzeRatio;
	}

	public virtual float GetRollDuration()
	{
		return _paralyzeLastTime;
	}

	public virtual bool CanRoll(float a)
	{
		// Same roll as CanLaunch, using _paralyzeRatio.
		float num = _paralyzeRatio - a;
		float value = Random.value;
		return !(value > num);
	}

	public virtual AttackData CreateAttack(IAttackerUnit a)
	{
		// The damage is read from the owner's current value rather than from a copy.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _playerOwner.ICE_EXPLOSION_DAMAGE.value, a.GetPosition().x - _dynamicObjTransform.position.x < 0, false, 0, 0, 1, 2, 15, 2, 0, 1));
	}

	public virtual int GetLevelCount()
	{
		return _blackFireBuffNum;
	}

	public virtual int GetMaxLevel()
	{
		return _blackFireBuffMaxNum;
	}

	public virtual int GetXp()
	{
		return _blackFireExplodeBuffBaseNum;
	}

	public virtual float GetProgress()
	{
		return _blackFireExplodeDamage;
	}

	public virtual float GetDurability()
	{
		return _blackFireBuffAtkUpRatio;
	}

	public override int GetDefaultID()
	{
		return _weaponID;
	}

	public virtual void SpawnArrowEffect()
	{
		Vector3 vector = _dynamicObjTransform.position;
		// Unless the base class's _forceZY is set, the effect height is derived from depth so it
		// matches the camera's view angle.
		if (!_forceZY)
		{
			vector.y = vector.z * LevelConstants.FieldOfViewTangent;
		}
		string text = WeaponGeneralLogicV2.kxm[_weaponID];
		// Plain, cluster and battery names share one effect and summon names another. Blackhole
		// names show nothing here, and any other name throws, so a new weapon name must be added
		// here or its explosion and Kill will fail.
		if (text == "rpg_arrow_1" || text == "rpg_arrow_2" || text == "rpg_arrow_3" || text == "rpg_arrow_4" || text == "rpg_arrow_5" || text == "rpg_arrow_6" || text == "rpg_arrow_7" || text == "rpg_arrow_8" || text == "rpg_arrow_9" || text == "rpg_arrow_10" || text == "rpg_arrow_11" || text == "rpg_arrow_12" || text == "rpg_arrow_13" || text == "rpg_arrow_14" || text == "rpg_arrow_15" || text == "rpg_arrow_16" || text == "rpg_arrow_17" || text == "rpg_arrow_18" || text == "rpg_arrow_19" || text == "rpg_arrow_20" || text == "rpg_arrow_cluster_1" || text == "rpg_arrow_cluster_2" || text == "place_rpg_battery_1" || text == "place_rpg_battery_2")
		{
			MonoBasicLevel.levelManager.GetParticleManager().AddPlayerExplodeEffect(vector);
		}
		else if (text == "rpg_arrow_summon_1" || text == "rpg_arrow_summon_2")
		{
			MonoBasicLevel.levelManager.GetParticleManager().AddPlayerExplodeEffect03(vector);
		}
		else if (!(text == "rpg_arrow_blackhole_1" || text == "rpg_arrow_blackhole_2"))
		{
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}

	public override int GetReach()
	{
		// Truncates the radius, so a radius of 2.9 reports 2.
		return (int)_attackRadius;
	}

	public virtual AttackData GetAttackInfo(IAttackerUnit target)
	{
		Vector3 vector = target.GetPosition();
		// Distance is measured on the ground plane from x and z only; height does not count.
		float num = vector.x - _dynamicObjTransform.position.x;
		float num2 = vector.z - _dynamicObjTransform.position.z;
		float num3 = Mathf.Sqrt(num * num + num2 * num2);
		// Falloff factor: 1 at the centre, falling linearly to 0 at the radius, and clamped at 0
		// beyond it.
		float num4 = 1 - num3 / _attackRadius;
		num4 = ((num4 >= 0) ? num4 : 0);
		// Example: attack 100, minimum 20, radius 5 and distance 2 give a factor of 0.6 and damage
		// 20 + 80 × 0.6 = 68. A target outside the radius gets 20.
		float num5 = (_attackValue - _attackMinValue) * num4 + _attackMinValue;
		int num6;
		if (_isCritical)
		{
			// A critical multiplies by 2 plus the owner's current bonus: 68 with a bonus of 0.5
			// becomes 170. The last AttackData argument is then 2 instead of 1.
			num5 *= 2 + _playerOwner.CRITICAL_DAMAGE_UP.value;
			num6 = 2;
		}
		else
		{
			num6 = 1;
		}
		// The result is scaled once more by a multiplier read from the player state at hit time.
		num5 *= _playerState.__na7c8b8d447cd4c99415c906a();
		// Knockback uses the same falloff factor as the damage, from _retreatMax at the centre
		// down to _retreatMin at the edge. Its angle runs from the rocket's current x to the
		// target in the x–z plane.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), num5, target.GetPosition().x - _dynamicObjTransform.position.x < 0, true, _retreatMin + (_retreatMax - _retreatMin) * num4, Mathf.Atan2(vector.z - _dynamicObjTransform.position.z, vector.x - _originalX), DataLogicV2.GetElementGroup(_weaponID), DataLogicV2.GetElementIndex(_weaponID), DataLogicV2.GetWeaponTypeIndex(_weaponID), 2, 0, num6));
	}
}
