/*
 * Tracks a boss skill's cooldown and action timers. UpdateTimers counts each one down by frame
 * time while it is above zero. IsReady is true once the cooldown time left reaches zero or below.
 * Update restarts both timers at their full lengths, so a call to Update followed by repeated
 * UpdateTimers calls makes up the fire-then-wait cycle.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BaseBossSkill : BaseBossAction
{
	protected int _skillID;

	protected SafeFloat _CD;

	protected SafeFloat _CDtimeLeft;

	protected float _actionTime;

	protected float _actionTimeLeft;

	public BaseBossSkill(BaseBoss bossInput, int skillId, float cooldown, float cooldownTimeLeft, float actionTime)
		: base(bossInput)
	{
		_skillID = skillId;
		_CD = new SafeFloat(cooldown);
		_CDtimeLeft = new SafeFloat(cooldownTimeLeft);
		_actionTime = actionTime;
		_actionTimeLeft = 0f;
	}

	public virtual int GetSkillId()
	{
		return _skillID;
	}

	public virtual void UpdateTimers()
	{
		// A timer can drop below zero by up to one frame's deltaTime; the checks use <= 0, so an
		// overshoot still reads as expired.
		if (!(_CDtimeLeft.value <= 0f))
		{
			_CDtimeLeft.value -= Time.deltaTime;
		}
		if (!(_actionTimeLeft <= 0f))
		{
			_actionTimeLeft -= Time.deltaTime;
		}
	}

	public virtual bool IsReady()
	{
		int result;
		if (!(_CDtimeLeft.value <= 0f))
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	public virtual float GetCooldown()
	{
		return _CD.value;
	}

	public virtual float GetCooldownTimeLeft()
	{
		return _CDtimeLeft.value;
	}

	public virtual float GetActionTime()
	{
		return _actionTime;
	}

	public override void Update()
	{
		_CDtimeLeft.value = _CD.value;
		_actionTimeLeft = _actionTime;
	}

	public virtual void OnSkillFinished()
	{
	}
}
