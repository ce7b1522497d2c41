using System;
using Boo.Lang.Runtime;
using Combat;
using UnityEngine;

/// <summary>
/// The ice arrow of the freeze shotgun: it flies at its speed until it strikes the first enemy in
/// front of it, which takes an ice hit, or until it has flown its hit range.
/// </summary>
[Serializable]
public class FreezeArrow : BaseDynamicObject, IAttackInfo
{
	[NonSerialized]
	private static int _dynamicObjectType = DynamicObjectData.ObjectIdEntry06;

	private bool _isToBeDestroyed;
	private float _speedX;
	private float _distanceX;
	private float _attackValue;
	private float _hitRange;
	private float _retreatDistance;
	private float _retreatUp;
	private bool _hasTarget;
	private float _damageMultiplier;
	private BasicPlayer _playerOwner;
	private int _weaponID;
	private BasePlayerState _playerState;

	public FreezeArrow(GameObject dynamicObjCarrier, int instantiatePosX, int instantiatePosZ, int direction, float speedX, float attackValue, float hitRange, float retreatDistance, float retreatUp, bool hasTarget, float damageMultiplier, BasicPlayer playerOwner, int weaponID, BasePlayerState playerState)
		: base(dynamicObjCarrier, _dynamicObjectType, instantiatePosX, instantiatePosZ, direction)
	{
		_speedX = speedX;
		_attackValue = attackValue;
		_hitRange = hitRange;
		_retreatDistance = retreatDistance;
		_retreatUp = retreatUp;
		_hasTarget = hasTarget;
		_damageMultiplier = damageMultiplier;
		_playerOwner = playerOwner;
		_weaponID = weaponID;
		_playerState = playerState;
		_isToBeDestroyed = false;
		_distanceX = 0f;
		// The model faces left; a rightward arrow is mirrored.
		if (!(speedX <= 0f))
		{
			Vector3 localScale = _dynamicObjTransform.localScale;
			localScale.x = 0f - localScale.x;
			_dynamicObjTransform.localScale = localScale;
		}
	}

	/// <summary>
	/// The arrow shrinks away over the last tenth of its range.
	/// </summary>
	protected override void UpdateView()
	{
		float left = _hitRange - Mathf.Abs(_distanceX);
		if (left < _hitRange * 0.1f && _hitRange > 0f)
		{
			_dynamicObjTransform.localScale = new Vector3(_dynamicObjTransform.localScale.x, Mathf.Max(0f, left / (_hitRange * 0.1f)), _dynamicObjTransform.localScale.z);
		}
	}

	protected override void UpdateState()
	{
		_distanceX += _speedX * Time.deltaTime;
		Vector3 position = _dynamicObjTransform.position;
		position.x = position.x + _speedX * Time.deltaTime;
		_dynamicObjTransform.position = position;
		// Only a shot that had a target when fired looks for one to hit.
		if (_hasTarget && IsHittingEnemy())
		{
			IAttackerUnit target = InteractiveManager.InteractFirst(this, EntityData.GetTargetTypes(_playerOwner.IsSpecialType()), new int[2] { InteractiveManager.Tag01, InteractiveManager.Tag04 });
			if (target is BaseNPC)
			{
				_playerState.OnBulletHit();
			}
			MonoBasicLevel.levelManager.GetParticleManager().AddFreezeEffect(_dynamicObjTransform.position, _speedX > 0f);
			_isToBeDestroyed = true;
		}
		else if (!(Mathf.Abs(_distanceX) < _hitRange))
		{
			_isToBeDestroyed = true;
		}
	}

	private bool IsHittingEnemy()
	{
		IAttackerUnit target = CollisionManager.FindFirstHit((IAttackerUnit)this, EntityData.GetTargetTypes(_playerOwner.IsSpecialType()), CollisionManager.FrontCheck);
		return !RuntimeServices.EqualityOperator(target, null);
	}

	public override bool IsMarkedForDestroy()
	{
		return _isToBeDestroyed;
	}

	public override void Kill()
	{
		_isToBeDestroyed = true;
	}

	public override float GetHeightValue()
	{
		return 1f;
	}

	public virtual AttackData GetAttackInfo(IAttackerUnit attackTarget)
	{
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _attackValue * _damageMultiplier * _playerState.GetAttackRatio(), _dynamicObjTransform.localScale.x < 0f, true, _retreatDistance, _retreatUp, DataLogicV2.GetElementGroup(_weaponID), DataLogicV2.GetElementIndex(_weaponID), DataLogicV2.GetWeaponTypeIndex(_weaponID), 2, 0, 1));
	}

	public override IComboChain GetNextCombo()
	{
		return _playerOwner;
	}
}
