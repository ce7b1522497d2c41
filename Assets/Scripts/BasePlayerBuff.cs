using UnityEngine;
using System;
using Combat;

/// <summary>
/// 玩家Buff.
/// </summary>
[Serializable]
public class BasePlayerBuff : BaseBuff, IAttackerUnit 
{
	protected BasicPlayer _player;
	/// <summary>
	/// Every IAttackerUnit query below is forwarded to the affected player, except the reach.
	/// </summary>
	public BasePlayerBuff(float time, BasicPlayer player, int buffData) : base(time, buffData)
	{
		this._player = player;
	}

	/// <summary>
	/// 获取位置
	/// </summary>
	/// <returns>The position.</returns>
	public virtual Vector3 GetPosition()
	{
		return _player.GetPosition();
	}

	public virtual int GetTouchRadius()
	{
		return _player.GetTouchRadius();
	}

	public virtual int GetRadius()
	{
		return _player.GetRadius();
	}

	public virtual int GetFaction()
	{
		return _player.GetFaction();
	}

	public virtual int GetBlockRadius()
	{
		return _player.GetBlockRadius();
	}

	public virtual int GetReach()
	{
		// A reach that covers everything, shared by player buffs; subclasses such as AstrictBuff override it.
		return 999999;
	}

	/// <summary>
	/// 获取高度
	/// </summary>
	/// <returns>The height.</returns>
	public virtual float GetHeightValue()
	{
		return _player.GetHeightValue();
	}

	public virtual int GetClass()
	{
		return _player.GetClass();
	}

	public virtual bool IsAlive()
	{
		return _player.IsAlive();
	}

	public virtual bool IsPlayer()
	{
		return _player.IsPlayer();
	}
}
