/*
 * Runs a shrinking circular area for an NPC. The radius starts at _maxRadius and shrinks at
 * _shrinkSpeed until it reaches _minRadius, at which point the object is marked for destroy. Each
 * state update records whether the live player is inside or outside the circle on the x–z plane.
 * Whenever that side changes between two updates, in either direction, it applies an interaction
 * to the player. Eight glow particles orbit at the current radius and fade out near the end, and a
 * looping sound pauses and resumes with the level's action state. GetHealth returns the imprison
 * time given at construction.
 */
using UnityEngine;
using Combat;

[System.Serializable]
public class NPC370ImprisonArea : BaseDynamicObject, IHealthSource
{
	static int s_DynamicObjectDataIndex = DynamicObjectData.ObjectIdEntry47;


	#region Destory Related
	float _minRadius;
	float _maxRadius;

	float _shrinkSpeed;

	float _imprisonTime;

	/// <summary>
	/// Shrinks every state update and is read both for the player's inside or outside test and for
	/// the glow orbit radius.
	/// </summary>
	float _currentRadius;

	float _existTimeLeft;
	#endregion

	#region Stop Area Attack
	/// <summary>
	/// These values match the 0, 1 and 2 cases in UpdateState's switch; NONE keeps its default of
	/// 0.
	/// </summary>
	static int POSITION_STATUS_NONE;
	static int POSITION_STATUS_INSIDE_CIRCLE = 1;
	static int POSITION_STATUS_OUTSIDE_CIRCLE = 2;

	int _playerPositionStatus;
	#endregion


	bool _isToBeDestroyed;

	// Owner
	BaseNPC _owner;

	BaseShurikenParticle[] _particleEffect;
	const int TOTAL_GLOW_GAMEOBJ_COUNT = 8;
	/// <summary>
	/// Height added to the glows, both when spawned and on every orbit update.
	/// </summary>
	const int FLOAT_PARTICLE_HEIGHT = 70;
	static float GLOW_FADE_IN_TIME = 1.4f;
	protected static Color FlashColor = new Color(1f, 1f, 1f, 0.05f);
	protected static float FadeOutThreshold = 0.6f;
	protected static float FadeTime = 0.1f;
	protected Flasher[] _fadeOutFlasher;
	protected static float FlashDuration;
	protected static int FadeOutMode = 1;

	protected AudioSource _loopSound;


	public NPC370ImprisonArea(GameObject modelObject, int mapCoordinatePosX, int mapCoordinatePosZ, int dynamicObjectType, float minRadius, float maxRadius, float shrinkSpeed, float imprisonTime, BaseNPC owner)
	: base(modelObject, s_DynamicObjectDataIndex, mapCoordinatePosX, mapCoordinatePosZ, dynamicObjectType)
	{
		_minRadius = minRadius;
		_maxRadius = maxRadius;

		_shrinkSpeed = shrinkSpeed;

		_imprisonTime = imprisonTime;

		_owner = owner;

		_isToBeDestroyed = false;

		_playerPositionStatus = POSITION_STATUS_NONE;
		_currentRadius = _maxRadius;

		// Lifetime is the time to shrink from max to min: max 300, min 100 and speed 50 give 4 s.
		_existTimeLeft = (_maxRadius - _minRadius) / _shrinkSpeed;

		_particleEffect = new BaseShurikenParticle[TOTAL_GLOW_GAMEOBJ_COUNT];
		_fadeOutFlasher = new Flasher[TOTAL_GLOW_GAMEOBJ_COUNT];


		_loopSound = (Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.Npc370GirlSealSound) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource;
		_loopSound.loop = true;

		// The sound starts only if unmuted here; UpdateState resumes it only when its playback
		// time is nonzero.
		if (!AudioGeneralLogicV2.IsSoundMuted())
			_loopSound.Play();
	}


	#region Monobehaviours
	protected override void UpdateView()
	{
		for (int index = 0; index < TOTAL_GLOW_GAMEOBJ_COUNT; ++index)
		{
			BaseShurikenParticle particle = null;

			// Glows are spawned lazily on the first view update, each with a Flasher used later
			// for the fade-out.
			if (_particleEffect[index] == null)
			{
				Vector3 spawnPosition = _dynamicObjTransform.position;
				spawnPosition.y = spawnPosition.y + FLOAT_PARTICLE_HEIGHT;

				particle = MonoBasicLevel.levelManager.GetShurikenParticleManager().SpawnParticle(ShurikenParticleData.IMPRISON_AREA_GLOW, spawnPosition);
				_fadeOutFlasher[index] = new Flasher(particle.GetTransform().renderer, FlashColor, FadeOutThreshold, FadeTime, FlashDuration, Flasher.ColorFlag);
				particle.GetTransform().renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
				_particleEffect[index] = particle;
			}

			particle = _particleEffect[index];
			if (particle == null)
			{
				break;
			}

			// Phase advances 0.5 × 1.4 = 0.7 turns per second, and index / 8 spaces the glows
			// evenly: index 2 adds 0.25 turn, or 90°.
			float phase = Time.time * 0.5f * GLOW_FADE_IN_TIME + index * 1f / TOTAL_GLOW_GAMEOBJ_COUNT;
			Vector3 orbitPosition = _dynamicObjTransform.position + Quaternion.Euler(0f, 360 * phase % 360, 0f) * Vector3.right * _currentRadius;
			// Height is derived from z via the field-of-view tangent before the float offset is
			// added.
			orbitPosition.y = orbitPosition.z * LevelConstants.FieldOfViewTangent;
			particle.GetTransform().position = orbitPosition;

			Vector3 floatPosition = particle.GetTransform().position;
			floatPosition.y = floatPosition.y + FLOAT_PARTICLE_HEIGHT;
			particle.GetTransform().position = floatPosition;

			// In the last FadeOutThreshold (0.6) seconds, each glow first starts its flasher and
			// stops emitting, then updates the flash on later frames.
			if (_existTimeLeft < FadeOutThreshold)
			{
				if (_fadeOutFlasher[index].IsFlashing())
				{
					_fadeOutFlasher[index].Update();
				}
				else
				{
					_fadeOutFlasher[index].Start(FadeOutMode);
					if (_particleEffect[index] != null)
					{
						_particleEffect[index].StopEmission();
					}
				}
			}
		}
	}

	protected override void UpdateState()
	{
		_currentRadius -= Time.deltaTime * _shrinkSpeed;
		_existTimeLeft -= Time.deltaTime;
		if (_existTimeLeft <= 0)
		{
			_isToBeDestroyed = true;
		}

		BasicPlayer player = MonoBasicLevel.levelManager.GetPlayer();

		if (player != null)
		{
			if (player.IsAlive())
			{
				Vector3 tempPlayer = player.GetPosition();
				float planeDistance = Vector2.Distance(new Vector2(tempPlayer.x, tempPlayer.z), new Vector2(_dynamicObjTransform.position.x, _dynamicObjTransform.position.z));

				// A player standing exactly on the radius counts as inside.
				int resultStatus = planeDistance <= _currentRadius ? POSITION_STATUS_INSIDE_CIRCLE : POSITION_STATUS_OUTSIDE_CIRCLE;

				bool isAttack = false;
				// From NONE nothing happens, so the first update only records the player's side.
				// An attack follows whenever the side flips, for example inside then outside.
				switch (_playerPositionStatus)
				{
					case 0:
						break;
					case 1:
						isAttack = resultStatus == POSITION_STATUS_OUTSIDE_CIRCLE;
						break;
					case 2:
						isAttack = resultStatus == POSITION_STATUS_INSIDE_CIRCLE;
						break;
				}

				_playerPositionStatus = resultStatus;

				if (isAttack)
				{
					InteractiveManager.ApplyInteraction(
					this,
					player,
					new int[] { InteractiveManager.Tag46 });
				}


			}
		}

		// While the level manager reports the action state, the loop sound is paused; afterwards
		// it resumes only if unmuted.
		if (MonoBasicLevel.levelManager.IsInActionState())
		{
			if (_loopSound.isPlaying)
			{
				_loopSound.Pause();
			}
		}
		else
		{
			if (_loopSound.time != 0)
			{
				if (!AudioGeneralLogicV2.IsSoundMuted())
				{
					if (!_loopSound.isPlaying)
					{
						_loopSound.Play();
					}
				}
			}
		}
	}
	#endregion

	#region Bounding Collider Management
	public override bool IsMarkedForDestroy()
	{
		return _isToBeDestroyed;
	}
	#endregion

	public override void Tick()
	{
		base.Tick();
	}

	public override void Release()
	{
		base.Release();

		// The sound object is destroyed at once, unlike the blast, which delays until its clip
		// ends.
		if (_loopSound != null)
		{
			_loopSound.Stop();
			Object.Destroy(_loopSound.gameObject);
		}

		// Flashers are reset, and glows are detached and returned to the pool rather than
		// destroyed.
		for (int index = 0; index < TOTAL_GLOW_GAMEOBJ_COUNT; ++index)
		{
			if (_fadeOutFlasher[index] != null)
			{
				_fadeOutFlasher[index].Reset();
				_fadeOutFlasher[index] = null;
			}

			if (_particleEffect[index] != null)
			{
				_particleEffect[index].GetTransform().parent = null;
				_particleEffect[index].ReturnToPool();
			}
		}

		return;
	}

	#region HintMethod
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
	#endregion

	/// <summary>
	/// Returns the imprison time given to the constructor.
	/// </summary>
	public virtual float GetHealth()
	{
		return _imprisonTime;
	}
}
