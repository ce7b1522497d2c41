using System;
using UnityEngine;
using Combat;

/// <summary>
/// A wall of fire across the whole depth of the level at one x. After its delay it sweeps forward
/// at its speed, burning the players it touches; a player who runs more than the chase range ahead
/// finds the wall moved up behind them.
/// </summary>
[Serializable]
public class WideFireArea : BaseDynamicObject, IAttackInfo
{
	[NonSerialized] private static int ObjectTypeId = DynamicObjectData.ObjectIdEntry32;

	[NonSerialized] private static float WIDE_FIRE_ATTACK_CD = 0.5f;

	/// <summary>
	/// Seconds the wall burns once its delay is over.
	/// </summary>
	[NonSerialized] private static float WIDE_FIRE_BURN_TIME = 60f;

	private bool _isToBeDestroyed;
	private float _attackValue;
	private float _speed;
	private float _delayLeft;
	private float _chaseRange;
	private float _attackCD;
	private float _counterLifetime;
	private float _counterLifetimeMax;

	public WideFireArea(GameObject obj, int x, int runtimeID, float attackValue, float speed, float delay, float chaseRange)
		: base(obj, WideFireArea.ObjectTypeId, x, (int)((MonoBasicLevel.levelManager.GetLowerZ() + MonoBasicLevel.levelManager.GetUpperZ()) / 2), runtimeID)
	{
		_attackValue = attackValue;
		_speed = speed;
		_delayLeft = delay;
		_chaseRange = chaseRange;
		_attackCD = 0;
		_isToBeDestroyed = false;
		_counterLifetime = 0;
		_counterLifetimeMax = delay + WIDE_FIRE_BURN_TIME;
		_dynamicObjView.SetActive(false);
	}

	/// <summary>
	/// The wall stays hidden during its delay.
	/// </summary>
	protected override void UpdateView()
	{
		if (!(_delayLeft > 0) && !_dynamicObjView.activeSelf)
			_dynamicObjView.SetActive(true);
	}

	protected override void UpdateState()
	{
		_counterLifetime += Time.deltaTime;
		if (_counterLifetime >= _counterLifetimeMax)
		{
			_isToBeDestroyed = true;
			return;
		}
		if (_delayLeft > 0)
		{
			_delayLeft -= Time.deltaTime;
			return;
		}

		Vector3 position = _dynamicObjTransform.position;
		position.x = position.x + _speed * Time.deltaTime;
		float playerX = MonoBasicLevel.levelManager.GetPlayer().GetPosition().x;
		if (playerX - position.x > _chaseRange)
			position.x = playerX - _chaseRange;
		_dynamicObjTransform.position = position;

		_attackCD -= Time.deltaTime;
		if (_attackCD < 0)
		{
			_attackCD = WIDE_FIRE_ATTACK_CD;
			InteractiveManager.InteractAllByTags(this, EntityData.hfs, new int[] { InteractiveManager.Tag01 });
		}
	}

	public override bool IsMarkedForDestroy()
	{
		return _isToBeDestroyed;
	}

	/// <summary>
	/// Total seconds the wall lives: its delay plus its burn time.
	/// </summary>
	public virtual float GetCounterLifetimeMax()
	{
		return _counterLifetimeMax;
	}

	public override float GetHeightValue()
	{
		return 1f / 0.33f;
	}

	public virtual AttackData GetAttackInfo(IAttackerUnit attackTarget)
	{
		return DataLogicV2.ApplyAttackModifiers(new AttackData(GetNextCombo(), _attackValue, attackTarget.IsPlayer(), false, 0, 0, 1, 3, 0, 2, 0, 1));
	}
}
