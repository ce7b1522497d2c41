/*
 * Holds one timed or permanent effect. BuffManager calls UpdateBuff each frame, which counts the
 * time down by the frame's delta and runs ApplyEffect. Subclasses must override ApplyEffect
 * because the base version throws.
 */
using UnityEngine;

[System.Serializable]
public class BaseBuff {

public BaseBuff(float inTimeLeft,int inTypeID)
{
	_timeLeft = inTimeLeft;
	_typeID = inTypeID;
}

public virtual void UpdateBuff()
{
	if(_isPermanent)
	{
		ApplyEffect();
		return;
	}

	// Permanent buffs return before this check, so they apply without using up time. IsExpired
	// still reads the time, so a permanent buff also needs time above zero to stay in BuffManager.
	if(_timeLeft <= 0)
		return;
	_timeLeft -= Time.deltaTime;
	ApplyEffect();
	return;
}

public virtual void OnAdded()
{

}

protected virtual void ApplyEffect()
{
	throw new System.Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
}

public virtual bool IsExpired()
{
	return !(_timeLeft > 0);
}

public virtual void ExpireNow()
{
	// -1 puts the buff past the IsExpired threshold, so the next manager update releases it.
	_timeLeft = -1;
}

public virtual void Release()
{

}

public virtual int GetTypeId()
{
	return _typeID;
}

public virtual void AddTime(float inTime)
{
	_timeLeft += inTime;
}

public virtual float GetTimeLeft()
{
	return _timeLeft;
}


public virtual void SetIsPermanent(bool inBool)
{
	_isPermanent = inBool;
}

public virtual bool IsPermanent()
{
	return _isPermanent;
}

public virtual bool IsReplacement()
{
	return _isReplacement;
}

public virtual bool SetReplacement(bool inBool)
{
	_isReplacement = inBool;
	return false;
}

public virtual bool IsBeingReplaced()
{
	return _isBeingReplaced;
}

public virtual bool SetBeingReplaced(bool inBool)
{
	_isBeingReplaced = inBool;
	return false;
}

private float _timeLeft = 0;
private int _typeID = -1;
protected bool _isPermanent;
protected bool _isReplacement;
protected bool _isBeingReplaced = false;

public virtual void OnActivated()
{

}

public virtual void OnPause()
{
}

public virtual void OnResume()
{

}

}
