/// <summary>
/// Models a timed stone with health that blocks its tile with an invisible barrier, beats a heart
/// sound while alive, and ends either by damage or by running out of lifetime. Hits arrive through
/// IsValid, which caps the damage and enforces a cooldown. Emptying the health starts a die flash,
/// while a timeout triggers an area interaction, the explode sound and a camera shake. Every state
/// change goes through TransState, which reports the new state to the callback set by RegCallBack,
/// so RegCallBack has to run before the first transition.
/// </summary>
[System.Serializable]
public class NPC370Stone : BaseDynamicObject, Combat.IHitInfoProvider, Combat.IAttackInfo, Combat.ITargetable
{
	[System.NonSerialized]
	protected static int ObjectTypeId = DynamicObjectData.ObjectIdEntry45;
	[System.NonSerialized]
	public static int ScoreValue = 100;
	[System.NonSerialized]
	public static int AttackPower = 100;
	[System.NonSerialized]
	public static int SightRange = 100000;
	[System.NonSerialized]
	public static float DefaultTimeout = 60;
	/// <summary>
	/// This defaults to 0, which matches none of StateAlive, StateDying or StateGone. UpdateState
	/// therefore does nothing until TransState(StateAlive) is called.
	/// </summary>
	[System.NonSerialized]
	public static int InitialState;
	[System.NonSerialized]
	public static int StateAlive = 1;
	[System.NonSerialized]
	public static int StateDying = 2;
	[System.NonSerialized]
	public static int StateGone = 3;
	[System.NonSerialized]
	public static float HeartSoundBaseSpeed = 1f;
	[System.NonSerialized]
	public static float HeartSoundReplayInterval = 1.35f;
	protected bool _isToBeDestroyed;
	protected BoundedResource Health;
	protected Flasher _dieFlasher;
	protected Flasher _hitFlasher;
	protected float _existTimeLeft;
	protected float CAMERA_SHAKE_TIME;
	protected float CAMERA_SHAKE_RANGE;
	protected float _maxBeHitIntervalTime;
	/// <summary>
	/// This is the hit cooldown. IsValid rejects hits while it is above zero, and UpdateState
	/// counts it down only in StateAlive.
	/// </summary>
	protected float _lastBeHitIntervalTime;
	protected float _existTime;
	protected float _beHitMaxValue;
	protected float _maxHP;
	protected float _currentHPAttackRatio;
	protected float _retreatDistance;
	private int _state;
	private Boo.Lang.ICallable _transitCallBack;
	private BaseBarrier _barrier;
	private HPBar _HPBar;
	protected UnityEngine.AudioSource _explodeSound;
	protected UnityEngine.AudioSource _landSound;
	protected UnityEngine.AudioSource _heartSound;

	/// <summary>
	/// This multiplies the heart beat rate and is set by HeartSoundSpeed.
	/// </summary>
	public float _heartSoundSpeed;
	/// <summary>
	/// Starts at 0, so the first alive frame plays the heart sound at once.
	/// </summary>
	public float _heartSoundReplayTime;

	public NPC370Stone(UnityEngine.GameObject go, int instID, int x, int z, float existTime, float hitResult, float hp, float currentHPAttackRatio, float r, float maxBeHitIntervalTime) : base(go, NPC370Stone.ObjectTypeId, x, z, instID)
	{
		CAMERA_SHAKE_TIME = 0.2f;
		CAMERA_SHAKE_RANGE = 3f;
		_maxBeHitIntervalTime = 0.2f;
		_heartSoundSpeed = 1f;
		_existTime = existTime;
		_beHitMaxValue = hitResult;
		_maxHP = hp;
		_currentHPAttackRatio = currentHPAttackRatio;
		_retreatDistance = r;
		_maxBeHitIntervalTime = maxBeHitIntervalTime;
		_isToBeDestroyed = false;
		Health = new BoundedResource(_maxHP, false);
		_dieFlasher = new Flasher((UnityEngine.Renderer)_dynamicObjView.GetComponentInChildren(typeof(UnityEngine.Renderer)), NPCData.GhostColor, NPCData.ShadowBlurX, NPCData.ShadowBlurY, NPCData.ShadowBlurZ, Flasher.ColorFlag);
		_hitFlasher = new Flasher((UnityEngine.Renderer)_dynamicObjView.GetComponentInChildren(typeof(UnityEngine.Renderer)), StaticObjectData.ftv, StaticObjectData.ftw, StaticObjectData.ftx, StaticObjectData.fty, Flasher.EmissionFlag);
		// The barrier sits on the stone's tile until TransState enters StateDying and kills it.
		_barrier = MonoBasicLevel.levelManager.GetStaticObjectManager().AddInvisibleBarrier(x, z);
		_existTimeLeft = _existTime;
		((MonoNPC370StoneScript)_dynamicObjTransform.Find("Relative/Stone").GetComponent(typeof(MonoNPC370StoneScript))).Init(this);
		this._explodeSound = (UnityEngine.AudioSource)((UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset(AudioData.Npc370FoxStoneExplodeSound) as UnityEngine.GameObject))).GetComponent(typeof(UnityEngine.AudioSource));
		this._explodeSound.loop = false;
		this._landSound = (UnityEngine.AudioSource)((UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset(AudioData.Npc370FoxStoneGroundSound) as UnityEngine.GameObject))).GetComponent(typeof(UnityEngine.AudioSource));
		this._landSound.loop = false;
		this._heartSound = (UnityEngine.AudioSource)((UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset(AudioData.Npc370FoxStoneHeartSound) as UnityEngine.GameObject))).GetComponent(typeof(UnityEngine.AudioSource));
		this._heartSound.loop = false;
		_state = NPC370Stone.InitialState;
		_HPBar = new HPBar(_dynamicObjTransform, new UnityEngine.Vector3(0, 150, 0));
		// The HP bar is created 150 units above the stone but stays hidden at zero scale until
		// StateAlive.
		_HPBar.GetView().localScale = UnityEngine.Vector3.zero;
	}

	protected override void UpdateView()
	{
		_dieFlasher.Update();
		_hitFlasher.Update();
	}

	protected override void UpdateState()
	{
		if (_state == NPC370Stone.StateAlive)
		{
			_lastBeHitIntervalTime -= UnityEngine.Time.deltaTime;
			_existTimeLeft -= UnityEngine.Time.deltaTime;
			if (_existTimeLeft <= 0)
			{
				TransState(NPC370Stone.StateDying);
				PlayDeathEffect(false);
			}
			else
			{
				this._heartSoundReplayTime -= UnityEngine.Time.deltaTime;
				// Playback is rescheduled every HeartSoundReplayInterval / (_heartSoundSpeed *
				// HeartSoundBaseSpeed) seconds. For example, speed 1 gives 1.35 seconds and speed
				// 2 gives 0.675 seconds. While muted, the timer still resets but nothing plays.
				if (this._heartSoundReplayTime <= 0.0)
				{
					this._heartSoundReplayTime = NPC370Stone.HeartSoundReplayInterval / (this._heartSoundSpeed * NPC370Stone.HeartSoundBaseSpeed);
					if (!AudioGeneralLogicV2.IsSoundMuted())
					{
						// A beat still playing when the next one is due is stopped. The timer is
						// zeroed so the sound restarts on the following frame.
						if (this._heartSound.isPlaying)
						{
							this._heartSound.Stop();
							this._heartSoundReplayTime = 0;
						}
						else
						{
							this._heartSound.Play();
						}
					}
				}
			}
		}
		else
		{
			if (_state == NPC370Stone.StateDying)
			{
				// StateGone is reached once health is empty or the lifetime has run out, and the die
				// flash has finished.
				if (Health.IsEmpty() || _existTimeLeft <= 0)
				{
					if (!_dieFlasher.IsFlashing())
					{
						TransState(NPC370Stone.StateGone);
					}
				}
			}
		}
	}

	protected virtual void PlayDeathEffect(bool hit)
	{
		bool flag = hit;
		// The hit death only starts the die flash, and StateGone waits for that flash to finish.
		// The timeout path starts no flash, so it can reach StateGone on the next frame.
		if (flag)
		{
			_dieFlasher.Start(NPCData.ShadowSampleCount);
		}
		else
		{
			System.Collections.Generic.List<Combat.IAttackerUnit> list = InteractiveManager.InteractAllByTags(this, EntityData.hga, new int[]
			{
				InteractiveManager.Tag01,
				InteractiveManager.Tag45
			});
			if (!AudioGeneralLogicV2.IsSoundMuted())
			{
				this._explodeSound.Play();
			}
			// The height is recomputed from depth; for example, z = 200 gives y = 200 *
			// FieldOfViewTangent.
			_dynamicObjTransform.position = new UnityEngine.Vector3(_dynamicObjTransform.position.x, _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent, _dynamicObjTransform.position.z);
			MonoBasicLevel.levelManager.GetMainCamera().Shake(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
		}
	}

	public virtual void MarkForDestroy()
	{
		_isToBeDestroyed = true;
		// Besides setting the flag, this destroys each sound object after its clip length.
		UnityEngine.Object.Destroy(this._explodeSound.gameObject, this._explodeSound.clip.length);
		UnityEngine.Object.Destroy(this._landSound.gameObject, this._landSound.clip.length);
		UnityEngine.Object.Destroy(this._heartSound.gameObject, this._heartSound.clip.length);
	}

	public override bool IsMarkedForDestroy()
	{
		return _isToBeDestroyed;
	}

	public override int GetTouchRadius()
	{
		// Returns the fixed value 100.
		return NPC370Stone.ScoreValue;
	}

	public override int GetFaction()
	{
		// Returns 100 while alive and 0 in every other state.
		return (_state == NPC370Stone.StateAlive) ? NPC370Stone.AttackPower : 0;
	}

	public override int GetReach()
	{
		return NPC370Stone.SightRange;
	}

	public override float GetHeightValue()
	{
		return 1;
	}

	public virtual AttackData GetAttackInfo(Combat.IAttackerUnit entity)
	{
		UnityEngine.Vector3 position = entity.GetPosition();
		// The direction flag is true when the entity lies left of the stone. The angle is atan2 of
		// the z and x offsets in radians, so an entity straight ahead in +z gives π/2. The combo
		// chain is the NPC found by _ownerID.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), 1, (entity.GetPosition().x - _dynamicObjTransform.position.x < 0), true, _retreatDistance, (float)UnityEngine.Mathf.Atan2(position.z - _dynamicObjTransform.position.z, position.x - _dynamicObjTransform.position.x), 0, 0, 3, 2, 0, 1));
	}

	public override bool IsAlive()
	{
		// True in StateAlive and StateDying, and false both before activation and in StateGone.
		bool flag = _state == NPC370Stone.StateAlive;
		if (!flag)
		{
			flag = _state == NPC370Stone.StateDying;
		}
		return flag;
	}

	public virtual bool IsValid(Combat.IAttackerUnit entity, AttackData ad)
	{
		// A hit is refused outside StateAlive, on empty health, or during the cooldown. In each of
		// these cases no damage, number or flash is applied.
		if (_state != NPC370Stone.StateAlive || Health.IsEmpty() || _lastBeHitIntervalTime > 0)
		{
			return false;
		}
		// Each hit is capped at _beHitMaxValue. For example, 500 computed damage with a cap of 200
		// consumes 200 and shows 200; the shown number is truncated to an int.
		float num = UnityEngine.Mathf.Min(_beHitMaxValue, DataLogicV2.CalculateIncomingDamage(this, ad));
		int arg = 1;
		Health.Consume(num);
		UnityEngine.GameObject go = MonoBasicLevel.levelManager.GetInLevelUI().ShowNumber(arg, (int)num, _dynamicObjTransform.position, false);
		_hitFlasher.Start(StaticObjectData.ftz);
		if (Health.IsEmpty())
		{
			TransState(NPC370Stone.StateDying);
			PlayDeathEffect(true);
		}
		_HPBar.UpdateHPBar(Health.GetFillRatio());
		_lastBeHitIntervalTime = _maxBeHitIntervalTime;
		return true;
	}

	public virtual float GetHpRatio()
	{
		// Returns the current health amount from Health.
		return Health.GetCurrent();
	}

	public override UnityEngine.Vector3 GetPosition()
	{
		return _dynamicObjTransform.position;
	}

	public virtual bool IsTargetVisible(Combat.IAttackerUnit ie)
	{
		// True when ie lies left of the stone.
		return ie.GetPosition().x - _dynamicObjTransform.position.x < 0;
	}

	public virtual float GetDistance()
	{
		return _currentHPAttackRatio;
	}

	public virtual float GetHeight()
	{
		return 0;
	}

	public virtual float GetSpecialEntityStateValue()
	{
		// Returns the fraction of the lifetime still left; for example, 15 seconds left of 60
		// gives 0.25.
		return _existTimeLeft / _existTime;
	}

	public virtual void TransState(int state)
	{
		_state = state;
		// StateAlive shows the HP bar and StateDying removes both the barrier and the HP bar.
		// StateGone leads to MarkForDestroy. After the state-specific step, the callback receives
		// the new state.
		if (_state == NPC370Stone.StateAlive)
		{
			_HPBar.GetView().localScale = UnityEngine.Vector3.one;
		}
		else
		{
			if (_state == NPC370Stone.StateDying)
			{
				_barrier.Kill();
				_HPBar.DestroyMySelf();
			}
			else
			{
				if (_state == NPC370Stone.StateGone)
				{
					MarkForDestroy();
				}
			}
		}
		object obj = _transitCallBack.Call(new object[]
		{
			_state
		});
	}

	public virtual int GetState()
	{
		return _state;
	}

	public virtual void RegCallBack(Boo.Lang.ICallable action)
	{
		_transitCallBack = action;
	}

	public virtual void PlayLandSound()
	{
		if (!AudioGeneralLogicV2.IsSoundMuted())
		{
			this._landSound.Play();
		}
	}

	public virtual void HeartSoundSpeed(float speed)
	{
		// Takes effect the next time UpdateState reschedules the heart beat.
		this._heartSoundSpeed = speed;
	}

	public override Combat.IComboChain GetNextCombo()
	{
		return MonoBasicLevel.levelManager.GetNpcManager().FindNPCById(_ownerID);
	}
}
