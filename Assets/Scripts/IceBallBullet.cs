using System;
using Boo.Lang.Runtime;
using Combat;
using UnityEngine;

/// <summary>
/// Ice ball of the ice rocket battery: it flies at its speed and bursts on the first enemy in front
/// of it, hitting every enemy within its radius; one that flies its whole life without a hit melts
/// away.
/// </summary>
[Serializable]
public class IceBallBullet : BaseDynamicObject, IAttackInfo
{
	[NonSerialized]
	private static int _dynamicObjectType = DynamicObjectData.ObjectIdEntry42;

	[NonSerialized]
	private static float IceBallLifeTime = 3f;

	private bool _isToBeDestroyed;
	private float _speedX;
	private float _lifeTimeLeft;
	private float _attackValue;
	private float _attackRadius;
	private float _retreatMax;
	private float _retreatMin;
	private BasicPlayer _playerOwner;
	private int _weaponID;
	private BasePlayerState _playerState;

	public IceBallBullet(GameObject dynamicObjCarrier, int instantiatePosX, int instantiatePosZ, int direction, float speedX, float attackValue, float attackRadius, float retreatMax, float retreatMin, BasicPlayer playerOwner, int ownerID, int weaponID, BasePlayerState playerState)
		: base(dynamicObjCarrier, _dynamicObjectType, instantiatePosX, instantiatePosZ, direction)
	{
		SetOwnerID(ownerID);
		_speedX = speedX;
		_attackValue = attackValue;
		_attackRadius = attackRadius;
		_retreatMax = retreatMax;
		_retreatMin = retreatMin;
		_playerOwner = playerOwner;
		_weaponID = weaponID;
		_playerState = playerState;
		_lifeTimeLeft = IceBallLifeTime;
		_isToBeDestroyed = false;
	}

	/// <summary>
	/// The ball spins as it flies, the way it faces.
	/// </summary>
	protected override void UpdateView()
	{
		Vector3 angles = _dynamicObjTransform.localEulerAngles;
		angles.z = angles.z - _speedX * Time.deltaTime;
		_dynamicObjTransform.localEulerAngles = angles;
	}

	protected override void UpdateState()
	{
		Vector3 position = _dynamicObjTransform.position;
		position.x = position.x + _speedX * Time.deltaTime;
		_dynamicObjTransform.position = position;
		IAttackerUnit first = CollisionManager.FindFirstHit((IAttackerUnit)this, EntityData.GetTargetTypes(_playerOwner.IsSpecialType()), CollisionManager.FrontCheck);
		if (!RuntimeServices.EqualityOperator(first, null))
		{
			InteractiveManager.InteractAllAround(this, _attackRadius, _attackRadius, EntityData.GetTargetTypes(_playerOwner.IsSpecialType()), new int[1] { InteractiveManager.Tag01 });
			MonoBasicLevel.levelManager.GetParticleManager().AddFreezeEffect(_dynamicObjTransform.position, _speedX > 0f);
			_isToBeDestroyed = true;
			return;
		}
		_lifeTimeLeft -= Time.deltaTime;
		if (_lifeTimeLeft < 0f)
		{
			MonoBasicLevel.levelManager.GetParticleManager().AddFreezeGround(_dynamicObjTransform.position);
			_isToBeDestroyed = true;
		}
	}

	public override bool IsMarkedForDestroy()
	{
		return _isToBeDestroyed;
	}

	public override void Kill()
	{
		_isToBeDestroyed = true;
	}

	public override int GetReach()
	{
		return (int)_attackRadius;
	}

	public override float GetHeightValue()
	{
		return 1f;
	}

	/// <summary>
	/// Knockback falls from the maximum at the centre to the minimum at the edge of the radius.
	/// </summary>
	public virtual AttackData GetAttackInfo(IAttackerUnit attackTarget)
	{
		float distance = Mathf.Abs(attackTarget.GetPosition().x - _dynamicObjTransform.position.x);
		float rate = _attackRadius > 0f ? Mathf.Clamp01(1f - distance / _attackRadius) : 0f;
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _attackValue * _playerState.GetAttackRatio(), attackTarget.GetPosition().x - _dynamicObjTransform.position.x < 0f, true, _retreatMin + (_retreatMax - _retreatMin) * rate, 0f, DataLogicV2.GetElementGroup(_weaponID), DataLogicV2.GetElementIndex(_weaponID), DataLogicV2.GetWeaponTypeIndex(_weaponID), 2, 0, 1));
	}

	public override IComboChain GetNextCombo()
	{
		return _playerOwner;
	}
}
