/*
 * Pages a horizontal strip, given as a Transform, through a rectangular window one page of whole
 * elements at a time. The constructor fits as many whole elements as the window holds, centres
 * them with an equal margin on each side, counts the pages and puts the strip on page 1.
 * ProcessFrame is meant to run once per frame: it advances any eased scroll, reads the last touch,
 * and drags the strip while a horizontal swipe is active. On release, or when the touch leaves the
 * window, SnapToWindow picks the previous, next or current page and starts an eased scroll there;
 * IsBusy reports a drag or scroll in progress.
 */
using System;

[System.Serializable]
public class AlignScrollerBase
{
	public AlignScrollerBase(UnityEngine.Transform overall,float overallWidth,float elementWidth,float windowLeftX,float windowRightX,float windowTopY,float windowBottomY)
	{
		_overall = overall;
		_overallWidth = overallWidth;
		_elementWidth = elementWidth;
		_windowLeftX = windowLeftX;
		_windowRightX = windowRightX;
		_windowTopY = windowTopY;
		_windowBottomY = windowBottomY;
		_windowWidth = _windowRightX - _windowLeftX;
		// The cast truncates. A window 100 wide with elements 30 wide holds 3 elements, leaving an
		// edge of (100 - 90) / 2 = 5 on each side.
		_elementNumPerWindow = (int)(_windowWidth / elementWidth);
		_edge = (_windowWidth - _elementNumPerWindow * _elementWidth) / 2;
		// The usable page width is the window minus both edges, so it is a whole number of
		// elements. The page count rounds up: an overall width of 200 with a usable width of 90
		// gives 2.22, truncated to 2, which is not exact and becomes 3.
		_windowNum = (int)(_overallWidth / (_windowWidth - _edge * 2));
		if (_windowNum * (_windowWidth - _edge * 2) != _overallWidth)
		{
			_windowNum++;
		}
		_currentWindow = 1;
		// Page 1's resting x puts the strip's origin one edge in from the window's left side.
		float x = _windowLeftX + _edge;
		UnityEngine.Vector3 position = _overall.position;
		position.x = x;
		_overall.position = position;
		// NoTouchPoint marks "no touch recorded". The start position is compared against it to
		// know whether a touch began inside the window.
		_touchPointCurrentPosition = NoTouchPoint;
		_touchPointLastPosition = NoTouchPoint;
		_touchPointStartPosition = NoTouchPoint;
		_touchDeltaPosition = NoTouchPoint;
		_isMoving = false;
		_isScrolling = false;
		_targetScrollX = 0;
	}

	protected UnityEngine.Transform _overall;

	protected float _overallWidth;

	protected float _elementWidth;

	protected float _windowLeftX;

	protected float _windowRightX;

	protected float _windowTopY;

	protected float _windowBottomY;

	protected float _windowWidth;

	protected float _edge;

	protected float _inWindowRightElementLine;

	protected int _elementNumPerWindow;

	protected int _windowNum;

	protected int _currentWindow;

	protected UnityEngine.Vector2 _touchPointCurrentPosition;

	protected UnityEngine.Vector2 _touchPointLastPosition;

	protected UnityEngine.Vector2 _touchPointStartPosition;

	protected UnityEngine.Vector2 _touchDeltaPosition;

	protected bool _isMoving;

	protected bool _isScrolling;

	protected float _targetScrollX;

	protected float _startScrollTime;

	[System.NonSerialized]
	protected static UnityEngine.Vector2 NoTouchPoint = new UnityEngine.Vector2((float)(-99999999), (float)(-99999999));

	[System.NonSerialized]
	protected static float SwipeThreshold = 12;

	[System.NonSerialized]
	protected static float FlingThreshold = 0.75f;

	[System.NonSerialized]
	protected static float ScrollDuration = 1f;

	[System.NonSerialized]
	protected static float ScrollEndTolerance = 1f;

	public virtual  void ProcessFrame()
	{
		AlignScrollerBase align_ = this;
		UnityEngine.Vector2 vector_;
		UnityEngine.Touch touch = default(UnityEngine.Touch);
		float x = default(float);
		float y = default(float);
		UnityEngine.Vector2 vector2_;
		float x2;
		UnityEngine.Vector3 position_;
		float x3;
		UnityEngine.Vector3 position_2;
		float x4;
		UnityEngine.Vector3 position_4;
		if (_isScrolling)
		{
			// The lerp starts from the current position each frame, not the scroll's start, so the
			// motion eases out. Lerp clamps t, so t never goes past 1.
			vector_ = UnityEngine.Vector2.Lerp(new UnityEngine.Vector2(_overall.position.x, _overall.position.y), new UnityEngine.Vector2(_targetScrollX, _overall.position.y), (UnityEngine.Time.time - _startScrollTime) / ScrollDuration);
			x2 = vector_.x;
			position_ = _overall.position;
			position_.x = x2;
			_overall.position = position_;
			// The scroll ends once the duration has passed or the strip is within tolerance of the
			// target. It then lands exactly on the target x.
			if (((UnityEngine.Time.time - _startScrollTime) >= ScrollDuration) || (UnityEngine.Mathf.Abs(_targetScrollX - _overall.position.x) < ScrollEndTolerance))
			{
				x3 = _targetScrollX;
				position_2 = _overall.position;
				position_2.x = x3;
				_overall.position = position_2;
				_isScrolling = false;
				_startScrollTime = 0;
			}
		}
		if ((UnityEngine.Input.touchCount != 0))
		{
			// Only the most recent touch drives the scroller.
			touch = UnityEngine.Input.GetTouch(UnityEngine.Input.touchCount - 1);
			vector2_ = TutorialManager.GetValidTouchPosition();
			// Pixels are mapped to aspect-based units with the origin at the screen centre. A
			// pixel at Screen.width / 2 gives x = 0.
			x = vector2_.x / UnityEngine.Screen.width * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect() / 2;
			y = vector2_.y / UnityEngine.Screen.height * GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect() / 2;
			// Leaving the window ends a drag exactly like lifting the finger.
			if (((x > _windowRightX) || (x < _windowLeftX) || (y > _windowTopY) || (y < _windowBottomY)))
			{
				if (_isMoving)
				{
					_isMoving = false;
					align_.SnapToWindow();
				}
				_touchPointStartPosition = NoTouchPoint;
			}
			else
			{
				_touchPointCurrentPosition = new UnityEngine.Vector2(x, y);
				// Began records a start point only when no drag is active and no start is stored
				// yet.
				if (touch.phase == UnityEngine.TouchPhase.Began)
				{
					if (!_isMoving)
					{
						if (_touchPointStartPosition == NoTouchPoint)
						{
							_touchPointStartPosition = _touchPointCurrentPosition;
						}
					}
				}
				else if ((touch.phase == UnityEngine.TouchPhase.Moved) || (touch.phase == UnityEngine.TouchPhase.Stationary))
				{
					// The drag starts once horizontal travel exceeds SwipeThreshold. Setting the
					// last position here means the first drag frame moves the strip by zero.
					if ((!_isMoving && (_touchPointStartPosition != NoTouchPoint)))
					{
						if ((UnityEngine.Mathf.Abs(_touchPointCurrentPosition.x - _touchPointStartPosition.x) > SwipeThreshold))
						{
							_isMoving = true;
							_touchPointLastPosition = _touchPointCurrentPosition;
						}
					}
				}
				else if ((touch.phase == UnityEngine.TouchPhase.Ended) || (touch.phase == UnityEngine.TouchPhase.Canceled))
				{
					if (_isMoving)
					{
						_isMoving = false;
						align_.SnapToWindow();
					}
					_touchPointStartPosition = NoTouchPoint;
				}
			}
		}
		// The strip follows only the finger's horizontal change since the previous frame; vertical
		// movement is ignored.
		if (_isMoving)
		{
			_touchPointCurrentPosition = new UnityEngine.Vector2(x, y);
			x4 = _overall.position.x + (_touchPointCurrentPosition.x - _touchPointLastPosition.x);
			position_4 = _overall.position;
			position_4.x = x4;
			_overall.position = position_4;
			_touchPointLastPosition = _touchPointCurrentPosition;
			// Keeps the latest delta for SnapToWindow's fling test.
			_touchDeltaPosition = touch.deltaPosition;
		}
	}

	/// <summary>
	/// A fast final swipe chooses the direction by sign: a finger moving right, giving a positive
	/// delta, goes to the previous page. Otherwise the strip snaps to whichever page's resting x is
	/// nearest, using half a usable page width as the boundary.
	/// </summary>
	private void SnapToWindow()
	{
		AlignScrollerBase align_ = this;
		if ((UnityEngine.Mathf.Abs(_touchDeltaPosition.x) > FlingThreshold))
		{
			if ((_touchDeltaPosition.x > 0))
			{
				align_.ScrollToPreviousWindow();
			}
			else
			{
				align_.ScrollToNextWindow();
			}
		}
		else
		{
			// This is the resting x of the current page. For example, left 0, edge 5, page 2, 3
			// elements of 30 gives 5 - 90 = -85.
			float num = _windowLeftX + _edge - (_currentWindow - 1) * _elementNumPerWindow * _elementWidth;
			if ((_overall.position.x < num - (_windowWidth - _edge * 2) / 2))
			{
				align_.ScrollToNextWindow();
			}
			else if ((_overall.position.x > num + (_windowWidth - _edge * 2) / 2))
			{
				align_.ScrollToPreviousWindow();
			}
			else
			{
				align_.ScrollToCurrentWindow();
			}
		}
	}

	private void ScrollToPreviousWindow()
	{
		_isScrolling = true;
		_startScrollTime = UnityEngine.Time.time;
		// The page is clamped at 1, but a scroll still starts, so a drag past the first page
		// springs back.
		if (_currentWindow > 1)
		{
			_currentWindow--;
		}
		_targetScrollX = _windowLeftX + _edge - (_currentWindow - 1) * _elementNumPerWindow * _elementWidth;
	}

	private void ScrollToNextWindow()
	{
		_isScrolling = true;
		_startScrollTime = UnityEngine.Time.time;
		if (_currentWindow < _windowNum)
		{
			_currentWindow++;
		}
		// This matches the formula in ScrollToPreviousWindow, because the window width minus two
		// edges equals one page. With right 100, edge 5, page 2 and a page of 90, it gives 95 -
		// 180 = -85.
		_targetScrollX = _windowRightX - _edge - _currentWindow * _elementNumPerWindow * _elementWidth;
	}

	private void ScrollToCurrentWindow()
	{
		_isScrolling = true;
		_startScrollTime = UnityEngine.Time.time;
		// The target uses the same resting-x formula, so an undecided drag returns to the current
		// page.
		_targetScrollX = _windowRightX - _edge - _currentWindow * _elementNumPerWindow * _elementWidth;
	}

	public virtual  bool IsBusy()
	{
		return _isScrolling || _isMoving;
	}

	/// <summary>
	/// Uses the same coordinate mapping as ProcessFrame, with inclusive bounds, so it is true
	/// exactly when ProcessFrame would treat the touch as inside.
	/// </summary>
	public virtual  bool IsTouchingWindow()
	{
		if (UnityEngine.Input.touchCount != 0)
		{
			UnityEngine.Vector2 vector = TutorialManager.GetValidTouchPosition();
			float x = vector.x / UnityEngine.Screen.width * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect() / 2;
			float y = vector.y / UnityEngine.Screen.height * GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect() / 2;
			if (((x <= _windowRightX) && (x >= _windowLeftX) && (y <= _windowTopY) && (y >= _windowBottomY)))
			{
				return true;
			}
		}
		return false;
	}

	public virtual  int GetCurrentWindow()
	{
		return _currentWindow;
	}

	/// <summary>
	/// Jumps straight to the page with no scroll and no clamping against the page count.
	/// </summary>
	public virtual  void SetCurrentWindow(int window)
	{
		_currentWindow = window;
		float x = _windowRightX - _edge - _currentWindow * _elementNumPerWindow * _elementWidth;
		UnityEngine.Vector3 position_ = _overall.position;
		position_.x = x;
		_overall.position = position_;
	}

	/// <summary>
	/// When the flag is set, draws the window rectangle's four sides in green at z = 0.
	/// </summary>
	public virtual  void DrawWindowGizmos()
	{
		if (GlobalVars.IsSignatureLogEnabled)
		{
			UnityEngine.Gizmos.color = UnityEngine.Color.green;
			UnityEngine.Gizmos.DrawLine(new UnityEngine.Vector3(_windowLeftX, _windowTopY, (float)0), new UnityEngine.Vector3(_windowLeftX, _windowBottomY, (float)0));
			UnityEngine.Gizmos.DrawLine(new UnityEngine.Vector3(_windowRightX, _windowTopY, (float)0), new UnityEngine.Vector3(_windowRightX, _windowBottomY, (float)0));
			UnityEngine.Gizmos.DrawLine(new UnityEngine.Vector3(_windowLeftX, _windowTopY, (float)0), new UnityEngine.Vector3(_windowRightX, _windowTopY, (float)0));
			UnityEngine.Gizmos.DrawLine(new UnityEngine.Vector3(_windowLeftX, _windowBottomY, (float)0), new UnityEngine.Vector3(_windowRightX, _windowBottomY, (float)0));
		}
	}
}
