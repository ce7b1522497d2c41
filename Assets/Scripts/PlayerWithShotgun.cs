/*
 * Runs a spread-shot weapon state for a player or opponent. The constructor reads per-control-ID
 * tables for clip names, cooldown, spread and bullet-effect values. Each frame UpdateState calls
 * TryShoot and then UpdateAnimations. TryShoot counts down _CDTimeLeft, pays for the shot with
 * ammo or HP, sets _onShoot and picks ShootFreezeArrow, ShootChainLightning or ShootFan by
 * _bulletMod. ShootFan sets _isCritical, _randRadian and _penetrateTargetsNum for each pellet
 * line, and GetAttackInfo reads those fields to build damage. Because UpdateAnimations reads the
 * _onShoot that TryShoot set, it must run after TryShoot in the same frame to restart the shoot
 * clips.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PlayerWithShotgun : BasePlayerState, Combat.IAttackInfo
{
	/// <summary>
	/// Set to false at the start of each TryShoot pass that gets past the death and CanAttack
	/// check, and set to true only when a shot is fired, so it marks the frame of a shot for
	/// UpdateAnimations.
	/// </summary>
	protected bool _onShoot;
	/// <summary>
	/// Holds the current and maximum ammo. The maximum is MAX_AMMO scaled by AMO_RATIO, and GetMax
	/// is also used as the divisor in the HP-per-shot cost.
	/// </summary>
	protected Counter _ammo;
	/// <summary>
	/// Seconds left before the next shot. TryShoot fires only once this is at or below zero and
	/// then sets it back to CD.
	/// </summary>
	protected SafeFloat _CDTimeLeft;
	protected string STANDBY_ANI;
	protected string RUN_ANI;
	protected string RUN_SHOOT;
	protected string STANDBY_SHOOT;
	protected string STANDBY_SHOOT_FOR_RUN;
	protected string STANDBY_DROP;
	protected string STANDBY_HIT;
	protected string RUN_HIT;
	protected string STANDBY_READY_WEAPON;
	protected string RUN_READY_WEAPON;
	protected string DIE_ANI;
	/// <summary>
	/// Seconds between shots, the inverse of attacks per second. For example, 2 attacks per second
	/// gives 0.5.
	/// </summary>
	protected SafeFloat CD;
	protected SafeFloat CRITICAL_RATE;
	protected SafeFloat MAX_MISS_RATE;
	/// <summary>
	/// Half the fan width in degrees. Pellet lines start at this angle and step downward.
	/// </summary>
	protected int SHOOT_FAN_ANGLE;
	/// <summary>
	/// Random jitter in degrees, applied on both sides of each line's center angle.
	/// </summary>
	protected int SHOOT_RAND_ANGLE;
	/// <summary>
	/// Number of pellet lines. It sizes the per-line arrays in ShootFan and both GunFirers.
	/// </summary>
	protected int SHOOT_LINE_NUM;
	protected SafeFloat RETREAT_DISTANCE;
	protected int SHOOT_POSITION_OFFSET_X;
	protected int SHOOT_POSITION_OFFSET_Y;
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
	/// Counts empty trigger attempts down from FistChangeTime. When it reaches zero, TryShoot
	/// switches to the fist.
	/// </summary>
	protected int _changeToFistTimeLeft;
	/// <summary>
	/// Direction value passed into AttackData. ShootFan sets it for each target before TryInteract.
	/// </summary>
	protected float _randRadian;
	/// <summary>
	/// Rolled once per pellet line in ShootFan. It makes GetAttackInfo double damage and report hit
	/// kind 2.
	/// </summary>
	protected bool _isCritical;
	protected string _bulletMod;
	/// <summary>
	/// Counts the interactions already done on the current penetrating line. It is reset for each
	/// line, so later targets on that line see a larger value in GetAttackInfo's damage multiplier.
	/// </summary>
	protected int _penetrateTargetsNum;
	/// <summary>
	/// Created only when _penetrateIndRatio is positive and null otherwise, which is why
	/// UpdateState, UpdateCooldown and ResetState check it before use.
	/// </summary>
	protected GunFirer _penetrateGunFirer;

	public PlayerWithShotgun(Animation playerAnimation, Transform playerTransform, BasicPlayer basicPlayer, GameObject gunObject, int characterSkinID, int weaponID, int characterFaceID, int weaponControlID, int[] equipmentIDs, int[] equipmentLevels) : base(playerAnimation, playerTransform, basicPlayer, characterSkinID, weaponID, characterFaceID, weaponControlID, equipmentIDs, equipmentLevels)
	{
		// Animation clip names come from per-control-ID tables. ConfigureAnimations later indexes
		// _playerAnimation by these names, so each clip must exist on the Animation component.
		this.STANDBY_ANI = WeaponGeneralLogicV2.StandbyAnimations[weaponControlID];
		this.RUN_ANI = WeaponGeneralLogicV2.RunAnimations[weaponControlID];
		this.RUN_SHOOT = WeaponGeneralLogicV2.RunShootAnimations[weaponControlID];
		this.STANDBY_SHOOT = WeaponGeneralLogicV2.StandbyShootAnimations[weaponControlID];
		this.STANDBY_SHOOT_FOR_RUN = WeaponGeneralLogicV2.StandbyShootForRunAnimations[weaponControlID];
		this.STANDBY_HIT = WeaponGeneralLogicV2.StandbyHitAnimations[weaponControlID];
		this.RUN_HIT = WeaponGeneralLogicV2.RunHitAnimations[weaponControlID];
		this.STANDBY_READY_WEAPON = WeaponGeneralLogicV2.StandbyReadyWeaponAnimations[weaponControlID];
		this.RUN_READY_WEAPON = WeaponGeneralLogicV2.RunReadyWeaponAnimations[weaponControlID];
		this.DIE_ANI = "All_Die";
		// For example, GetAttackSpeedPerSecond returning 4 gives a CD of 0.25 seconds.
		this.CD = new SafeFloat(1f / WeaponGeneralLogicV2.GetAttackSpeedPerSecond(weaponControlID, weaponID));
		this.CRITICAL_RATE = new SafeFloat(WeaponGeneralLogicV2.CriticalRates[weaponControlID]);
		this.MAX_MISS_RATE = new SafeFloat(WeaponGeneralLogicV2.MaxMissRates[weaponControlID]);
		this.SHOOT_FAN_ANGLE = WeaponGeneralLogicV2.ShootFanAngles[weaponControlID];
		// Jitter is narrowed by ACCURATE_ANGLE_DOWN_RATIO and then truncated. For example, a table
		// value of 10 with ratio 0.5 gives 5, and a ratio of 1 gives no jitter.
		this.SHOOT_RAND_ANGLE = (int) (WeaponGeneralLogicV2.ShootRandAngles[weaponControlID] * (1 - basicPlayer.ACCURATE_ANGLE_DOWN_RATIO.value));
		this.SHOOT_LINE_NUM = WeaponGeneralLogicV2.ShootLineNums[weaponControlID];
		this.SHOOT_POSITION_OFFSET_X = (int) WeaponGeneralLogicDataV2.GetShootPositionOffset(weaponControlID).x;
		this.SHOOT_POSITION_OFFSET_Y = (int) WeaponGeneralLogicDataV2.GetShootPositionOffset(weaponControlID).y;
		this.CAMERA_SHAKE_TIME = WeaponGeneralLogicDataV2.GetCameraShakeTime(weaponControlID);
		// The shake amount is scaled by the camera's default smoothing so it matches the camera's
		// movement scale.
		this.CAMERA_SHAKE_RANGE = BasicCamera.DefaultSmoothing * WeaponGeneralLogicDataV2.GetCameraShakeRange(weaponControlID);
		this.BULLET_INIT_POSITION_SHIFT = WeaponGeneralLogicV2.BulletInitPositionShifts[weaponControlID];
		this.BULLET_INIT_SPEED_X_RANGE = WeaponGeneralLogicV2.BulletInitSpeedXRanges[weaponControlID];
		this.BULLET_INIT_SPEED_Y_RANGE = WeaponGeneralLogicV2.BulletInitSpeedYRanges[weaponControlID];
		this.BULLET_INIT_SPEED_Z_RANGE = WeaponGeneralLogicV2.BulletInitSpeedZRanges[weaponControlID];
		this.BULLET_INIT_SCALE_RANGE = WeaponGeneralLogicV2.BulletInitScaleRanges[weaponControlID];
		this.BULLET_ROTATE_SPEED = WeaponGeneralLogicV2.BulletRotateSpeeds[weaponControlID];
		this.BULLET_HIT_GROUND_LIMITED = WeaponGeneralLogicV2.BulletHitGroundLimits[weaponControlID];
		// Table distance plus _retreatUp, then scaled by RETREAT_UP. For example, (20 + 5) * (1 +
		// 0.2) = 30.
		this.RETREAT_DISTANCE = new SafeFloat((WeaponGeneralLogicV2.RetreatDistances[weaponControlID] + this._retreatUp.value) * (1f + this._basicPlayer.RETREAT_UP.value));
		this._interactiveType.Add(InteractiveManager.Tag01);
		this._onShoot = false;
		// The main firer gets one effect slot per pellet line, so its count must match
		// SHOOT_LINE_NUM.
		this._gunFirer = new GunFirer(PlayerData.GunFireEffect, gunObject, this.SHOOT_LINE_NUM);
		GameObject loadPenetrateGun;
		// Uses the same condition as InitPenetrateSound, so the penetrate gun and its sound exist
		// together or not at all.
		if (this._penetrateIndRatio.value > 0)
		{
			loadPenetrateGun = AssetBundleDataV2.LoadAsset(PlayerData.PenetrateGun) as GameObject;
			this._penetrateGunFirer = new GunFirer(PlayerData.GunFireEffect, (GameObject) UnityEngine.Object.Instantiate(loadPenetrateGun), this.SHOOT_LINE_NUM);
		}
		else
		{
			this._penetrateGunFirer = null;
		}
		// Adds 0.001 before truncating, so a float product just below a whole number is not cut
		// down by one. For example, MAX_AMMO 30 and AMO_RATIO 0.5 give (int)45.001 = 45.
		this._ammo = new Counter((int) (this.MAX_AMMO.value * (1f + this._basicPlayer.AMO_RATIO.value) + 1.0E-03f));
		this._CDTimeLeft = new SafeFloat(0f);
		this._changeToFistTimeLeft = FistChangeTime;
		// Chosen by _weaponID rather than by the control ID. TryShoot compares it to pick the shot
		// routine.
		this._bulletMod = WeaponGeneralLogicV2.BULLET_MOD_NAME_LIST[this._weaponID.value];
		// Must follow the clip-name assignments above, because ConfigureAnimations indexes
		// _playerAnimation by those names.
		this.ConfigureAnimations();
		this.InitPenetrateSound();
	}

	/// <summary>
	/// Number of empty trigger attempts allowed, with no HP-to-ammo conversion, before
	/// SwitchToFist.
	/// </summary>
	[NonSerialized]
	protected static int FistChangeTime = 3;

	/// <summary>
	/// Upper bound on targets a single penetrating pellet line may hit, in both penetration modes
	/// of ShootFan.
	/// </summary>
	[NonSerialized]
	protected static int PenetrateLimit = 4;

	/// <summary>
	/// Sound index that PlayShootSound uses in place of SoundShoot when the last fan line
	/// penetrated.
	/// </summary>
	[NonSerialized]
	protected static int PenetrateStateIndex = 3;

	/// <summary>
	/// Shoot, hit and run-ready clips play additively on layer 1 over the base loop. Standby-ready
	/// blends on layer 2. Death uses layer 10 with ClampForever so it overrides everything and
	/// holds its last frame. This method is also called again from ResetState.
	/// </summary>
	public override void ConfigureAnimations()
	{
		this._playerAnimation[this.STANDBY_SHOOT].layer = 1;
		this._playerAnimation[this.STANDBY_SHOOT].blendMode = AnimationBlendMode.Additive;
		this._playerAnimation[this.STANDBY_SHOOT_FOR_RUN].layer = 1;
		this._playerAnimation[this.STANDBY_SHOOT_FOR_RUN].blendMode = AnimationBlendMode.Additive;
		this._playerAnimation[this.RUN_SHOOT].layer = 1;
		this._playerAnimation[this.RUN_SHOOT].blendMode = AnimationBlendMode.Additive;
		this._playerAnimation[this.STANDBY_HIT].layer = 1;
		this._playerAnimation[this.STANDBY_HIT].blendMode = AnimationBlendMode.Additive;
		this._playerAnimation[this.STANDBY_HIT].speed = 1.5f;
		this._playerAnimation[this.RUN_HIT].layer = 1;
		this._playerAnimation[this.RUN_HIT].blendMode = AnimationBlendMode.Additive;
		this._playerAnimation[this.RUN_HIT].speed = 2f;
		this._playerAnimation[this.STANDBY_READY_WEAPON].layer = 2;
		this._playerAnimation[this.STANDBY_READY_WEAPON].blendMode = AnimationBlendMode.Blend;
		this._playerAnimation[this.RUN_READY_WEAPON].layer = 1;
		// Starts the run ready clip 0.1 seconds in, skipping its first part.
		this._playerAnimation[this.RUN_READY_WEAPON].time = 0.1f;
		this._playerAnimation[this.RUN_READY_WEAPON].blendMode = AnimationBlendMode.Additive;
		this._playerAnimation[this.DIE_ANI].wrapMode = WrapMode.ClampForever;
		this._playerAnimation[this.DIE_ANI].layer = 10;
		this._playerAnimation[this.DIE_ANI].blendMode = AnimationBlendMode.Blend;
		// Randomizes the first blink delay between 0 and MAX_FLAP_EYE_LEFT_TIME.
		this._flapEyeLeftTime = UnityEngine.Random.value * BasePlayerState.MAX_FLAP_EYE_LEFT_TIME;
	}

	/// <summary>
	/// Loads and instantiates a one-shot audio source and appends it to _soundList, only when
	/// indirect penetration is possible.
	/// </summary>
	private void InitPenetrateSound()
	{
		if (this._penetrateIndRatio.value > 0)
		{
			AudioSource penetrateSound = (AudioSource) ((GameObject) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.ShotgunCritSound) as GameObject)).GetComponent(typeof(AudioSource));
			penetrateSound.loop = false;
			this._soundList.Add(penetrateSound);
		}
	}

	public override void UpdateState()
	{
		PlayerWithShotgun self_ = this;
		// The base update runs first. During an action state nothing below runs, so there is no
		// shooting, no animation update and no effect update. In the finished state shooting is
		// skipped but animation still updates.
		base.UpdateState();
		if (MonoBasicLevel.levelManager.IsInActionState())
		{
			return;
		}

		if (!MonoBasicLevel.levelManager.IsFinishedState())
		{
			if (!this._basicPlayer.IsIncapacitated())
			{
				this.TryShoot();
			}
		}

		// UpdateAnimations runs here and again in RefreshAnimation.
		self_.UpdateAnimations();
		// Both firers advance their muzzle effects every frame. UpdateCooldown does the same.
		this._gunFirer.UpdateEffects();
		if (!RuntimeServices.EqualityOperator(this._penetrateGunFirer, null))
		{
			this._penetrateGunFirer.UpdateEffects();
		}
	}

	public override int GetAmmo()
	{
		return this._ammo.GetCount();
	}

	public override int GetMaxAmmo()
	{
		return this._ammo.GetMax();
	}

	public override void UpdateCurrentTotalAmmo(int _Ammo)
	{
		this._ammo.Add(_Ammo);
	}

	/// <summary>
	/// Restores ammo by a fraction of the maximum through Counter.AddRatio, unlike
	/// UpdateCurrentTotalAmmo, which adds a count.
	/// </summary>
	public override void RegainRatioResource(float _Ammo)
	{
		this._ammo.AddRatio(_Ammo);
	}

	/// <summary>
	/// Picks the base loop for the state and then layers shoot, hit and ready-weapon clips over it.
	/// It also drives the face: random blinks, a stressed face while under attack or hit, and the
	/// death face.
	/// </summary>
	private void UpdateAnimations()
	{
		if (this._isStopAnimation)
		{
			return;
		}

		// Death stops every clip once and plays DIE_ANI. Later calls only see that it is playing.
		// The return keeps shoot and hit layers from resuming.
		if (this._currentState == BasePlayerState.CURRENT_STATE_DIE)
		{
			if (!this._playerAnimation.IsPlaying(this.DIE_ANI))
			{
				this._playerAnimation.Stop();
				bool flag = this._playerAnimation.Play(this.DIE_ANI);
				this._basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC6);
			}

			return;
		}

		if (this._currentState == BasePlayerState.CURRENT_STATE_STANDBY)
		{
			this._playerAnimation.CrossFade(this.STANDBY_ANI);
		}
		else
		{
			if (this._currentState == BasePlayerState.CURRENT_STATE_WALK)
			{
				if (this._playerAnimation.IsPlaying(this.STANDBY_READY_WEAPON))
				{
					this._playerAnimation.Stop(this.STANDBY_READY_WEAPON);
				}

				if (this._playerAnimation.IsPlaying(this.STANDBY_SHOOT))
				{
					// Moves progress from the standby shoot clip to its run variant, scaled by
					// 65/40. For example, 0.4 becomes 0.65, so the shot continues without
					// restarting when the player starts moving.
					float normalizedTime = (this._playerAnimation[this.STANDBY_SHOOT].normalizedTime * 65) / 40;
					this._playerAnimation.Stop(this.STANDBY_SHOOT);
					bool flag = this._playerAnimation.Play(this.STANDBY_SHOOT_FOR_RUN);
					this._playerAnimation[this.STANDBY_SHOOT_FOR_RUN].normalizedTime = normalizedTime;
				}

				// A fade of zero switches to the run loop at once.
				this._playerAnimation.CrossFade(this.RUN_ANI, 0f);
			}
		}

		// The blink timer counts down. Once it goes negative it is re-rolled and one of two faces
		// is set, the one for FaceOptionC3 with probability FLAP_EYE_FREQUENCY_LOW.
		if (this._flapEyeLeftTime >= 0)
		{
			this._flapEyeLeftTime -= UnityEngine.Time.deltaTime;
		}
		else
		{
			this._flapEyeLeftTime = UnityEngine.Random.value * BasePlayerState.MAX_FLAP_EYE_LEFT_TIME;
			if (UnityEngine.Random.value < BasePlayerState.FLAP_EYE_FREQUENCY_LOW)
			{
				this._basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC3);
			}
			else
			{
				this._basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC2);
			}
		}

		// While NPCs are attacking, the run loop plays faster and the face switches. Otherwise a
		// finished standby hit clip is stopped so its additive layer does not stay at its last
		// frame.
		if (this._basicPlayer.HasAttackingNpcs())
		{
			this._playerAnimation[this.RUN_ANI].speed = 2.5f;
			this._basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC5);
		}
		else
		{
			this._playerAnimation[this.RUN_ANI].speed = 1.3f;
			if (this._playerAnimation.IsPlaying(this.STANDBY_HIT))
			{
				if (this._playerAnimation[this.STANDBY_HIT].normalizedTime >= 1f)
				{
					this._playerAnimation.Stop(this.STANDBY_HIT);
				}
			}
		}

		// Standby rewinds an already playing shoot clip so each shot visibly restarts it. Walking
		// always restarts the run shoot clip at 0.02 seconds.
		if (this._onShoot)
		{
			if (this._currentState == BasePlayerState.CURRENT_STATE_STANDBY)
			{
				if (this._playerAnimation.IsPlaying(this.STANDBY_SHOOT))
				{
					this._playerAnimation[this.STANDBY_SHOOT].time = 0f;
				}
				else
				{
					this._playerAnimation.Play(this.STANDBY_SHOOT);
				}
			}
			else if (this._currentState == BasePlayerState.CURRENT_STATE_WALK)
			{
				this._playerAnimation[this.RUN_SHOOT].time = 0.02f;
				bool flag2 = this._playerAnimation.Play(this.RUN_SHOOT);
			}
		}

		if (this._basicPlayer.IsHitPending())
		{
			if (this._currentState == BasePlayerState.CURRENT_STATE_STANDBY)
			{
				if (!this._playerAnimation.IsPlaying(this.STANDBY_HIT))
				{
					bool flag3 = this._playerAnimation.Play(this.STANDBY_HIT);
				}
			}
			else
			{
				if (this._currentState == BasePlayerState.CURRENT_STATE_WALK)
				{
					if (!this._playerAnimation.IsPlaying(this.RUN_HIT))
					{
						this._playerAnimation.Play(this.RUN_HIT);
					}
				}
			}

			this._basicPlayer.GetFaceManager().SetFace(CharacterFaceData.FaceOptionC5);
		}

		// The flag is consumed here. It is cleared before playing, so one ready request plays at
		// most once.
		if (this._onReadyWeapon)
		{
			this._onReadyWeapon = false;
			if (this._currentState == BasePlayerState.CURRENT_STATE_STANDBY)
			{
				if (!this._playerAnimation.IsPlaying(this.STANDBY_READY_WEAPON))
				{
					bool flag4 = this._playerAnimation.Play(this.STANDBY_READY_WEAPON);
				}
			}
			else
			{
				if (this._currentState == BasePlayerState.CURRENT_STATE_WALK)
				{
					if (!this._playerAnimation.IsPlaying(this.RUN_READY_WEAPON))
					{
						bool flag5 = this._playerAnimation.Play(this.RUN_READY_WEAPON);
					}
				}
			}
		}
	}

	protected virtual void TryShoot()
	{
		// A dead player, or one for whom CanAttack returns false, does nothing here: no cooldown
		// countdown and no reset of _onShoot.
		if (this._currentState != BasePlayerState.CURRENT_STATE_DIE && this._basicPlayer.CanAttack())
		{
			this._CDTimeLeft.value -= UnityEngine.Time.deltaTime;
			this._onShoot = false;
			Combat.IEnemyCounter rl = this._basicPlayer.GetController();
			// The shot can be paid for if ammo is infinite or the clip is not empty.
			bool rm = this._ammoInfinite;
			if (!rm)
			{
				rm = !this._ammo.IsEmpty();
			}

			// With no ammo, firing can still be allowed by paying HP when HP_TO_AMMO_RATE is
			// positive. It is allowed only if the HP cost is below the current HP, so paying can't go
			// to zero.
			if (!rm)
			{
				rm = this._basicPlayer.HP_TO_AMMO_RATE.value > 0;
				if (rm)
				{
					// The HP cost per shot is (maxHp / 100) / ammoLimitCount / rate. For example,
					// maxHp 1000 with count 20 and rate 0.5 gives 10 / 20 / 0.5 = 1. The divisor
					// is GetMax, the ammo limit of the clip.
					rm = (this._basicPlayer.GetMaxHp() / 100f) / this._ammo.GetMax() / this._basicPlayer.HP_TO_AMMO_RATE.value < this._basicPlayer.GetCurrentHp();
				}
			}

			bool rn = rm;
			// Firing goes ahead only when the controller's counter for _weaponControlID + 1 equals
			// GlobalVars.RetryLimitB, when the cooldown has run out and when no ready-weapon
			// animation is pending.
			if (rl.GetCounter(this._weaponControlID + 1) == GlobalVars.RetryLimitB)
			{
				if (this._CDTimeLeft.value <= 0)
				{
					if (!this._onReadyWeapon)
					{
						// An empty trigger does not reset the cooldown, so this branch can run on
						// every such frame. With FistChangeTime 3 the counter goes 3, 2, 1, 0, and
						// the third empty frame switches to the fist and refills the counter.
						if (!rn)
						{
							((BasePlayerState) this).PlaySound(BasePlayerState.SoundEmpty);
							this._basicPlayer.GetCvManager().PlayAmmoEmptySound();
							if (this._basicPlayer.HP_TO_AMMO_RATE.value <= 0)
							{
								if ((this._changeToFistTimeLeft -= 1) <= 0)
								{
									this._basicPlayer.SwitchToFist();
									this._changeToFistTimeLeft = FistChangeTime;
								}
							}
						}
						else
						{
							// The cooldown restarts only when a shot is actually paid for.
							this._CDTimeLeft.value = this.CD.value;
							// The HP cost uses the same formula as the affordability check above,
							// so it stays below current HP when charged.
							if (this._ammo.IsEmpty() && !this._ammoInfinite)
							{
								this._basicPlayer.ConsumeHp((this._basicPlayer.GetMaxHp() / 100f) / this._ammo.GetMax() / this._basicPlayer.HP_TO_AMMO_RATE.value);
								this._basicPlayer.PlayAmmoEffect(3, 5);
							}
							else
							{
								Counter obj_ = this._ammo;
								int int_;
								// Infinite ammo decreases by zero, but OnAmmoConsumed is still
								// called for every shot.
								if (this._ammoInfinite)
								{
									int_ = 0;
								}
								else
								{
									int_ = 1;
								}

								obj_.Decrease(int_);
								((BasePlayerState) this).OnAmmoConsumed();
							}

							this._onShoot = true;
							((BasePlayerState) this).OnAttackTriggered();
							// Exact string matches choose the special routines. Any other
							// _bulletMod fires the pellet fan.
							if (this._bulletMod == "freeze_arrow_1")
							{
								this.ShootFreezeArrow();
							}
							else
							{
								if (this._bulletMod == "chain_lightning_1")
								{
									this.ShootChainLightning();
								}
								else
								{
									this.ShootFan();
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Moves the muzzle by SHOOT_POSITION_OFFSET_X, toward negative x for the player and positive x
	/// otherwise, and raises it by SHOOT_POSITION_OFFSET_Y. It then fires every line through one
	/// firer, shakes the camera and spawns bullet-hit particles whose x shift is mirrored when
	/// facing left.
	/// </summary>
	protected virtual void Fire(float[] _DirectionRadian, float[] _DirectionDegree, Vector3[] _DirectionVector, bool _FaceLeft, bool _Penetrate)
	{
		float rm = this._playerTransform.position.x;
		float rn = this._playerTransform.position.y;
		float ro = this._playerTransform.position.z;
		if (this._basicPlayer.IsPlayer())
		{
			rm -= this.SHOOT_POSITION_OFFSET_X;
		}
		else
		{
			rm += this.SHOOT_POSITION_OFFSET_X;
		}

		rn += this.SHOOT_POSITION_OFFSET_Y;
		// ShootFan passes a flag that can be true only after a Random.value roll below
		// _penetrateIndRatio. That cannot happen while the ratio is zero or less, which is the
		// same condition under which the constructor leaves _penetrateGunFirer null.
		if (_Penetrate)
		{
			this._penetrateGunFirer.Fire(rm, rn, ro, _DirectionDegree, _DirectionRadian, _DirectionVector, _FaceLeft);
		}
		else
		{
			this._gunFirer.Fire(rm, rn, ro, _DirectionDegree, _DirectionRadian, _DirectionVector, _FaceLeft);
		}

		MonoBasicLevel.levelManager.GetMainCamera().Shake(this.CAMERA_SHAKE_TIME, this.CAMERA_SHAKE_RANGE);
		Vector3 initialPositionShfit = this.BULLET_INIT_POSITION_SHIFT;
		if (_FaceLeft)
		{
			initialPositionShfit.x = -initialPositionShfit.x;
		}

		MonoBasicLevel.levelManager.GetParticleManager().AddBulletHit(this._playerTransform.position + initialPositionShfit, this._basicPlayer.IsPlayer(), this.BULLET_INIT_SPEED_X_RANGE, this.BULLET_INIT_SPEED_Y_RANGE, this.BULLET_INIT_SPEED_Z_RANGE, this.BULLET_INIT_SCALE_RANGE, this.BULLET_ROTATE_SPEED, this.BULLET_HIT_GROUND_LIMITED);
	}

	/// <summary>
	/// Single-direction variant used by ShootFreezeArrow. It uses the same muzzle offset rule, but
	/// it always uses the main firer and spawns no bullet-hit particles.
	/// </summary>
	protected virtual void Fire(Vector3 _Direction, bool _FaceLeft)
	{
		float x = this._playerTransform.position.x;
		float y = this._playerTransform.position.y;
		float z = this._playerTransform.position.z;
		if (this._basicPlayer.IsPlayer())
		{
			x -= this.SHOOT_POSITION_OFFSET_X;
		}
		else
		{
			x += this.SHOOT_POSITION_OFFSET_X;
		}

		y += this.SHOOT_POSITION_OFFSET_Y;
		this._gunFirer.Fire(x, y, z, _FaceLeft);
		MonoBasicLevel.levelManager.GetMainCamera().Shake(this.CAMERA_SHAKE_TIME, this.CAMERA_SHAKE_RANGE);
	}

	public override void ResetState(Vector3 _Position, bool _FaceLeft)
	{
		base.ResetState(_Position, _FaceLeft);
		// Clip layers and blend modes are applied again after the base reset, and the firers'
		// effects are put back at their start positions.
		this.ConfigureAnimations();
		this._gunFirer.ResetPositions();
		if (!RuntimeServices.EqualityOperator(this._penetrateGunFirer, null))
		{
			this._penetrateGunFirer.ResetPositions();
		}
	}

	public override void RefreshAnimation()
	{
		PlayerWithShotgun self_ = this;
		base.RefreshAnimation();
		self_.UpdateAnimations();
	}

	public override void UpdateCooldown()
	{
		// Counts down only while positive, so the remaining time does not fall further below zero
		// here.
		if (this._CDTimeLeft.value > 0)
		{
			this._CDTimeLeft.value -= UnityEngine.Time.deltaTime;
		}

		base.UpdateCooldown();
		this._gunFirer.UpdateEffects();
		if (!RuntimeServices.EqualityOperator(this._penetrateGunFirer, null))
		{
			this._penetrateGunFirer.UpdateEffects();
		}
	}

	public override int GetReach()
	{
		// A reach that covers everything, for this player state.
		return 999999;
	}

	/// <summary>
	/// Damage starts at ATTACK. A critical hit multiplies it by 2 + CRITICAL_DAMAGE_UP, then
	/// penetration by 1 + _penetrateTargetsNum * _penetrateAttackUp, then a long-range bonus
	/// proportional to the x gap is added, and finally the damage multiplier applies. For example,
	/// ATTACK 100, critical with up 0.5 gives 250, and a third penetrated target with up 0.1 gives
	/// 250 * 1.2 = 300.
	/// </summary>
	public override AttackData GetAttackInfo(Combat.IAttackerUnit _TargetInfo)
	{
		float rk = this.ATTACK.value;
		int rl = default(int);
		if (!this._isCritical)
		{
			rl = 1;
		}
		else
		{
			rk *= 2 + this._basicPlayer.CRITICAL_DAMAGE_UP.value;
			rl = 2;
		}

		rk *= 1f + this._penetrateTargetsNum * this._penetrateAttackUp.value;
		if (this._longRageStrikeRatio.value > 0)
		{
			rk += this._longRageStrikeRatio.value * UnityEngine.Mathf.Abs(this._playerTransform.position.x - _TargetInfo.GetPosition().x);
		}

		rk *= ((BasePlayerState) this).GetDamageMultiplier();
		return DataLogicV2.ApplyAttackModifiers(new AttackData(((BasePlayerState) this).GetNextCombo(), rk, ((BasePlayerState) this).GetHitDirection(_TargetInfo), true, this.RETREAT_DISTANCE.value, this._randRadian, DataLogicV2.GetElementGroup(this._weaponID.value), DataLogicV2.GetElementIndex(this._weaponID.value), DataLogicV2.GetWeaponTypeIndex(this._weaponID.value), 2, 0, rl));
	}

	public virtual int GetHitForce()
	{
		return 0;
	}

	/// <summary>
	/// Changes the period between shots, not the time left. The new value takes effect the next
	/// time TryShoot resets _CDTimeLeft.
	/// </summary>
	public override void SetCooldown(float _CD)
	{
		this.CD.value = _CD;
	}

	public override float GetCooldown()
	{
		return this.CD.value;
	}

	/// <summary>
	/// Builds one direction per pellet line, chooses targets for each line by one of three
	/// penetration modes, rolls miss and critical, and interacts with each chosen target. After all
	/// lines it notifies an NPC hit, regains eye HP if an ally NPC was hit, fires the muzzle
	/// effects once and plays one sound.
	/// </summary>
	protected virtual void ShootFan()
	{
		PlayerWithShotgun self_ = this;
		int i = default(int);
		int j = default(int);
		Combat.IAttackerUnit targetInfo = null;
		float[] directionRadian = new float[this.SHOOT_LINE_NUM];
		Vector3[] directionVector = new Vector3[this.SHOOT_LINE_NUM];
		float[] directionDegree = new float[this.SHOOT_LINE_NUM];
		// Integer division gives the step between line centers. For example, fan 30 with 4 lines
		// gives 15, so centers fall at 30, 15, 0 and -15. With 7 lines, 60 / 7 truncates to 8.
		// SHOOT_LINE_NUM must be positive, since zero makes this division throw.
		float directionAngle = this.SHOOT_FAN_ANGLE * 2 / this.SHOOT_LINE_NUM;
		bool hasFoundTarget = false;
		bool didPenetrateByFixIndRatio = false;
		float targetXChangeDirection = 0f;
		bool mostAccurate = false;
		bool onAttackCampAllyNPCReduceCurr = false;
		for (i = 0; i < this.SHOOT_LINE_NUM; i++)
		{
			float centerDirectionAngle = this.SHOOT_FAN_ANGLE - (directionAngle * i);
			// Picks a random angle within the jitter around the center and converts degrees to
			// radians.
			float radian = UnityEngine.Random.Range(centerDirectionAngle - this.SHOOT_RAND_ANGLE, centerDirectionAngle + this.SHOOT_RAND_ANGLE) * 0.017453292f;
			directionDegree[i] = radian * LevelConstants.FieldOfViewTangent;
			// For the player the angle is mirrored toward negative x as π minus the angle, or -π
			// minus it for non-positive angles. For example, 0.2 becomes about 2.94.
			if (this._basicPlayer.IsPlayer())
			{
				if (radian > 0f)
				{
					radian = 3.1415927f - radian;
					directionDegree[i] = 3.1415927f - directionDegree[i];
				}
				else
				{
					radian = -3.1415927f - radian;
					directionDegree[i] = -3.1415927f - directionDegree[i];
				}
			}

			bool didPenetrate = false;
			// Reset for each line, so after the loop it holds only the last line's result. That
			// result chooses the firer in Fire and the sound in PlayShootSound.
			didPenetrateByFixIndRatio = false;
			List<Combat.IAttackerUnit> targetsInfo = new List<Combat.IAttackerUnit>();
			List<Combat.IAttackerUnit> targetsInfoForFire = new List<Combat.IAttackerUnit>();
			// One penetration roll takes up to PenetrateLimit sorted targets in a cone reaching
			// two screen widths ahead, negative for the player. The indirect roll always takes the
			// first target and then each further one only while repeated rolls succeed, stopping
			// at the first failure or at the limit. Otherwise only the nearest target ahead is
			// taken.
			if (UnityEngine.Random.value < this._penetrateRatio.value)
			{
				didPenetrate = true;
				targetsInfo = CollisionManager.GetEntitiesInConeSorted(this, radian, !((BasePlayerState) this).IsPlayer() ? GlobalVars.GetScreenWidthForAspect() * 2 : -GlobalVars.GetScreenWidthForAspect() * 2, EntityData.GetTargetTypes(this._basicPlayer.IsSpecialType()));
				for (j = 0; j < targetsInfo.Count; j++)
				{
					if (j < PenetrateLimit)
					{
						targetsInfoForFire.Add(targetsInfo[j]);
					}
					else
					{
						break;
					}
				}
			}
			else
			{
				if (UnityEngine.Random.value < this._penetrateIndRatio.value)
				{
					targetsInfo = CollisionManager.GetEntitiesInConeSorted(this, radian, !((BasePlayerState) this).IsPlayer() ? GlobalVars.GetScreenWidthForAspect() * 2 : -GlobalVars.GetScreenWidthForAspect() * 2, EntityData.GetTargetTypes(this._basicPlayer.IsSpecialType()));
					if (targetsInfo.Count > 0)
					{
						didPenetrateByFixIndRatio = true;
						targetsInfoForFire.Add(targetsInfo[0]);
					}

					for (j = 1; j < targetsInfo.Count; j++)
					{
						if (j < PenetrateLimit)
						{
							if (UnityEngine.Random.value < this._penetrateIndRatio.value)
							{
								targetsInfoForFire.Add(targetsInfo[j]);
								continue;
							}
						}

						break;
					}
				}
				else
				{
					Combat.IAttackerUnit targetInfoNoPenetrate = CollisionManager.FindNearestAhead(this, radian, EntityData.GetTargetTypes(this._basicPlayer.IsSpecialType()));
					if (!RuntimeServices.EqualityOperator(targetInfoNoPenetrate, null))
					{
						targetsInfoForFire.Add(targetInfoNoPenetrate);
					}
				}
			}

			// Holds a signed x distance of two screen widths, negative for the player. A
			// non-penetrating line that does not miss replaces it with the x gap to its target.
			directionRadian[i] = GlobalVars.GetScreenWidthForAspect() * 2;
			if (this._basicPlayer.IsPlayer())
			{
				directionRadian[i] = -directionRadian[i];
			}

			// The end point lies that distance along the line's angle in the x-z plane. Its y is
			// derived from the end z times FieldOfViewTangent, and the player position is then
			// subtracted to leave an offset.
			directionVector[i] = this._playerTransform.position;
			directionVector[i].x = directionVector[i].x + (UnityEngine.Mathf.Abs(directionRadian[i]) * UnityEngine.Mathf.Cos(radian));
			directionVector[i].z = directionVector[i].z + (UnityEngine.Mathf.Abs(directionRadian[i]) * UnityEngine.Mathf.Sin(radian));
			directionVector[i].y = directionVector[i].z * LevelConstants.FieldOfViewTangent;
			directionVector[i] = directionVector[i] - this._playerTransform.position;
			if (targetsInfoForFire.Count > 0)
			{
				targetXChangeDirection = targetsInfoForFire[0].GetPosition().x - this._playerTransform.position.x;
				// A zero x gap is replaced by -1 for the player or 1 otherwise, so IsMissed and
				// the side checks below always get a sign.
				if (targetXChangeDirection == 0)
				{
					if (this._basicPlayer.IsPlayer())
					{
						targetXChangeDirection = -1;
					}
					else
					{
						targetXChangeDirection = 1;
					}
				}

				// A missed line keeps its random direction and interacts with none of its targets.
				// A line that hits and did not penetrate is aimed straight at its first target.
				mostAccurate = base.IsMissed(targetXChangeDirection, this.MAX_MISS_RATE.value);
				if (!mostAccurate)
				{
					if (!didPenetrate)
					{
						if (!didPenetrateByFixIndRatio)
						{
							directionVector[i] = targetsInfoForFire[0].GetPosition() - this._playerTransform.position;
							directionRadian[i] = targetXChangeDirection;
						}
					}
				}
			}

			// The roll is stored in the shared field, so every target on this line uses the same
			// critical result in GetAttackInfo.
			if (base.RollChance(this.CRITICAL_RATE.value))
			{
				this._isCritical = true;
			}
			else
			{
				this._isCritical = false;
			}

			this._penetrateTargetsNum = 0;
			IEnumerator iterator3016 = UnityRuntimeServices.GetEnumerator(targetsInfoForFire);
			while (iterator3016.MoveNext())
			{
				object target_ = iterator3016.Current;
				if (!(target_ is Combat.IAttackerUnit))
				{
					target_ = RuntimeServices.Coerce(target_, typeof (Combat.IAttackerUnit));
				}

				targetInfo = ((Combat.IAttackerUnit) target_);
				if (!mostAccurate)
				{
					// A target on the same side as the shooter, with the x gap pointing away from
					// the shooter's side, gets _randRadian π when it is not a player and 0 when it
					// is. Any other target uses the line's own angle.
					if (targetInfo.IsPlayer() == this._basicPlayer.IsPlayer() && ((this._basicPlayer.IsPlayer() && targetXChangeDirection > 0) || (!this._basicPlayer.IsPlayer() && !(targetXChangeDirection >= 0))))
					{
						this._randRadian = 3.1415927f * (!targetInfo.IsPlayer() ? 1 : 0);
						UnityRuntimeServices.Update(iterator3016, targetInfo);
					}
					else
					{
						this._randRadian = radian;
					}

					Combat.IAttackerUnit interactionTargetInfo = InteractiveManager.TryInteract(this, targetInfo, this._interactiveType.ToArray());
					UnityRuntimeServices.Update(iterator3016, targetInfo);
					if (didPenetrate || didPenetrateByFixIndRatio)
					{
						// The counter is raised after the interaction, so the first target on a
						// penetrating line is processed with zero.
						this._penetrateTargetsNum++;
					}

					// Whether any pellet hit an ally NPC is kept across lines. The callback fires
					// once after all lines are processed.
					if (!onAttackCampAllyNPCReduceCurr)
					{
						if (targetInfo is BaseNPC)
						{
							if (this._basicPlayer.GetEyeNPC() != null)
							{
								if ((targetInfo as BaseNPC).GetHitForce() == this._basicPlayer.GetEyeNPC().GetHitForce())
								{
									onAttackCampAllyNPCReduceCurr = true;
								}
							}
						}
					}

					// Any BaseNPC hit on any line makes OnHitNpc run once after the loop, however
					// many were hit.
					if (targetInfo is BaseNPC)
					{
						hasFoundTarget = true;
					}
				}
			}
		}

		if (hasFoundTarget)
		{
			((BasePlayerState) this).OnHitNpc();
		}

		if (onAttackCampAllyNPCReduceCurr)
		{
			this._basicPlayer.RegainEyeHPR();
		}

		// All lines fire together in a single call after every interaction has finished.
		this.Fire(directionDegree, directionRadian, directionVector, this._basicPlayer.IsPlayer(), didPenetrateByFixIndRatio);
		self_.PlayShootSound(didPenetrateByFixIndRatio);
	}

	private void PlayShootSound(bool _PlayPenetrateSound)
	{
		// Penetrating shots pass PenetrateStateIndex to PlaySound in place of the normal shoot
		// sound index.
		int ret = ((!_PlayPenetrateSound) ? BasePlayerState.SoundShoot : PenetrateStateIndex);
		((BasePlayerState) this).PlaySound(ret);
	}

	/// <summary>
	/// Fires one jittered arrow. A target is treated as a hit only if it lies within 130 units in
	/// the x-z plane and not more than 65 units behind the shooter along x. The arrow is spawned
	/// 130 units ahead and carries the hit flag, base ATTACK, range, retreat and damage multiplier.
	/// None of the fan's critical or penetration fields are used.
	/// </summary>
	protected virtual void ShootFreezeArrow()
	{
		PlayerWithShotgun self_ = this;
		Combat.IAttackerUnit targetInfo = null;
		float range = 130;
		float speed = WeaponGeneralLogicV2.BulletSpeeds[this._weaponID.value];
		float accurateHitRange = WeaponGeneralLogicV2.AccurateHitRanges[this._weaponID.value];
		float retreat = this.RETREAT_DISTANCE.value;
		// Upward knockback is a per-weapon ratio of the horizontal retreat distance.
		float retreatUp = (WeaponGeneralLogicV2.RetreatUpRatios[this._weaponID.value] * retreat);
		float radianRaw = UnityEngine.Random.Range(-this.SHOOT_RAND_ANGLE, this.SHOOT_RAND_ANGLE) * 0.017453292f;
		float directionDegree = radianRaw * LevelConstants.FieldOfViewTangent;
		if (this._basicPlayer.IsPlayer())
		{
			if (radianRaw > 0)
			{
				radianRaw = 3.1415927f - radianRaw;
				directionDegree = 3.1415927f - directionDegree;
			}
			else
			{
				radianRaw = -3.1415927f - radianRaw;
				directionDegree = -3.1415927f - directionDegree;
			}
		}

		targetInfo = CollisionManager.FindNearestAhead(this, radianRaw, EntityData.GetTargetTypes(this._basicPlayer.IsSpecialType()));
		float directionXMoveDistanceRaw = GlobalVars.GetScreenWidthForAspect() * 2;
		if (this._basicPlayer.IsPlayer())
		{
			directionXMoveDistanceRaw = -directionXMoveDistanceRaw;
		}

		Vector3 directionVector;
		directionVector = new Vector3();
		directionVector = this._playerTransform.position;
		directionVector.x = directionVector.x + (UnityEngine.Mathf.Abs(directionXMoveDistanceRaw) * UnityEngine.Mathf.Cos(radianRaw));
		directionVector.z = directionVector.z + (UnityEngine.Mathf.Abs(directionXMoveDistanceRaw) * UnityEngine.Mathf.Sin(radianRaw));
		directionVector.y = directionVector.z * LevelConstants.FieldOfViewTangent;
		directionVector = directionVector - this._playerTransform.position;
		Vector3 shootPositionRaw = this._basicPlayer.GetPosition();
		shootPositionRaw.x = shootPositionRaw.x + directionXMoveDistanceRaw;
		if (!RuntimeServices.EqualityOperator(targetInfo, null))
		{
			// The aim point moves to the target only if the target is no farther than two screen
			// widths in the firing direction.
			if (((this._basicPlayer.IsPlayer() && targetInfo.GetPosition().x >= shootPositionRaw.x) || (!this._basicPlayer.IsPlayer() && !(targetInfo.GetPosition().x > shootPositionRaw.x))))
			{
				shootPositionRaw = targetInfo.GetPosition();
			}
		}

		if (!(UnityEngine.Vector2.Distance(new UnityEngine.Vector2(this._playerTransform.position.x, this._playerTransform.position.z), new UnityEngine.Vector2(shootPositionRaw.x, shootPositionRaw.z)) <= range))
		{
			targetInfo = null;
		}

		if (this._basicPlayer.IsPlayer())
		{
			if (!(shootPositionRaw.x <= (this._playerTransform.position.x + (range * 0.5f))))
			{
				targetInfo = null;
			}
		}
		else if (!(shootPositionRaw.x >= (this._playerTransform.position.x - (range * 0.5f))))
		{
			targetInfo = null;
		}

		bool hit = false;
		if (!RuntimeServices.EqualityOperator(targetInfo, null))
		{
			hit = true;
		}

		// Unbuffed ATTACK is passed with the damage multiplier as a separate argument to
		// CreateFreezeArrow.
		int attackWithoutBuffAddition = this.ATTACK.value;
		FreezeArrow bulletObj = default(FreezeArrow);
		if (this._basicPlayer.IsPlayer())
		{
			// The player's arrow starts 130 units toward negative x and moves with negative speed.
			// The other branch mirrors this.
			bulletObj = MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateFreezeArrow((int) (this._playerTransform.position.x - range), (int) this._playerTransform.position.z, -speed, attackWithoutBuffAddition, accurateHitRange + this._basicPlayer.EPL_RANGE_INC.value, retreat, retreatUp, hit, this._basicPlayer, this._basicPlayer.GetHitForce(), ((BasePlayerState) this).GetDamageMultiplier(), this._weaponID.value, (BasePlayerState) this);
		}
		else
		{
			bulletObj = MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateFreezeArrow((int) (this._playerTransform.position.x + range), (int) this._playerTransform.position.z, speed, attackWithoutBuffAddition, accurateHitRange + this._basicPlayer.EPL_RANGE_INC.value, retreat, retreatUp, hit, this._basicPlayer, this._basicPlayer.GetHitForce(), ((BasePlayerState) this).GetDamageMultiplier(), this._weaponID.value, (BasePlayerState) this);
		}

		MonoBasicLevel.levelManager.GetParticleManager().AddPlayerIceArrowEffect(this._playerTransform.position, this._basicPlayer.IsPlayer());
		this.Fire(directionVector, this._basicPlayer.IsPlayer());
		self_.PlayShootSound(false);
	}

	/// <summary>
	/// Places the muzzle with the same offsets as Fire and looks for the nearest target in a ring
	/// set by the fan angle, 20 and the weapon's accurate hit range. It chains from that target
	/// with this state's lightning attack, range and jump count. It never calls Fire, so there is
	/// no camera shake and no firer effect.
	/// </summary>
	protected virtual void ShootChainLightning()
	{
		float x = this._playerTransform.position.x;
		float y = this._playerTransform.position.y;
		float z = this._playerTransform.position.z;
		if (this._basicPlayer.IsPlayer())
		{
			x -= this.SHOOT_POSITION_OFFSET_X;
		}
		else
		{
			x += this.SHOOT_POSITION_OFFSET_X;
		}

		y += this.SHOOT_POSITION_OFFSET_Y;
		float accurateHitRange = WeaponGeneralLogicV2.AccurateHitRanges[this._weaponID.value];
		Combat.IAttackerUnit firstTargetInfo = CollisionManager.FindNearestInRing(this, this.SHOOT_FAN_ANGLE * 0.017453292f, 20, accurateHitRange, EntityData.GetTargetTypes(this._basicPlayer.IsSpecialType()));
		BaseShurikenParticle hitShuriken = MonoBasicLevel.levelManager.GetShurikenParticleManager().SpawnEmittingParticle(ShurikenParticleData.ChainLightningMuzzle, new Vector3(x, y, z), 1);
		if (!RuntimeServices.EqualityOperator(firstTargetInfo, null))
		{
			MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnChainLightning(new Vector3(x, y, z), firstTargetInfo.GetPosition(), firstTargetInfo, ((BasePlayerState) this).GetChainLightningAttack(), (int) this._chainLightningRange.value, (int) this._chainLightningTimes.value, new List<int>(), this._basicPlayer);
		}
		else
		{
			// With no target, a bolt with no target and zero attack is drawn 500 units ahead,
			// toward negative x for the player.
			ChainLightning noHitLightning = MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnChainLightning(new Vector3(x, y, z), new Vector3(x + (!this._basicPlayer.IsPlayer() ? 500 : -500), y, z), null, 0f, 0, 1, new List<int>(), this._basicPlayer);
		}
	}
}
