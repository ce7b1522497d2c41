using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The trail a near weapon leaves behind in a swing: points of the weapon's transform sampled
/// over time, each kept for the trail time. WeaponTrailer drives it: StartWeaponTrail begins a
/// trail, Itterate samples a point at a sub-step time, UpdateTrail drops points older than the
/// trail time, ClearTrail ends it.
/// </summary>
[System.Serializable]
public class WeaponTrail : MonoBehaviour
{
    public float time;
    public float width;
    public int segments;
    public Color color = Color.white;

    private List<Vector3> _points = new List<Vector3>();
    private List<float> _pointTimes = new List<float>();
    private int _startSegment;
    private int _endSegment;

    /// <summary>
    /// Sets how long a point stays, and the segment range drawn (start to end).
    /// </summary>
    public virtual void SetTime(float trailTime, int startSegment, int endSegment)
    {
        time = trailTime;
        _startSegment = startSegment;
        _endSegment = endSegment;
    }

    public virtual void StartWeaponTrail(float trailTime, float trailWidth, float segmentNum, Color trailColor)
    {
        ClearTrail();
        time = trailTime;
        width = trailWidth;
        segments = (int)segmentNum;
        color = trailColor;
    }

    /// <summary>
    /// Samples the weapon's position as a point of the trail at itterateTime.
    /// </summary>
    public virtual void Itterate(float itterateTime)
    {
        _points.Add(transform.position);
        _pointTimes.Add(itterateTime);
        // Only the last segments points are kept once a segment count is set.
        while (segments > 0 && _points.Count > segments)
        {
            _points.RemoveAt(0);
            _pointTimes.RemoveAt(0);
        }
    }

    /// <summary>
    /// Drops the points older than the trail time at currentTime.
    /// </summary>
    public virtual void UpdateTrail(float currentTime, float deltaTime)
    {
        while (_pointTimes.Count > 0 && currentTime - _pointTimes[0] > time)
        {
            _points.RemoveAt(0);
            _pointTimes.RemoveAt(0);
        }
    }

    public virtual void ClearTrail()
    {
        _points.Clear();
        _pointTimes.Clear();
        time = 0;
    }
}
