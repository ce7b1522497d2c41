/// <summary>
/// Moves a sword-wave projectile along a heading derived from angle and the sign of speed. It slows
/// to minSpeed for a short window after launch and runs for a time sized to cover about
/// TravelDistance units. On each frame it also pauses or resumes its sounds with the level's action
/// state. It then gathers the entities in its path and applies one interaction to each key it has
/// not hit before. The attack data for those interactions uses the owner as combo chain and the
/// stored attack value.
/// </summary>
[System.Serializable]
public class NPC370SwordWave : BaseDynamicObject, Combat.IAttackInfo, Combat.ITargetable
{
	[System.NonSerialized]
	protected static int WaveTypeId = DynamicObjectData.ObjectIdEntry46;
	[System.NonSerialized]
	protected static float WaveAttackScale = 0.800000011920929f;
	[System.NonSerialized]
	private static int TravelDistance = 1000;
	protected bool _isToBeDestroyed;
	protected UnityEngine.Vector3 _startPos;
	protected float _speed;
	protected float _minSpeed;
	protected float _speedX;
	protected float _speedZ;
	protected float _minSpeedX;
	protected float _minSpeedZ;
	protected float MIN_SPEED_START_TIME;
	protected float MIN_SPEED_END_TIME;
	protected float _angle;
	protected float _time;
	protected float _totalTime;
	protected float _attackValue;
	protected float _currentHPAttackRatio;
	protected float _attackRange;
	protected float _retreatDistance;
	protected System.Collections.Generic.HashSet<int> _hittedList;
	protected UnityEngine.AudioSource _createSound;
	protected UnityEngine.AudioSource _hitSound;
	private BaseNPC _owner;

	public NPC370SwordWave(UnityEngine.GameObject go, UnityEngine.Vector3 pos, int instanceId, float speed, float minSpeed, float angle, float attckValue, float range, float retreat, float currentAttackRate, BaseNPC owner) : base(go, NPC370SwordWave.WaveTypeId, (int)pos.x, (int)pos.z, instanceId, false)
	{
		MIN_SPEED_START_TIME = 0.035f;
		MIN_SPEED_END_TIME = 0.6f;
		_startPos = pos;
		_speed = (float)speed;
		_minSpeed = (float)minSpeed;
		_angle = (float)angle;
		_attackValue = (float)attckValue;
		_attackRange = (float)range;
		_retreatDistance = (float)retreat;
		_currentHPAttackRatio = currentAttackRate;
		_owner = owner;
		// The slow window lasts MIN_SPEED_END_TIME - MIN_SPEED_START_TIME = 0.565 seconds at
		// minSpeed, and the rest of the distance is covered at speed. For example, speed 2000 and
		// minSpeed 200 give (1000 - 113) / 2000 + 0.565 ≈ 1.01 seconds.
		_totalTime = (NPC370SwordWave.TravelDistance - (MIN_SPEED_END_TIME - MIN_SPEED_START_TIME) * UnityEngine.Mathf.Abs(minSpeed)) / UnityEngine.Mathf.Abs(speed) + (MIN_SPEED_END_TIME - MIN_SPEED_START_TIME);
		_time = _totalTime;
		_dynamicObjTransform.position = pos;
		_isToBeDestroyed = false;
		((UnityEngine.Component)_dynamicObjTransform.Find("NPC_370Wave")).renderer.materials[0].renderQueue = ParticleData.fim;
		((UnityEngine.Component)_dynamicObjTransform.Find("NPC_370Wave/Glow01")).renderer.materials[0].renderQueue = ParticleData.fim;
		((UnityEngine.Component)_dynamicObjTransform.Find("NPC_370Wave/Glow02")).renderer.materials[0].renderQueue = ParticleData.fim;
		((UnityEngine.Component)_dynamicObjTransform.Find("NPC_370Wave/Glow03")).renderer.materials[0].renderQueue = ParticleData.fim;
		((UnityEngine.Component)_dynamicObjTransform.Find("NPC_370Wave/Flare")).renderer.materials[0].renderQueue = ParticleData.fim;
		((UnityEngine.Component)_dynamicObjTransform.Find("NPC_370Wave/Smoke")).renderer.materials[0].renderQueue = ParticleData.fim;
		// A positive speed mirrors the wave mesh's yaw and turns the root by -angle. A zero or
		// negative speed turns it by +angle instead.
		bool flag = _speed <= 0;
		if (!flag)
		{
			_dynamicObjTransform.Find("NPC_370Wave").localEulerAngles = new UnityEngine.Vector3(_dynamicObjTransform.Find("NPC_370Wave").localEulerAngles.x, -_dynamicObjTransform.Find("NPC_370Wave").localEulerAngles.y, _dynamicObjTransform.Find("NPC_370Wave").localEulerAngles.z);
			_dynamicObjTransform.localEulerAngles = new UnityEngine.Vector3(_dynamicObjTransform.localEulerAngles.x, _dynamicObjTransform.localEulerAngles.y - _angle, _dynamicObjTransform.localEulerAngles.z);
		}
		else
		{
			_dynamicObjTransform.localEulerAngles = new UnityEngine.Vector3(_dynamicObjTransform.localEulerAngles.x, _dynamicObjTransform.localEulerAngles.y + _angle, _dynamicObjTransform.localEulerAngles.z);
		}
		float num = UnityEngine.Mathf.Tan(LevelConstants.FieldOfViewDegrees * 0.01745329238474369f);
		// The roll is set to -atan(sin(yaw) * tan(FieldOfViewDegrees)) in degrees. The two
		// constants convert between degrees and radians.
		float z = -UnityEngine.Mathf.Atan(UnityEngine.Mathf.Sin(_dynamicObjTransform.localEulerAngles.y * 0.01745329238474369f) * num) * 57.29577636718751f;
		_dynamicObjTransform.localEulerAngles = new UnityEngine.Vector3(_dynamicObjTransform.localEulerAngles.x, _dynamicObjTransform.localEulerAngles.y, z);
		// The velocity follows the final yaw; for example, yaw 0 with speed 500 gives _speedX -500
		// and _speedZ 0.
		_speedX = -_speed * UnityEngine.Mathf.Cos(_dynamicObjTransform.localEulerAngles.y * 0.01745329238474369f);
		_speedZ = _speed * UnityEngine.Mathf.Sin(_dynamicObjTransform.localEulerAngles.y * 0.01745329238474369f);
		_minSpeedX = -_minSpeed * UnityEngine.Mathf.Cos(_dynamicObjTransform.localEulerAngles.y * 0.01745329238474369f);
		_minSpeedZ = _minSpeed * UnityEngine.Mathf.Sin(_dynamicObjTransform.localEulerAngles.y * 0.01745329238474369f);
		// This set holds the keys of entities already hit, so each key is hit at most once per
		// wave.
		_hittedList = new System.Collections.Generic.HashSet<int>();
		this._createSound = (UnityEngine.AudioSource)((UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset(AudioData.FlySwordNearAttackSound) as UnityEngine.GameObject))).GetComponent(typeof(UnityEngine.AudioSource));
		this._createSound.loop = false;
		this._hitSound = (UnityEngine.AudioSource)((UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset(AudioData.FlySwordFarAttackElectSound) as UnityEngine.GameObject))).GetComponent(typeof(UnityEngine.AudioSource));
		this._hitSound.loop = false;
		if (!AudioGeneralLogicV2.IsSoundMuted())
		{
			this._createSound.Play();
		}
	}

	protected override void UpdateView()
	{
	}

	protected override void UpdateState()
	{
		// While the level reports the action state, any playing sound is paused. Otherwise a sound
		// with a nonzero playback position that is not playing is resumed, unless sound is muted.
		if (MonoBasicLevel.levelManager.IsInActionState())
		{
			bool isPlaying = this._createSound.isPlaying;
			if (isPlaying)
			{
				this._createSound.Pause();
			}
			bool isPlaying2 = this._hitSound.isPlaying;
			if (isPlaying2)
			{
				this._hitSound.Pause();
			}
		}
		else
		{
			if (this._createSound.time != 0.0 && !this._createSound.isPlaying)
			{
				if (!AudioGeneralLogicV2.IsSoundMuted())
				{
					this._createSound.Play();
				}
			}
			if (this._hitSound.time != 0.0)
			{
				bool isPlaying3 = this._hitSound.isPlaying;
				if (!isPlaying3)
				{
					if (!AudioGeneralLogicV2.IsSoundMuted())
					{
						this._hitSound.Play();
					}
				}
			}
		}
		// _time counts down from _totalTime, so this range is the elapsed window from 0.035 to 0.6
		// seconds, which uses the slow velocity. In both branches y is then recomputed from z.
		if (_time <= _totalTime - MIN_SPEED_START_TIME && _time >= _totalTime - MIN_SPEED_END_TIME)
		{
			_dynamicObjTransform.position = new UnityEngine.Vector3(_dynamicObjTransform.position.x + _minSpeedX * UnityEngine.Time.deltaTime, _dynamicObjTransform.position.y, _dynamicObjTransform.position.z + _minSpeedZ * UnityEngine.Time.deltaTime);
			_dynamicObjTransform.position = new UnityEngine.Vector3(_dynamicObjTransform.position.x, _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent, _dynamicObjTransform.position.z);
		}
		else
		{
			_dynamicObjTransform.position = new UnityEngine.Vector3(_dynamicObjTransform.position.x + _speedX * UnityEngine.Time.deltaTime, _dynamicObjTransform.position.y, _dynamicObjTransform.position.z + _speedZ * UnityEngine.Time.deltaTime);
			_dynamicObjTransform.position = new UnityEngine.Vector3(_dynamicObjTransform.position.x, _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent, _dynamicObjTransform.position.z);
		}
		_time -= UnityEngine.Time.deltaTime;
		// The !(> 0) test also ends the wave if _time is NaN.
		if (!(_time > 0))
		{
			MarkForDestroy();
		}
		else
		{
			// Which entity types are collected depends on whether the owner is an ally.
			int[] entityTypeID = (!_owner.IsAlly()) ? EntityData.hfz : EntityData.hfr;
			System.Collections.Generic.List<Combat.IAttackerUnit> areaEntityList = CollisionManager.GetBlockersAlong(this, entityTypeID, CollisionManager.ReachCheck);
			System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(areaEntityList);
			while (enumerator.MoveNext())
			{
				object o = enumerator.Current;
				Combat.IAttackerUnit entity = (Combat.IAttackerUnit)Boo.Lang.Runtime.RuntimeServices.Coerce(o, typeof(Combat.IAttackerUnit));
				int num = default(int);
				if (entity is BaseNPC)
				{
					// The value from GetHitForce is the key stored in _hittedList. An entity of
					// none of the four listed types keeps key 0, so only the first such entity is
					// hit.
					num = (entity as BaseNPC).GetHitForce();
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, entity);
				}
				else
				{
					if (entity is BaseDynamicObject)
					{
						num = (entity as BaseDynamicObject).GetHitForce();
						UnityScript.Lang.UnityRuntimeServices.Update(enumerator, entity);
					}
					else
					{
						if (entity is BaseContainer)
						{
							num = (entity as BaseContainer).GetHitForce();
							UnityScript.Lang.UnityRuntimeServices.Update(enumerator, entity);
						}
						else
						{
							if (entity is BasicPlayer)
							{
								num = (entity as BasicPlayer).GetHitForce();
								UnityScript.Lang.UnityRuntimeServices.Update(enumerator, entity);
							}
						}
					}
				}
				if (!_hittedList.Contains(num))
				{
					if (!AudioGeneralLogicV2.IsSoundMuted())
					{
						this._hitSound.Play();
					}
					bool flag13 = _hittedList.Add(num);
					InteractiveManager.ApplyInteraction(this, entity, new int[]
					{
						InteractiveManager.Tag01,
						InteractiveManager.Tag45
					});
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, entity);
				}
			}
		}
	}

	public virtual void MarkForDestroy()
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
		// Each sound object is destroyed after its clip length before the base release runs.
		UnityEngine.Object.Destroy(this._createSound.gameObject, this._createSound.clip.length);
		UnityEngine.Object.Destroy(this._hitSound.gameObject, this._hitSound.clip.length);
		base.Release();
	}

	public override int GetRadius()
	{
		// This truncates _attackRange, and GetReach returns the same value.
		return (int)_attackRange;
	}

	public override float GetHeightValue()
	{
		return NPC370SwordWave.WaveAttackScale;
	}

	public override Combat.IComboChain GetNextCombo()
	{
		// Returns null if the owner does not implement IComboChain.
		return (this._owner as Combat.IComboChain);
	}

	public override int GetReach()
	{
		return (int)_attackRange;
	}

	public virtual AttackData GetAttackInfo(Combat.IAttackerUnit entity)
	{
		UnityEngine.Vector3 position = entity.GetPosition();
		// The direction flag passed in is IsPlayer(), and the angle is the atan2 of the z and x
		// offsets from the wave to the entity in radians.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _attackValue, IsPlayer(), true, _retreatDistance, (float)UnityEngine.Mathf.Atan2(position.z - _dynamicObjTransform.position.z, position.x - _dynamicObjTransform.position.x), 0, 0, 3, 2, 0, 1));
	}

	public virtual bool IsTargetVisible(Combat.IAttackerUnit ie)
	{
		// Ignores ie and returns IsPlayer().
		return IsPlayer();
	}

	public virtual float GetDistance()
	{
		return _currentHPAttackRatio;
	}

	public virtual float GetHeight()
	{
		return 0;
	}
}
