/*
 * Lets the player drag a tilted panel (_overall) inside computed bounds, with an inertial glide
 * and scrolling driven by code. The constructor clamps the showing rect to the panel size, derives
 * the allowed range for the panel position and centers the panel in it. HandleTouch runs per
 * frame: it maps the latest touch to centered view coordinates, starts a drag once the finger
 * passes MoveThreshold inside the window rect, and moves the panel by the finger delta times
 * _moveRatio. On release, CalculateDestination sets a glide target. Whenever y is set outright, z
 * becomes _ZYRatio * y + _ZOffset, so the panel slides along its tilted plane.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveScrollerBase_V4
{
    protected Transform _overall;
    protected float _overallWidth;
    protected float _overallHeight;
    /// <summary>
    /// Tangent of the panel's X tilt: the change in z per unit change in y. A 30° tilt gives about
    /// 0.577.
    /// </summary>
    protected float _ZYRatio;
    protected float _ZOffset = 1000;

    protected float _windowLeftX;
    protected float _windowRightX;
    protected float _windowTopY;
    protected float _windowBottomY;

    protected float _showingLeftX;
    protected float _showingRightX;
    protected float _showingTopY;
    protected float _showingBottomY;

    protected float _allowLeftX;
    protected float _allowRightX;
    protected float _allowTopY;
    protected float _allowBottomY;

    /// <summary>
    /// Margin taken off the allowed range in the constructor; a drag may also overshoot the clamp
    /// by this much.
    /// </summary>
    protected float _buffer = 10;

    protected Vector2 _touchPointCurrentPosition;
    protected Vector2 _touchPointLastPosition;
    protected Vector2 _touchPointStartPosition;
    /// <summary>
    /// Last per-tick drag delta. During a glide it holds the starting step per tick.
    /// </summary>
    protected Vector2 _touchPointInc;

    protected bool _isMoving;
    protected bool _isScrolling;

    protected Vector2 _targetScrollPos;
    protected float _scrollDistance;

    /// <summary>
    /// Sentinel meaning no touch has been recorded, tested with == and !=.
    /// </summary>
    [NonSerialized]
    protected static Vector2 NoTouchPosition = new Vector2(-99999999, -99999999);

    [NonSerialized]
    protected static float MoveThreshold = 20;
    [NonSerialized]
    protected static float ScrollSpeed = 15;
    [NonSerialized]
    protected static float ScrollStopRatio = 1;

    protected int _fingerId;
    protected float _moveRatio;

    public MoveScrollerBase_V4(
        Transform targetTrans,
        float overallWidth,
        float overallHeight,
        float windowLeftX,
        float windowRightX,
        float windowTopY,
        float windowBottomY,
        float showingLeftX,
        float showingRightX,
        float showingTopY,
        float showingBottomY,
        float moveRatio)
    {
        _overall = targetTrans;
        _overallWidth = overallWidth;
        // Height is projected by the cosine of the panel's X tilt, so a tilted panel covers less
        // vertical screen space than its flat height.
        _overallHeight = overallHeight * Mathf.Cos(targetTrans.localEulerAngles.x * Mathf.Deg2Rad);

        _ZYRatio = Mathf.Tan(targetTrans.localEulerAngles.x * Mathf.Deg2Rad);

        _windowLeftX = windowLeftX;
        _windowRightX = windowRightX;

        _windowTopY = windowTopY;
        _windowBottomY = windowBottomY; ;

        var widthInView = GlobalVars.GetScreenWidthForAspect();
        var heightInView = GlobalVars.GetScreenHeightForAspect();

        // The showing edges are clamped to half the panel size, so a width of 800 turns a
        // showingLeftX of -500 into -400.
        if (showingLeftX < -_overallWidth / 2)
            _showingLeftX = -_overallWidth / 2;
        else _showingLeftX = showingLeftX;

        if (showingRightX > _overallWidth / 2)
            _showingRightX = _overallWidth / 2;
        else _showingRightX = showingRightX;

        if (showingTopY > _overallHeight / 2)
            _showingTopY = _overallHeight / 2;
        else _showingTopY = showingTopY;

        if (showingBottomY < -_overallHeight / 2)
            _showingBottomY = -_overallHeight / 2;
        else _showingBottomY = showingBottomY;

        // The ranges are negated because moving the panel left reveals its right edge. With
        // showing x from -400 to 400, buffer 10 and view width 640, the allowed x range is [-70,
        // 70].
        _allowLeftX = -(_showingRightX - _buffer - widthInView / 2);
        _allowRightX = -(_showingLeftX + _buffer + widthInView / 2);
        _allowTopY = -(_showingBottomY + _buffer + heightInView / 2);
        _allowBottomY = -(_showingTopY - _buffer - heightInView / 2);

        // If the range comes out inverted, both ends collapse to its midpoint and the panel is
        // locked on that axis. For y the top bound is normally the larger one.
        if (_allowLeftX > _allowRightX)//sign for the situation that items are too much
        {
            _allowRightX = (_allowLeftX + _allowRightX) / 2;
            _allowLeftX = _allowRightX;
        }
        if (_allowTopY < _allowBottomY)//sign for the situation that items are too much
        {
            _allowTopY = (_allowTopY + _allowBottomY) / 2;
            _allowBottomY = _allowTopY;
        }

        //reset the position of overall   
        var targetPositionX = (_allowLeftX + _allowRightX) / 2;
        var tempV3 = _overall.position;
        tempV3.x = targetPositionX;
        _overall.position = tempV3;
        var targetPositionY = (_allowTopY + _allowBottomY) / 2;
        tempV3 = _overall.position;
        tempV3.y = targetPositionY;
        _overall.position = tempV3;
        var targetPositionZ = _ZYRatio * _overall.position.y + _ZOffset;
        tempV3 = _overall.position;
        tempV3.z = targetPositionZ;
        _overall.position = tempV3;

        _touchPointCurrentPosition = NoTouchPosition;
        _touchPointLastPosition = NoTouchPosition;
        _touchPointStartPosition = NoTouchPosition;
        _touchPointInc = NoTouchPosition;

        _isMoving = false;
        _isScrolling = false;

        _targetScrollPos = new Vector2(_overall.position.x, _overall.position.y);
        _fingerId = -1;

        _moveRatio = moveRatio;
    }

    /// <summary>
    /// Truncates and clamps with zero offset, then places the panel at once. It leaves _isScrolling
    /// and _isMoving as they are.
    /// </summary>
    public virtual void SetPosition(float x, float y)
    {
        x = ClampX((int)x, 0);
        y = ClampY((int)y, 0);
        var tempX = x;
        var tempV3 = _overall.position;
        tempV3.x = tempX;
        _overall.position = tempV3;
        var tempY = y;
        tempV3 = _overall.position;
        tempV3.y = tempY;
        _overall.position = tempV3;
        var tempZ = _ZYRatio * y + _ZOffset;
        tempV3 = _overall.position;
        tempV3.z = tempZ;
        _overall.position = tempV3;
    }

    /// <summary>
    /// The target is clamped, and the starting step is 1/ScrollSpeed of the offset. A target 150
    /// units away gives a step of 10 before _moveRatio scaling, and zero distance means no glide.
    /// </summary>
    public virtual void ScrollTo(float x, float y)
    {
        _targetScrollPos = new Vector2(x, y);

        _targetScrollPos.x = ClampX((int)_targetScrollPos.x, 0);
        _targetScrollPos.y = ClampY((int)_targetScrollPos.y, 0);

        _touchPointInc = _targetScrollPos - new Vector2(_overall.position.x, _overall.position.y); ;
        _touchPointInc = _touchPointInc / ScrollSpeed;

        _scrollDistance = Vector2.Distance(_targetScrollPos, new Vector2(_overall.position.x, _overall.position.y));
        if (_scrollDistance == 0)
            _isScrolling = false;
        else _isScrolling = true;
    }

    public virtual void HandleTouch()
    {
        float xInScreen = 0;
        float yInScreen = 0;
        if (Input.touchCount != 0)
        {
            // Only the last-listed touch is followed; a new fingerId resets the drag state.
            Touch touch = Input.GetTouch(Input.touchCount - 1);

            if (_fingerId != touch.fingerId)
            {
                _fingerId = touch.fingerId;
                _isMoving = false;
                _touchPointStartPosition = NoTouchPosition;
            }

            var rst = TutorialManager.GetValidTouchPosition();
            // Maps pixels to view units centered on the screen; pixel x 0 maps to minus half the
            // aspect width.
            xInScreen = rst.x / Screen.width * GlobalVars.GetScreenWidthForAspect() -
                            GlobalVars.GetScreenWidthForAspect() / 2;
            yInScreen = rst.y / Screen.height * GlobalVars.GetScreenHeightForAspect() -
                            GlobalVars.GetScreenHeightForAspect() / 2;

            if (xInScreen <= _windowRightX && xInScreen >= _windowLeftX && yInScreen <= _windowTopY && yInScreen >= _windowBottomY)
            {
                _touchPointCurrentPosition = new Vector2(xInScreen, yInScreen);

                // A new touch stops any glide and records the start point once.
                if (touch.phase == TouchPhase.Began)
                {
                    _isScrolling = false;
                    if (_isMoving == false)
                    {
                        if (_touchPointStartPosition == NoTouchPosition)
                            _touchPointStartPosition = _touchPointCurrentPosition;
                    }
                }
                else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                {
                    if (_isMoving == false)
                    {
                        if (_touchPointStartPosition != NoTouchPosition)
                        {
                            // Dragging begins only after the finger travels more than
                            // MoveThreshold from the start. The last position is set here so the
                            // panel does not jump.
                            if (Vector2.Distance(_touchPointCurrentPosition, _touchPointStartPosition) > MoveThreshold)
                            {
                                _isMoving = true;
                                _touchPointLastPosition = _touchPointCurrentPosition;
                            }
                        }
                    }
                }
                else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    if (_isMoving == true)
                    {
                        _isMoving = false;
                        CalculateDestination();
                    }
                    _touchPointStartPosition = NoTouchPosition;
                }
            }
            else
            {
                // A touch outside the window rect acts like lifting the finger: any drag ends and
                // becomes a glide.
                if (_isMoving == true)
                {
                    _isMoving = false;
                    CalculateDestination();
                }
                _touchPointStartPosition = NoTouchPosition;
            }
        }

        // Applies the finger delta times _moveRatio, clamps while allowing a _buffer overshoot,
        // then recomputes z from y.
        if (_isMoving == true)
        {
            _touchPointCurrentPosition = new Vector2(xInScreen, yInScreen);

            var tempX = _overall.position.x + (_touchPointCurrentPosition.x - _touchPointLastPosition.x) * _moveRatio;
            var tempV3 = _overall.position;
            tempV3.x = tempX;
            _overall.position = tempV3;
            var tempY = _overall.position.y + (_touchPointCurrentPosition.y - _touchPointLastPosition.y) * _moveRatio;
            tempV3 = _overall.position;
            tempV3.y = tempY;
            _overall.position = tempV3;

            tempX = ClampX((int)_overall.position.x, (int)_buffer);
            tempV3 = _overall.position;
            tempV3.x = tempX;
            _overall.position = tempV3;
            tempY = ClampY((int)_overall.position.y, (int)_buffer);
            tempV3 = _overall.position;
            tempV3.y = tempY;
            _overall.position = tempV3;
            var tempZ = _overall.position.y * _ZYRatio + _ZOffset;
            tempV3 = _overall.position;
            tempV3.z = tempZ;
            _overall.position = tempV3;

            // Stored so CalculateDestination can project a glide from the last movement.
            _touchPointInc = _touchPointCurrentPosition - _touchPointLastPosition;
            _touchPointLastPosition = _touchPointCurrentPosition;
        }

        if (_isScrolling == true)
        {
            var distance = Vector2.Distance(_targetScrollPos, new Vector2(_overall.position.x, _overall.position.y));
            // Lerp(a, 0, 1 - d/D) equals a * d/D, so the step shrinks linearly as the panel nears
            // the target. Z moves by the tilt times the y step.
            var offset = Vector2.Lerp(_touchPointInc, new Vector2(0f, 0f), 1 - distance / _scrollDistance) * _moveRatio;
            var tempX = _overall.position.x + offset.x;
            var tempV3 = _overall.position;
            tempV3.x = tempX;
            _overall.position = tempV3;
            var tempY = _overall.position.y + offset.y;
            tempV3 = _overall.position;
            tempV3.y = tempY;
            _overall.position = tempV3;
            var tempZ = _overall.position.z + _ZYRatio * offset.y;
            tempV3 = _overall.position;
            tempV3.z = tempZ;
            _overall.position = tempV3;

            // Within ScrollStopRatio * _moveRatio of the target, the panel snaps there, z is
            // recomputed exactly and the glide ends.
            if (distance < ScrollStopRatio * _moveRatio)
            {
                var tempXX = _targetScrollPos.x;
                tempV3 = _overall.position;
                tempV3.x = tempXX;
                _overall.position = tempV3;
                var tempYY = _targetScrollPos.y;
                tempV3 = _overall.position;
                tempV3.y = tempYY;
                _overall.position = tempV3;
                var tempZZ = _ZYRatio * _targetScrollPos.y + _ZOffset;
                tempV3 = _overall.position;
                tempV3.z = tempZZ;
                _overall.position = tempV3;
                _isScrolling = false;
            }
        }
    }

    /// <summary>
    /// Projects the last drag delta ScrollSpeed ticks ahead and clamps with zero offset, so a drag
    /// that overshot by _buffer glides back inside the range.
    /// </summary>
    private void CalculateDestination()
    {
        _targetScrollPos = new Vector2(_overall.position.x + _touchPointInc.x * ScrollSpeed,
            _overall.position.y + _touchPointInc.y * ScrollSpeed);
        _targetScrollPos.x = ClampX((int)_targetScrollPos.x, 0);
        _targetScrollPos.y = ClampY((int)_targetScrollPos.y, 0);

        _touchPointInc = _targetScrollPos - new Vector2(_overall.position.x, _overall.position.y); ;
        _touchPointInc = _touchPointInc / ScrollSpeed;

        _scrollDistance = Vector2.Distance(_targetScrollPos, new Vector2(_overall.position.x, _overall.position.y));
        if (_scrollDistance == 0)
            _isScrolling = false;
        else _isScrolling = true;
    }

    /// <summary>
    /// Works on the truncated value, and offset widens both sides. With _allowRightX 70 and offset
    /// 10, an input of 95 returns 80.
    /// </summary>
    public virtual float ClampX(int inX, int offset)
    {
        if (inX > _allowRightX + offset)
            inX = (int)(_allowRightX + offset);
        else if (inX < _allowLeftX - offset)
            inX = (int)(_allowLeftX - offset);
        return inX;
    }

    public virtual float ClampY(int inY, int offset)
    {
        if (inY > _allowTopY + offset)
            inY = (int)(_allowTopY + offset);
        else if (inY < _allowBottomY - offset)
            inY = (int)(_allowBottomY - offset);
        return inY;
    }

    /// <summary>
    /// True while the panel is being dragged or is gliding.
    /// </summary>
    public virtual bool IsActive()
    {
        bool is_busy = _isScrolling;
        is_busy = is_busy || _isMoving;
        return is_busy;
    }

    public virtual Vector2 GetPosition2D()
    {
        return new Vector2(_overall.position.x, _overall.position.y);
    }
}
