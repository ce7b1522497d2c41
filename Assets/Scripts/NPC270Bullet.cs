/*
 * Drives an NPC bullet that drops from a raised origin toward a ground target along a gravity arc.
 * The arc is computed in a frame tilted by the level's field-of-view angle, and the bullet
 * explodes on reaching the ground line or hitting a blocker. The constructor derives per-axis
 * speeds in that tilted frame. UpdateState applies gravity there and rotates the velocity back
 * into world axes each tick, while UpdateView animates a fire flicker and tilts the model to
 * follow the current descent. Explode, Kill and Reload all end the bullet through the same destroy
 * flag, and Release frees the shadow and the explosion sound, which is created as its own object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Combat;


[Serializable]
public class NPC270Bullet :  BaseDynamicObject, IAttackInfo, IReloadable {
	static int TYPE = DynamicObjectData.ObjectIdEntry29;
	/// <summary>
	/// Gravity applied only along the tilted frame's y axis, in units per second squared.
	/// </summary>
	static float GRAVITY_ACCELERATION = -2000;
	/// <summary>
	/// Fire animation frames stored as UV quads, four entries per frame; UpdateView steps through
	/// them in groups of four.
	/// </summary>
	static Vector2[] _fireEffectUV = new Vector2[] {
		new Vector2(0, 0.14453125f),
		new Vector2(0.3671875f, 0.51953125f),
		new Vector2(0.3671875f, 0.14453125f),
		new Vector2(0, 0.51953125f),
		new Vector2(0, 0.5234375f),
		new Vector2(0.3984375f, 1),
		new Vector2(0.3984375f, 0.5234375f),
		new Vector2(0, 1f)
	};
	static float _fireEffectAniTime = 0.01f;
	/// <summary>
	/// Alternative UV quad for the bullet mesh, applied in the constructor for owners of one entity
	/// class.
	/// </summary>
	static Vector2[] _bossUV = new Vector2[] {
		new Vector2(0.40234375f, 0.671875f),
		new Vector2(0.77734375f, 1),
		new Vector2(0.77734375f, 0.671875f),
		new Vector2(0.40234375f, 1)
	};
	private bool _isToBeDestroyed = false;
	protected float CAMERA_SHAKE_TIME = 0.2f;
	protected float CAMERA_SHAKE_RANGE = 3;
	protected AudioSource _explodeSound;
	protected float _targetX;
	protected float _targetY;
	protected float _targetZ;
	/// <summary>
	/// Velocity in the tilted frame; after construction only the y component changes, under
	/// GRAVITY_ACCELERATION.
	/// </summary>
	protected float _speedX2Platform;
	protected float _speedY2Platform;
	protected float _speedZ2Platform;
	private float _attackValue;
	private float _retreatDistance;
	private BaseNPC _owner;
	private ShadowParticle _shadow;
	private Mesh _fireEffectMesh;
	/// <summary>
	/// Seconds since the last fire frame change; _currentAniID holds the current frame index.
	/// </summary>
	private float _playedTime;
	private int _currentAniID;
	public NPC270Bullet(GameObject obj, float x, float height, float z, int depth, int targetX, int targetZ, float attackValue, float retreatDistance, BaseNPC owner)
	: base(obj, TYPE, (int)x, (int)z, depth, false) {
		if (owner.IsPowerUp())
			_dynamicObjTransform.localScale = _dynamicObjTransform.localScale * BaseNPC.NPC_POWERUP_SIZE;
		_isToBeDestroyed = false;

		_explodeSound = ((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.NpcThrowExplodeSound) as GameObject)).GetComponent(typeof(AudioSource)) as AudioSource;
		_explodeSound.loop = false;

		_attackValue = attackValue;
		_retreatDistance = retreatDistance;

		_targetX = targetX;
		_targetZ = targetZ;
		_targetY = _targetZ * LevelConstants.FieldOfViewTangent;

		Vector3 position = _dynamicObjTransform.position;
		position.x = x;
		_dynamicObjTransform.position = position;
		position = _dynamicObjTransform.position;
		position.z = z;
		_dynamicObjTransform.position = position;
		position = _dynamicObjTransform.position;
		// Start position is the ground line for this depth plus the launch height.
		position.y = _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent + height;
		_dynamicObjTransform.position = position;

		float cos = Mathf.Cos(LevelConstants.FieldOfViewDegrees * Mathf.Deg2Rad);
		float sin = Mathf.Sin(LevelConstants.FieldOfViewDegrees * Mathf.Deg2Rad);
		// The launch height is projected into the tilted frame as originY = height * cos, and the
		// origin is offset from the drawn position by (0, -originY * cos, originY * sin).
		float originY = height * cos;
		Vector3 bulletOrigin = _dynamicObjTransform.position + new Vector3(0, -originY * cos, originY * sin);

		float toTargetX = _targetX - bulletOrigin.x;
		float toTargetY = -originY;
		// Depth distance is divided by cos to express it along the tilted frame's z axis.
		float toTargetZ = (_targetZ - bulletOrigin.z) / cos;

		// Fall time from rest is t = sqrt(2 |dy / g|); for example, originY = 100 gives sqrt(200 /
		// 2000), about 0.32 s. The horizontal speeds below cover their distances in that time, and
		// the vertical speed starts at zero.
		float flyTime = Mathf.Sqrt(2 * Mathf.Abs(toTargetY / GRAVITY_ACCELERATION));

		_speedX2Platform = toTargetX / flyTime;
		_speedY2Platform = 0;
		_speedZ2Platform = toTargetZ / flyTime;
		// Mirrors the model on x when the target lies to the right, taking the magnitude from the
		// z scale.
		if (targetX > x) {
			Vector3 scale = _dynamicObjTransform.localScale;
			scale.x = -_dynamicObjTransform.localScale.z;
			_dynamicObjTransform.localScale = scale;
		}
		_owner = owner;

		_shadow = MonoBasicLevel.levelManager.GetParticleManager().AddShadow(_dynamicObjTransform);

		_fireEffectMesh = (_dynamicObjTransform.Find("Fire").GetComponent(typeof(MeshFilter)) as MeshFilter).mesh;
		_playedTime = 0;
		_currentAniID = 0;

		// Owners of the EntityData.CATFINANCING class get the _bossUV region on the Bullet child
		// mesh.
		if (EntityClassifier.IsOfClass(_owner.GetClass(), EntityData.CATFINANCING))
			(_dynamicObjTransform.Find("Bullet").GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.uv = _bossUV;
	}

	protected override void UpdateView() {
		_playedTime += Time.deltaTime;
		if (_playedTime >= _fireEffectAniTime) {
			_playedTime = 0;
			// With eight UV entries there are two frames, so the index alternates 0, 1, 0 every
			// _fireEffectAniTime seconds, and only the first four UVs of the fire mesh are
			// replaced.
			_currentAniID = (_currentAniID + 1) % (_fireEffectUV.Length / 4);
			Vector2[] uv = _fireEffectMesh.uv;
			for (int i = 0; i < 4; i++)
				uv[i] = _fireEffectUV[_currentAniID * 4 + i];
			_fireEffectMesh.uv = uv;
		}

		Vector3 angles = _dynamicObjTransform.localEulerAngles;
		// Tilts the model by -atan(vy / vx) in degrees, measured in the tilted frame, so it leans
		// further as the vertical speed builds.
		angles.z = -Mathf.Atan(_speedY2Platform / _speedX2Platform) * Mathf.Rad2Deg;
		_dynamicObjTransform.localEulerAngles = angles;
	}
	protected virtual bool CheckInteraction(BasicPlayer player) {
		int[] _data = !_owner.IsFriendly() ? EntityData.ENEMYS : EntityData.PLAYERS;
		List<IAttackerUnit> returnObj = InteractiveManager.InteractAllByTags(
			this,
			_data,
			new int[] { InteractiveManager.Tag01, InteractiveManager.Tag48 }
		);
		return false;
	}
	protected virtual void Explode() {
		bool collisionWithPlayer = CheckInteraction(MonoBasicLevel.levelManager.GetPlayer());
		if (!IsMarkedForDestroy()) {
			Vector3 position = _dynamicObjTransform.position;
			position.y = _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent;
			_dynamicObjTransform.position = position;
			MonoBasicLevel.levelManager.GetParticleManager().AddBombEffect(_dynamicObjTransform.position);
			MonoBasicLevel.levelManager.GetMainCamera().Shake(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
			if (!AudioGeneralLogicV2.IsSoundMuted())
				_explodeSound.Play();
			_isToBeDestroyed = true;
		}
	}
	protected virtual bool IsBelowGround() {
		// Ground test: a point below the line y = z * FieldOfViewTangent counts as an impact.
		return _dynamicObjTransform.position.y < _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent;
	}
	protected virtual bool HasBlockingCollision() {
		int[] _data = !_owner.IsFriendly() ? EntityData.ENEMYS : EntityData.PLAYERS;
		// Any opposing unit reported along the bullet's path at CollisionManager.ReachCheck counts
		// as a blocker and triggers Explode.
		List<IAttackerUnit> returnObj = CollisionManager.GetBlockersAlong(this, _data, CollisionManager.ReachCheck);
		return returnObj.Count > 0;
	}
	protected override void UpdateState() {
		if (IsBelowGround() || HasBlockingCollision())
			Explode();
		else {
			float cos = Mathf.Cos(LevelConstants.FieldOfViewDegrees * Mathf.Deg2Rad);
			float sin = Mathf.Sin(LevelConstants.FieldOfViewDegrees * Mathf.Deg2Rad);

			_speedY2Platform += GRAVITY_ACCELERATION * Time.deltaTime;

			float platformSpeedX = _speedX2Platform;
			// Rotates the tilted-frame velocity back to world axes by the field-of-view angle:
			// world y = cos * vy + sin * vz and world z = -sin * vy + cos * vz, while x is shared.
			float platformSpeedY = cos * _speedY2Platform + sin * _speedZ2Platform;
			float platformSpeedZ = -sin * _speedY2Platform + cos * _speedZ2Platform;

			Vector3 position = _dynamicObjTransform.position;
			position.x = _dynamicObjTransform.position.x + platformSpeedX * Time.deltaTime;
			_dynamicObjTransform.position = position;
			position = _dynamicObjTransform.position;
			position.y = _dynamicObjTransform.position.y + platformSpeedY * Time.deltaTime;
			_dynamicObjTransform.position = position;
			position = _dynamicObjTransform.position;
			position.z = _dynamicObjTransform.position.z + platformSpeedZ * Time.deltaTime;
			_dynamicObjTransform.position = position;
		}
		//sound
		if (MonoBasicLevel.levelManager.IsInActionState()) {
			// While the level is in its action state, a playing explosion sound is paused.
			if (_explodeSound.isPlaying)
				_explodeSound.Pause();
		} else {
			// Outside the action state, a sound that has already started is played again unless
			// sound is muted.
			if (_explodeSound.time != 0)
				if (!AudioGeneralLogicV2.IsSoundMuted())
					_explodeSound.Play();
		}
	}
	public override bool IsMarkedForDestroy() {
		return _isToBeDestroyed;
	}
	public override void Release() {
		// Delays destroying the sound object by the clip length so that a playing explosion can
		// finish after the bullet is released.
		UnityEngine.Object.Destroy(_explodeSound.gameObject, _explodeSound.clip.length);
		if (_shadow != null) {
			_shadow.MarkForDestruction();
			_shadow = null;
		}
		base.Release();
	}
	public override void Tick() {
		base.Tick();
	}
	public override void Kill() {
		// Kill only sets the destroy flag; the effects and sound run only through Explode.
		_isToBeDestroyed = true;
	}
	public override int GetReach() {
		return (int)DynamicObjectData.DefaultCooldown;
	}
	public virtual AttackData GetAttackInfo(IAttackerUnit victim) {
		Vector3 victimMassCenter = victim.GetPosition();
		// Uses a fixed attack value with _retreatDistance as the knockback; the angle
		// Mathf.Atan2(0, dx) is 0 when the victim is at or right of the bullet and π when it is to
		// the left.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(),
																_attackValue,
																this.IsPlayer(),
																true,
																_retreatDistance,
																Mathf.Atan2(0, victimMassCenter.x - _dynamicObjTransform.position.x),
																0,
																0,
																0,
																2,
																0,
																1));
	}
	public override IComboChain GetNextCombo() {
		return _owner as IComboChain;
	}
	public virtual bool IsReloadReady() {
		return true;
	}
	public virtual float GetReloadTime() {
		return DynamicObjectData.DragFactor;
	}
	public virtual void Reload() {
		// Reloading ends the bullet by setting the destroy flag.
		_isToBeDestroyed = true;
	}
}
