/*
 * Turns the newest touch into touch-start, touch-end and swipe events delivered through Boo
 * callables. Callers register callbacks with their thresholds and then call Tick, or its aliases
 * DetectSwipe and Process, every frame. Tick notes where a stroke begins and ends, and on any
 * frame with no stroke in progress it compares those points to pick left, right, up or down. Every
 * callback fires only while the tutorial reports completed. IsInsideArea hit-tests the last read
 * position against a rectangle.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class Gesture
{
	public static int SwipeThreshold = 200;
	
	private Vector2 _currentPosition = Vector2.zero;
	
	private Vector2 _startPosition = Vector2.zero;
	
	private Vector2 _endPosition = Vector2.zero;
	
	private bool _isMoving = false;
	
	/// <summary>
	/// -1 before any touch, so the first touch always starts a fresh stroke.
	/// </summary>
	private int _lastFingerID = -1;
	
	private ICallable _leftCallBack = null;
	
	private ICallable _rightCallBack = null;
	
	/// <summary>
	/// A swipe must move strictly more than this along the axis; the default is 1.
	/// </summary>
	private float _horizontalActiveDistance = 1;
	
	private ICallable _upCallBack = null;
	
	private ICallable _downCallBack = null;
	
	private float _verticalActiveDistance = 1;
	
	private ICallable _touchStartCallBack = null;
	
	private ICallable _touchEndCallBack = null;

	public virtual void SetHorizontalCallbacks(float activeDistance, ICallable leftCallBack, ICallable rightCallBack) {
		_leftCallBack = leftCallBack;
		_rightCallBack = rightCallBack;
		_horizontalActiveDistance = activeDistance;
	}

	public virtual void SetVerticalCallbacks(float activeDistance, ICallable upCallBack, ICallable downCallBack) {
		_upCallBack = upCallBack;
		_downCallBack = downCallBack;
		_verticalActiveDistance = activeDistance;
	}

	public virtual void SetTouchStartCallback(ICallable callBack) { _touchStartCallBack = callBack; }

	public virtual void SetTouchEndCallback(ICallable callBack) { _touchEndCallBack = callBack; }

	public virtual void Tick() {
		if (Input.touchCount != 0) {
			// A new finger id discards the stroke, so a second finger landing restarts the swipe
			// from its own Began.
			Touch touch = Input.GetTouch(Input.touchCount - 1);
			if (_lastFingerID != touch.fingerId) {
			_lastFingerID = touch.fingerId;
			_isMoving = false;
			_startPosition = Vector2.zero;
			_endPosition = Vector2.zero;
			}
			_currentPosition = TutorialManager.GetValidTouchPosition();
			if (touch.phase == TouchPhase.Began) {
			if (!_isMoving) {
			_isMoving = true;
			_startPosition = _currentPosition;
			_endPosition = _startPosition;
			}
			// Touch start is reported on every Began, even if a stroke was already open.
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(_touchStartCallBack, null)) if (TutorialGeneralLogic.IsTutorialCompleted()) {
			_touchStartCallBack.Call(new object[0]);
			}
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
			// Canceled also closes the stroke and can still yield a swipe, but only Ended reports
			// touch end.
			if (_isMoving) {
			_isMoving = false;
			_endPosition = _currentPosition;
			}
			if (touch.phase == TouchPhase.Ended) if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(_touchEndCallBack, null)) if (TutorialGeneralLogic.IsTutorialCompleted()) {
			_touchEndCallBack.Call(new object[0]);
			}
			}
			}
			// Runs on every frame, touch or not; the endpoints are zeroed afterwards, so a
			// finished stroke is judged once and idle frames compare zero with zero.
			if (!_isMoving) if (TutorialGeneralLogic.IsTutorialCompleted()) {
			float deltaX = Mathf.Abs(_endPosition.x - _startPosition.x);
			float deltaY = Mathf.Abs(_endPosition.y - _startPosition.y);
			// Ties pass both axis guards: with distances 200, a stroke from (0,0) to (300,300)
			// calls right and then up, while one to (200,0) calls nothing.
			if (!(deltaX < deltaY)) if (!(_endPosition.x - _startPosition.x <= _horizontalActiveDistance)) if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(_rightCallBack, null)) _rightCallBack.Call(new object[0]);
			if (!(deltaX < deltaY)) if (!(_endPosition.x - _startPosition.x >= -_horizontalActiveDistance)) if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(_leftCallBack, null)) {
			_leftCallBack.Call(new object[0]);
			}
			if (!(deltaY < deltaX)) if (!(_endPosition.y - _startPosition.y <= _verticalActiveDistance)) if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(_upCallBack, null)) {
			_upCallBack.Call(new object[0]);
			}
			if (!(deltaY < deltaX)) if (!(_endPosition.y - _startPosition.y >= -_verticalActiveDistance)) if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(_downCallBack, null)) {
			_downCallBack.Call(new object[0]);
			}
			_startPosition = Vector2.zero;
			_endPosition = Vector2.zero;
		}
	}

	public virtual Vector2 GetCurrentPosition() { return _currentPosition; }

    /// <summary>
    /// The rectangle is in aspect-screen units, and the current y is flipped as Screen.height minus
    /// y before testing. The x edges are scaled about the centre, so with scale 0.8 a left of 0.25
    /// becomes 0.3. All four edges are inclusive.
    /// </summary>
    public virtual bool IsInsideArea(Vector2 origin, float width, float height) {
		float left = origin.x / GlobalVars.GetScreenWidthForAspect();
		float right = (origin.x + width) / GlobalVars.GetScreenWidthForAspect();
		float bottom = origin.y / GlobalVars.GetScreenHeightForAspect();
		float top = (origin.y + height) / GlobalVars.GetScreenHeightForAspect();
		left = (left - 0.5f) * GlobalVars.ComputeScreenScale() + 0.5f;
		right = (right - 0.5f) * GlobalVars.ComputeScreenScale() + 0.5f;
		Vector2 position = new Vector2(_currentPosition.x, Screen.height - _currentPosition.y);
		return !(position.x / Screen.width < left || (position.x / Screen.width > right || (position.y / Screen.height < bottom || !(position.y / Screen.height <= top))));
	}

	/// <summary>
	/// Drops every callback, so a released gesture calls nothing any more.
	/// </summary>
	public virtual void Release() {
		_leftCallBack = null;
		_rightCallBack = null;
		_upCallBack = null;
		_downCallBack = null;
		_touchStartCallBack = null;
		_touchEndCallBack = null;
	}

	//the names the pages call these members by
	public static int DefaultSwipeDistance { get { return SwipeThreshold; } }
	/// <summary>
	/// Right comes before left here, the reverse of SetHorizontalCallbacks.
	/// </summary>
	public virtual void SetSwipeCallBacks(float activeDistance, ICallable rightCallBack, ICallable leftCallBack) { SetHorizontalCallbacks(activeDistance, leftCallBack, rightCallBack); }
	/// <summary>
	/// Both SetCallback and SetTouchCallback register the touch-end callback.
	/// </summary>
	public virtual void SetCallback(ICallable callBack) { SetTouchEndCallback(callBack); }
	public virtual void SetTouchCallback(ICallable callBack) { SetTouchEndCallback(callBack); }
	public virtual void DetectSwipe() { Tick(); }
	public virtual void Process() { Tick(); }
	public virtual bool IsTapInArea(Vector2 origin, float width, float height) { return IsInsideArea(origin, width, height); }
}
