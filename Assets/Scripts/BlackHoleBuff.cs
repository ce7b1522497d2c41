/*
 * Player buff that pulls its player toward a black hole's center on each ApplyEffect call, and
 * expires once the player is dead or farther from the center than the hole's range. Each pull
 * picks a target at most PullSpeedLimit away on each axis from the last position, clamps Z to the
 * level's bounds and computes Y from Z. It then moves only the _pullPowerScale fraction of the way
 * from the current position. The constructor and Release raise and lower the stack count on the
 * adder's black-hole stack skill.
 */
using System;
using UnityEngine;

[Serializable]
public class BlackHoleBuff : BasePlayerBuff
{
	//黑洞地点.
	private Vector3 _centerPosition;
	private float _blackHoleRange;
	private Vector3 _playerLastPosition;
	//拉扯的力量.
	private float _pullPowerScale;
	private BasicPlayer _buffAdder;
	
	public BlackHoleBuff(BasicPlayer player, BlackHoleArea blackHole,
	                     float time, float pullPowerScale) : base(time, player, BuffData.BuffTypeId20)
	{
		this._centerPosition = blackHole.GetPosition();
		this._blackHoleRange = blackHole.GetBlackholeRange();
		// The stack count on the buff adder's skill is raised here and lowered in Release, so
		// each buff counts once.
		this._buffAdder = blackHole.GetNextCombo() as BasicPlayer;
		if (_buffAdder != null)
			if (_buffAdder.GetBlackHoleStackSkill() != null)
				_buffAdder.GetBlackHoleStackSkill()._stackNumber.value = _buffAdder.GetBlackHoleStackSkill()._stackNumber.value + 1;
		this._playerLastPosition = _player.GetPosition();
		this._pullPowerScale = pullPowerScale;
		// Clamps the pull scale to 0..1: at 0 the player is left in place, and at 1 they move the
		// full limited step.
		if (_pullPowerScale > 1)
			_pullPowerScale = 1;
		else if (_pullPowerScale < 0)
			_pullPowerScale = 0;
	}
	[NonSerialized]
	public static float PullSpeedLimit = 2f;

	public override void OnAdded()
	{
		
	}
	
	protected override void ApplyEffect()
	{
		if (_player == null || _player.IsDead2())
		{
			ExpireNow();
			return;
		}
		float dis = Vector3.Distance(_player.GetPosition(), _centerPosition);
		if (dis > _blackHoleRange)
		{
			ExpireNow();
		}
		else
		{
			setPlayerPosition();
		}
	}

	public override void Release()
	{
		if (_buffAdder != null)
			if (_buffAdder.GetBlackHoleStackSkill() != null)
			{
				_buffAdder.GetBlackHoleStackSkill()._stackNumber.value = _buffAdder.GetBlackHoleStackSkill()._stackNumber.value - 1;
				// Floored at zero, so the count cannot go negative if Release runs without a
				// matching increase.
				if (_buffAdder.GetBlackHoleStackSkill()._stackNumber.value < 0)
					_buffAdder.GetBlackHoleStackSkill()._stackNumber.value = 0;
			}
	}

	private void setPlayerPosition()
	{
		// Example: center x 10, last x 5 and limit 2 give X = 7; center x 6 is within the limit,
		// so X = 6.
		float X = _centerPosition.x;
		float Z = _centerPosition.z;
		//这个是用来控制每帧不高于volocity.
		if (Mathf.Abs(_centerPosition.x - _playerLastPosition.x) > PullSpeedLimit)
			X = _playerLastPosition.x + (_centerPosition.x > _playerLastPosition.x ? PullSpeedLimit : -PullSpeedLimit);
		if (Mathf.Abs(_centerPosition.z - _playerLastPosition.z) > PullSpeedLimit)
			Z = _playerLastPosition.z + (_centerPosition.z > _playerLastPosition.z ? PullSpeedLimit : -PullSpeedLimit);
		if (Z > MonoBasicLevel.levelManager.GetUpperZ())
			Z = MonoBasicLevel.levelManager.GetUpperZ();
		else if (Z < MonoBasicLevel.levelManager.GetLowerZ())
			Z = MonoBasicLevel.levelManager.GetLowerZ();
		// Y is not taken from the center but computed from the clamped Z.
		_playerLastPosition = new Vector3(X, Z*LevelConstants.FieldOfViewTangent, Z);
		Vector3 curPosition = _player.GetPosition();
		// Example: current x 0, target x 2 and scale 0.5 give x 1. The blended point is also kept
		// as the last position for the next call's limit check.
		_playerLastPosition = curPosition + _pullPowerScale * (_playerLastPosition - curPosition);
		
		_player.SetPosition(_playerLastPosition);
	}
}
