/*
 * Moves a boss ghost along x by _speedX each frame and counts down its lifetime. When the cooldown
 * lapses it asks InteractiveManager to interact with player-tagged entities, which use GetReach
 * and GetAttackInfo for the hit. Removal is signalled only through IsMarkedForDestroy.
 */
using System;
using UnityEngine;
using Combat;

/// <summary>
/// A ghost sent by a boss: it floats along x at its own speed and hurts the players it passes
/// through, once each ATTACK_CD, until its lifetime runs out.
/// </summary>
[Serializable]
public class BossGhost : BaseDynamicObject, IAttackInfo
{
	[NonSerialized] private static int ObjectTypeId = DynamicObjectData.ObjectIdEntry15;

	[NonSerialized] protected static float ATTACK_CD = 0.5f;

	[NonSerialized] protected static float ATTACK_VALUE = 15f;

	[NonSerialized] protected static int ATTACK_RANGE = 60;

	protected float _speedX;

	protected float _lifetimeLeft;

	protected float _attackCD;

	public BossGhost(GameObject Obj, int MMID, int SCppID, int EnemyType, float speedX, float lifetimeMax) : base(Obj, BossGhost.ObjectTypeId, MMID, SCppID, EnemyType)
	{
		_speedX = speedX;
		_lifetimeLeft = lifetimeMax;
		// Starting at zero lets the first update attack at once.
		_attackCD = 0;
		// A ghost moving right faces right.
		if (_speedX > 0)
			_dynamicObjTransform.localScale = new Vector3(-_dynamicObjTransform.localScale.x, _dynamicObjTransform.localScale.y, _dynamicObjTransform.localScale.z);
	}

	protected override void UpdateState()
	{
		_lifetimeLeft -= Time.deltaTime;
		Vector3 position = _dynamicObjTransform.position;
		position.x += _speedX * Time.deltaTime;
		_dynamicObjTransform.position = position;
		_attackCD -= Time.deltaTime;
		// No attack is made once lifetime is spent, so a ghost with lifetimeMax 3 attacks about
		// six times.
		if (_attackCD < 0 && _lifetimeLeft > 0)
		{
			_attackCD = ATTACK_CD;
			InteractiveManager.InteractAllByTags(this, EntityData.PlayerTags, new int[] { InteractiveManager.Tag01 });
		}
	}

	protected override void UpdateView()
	{
		if (_dynamicObjAnimation != null && !_dynamicObjAnimation.isPlaying)
			_dynamicObjAnimation.Play();
	}

	public override bool IsMarkedForDestroy()
	{
		// Kill sets the lifetime to zero, so this check alone ends the ghost.
		return _lifetimeLeft <= 0;
	}

	public override void Kill()
	{
		_lifetimeLeft = 0;
	}

	public override int GetReach()
	{
		return ATTACK_RANGE;
	}

	public virtual AttackData GetAttackInfo(IAttackerUnit attackTarget)
	{
		// The third argument is true while the ghost moves toward negative x.
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), ATTACK_VALUE, _speedX < 0, false, 0, 0, 1, 0, 0, 2, 0, 1));
	}
}
