/*
 * Runs an NPC flame attack that stays attached to the owner's jaw, in two phases. During the first
 * _pullTime seconds it shows a ready effect and, every PULL_INTERVAL, runs a 3D interaction
 * against the player. After that it sweeps a flame pillar by _angleSpeed degrees per second, and
 * every FIRE_INTERVAL it runs a range interaction against the player and the ride platform. In the
 * final FLAME_STOP_DESTROY_TIME it stops both the flame and its hits, and it is marked for destroy
 * when its lifetime runs out. UpdateState advances time and hits, UpdateView follows them with
 * particles and rotation, and the interface methods return pull and sweep values.
 */
using UnityEngine;
using System.Collections.Generic;
using Combat;

[System.Serializable]
public class NPC370FirePillar : BaseDynamicObject, IAttackInfo, ITargetable, IProjectileStats
{
	static int s_DynamicObjectDataIndex = DynamicObjectData.ObjectIdEntry48;


	/// <summary>
	/// Holds the constructor's initialPosition, which is used as an offset added to the jaw's
	/// position rather than as a world position.
	/// </summary>
	Vector3 _offsetPos;


	float _pullTime;

	float _minPullScale;
	float _maxPullScale;

	float _fireDamage;

	/// <summary>
	/// In degrees; the sweep covers twice this angle, from +_fireAngle to −_fireAngle or from 180 −
	/// _fireAngle to 180 + _fireAngle.
	/// </summary>
	float _fireAngle;

	/// <summary>
	/// Degrees per second. Its sign picks the sweep direction and is exactly what IsPlayer reports.
	/// </summary>
	float _angleSpeed;

	float _retreatDistance;

	float _currentHPAttackRatio;

	float _pullCenterPower;

	float _totalTime;
	float _existTimeLeft;

	float _currentAngle;

	float _pullCD;
	/// <summary>
	/// Both cooldowns start at 0, so the first pull hit and the first flame hit each fire on the
	/// first frame of their phase.
	/// </summary>
	float _fireCD;
	int _repeatedTimes;

	bool _isToBeDestroyed;


	#region Fire Shock Hint
	static float PULL_INTERVAL = 0.5f;
	static float FIRE_INTERVAL = 0.5f;
	static float FLAME_STOP_DESTROY_TIME = 1f;
	#endregion

	// Owner
	BaseNPC _owner;

	// Calculating
	float _platformAngleRate;

	Transform _foxMouthTransform;
	Transform _readyParticle;
	Transform _pillarParticle;


	public NPC370FirePillar(GameObject modelObject, Vector3 initialPosition, int dynamicObjectType, float pullTime, float minPullScale, float maxPullScale, float fireDamage, float fireAngle, float angleSpeed, float retreatDistance, float currentHPAttackRatio, BaseNPC owner, float pullCenterPower)
	: base(modelObject, s_DynamicObjectDataIndex, (int)initialPosition.x, (int)initialPosition.z, dynamicObjectType, false)
	{
		_offsetPos = initialPosition;

		_pullTime = pullTime;
		_minPullScale = minPullScale;
		_maxPullScale = maxPullScale;

		_fireDamage = fireDamage;

		_fireAngle = fireAngle;

		_angleSpeed = angleSpeed;

		_retreatDistance = retreatDistance;

		_currentHPAttackRatio = currentHPAttackRatio;

		_pullCenterPower = pullCenterPower;

		_owner = owner;

		_isToBeDestroyed = false;
		// Pull time plus the time to sweep 2 × _fireAngle. Example: pullTime 1, fireAngle 30,
		// angleSpeed 60 gives 1 + 60/60 = 2 s.
		_totalTime = _pullTime + 2 * _fireAngle / Mathf.Abs(_angleSpeed);
		_existTimeLeft = _totalTime;

		_pullCD = 0;
		_fireCD = 0;
		_repeatedTimes = 1;

		// Positive speed starts at +_fireAngle and decreases, for example 30 to −30. Negative
		// speed starts at 180 − _fireAngle and increases, for example 150 to 210.
		if (_angleSpeed > 0)
		{
			_currentAngle = _fireAngle;
		}
		else
		{
			_currentAngle = 180 - _fireAngle;
		}

		_platformAngleRate = Mathf.Tan(LevelConstants.FieldOfViewDegrees * Mathf.Deg2Rad);

		// The owner's model must contain this jaw path; the pillar is re-placed relative to it
		// every frame of the flame phase.
		_foxMouthTransform = _owner.GetTransform().Find("BodyRoot/Body/FrontBody/Head/Jaw");

		_dynamicObjTransform.position = _foxMouthTransform.position + _offsetPos;

		_pillarParticle = _dynamicObjTransform.Find("NPC_370FlameShot");

		_pillarParticle.renderer.materials[0].renderQueue = ParticleData.BEHIND_UI_RENDER_QUEUE;
		_pillarParticle.Find("FireStarsTrail").renderer.materials[0].renderQueue = ParticleData.BEHIND_UI_RENDER_QUEUE;
		_pillarParticle.Find("Rays").renderer.materials[0].renderQueue = ParticleData.BEHIND_UI_RENDER_QUEUE;
		_pillarParticle.Find("Line").renderer.materials[0].renderQueue = ParticleData.BEHIND_UI_RENDER_QUEUE;
		_pillarParticle.Find("Smoke").renderer.materials[0].renderQueue = ParticleData.BEHIND_UI_RENDER_QUEUE;
		_pillarParticle.Find("Smoke02").renderer.materials[0].renderQueue = ParticleData.BEHIND_UI_RENDER_QUEUE;
		_pillarParticle.Find("Star").renderer.materials[0].renderQueue = ParticleData.BEHIND_UI_RENDER_QUEUE;

		// The pillar is a child of this object's model and is kept stopped and cleared until the
		// pull phase ends.
		ShurikenParticleManager.StopParticles(_pillarParticle);
		ShurikenParticleManager.ClearParticles(_pillarParticle);

		_readyParticle = (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/NPC_370FlameReady")) as GameObject).transform;

		_readyParticle.renderer.materials[0].renderQueue = ParticleData.BEHIND_UI_RENDER_QUEUE;
		_readyParticle.Find("Glow").renderer.materials[0].renderQueue = ParticleData.BEHIND_UI_RENDER_QUEUE;
		_readyParticle.Find("Rays").renderer.materials[0].renderQueue = ParticleData.BEHIND_UI_RENDER_QUEUE;
		_readyParticle.Find("Smoke").renderer.materials[0].renderQueue = ParticleData.BEHIND_UI_RENDER_QUEUE;
		_readyParticle.Find("FireAura").renderer.materials[0].renderQueue = ParticleData.BEHIND_UI_RENDER_QUEUE;
		_readyParticle.Find("Smoke02").renderer.materials[0].renderQueue = ParticleData.BEHIND_UI_RENDER_QUEUE;

		_readyParticle.position = _dynamicObjTransform.position;
	}


	#region Destroy Logic
	protected override void UpdateView()
	{
		if (_readyParticle == null || _pillarParticle == null)
		{
			return;
		}

		// While the level manager reports the action state, both particle sets are paused and the
		// pillar's position and rotation are left unchanged.
		if (MonoBasicLevel.levelManager.IsInActionState())
		{
			ShurikenParticleManager.PauseParticles(_readyParticle);
			ShurikenParticleManager.PauseParticles(_pillarParticle);
		}
		else
		{
			// Pull phase: the ready effect plays, and the pillar is stopped and cleared every
			// frame.
			if (_totalTime - _existTimeLeft < _pullTime)
			{
				ShurikenParticleManager.PlayIfStopped(_readyParticle);
				ShurikenParticleManager.StopParticles(_pillarParticle);
				ShurikenParticleManager.ClearParticles(_pillarParticle);
			}
			else
			{
				ShurikenParticleManager.StopParticles(_readyParticle);
				ShurikenParticleManager.ClearParticles(_readyParticle);

				// In the final FLAME_STOP_DESTROY_TIME second the flame is stopped but not
				// cleared, so emitted particles can fade.
				if (_existTimeLeft > FLAME_STOP_DESTROY_TIME)
				{
					ShurikenParticleManager.PlayIfStopped(_pillarParticle);
				}
				else
				{
					ShurikenParticleManager.StopParticles(_pillarParticle);
				}

				_dynamicObjTransform.position = _foxMouthTransform.position + _offsetPos;

				float rotY = _currentAngle;
				Vector3 eulerAngles = _dynamicObjTransform.localEulerAngles;
				eulerAngles.y = rotY;
				_dynamicObjTransform.localEulerAngles = eulerAngles;

				// Tilts the pillar by −atan(sin(angle) × tan(FOV)). At 0° or 180° the sine is 0
				// and there is no tilt; the tilt is largest at ±90°.
				float rotZ = -Mathf.Atan(Mathf.Sin(_currentAngle * Mathf.Deg2Rad) * _platformAngleRate) * Mathf.Rad2Deg;
				eulerAngles = _dynamicObjTransform.localEulerAngles;
				eulerAngles.z = rotZ;
				_dynamicObjTransform.localEulerAngles = eulerAngles;
			}

		}
	}

	protected override void UpdateState()
	{
		_existTimeLeft -= Time.deltaTime;
		// Returns before any hit logic, so no interaction runs on the frame the lifetime expires.
		if (_existTimeLeft < 0)
		{
			_isToBeDestroyed = true;
			return;
		}

		if (_totalTime - _existTimeLeft < _pullTime)
		{
			_pullCD -= Time.deltaTime;
			if (_pullCD < 0)
			{
				_pullCD = PULL_INTERVAL;

				float minRadian = 0;
				float maxRadian = 9999;

				float fireAngle = _fireAngle * Mathf.Deg2Rad;

				// Runs at most once per PULL_INTERVAL (0.5 s), using the fixed _fireAngle in
				// radians, not the sweeping angle.
				List<IAttackerUnit> beAttackedList = InteractiveManager.InteractWithin3D(
					this,
					fireAngle,
					minRadian,
					maxRadian,
					new int[] { EntityData.PLAYER_ENTITY_INDEX },
					new int[] { InteractiveManager.Tag47 });

			}
		}
		else
		{
			// The angle keeps moving through the final second even after hits stop, which keeps
			// the rotation continuous.
			_currentAngle -= _angleSpeed * Time.deltaTime;
			if (_existTimeLeft > FLAME_STOP_DESTROY_TIME)
			{
				_fireCD -= Time.deltaTime;
				if (_fireCD < 0)
				{
					_fireCD = FIRE_INTERVAL;

					// The range's sign follows the sweep direction: negative when _angleSpeed is
					// negative.
					float range = IsPlayer() ? -9999 : 9999;

					// Mirrors the angle across the vertical axis. 30° (0.524 rad) becomes π −
					// 0.524 ≈ 2.618 (150°), and −30° becomes −π + 0.524 ≈ −2.618 (−150°).
					float fireAngle = _currentAngle * Mathf.Deg2Rad;
					if (fireAngle > 0)
						fireAngle = Mathf.PI - fireAngle;
					else
						fireAngle = -Mathf.PI - fireAngle;

					InteractiveManager.InteractAllInRange(
					this,
					fireAngle,
					range,
					new int[] { EntityData.PLAYER_ENTITY_INDEX, EntityData.PLAYER_RIDE_PLATFORM_ENTITY_INDEX },
					new int[] { InteractiveManager.Tag01, InteractiveManager.Tag45 });
				}
			}
		}
	}

	public virtual void MarkToBeDestroyed()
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

		// The pillar belongs to this object's own model, so only the reference is dropped. The
		// ready effect was instantiated separately and is destroyed here.
		_pillarParticle = null;

		if (_readyParticle)
		{
			Object.Destroy(_readyParticle.gameObject);
			_readyParticle = null;
		}
	}
	#endregion


	public override int GetReach()
	{
		return 99999;
	}


	public override float GetHeightValue()
	{
		return 1.0f;
	}

	public override IComboChain GetNextCombo()
	{
		return _owner as IComboChain;
	}

	public override bool IsPlayer()
	{
		return _angleSpeed < 0;
	}

	public virtual AttackData GetAttackInfo(IAttackerUnit interActiveObj)
	{
		Vector3 temp = interActiveObj.GetPosition();
		// Facing comes from the sweep direction via IsPlayer, not from the target's side as in the
		// blast.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(
			attacker: GetNextCombo(),
			damage: _fireDamage,
			isAttackerFacingRight: IsPlayer(),
			isImpact: true,
			retreatDistance: _retreatDistance,
			impactAngle: Mathf.Atan2(temp.z - _dynamicObjTransform.position.z, temp.x - _dynamicObjTransform.position.x),
			attackAnimationXtx: 0,
			attackAnimationYtx: 0,
			attackAnimationPriority: 3,
			attackCauseType: (int)AttackData.AttackCauseType.BURN,
			attackCameraMilliSec: 0,
			overTimeTxType: (int)AttackData.OverTimeTxType.NONE
			));
	}

	// For ITargetable Begin
	public virtual bool IsTargetVisible(IAttackerUnit interactiveObj)
	{
		// Visibility follows the sweep direction alone and ignores the passed object.
		return IsPlayer();
	}
	/// <summary>
	/// Returns the HP attack ratio given to the constructor.
	/// </summary>
	public virtual float GetDistance()
	{
		return _currentHPAttackRatio;
	}

	public virtual float GetHeight()
	{
		return 0;
	}
	// For ITargetable END 


	// For IProjectileStats BEGIN 
	public virtual float GetDistanceTo(Vector3 checkPosition)
	{
		// The distance is clamped to 200–1000 and mapped linearly from _maxPullScale down to
		// _minPullScale. For example, 600 gives t = 0.5, the midpoint, and 100 is clamped to 200,
		// giving _maxPullScale.
		float currentDistance = Vector3.Distance(_dynamicObjTransform.position, checkPosition);

		currentDistance = Mathf.Max(currentDistance, 200f);
		currentDistance = Mathf.Min(currentDistance, 1000f);

		return Mathf.Lerp(_maxPullScale, _minPullScale, (currentDistance - 200f) / 800f);
	}
	public virtual float GetSpeed()
	{
		// Remaining pull time, floored at 0. For example, with pullTime 1 and 0.3 s elapsed it
		// returns 0.7, and 0 once the flame phase starts.
		return Mathf.Max(_pullTime - (_totalTime - _existTimeLeft), 0);
	}
	public virtual Vector3 GetDirection()
	{
		// Returns the object's position, which pull interactions can use as the center.
		return _dynamicObjTransform.position;
	}
	public virtual float GetLifetime()
	{
		// Returns the pull center power given to the constructor.
		return _pullCenterPower;
	}
    // For IProjectileStats END 
}
