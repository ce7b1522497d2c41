/// <summary>
/// Drives a flying NPC that moves sideways in one direction until its lifetime runs out, then fades
/// and is marked for destruction. Speed and direction come either from the constructor or from
/// SetMoveSpeedX and SetMoveVector. UpdateState waits out the born animation first. After that it
/// refreshes the target, moves and checks for a collision on each frame. Death or a collision moves
/// both timers straight into the fade phase. When the fade timer expires, the shadow is dropped and
/// the flasher is started, and a running flasher stops both movement and further collisions.
/// </summary>
[System.Serializable]
public class NPC320Flight : NPCAutomatic
{
	[System.NonSerialized]
	protected static float MoveSpeedFactor = 0.600000023841858f;
	protected int _movetoLeft;
	protected float MAX_MOVE_SPEED;
	protected float _speedUpTime;
	protected string BORN_ANI;
	protected string RUN_ANI;
	protected string HIT_ANI;
	protected UnityEngine.AudioSource _explodeSound;
	protected UnityEngine.AudioSource _laughSound;

	/// <summary>
	/// With byDistance the flight covers value units (its sign gives the way) within its life;
	/// otherwise value is the owner and the spawner sets the speed and the life.
	/// </summary>
	public NPC320Flight(UnityEngine.GameObject Obj, int MMID, int SCppID, int EnemyType, int value, bool byDistance) : base(Obj, MMID, SCppID, EnemyType)
	{
		// The sign of value gives only the direction: any negative value means -1, and zero or
		// positive means 1.
		_movetoLeft = value < 0 ? -1 : 1;
		// The speed is the distance divided by whatever _existTimeLeft holds at this point. For
		// example, value -400 with 5 seconds left gives _movetoLeft -1 and MAX_MOVE_SPEED 80.
		// Without byDistance the speed keeps its default until SetMoveSpeedX sets it.
		if (byDistance)
			MAX_MOVE_SPEED = UnityEngine.Mathf.Abs(value) / _existTimeLeft;
		else
			_ownerID = value;
		_explodeSound = LoadSound(AudioData.NpcBombExplodeSound);
		_laughSound = LoadSound(AudioData.NpcThrowExplodeSound);
	}

	/// <summary>
	/// Instantiates the sound prefab loaded from the asset bundle and parents it under the NPC's
	/// transform so it follows the NPC. Returns the prefab's AudioSource.
	/// </summary>
	private UnityEngine.AudioSource LoadSound(string path)
	{
		UnityEngine.GameObject sound = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(path) as UnityEngine.GameObject);
		sound.transform.parent = _dynamicObjTransform;
		return (UnityEngine.AudioSource)sound.GetComponent(typeof(UnityEngine.AudioSource));
	}

	/// <summary>Flies at the given speed; its sign gives the way.</summary>
	public virtual void SetMoveSpeedX(float speedX)
	{
		_movetoLeft = speedX < 0 ? -1 : 1;
		// The magnitude is scaled by MoveSpeedFactor. For example, speedX -200 gives _movetoLeft
		// -1 and MAX_MOVE_SPEED 120.
		MAX_MOVE_SPEED = UnityEngine.Mathf.Abs(speedX) * MoveSpeedFactor;
	}

	/// <summary>Lives for the given time; the fade starts just before it ends.</summary>
	public virtual void SetMoveVector(float lifetime)
	{
		_existTimeLeft = lifetime;
		// The fade phase is made to start FlashUpTime - 0.1 seconds before the end of the
		// lifetime. This is the same gap that UpdateState and CheckInteraction set when they force
		// the fade.
		_flashTimeLeft = _existTimeLeft - NPCAutomatic.FlashUpTime + 0.1f;
	}

	protected override void InitializeNpc()
	{
		// Both attack and HP are looked up from NPC_320_Data by the current design level index.
		// The spawner can still override them through SetAttackValue and SetHp.
		_attackValue = NPC_320_Data.GetScaledVerticalOffset(MonoBasicLevel.levelManager.GetDesignLevelIndex());
		_HP = new BoundedResource(NPC_320_Data.GetScaledHorizontalOffset(MonoBasicLevel.levelManager.GetDesignLevelIndex()), false);
		_existTimeLeft = 5f;
		_flashTimeLeft = _existTimeLeft - NPCAutomatic.FlashUpTime + 0.1f;
		STATE_KEEP_TIME = new float[]
		{
			0.333f,
			0,
			0
		};
		BORN_ANI = "Monster01Born";
		RUN_ANI = "Monster01Run";
		HIT_ANI = "Monster01Hit";
		// The born and hit clips play once, while the run clip loops at 1.75 times speed.
		// UpdateState switches to the run clip once the initial state time has elapsed.
		_dynamicObjAnimation[BORN_ANI].wrapMode = UnityEngine.WrapMode.Once;
		_dynamicObjAnimation[RUN_ANI].wrapMode = UnityEngine.WrapMode.Loop;
		_dynamicObjAnimation[RUN_ANI].speed = 1.75f;
		_dynamicObjAnimation[HIT_ANI].wrapMode = UnityEngine.WrapMode.Once;
		bool ignore = _dynamicObjAnimation.Play(BORN_ANI);
		_currentState = NPCAutomatic.InitialStateIndex;
		_currentStateTimeLeft = STATE_KEEP_TIME[NPCAutomatic.InitialStateIndex];
	}

	protected override void UpdateState()
	{
		int i = 0;
		// Null entries are removed in place. Stepping i back after each removal keeps the element
		// that shifts into slot i from being skipped.
		for (; i < _continuesHurtFlyText.Count; i = i + 1)
		{
			if (_continuesHurtFlyText[i] == null)
			{
				_continuesHurtFlyText.RemoveAt(i);
				i--;
			}
		}
		// Any state other than the initial state and StateBorn throws, so _currentState must only
		// ever hold these two values.
		if (_currentState == NPCAutomatic.InitialStateIndex)
		{
			_currentStateTimeLeft -= UnityEngine.Time.deltaTime;
			if (_currentStateTimeLeft <= 0)
			{
				_currentState = NPCAutomatic.StateBorn;
				bool ignore = _dynamicObjAnimation.Play(RUN_ANI);
			}
		}
		else if (_currentState == NPCAutomatic.StateBorn)
		{
			RefreshAttackTarget();
			UpdateMovement();
			CheckInteraction();
		}
		else
		{
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		// A dead NPC that is not yet fading is moved into the fade phase at once. The timers are
		// pinned to these values every frame until the flasher runs.
		if (IsDead4() && !_flasher.IsFlashing())
		{
			_existTimeLeft = NPCAutomatic.FlashUpTime - 0.1f;
			_flashTimeLeft = 0;
		}
		else
		{
			_existTimeLeft -= UnityEngine.Time.deltaTime;
			_flashTimeLeft -= UnityEngine.Time.deltaTime;
		}
		if (_existTimeLeft <= 0)
		{
			MarkForDestroy();
		}
		// The shadow is released only once because the field is nulled afterwards. The flasher is
		// started only if it is not already running.
		if (_flashTimeLeft <= 0)
		{
			if (_shadow != null)
			{
				_shadow.MarkForDestruction();
				_shadow = null;
			}
			if (!_flasher.IsFlashing())
			{
				_flasher.Start(1);
			}
		}
		if (_flasher != null)
		{
			_flasher.Update();
		}
		if (_hitFlasher != null)
		{
			_hitFlasher.Update();
		}
	}

	protected override void UpdateView()
	{
	}

	protected override void RefreshAttackTarget()
	{
	}

	protected override void UpdateMovement()
	{
		bool flag = _flasher.IsFlashing();
		if (!flag)
		{
			_speedUpTime += UnityEngine.Time.deltaTime;
			// Lerp clamps its factor to [0, 1], so the speed ramps up over the first second and
			// then holds. For example, with MAX_MOVE_SPEED 80 going left, _speedX is -40 at 0.5
			// seconds and -80 from 1 second on. Only x changes.
			_speedX = UnityEngine.Mathf.Lerp(0, MAX_MOVE_SPEED * (int)_movetoLeft, _speedUpTime);
			_dynamicObjTransform.position = new UnityEngine.Vector3(_dynamicObjTransform.position.x + _speedX * UnityEngine.Time.deltaTime, _dynamicObjTransform.position.y, _dynamicObjTransform.position.z);
		}
	}

	public virtual float GetAttackValue(UnityEngine.Vector3 area, int LayerIndex, bool isPlayer)
	{
		return _attackValue;
	}

	public override int GetFaction()
	{
		// Returns 0 once dead and 60 otherwise.
		return IsDead4() ? 0 : 60;
	}

	public override int GetReach()
	{
		return 80;
	}

	public override void MarkForDestroy()
	{
		_isToBeDestroyed = true;
	}

	protected override void CheckInteraction()
	{
		if (_flasher.IsFlashing())
		{
			return;
		}
		// Only the first entity found with EntityData.hgb and Tag01 counts. It triggers the damage
		// effect and the fade phase, and the flasher started later in the same UpdateState makes
		// later calls return early.
		Combat.IAttackerUnit entity = InteractiveManager.InteractFirst(this, EntityData.hgb, new int[]
		{
			InteractiveManager.Tag01
		});
		if (entity != null)
		{
			MonoBasicLevel.levelManager.GetParticleManager().AddNPCDamageToPlayerEffect(_dynamicObjTransform.position);
			_existTimeLeft = NPCAutomatic.FlashUpTime - 0.1f;
			_flashTimeLeft = 0;
			if (!AudioGeneralLogicV2.IsSoundMuted())
			{
				PlaySound(_explodeSound);
			}
		}
	}

	public override void ReleaseSounds()
	{
		// Each sound object is destroyed after its clip length, so a clip that is still playing
		// can finish.
		UnityEngine.Object.Destroy(this._explodeSound.gameObject, this._explodeSound.clip.length);
		UnityEngine.Object.Destroy(this._laughSound.gameObject, this._laughSound.clip.length);
		base.ReleaseSounds();
	}

	public virtual void SetHp(float value)
	{
		_HP = new BoundedResource(value, false);
	}

	public virtual void SetAttackValue(float value)
	{
		_attackValue = value;
	}

	public override Combat.IComboChain GetOwner()
	{
		// The owner is resolved by _ownerID through the NPC manager on every call. The constructor
		// sets the id only when byDistance is false.
		return MonoBasicLevel.levelManager.GetNpcManager().FindNPCById(_ownerID);
	}
}
