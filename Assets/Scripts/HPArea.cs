using System;
using UnityEngine;

/// <summary>
/// Healing circle a summon arrow leaves: while its owner stands inside, the owner regains HP every
/// heal interval, until the circle's time runs out.
/// </summary>
[Serializable]
public class HPArea : BaseDynamicObject
{
	[NonSerialized]
	private static int _dynamicObjectType = DynamicObjectData.ObjectIdEntry20;

	[NonSerialized]
	private static float HEAL_CD = 1f;

	[NonSerialized]
	private static float CircleRotateSpeed = 90f;

	private bool _isToBeDestroyed;
	private float _existTimeLeft;
	private float _healValue;
	private float _healRange;
	private float _healCD;
	protected BasicPlayer _playerOwner;
	private Flasher _fadeOutFlasher;

	protected Color HEAL_FADE_FLASH_COLOR;
	protected float HEAL_FADE_FLASH_UP_TIME;
	protected float HEAL_FADE_FLASH_HOLD_TIME;
	protected float HEAL_FADE_FLASH_DOWN_TIME;
	protected int HEAL_FADE_FLASH_TIMES;

	public HPArea(GameObject dynamicObjCarrier, int instantiatePosX, int instantiatePosZ, int direction, float healValue, float existTime, float healRange, BasicPlayer owner)
		: base(dynamicObjCarrier, _dynamicObjectType, instantiatePosX, instantiatePosZ, direction)
	{
		HEAL_FADE_FLASH_COLOR = new Color(1f, 1f, 1f, 0.05f);
		HEAL_FADE_FLASH_UP_TIME = 1f;
		HEAL_FADE_FLASH_HOLD_TIME = 0.1f;
		HEAL_FADE_FLASH_TIMES = 1;
		_healValue = healValue;
		_existTimeLeft = existTime;
		_healRange = healRange;
		_playerOwner = owner;
		_healCD = 0f;
		_isToBeDestroyed = false;
		_fadeOutFlasher = new Flasher(_dynamicObjTransform.GetComponentInChildren(typeof(Renderer)) as Renderer, HEAL_FADE_FLASH_COLOR, HEAL_FADE_FLASH_UP_TIME, HEAL_FADE_FLASH_HOLD_TIME, HEAL_FADE_FLASH_DOWN_TIME, Flasher.ColorFlag);
	}

	/// <summary>
	/// The circle turns slowly and fades over its last second.
	/// </summary>
	protected override void UpdateView()
	{
		Vector3 localEulerAngles = _dynamicObjTransform.localEulerAngles;
		localEulerAngles.z = localEulerAngles.z + Time.deltaTime * CircleRotateSpeed;
		_dynamicObjTransform.localEulerAngles = localEulerAngles;
		if (!(_existTimeLeft >= HEAL_FADE_FLASH_UP_TIME) && !_fadeOutFlasher.IsFlashing())
		{
			_fadeOutFlasher.Start(HEAL_FADE_FLASH_TIMES);
		}
		_fadeOutFlasher.Update();
	}

	/// <summary>
	/// The owner is inside when both its x and z distances from the centre are within the range.
	/// </summary>
	protected override void UpdateState()
	{
		_healCD -= Time.deltaTime;
		if (_healCD < 0f)
		{
			_healCD = HEAL_CD;
			Vector3 ownerPosition = _playerOwner.GetPosition();
			if (!_playerOwner.IsDead2() && Mathf.Abs(ownerPosition.x - _dynamicObjTransform.position.x) <= _healRange && Mathf.Abs(ownerPosition.z - _dynamicObjTransform.position.z) <= _healRange)
			{
				_playerOwner.AddHp(_healValue, false);
			}
		}
		_existTimeLeft -= Time.deltaTime;
		if (_existTimeLeft < 0f)
		{
			_isToBeDestroyed = true;
		}
	}

	public override bool IsMarkedForDestroy()
	{
		return _isToBeDestroyed;
	}

	public override int GetReach()
	{
		return (int)_healRange;
	}
}
