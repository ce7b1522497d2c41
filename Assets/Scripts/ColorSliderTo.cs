/*
 * Fades one named colour property of a material from its value at construction or at Restart
 * toward a target colour over a set time, advancing by one frame's time on each Update call.
 */
using System;
using UnityEngine;

[Serializable]
public class ColorSliderTo
{
    private Color _originColor;

    private Color _targetColor;

    private float _usetime;

    private float TOTAL_TIME;

    private Material _material;

    private string _colorName;

    public ColorSliderTo(Material material, string colorName, Color targetColor, float totalTime)
    {
        _originColor = material.GetColor(colorName);
        _targetColor = targetColor;
        _material = material;
        _colorName = colorName;
        TOTAL_TIME = totalTime;
        _usetime = 0;
    }

    public virtual void Update()
    {
        if (!(_usetime > TOTAL_TIME))
        {
            _usetime += Time.deltaTime;
            // Lerp clamps its fraction, so the frame that pushes _usetime past the total writes
            // the exact target. For example, with a total of 1.0, a time of 0.98 and a frame of
            // 0.03, the time becomes 1.01 and the target is written. Later calls then skip.
            _material.SetColor(_colorName, Color.Lerp(_originColor, _targetColor, _usetime / TOTAL_TIME));
        }
    }

    public virtual void Restart(Color targetColor, float totalTime)
    {
        _originColor = _material.GetColor(_colorName);
        _targetColor = targetColor;
        TOTAL_TIME = totalTime;
        _usetime = 0;
    }
}
