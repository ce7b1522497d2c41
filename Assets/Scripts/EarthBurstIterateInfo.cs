using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One step of the third fox's earth burst: when it is cast (seconds after the skill starts),
/// how long its bursts wait under ground, and where they break out (offsets on the ground plane).
/// </summary>
[Serializable]
public class EarthBurstIterateInfo
{
    // Bursts rise at this speed, so one that waits longer starts deeper.
    [NonSerialized]
    public static float RiseSpeed = 200f;

    private float _castingTime;

    private float _burstWaitTime;

    private List<Vector3> _positions;

    public EarthBurstIterateInfo()
    {
        _positions = new List<Vector3>();
    }

    public virtual void __n8f11b05da785e43e713d0377(float castingTime)
    {
        _castingTime = castingTime;
    }

    public virtual void __ndbc1b4c900ffe48d575b5da5(float burstWaitTime)
    {
        _burstWaitTime = burstWaitTime;
    }

    public virtual void __n084fed08b978af4d7d196a74(List<Vector3> positions)
    {
        _positions = positions;
    }

    public virtual float GetCastingTime()
    {
        return _castingTime;
    }

    /// <summary>The height a burst starts at: below the ground by its wait times the rise speed.</summary>
    public virtual float GetBornHeight()
    {
        return -_burstWaitTime * RiseSpeed;
    }

    public virtual List<Vector3> GetPositionList()
    {
        return _positions;
    }
}
