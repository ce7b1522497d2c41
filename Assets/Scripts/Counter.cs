using System;
using UnityEngine;

/// <summary>
/// A whole-number stock between 0 and a maximum, such as the ammo of a weapon. It starts full;
/// adding stops at the maximum and taking away stops at zero.
/// </summary>
[Serializable]
public class Counter
{
    private int _count;

    private int _max;

    public Counter(int max)
    {
        _max = max < 0 ? 0 : max;
        _count = _max;
    }

    public virtual int GetCount()
    {
        return _count;
    }

    public virtual int GetMax()
    {
        return _max;
    }

    public virtual bool IsEmpty()
    {
        return _count <= 0;
    }

    public virtual void Add(int value)
    {
        _count = Mathf.Clamp(_count + value, 0, _max);
    }

    /// <summary>Gives back a share of the maximum, rounded down; 0.25 of 40 adds 10.</summary>
    public virtual void AddRatio(float ratio)
    {
        Add((int)(_max * ratio));
    }

    public virtual void Decrease(int value)
    {
        _count = Mathf.Clamp(_count - value, 0, _max);
    }
}
