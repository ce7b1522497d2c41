/*
 * Two thrown weapons share one pattern: they fly as a BaseThrower, act when they land, and are
 * removed through MarkToDestroy. Thrower_Battery_C plants a field device that fires field pulses
 * once per second while its fuse counts down, then explodes. Thrower_Grenade explodes on landing
 * with visuals chosen by item name, or spawns a blackhole explosion or an arc of ice barriers, and
 * can also strike a target directly in flight. Both work out per-target damage and knockback in
 * GetAttackInfo from a linear falloff over x–z distance, using a critical flag rolled once at
 * detonation.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Combat;

/// <summary>
/// Planted field device. UpdateState does nothing of its own until OnLanded sets _plantReady; after
/// that it drives the fuse and the pulse timer, and Explode ends the object.
/// </summary>
[Serializable]
public class Thrower_Battery_C : BaseThrower , IAttackInfo , IResettable
{
	//ゲームバランスにかかわる値===============================================
	protected float CAMERA_SHAKE_TIME = 0.2f;
	protected float CAMERA_SHAKE_RANGE = 300;
	/// <summary>
	/// Object type id handed to the base constructor; every Thrower_Battery_C uses the same one.
	/// </summary>
	private static int _weaponType = DynamicObjectData.ObjectIdEntry25; 
	private static float DIRECT_CHARGE_ANGLE;
	private static float EFFECT_TIME = 1f;
	/// <summary>
	/// Reach used by GetReach while _isAttack is false, so field pulses search a 350-unit area
	/// rather than the blast radius.
	/// </summary>
	private static float SLIP_EMITTER_COIN = 350;
	/// <summary>
	/// Filled in by the constructor from its arguments and read later by GetAttackInfo and
	/// GetReach.
	/// </summary>
	protected static float MaxDamage;
	protected static float MinDamage;
	protected static float AttackRadius;
	protected static float MinRetreatDistance;
	protected static float MaxRetreatDistance;
	protected static float CriticalRate;
	protected static float ShadowScale = 0.8f;
	/// <summary>
	/// Tags for curse pulses; AttackTimingProcess picks one of these four at random on each pulse.
	/// </summary>
	protected static int[] CurseFieldIds = new int[]
	{
		InteractiveManager.Tag16 ,
		InteractiveManager.Tag17 ,
		InteractiveManager.Tag18 ,		
		InteractiveManager.Tag15 ,
	};
	//========================================================================
	
	private bool _plantReady = false;
	/// <summary>
	/// Remaining fuse in seconds; it only counts down after planting.
	/// </summary>
	private float _countDownTime;
	/// <summary>
	/// Fuse length; the 3 s default is replaced by lifeTime in the constructor.
	/// </summary>
	private float _countDownTimeTotal = 3f;
	/// <summary>
	/// Seconds left until the next field pulse; reset to EFFECT_TIME after each pulse.
	/// </summary>
	private float _effectTimeLeft;
	
	/// <summary>
	/// True while the explosion is resolving, false during field pulses; it selects which reach
	/// GetReach reports.
	/// </summary>
	private bool _isAttack = false;
	/// <summary>
	/// Rolled once per Explode, so every target hit by one explosion shares the same critical
	/// result.
	/// </summary>
	private bool _isCritical = false;
	
	protected Transform _fieldAreaTranform;
	protected AudioSource _appearSound;
	
	/// <summary>
	/// Set at construction when the owner's turret damage bonus is positive; it makes UpdateState
	/// attach the attack-up particle once the device is planted.
	/// </summary>
	private bool _turretAttackUp = false;
	/// <summary>
	/// Stays null until the first planted update with _turretAttackUp; the null check there keeps
	/// it from being created more than once.
	/// </summary>
	private GameObject _attackUpParticleView;

	/// <summary>
	/// The field device: planted where it lands, it keeps its field up for lifeTime seconds and
	/// then explodes, hurting enemies within the radius from maxDamage at the centre down to
	/// minDamage at the edge.
	/// </summary>
	public Thrower_Battery_C (GameObject monoRef, int runtimeID, Vector3 pos, bool inverted, Vector2 speedX, Vector2 speedY, Vector2 speedZ, int rotateAngleSpeed, int hitGroundNum, BasicPlayer basicPlayer, float lifeTime, float maxDamage, float minDamage, float attackRadius, float minRetreatDistance, float maxRetreatDistance, float criticalRate, int weaponID, BasePlayerState playerState)
		: base(monoRef, _weaponType, runtimeID, pos, inverted, speedX, speedY, speedZ, rotateAngleSpeed, hitGroundNum, basicPlayer, true, -1, ShadowScale, AudioData.ThrowAExplodeSound, weaponID, playerState, false)
	{
		_countDownTimeTotal = lifeTime;
		MaxDamage = maxDamage;
		MinDamage = minDamage;
		AttackRadius = attackRadius;
		MinRetreatDistance = minRetreatDistance;
		MaxRetreatDistance = maxRetreatDistance;
		CriticalRate = criticalRate;
		// Only the sign of the bonus is checked here; its size is applied per hit in
		// GetAttackInfo.
		_turretAttackUp = basicPlayer.TURRET_MASTER_ADD_DAMAGE_RATIO.value > 0;
		// A separate sound object is created for each device, so Release has to stop it and
		// destroy it.
		_appearSound = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Audio/Sound/Player/Weapons/MachineAppear") as GameObject)).GetComponent(typeof(AudioSource));
		_appearSound.loop = false;
	}
	
	/// <summary>
	/// Calls Explode, so this path detonates the device just as the fuse running out would.
	/// </summary>
	public override void __nf25a3ecbac0116fdbb747757 ()
	{
		Explode ();
	}

	/// <summary>
	/// Resetting does not restore anything: it detonates the device through Explode.
	/// </summary>
	public virtual void ResetState ()
	{
		Explode ();
	}
	
	public virtual void Explode ()
	{
		// _isMatched short-circuits the whole detonation, with no damage, effects, sound or
		// MarkToDestroy.
		if (_isMatched)
		{
			return;
		}
		
		if (_playerState.PercentageCalculation(CriticalRate))
		{
			_isCritical = true;
		}
		else
		{
			_isCritical = false;
		}
		
		// _isAttack switches GetReach to the blast radius for the explosion. AttackTimingProcess
		// clears it again for field pulses.
		_isAttack = true;
		
		// Targets are searched with Tag01 among the target types chosen by whether the owner is a
		// special type; the result feeds the hit check below.
		List<IAttackerUnit> target = InteractiveManager.InteractAllByTags(
			this , EntityData.GetTargetTypes(_playerOwner.IsSpecialType()), 
			new int[]{InteractiveManager.Tag01});
			
		bool isHit = false;
		int i = 0;

		// isHit becomes true at the first BaseNPC. If that NPC carries the same special-character
		// AI id as the owner's current special character, the id is removed and the scan stops.
		// Because that NPC has already set isHit, stopping early never clears a hit.
		while (i < target.Count)
		{
			if (target[i] is BaseNPC)
			{
				isHit = true;
			}
			
			if(target[i] is BaseNPC && _playerOwner.GetTrySpecialCharacter() != null &&
				((target[i] as BaseNPC).GetTrySpecialCharacterAIID() == _playerOwner.GetTrySpecialCharacter().GetTrySpecialCharacterAIID()))
			{
				_playerOwner.RemoveTrySpecialCharacterAIID();
				break;
			}
			
			i += 1;
		}

		if (isHit )
		{
			// SetActiveTime is called only when at least one NPC was among the targets; hits on
			// anything else leave it alone.
			_playerState.SetActiveTime ();
		}
		
		// The effect spawns 10 units toward the camera on z, so it draws in front of the device.
		MonoBasicLevel.levelManager.GetShurikenParticleManager ().SpawnEmittingParticle (ShurikenParticleData 
				.EFFECT_1006_host_thunder2 , _dynamicObjTransform .position +
					new Vector3 (0 , 0 , -10) , 1);
		MonoBasicLevel.levelManager.GetMainCamera().Shake (CAMERA_SHAKE_TIME , CAMERA_SHAKE_RANGE);
		if (!AudioGeneralLogicV2.IsSoundMuted())
			_explodeSound.Play ();

		// MarkToDestroy comes after the effects and sound, which still read _dynamicObjTransform.
		MarkToDestroy ();
	}
	
	protected override void OnLanded ()
	{	
		// The landing position is saved before the thrown view is destroyed, because
		// _dynamicObjTransform still refers to that old view until it is reassigned below.
		Vector3 oldPos = _dynamicObjTransform .position; 
		
		// base.IsPlayer is called directly because this class's IsPlayer override returns the
		// opposite value.
		bool isRight = base.IsPlayer ();
		
		UnityEngine.Object.Destroy (_dynamicObjView) ;
		_dynamicObjView = UnityEngine.Object.Instantiate (MonoBasicLevel.levelManager.
					GetDynamicObjectManager ().LoadMachinePrefab (_weaponID))
				as GameObject;
		
		// The animation and transform references are switched to the new machine view, so every
		// later transform access goes to the planted model.
		_dynamicObjAnimation = _dynamicObjView.animation;
		_dynamicObjTransform = _dynamicObjView.transform;
		
		float rotationZ = DIRECT_CHARGE_ANGLE;
		
		_dynamicObjTransform.localEulerAngles = 
			new Vector3(
					_dynamicObjTransform.localEulerAngles.x , 
					_dynamicObjTransform.localEulerAngles.y ,
					rotationZ);

		_dynamicObjTransform.position = oldPos;
		
		// Height is derived from depth: y = z × FieldOfViewTangent. For example, z = 200 and a
		// tangent of 0.5 give y = 100, whatever height the throw landed at.
		float positionY = oldPos.z * LevelConstants.FieldOfViewTangent;

		Vector3 dynamicObjectTransformPosition1 = _dynamicObjTransform .position;
		
		dynamicObjectTransformPosition1.y = positionY;
		
		_dynamicObjTransform .position = dynamicObjectTransformPosition1;

		// The x scale is rebuilt from the z scale's size and is negated when base.IsPlayer is
		// false, which mirrors the model horizontally.
		float dynamicObjectTransformLocalScaleX = 
			!isRight ?
				-_dynamicObjTransform .localScale.z :
					_dynamicObjTransform .localScale.z;

		Vector3 dynamicObjectTransformLocalScale3 = 
			_dynamicObjTransform .localScale;
		
		dynamicObjectTransformLocalScale3.x = 
			dynamicObjectTransformLocalScaleX;
		
		_dynamicObjTransform .localScale = 
			dynamicObjectTransformLocalScale3;

		MonoBasicLevel.levelManager.GetParticleManager ().AddBornEffect (_dynamicObjTransform .position, false);

		_shadow = MonoBasicLevel.levelManager.GetParticleManager().AddShadow (
									_dynamicObjTransform, ShadowScale);
		
		// From here on UpdateState runs the timers; before this point nothing beyond
		// base.UpdateState happens.
		_plantReady = true;
		// Planting starts both timers: the fuse of the field's life time and a 1 s effect pulse.
		_countDownTime = _countDownTimeTotal;
		_effectTimeLeft = EFFECT_TIME;
		
		
		if (!AudioGeneralLogicV2.IsSoundMuted())
			_appearSound.Play ();

		// A field-area effect is created for each device. Release destroys it, and UpdateState
		// turns its emission off in the second half of the fuse.
		_fieldAreaTranform = (GameObject.Instantiate (
			AssetBundleDataV2.LoadAsset("Effect/PureParticle/HolyFieldArea") as GameObject)
			as GameObject).transform;
		
		// The root and the small-ray child draw in the upper queue and the aura circle in the
		// middle queue, so the aura sorts beneath the rays.
		_fieldAreaTranform.renderer.material.renderQueue = 
			ParticleData.RENDER_QUEUE_PRIORITY_UPPER;
		
		_fieldAreaTranform.Find (
				"HolyFieldArea_SmallRay").renderer.material.renderQueue 
					= ParticleData.RENDER_QUEUE_PRIORITY_UPPER;
		
		_fieldAreaTranform.Find (
				"HolyFieldArea_AuraCircle").renderer.material.renderQueue 
					= ParticleData.RENDER_QUEUE_PRIORITY_MIDDLE;
		// An offset of 0.1 on z places the field just behind the device.
		_fieldAreaTranform.position =_dynamicObjTransform.position + new Vector3(0 , 0 , 0.1f);
	}
	
	public override void Tick ()
	{
		base.Tick ();
	}
	
	protected override void UpdateState () 
	{
		base.UpdateState ();
		
		if (_plantReady)
		{
			// While the level is in its action state, the function returns here, so the fuse and
			// the pulse timer both stop.
			if (MonoBasicLevel.levelManager.IsInActionState())
				return;
			
			if (_turretAttackUp)
			{
				if (_attackUpParticleView == null)
				{
					TurretAttackUpParticle();
				}
			}
		
			// The fuse ticks only while positive and detonates once it goes below zero. The early
			// return skips the pulse timer on the frame of the explosion.
			if (_countDownTime > 0)
			{
				_countDownTime -= Time.deltaTime;
				
				if (_countDownTime < 0)
				{
					Explode();
					return;
				}
				else if (_countDownTime < _countDownTimeTotal * 0.50f)
				{
					_fieldAreaTranform.particleSystem.enableEmission = false;
					
					_fieldAreaTranform.Find ("HolyFieldArea_AuraCircle").
						particleSystem.enableEmission = false;
					_fieldAreaTranform.Find ("HolyFieldArea_AuraRunic1").
						particleSystem.enableEmission = false;
					_fieldAreaTranform.Find ("HolyFieldArea_AuraRunic2").
						particleSystem.enableEmission = false;
					_fieldAreaTranform.Find ("HolyFieldArea_SmallRay").
						particleSystem.enableEmission = false;

				}
			}
			
			// Every pulse fires AttackTimingProcess and then resets the timer to a full
			// EFFECT_TIME. Any overshoot below zero is discarded, so pulses come at least one
			// second apart.
			if (_effectTimeLeft >= 0)
			{
				_effectTimeLeft -= Time.deltaTime;
				
				if (_effectTimeLeft < 0)
				{					
					AttackTimingProcess ();
					
					_effectTimeLeft = EFFECT_TIME;
					
				}
			}
		}
	}
	
	public virtual void AttackTimingProcess()
	{
		// Clearing _isAttack makes GetReach return the pulse area of 350 instead of the blast
		// radius while these interactions run.
		_isAttack = false;

		string[] playerStateArray = _playerState.GetActiveStateList();

		// Each entry in the active state list triggers a separate interaction, so a state listed
		// twice pulses twice. Light fields reach targets of the owner's class with Tag39; curse
		// fields reach the normal target types.
		foreach (string element in playerStateArray)
		{
			if (element == "light_field")
			{
				InteractiveManager.InteractAllByTags(
					this, new int[]{_playerOwner.GetClass()}, 
					new int[]{InteractiveManager.Tag39});
			}
			else if (element == "curse_field")
			{
				// Random.Range with int bounds excludes the upper bound, so the index runs from 0
				// to 3 and all four curse tags can come up.
				int charaType = UnityEngine.Random.Range(0,CurseFieldIds.Length);
				
				InteractiveManager.InteractAllByTags(
					this, EntityData.GetTargetTypes(_playerOwner.IsSpecialType()), 
					new int[]{CurseFieldIds[charaType]});
			}
			
		 }
	}
	
	public override void Release()
	{
		if(_appearSound)
		{
			_appearSound.Stop();
			
			// The destroy is delayed by the clip length so that a sound already started can play
			// to the end; the reference is cleared so a second Release skips this block.
			MonoBehaviour.Destroy(_appearSound.gameObject ,
				_appearSound.clip.length);
			
			_appearSound = null;
		}
		
		if(_fieldAreaTranform)
		{
			MonoBehaviour.Destroy(_fieldAreaTranform.gameObject);			
			_fieldAreaTranform = null;		
		}
		// base.Release runs last, after the objects owned by this class are gone.
		base.Release();
	}
	
	public override void MarkToDestroy()
	{
		base.MarkToDestroy();
	}
	
	/// <summary>
	/// Returns the opposite of the base answer; OnLanded avoids this override on purpose by calling
	/// base.IsPlayer.
	/// </summary>
	public override bool IsPlayer()
	{
		return !base.IsPlayer();
	}
	
	public override int GetReach()
	{	
		// Both reaches are cast to int, which cuts off the fraction; a radius of 150.9 gives 150.
		return _isAttack ? (int)(AttackRadius) : 
			(int)(SLIP_EMITTER_COIN);
	}
	
	/// <summary>
	/// The getters from here to GetDepth return fixed tuning values, except four of them, which all
	/// return _curseFieldDebuffLastTime.
	/// </summary>
	public override float GetRecoilX()
	{
		return 1f;
	}

	public override float GetRecoilY()
	{
		return 0.4f;
	}

	public override float GetRecoilRecovery()
	{
		return _curseFieldDebuffLastTime;
	}
	public override float GetCurveStart()
	{
		return 1;
	}

	public override float GetCurveEnd()
	{
		return 0.3f;
	}

	public override float GetCurveSpeed()
	{
		return _curseFieldDebuffLastTime;
	}
	public override float GetSkillPower()
	{
		return 1;
	}

	public override float GetSkillCost()
	{
		return 0.8f;
	}

	public override float GetSkillCooldown()
	{
		return _curseFieldDebuffLastTime;
	}
	public override float GetDepth()
	{
		return 1;
	}

	public override float GetFlinchDuration()
	{
		return _curseFieldDebuffLastTime;
	}
	
	/// <summary>
	/// Damage falls off linearly over x–z distance. With AttackRadius 200 and a target 50 away,
	/// attackRate is 0.75; with MaxDamage 100 and MinDamage 20 that gives 80 × 0.75 + 20 = 80. A
	/// turret bonus ratio of 0.1 with 3 batteries multiplies this by 1.3, giving 104. At or past
	/// the radius, attackRate is clamped to 0 and MinDamage applies.
	/// </summary>
	public override AttackData GetAttackInfo (IAttackerUnit targetSelf)
	{
		Vector3 targetPosition = targetSelf.GetPosition ();
		
		// Height is ignored; only the x and z differences count toward distance.
		float distancePositionX = targetPosition.x - _dynamicObjTransform .position.x;
		float DistancePositionZ = targetPosition.z - _dynamicObjTransform .position.z;
		
		float distance = Mathf.Sqrt (
			distancePositionX * distancePositionX + 
				DistancePositionZ * DistancePositionZ);
		
		float attackRate = 1 - distance / AttackRadius;
			attackRate = attackRate >= 0 
				? attackRate : 0;
		
		float attackValue = 
			((MaxDamage - MinDamage) * 
					attackRate +MinDamage) *
						(1f + _playerOwner .TURRET_MASTER_ADD_DAMAGE_RATIO.value 
							* 
								MonoBasicLevel.levelManager.GetDynamicObjectManager ()
								.GetBatteryNum ());
												
		int efectKind;

		if (_isCritical)
		{
			// A critical hit multiplies by 2 plus the owner's critical bonus, so a bonus of 0.5
			// turns 104 into 260 before the favorite multiplier. efectKind 2 marks the critical
			// visual.
			attackValue *= 2 + _playerOwner.CRITICAL_DAMAGE_UP.value;
			efectKind = 2;
		}
		else
		{
			efectKind = 1;
		}

		attackValue *= _playerState.GetFavorite ();
		
		// The direction flag is true when the target lies at a smaller x than the device.
		// Knockback uses the same rate as damage, running from MaxRetreatDistance at the centre to
		// MinRetreatDistance at the edge, and the angle is atan2 of the z and x offsets.
		return DataLogicV2.ApplyAttackModifiers (new AttackData(GetNextCombo () , attackValue ,
			targetSelf .GetPosition ().x - _dynamicObjTransform .position.x < 0 ,
			true ,
			MinRetreatDistance + 
			(MaxRetreatDistance - MinRetreatDistance) * attackRate ,
			Mathf.Atan2 (targetPosition .z - _dynamicObjTransform .position.z ,
				targetPosition .x - _dynamicObjTransform .position.x ) ,
			DataLogicV2.GetElementGroup (
				_weaponID) ,
			DataLogicV2.GetElementIndex (
				_weaponID) ,
			DataLogicV2.GetWeaponTypeIndex (
				_weaponID) , 
			2 , 0 ,
			efectKind));
	}

	/// <summary>
	/// Shows the born effect and the explode sound and then removes the device, without the damage
	/// search that Explode performs.
	/// </summary>
	public virtual void CreateFlash ()
	{
		MonoBasicLevel.levelManager.GetParticleManager ().AddBornEffect( _dynamicObjTransform.position, false);
		if (!AudioGeneralLogicV2.IsSoundMuted())
			_explodeSound.Play ();
		MarkToDestroy ();
	}
	
	private void TurretAttackUpParticle()
	{
		_attackUpParticleView = 
			GameObject.Instantiate (AssetBundleDataV2.LoadAsset(
					"Effect/PureParticle/AttackUp2Particle")
						as GameObject) as GameObject;

		// Parenting to the planted transform at local zero keeps the particle on the device and
		// ties its lifetime to that view.
		_attackUpParticleView.transform.parent = _dynamicObjTransform;
		_attackUpParticleView.transform.localPosition = Vector3.zero;

		//パーティクルシステムの場合はエフェクトレンダラーに設定しましょう
		MonoBasicLevel.levelManager.GetParticleManager().SetRenderQueue(_attackUpParticleView,ParticleData.RENDER_QUEUE_PRIORITY_UPPER);
	}

}

/// <summary>
/// Grenade that acts on landing, or earlier on a direct hit when the approach rate is not 1. Which
/// effects play and whether the normal area attack runs both depend on the item name for _weaponID.
/// </summary>
[Serializable]
public class Thrower_Grenade : BaseThrower , IAttackInfo
{
	/// <summary>
	/// Set to 0.2 s and 300 in the constructor; used by both OnLanded and Kill.
	/// </summary>
	protected float CAMERA_SHAKE_TIME;
	protected float CAMERA_SHAKE_RANGE;

	//ゲームバランスにかかわる値=================================================
	private static int _weaponType = DynamicObjectData.ObjectIdEntry08; 
	/// <summary>
	/// Reported by GetRadius as the grenade's collision radius.
	/// </summary>
	private static float DEFAULT_STRIPE = 40;
	/// <summary>
	/// Passed to SpawnBarriers as the distance argument, so it sets the radius of the ice arc
	/// rather than any damage.
	/// </summary>
	private static float CORAL_DAMAGE = 300;
	/// <summary>
	/// Passed to SpawnBarriers as the barrier count after a cast to int: 3 barriers.
	/// </summary>
	private static float _approachTime = 3;
	/// <summary>
	/// Passed to SpawnBarriers as the angular step in radians between neighbouring barriers.
	/// </summary>
	private static float EMIT_X = 0.5f;
	private static float EMIT_Y = 0.6f;
	//==========================================================================
	float _attackMinValue ;
	float _attackRadius;
	float _retreatMax;
	float _retreatMin;
	/// <summary>
	/// x used as the origin of the knockback angle. It starts at the throw position and is updated
	/// on landing and on a direct hit.
	/// </summary>
	private float _originalX;
	private AudioSource _electSound;

	//追加
	protected float _criticalRate;
	protected bool _isCritical;
	/// <summary>
	/// Set on an in-flight hit; GetAttackInfo then also multiplies damage by the approach rate.
	/// </summary>
	protected bool _isDirectHit = false;

	public Thrower_Grenade (GameObject monoRef, int runtimeID, Vector3 pos, bool inverted, Vector2 speedX, Vector2 speedY, Vector2 speedZ, int rotateAngleSpeed, int hitGroundNum, BasicPlayer basicPlayer, float attackValue, float criticalRate, float attackRadius, float retreatMax, float retreatMin, float attackMinValue, int weaponID, BasePlayerState playerState)
		: base(monoRef, _weaponType, runtimeID, pos, inverted, speedX, speedY, speedZ, rotateAngleSpeed, hitGroundNum, basicPlayer, true, -1, 1f, AudioData.ThrowAExplodeSound, weaponID, playerState, false)
	{
		CAMERA_SHAKE_TIME = 0.2f;
		CAMERA_SHAKE_RANGE = 300;
		_attackValue = attackValue;
		_criticalRate = criticalRate;
		_attackRadius = attackRadius;
		_retreatMax = retreatMax;
		_retreatMin = retreatMin;
		_attackMinValue = attackMinValue;
		_originalX = pos.x;
		// This sound is created for every grenade but played only for the elect items; Release
		// destroys it after the clip length.
		_electSound = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.WEAPON_THUNDER_EXPLOSION) as GameObject)).GetComponent(typeof(AudioSource));
		_electSound.loop = false;
	}

	protected override void OnLanded ()
	{
		// _isMatched cancels landing completely: no critical roll, effects, damage or
		// MarkToDestroy.
		if (_isMatched)
		{			
			return;
		}
		
		_originalX = _dynamicObjTransform .position.x;
	
		if (_playerState.PercentageCalculation(_criticalRate))
		{
			_isCritical = true;
		}
		else
		{
			_isCritical = false;
		}
		
		bool isNormalAttack = true;
		
		// Any item name not listed here throws, so a new grenade item has to be added both here
		// and in Kill.
		switch (WeaponGeneralLogicV2.ItemNames [_weaponID])
		{
			case "bomb_flash_1":
			case "bomb_flash_2":
			case "bomb_flash_3":
				MonoBasicLevel.levelManager.GetParticleManager ().AddPlayerExplodeEffect( _dynamicObjTransform.position);
				MonoBasicLevel.levelManager.GetParticleManager().ColorShieldMake();
				break;
			case "bomb_1":
			case "bomb_2":
			case "bomb_5":
			case "bomb_7":
			case "bomb_8":
			case "bomb_9":
			case "bomb_10":
			case "bomb_11":
			case "bomb_stim_1":
			case "bomb_stim_2":
				MonoBasicLevel.levelManager.GetParticleManager().AddPlayerExplodeEffect( _dynamicObjTransform.position);
				break;
			case "bomb_3":
			case "bomb_4":
			case "bomb_6":
				MonoBasicLevel.levelManager.GetParticleManager().AddPlayerExplodeEffect( _dynamicObjTransform.position , true);
				break;

			case "bomb_elect_1":
			case "bomb_elect_2":
				MonoBasicLevel.levelManager.GetParticleManager ().AddPlayerExplodeEffect04( _dynamicObjTransform.position);
				if (!AudioGeneralLogicV2.IsSoundMuted())
					_electSound.Play ();
				break;
			case "bomb_heal_1":
			case "bomb_heal_2":
			case "bomb_heal_3":
				MonoBasicLevel.levelManager.GetParticleManager().AddBalloonExplodeEffect( _dynamicObjTransform.position);
				break;
			case "bomb_tesla_1":
			case "bomb_tesla_2":
				MonoBasicLevel.levelManager.GetParticleManager().AddBombEffect( _dynamicObjTransform.position);
				break;
			case "bomb_blackhole_1":
			case "bomb_blackhole_2":
				// Blackhole items skip the normal area search and hand damage to a spawned
				// BaseExplosion. The shake, sound and MarkToDestroy below still run for them.
				isNormalAttack = false;
				ExplodeBlackhole ();
				break;
			case "bomb_dark_sanction1":
			case "bomb_dark_sanction2":
				MonoBasicLevel.levelManager.GetParticleManager().AddPlayerExplodeEffect( _dynamicObjTransform.position);
				break;
			case "bomb_iceberg1":
			case "bomb_iceberg2":
				// Iceberg items still run the normal area attack and also place a ring of
				// barriers. With the fields above, the call is SpawnBarriers(300, 3, 0.5).
				isNormalAttack = true;
				var shuriken = MonoBasicLevel.levelManager.GetShurikenParticleManager().SpawnEmittingParticle(
									ShurikenParticleData.EFFECT_107_BOMB_FLEEZE, _dynamicObjTransform.position , 1);
				SpawnBarriers(CORAL_DAMAGE, (int)_approachTime, EMIT_X);
				break;
			default:
				throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		
		if (isNormalAttack)
		{
			// The targets come from this grenade's own _interactiveType tags instead of the fixed
			// Tag01 the field device uses. The loop below follows the same NPC and
			// special-character rules as the field device's Explode.
			List<IAttackerUnit> target = 
				InteractiveManager.InteractAllByTags(
					this , EntityData.GetTargetTypes(_playerOwner.IsSpecialType()) , _interactiveType.ToArray());
			
			bool isHit = false;
			int i = 0;
	
			while (i < target.Count)
			{
				if (target[i] is BaseNPC)
				{
					isHit = true;
				}

				if(target[i] is BaseNPC && _playerOwner.GetTrySpecialCharacter() != null &&
					((target[i] as BaseNPC).GetTrySpecialCharacterAIID() == _playerOwner.GetTrySpecialCharacter().GetTrySpecialCharacterAIID()))
				{
					_playerOwner.RemoveTrySpecialCharacterAIID();
					break;
				}

				i += 1;
			}

			if (isHit )
			{
				_playerState.SetActiveTime ();
			}
		}

		MonoBasicLevel.levelManager.GetMainCamera().Shake (CAMERA_SHAKE_TIME , CAMERA_SHAKE_RANGE);
		
		if (!AudioGeneralLogicV2.IsSoundMuted())
			_explodeSound.Play ();

		MarkToDestroy();
	}

	/// <summary>
	/// Kill plays a visual chosen by item name without any damage. Blackhole, dark sanction and
	/// iceberg items show nothing here but still get the shake and sound. Unknown names throw, as
	/// they do in OnLanded.
	/// </summary>
	public override void Kill ()
	{
		switch (WeaponGeneralLogicV2.ItemNames [_weaponID])
		{
			case "bomb_1":
			case "bomb_2":
			case "bomb_5":
			case "bomb_flash_1":
			case "bomb_flash_2":
			case "bomb_flash_3":
			case "bomb_stim_1":
			case "bomb_stim_2":
			case "bomb_3":
			case "bomb_4":
			case "bomb_6":
			case "bomb_7":
			case "bomb_8":
			case "bomb_9":
			case "bomb_10":
			case "bomb_11":
				MonoBasicLevel.levelManager.GetParticleManager().AddPlayerExplodeEffect( _dynamicObjTransform.position);
				break;
				
			case "bomb_elect_1":
			case "bomb_elect_2":
				MonoBasicLevel.levelManager.GetParticleManager().AddPlayerExplodeEffect04( _dynamicObjTransform.position);
				break;
				
			case "bomb_heal_1":
			case "bomb_heal_2":
			case "bomb_heal_3":
				MonoBasicLevel.levelManager.GetParticleManager().AddBalloonExplodeEffect( _dynamicObjTransform.position);
				break;
			case "bomb_tesla_1":
			case "bomb_tesla_2":
				MonoBasicLevel.levelManager.GetParticleManager().AddBombEffect( _dynamicObjTransform.position);
				break;
				
			case "bomb_blackhole_1":
			case "bomb_blackhole_2":
				break;
			case "bomb_dark_sanction1":
			case "bomb_dark_sanction2":
			case "bomb_iceberg1":
			case "bomb_iceberg2":
				break;
				
			default:
				throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		
		MonoBasicLevel.levelManager.GetMainCamera().Shake (CAMERA_SHAKE_TIME , CAMERA_SHAKE_RANGE);
		
		if (!AudioGeneralLogicV2.IsSoundMuted())
			_explodeSound.Play ();
		
		MarkToDestroy();
	}

	protected override void UpdateState ()
	{
		base.UpdateState ();
	
		// The in-flight check is skipped once the grenade is marked, so a grenade that has already
		// landed or hit cannot hit again.
		if (!IsMarkedForDestroy ())
		{
			// Direct hits are checked only when the approach rate differs from 1; at exactly 1 the
			// grenade acts only on landing.
			if (_playerState.GetApproachRate() != 1f)
			{
				IAttackerUnit hitTarget = CollisionManager.FindFirstHit(this, EntityData.GetTargetTypes(_playerOwner.IsSpecialType()), CollisionManager.FrontCheck);
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(hitTarget, null))
				{
					// The flag and _originalX are set before ApplyInteraction because that
					// interaction can read them through GetAttackInfo. Only the first target found
					// in front is affected, and MarkToDestroy then ends the grenade without a
					// landing blast.
					_isDirectHit = true;
					_originalX = _dynamicObjTransform .position.x;
					InteractiveManager.ApplyInteraction(this, hitTarget, _interactiveType.ToArray());
					BaseShurikenParticle ret = MonoBasicLevel.levelManager.GetShurikenParticleManager().SpawnEmittingParticle(ShurikenParticleData.EFFECT_620_curse_boss, _dynamicObjTransform.position , 1);
	    			
	    			MarkToDestroy();
				}
			}
		}
	}
	public override int GetReach()
	{
		return (int)(_attackRadius);
	}

	public override int GetRadius()
	{
		return (int)DEFAULT_STRIPE;
	}
	public override float GetHeightValue()
	{
		return 1;
	}

	/// <summary>
	/// Same linear falloff as the field device but without the turret multiplier. With
	/// _attackRadius 100, a target 25 away gives rate 0.75; with _attackValue 60 and
	/// _attackMinValue 20 that is 40 × 0.75 + 20 = 50. A direct hit with approach rate 1.5 then
	/// gives 75, after the critical and favorite multipliers.
	/// </summary>
	public override AttackData GetAttackInfo (IAttackerUnit targetSelf)
	{
		Vector3 targetPosition = targetSelf.GetPosition ();
		
		float distancePositionX = targetPosition.x - _dynamicObjTransform .position.x;
		float DistancePositionZ = targetPosition.z - _dynamicObjTransform .position.z;
		
		float distance = Mathf.Sqrt (
			distancePositionX * distancePositionX + 
				DistancePositionZ * DistancePositionZ);
		
		float attackRate = 1 - distance / _attackRadius;
			attackRate = attackRate >= 0 
				? attackRate : 0;
				
		float attackValue = 
			((_attackValue - _attackMinValue) * 
					attackRate +_attackMinValue) ;

		int efectKind;
		if (_isCritical)
		{
			attackValue *= 2 + _playerOwner.CRITICAL_DAMAGE_UP.value;
			efectKind = 2;
		}
		else
		{
			efectKind = 1;
		}
		
		attackValue *= _playerState.GetFavorite ();
		
		if (_isDirectHit)
			attackValue *= _playerState.GetApproachRate();
		
		// The angle is measured from _originalX instead of the current x, while the direction flag
		// still uses the current transform position.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo() , attackValue ,
			targetSelf .GetPosition ().x - _dynamicObjTransform .position.x < 0 ,
			true ,
			_retreatMin + 
			(_retreatMax - _retreatMin) * attackRate ,
			Mathf.Atan2 (targetPosition .z - _dynamicObjTransform .position.z ,
				targetPosition .x - _originalX ) ,
			DataLogicV2.GetElementGroup (
				_weaponID) ,
			DataLogicV2.GetElementIndex (
				_weaponID) ,
			DataLogicV2.GetWeaponTypeIndex (
				_weaponID) ,
			2 , 0 ,
			efectKind));
	}

	/// <summary>
	/// Hits from this grenade are counted toward the owner's combo chain.
	/// </summary>
	public override IComboChain GetNextCombo()
	{
		return _playerOwner;
	}
	
	public override void Release()
	{
		if(_electSound)
		{
			MonoBehaviour.Destroy(_electSound.gameObject ,
				_electSound.clip.length);
		}

		base.Release();
	}	
	
	/// <summary>
	/// Every tuning value, the owner, the player state and a copy of the interaction tags are
	/// passed to a spawned BaseExplosion, which does the blackhole's damage in place of OnLanded's
	/// area search.
	/// </summary>
	public  virtual void ExplodeBlackhole()
	{
		List<int> ShaveList = new List<int>();
		ShaveList.AddRange(_interactiveType.ToArray());
		
		BaseExplosion ret = MonoBasicLevel.levelManager.GetDynamicObjectManager().
		SpawnBaseExplosion(	_dynamicObjTransform.position,
								_playerOwner, _playerState, ShaveList, 
								_attackValue , _criticalRate, 
								_attackRadius , _retreatMax , _retreatMin , _attackMinValue,
								DynamicObjectData.ThresholdA , DynamicObjectData.ThresholdB,
								DynamicObjectData.ThresholdC, 5,
								new CompilerGenerated.ParticleCallback(
									((ShurikenParticleManager)MonoBasicLevel.levelManager.GetShurikenParticleManager()).SpawnElevated));
	}

	/// <summary>
	/// Barriers are placed on an arc of radius distance around a centre that lies distance behind
	/// the throw direction, so the middle barrier lands on the grenade. Unmirrored, with (300, 3,
	/// 0.5): the start angle is 0.5 and the angles are 0.5, 0 and −0.5, giving offsets of about
	/// (−36.7, +143.8), (0, 0) and (−36.7, −143.8).
	/// </summary>
	public virtual void SpawnBarriers(float distance , int iceAmount , float approachTime)
	{
		// A negative x scale means the grenade is mirrored. The arc centre then moves to +distance
		// and the angles are measured from π, which reflects the same pattern.
		bool isReversed = _dynamicObjTransform.localScale.x < 0;
		
		float positionX , positionZ , degree;
		if (isReversed)
		{
			float angle = Mathf.PI - (iceAmount - 1) * 
				approachTime / 2;
			Vector3 target = _dynamicObjTransform.position + 
									new Vector3(distance , 0 , 0);
				
			for (int i = 0 ; i < iceAmount ; i ++)
			{
				degree = angle + approachTime * i;
				positionX = target.x + 
					Mathf.Cos(degree) * distance;
				positionZ = target.z + 
					Mathf.Sin(degree) * distance;
				// Only z is clamped to the level's depth bounds, so an edge barrier near a
				// boundary can shift along z while keeping its x. Both coordinates are truncated
				// to int.
				positionZ = Mathf.Clamp( positionZ ,
					MonoBasicLevel.levelManager.GetLowerZ() ,
					MonoBasicLevel.levelManager.GetUpperZ());
					
				MonoBasicLevel.levelManager.GetStaticObjectManager().AddIcebergBarrier(
					(int)positionX , (int)positionZ ,
						_playerState.GetVariableTrap());
			}
		}
		else
		{
			float angle = (iceAmount - 1) * 
				approachTime / 2;
			Vector3 target = _dynamicObjTransform.position + 
									new Vector3(-distance , 0 , 0);
			
			for (int i = 0 ; i < iceAmount ; i ++)
			{
				degree = angle - approachTime * i;
				positionX = target.x + 
					Mathf.Cos(degree) * distance;
				positionZ = target.z + 
					Mathf.Sin(degree) * distance;
				positionZ = Mathf.Clamp( positionZ ,
					MonoBasicLevel.levelManager.GetLowerZ() ,
					MonoBasicLevel.levelManager.GetUpperZ());
				
				BaseBarrier barrier = 
						MonoBasicLevel.levelManager.GetStaticObjectManager().AddIcebergBarrier(
							(int)positionX , (int)positionZ ,
								_playerState.GetVariableTrap());
			}
		}
	}
}
