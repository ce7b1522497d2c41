using System;
using UnityEngine;
using Boo.Lang;
[Serializable]
public class BoundedResource  {
	 private SafeFloat _maxValue;

	 private SafeFloat _currentValue;

	public BoundedResource (float max, bool filled)
	{
		if (filled)
		{
			_maxValue = new SafeFloat(max, 1);
			_currentValue = new SafeFloat(max, 0);
			return;
		}
		else
		{

			_maxValue = new SafeFloat(max, 0);
			_currentValue = new SafeFloat(max, 0);

		}

	}

	/// <summary>
	/// 	current divided by max
	/// </summary>
	public virtual float GetFillRatio()
	{
		// Divides by max in float, so max 120 with current 30 gives 0.25; a zero max yields NaN or
		// infinity.
		return _currentValue.valueWithoutCheck/(float)_maxValue.valueWithoutCheck;
	}
	/// <summary>
	/// current value
	/// </summary>
	public virtual float GetCurrent()
	{
		return _currentValue.valueWithoutCheck;
	}
	/// <summary>
	/// need for max
	/// </summary>
	public virtual float GetDeficit()
	{
		// Amount still missing before full, e.g. max 120 and current 90 give 30.
		return GetMax() - GetCurrent();
	}
	/// <summary>
	/// 	max
	/// </summary>
	public virtual float GetMax()
	{
		return _maxValue.valueWithoutCheck;
	}
	/// <summary>
	/// 	remove value from current, not less than zero
	/// </summary>
	public virtual void Consume(float toRemove)
	{

		float currentVal = _currentValue.value;

		currentVal-=toRemove;
		if (currentVal<0)
			currentVal = 0;
		_currentValue.value = currentVal;
	}
	/// <summary>
	/// add value to current, not more than max
	/// </summary>
	public virtual void Gain(float v)
	{
		float max = _maxValue.value;
		float currentVal = _currentValue.value;

		currentVal += v;
		if (currentVal>max)
			currentVal = max;
		
		_maxValue.value = max;
		_currentValue.value = currentVal;
	}


	/// <summary>
	/// value in percent, from 0 to 1
	/// </summary>
	public virtual void ConsumeFraction(float percentToRemove)
	{
		float max = _maxValue.value;
		float currentVal = _currentValue.value;

			// Scales by max rather than current, so 0.25 of max 120 always removes 30.
			currentVal -= (percentToRemove*max);
			if (currentVal<0)
				currentVal = 0;
		_currentValue.value = currentVal;
	}

	/// <summary>
	/// value in percent, from 0 to 1
	/// </summary>
	public virtual void RestoreFraction(float plusPercent)
	{
		float max = _maxValue.value;
		float currentVal = _currentValue.value;

		// Adding 0.5 of max 120 to current 100 gives 160, clamped back to 120.
		currentVal +=(plusPercent*max);
		if (currentVal>max)
			currentVal = max;

		_currentValue.value = currentVal;
	}

	/// <summary>
	/// 	if full - returns true
	/// </summary>
	public virtual bool IsFull()
	{
			// Exact float equality holds because Gain, RestoreFraction and SetCurrent clamp by
			// assigning max itself.
			return _maxValue.valueWithoutCheck==_currentValue.valueWithoutCheck;
	}
	// empty?
	public virtual bool IsEmpty()
	{
			// Exact zero is reached because Consume and ConsumeFraction clamp below zero to 0.
			return 0==_currentValue.valueWithoutCheck;
	} 
	/// <summary>
	/// 	set current value, not more than max
	/// </summary>
	public virtual void SetCurrent(float value)
	{

		float max = _maxValue.value;
		float currentVal = _currentValue.value;

		if (value>max)
		{
			value = max;
		}
		
		currentVal = value;
		_currentValue.value = currentVal;
	}

	/// <summary>
	/// 	add value to max (less than zero lowers it), current kept not more than max
	/// </summary>
	public virtual void AddMaxValue(float v)
	{
		float max = _maxValue.value + v;
		if (max < 0)
			max = 0;
		_maxValue.value = max;
		if (_currentValue.value > max)
			_currentValue.value = max;
	}
}
