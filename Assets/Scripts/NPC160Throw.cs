/*
 * Simulates a thrown NPC projectile that arcs from its launch point to a fixed ground target, then
 * explodes and damages nearby opposing units with damage that falls off with distance. The
 * constructor solves the flight time and velocities once. Each UpdateState tick counts the
 * remaining time down and moves the object, and once the time runs out it calls Explode. Explode
 * runs the area interaction, which takes damage from GetAttackInfo, then plays the effects and
 * sets the destroy flag that IsMarkedForDestroy and Reload share. Release frees the shadow and the
 * explosion sound, which is created as its own object.
 */
using System;
using UnityEngine;
using Combat;
using UnityScript.Lang;

[Serializable]
public class NPC160Throw : BaseDynamicObject, IAttackInfo, IReloadable {
	static int TYPE = DynamicObjectData.ObjectIdEntry28;
	/// <summary>
	/// Launch elevation in degrees; it only enters the flight-time formula, where it lengthens the
	/// flight as the horizontal distance grows.
	/// </summary>
	protected static float LaunchAngle = 30;
	private bool _isToBeDestroyed = false;
	protected float CAMERA_SHAKE_TIME = 0.2f;
	protected float CAMERA_SHAKE_RANGE = 3;

	protected AudioSource _explodeSound;
	protected float _targetX;
	protected float _targetZ;

	protected ShadowParticle _shadow;

	protected float _speedX;
	protected float _speedZ;
	protected float _speedY;
	/// <summary>
	/// Height above the ground line, kept separately because the drawn y is the ground projection z
	/// * FieldOfViewTangent plus this value.
	/// </summary>
	protected float _currentHeight;
	/// <summary>
	/// Seconds until impact; UpdateState counts it down and calls Explode once it goes negative.
	/// </summary>
	protected float _leftTime;
	/// <summary>
	/// Spin rate in degrees per second, added to the z euler angle each frame in UpdateView.
	/// </summary>
	protected int _rotateSpeed = 720;
	protected float _attackValue;
	protected float _attackMinValue;
	protected float _attackRadius;
	protected BaseNPC _owner;

	public NPC160Throw(GameObject obj, int x, int height, int z, int targetX, int targetZ, int depth, float attackValue, float attackMinValue, float attackRadius, BaseNPC owner)
		: base(obj, TYPE, x, z, depth, false) {
		if (owner.IsPowerUp())
			_dynamicObjTransform.localScale = _dynamicObjTransform.localScale * BaseNPC.NPC_POWERUP_SIZE;
		_isToBeDestroyed = false;
		_targetX = targetX;
		_targetZ = targetZ;

		// Each projectile instantiates its own explosion sound object, which Release later
		// destroys on a delay.
		_explodeSound = ((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.NpcThrowExplodeSound) as GameObject)).GetComponent(typeof(AudioSource)) as AudioSource;
		_explodeSound.loop = false;

		Vector3 position = _dynamicObjTransform.position;
		position.x = x;
		_dynamicObjTransform.position = position;
		position = _dynamicObjTransform.position;
		position.z = z;
		_dynamicObjTransform.position = position;
		position = _dynamicObjTransform.position;
		// The ground line for a given depth is y = z * FieldOfViewTangent; the projectile starts
		// on it, and UpdateState adds the height on top.
		position.y = _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent;
		_dynamicObjTransform.position = position;

		_shadow = MonoBasicLevel.levelManager.GetParticleManager().AddShadow(_dynamicObjTransform, NPCData.ScaleV06);

		float dist = Mathf.Sqrt((_dynamicObjTransform.position.x - _targetX) * (_dynamicObjTransform.position.x - _targetX)
					+ (_dynamicObjTransform.position.z - _targetZ) * (_dynamicObjTransform.position.z - _targetZ));
		_currentHeight = height;
		// Flight time T is solved for a landing at height zero: T = sqrt((2h + 2 tan(angle) d) /
		// -g), which needs GravityStrengthAlt to be negative to give a real root. For example,
		// with h = 0, d = 100 and gravity -1000, T = sqrt(115.5 / 1000), about 0.34 s.
		_leftTime = Mathf.Sqrt((2 * _currentHeight + 2 * Mathf.Tan(LaunchAngle * Mathf.Deg2Rad) * dist) / (-DynamicObjectData.GravityStrengthAlt));
		_speedX = (_targetX - _dynamicObjTransform.position.x) / _leftTime;
		_speedZ = (_targetZ - _dynamicObjTransform.position.z) / _leftTime;
		// Vertical speed is chosen so that h + vT + gT²/2 = 0, so the height returns to zero when
		// _leftTime runs out; the horizontal speeds cover the ground distance in the same T.
		_speedY = -_currentHeight / _leftTime - 0.5f * DynamicObjectData.GravityStrengthAlt * _leftTime;
		// Mirrors the model on x when the target lies to the right, taking the magnitude from the
		// z scale.
		if (targetX > x) {
			Vector3 scale = _dynamicObjTransform.localScale;
			scale.x = -_dynamicObjTransform.localScale.z;
			_dynamicObjTransform.localScale = scale;
		}
		_attackValue = attackValue;
		_attackMinValue = attackMinValue;
		_attackRadius = attackRadius;
		_owner = owner;
	}
	protected override void UpdateView() {
		Vector3 angles = _dynamicObjTransform.localEulerAngles;
		angles.z = _dynamicObjTransform.localEulerAngles.z + _rotateSpeed * Time.deltaTime;
		_dynamicObjTransform.localEulerAngles = angles;
	}
	protected virtual bool CheckInteraction(BasicPlayer player) {
		// A non-friendly owner selects EntityData.ENEMYS and a friendly one selects
		// EntityData.PLAYERS as the groups for the area interaction, which the two tags then
		// filter further.
		int[] _data = !_owner.IsFriendly() ? EntityData.ENEMYS : EntityData.PLAYERS;
		InteractiveManager.InteractAllByTags(
			this,
			_data,
			new int[] { InteractiveManager.Tag01, InteractiveManager.Tag48 }
		);
		return false;
	}
	protected virtual void Explode() {
		bool collisionWithPlayer = CheckInteraction(MonoBasicLevel.levelManager.GetPlayer());
		// The flag guard makes the effects, camera shake and sound run once, even if Explode is
		// reached again on later ticks before removal.
		if (!IsMarkedForDestroy()) {
			Vector3 position = _dynamicObjTransform.position;
			// Snaps the projectile back onto the ground line so the bomb effect spawns at the
			// impact point rather than in the air.
			position.y = _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent;
			_dynamicObjTransform.position = position;
			MonoBasicLevel.levelManager.GetParticleManager().AddBombEffect(_dynamicObjTransform.position);
			MonoBasicLevel.levelManager.GetMainCamera().Shake(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
			if (!AudioGeneralLogicV2.IsSoundMuted())
				_explodeSound.Play();
			_isToBeDestroyed = true;
		}
	}
	protected override void UpdateState() {
		//update position
		_leftTime -= Time.deltaTime;
		if (_leftTime < 0) {
			Explode();
		} else {
			Vector3 position = _dynamicObjTransform.position;
			position.x = _dynamicObjTransform.position.x + _speedX * Time.deltaTime;
			_dynamicObjTransform.position = position;
			position = _dynamicObjTransform.position;
			position.z = _dynamicObjTransform.position.z + _speedZ * Time.deltaTime;
			_dynamicObjTransform.position = position;
			// Height advances with the current speed before gravity updates that speed; the
			// explosion is timed by _leftTime, not by the height reaching zero.
			_currentHeight += _speedY * Time.deltaTime;
			_speedY += DynamicObjectData.GravityStrengthAlt * (Time.deltaTime);
			position = _dynamicObjTransform.position;
			position.y = _dynamicObjTransform.position.z * LevelConstants.FieldOfViewTangent + _currentHeight;
			_dynamicObjTransform.position = position;
		}

		//sound

		if (MonoBasicLevel.levelManager.IsInActionState()) {
			// While the level is in its action state, the explosion sound is paused.
			if (_explodeSound.isPlaying)
				_explodeSound.Pause();
		} else {
			// Outside the action state, a sound that has already started (time not zero) resumes
			// unless sound is muted.
			if (_explodeSound.time != 0 && !AudioGeneralLogicV2.IsSoundMuted() && !_explodeSound.isPlaying)
				_explodeSound.Play();
		}
	}
	public override bool IsMarkedForDestroy() {
		return _isToBeDestroyed;
	}
	public override void Release() {
		// Delays destroying the sound object by the clip length so that an explosion already
		// playing can finish after the projectile is released.
		UnityEngine.Object.Destroy(_explodeSound.gameObject, _explodeSound.clip.length);
		if (_shadow != null) {
			_shadow.MarkForDestruction();
			_shadow = null;
		}
		base.Release();
	}
	public override int GetReach() {
		return (int)_attackRadius;
	}
	public override float GetHeightValue() {
		return 1;
	}
	public virtual AttackData GetAttackInfo(IAttackerUnit victim) {
		Vector3 victimPos = victim.GetPosition();
		float victimX = victimPos.x - _dynamicObjTransform.position.x;
		float victimZ = victimPos.z - _dynamicObjTransform.position.z;
		float victimDist = Mathf.Sqrt(victimX * victimX + victimZ * victimZ);
		// Damage falls off linearly with ground distance: ratio = 1 - dist / radius, clamped at
		// zero. With attackValue 40, min 10, radius 100 and dist 25, the ratio is 0.75 and the
		// damage is 32.5; victims at or beyond the radius take the minimum of 10.
		float friction_ratio = 1 - victimDist / _attackRadius;
		friction_ratio = friction_ratio >= 0 ? friction_ratio : 0;
		float damage = _attackMinValue + friction_ratio * (_attackValue - _attackMinValue);
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(),
																damage,
																victim.GetPosition().x - _dynamicObjTransform.position.x < 0,
																true,
																0,
																0,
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
		// Reloading ends the projectile by setting the destroy flag rather than resetting it.
		_isToBeDestroyed = true;
	}
}
