/*
 * Moves a projectile along x at a speed that decays each frame but never drops below
 * NPC_80_Data.MinSpeed in its starting direction. It is removed on its first player hit or once it
 * has travelled MaxDistance. Its attack is credited to the player looked up by the owner id.
 */
#pragma warning disable 109
using System;

[System.Serializable]
public class @BossElectBullet : BaseDynamicObject, Combat.IAttackInfo, Combat.IProjectileLauncher {
	private bool _isToBeDestroyed;
	private float _speedX;
	private float _distanceX;
	private float _attackValue;
	private float _retreatDistance;
	public BossElectBullet(UnityEngine.GameObject gameObject, int x, int z, int ownerId, float speedX, float attackValue, float retreatDistance) : base(gameObject, ObjectTypeId, x, z, ownerId) {
		_speedX = speedX;
		_attackValue = attackValue;
		_isToBeDestroyed = false;
		_distanceX = 0;
		_retreatDistance = retreatDistance;
		// A positive speed means travelling right, so the sprite is mirrored with a negative
		// scale.x.
		if (!(speedX <= 0)) {
			UnityEngine.Vector3 scale = _dynamicObjTransform.localScale;
			scale.x = -_dynamicObjTransform.localScale.z;
			_dynamicObjTransform.localScale = scale;
		}
	}
	[System.NonSerialized()]
	private static int ObjectTypeId = DynamicObjectData.ObjectIdEntry13;
	protected override void UpdateView() {
	}
	protected override void UpdateState() {
		// The distance travelled is kept signed; CheckHit compares its absolute value against
		// MaxDistance.
		_distanceX += _speedX * UnityEngine.Time.deltaTime;
		UnityEngine.Vector3 position = _dynamicObjTransform.position;
		position.x = _dynamicObjTransform.position.x + _speedX * UnityEngine.Time.deltaTime;
		_dynamicObjTransform.position = position;
		// The decay is multiplicative: if SpeedDecay × deltaTime is 0.05, a speed of 400 becomes
		// 380. The clamp below keeps the magnitude at MinSpeed or more while preserving the sign.
		_speedX *= 1f - NPC_80_Data.SpeedDecay * UnityEngine.Time.deltaTime;
		if (!(_speedX <= 0)) {
			if (!(_speedX >= NPC_80_Data.MinSpeed)) _speedX = NPC_80_Data.MinSpeed;
		}
		else if (!(_speedX >= 0)) {
			if (!(_speedX <= - NPC_80_Data.MinSpeed)) _speedX = - NPC_80_Data.MinSpeed;
		}
		CheckHit();
	}
	private void CheckHit() {
		Combat.IAttackerUnit target = InteractiveManager.InteractFirst(this, EntityData.PlayerUnitTypes, new int[]{InteractiveManager.Tag01, InteractiveManager.Tag04});
		// The bullet survives only when nothing was hit and it is still within range; a hit or
		// reaching MaxDistance deactivates it.
		if (target == null) if (UnityEngine.Mathf.Abs(_distanceX) < NPC_80_Data.MaxDistance) {
				return;
			}
		Deactivate();
	}
	public virtual void Deactivate() => _isToBeDestroyed = true;
	public override bool IsMarkedForDestroy() => _isToBeDestroyed;
	public override void Tick() => base.Tick();
	public override void Kill() => Deactivate();
	public override int GetReach() => NPC_80_Data.BulletRange;
	public override float GetHeightValue() => NPC_80_Data.BulletHeight;
	public virtual AttackData GetAttackInfo(Combat.IAttackerUnit target) {
		UnityEngine.Vector3 targetPosition = target.GetPosition();
		// Atan2(0, dx) is 0 when the target is at or to the right of the bullet and π when it is
		// to the left, so the hit direction follows the target's side.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _attackValue, IsPlayer(), true, _retreatDistance, 
            UnityEngine.Mathf.Atan2(0, targetPosition.x - _dynamicObjTransform.position.x), 1, 4, 3, 2, 0, 1));
	}
	public virtual float GetFireRate() => NpcEntity.GetBulletFireRate();
	public virtual float GetProjectileSpeed() => 0;
	public virtual bool CanLaunch(float time) => true;
	public override Combat.IComboChain GetNextCombo() => MonoBasicLevel.levelManager.GetPlayerManager().GetPlayerById(_ownerID);
}
