/*
 * Implements a thrown turret that flies like any other thrown object, then on landing swaps its
 * view for a machine-gun model and fires at enemies on a timer until its lifetime runs out. The
 * constructor picks one of two firing modes from _penetrateRatio: single bullets through a
 * GunFirer using Shoot, or a cone-wide laser using ShootAll with a persistent particle. _onShoot
 * holds that choice, and only one of _gunFirer and _laserParticle is ever created. After OnLanded
 * sets _plantReady and the timers, UpdateState counts the lifetime down and, at each interval,
 * calls SeekTarget and then _onShoot if a target was found. Explode, Kill and
 * __nf25a3ecbac0116fdbb747757 all end in MarkToDestroy, and Release frees the per-turret sounds
 * and the laser.
 */
using System;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang.Runtime;
using Combat;
using System.Collections.Generic;

[Serializable]
public class Thrower_Battery_B : BaseThrower, Combat.IAttackInfo, Combat.IResettable
{
	// --field--
	protected float CAMERA_SHAKE_TIME;
	protected float CAMERA_SHAKE_RANGE;
	protected float SEEK_ATTACK_RANGE;
	/// <summary>
	/// Stays false while the object is still flying; OnLanded sets it, and UpdateState's countdown,
	/// seeking and firing only run once it is true.
	/// </summary>
	private bool _plantReady;
	private float _countDownTime;
	private float _countDownTimeTotal;
	/// <summary>
	/// Time until the next seek-or-fire step. It is reset to SEEK_TARGET_CD after a failed seek or
	/// to ATTACK_CD after a shot, so it never stays below zero.
	/// </summary>
	private float _attackTimeLeft;
	/// <summary>
	/// Written by SeekTarget and read by UpdateState to decide whether to fire. UpdateLaserParticle
	/// also reads it, so the laser stays on between seeks for as long as a target is held.
	/// </summary>
	private Combat.IHitInfoProvider _attackTarget;
	private float ATTACK_VALUE;
	private float ATTACK_CD;
	private float SEEK_TARGET_CD;
	private float CRITICAL_RATE;
	private float MISS_RATE;
	private float SHOOT_ANGLE;
	[NonSerialized]
	protected static GameObject SharedPrefab ;
	protected GunFirer _gunFirer;
	protected float SHOOT_POSITION_OFFSET_X;
	protected float SHOOT_POSITION_OFFSET_Y;
	protected Vector3 BULLET_INIT_POSITION_SHIFT;
	protected Vector2 BULLET_INIT_SPEED_X_RANGE;
	protected Vector2 BULLET_INIT_SPEED_Y_RANGE;
	protected Vector2 BULLET_INIT_SPEED_Z_RANGE;
	protected Vector2 BULLET_INIT_SCALE_RANGE;
	protected float BULLET_ROTATE_SPEED;
	protected float BULLET_HIT_GROUND_LIMITED;
	protected float SHOOT_ANIMATION_CD;
	protected AudioSource _appearSound;
	protected AudioSource _fireSound;
	protected GameObject _laserParticle;
	[NonSerialized]
	private static int ObjectTypeId = DynamicObjectData.ObjectIdEntry24;
	[NonSerialized]
	private static float TiltAngleZ = -0.5f;
	[NonSerialized]
	private static float MaxShootDistance = 200 * 6f;
	[NonSerialized]
	protected static float ShadowScale = 0.8f;
	protected Boo.Lang.ICallable _onShoot;
	/// <summary>
	/// Only Shoot writes this flag, so in laser mode GetAttackInfo keeps seeing its default of
	/// false.
	/// </summary>
	protected bool _isCritical;
	private bool _turretAttackUp;
	private GameObject _attackUpParticleView;

	/// <summary>
	/// The gun turret: planted where it lands, it lives lifeTime seconds and fires at the nearest
	/// enemy ahead every attack interval. A turret whose shots penetrate fires a laser through the
	/// whole cone instead of single bullets. maxCount is the owner's cap, applied by the spawner.
	/// </summary>
	public Thrower_Battery_B (GameObject monoRef, int runtimeID, Vector3 pos, bool inverted, Vector2 speedX, Vector2 speedY, Vector2 speedZ, int rotateAngleSpeed, int hitGroundNum, BasicPlayer basicPlayer, float lifeTime, int maxCount, float attackValue, float attackCD, float criticalRate, float missRate, float shootAngle, int weaponID, BasePlayerState playerState)
		: base(monoRef, ObjectTypeId, runtimeID, pos, inverted, speedX, speedY, speedZ, rotateAngleSpeed, hitGroundNum, basicPlayer, true, -1, ShadowScale, AudioData.ThrowAExplodeSound, weaponID, playerState, false)
	{
		this.CAMERA_SHAKE_TIME = 0.2f;
		this.CAMERA_SHAKE_RANGE = 300f;
		this.SEEK_ATTACK_RANGE = 120f;
		this._plantReady = false;
		// Only the total is stored here; the countdown is not started until OnLanded copies it
		// into _countDownTime.
		this._countDownTimeTotal = lifeTime;
		this.ATTACK_VALUE = attackValue;
		this.ATTACK_CD = attackCD;
		this.SEEK_TARGET_CD = 0.3f;
		this.CRITICAL_RATE = criticalRate;
		this.MISS_RATE = missRate;
		this.SHOOT_ANGLE = shootAngle;
		this.SHOOT_POSITION_OFFSET_X = 60f;
		this.SHOOT_POSITION_OFFSET_Y = 80f;
		this.BULLET_INIT_POSITION_SHIFT = WeaponGeneralLogicV2.BulletInitPositionShifts[weaponID];
		this.BULLET_INIT_SPEED_X_RANGE = WeaponGeneralLogicV2.BulletInitSpeedXRanges[weaponID];
		this.BULLET_INIT_SPEED_Y_RANGE = WeaponGeneralLogicV2.BulletInitSpeedYRanges[weaponID];
		this.BULLET_INIT_SPEED_Z_RANGE = WeaponGeneralLogicV2.BulletInitSpeedZRanges[weaponID];
		this.BULLET_INIT_SCALE_RANGE = WeaponGeneralLogicV2.BulletInitScaleRanges[weaponID];
		this.BULLET_ROTATE_SPEED = WeaponGeneralLogicV2.BulletRotateSpeeds[weaponID];
		this.BULLET_HIT_GROUND_LIMITED = WeaponGeneralLogicV2.BulletHitGroundLimits[weaponID];
		this.SHOOT_ANIMATION_CD = 0.2f;
		// Evaluated once at construction, so a change to the ratio after the turret is thrown does
		// not add or remove the attack-up particle.
		this._turretAttackUp = basicPlayer.TURRET_MASTER_ADD_DAMAGE_RATIO.value > 0;
		// Each turret instantiates its own sound objects, which lets the appear and fire sounds of
		// several turrets overlap. Release destroys them.
		this._appearSound = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Audio/Sound/Player/Weapons/MachineAppear") as GameObject)).GetComponent(typeof(AudioSource));
		this._appearSound.loop = false;
		this._fireSound = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Audio/Sound/Player/Weapons/MachineGunFire") as GameObject)).GetComponent(typeof(AudioSource));
		this._fireSound.loop = false;
		// The mode is fixed here, which is why the later code null-checks _gunFirer and
		// _laserParticle instead of testing _penetrateRatio again.
		if (this._penetrateRatio > 0)
		{
			this.CreateLaserParticle();
			this._onShoot = new CompilerGenerated.ButtonCallback(this.ShootAll);
		}
		else
		{
			this._gunFirer = new GunFirer(PlayerData.GunFireEffect, (GameObject)null, 1);
			this._onShoot = new CompilerGenerated.ButtonCallback(this.Shoot);
		}
	}
	
	/// <summary>
	/// Replaces the normal explode sound with the abandon sound, destroying the old sound object
	/// first so it is not left behind. It then plays the container effect and marks the object for
	/// destruction.
	/// </summary>
	public override void __nf25a3ecbac0116fdbb747757 ()
	{
		UnityEngine.Object.Destroy((UnityEngine.Object)((UnityEngine.Component)this._explodeSound).gameObject);
		this._explodeSound = ((AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.ThrowAbandonSound) as GameObject)).GetComponent(typeof(AudioSource)));
		this._explodeSound.loop = false;
		MonoBasicLevel.levelManager.GetParticleManager().AddContainerExplodeEffect(this._dynamicObjTransform.position);
		if (!AudioGeneralLogicV2.IsSoundMuted())
			this._explodeSound.Play();
		this.MarkToDestroy();
	}
	
	public virtual void Explode ()
	{
		// A matched turret ignores Explode entirely, and so ignores ResetState and lifetime
		// expiry, because both of those route through here.
		if (this._isMatched)
		{
		}
		else
		{
			MonoBasicLevel.levelManager.GetParticleManager().AddContainerExplodeEffect(this._dynamicObjTransform.position);
			if (!AudioGeneralLogicV2.IsSoundMuted())
				this._explodeSound.Play();
			this.MarkToDestroy();
		}
	}
	
	protected override void OnLanded ()
	{
		Vector3 landedPosition = this._dynamicObjTransform.position;
		// This reads base.IsPlayer, not this class's inverted IsPlayer, so a base result of true
		// gives a positive x scale. In that case the overridden IsPlayer is false and the turret
		// fires toward +x.
		bool isPlayer = base.IsPlayer();
		UnityEngine.Object.Destroy((UnityEngine.Object)this._dynamicObjView);
		this._dynamicObjView = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)MonoBasicLevel.levelManager.GetDynamicObjectManager().LoadMachinePrefab(this._weaponID));
		this._dynamicObjAnimation = this._dynamicObjView.animation;
		this._dynamicObjTransform = this._dynamicObjView.transform;
		Vector3 eulerAngles = this._dynamicObjTransform.localEulerAngles;
		eulerAngles.z = TiltAngleZ;
		this._dynamicObjTransform.localEulerAngles = eulerAngles;
		this._dynamicObjTransform.position = landedPosition;
		// The same rule as the aim point in Shoot, y = z × FieldOfViewTangent, sets the planted
		// height from depth. This keeps the model on the ground plane wherever it lands in z.
		float height = landedPosition.z * LevelConstants.FieldOfViewTangent;
		Vector3 position = this._dynamicObjTransform.position;
		position.y = height;
		this._dynamicObjTransform.position = position;
		float scaleX = (!isPlayer ? -this._dynamicObjTransform.localScale.z : this._dynamicObjTransform.localScale.z);
		Vector3 scale = this._dynamicObjTransform.localScale;
		scale.x = scaleX;
		this._dynamicObjTransform.localScale = scale;
		MonoBasicLevel.levelManager.GetParticleManager().AddContainerExplodeEffect(this._dynamicObjTransform.position);
		this._shadow = MonoBasicLevel.levelManager.GetParticleManager().AddShadow(this._dynamicObjTransform, ShadowScale);
		this._plantReady = true;
		this._countDownTime = this._countDownTimeTotal;
		// The first seek happens SEEK_TARGET_CD (0.3 s) after landing, not immediately.
		this._attackTimeLeft = this.SEEK_TARGET_CD;
		this._attackTarget = (Combat.IHitInfoProvider)null;
		if (!AudioGeneralLogicV2.IsSoundMuted())
			this._appearSound.Play();
	}
	
	public override void Tick ()
	{
		base.Tick();
	}
	
	protected override void UpdateState ()
	{
		base.UpdateState();
		if (this._plantReady)
		{
			// Returning here pauses the lifetime, the firing, and the gun and laser effect updates
			// during action state, while base.UpdateState above still runs.
			if (MonoBasicLevel.levelManager.IsInActionState())
				return ;
			if (this._turretAttackUp && (UnityEngine.Object)this._attackUpParticleView == (UnityEngine.Object)null)
				this.ShowAttackUpParticle();
			// With lifeTime 10, the countdown drops below zero about 10 s after landing and
			// triggers Explode. A lifeTime of zero or less never enters this branch, so the turret
			// does not expire through this countdown.
			if (this._countDownTime > 0)
			{
				this._countDownTime -= UnityEngine.Time.deltaTime;
				if (this._countDownTime < 0)
				{
					this.Explode();
					return ;
				}
			}
			// With ATTACK_CD 0.5: when a target is found the turret fires and waits 0.5 s, and
			// when none is found it looks again after 0.3 s.
			if (this._attackTimeLeft >= 0)
			{
				this._attackTimeLeft -= UnityEngine.Time.deltaTime;
				if (this._attackTimeLeft < 0)
				{
					this.SeekTarget();
					if (!RuntimeServices.EqualityOperator((object)this._attackTarget, (object)null))
					{
						object result = this._onShoot.Call(new object[0]);
						this._attackTimeLeft = this.ATTACK_CD;
					}
					else
					{
						this._attackTimeLeft = this.SEEK_TARGET_CD;
					}
				}
			}
			
			if(this._gunFirer != null)
			this._gunFirer.UpdateEffects();
			this.UpdateLaserParticle();
		}
	}
	
	public virtual void SeekTarget ()
	{
		Combat.IAttackerUnit nearestTarget = null;
		// Each candidate must be alive, within SEEK_ATTACK_RANGE (120) in z, at least
		// SHOOT_POSITION_OFFSET_X (60) away in x, and on the firing side within MaxShootDistance.
		// Of those, the candidate with the smallest x distance wins. For example, with IsPlayer
		// true and the turret at x=500, a candidate at x=300 (dx -200) is kept, while one at x=470
		// (|dx| 30) or x=600 (dx +100) is skipped.
		List<Combat.IAttackerUnit> candidates = CollisionManager.GetNearbyEntities(EntityData.GetTargetTypes(this._playerOwner.__n317d6174138939d58d64b45e()));
		foreach (Combat.IAttackerUnit candidate in candidates)
		{
			if (!candidate.IsAlive()
				|| (Mathf.Abs(candidate.GetPosition().z - this._dynamicObjTransform.position.z) > this.SEEK_ATTACK_RANGE
					|| Mathf.Abs(candidate.GetPosition().x - this._dynamicObjTransform.position.x) < this.SHOOT_POSITION_OFFSET_X
					|| (this.IsPlayer() && (candidate.GetPosition().x - this._dynamicObjTransform.position.x >= 0 || this._dynamicObjTransform.position.x - candidate.GetPosition().x > MaxShootDistance))
					|| (!this.IsPlayer() && (candidate.GetPosition().x - this._dynamicObjTransform.position.x <= 0 || !(candidate.GetPosition().x - this._dynamicObjTransform.position.x <= MaxShootDistance)))))
			{
				continue;
			}
			if (RuntimeServices.EqualityOperator((object)nearestTarget, (object)null))
			{
				// Seeding with the first valid candidate makes the comparison below start from a
				// real distance; that candidate compares equal to itself and stays.
				nearestTarget = candidate;
			}
			float candidateDist = Mathf.Abs(candidate.GetPosition().x - this._dynamicObjTransform.position.x);
			float minDist = Mathf.Abs(nearestTarget.GetPosition().x - this._dynamicObjTransform.position.x);
			if (candidateDist < minDist)
			{
				nearestTarget = candidate;
			}
		}
		// A winner that does not implement IHitInfoProvider ends up as null, and UpdateState then
		// treats the step as finding no target.
		this._attackTarget = (object)nearestTarget as Combat.IHitInfoProvider;
	}
	
	public virtual void Shoot ()
	{
		// The spread is in degrees and is converted to radians. With SHOOT_ANGLE 10 this gives a
		// value in about ±0.1745. When IsPlayer is true, the angle is mirrored across the y axis
		// (0.1 becomes π-0.1), so the shot points toward -x.
		float angle = UnityEngine.Random.Range(-this.SHOOT_ANGLE, this.SHOOT_ANGLE) * 0.017453292f;
		float projectedAngle = angle * LevelConstants.FieldOfViewTangent;
		if (this.IsPlayer())
			if (angle > 0)
			{
				angle = 3.14159274f - angle;
				projectedAngle = 3.14159274f - projectedAngle;
			}
			else
			{
				angle = -3.14159274f - angle;
				projectedAngle = -3.14159274f - projectedAngle;
			}
		Combat.IAttackerUnit target = CollisionManager.FindNearestAhead((Combat.IAttackerUnit)this, angle, EntityData.GetTargetTypes(this._playerOwner.__n317d6174138939d58d64b45e()));
		// The default aim point is two screen widths away along the random angle, so a miss still
		// sends the shot off-screen.
		float distance = GlobalVars.GetScreenWidthForAspect() * 2;
		if (this.IsPlayer())
		{
			distance = -distance;
		}
		Vector3 direction = default(Vector3);
		direction = this._dynamicObjTransform.position;
		direction.x = direction.x + Mathf.Abs(distance) * Mathf.Cos(angle);
		direction.z = direction.z + Mathf.Abs(distance) * Mathf.Sin(angle);
		direction.y = direction.z * LevelConstants.FieldOfViewTangent;
		direction = direction - this._dynamicObjTransform.position;
		if (!RuntimeServices.EqualityOperator(target, null))
		{
			float deltaX = target.GetPosition().x - this._dynamicObjTransform.position.x;
			// A zero deltaX is replaced with ±1 toward the firing side, so the signed distance
			// passed to FireBullet always has a direction.
			if (deltaX == 0)
			{
				if (this.IsPlayer())
					deltaX = -1;
				else
					deltaX = 1;
			}
			// When this call returns false the shot aims directly at the target. When it returns
			// true the target is dropped, and the bullet still flies along the random default
			// direction.
			if (!this._playerState.__n21fd949f7935c73e159508bb(deltaX, this.MISS_RATE))
			{
				direction = target.GetPosition() - this._dynamicObjTransform.position;
				distance = (float)deltaX;
				// GetAttackInfo reads _isCritical, so the roll is stored before TryInteract.
				if (this._playerState.__n70c756aca20fa6fa9a13a080(this.CRITICAL_RATE))
					this._isCritical = true;
				else
					this._isCritical = false;
				Combat.IAttackerUnit interacted = InteractiveManager.TryInteract((Combat.IAttackerUnit)this, target, this._interactiveType.ToArray());
			}
			else
			{
				target = null;
			}
		}
		// Both NPC checks are skipped after a miss because target has been set to null.
		if (target is BaseNPC)
			this._playerState.__n65d0cdc55364cc2d9439ebcf();
		if (target is BaseNPC)
			if (this._playerOwner.__n32d601c70a69e1bafea7da46() != null)
				if ((target as BaseNPC).GetHitForce() == this._playerOwner.__n32d601c70a69e1bafea7da46().__nf9535535516e208e35e9c0e7())
					this._playerOwner.__n4e354948009000152409650b();
		Thrower_Battery_B turret = this;
		turret.FireBullet(projectedAngle, distance, direction, this.IsPlayer());
		// Scales the fire animation to the fire interval. With ATTACK_CD 0.5 the speed is 0.2 /
		// 0.5 = 0.4, and with ATTACK_CD 0.1 it is 2.
		this._dynamicObjAnimation["MachineGunFireAni"].speed = this.SHOOT_ANIMATION_CD / this.ATTACK_CD;
		bool played = this._dynamicObjAnimation.Play("MachineGunFireAni");
	}
	
	/// <summary>
	/// The angle received here is the projected angle from Shoot, not the world angle used for
	/// aiming.
	/// </summary>
	private void FireBullet ( float angle, float distance, Vector3 direction, bool isPlayer )
	{
		float x = this._dynamicObjTransform.position.x;
		float y = this._dynamicObjTransform.position.y;
		float z = this._dynamicObjTransform.position.z;
		// The muzzle sits 60 units toward the firing side and 80 up from the turret's origin.
		if (this.IsPlayer())
			x -= this.SHOOT_POSITION_OFFSET_X;
		else
			x += this.SHOOT_POSITION_OFFSET_X;
		y += this.SHOOT_POSITION_OFFSET_Y;
		if(this._gunFirer != null)
			this._gunFirer.Fire(x, y, z, distance, angle, direction, isPlayer);
		MonoBasicLevel.levelManager.GetMainCamera().Shake(this.CAMERA_SHAKE_TIME, this.CAMERA_SHAKE_RANGE);
		Vector3 shift = this.BULLET_INIT_POSITION_SHIFT;
		// The shell offset from the weapon tables is mirrored in x so the particles come out of
		// the same side the turret faces.
		if (isPlayer)
			shift.x = -shift.x;
		MonoBasicLevel.levelManager.GetParticleManager().AddBulletHit(this._dynamicObjTransform.position + shift, this.IsPlayer(), this.BULLET_INIT_SPEED_X_RANGE, this.BULLET_INIT_SPEED_Y_RANGE, this.BULLET_INIT_SPEED_Z_RANGE, this.BULLET_INIT_SCALE_RANGE, (int)this.BULLET_ROTATE_SPEED, (int)this.BULLET_HIT_GROUND_LIMITED);
		if (!AudioGeneralLogicV2.IsSoundMuted())
		{
			// The fire sound does not loop, so it is restarted on every shot to be heard at each
			// bullet.
			if ((bool)this._fireSound.isPlaying)
				this._fireSound.Stop();
			this._fireSound.Play();
		}
	}
	
	protected virtual void ShootAll ()
	{
		float angle = UnityEngine.Random.Range(-this.SHOOT_ANGLE, this.SHOOT_ANGLE) * 0.017453292f;
		float projectedAngle = angle * LevelConstants.FieldOfViewTangent;
		float range = MaxShootDistance;
		if (this.IsPlayer())
		{
			if (angle > 0)
			{
				angle = 3.14159274f - angle;
				projectedAngle = 3.14159274f - projectedAngle;
			}
			else
			{
				angle = -3.14159274f - angle;
				projectedAngle = -3.14159274f - projectedAngle;
			}
			range = -MaxShootDistance;
		}
		// Every target in the cone is hit in one volley. range carries the direction: -1200 when
		// IsPlayer is true, +1200 otherwise.
		List<Combat.IAttackerUnit> targets = CollisionManager.GetEntitiesInConeSorted((Combat.IAttackerUnit)this, angle, range, EntityData.GetTargetTypes(this._playerOwner.__n317d6174138939d58d64b45e()));
		bool hitOwnerTarget = false;
		bool hitNpc = false;
		foreach (Combat.IAttackerUnit target in targets)
		{
			InteractiveManager.TryInteract((Combat.IAttackerUnit)this, target, this._interactiveType.ToArray());
			// These flags gather the whole volley, so each of the two owner-side calls below runs
			// at most once per volley, however many NPCs were hit.
			if (!hitNpc && target is BaseNPC)
				hitNpc = true;
			if (!hitOwnerTarget && target is BaseNPC)
				if (this._playerOwner.__n32d601c70a69e1bafea7da46() != null)
					if ((target as BaseNPC).GetHitForce() == this._playerOwner.__n32d601c70a69e1bafea7da46().__nf9535535516e208e35e9c0e7())
						hitOwnerTarget = true;
		}
		if ((bool)hitNpc)
			this._playerState.__n65d0cdc55364cc2d9439ebcf();
		if ((bool)hitOwnerTarget)
			this._playerOwner.__n4e354948009000152409650b();
		this._dynamicObjAnimation["MachineGunFireAni"].speed = this.SHOOT_ANIMATION_CD / this.ATTACK_CD;
		bool played = this._dynamicObjAnimation.Play("MachineGunFireAni");
	}
	
	protected virtual void CreateLaserParticle ()
	{
		this._laserParticle = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/AutogunLaserParticle") as GameObject);
		((UnityEngine.Component)this._laserParticle.transform).renderer.materials[0].renderQueue = ParticleData.fim;
		((UnityEngine.Component)this._laserParticle.transform.Find("FireStarsTrail")).renderer.materials[0].renderQueue = ParticleData.fim;
		((UnityEngine.Component)this._laserParticle.transform.Find("Rays")).renderer.materials[0].renderQueue = ParticleData.fim;
		((UnityEngine.Component)this._laserParticle.transform.Find("Line")).renderer.materials[0].renderQueue = ParticleData.fim;
		((UnityEngine.Component)this._laserParticle.transform.Find("Smoke")).renderer.materials[0].renderQueue = ParticleData.fim;
		((UnityEngine.Component)this._laserParticle.transform.Find("Smoke02")).renderer.materials[0].renderQueue = ParticleData.fim;
		((UnityEngine.Component)this._laserParticle.transform.Find("Star")).renderer.materials[0].renderQueue = ParticleData.fim;
		// The laser starts stopped and cleared, and UpdateLaserParticle starts it only while a
		// target is held.
		ShurikenParticleManager.StopParticles(this._laserParticle.transform);
		ShurikenParticleManager.ClearParticles(this._laserParticle.transform);
	}
	
	protected virtual void UpdateLaserParticle ()
	{
		if ((UnityEngine.Object)this._laserParticle == (UnityEngine.Object)null)
		{
		}
		else
		{
			if (this.IsPlayer())
			{
				Vector3 eulerAngles = this._laserParticle.transform.localEulerAngles;
				eulerAngles.y = 0;
				this._laserParticle.transform.localEulerAngles = eulerAngles;
				// The laser follows the turret's muzzle every frame, with a y rotation of 0 or 180
				// to face the firing side and z pulled 5 units forward.
				this._laserParticle.transform.localPosition = this._dynamicObjTransform.position + new Vector3(-this.SHOOT_POSITION_OFFSET_X, this.SHOOT_POSITION_OFFSET_Y, -5);
			}
			else
			{
				Vector3 eulerAngles = this._laserParticle.transform.localEulerAngles;
				eulerAngles.y = 180;
				this._laserParticle.transform.localEulerAngles = eulerAngles;
				this._laserParticle.transform.localPosition = this._dynamicObjTransform.position + new Vector3(this.SHOOT_POSITION_OFFSET_X, this.SHOOT_POSITION_OFFSET_Y, -5);
			}
			if (!RuntimeServices.EqualityOperator((object)this._attackTarget, (object)null))
			{
				ShurikenParticleManager.PlayParticles(this._laserParticle.transform);
				// While the laser fires, the non-looping fire sound is started again whenever it
				// ends, which keeps it sounding continuously.
				if (!AudioGeneralLogicV2.IsSoundMuted())
					if (!this._fireSound.isPlaying)
						this._fireSound.Play();
			}
			else
			{
				ShurikenParticleManager.StopParticles(this._laserParticle.transform);
				if (!AudioGeneralLogicV2.IsSoundMuted() && this._fireSound.isPlaying)
					this._fireSound.Stop();
			}
		}
	}
	
	public override void Release ()
	{
		this._appearSound.Stop();
		// Both sound objects are destroyed after a delay of their clip length, even though each
		// has just been stopped.
		UnityEngine.Object.Destroy((UnityEngine.Object)((UnityEngine.Component)this._appearSound).gameObject, this._appearSound.clip.length);
		this._fireSound.Stop();
		UnityEngine.Object.Destroy((UnityEngine.Object)((UnityEngine.Component)this._fireSound).gameObject, this._fireSound.clip.length);
		if ((bool)this._laserParticle)
		{
			UnityEngine.Object.Destroy((UnityEngine.Object)this._laserParticle);
			this._laserParticle = (GameObject)null;
		}
		base.Release();
	}
	
	public override void Kill ()
	{
		// Unlike Explode, this does not check _isMatched.
		MonoBasicLevel.levelManager.GetParticleManager().AddContainerExplodeEffect(this._dynamicObjTransform.position);
		if (!AudioGeneralLogicV2.IsSoundMuted())
			this._explodeSound.Play();
		this.MarkToDestroy();
	}
	
	public override void MarkToDestroy ()
	{
		base.MarkToDestroy();
		// The gun firer's positions are reset when the turret is marked for destruction, which is
		// the end point of every destroy path in this class.
		if (this._gunFirer != null)
			this._gunFirer.ResetPositions();
	}
	
	public override int GetReach ()
	{
		return 999999;
	}
	
	public override AttackData GetAttackInfo (Combat.IAttackerUnit target)
	{
		// With ATTACK_VALUE 100, a turret ratio of 0.1 and 3 batteries, damage = 100 × 1.3 = 130.
		// A critical hit with CRITICAL_DAMAGE_UP 0.5 gives 130 × 2.5 = 325 and hitType 2. The
		// result is then scaled by __na7c8b8d447cd4c99415c906a.
		float damage = this.ATTACK_VALUE * ((float)1 + this._playerOwner.TURRET_MASTER_ADD_DAMAGE_RATIO.value * MonoBasicLevel.levelManager.GetDynamicObjectManager().GetBatteryNum());
		int hitType = default(int);
		if (this._isCritical)
		{
			damage *= (float)2 + this._playerOwner.CRITICAL_DAMAGE_UP.value;
			hitType = 2;
		}
		else
		{
			hitType = 1;
		}
		damage *= this._playerState.__na7c8b8d447cd4c99415c906a();
		return DataLogicV2.ApplyAttackModifiers(new AttackData(this.GetNextCombo(), damage, this.IsPlayer(), true, (int)0, (int)0, DataLogicV2.GetElementGroup(this._weaponID), DataLogicV2.GetElementIndex(this._weaponID), DataLogicV2.GetWeaponTypeIndex(this._weaponID), (int)2, (int)0, hitType));
	}
	
	public override bool IsPlayer ()
	{
		// Inverts the base result. Every IsPlayer call in this class uses the inverted value,
		// except the explicit base.IsPlayer in OnLanded.
		return !base.IsPlayer();
	}
	
	public virtual void ResetState ()
	{
		// Reset goes through Explode, so a matched turret stays alive through a reset.
		this.Explode();
	}
	
	private void ShowAttackUpParticle ()
	{
		// UpdateState creates this only while the view is null, so it is made once per turret. It
		// is parented at the turret's origin, so it moves and is destroyed along with the model.
		this._attackUpParticleView = UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset("Effect/PureParticle/AttackUp2Particle") as GameObject)) as GameObject;
		this._attackUpParticleView.transform.parent = this._dynamicObjTransform;
		this._attackUpParticleView.transform.localPosition = (Vector3)UnityEngine.Vector3.zero;
		MonoBasicLevel.levelManager.GetParticleManager().SetRenderQueue(this._attackUpParticleView, ParticleData.fim);
	}
}
