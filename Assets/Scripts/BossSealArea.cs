using System;
using UnityEngine;
using Combat;

/// <summary>
/// A seal circle cast by a boss: it shrinks from _attackRangeMax to nothing over its life and
/// hurts the players inside it once per ATTACK_CD. It is removed when its time is over.
/// </summary>
[Serializable]
public class BossSealArea : BaseDynamicObject, IAttackInfo
{
	[NonSerialized] private static int ObjectTypeId = DynamicObjectData.ObjectIdEntry16;

	[NonSerialized] protected static float ATTACK_CD = 0.5f;

	[NonSerialized] protected static float DEFAULT_EXIST_TIME = 5f;

	[NonSerialized] protected static int DEFAULT_ATTACK_RANGE = 300;

	protected float _attackValue;

	protected float _existTimeMax;

	protected float _existTimeLeft;

	protected int _attackRangeMax;

	protected float _attackCD;

	public BossSealArea(GameObject Obj, int MMID, int SCppID, int EnemyType) : base(Obj, BossSealArea.ObjectTypeId, MMID, SCppID, EnemyType)
	{
		_existTimeMax = DEFAULT_EXIST_TIME;
		_existTimeLeft = DEFAULT_EXIST_TIME;
		_attackRangeMax = DEFAULT_ATTACK_RANGE;
		_attackCD = ATTACK_CD;
	}

	/// <summary>The radius now: the full range at the start, nothing at the end.</summary>
	public virtual float GetCurrentRange()
	{
		return _existTimeMax > 0 ? _attackRangeMax * Mathf.Clamp01(_existTimeLeft / _existTimeMax) : 0;
	}

	protected override void UpdateState()
	{
		_existTimeLeft -= Time.deltaTime;
		_attackCD -= Time.deltaTime;
		if (_attackCD < 0 && _existTimeLeft > 0)
		{
			_attackCD = ATTACK_CD;
			InteractiveManager.InteractAllByTags(this, EntityData.PlayerTags, new int[] { InteractiveManager.Tag01 });
		}
	}

	protected override void UpdateView()
	{
		float scale = _attackRangeMax > 0 ? GetCurrentRange() / _attackRangeMax : 0;
		_dynamicObjTransform.localScale = new Vector3(scale, scale, scale);
	}

	public override bool IsMarkedForDestroy()
	{
		return _existTimeLeft <= 0;
	}

	public override void Kill()
	{
		_existTimeLeft = 0;
	}

	public override int GetReach()
	{
		return (int)GetCurrentRange();
	}

	public virtual AttackData GetAttackInfo(IAttackerUnit attackTarget)
	{
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _attackValue, attackTarget.IsPlayer(), false, 0, 0, 1, 0, 0, 2, 0, 1));
	}
}
