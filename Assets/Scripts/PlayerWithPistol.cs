/*
 * Runs a character holding a pistol. Each frame it turns a control counter into shots, limited by
 * a cooldown and by ammo, aims at the nearest target ahead within a random spread, and plays
 * layered animations and face changes to match. The constructor copies per-weapon tuning from
 * WeaponGeneralLogicV2 tables indexed by weaponIndex, and ConfigureAnimations sets the layers and
 * blend modes that UpdateAnimation relies on. UpdateState runs UpdateShooting before
 * UpdateAnimation, so the _onShoot flag set by a shot is seen in the same frame. When the ammo
 * Counter is empty, a shot can cost HP instead. Weapons whose shot effect is "elect_shot_1" spawn
 * an electric bullet instead of aiming at a target.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class PlayerWithPistol : BasePlayerState, Combat.IAttackInfo
{
	/// <summary>
	/// Number of empty-trigger attempts before the player is switched to fists. It is static, so
	/// every pistol state shares it.
	/// </summary>
	[NonSerialized]
	protected static int FistSwitchDelay = 3;
	/// <summary>
	/// Set true by UpdateShooting for the frame a shot fires. UpdateAnimation reads it to play the
	/// shoot clips. It is cleared only once UpdateShooting gets past its die and CanAttack guard.
	/// </summary>
	protected bool _onShoot;

	protected Counter _ammo;

	/// <summary>
	/// Counts down by deltaTime in UpdateShooting and may go below zero. A shot is allowed at or
	/// below zero, and the shot then resets it to CD.
	/// </summary>
	protected SafeFloat _CDTimeLeft;

	protected string STANDBY_ANI;

	protected string RUN_ANI;

	protected string RUN_SHOOT;

	protected string STANDBY_SHOOT;

	protected string STANDBY_HOLD;

	protected string STANDBY_DROP;

	protected string STANDBY_HIT;

	protected string RUN_HIT;

	protected string STANDBY_READY_WEAPON;

	protected string RUN_READY_WEAPON;

	protected string DIE_ANI;

	/// <summary>
	/// Seconds between shots, derived as 1 / attacks per second. SetCooldown can overwrite it.
	/// </summary>
	protected SafeFloat CD;

	protected SafeFloat CRITICAL_RATE;

	protected SafeFloat MAX_MISS_RATE;

	/// <summary>
	/// Half-width in degrees of the random aim spread applied to each non-electric shot.
	/// </summary>
	protected SafeInt SHOOT_RAND_ANGLE;

	protected int SHOOT_POSITION_OFFSET_X;

	protected int SHOOT_POSITION_OFFSET_Y;

	protected SafeFloat SPEED_X;

	protected SafeFloat ATTACK_RADIUS;

	protected float CAMERA_SHAKE_TIME;

	protected float CAMERA_SHAKE_RANGE;

	protected Vector3 BULLET_INIT_POSITION_SHIFT;

	protected Vector2 BULLET_INIT_SPEED_X_RANGE;

	protected Vector2 BULLET_INIT_SPEED_Y_RANGE;

	protected Vector2 BULLET_INIT_SPEED_Z_RANGE;

	protected Vector2 BULLET_INIT_SCALE_RANGE;

	protected int BULLET_ROTATE_SPEED;

	protected int BULLET_HIT_GROUND_LIMITED;

	/// <summary>
	/// Remaining empty-trigger attempts before SwitchToFist. It is reset to FistSwitchDelay after
	/// each switch.
	/// </summary>
	protected int _changeToFistTimeLeft;

	public PlayerWithPistol(Animation animation, Transform transform, BasicPlayer player, GameObject gunObject, int playerType, int weaponLevel, int weaponControlId, int weaponIndex, int[] attackTags, int[] ignoreTags)
		: base(animation, transform, player, playerType, weaponLevel, weaponControlId, weaponIndex, attackTags, ignoreTags)
	{
		STANDBY_ANI = WeaponGeneralLogicV2.StandbyAnimations[weaponIndex];
		RUN_ANI = WeaponGeneralLogicV2.RunAnimations[weaponIndex];
		RUN_SHOOT = WeaponGeneralLogicV2.RunShootAnimations[weaponIndex];
		STANDBY_SHOOT = WeaponGeneralLogicV2.StandbyShootAnimations[weaponIndex];
		STANDBY_HOLD = WeaponGeneralLogicV2.StandbyHoldAnimations[weaponIndex];
		STANDBY_DROP = WeaponGeneralLogicV2.StandbyDropAnimations[weaponIndex];
		STANDBY_HIT = WeaponGeneralLogicV2.StandbyHitAnimations[weaponIndex];
		RUN_HIT = WeaponGeneralLogicV2.RunHitAnimations[weaponIndex];
		STANDBY_READY_WEAPON = WeaponGeneralLogicV2.StandbyReadyWeaponAnimations[weaponIndex];
		RUN_READY_WEAPON = WeaponGeneralLogicV2.RunReadyWeaponAnimations[weaponIndex];
		DIE_ANI = "All_Die";
		// For example, 4 attacks per second gives a cooldown of 1/4 = 0.25 seconds.
		CD = new SafeFloat(1f / WeaponGeneralLogicV2.GetAttackSpeedPerSecond(weaponIndex, weaponLevel));
		CRITICAL_RATE = new SafeFloat(WeaponGeneralLogicV2.CriticalRates[weaponIndex]);
		MAX_MISS_RATE = new SafeFloat(WeaponGeneralLogicV2.MaxMissRates[weaponIndex]);
		// The table spread is narrowed by the player's accuracy ratio and truncated, e.g. 10
		// degrees with a ratio of 0.3 gives (int)7.0 = 7.
		SHOOT_RAND_ANGLE = new SafeInt((int)((float)WeaponGeneralLogicV2.ShootRandAngles[weaponIndex] * (1f - player.ACCURATE_ANGLE_DOWN_RATIO.value)));
		SHOOT_POSITION_OFFSET_X = (int)WeaponGeneralLogicDataV2.GetShootPositionOffset(weaponIndex).x;
		SHOOT_POSITION_OFFSET_Y = (int)WeaponGeneralLogicDataV2.GetShootPositionOffset(weaponIndex).y;
		CAMERA_SHAKE_TIME = WeaponGeneralLogicDataV2.GetCameraShakeTime(weaponIndex);
		// The shake range is scaled by the camera's default smoothing, so shake strength follows
		// that setting.
		CAMERA_SHAKE_RANGE = (float)BasicCamera.DefaultSmoothing * WeaponGeneralLogicDataV2.GetCameraShakeRange(weaponIndex);
		SPEED_X = new SafeFloat(WeaponGeneralLogicV2.BulletSpeeds[weaponIndex]);
		ATTACK_RADIUS = new SafeFloat(WeaponGeneralLogicV2.AttackRadii[weaponIndex]);
		BULLET_INIT_POSITION_SHIFT = WeaponGeneralLogicV2.BulletInitPositionShifts[weaponIndex];
		BULLET_INIT_SPEED_X_RANGE = WeaponGeneralLogicV2.BulletInitSpeedXRanges[weaponIndex];
		BULLET_INIT_SPEED_Y_RANGE = WeaponGeneralLogicV2.BulletInitSpeedYRanges[weaponIndex];
		BULLET_INIT_SPEED_Z_RANGE = WeaponGeneralLogicV2.BulletInitSpeedZRanges[weaponIndex];
		BULLET_INIT_SCALE_RANGE = WeaponGeneralLogicV2.BulletInitScaleRanges[weaponIndex];
		BULLET_ROTATE_SPEED = WeaponGeneralLogicV2.BulletRotateSpeeds[weaponIndex];
		BULLET_HIT_GROUND_LIMITED = WeaponGeneralLogicV2.BulletHitGroundLimits[weaponIndex];
		_interactiveType.Add(InteractiveManager.Tag01);
		_onShoot = false;
		_gunFirer = new GunFirer(PlayerData.GunFireEffect, gunObject, 1);
		// Capacity is MAX_AMMO scaled by (1 + AMO_RATIO). The 0.001 keeps a product that lands
		// just below a whole number from being truncated one short.
		_ammo = new Counter((int)(MAX_AMMO.value * (1f + _basicPlayer.AMO_RATIO.value) + 0.001f));
		_CDTimeLeft = new SafeFloat(0f);
		// Start a full countdown of empty attempts.
		_changeToFistTimeLeft = FistSwitchDelay;
		ConfigureAnimations();
		// The electric weapon replaces the shoot sound. The existing source's GameObject is
		// destroyed and a non-looping BossElectShootSound instance takes the same slot, so later
		// PlaySound(SoundShoot) calls use it.
		if (WeaponGeneralLogicV2.ShotEffectNames[_weaponID.value] == "elect_shot_1")
		{
			UnityEngine.Object.Destroy(((Component)_soundList[BasePlayerState.SoundShoot]).gameObject);
			AudioSource audioSource = (AudioSource)((GameObject)UnityEngine.Object.Instantiate((object)AssetBundleDataV2.LoadAsset(AudioData.BossElectShootSound) as GameObject)).GetComponent(typeof(AudioSource));
			audioSource.loop = false;
			_soundList[BasePlayerState.SoundShoot] = audioSource;
		}
	}

	/// <summary>
	/// Shoot, hit and ready clips go on layers above the base loops, mostly additive, so they
	/// overlay running. The death clip sits on layer 10 with ClampForever, so it holds its last
	/// frame. The blink timer is also re-randomized. It is called from the constructor and from
	/// ResetState.
	/// </summary>
	public override void ConfigureAnimations()
	{
		_playerAnimation[STANDBY_SHOOT].blendMode = AnimationBlendMode.Blend;
		_playerAnimation[STANDBY_HOLD].blendMode = AnimationBlendMode.Blend;
		_playerAnimation[STANDBY_DROP].blendMode = AnimationBlendMode.Blend;
		_playerAnimation[RUN_SHOOT].layer = 1;
		_playerAnimation[RUN_SHOOT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[STANDBY_HIT].layer = 1;
		_playerAnimation[STANDBY_HIT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[STANDBY_HIT].speed = 1.5f;
		_playerAnimation[RUN_HIT].layer = 1;
		_playerAnimation[RUN_HIT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[RUN_HIT].speed = 2f;
		_playerAnimation[STANDBY_READY_WEAPON].layer = 2;
		_playerAnimation[STANDBY_READY_WEAPON].blendMode = AnimationBlendMode.Blend;
		_playerAnimation[RUN_READY_WEAPON].layer = 1;
		// The run ready-weapon clip is set to start 0.1 seconds in.
		_playerAnimation[RUN_READY_WEAPON].time = 0.1f;
		_playerAnimation[RUN_READY_WEAPON].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
		_playerAnimation[DIE_ANI].layer = 10;
		_playerAnimation[DIE_ANI].blendMode = AnimationBlendMode.Blend;
		_flapEyeLeftTime = UnityEngine.Random.value * BasePlayerState.MAX_FLAP_EYE_LEFT_TIME;
	}

	/// <summary>
	/// The whole block is skipped while the level is in its action state. Shooting is also skipped
	/// when the level is finished or the player is incapacitated, but animation and gun effects
	/// still update then.
	/// </summary>
	public override void UpdateState()
	{
		base.UpdateState();
		if (!MonoBasicLevel.levelManager.IsInActionState())
		{
			if (!MonoBasicLevel.levelManager.IsFinishedState() && !_basicPlayer.IsIncapacitated())
			{
				UpdateShooting();
			}
			UpdateAnimation();
			_gunFirer.UpdateEffects();
		}
	}

	public override int GetMaxAmmo()
	{
		return _ammo.GetMax();
	}

	/// <summary>
	/// This returns the current count and not the limit; GetMaxAmmo returns the maximum.
	/// </summary>
	public override int GetAmmo()
	{
		return _ammo.GetCount();
	}

	public override void UpdateCurrentTotalAmmo(int amount)
	{
		_ammo.Add(amount);
	}

	public override void RegainRatioResource(float ratio)
	{
		_ammo.AddRatio(ratio);
	}

	/// <summary>
	/// Death overrides everything and returns early. Otherwise the steps run in a fixed order: base
	/// loop, blink, attacked speed, shoot overlay, hit, ready weapon. A later SetFace in the same
	/// frame replaces an earlier one, e.g. a pending hit's C5 face wins over a blink.
	/// </summary>
	protected virtual void UpdateAnimation()
	{
		if (_isStopAnimation)
		{
			return;
		}
		if (_currentState == BasePlayerState.CURRENT_STATE_DIE)
		{
			if (!_playerAnimation.IsPlaying(DIE_ANI))
			{
				_playerAnimation.Stop();
				_playerAnimation.Play(DIE_ANI);
				_basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC6);
			}
			return;
		}
		if (_currentState == BasePlayerState.CURRENT_STATE_STANDBY)
		{
			if (_playerAnimation.IsPlaying(RUN_ANI))
			{
				_playerAnimation.CrossFade(STANDBY_ANI);
			}
			else
			{
				// Queued with CompleteOthers, so standby starts only after the shoot, hold and
				// drop chain finishes instead of cutting it off.
				_playerAnimation.CrossFadeQueued(STANDBY_ANI, 0f, QueueMode.CompleteOthers);
			}
		}
		else if (_currentState == BasePlayerState.CURRENT_STATE_WALK)
		{
			// Standby overlays are stopped before switching to the run loop, so they don't keep
			// blending over it.
			if (_playerAnimation.IsPlaying(STANDBY_SHOOT))
			{
				_playerAnimation.Stop(STANDBY_SHOOT);
			}
			if (_playerAnimation.IsPlaying(STANDBY_HOLD))
			{
				_playerAnimation.Stop(STANDBY_HOLD);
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
		}
		// The blink timer counts down. When it expires, it is re-randomized and the face is set to
		// C3 with probability FLAP_EYE_FREQUENCY_LOW, otherwise to C2.
		if (_flapEyeLeftTime >= 0f)
		{
			_flapEyeLeftTime -= UnityEngine.Time.deltaTime;
		}
		else
		{
			_flapEyeLeftTime = UnityEngine.Random.value * BasePlayerState.MAX_FLAP_EYE_LEFT_TIME;
			if (UnityEngine.Random.value < BasePlayerState.FLAP_EYE_FREQUENCY_LOW)
			{
				_basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC3);
			}
			else
			{
				_basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC2);
			}
		}
		if (_basicPlayer.HasAttackingNpcs())
		{
			// The run loop plays faster (2.5 instead of 1.3) while NPCs are attacking the player.
			_playerAnimation[RUN_ANI].speed = 2.5f;
			_basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC5);
		}
		else
		{
			_playerAnimation[RUN_ANI].speed = 1.3f;
			// Once the standby hit clip has played through (normalizedTime of 1 or more), it is
			// stopped so it does not linger.
			if (_playerAnimation.IsPlaying(STANDBY_HIT) && _playerAnimation[STANDBY_HIT].normalizedTime >= 1f)
			{
				_playerAnimation.Stop(STANDBY_HIT);
			}
		}
		if (_onShoot)
		{
			if (_currentState == BasePlayerState.CURRENT_STATE_STANDBY)
			{
				// Each standby shot stops everything and restarts the chain of shoot, then hold,
				// then drop.
				_playerAnimation.Stop();
				_playerAnimation.CrossFadeQueued(STANDBY_SHOOT, 0f, QueueMode.PlayNow);
				_playerAnimation.CrossFadeQueued(STANDBY_HOLD, 0f, QueueMode.CompleteOthers);
				_playerAnimation.CrossFadeQueued(STANDBY_DROP, 0f, QueueMode.CompleteOthers);
			}
			else if (_currentState == BasePlayerState.CURRENT_STATE_WALK)
			{
				if (_playerAnimation.IsPlaying(RUN_SHOOT))
				{
					// While running, a repeat shot rewinds the additive clip instead of starting
					// another instance.
					_playerAnimation[RUN_SHOOT].time = 0f;
				}
				else
				{
					_playerAnimation.Play(RUN_SHOOT);
				}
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
		if (_onReadyWeapon)
		{
			// The ready-weapon request is consumed here, so it plays at most once per request.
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
	}

	/// <summary>
	/// The caller already skips this in action, finished and incapacitated states. Here a shot
	/// fires only when the cooldown has elapsed, no weapon-ready animation is pending, and the
	/// control counter matches.
	/// </summary>
	protected virtual void UpdateShooting()
	{
		if (_currentState == BasePlayerState.CURRENT_STATE_DIE || !_basicPlayer.CanAttack())
		{
			return;
		}
		_CDTimeLeft.value -= UnityEngine.Time.deltaTime;
		_onShoot = false;
		Combat.IEnemyCounter controller = _basicPlayer.GetController();
		// Shooting is possible with infinite ammo, with ammo left, or, when HP_TO_AMMO_RATE is
		// positive, when one shot's HP cost is below the current HP. One shot costs max HP / 100 /
		// max ammo / rate; e.g. max HP 1000, max ammo 20, rate 0.5 gives 1000/100/20/0.5 = 1,
		// compared against GetCurrentHp().
		bool canShoot = _ammoInfinite || !_ammo.IsEmpty() || _basicPlayer.HP_TO_AMMO_RATE.value > 0 && _basicPlayer.GetMaxHp() / 100f / _ammo.GetMax() / _basicPlayer.HP_TO_AMMO_RATE.value < _basicPlayer.GetCurrentHp();
		// Returns unless the controller's counter for _weaponControlID + 1 equals
		// GlobalVars.RetryLimitB. By then the cooldown has already ticked and _onShoot has been
		// cleared.
		if (controller.GetCounter(_weaponControlID + 1) != GlobalVars.RetryLimitB)
		{
			return;
		}
		if (_CDTimeLeft.value <= 0f && !_onReadyWeapon)
		{
			if (!canShoot)
			{
				PlaySound(BasePlayerState.SoundEmpty);
				_basicPlayer.GetCvManager().PlayAmmoEmptySound();
				// Fists are forced only when HP can't pay for shots. The cooldown is not reset on
				// an empty attempt, so attempts can repeat on consecutive frames: with a delay of
				// 3, the third attempt switches.
				if (_basicPlayer.HP_TO_AMMO_RATE.value <= 0 && --_changeToFistTimeLeft <= 0)
				{
					_basicPlayer.SwitchToFist();
					_changeToFistTimeLeft = FistSwitchDelay;
				}
				return;
			}
			// The cooldown restarts before the shot is resolved, whether ammo or HP pays for it.
			_CDTimeLeft.value = CD.value;
			// With no ammo left, the shot is paid in HP using the same cost formula as canShoot.
			if (_ammo.IsEmpty() && !_ammoInfinite)
			{
				_basicPlayer.ConsumeHp(_basicPlayer.GetMaxHp() / 100f / _ammo.GetMax() / _basicPlayer.HP_TO_AMMO_RATE.value);
				_basicPlayer.PlayAmmoEffect(3, 5);
			}
			else
			{
				// Infinite ammo still goes through Decrease, but with 0.
				_ammo.Decrease((!_ammoInfinite) ? 1 : 0);
				OnAmmoConsumed();
			}
			_onShoot = true;
			OnAttackTriggered();
			if (WeaponGeneralLogicV2.ShotEffectNames[_weaponID.value] != "elect_shot_1")
			{
				// The random spread in degrees is converted to radians (π/180 = 0.017453292).
				float angle = UnityEngine.Random.Range(-SHOOT_RAND_ANGLE.value, SHOOT_RAND_ANGLE.value) * 0.017453292f;
				// The projected angle is scaled by the field-of-view tangent and goes to
				// FireBullet for the visual. The raw angle is used for targeting.
				float projectedAngle = angle * LevelConstants.FieldOfViewTangent;
				// The player shoots toward negative x, so the angle is mirrored about π: 5°
				// becomes 175°, -5° becomes -175°, and 0 becomes -π.
				if (_basicPlayer.IsPlayer())
				{
					if (angle > 0f)
					{
						angle = 3.14159274f - angle;
						projectedAngle = 3.14159274f - projectedAngle;
					}
					else
					{
						angle = -3.14159274f - angle;
						projectedAngle = -3.14159274f - projectedAngle;
					}
				}
				Combat.IAttackerUnit target = CollisionManager.FindNearestAhead(this, angle, EntityData.GetTargetTypes(_basicPlayer.IsSpecialType()));
				// A miss still needs an end point. It is two screen widths away and negative for
				// the player, matching that facing.
				float range = GlobalVars.GetScreenWidthForAspect() * 2f;
				if (_basicPlayer.IsPlayer())
				{
					range = 0f - range;
				}
				// The end point lies |range| along the angle in the x-z plane, with y derived from
				// z through the field-of-view tangent. It is then made relative to the player's
				// position.
				Vector3 direction = default(Vector3);
				direction = _playerTransform.position;
				direction.x += Mathf.Abs(range) * Mathf.Cos(angle);
				direction.z += Mathf.Abs(range) * Mathf.Sin(angle);
				direction.y = direction.z * LevelConstants.FieldOfViewTangent;
				direction -= _playerTransform.position;
				if (!RuntimeServices.EqualityOperator(target, null))
				{
					float deltaX = target.GetPosition().x - _playerTransform.position.x;
					// A target at the same x gets a unit distance in the facing direction, so
					// IsMissed and range get a nonzero, correctly signed value.
					if (deltaX == 0)
					{
						deltaX = (!_basicPlayer.IsPlayer()) ? 1 : (-1);
					}
					// On a hit, the shot aims straight at the target and interacts with it. On a
					// miss, the target is dropped, so the NPC callbacks below don't run.
					if (!IsMissed(deltaX, MAX_MISS_RATE.value))
					{
						direction = target.GetPosition() - _playerTransform.position;
						range = deltaX;
						InteractiveManager.TryInteract(this, target, _interactiveType.ToArray());
					}
					else
					{
						target = null;
					}
				}
				if (target is BaseNPC)
				{
					OnHitNpc();
				}
				// Hitting an NPC whose hit force matches the eye NPC's restores the eye's HP.
				if (target is BaseNPC && _basicPlayer.GetEyeNPC() != null && (target as BaseNPC).GetHitForce() == _basicPlayer.GetEyeNPC().GetHitForce())
				{
					_basicPlayer.RegainEyeHPR();
				}
				// The shake is skipped when nothing was hit, except for base type "pistol_2",
				// which always shakes.
				FireBullet(projectedAngle, range, direction, _basicPlayer.IsPlayer(), RuntimeServices.EqualityOperator(target, null) && WeaponGeneralLogicV2.weaponIdToBaseType[_weaponID.value] != "pistol_2");
			}
			else
			{
				// The electric branch fires the gun effect at the shoot offset, mirrored for the
				// player, and always shakes the camera. The bullet's speed sign follows the
				// facing: negative for the player.
				_gunFirer.Fire(_playerTransform.position.x + ((!_basicPlayer.IsPlayer()) ? SHOOT_POSITION_OFFSET_X : (-SHOOT_POSITION_OFFSET_X)), _playerTransform.position.y + (float)SHOOT_POSITION_OFFSET_Y, _playerTransform.position.z, _basicPlayer.IsPlayer());
				MonoBasicLevel.levelManager.GetMainCamera().Shake(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
				int attack = ATTACK.value;
				if (_basicPlayer.IsPlayer())
				{
					MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnPlayerElectBullet((int)_playerTransform.position.x, (int)_playerTransform.position.z, 0f - SPEED_X.value, attack, 0, ATTACK_RADIUS.value, _basicPlayer.GetHitForce(), __n05565904fe65aa6c49626e54(), __ndf5a59a3fc11519aaa5e9566(), _basicPlayer, _weaponID.value, this);
				}
				else
				{
					MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnPlayerElectBullet((int)_playerTransform.position.x, (int)_playerTransform.position.z, SPEED_X.value, attack, 0, ATTACK_RADIUS.value, _basicPlayer.GetHitForce(), __n05565904fe65aa6c49626e54(), __ndf5a59a3fc11519aaa5e9566(), _basicPlayer, _weaponID.value, this);
				}
			}
			// The shoot sound plays after either branch, once per fired shot.
			PlaySound(BasePlayerState.SoundShoot);
		}
	}

	/// <summary>
	/// Places the muzzle effect at the player's position plus the shoot offset, with the x offset
	/// subtracted for the player. It shakes the camera unless told to skip, then emits bullet
	/// particles.
	/// </summary>
	protected virtual void FireBullet(float angle, float range, Vector3 direction, bool faceLeft, bool skipShake)
	{
		float posX = _playerTransform.position.x;
		float posY = _playerTransform.position.y;
		float z = _playerTransform.position.z;
		if (_basicPlayer.IsPlayer())
		{
			posX -= (float)SHOOT_POSITION_OFFSET_X;
		}
		else
		{
			posX += (float)SHOOT_POSITION_OFFSET_X;
		}
		posY += (float)SHOOT_POSITION_OFFSET_Y;
		_gunFirer.Fire(posX, posY, z, range, angle, direction, faceLeft);
		if (!skipShake)
		{
			MonoBasicLevel.levelManager.GetMainCamera().Shake(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
		}
		Vector3 bulletInitPositionShift = BULLET_INIT_POSITION_SHIFT;
		if (faceLeft)
		{
			// The particle spawn shift is mirrored on x when facing left.
			bulletInitPositionShift.x = 0f - bulletInitPositionShift.x;
		}
		// Particles spawn at the player's position plus the shift, with random speed and scale
		// taken from the per-weapon ranges.
		MonoBasicLevel.levelManager.GetParticleManager().AddBulletHit(_playerTransform.position + bulletInitPositionShift, _basicPlayer.IsPlayer(), BULLET_INIT_SPEED_X_RANGE, BULLET_INIT_SPEED_Y_RANGE, BULLET_INIT_SPEED_Z_RANGE, BULLET_INIT_SCALE_RANGE, BULLET_ROTATE_SPEED, BULLET_HIT_GROUND_LIMITED);
	}

	/// <summary>
	/// The cooldown is cleared so the first shot after a reset isn't delayed. Animation layers and
	/// gun effect positions are also re-applied.
	/// </summary>
	public override void ResetState(Vector3 position, bool faceLeft)
	{
		base.ResetState(position, faceLeft);
		_CDTimeLeft.value = 0f;
		ConfigureAnimations();
		_gunFirer.ResetPositions();
	}

	public override void RefreshAnimation()
	{
		base.RefreshAnimation();
		UpdateAnimation();
	}

	public override void UpdateCooldown()
	{
		base.UpdateCooldown();
		_gunFirer.UpdateEffects();
	}

	/// <summary>
	/// Reach is effectively unlimited. Targeting uses FindNearestAhead, not a distance check.
	/// </summary>
	public override int GetReach()
	{
		return 999999;
	}

	/// <summary>
	/// A critical hit multiplies by (2 + CRITICAL_DAMAGE_UP), and a positive long-range ratio adds
	/// damage per unit of x distance. For example, ATTACK 100 with bonus 0.5 gives 250, and ratio
	/// 0.1 over 300 units adds 30 for 280. The result is then scaled by GetDamageMultiplier and
	/// passed through ApplyAttackModifiers.
	/// </summary>
	public override AttackData GetAttackInfo(Combat.IAttackerUnit target)
	{
		float damage = ATTACK.value;
		int hitType = default(int);
		if (RollChance(CRITICAL_RATE.value))
		{
			damage *= 2f + _basicPlayer.CRITICAL_DAMAGE_UP.value;
			hitType = 2;
		}
		else
		{
			hitType = 1;
		}
		if (!(_longRageStrikeRatio.value <= 0f))
		{
			damage += _longRageStrikeRatio.value * Mathf.Abs(_playerTransform.position.x - target.GetPosition().x);
		}
		damage *= GetDamageMultiplier();
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), damage, GetHitDirection(target), true, 0, 0, DataLogicV2.GetElementGroup(_weaponID.value), DataLogicV2.GetElementIndex(_weaponID.value), DataLogicV2.GetWeaponTypeIndex(_weaponID.value), 2, 0, hitType));
	}

	/// <summary>
	/// This state always returns 0. The electric bullet takes its hit force from _basicPlayer
	/// instead.
	/// </summary>
	public virtual int GetHitForce()
	{
		return 0;
	}

	/// <summary>
	/// Only CD changes here. A countdown in progress keeps going, and the new value takes effect at
	/// the next shot.
	/// </summary>
	public override void SetCooldown(float cooldown)
	{
		CD.value = cooldown;
	}

	public override float GetCooldown()
	{
		return CD.value;
	}
}
