/*
 * Drives a repeating flash on a renderer's emission or main colour. Each cycle ramps from the
 * origin colour to the target, holds there, ramps back, then waits at the origin. Start or Flash
 * arms a number of cycles. Update, called once per frame, advances the cycle clock and writes the
 * colour for the current phase. Reset stops the flash and writes a colour chosen by the
 * reset-origin setting. The phase boundaries are running totals fixed at construction.
 */
using System;
using UnityEngine;

[Serializable]
public class Flasher
{
    /// <summary>
    /// These are the flag values for the flashType argument; any other value makes the constructor
    /// throw.
    /// </summary>
    [NonSerialized]
    public static int EmissionFlag = 1;

    [NonSerialized]
    public static int ColorFlag = 2;

    /// <summary>
    /// Reset writes these colours when the reset-origin setting is off, and the shortest
    /// constructor also uses them as the origin.
    /// </summary>
    [NonSerialized]
    private static Color EmissionResetColor = new Color(0.392F, 0.392F, 0.392F, 1);

    [NonSerialized]
    private static Color ColorResetColor = new Color(1f, 1f, 1f, 1);

    /// <summary>
    /// Passing this count to Start repeats the flash until Reset, because Update never decrements
    /// it.
    /// </summary>
    [NonSerialized]
    public static int InfiniteTimes = 999;

    private bool _resetOriginType;

    private string _flashType;

    private Renderer _renderer;

    private Color _originColor;

    private Color _targetColor;

    private int _flashTimes;

    private float _upTime;

    private float _holdTime;

    private float _downTime;

    private float _waitTime;

    private float _upPeriod;

    private float _holdPeriod;

    private float _downPeriod;

    private float _waitPeriod;

    private float _cycleRunTime;

    /// <summary>
    /// The shortest form has no wait phase and uses the default reset colour for the flag as its
    /// origin, so Reset returns to that same colour.
    /// </summary>
    public Flasher(Renderer renderer, Color targetColor, float upTime, float holdTime, float downTime, int flashType)
        : this(renderer, targetColor, upTime, holdTime, downTime, 0f, flashType, flashType == EmissionFlag ? EmissionResetColor : ColorResetColor, false)
    {
    }

    public Flasher(Renderer renderer, Color targetColor, float upTime, float holdTime, float downTime, int flashType,
        Color originColor)
        : this(renderer, targetColor, upTime, holdTime, downTime, 0f, flashType, originColor)
    {
    }

    public Flasher(Renderer renderer, Color targetColor, float upTime, float holdTime, float downTime, int flashType,
        Color originColor, bool resetOriginType)
        : this(renderer, targetColor, upTime, holdTime, downTime, 0f, flashType, originColor, resetOriginType)
    {
    }

    /// <summary>
    /// The overloads that take an origin colour but no reset setting end here, so their Reset
    /// restores that origin.
    /// </summary>
    public Flasher(Renderer renderer, Color targetColor, float upTime, float holdTime, float downTime, float waitTime,
        int flashType, Color originColor)
        : this(renderer, targetColor, upTime, holdTime, downTime, waitTime, flashType, originColor, true)
    {
    }

    public Flasher(Renderer renderer, Color targetColor, float upTime, float holdTime, float downTime, float waitTime,
        int flashType, Color originColor, bool resetOriginType)
    {
        _renderer = renderer;
        _targetColor = targetColor;
        _originColor = originColor;
        _upTime = upTime;
        _holdTime = holdTime;
        _downTime = downTime;
        _waitTime = waitTime;
        // The boundaries are running sums. For example, up 0.2, hold 0.3, down 0.2 and wait 0.5
        // give boundaries at 0.2, 0.5, 0.7 and 1.2 seconds into the cycle.
        _upPeriod = _upTime;
        _holdPeriod = _upPeriod + _holdTime;
        _downPeriod = _holdPeriod + _downTime;
        _waitPeriod = _downPeriod + _waitTime;
        _flashTimes = 0;
        _cycleRunTime = 0;
        _resetOriginType = resetOriginType;
        if (flashType == EmissionFlag)
        {
            _flashType = "_Emission";
        }
        else
        {
            if (flashType != ColorFlag)
            {
                throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
            }

            _flashType = "_Color";
        }
    }

    public virtual void Start(int times)
    {
        // A count of zero or less leaves IsFlashing false and Update idle.
        _flashTimes = times;
        _cycleRunTime = 0;
    }

    public virtual void Start()
    {
        Start(1);
    }

    /// <summary>
    /// One flash cycle toward the given colour, which stays the target of later flashes.
    /// </summary>
    public virtual void Flash(Color targetColor)
    {
        _targetColor = targetColor;
        Start(1);
    }

    public virtual void Update()
    {
        if (_flashTimes > 0)
        {
            // The clock advances before the phase tests, so a long frame can skip a phase
            // entirely.
            _cycleRunTime += Time.deltaTime;
            if (_cycleRunTime < _upPeriod)
            {
                _renderer.material.SetColor(_flashType,
                    Color.Lerp(_originColor, _targetColor, _cycleRunTime / _upPeriod));
            }
            else if (!(_cycleRunTime < _upPeriod) && !(_cycleRunTime >= _holdPeriod))
            {
                _renderer.material.SetColor(_flashType, _targetColor);
            }
            else if (!(_cycleRunTime < _holdPeriod) && !(_cycleRunTime >= _downPeriod))
            {
                // This division by _downTime is reached only when _downTime is positive. A zero
                // down time makes _holdPeriod equal _downPeriod, which leaves this range empty.
                _renderer.material.SetColor(_flashType,
                    Color.Lerp(_targetColor, _originColor, (_cycleRunTime - _holdPeriod) / _downTime));
            }
            else if (!(_cycleRunTime < _downPeriod))
            {
                // The wait phase and any overshoot both land here, so the frame that ends a cycle
                // writes the origin colour whenever no time is negative.
                _renderer.material.SetColor(_flashType, _originColor);
            }

            if (!(_cycleRunTime < _waitPeriod))
            {
                if (_flashTimes != InfiniteTimes)
                {
                    _flashTimes--;
                }

                // The clock restarts at zero instead of carrying the overshoot, so each cycle
                // starts fresh from the up phase.
                _cycleRunTime = 0;
            }
        }
    }

    public virtual void Reset()
    {
        // With the reset-origin setting on, the flash ends at the origin colour; otherwise it ends
        // at the fixed default for the property.
        if (_resetOriginType)
        {
            _renderer.material.SetColor(_flashType, _originColor);
        }
        else
        {
            Color resetColor;
            resetColor = default;
            string text = _flashType;
            if (text == "_Emission")
            {
                resetColor = EmissionResetColor;
            }
            else
            {
                if (text != "_Color")
                {
                    throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
                }

                resetColor = ColorResetColor;
            }

            _renderer.material.SetColor(_flashType, resetColor);
        }

        // Clearing the count and the clock keeps IsFlashing false until Start is called again.
        _flashTimes = 0;
        _cycleRunTime = 0;
    }

    public virtual bool IsFlashing()
    {
        return _flashTimes > 0;
    }

    public virtual float GetWaitPeriod()
    {
        return _waitPeriod;
    }

    public virtual float GetUpTime()
    {
        return _upTime;
    }

    public virtual float GetHoldTime()
    {
        return _holdTime;
    }

    public virtual float GetDownTime()
    {
        return _downTime;
    }

    public virtual float GetWaitTime()
    {
        return _waitTime;
    }
}
