/*
 * Holds the current wind direction and pushes it to every registered SceneWindObject.
 * SetWindDirection applies a temporary direction for a given time. Update prunes destroyed
 * targets, and when that time runs out it restores the default and pushes it again.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneWind
{
    static public bool IsWindEnabled = true;
    private Vector3 _defaultWindDirection;
    private float _tempDirectionTime;
    private Vector3 _nowWindDirection;
    private List<SceneWindObject> _targetList;

    public SceneWind(Vector3 defaultWindDir)
    {
        _defaultWindDirection = defaultWindDir;
        _targetList = new List<SceneWindObject>();
        ResetWind();
    }
    public virtual void ResetWind()
    {
        _tempDirectionTime = 0;
        _nowWindDirection = _defaultWindDirection;
    }

    public virtual void Update()
    {
        int i = 0;
        while (i < _targetList.Count)
        {
            SceneWindObject obj = _targetList[i];
            if ((obj == null) || obj.IsDestroyed())
            {
                if (obj != null) obj.Cleanup();
                _targetList[i] = null;
                // Decrementing after RemoveAt cancels the i++ below, so the element that shifted
                // into slot i is checked next.
                _targetList.RemoveAt(i);
                i--;
            }
            i++;
        }
        if (_tempDirectionTime > 0) _tempDirectionTime -= Time.deltaTime;
        else if (_tempDirectionTime <= 0)
        {
            // The default is pushed only when the direction actually differs, not on every frame
            // after the timer ends.
            if (_nowWindDirection != _defaultWindDirection)
            {
                _nowWindDirection = _defaultWindDirection;
                ForceFreshWindObj();
            }
        }
    }

    public virtual void SetWindDirection(float iTime, Vector3 newV3)
    {
        // Non-positive durations are ignored, leaving the current direction and timer unchanged.
        if (iTime <= 0) return;
        _tempDirectionTime = iTime;
        _nowWindDirection = newV3;
        ForceFreshWindObj();
    }

    public virtual void DestroyAllTargets()
    {
        for (int i = 0; i < _targetList.Count; i++)
        {
            SceneWindObject obj = _targetList[i];
            if (obj != null)
            {
                if (!obj.IsDestroyed())
                {
                    obj.Destroy();
                    obj.Cleanup();
                    // The slot is set to null rather than removed; Update drops null entries when
                    // it next runs.
                    _targetList[i] = null;
                }
            }
        }
    }
    public virtual void AddTarget(SceneWindObject newObj)
    {
        // A new target gets the current direction immediately, including a temporary one.
        newObj.SetWindForce(_nowWindDirection);
        _targetList.Add(newObj);
    }

    private void ForceFreshWindObj()
    {
        for (int i = 0; i < _targetList.Count; i++)
        {
            if (_targetList[i] != null) _targetList[i].SetWindForce(_nowWindDirection);
        }
    }
}
