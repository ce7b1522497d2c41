/*
 * NPC buff that, while the NPC lives, gives it a secondary random position with each axis in
 * -100..100, renewed every 1 to 1.5 seconds. Release resets that position to zero.
 */
using UnityEngine;
using System;

/// <summary>
/// npc乱窜buff.
/// </summary>
[Serializable]
public class NPCWanderBuff : BaseNPCBuff
{
	//随机位置
	protected Vector3 _randPosition;
	//改变位置时间
	protected float _changePositionTime = 0;
	//剩余时间
	protected float _time = 0;

	//普通情况
	public NPCWanderBuff(BaseNPC npc, float time) : base(time, npc, BuffData.BuffTypeId21)
	{
		this._time = time;
	}

	//永久
	public NPCWanderBuff(BaseNPC npc) : base(1, npc, BuffData.BuffTypeId21)
	{
		// The one-argument form sets _isPermanent and passes a time of 1 to the base.
		this._isPermanent = true;
	}

	public override void OnAdded()
	{
		_changePositionTime = 0;
		_randPosition = new Vector3(UnityEngine.Random.value*200-100,UnityEngine.Random.value*200-100,UnityEngine.Random.value*200-100);
	}

	protected override void ApplyEffect()
	{
		if (_npc.IsKilled())
		{

		}
		else
		{
			_changePositionTime -= Time.deltaTime;
			if (_changePositionTime < 0)
			{
				// Example: Random.value 0.4 gives the next change in 1.2 seconds.
				_changePositionTime = 1+UnityEngine.Random.value/2;
				_randPosition = new Vector3(UnityEngine.Random.value*200-100,UnityEngine.Random.value*200-100,UnityEngine.Random.value*200-100);
			}
			_npc.SetSecondaryRandomPosition(_randPosition);
		}
	}

	public override void Release()
	{
		_npc.SetSecondaryRandomPosition(Vector3.zero);
	}
}
