/*
 * Player buff that adds frame time to a timer and, each time the timer passes 0.3 seconds,
 * interacts with all targets of the player's target types that carry Tag15, passing itself as the
 * skill source. As ISkillStats it reports a cooldown of 1.2 times that interval (0.36), the ratio
 * as its cost, level and power 1, and the range, cut to an integer, as its reach.
 */
using UnityEngine;
using System;
using Combat;

[Serializable]
public class AstrictBuff : BasePlayerBuff, ISkillStats
{
	//buff作用范围(需要的目标为npcR+$(value))
	private float _range;
	private float _ratio;
	//辐射控制技能起效的时间间隔
	private float _timer;

	public AstrictBuff(float range, float ratio, BasicPlayer player) : base(9999999, player, BuffData.BuffTypeId36)
	{
		this._range = range;
		this._ratio = ratio;
	}

	[NonSerialized]
	private static float buff_calculate_time = 0.3f;
	protected override void ApplyEffect()
	{
		_timer += UnityEngine.Time.deltaTime;
		if (_timer > buff_calculate_time)
		{
			InteractiveManager.InteractAllByTags(this, EntityData.GetTargetTypes(_player.IsSpecialType()), new int []{InteractiveManager.Tag15});
			// Reset to zero rather than reduced by the interval, so any time past 0.3 seconds is
			// dropped.
			_timer = 0;
		}
	}

	public override int GetReach()
	{
		// Returns the range as the reach, cut to an integer (for example 150.7 becomes 150).
		return (int)_range;
	}

	public virtual float GetSkillCooldown()
	{
		return buff_calculate_time * 1.2f;
	}

	public virtual float GetSkillPower()
	{
		return 1;
	}

	public virtual float GetSkillCost()
	{
		return _ratio;
	}

	public virtual int GetSkillLevel()
	{
		return 1;
	}
}
