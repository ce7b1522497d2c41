/*
 * A held-trigger melee weapon state for a player: while the trigger is held it strikes up to three
 * units inside a ring-shaped sector once per cooldown period, shakes the camera on each strike,
 * and keeps looping shoot animations and sound going. UpdateState drives each frame: the base
 * update, then HandleShooting, which sets _isShooting from the controller counter and runs the
 * countdown, then UpdateAnimation, which picks clips from _currentState and _isShooting and flips
 * the weapon UVs. _isCritical is rolled once per strike, before any target is processed, and
 * GetAttackInfo reads the last rolled value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Combat;

[Serializable]
public class PlayerWithZigZaw : BasePlayerState, IAttackInfo
{
	protected bool _isShooting;

	protected bool _isTriggerDown;

	/// <summary>
	/// Counts down from CD.value; a strike happens only on a frame where it still equals CD.value
	/// exactly.
	/// </summary>
	protected float _CDTimeLeft;

	protected string STANDBY_ANI;

	protected string RUN_ANI;

	protected string RUN_SHOOT;

	protected string STANDBY_SHOOT;

	protected string STANDBY_SHOOT_ONCE;

	protected string STANDBY_DROP;

	protected string STANDBY_HIT;

	protected string RUN_HIT;

	protected string STANDBY_READY_WEAPON;

	protected string RUN_READY_WEAPON;

	protected string DIE_ANI;

	protected SafeFloat CD;

	protected float ANIMATION_CD;

	protected SafeFloat CRITICAL_RATE;

	protected SafeFloat MAX_MISS_RATE;

	protected int SHOOT_RAND_ANGLE;

	protected SafeFloat ATTACK_RADIUS;

	protected SafeFloat ATTACK_HALF_DEGREE;

	protected SafeFloat ATTACK_INNER_FACTOR;

	protected float CAMERA_SHAKE_TIME;

	protected float CAMERA_SHAKE_RANGE;

	/// <summary>
	/// Countdown to the next weapon UV swap; it starts at 0, so the first update swaps at once.
	/// </summary>
	private float _uvSwitchTimeLeft;

	/// <summary>
	/// Picks which of the two UV sets is written on the next swap.
	/// </summary>
	private bool _uvSide;

	private RoleTexture _roleTexture;

	protected bool _isCritical;

	/// <summary>
	/// Passed to PlaySound and StopSound as a sound index, like DropShootState below.
	/// </summary>
	[NonSerialized]
	protected static int StopShootState = 3;

	[NonSerialized]
	protected static int DropShootState = 4;

	[NonSerialized]
	private static float UvSwitchInterval = 0.04f;

	/// <summary>
	/// Only the first three entries of the collision list are considered per strike; later entries
	/// are skipped even if earlier ones miss.
	/// </summary>
	[NonSerialized]
	protected static int MaxHitTargets = 3;

	public PlayerWithZigZaw(Animation a, Transform b, BasicPlayer g, GameObject i, int r, int w, int x, int y, RoleTexture z, int[] @as, int[] by)
		: base(a, b, g, r, w, x, y, @as, by)
	{
		_roleTexture = z;
		STANDBY_ANI = WeaponGeneralLogicV2.StandbyAnimations[y];
		RUN_ANI = WeaponGeneralLogicV2.RunAnimations[y];
		RUN_SHOOT = WeaponGeneralLogicV2.RunShootAnimations[y];
		STANDBY_SHOOT = WeaponGeneralLogicV2.StandbyShootAnimations[y];
		STANDBY_SHOOT_ONCE = WeaponGeneralLogicV2.StandbyShootOnceAnimations[y];
		STANDBY_DROP = WeaponGeneralLogicV2.StandbyDropAnimations[y];
		STANDBY_HIT = WeaponGeneralLogicV2.StandbyHitAnimations[y];
		RUN_HIT = WeaponGeneralLogicV2.RunHitAnimations[y];
		STANDBY_READY_WEAPON = WeaponGeneralLogicV2.StandbyReadyWeaponAnimations[y];
		RUN_READY_WEAPON = WeaponGeneralLogicV2.RunReadyWeaponAnimations[y];
		DIE_ANI = "All_Die";
		// Seconds per strike. For example, 2 attacks per second with a 0.25 speed-up gives 1 / 2 /
		// 1.25 = 0.4 s, before the NEAR_CD_RATIO scaling further down.
		CD = new SafeFloat(1f / WeaponGeneralLogicV2.GetAttackSpeedPerSecond(y, w) / (1f + g.NEAR_ATTACK_SPEED_UP.value));
		ANIMATION_CD = 0.1f;
		CRITICAL_RATE = new SafeFloat(WeaponGeneralLogicV2.CriticalRates[y]);
		MAX_MISS_RATE = new SafeFloat(WeaponGeneralLogicV2.MaxMissRates[y]);
		ATTACK_RADIUS = new SafeFloat(WeaponGeneralLogicV2.AttackRadii[y]);
		ATTACK_HALF_DEGREE = new SafeFloat(WeaponGeneralLogicV2.AttackHalfDegrees[y]);
		ATTACK_INNER_FACTOR = new SafeFloat(WeaponGeneralLogicV2.AttackInnerFactors[y]);
		SHOOT_RAND_ANGLE = 0;
		CAMERA_SHAKE_TIME = WeaponGeneralLogicDataV2.GetCameraShakeTime(y);
		// The table's shake range is scaled by the camera's default smoothing.
		CAMERA_SHAKE_RANGE = BasicCamera.DefaultSmoothing * WeaponGeneralLogicDataV2.GetCameraShakeRange(y);
		_interactiveType.Add(InteractiveManager.Tag01);
		// Units with the design flag also get these extra interaction tags on every hit.
		if (MonoBasicLevel.levelManager.HasDesignFlag())
		{
			_interactiveType.AddRange(new int[5]
			{
				InteractiveManager.Tag12, InteractiveManager.Tag29, InteractiveManager.Tag31, InteractiveManager.Tag33, InteractiveManager.Tag41
			});
		}
		// The shoot sound loops so it keeps playing for as long as the trigger is held.
		base._soundList[BasePlayerState.SoundShoot].loop = true;
		// Two extra sounds are appended to the shared sound list: a looping one and a one-shot
		// one.
		AudioSource audioSource = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.ChainsawIdleLoopSound) as GameObject)).GetComponent(typeof(AudioSource));
		audioSource.loop = true;
		base._soundList.Add(audioSource);
		AudioSource audioSource2 = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.ChainsawRevSound) as GameObject)).GetComponent(typeof(AudioSource));
		audioSource2.loop = false;
		base._soundList.Add(audioSource2);
		_isShooting = false;
		_isTriggerDown = false;
		// The cooldown is scaled after the object is built. For example, 0.4 s × 0.5 = 0.2 s,
		// which later sets the shoot clip speed to 0.1 / 0.2 = 0.5.
		CD.value = CD.value * _basicPlayer.NEAR_CD_RATIO.value;
		_CDTimeLeft = 0f;
		ConfigureAnimations();
	}

	public override void ConfigureAnimations()
	{
		// Shoot clips sit on layer 2 as additive overlays over the base run and standby clips.
		// Their speed is ANIMATION_CD / CD, so one clip cycle is tied to the strike period.
		base._playerAnimation[STANDBY_SHOOT].layer = 2;
		base._playerAnimation[STANDBY_SHOOT].speed = ANIMATION_CD / CD.value;
		base._playerAnimation[STANDBY_SHOOT].blendMode = AnimationBlendMode.Additive;
		base._playerAnimation[STANDBY_SHOOT_ONCE].layer = 2;
		base._playerAnimation[STANDBY_SHOOT_ONCE].speed = ANIMATION_CD / CD.value;
		base._playerAnimation[STANDBY_SHOOT_ONCE].blendMode = AnimationBlendMode.Additive;
		base._playerAnimation[STANDBY_DROP].layer = 2;
		base._playerAnimation[STANDBY_DROP].blendMode = AnimationBlendMode.Additive;
		base._playerAnimation[RUN_SHOOT].layer = 2;
		base._playerAnimation[RUN_SHOOT].speed = ANIMATION_CD / CD.value;
		base._playerAnimation[RUN_SHOOT].blendMode = AnimationBlendMode.Additive;
		base._playerAnimation[STANDBY_HIT].layer = 1;
		base._playerAnimation[STANDBY_HIT].blendMode = AnimationBlendMode.Additive;
		base._playerAnimation[STANDBY_HIT].speed = 1.5f;
		base._playerAnimation[RUN_HIT].layer = 1;
		base._playerAnimation[RUN_HIT].blendMode = AnimationBlendMode.Additive;
		base._playerAnimation[RUN_HIT].speed = 2f;
		base._playerAnimation[STANDBY_READY_WEAPON].layer = 2;
		base._playerAnimation[STANDBY_READY_WEAPON].blendMode = AnimationBlendMode.Blend;
		base._playerAnimation[RUN_READY_WEAPON].layer = 1;
		base._playerAnimation[RUN_READY_WEAPON].time = 0.1f;
		base._playerAnimation[RUN_READY_WEAPON].blendMode = AnimationBlendMode.Additive;
		// The death clip is on layer 10 with ClampForever, so it overrides every other layer and
		// holds its last frame.
		base._playerAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
		base._playerAnimation[DIE_ANI].layer = 10;
		base._playerAnimation[DIE_ANI].blendMode = AnimationBlendMode.Blend;
		_flapEyeLeftTime = UnityEngine.Random.value * BasePlayerState.MAX_FLAP_EYE_LEFT_TIME;
	}

	public override void UpdateState()
	{
		PlayerWithZigZaw playerWithZigZaw = this;
		base.UpdateState();
		// In the action state neither shooting nor animation is updated; in the finished state, or
		// while the player is incapacitated, only the shooting is skipped.
		if (MonoBasicLevel.levelManager.IsInActionState())
		{
			return;
		}
		if (!MonoBasicLevel.levelManager.IsFinishedState() && !_basicPlayer.IsIncapacitated())
		{
			playerWithZigZaw.HandleShooting();
		}
		UpdateAnimation();
	}

	public override int GetAmmo()
	{
		return 1;
	}

	public override int GetMaxAmmo()
	{
		return 1;
	}

	/// <summary>
	/// This weapon uses no ammo: ammo always reports 1, and the resource updates do nothing.
	/// </summary>
	public override void UpdateCurrentTotalAmmo(int playerId)
	{
	}

	public override void RegainRatioResource(float attackSpeedUp)
	{
	}

	protected virtual void UpdateAnimation()
	{
		if (_isStopAnimation)
		{
			return;
		}
		if (_currentState == BasePlayerState.CURRENT_STATE_DIE)
		{
			// Guarding with IsPlaying keeps the death clip from restarting every frame.
			if (!_playerAnimation.IsPlaying(DIE_ANI))
			{
				_playerAnimation.Stop();
				_playerAnimation.Play(DIE_ANI);
				_basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC6);
			}
		}
		else
		{
			if (_currentState == BasePlayerState.CURRENT_STATE_STANDBY)
			{
				if (_isShooting)
				{
					// Starts the loop only if no shoot clip is already running. A clip that is
					// winding down (SHOOT_ONCE) is left to finish rather than restarted.
					if (!_playerAnimation.IsPlaying(STANDBY_SHOOT) && !_playerAnimation.IsPlaying(STANDBY_SHOOT_ONCE))
					{
						if (_playerAnimation.IsPlaying(RUN_ANI))
						{
							_playerAnimation.Stop(RUN_ANI);
						}
						_playerAnimation.Play(STANDBY_SHOOT);
						_playerAnimation[STANDBY_SHOOT].time = 0.02f;
						this.PlaySound(BasePlayerState.SoundShoot);
					}
				}
				else if (_playerAnimation.IsPlaying(STANDBY_SHOOT))
				{
					// On release, the looping clip is swapped for the one-shot clip at the same
					// playback time, so the pose does not jump.
					float time = _playerAnimation[STANDBY_SHOOT].time;
					_playerAnimation.Stop();
					_playerAnimation.Play(STANDBY_SHOOT_ONCE);
					_playerAnimation[STANDBY_SHOOT_ONCE].time = time;
					this.PlaySound(DropShootState);
				}
				else
				{
					this.PlaySound(StopShootState);
				}
				if (_playerAnimation.IsPlaying(RUN_ANI))
				{
					_playerAnimation.CrossFade(STANDBY_ANI);
				}
				else
				{
					_playerAnimation.CrossFadeQueued(STANDBY_ANI, 0f, QueueMode.CompleteOthers);
				}
				if (_playerAnimation.IsPlaying(RUN_SHOOT))
				{
					_playerAnimation.Stop(RUN_SHOOT);
				}
				if (_playerAnimation.IsPlaying(STANDBY_SHOOT))
				{
					// At 80 % of the clip, STANDBY_SHOOT is rewound to 0.03 s, so it loops by hand
					// over its middle section.
					if (!(_playerAnimation[STANDBY_SHOOT].normalizedTime < 0.8f))
					{
						_playerAnimation[STANDBY_SHOOT].time = 0.03f;
					}
				}
				else if (_playerAnimation.IsPlaying(STANDBY_SHOOT_ONCE) && !(_playerAnimation[STANDBY_SHOOT_ONCE].normalizedTime < 0.85f))
				{
					_playerAnimation.Stop(STANDBY_SHOOT_ONCE);
					_playerAnimation.Play(STANDBY_DROP);
					_playerAnimation[STANDBY_DROP].time = 0.02f;
				}
			}
			else if (_currentState == BasePlayerState.CURRENT_STATE_WALK)
			{
				// Walking clears every standby overlay before the run clip and RUN_SHOOT take
				// over.
				if (_playerAnimation.IsPlaying(STANDBY_SHOOT))
				{
					_playerAnimation.Stop(STANDBY_SHOOT);
				}
				if (_playerAnimation.IsPlaying(STANDBY_SHOOT_ONCE))
				{
					_playerAnimation.Stop(STANDBY_SHOOT_ONCE);
				}
				if (_playerAnimation.IsPlaying(STANDBY_DROP))
				{
					_playerAnimation.Stop(STANDBY_DROP);
				}
				if (_playerAnimation.IsPlaying(STANDBY_READY_WEAPON))
				{
					_playerAnimation.Stop(STANDBY_READY_WEAPON);
				}
				_playerAnimation.CrossFade(RUN_ANI, 0f);
				if (_isShooting)
				{
					if (!_playerAnimation.IsPlaying(RUN_SHOOT))
					{
						_playerAnimation[RUN_SHOOT].time = 0.02f;
						_playerAnimation.Play(RUN_SHOOT);
						this.PlaySound(BasePlayerState.SoundShoot);
					}
				}
				else
				{
					if (_playerAnimation.IsPlaying(RUN_SHOOT))
					{
						_playerAnimation.Stop(RUN_SHOOT);
					}
					this.PlaySound(StopShootState);
				}
				// RUN_SHOOT loops by being rewound to 0.02 s at 85 %.
				if (_playerAnimation.IsPlaying(RUN_SHOOT) && !(_playerAnimation[RUN_SHOOT].normalizedTime < 0.85f))
				{
					_playerAnimation[RUN_SHOOT].time = 0.02f;
				}
			}
			if (!(_flapEyeLeftTime < 0f))
			{
				_flapEyeLeftTime -= UnityEngine.Time.deltaTime;
			}
			else
			{
				_flapEyeLeftTime = UnityEngine.Random.value * BasePlayerState.MAX_FLAP_EYE_LEFT_TIME;
				// Once the random blink timer runs out, it is re-rolled. Face C3 is chosen with
				// probability FLAP_EYE_FREQUENCY_LOW, otherwise C2.
				if (!(UnityEngine.Random.value >= BasePlayerState.FLAP_EYE_FREQUENCY_LOW))
				{
					_basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC3);
				}
				else
				{
					_basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC2);
				}
			}
			// While NPCs are attacking, the run clip speeds up to 2.5 and face C5 overrides the
			// blink face set just above.
			if (_basicPlayer.HasAttackingNpcs())
			{
				_playerAnimation[RUN_ANI].speed = 2.5f;
				_basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC5);
			}
			else
			{
				_playerAnimation[RUN_ANI].speed = 1.3f;
				if (_playerAnimation.IsPlaying(STANDBY_HIT) && !(_playerAnimation[STANDBY_HIT].normalizedTime < 1f))
				{
					_playerAnimation.Stop(STANDBY_HIT);
				}
			}
			if (_basicPlayer.IsHitPending())
			{
				if (_currentState == BasePlayerState.CURRENT_STATE_STANDBY)
				{
					if (!_playerAnimation.IsPlaying(STANDBY_HIT))
					{
						_playerAnimation.Play(STANDBY_HIT);
					}
				}
				else if (_currentState == BasePlayerState.CURRENT_STATE_WALK && !_playerAnimation.IsPlaying(RUN_HIT))
				{
					_playerAnimation.Play(RUN_HIT);
				}
				_basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC5);
			}
			// _onReadyWeapon is a one-frame request: it is cleared here, and the matching ready
			// clip plays once.
			if (_onReadyWeapon)
			{
				_onReadyWeapon = false;
				if (_currentState == BasePlayerState.CURRENT_STATE_STANDBY)
				{
					if (!_playerAnimation.IsPlaying(STANDBY_READY_WEAPON))
					{
						_playerAnimation.Play(STANDBY_READY_WEAPON);
					}
				}
				else if (_currentState == BasePlayerState.CURRENT_STATE_WALK && !_playerAnimation.IsPlaying(RUN_READY_WEAPON))
				{
					_playerAnimation.Play(RUN_READY_WEAPON);
				}
			}
			UpdateWeaponUv();
		}
	}

	private void HandleShooting()
	{
		PlayerWithZigZaw playerWithZigZaw = this;
		// Shooting is gated both by the death state and by the player's CanAttack check.
		if (_currentState == BasePlayerState.CURRENT_STATE_DIE || !_basicPlayer.CanAttack())
		{
			return;
		}
		IEnemyCounter eventData = _basicPlayer.GetController();
		// Counter value RetryLimitB presses the trigger, and the countdown starts at full CD, so
		// the first strike lands on this same frame. RetryLimitA or RetryLimitC releases it. A
		// pending weapon-ready request blocks pressing.
		if (eventData.GetCounter(_weaponControlID + 1) == GlobalVars.RetryLimitB && !_onReadyWeapon)
		{
			_isTriggerDown = true;
			if (!_isShooting)
			{
				_isShooting = true;
				_CDTimeLeft = CD.value;
			}
		}
		if (eventData.GetCounter(_weaponControlID + 1) == GlobalVars.RetryLimitA || eventData.GetCounter(_weaponControlID + 1) == GlobalVars.RetryLimitC)
		{
			_isShooting = false;
			_isTriggerDown = false;
		}
		if (_isShooting)
		{
			// Worked trace: with CD 0.2 and frame time 0.05, the strike fires, then the counter
			// falls 0.15, 0.1, 0.05, 0. At 0 it resets to 0.2 and fires on the next frame, so a
			// strike lands every fifth frame.
			if (_CDTimeLeft == CD.value)
			{
				this.OnAttackTriggered();
				this.RefreshEffect();
				// The sector's half-angle is converted from degrees to radians. The inner radius
				// is ATTACK_INNER_FACTOR times the outer radius, so only units in the band between
				// the two radii are returned.
				List<IAttackerUnit> list = CollisionManager.GetEntitiesInRing(this, ATTACK_HALF_DEGREE.value * ((float)Math.PI / 180f), ATTACK_INNER_FACTOR.value * ATTACK_RADIUS.value, ATTACK_RADIUS.value, EntityData.GetTargetTypes(_basicPlayer.IsSpecialType()));
				bool flag = false;
				float num = 0f;
				_isCritical = ((!this.RollChance(CRITICAL_RATE.value)) ? false : true);
				bool flag2 = false;
				for (int i = 0; i < list.Count; i++)
				{
					if (i >= MaxHitTargets)
					{
						continue;
					}
					IAttackerUnit target = list[i];
					num = target.GetPosition().x - _playerTransform.position.x;
					// A target at exactly the same x still needs a side for the miss roll: -1 for
					// the player, 1 otherwise.
					if (num == 0f)
					{
						num = ((!_basicPlayer.IsPlayer()) ? 1f : (-1f));
					}
					if (this.IsMissed(num, MAX_MISS_RATE.value))
					{
						continue;
					}
					InteractiveManager.TryInteract(this, target, _interactiveType.ToArray());
					// flag records whether any hit NPC shares the eye NPC's hit force, so
					// RegainEyeHPR runs at most once per strike. flag2 records whether any NPC was
					// hit at all.
					if (!flag && target is BaseNPC)
					{
						BaseNPC baseNPC = target as BaseNPC;
						if (_basicPlayer.GetEyeNPC() != null && baseNPC.GetHitForce() == _basicPlayer.GetEyeNPC().GetHitForce())
						{
							flag = true;
						}
					}
					if (target is BaseNPC)
					{
						flag2 = true;
					}
				}
				if (flag2)
				{
					this.OnHitNpc();
				}
				if (flag)
				{
					_basicPlayer.RegainEyeHPR();
				}
				// The camera shakes on every strike, even one that found no targets.
				playerWithZigZaw.ShakeCamera();
			}
			// A later SetCooldown takes effect only once this countdown runs out and resets to the
			// new CD.
			_CDTimeLeft -= UnityEngine.Time.deltaTime;
			if (!(_CDTimeLeft > 0f))
			{
				_CDTimeLeft = CD.value;
			}
		}
	}

	private void ShakeCamera()
	{
		MonoBasicLevel.levelManager.GetMainCamera().Shake(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
	}

	protected virtual void UpdateWeaponUv()
	{
		// The timer is put back to the interval whenever it drops below zero, so the outer check
		// stays true and a swap happens every 0.04 s.
		if (!(_uvSwitchTimeLeft < 0f))
		{
			_uvSwitchTimeLeft -= UnityEngine.Time.deltaTime;
			if (!(_uvSwitchTimeLeft >= 0f))
			{
				_uvSwitchTimeLeft = UvSwitchInterval;
				GameObject gameObject = _playerTransform.gameObject;
				// Mesh.uv returns a copy, so the edited array must be assigned back to take
				// effect.
				Vector2[] uv = (gameObject.transform.Find("Player_Skin").renderer as SkinnedMeshRenderer).sharedMesh.uv;
				for (int i = 0; i < 4; i++)
				{
					if (_uvSide)
					{
						// Each weapon slot owns four consecutive UV entries. For example, slot 2
						// writes entries 4 to 7. Alternating between the two UV sets animates the
						// weapon texture.
						uv[(RoleUVGeneralLogic.GetWeaponIdForSlot(_basicPlayer.GetRoleId(), WeaponGeneralLogicV2.WeaponTypes[_weaponID.value]) - 1) * 4 + i] = _roleTexture.WEAPON_TEXTURE_UV[_weaponID.value][i];
					}
					else
					{
						uv[(RoleUVGeneralLogic.GetWeaponIdForSlot(_basicPlayer.GetRoleId(), WeaponGeneralLogicV2.WeaponTypes[_weaponID.value]) - 1) * 4 + i] = _roleTexture.ZIGZAW_SECOND_TEXTURE_UV[_weaponID.value][i];
					}
				}
				_uvSide = !_uvSide;
				(gameObject.transform.Find("Player_Skin").renderer as SkinnedMeshRenderer).sharedMesh.uv = uv;
			}
		}
	}

	public override void ResetState(Vector3 pos, bool faceRight)
	{
		base.ResetState(pos, faceRight);
		// Reset clears the countdown and shooting, then reapplies clip layers, speeds and blend
		// modes.
		_CDTimeLeft = 0f;
		_isShooting = false;
		ConfigureAnimations();
	}

	public override void RefreshAnimation()
	{
		base.RefreshAnimation();
		UpdateAnimation();
		// The sounds are stopped after UpdateAnimation, so any sound it just started is silenced
		// again.
		this.StopSound(StopShootState);
		this.StopSound(BasePlayerState.SoundShoot);
	}

	public override void OnStateExit()
	{
		this.StopSound(StopShootState);
		this.StopSound(BasePlayerState.SoundShoot);
		base.OnStateExit();
	}

	public override int GetReach()
	{
		// Reach is a fixed large value; the actual hit range comes from the ring query in
		// HandleShooting.
		return 999999;
	}

	public override AttackData GetAttackInfo(IAttackerUnit npc)
	{
		Vector3 vector = npc.GetPosition();
		float num = ATTACK.value;
		int num2 = 0;
		if (_isCritical)
		{
			// A critical hit multiplies damage by 2 plus the critical bonus and is tagged 2; a
			// normal hit is tagged 1. For example, ATTACK 10 with a 0.5 bonus gives 25 before
			// GetDamageMultiplier.
			num *= 2f + _basicPlayer.CRITICAL_DAMAGE_UP.value;
			num2 = 2;
		}
		else
		{
			num2 = 1;
		}
		num *= this.GetDamageMultiplier();
		// The hit angle is taken on the XZ plane from the player to the target.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(this.GetNextCombo(), num, this.GetHitDirection(npc), true, 0, Mathf.Atan2(vector.z - _playerTransform.position.z, vector.x - _playerTransform.position.x), DataLogicV2.GetElementGroup(_weaponID.value), DataLogicV2.GetElementIndex(_weaponID.value), DataLogicV2.GetWeaponTypeIndex(_weaponID.value), 0, 1, num2));
	}

	public virtual float GetSlowDownRatio()
	{
		return _basicPlayer.SLOW_NPC_DOWN_RATIO.value;
	}

	public virtual int GetHitForce()
	{
		return 0;
	}

	public override void StopShooting()
	{
		_isShooting = false;
	}

	/// <summary>
	/// The shoot clip speeds are recomputed, so one clip cycle stays matched to the new strike
	/// period.
	/// </summary>
	public override void SetCooldown(float newCD)
	{
		CD.value = newCD;
		_playerAnimation[STANDBY_SHOOT].speed = ANIMATION_CD / CD.value;
		_playerAnimation[STANDBY_SHOOT_ONCE].speed = ANIMATION_CD / CD.value;
		_playerAnimation[RUN_SHOOT].speed = ANIMATION_CD / CD.value;
	}

	public override float GetCooldown()
	{
		return CD.value;
	}
}
