/*
 * Moves a player's electric shot along x by its speed each frame. When a collision check in front
 * finds a target of the owner's target types, it interacts with the first such target, notifies
 * the player state on an NPC hit, and notifies the owner when that NPC matches the locked target.
 * It then marks itself for removal. Attack data scales the base value by the player state's attack
 * ratio and takes element data from the weapon id, while CanLaunch rolls the immobilize chance.
 */
using System;
using Boo.Lang.Runtime;
using Combat;
using UnityEngine;

[Serializable]
public class PlayerElectBullet : BaseDynamicObject, IAttackInfo, IProjectileLauncher, IRangeStats
{
	[NonSerialized]
	private static int _dynamicObjectType;

	private bool _isToBeDestroyed;

	private float _speedX;

	private float _distanceX;

	private float _attackValue;

	private float _retreatDistance;

	private float _attackRadius;

	private float _immobilizedRatio;

	private float _immobilizedTime;

	private BasicPlayer _playerOwner;

	private int _weaponID;

	private BasePlayerState _playerState;

	public PlayerElectBullet(GameObject dynamicObjCarrier, int instantiatePosX, int instantiatePosZ, int direction, float speedX, float attackValue, float retreatDistance, float attackRadius, float immobilizedRatio, float immobilizedSeconds, BasicPlayer playerOwner, int weaponID, BasePlayerState playerState)
		: base(dynamicObjCarrier, _dynamicObjectType, instantiatePosX, instantiatePosZ, direction)
	{
		_speedX = speedX;
		_attackValue = attackValue;
		_isToBeDestroyed = false;
		_distanceX = 0f;
		_retreatDistance = retreatDistance;
		_attackRadius = attackRadius;
		_immobilizedRatio = immobilizedRatio;
		_immobilizedTime = immobilizedSeconds;
		_playerOwner = playerOwner;
		_playerState = playerState;
		_weaponID = weaponID;
		// For a positive speed, the model is mirrored by setting localScale.x to minus
		// localScale.z. GetAttackInfo reads the sign of localScale.x as its direction flag.
		if (!(speedX <= 0f))
		{
			float num = 0f - _dynamicObjTransform.localScale.z;
			Vector3 localScale = _dynamicObjTransform.localScale;
			float num2 = (localScale.x = num);
			Vector3 vector2 = (_dynamicObjTransform.localScale = localScale);
		}
	}

	static PlayerElectBullet()
	{
		_dynamicObjectType = DynamicObjectData.ObjectIdEntry13;
	}

	protected override void UpdateView()
	{
	}

	protected override void UpdateState()
	{
		PlayerElectBullet playerElectBullet = this;
		// The travelled distance is accumulated alongside the move, and both use speed times frame
		// time.
		playerElectBullet._distanceX += _speedX * Time.deltaTime;
		float num = _dynamicObjTransform.position.x + _speedX * Time.deltaTime;
		Vector3 position = _dynamicObjTransform.position;
		float num2 = (position.x = num);
		Vector3 vector2 = (_dynamicObjTransform.position = position);
		if (playerElectBullet.IsHittingEnemy())
		{
			// Only the first matching target is returned, and the bullet is marked for removal
			// right after, so it ends on its first hit.
			IAttackerUnit iBasicEntity = InteractiveManager.InteractFirst(this, EntityData.GetTargetTypes(_playerOwner.IsSpecialType()), new int[2] { InteractiveManager.Tag01, InteractiveManager.Tag04 });
			if (iBasicEntity is BaseNPC)
			{
				_playerState.OnBulletHit();
			}
			// Whether the hit NPC is the locked target is judged by equal GetHitForce values, not
			// by reference.
			if (iBasicEntity is BaseNPC && _playerOwner.GetLockedTarget() != null && ((BaseNPC)iBasicEntity).GetHitForce() == _playerOwner.GetLockedTarget().GetHitForce())
			{
				_playerOwner.OnLockedTargetHit();
			}
			MarkForDestroy();
		}
	}

	private bool IsHittingEnemy()
	{
		IAttackerUnit iBasicEntity = CollisionManager.FindFirstHit((IAttackerUnit)this, EntityData.GetTargetTypes(_playerOwner.IsSpecialType()), CollisionManager.FrontCheck);
		return !RuntimeServices.EqualityOperator(iBasicEntity, null);
	}

	public virtual void MarkForDestroy()
	{
		_isToBeDestroyed = true;
	}

	public override bool IsMarkedForDestroy()
	{
		return _isToBeDestroyed;
	}

	public override void Tick()
	{
		base.Tick();
	}

	public override void Kill()
	{
		MarkForDestroy();
	}

	/// <summary>
	/// Radius and reach both use the attack radius truncated to an int.
	/// </summary>
	public override int GetRadius()
	{
		return (int)_attackRadius;
	}

	public override int GetReach()
	{
		return (int)_attackRadius;
	}

	public override float GetHeightValue()
	{
		return 1f;
	}

	public virtual AttackData GetAttackInfo(IAttackerUnit attackTarget)
	{
		// Final damage is _attackValue times the player state's attack ratio, read at hit time, so
		// ratio changes after firing still apply.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _attackValue * _playerState.GetAttackRatio(), _dynamicObjTransform.localScale.x < 0f, true, 0f, 0f, DataLogicV2.GetElementGroup(_weaponID), DataLogicV2.GetElementIndex(_weaponID), DataLogicV2.GetWeaponTypeIndex(_weaponID), 2, 0, 1));
	}

	/// <summary>
	/// Returns the immobilize duration given to the constructor under this interface name.
	/// </summary>
	public virtual float GetFireRate()
	{
		return _immobilizedTime;
	}

	public virtual float GetProjectileSpeed()
	{
		return _playerOwner.IMMOB_DAMAGE_RATIO.value;
	}

	public virtual bool CanLaunch(float ratioPlus)
	{
		// The immobilize chance is _immobilizedRatio minus ratioPlus, capped on boss levels. The
		// roll succeeds when Random.value (0 to 1 inclusive) is at or below it. For example, 0.3 -
		// 0.1 = 0.2 succeeds about one time in five, and a chance of 1 or more always succeeds.
		float num = _immobilizedRatio - ratioPlus;
		float num2 = UnityEngine.Random.value;
		if (MonoBasicLevel.levelManager.IsBossLevel())
		{
			num = Mathf.Min(num, PvPGeneralLogic.PER_BOMB_HIT_FORCE_BOSS);
		}
		return num2 <= num;
	}

	/// <summary>
	/// The three reach getters forward the owner's slow-down stat values unchanged.
	/// </summary>
	public virtual float GetMinReach()
	{
		return _playerOwner.SLOW_NPC_DOWN_RATIO.value;
	}

	public virtual float GetMaxReach()
	{
		return _playerOwner.SLOW_NPC_DOWN_SPEED_RATIO.value;
	}

	public virtual float GetReachFalloff()
	{
		return _playerOwner.SLOW_NPC_DOWN_TIME.value;
	}

	public override IComboChain GetNextCombo()
	{
		return _playerOwner;
	}

	public override int GetDefaultID()
	{
		return _weaponID;
	}
}
