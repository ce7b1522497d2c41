/*
 * A directional stick built on the circle button. ProcessTouches scans the touches: inside the
 * button radius a touch presses the stick and aims it at the finger; in the ring out to farRadius
 * an already-pressed stick keeps following; beyond that, the tracked finger releases it. With no
 * touches at all, the Horizontal and Vertical axes are mapped to eight fixed angles. Subclasses
 * must override OnAngleChanged, which is called after each angle update.
 */
using System;

[System.Serializable]
public class SimpleJoyStickBase : SimpleCircleButtonBase
{
	public SimpleJoyStickBase(UnityEngine.Transform buttonUp,UnityEngine.Transform buttonDown,int btnRadius,int farRadius) : base(buttonUp,buttonDown,btnRadius)
	{
		_currentAngle = 0;
		_farRadius = farRadius;
	}

	private float _currentAngle;

	private int _farRadius;

	public override  void ProcessTouches()
	{
		bool flag = true;
		int touchCount = UnityEngine.Input.touchCount;
		int num = default(int);
		num = 0;
		while (num < touchCount)
		{
			UnityEngine.Touch touch = UnityEngine.Input.GetTouch(num);
			// Touch coordinates are scaled to aspect-based units measured from the bottom-left
			// corner, then compared with _buttonCenter.
			float x = touch.position.x / UnityEngine.Screen.width * GlobalVars.GetScreenWidthForAspect();
			float y = touch.position.y;
			int height = UnityEngine.Screen.height;
			UnityEngine.Vector2 vector = new UnityEngine.Vector2(x, y / height * GlobalVars.GetScreenHeightForAspect());
			float num2 = UnityEngine.Vector2.Distance(vector, _buttonCenter);
			if (num2 < _buttonRadius)
			{
				if ((touch.phase == UnityEngine.TouchPhase.Began) || (touch.phase == UnityEngine.TouchPhase.Moved) || (touch.phase == UnityEngine.TouchPhase.Stationary))
				{
					ShowPressedVisual();
					SetAngleFromPoint(vector);
					_fingerId = touch.fingerId;
					_isDown = true;
					OnAngleChanged();
					// The first touch that aims the stick ends the scan, so later touches are
					// ignored this frame.
					break;
				}
				if ((touch.phase == UnityEngine.TouchPhase.Ended) || (touch.phase == UnityEngine.TouchPhase.Canceled))
				{
					ShowReleasedVisual();
					_fingerId = -1;
					if (_isDown)
					{
						_isDown = false;
					}
				}
				else
				{
					throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
				}
			}
			else if (num2 < _farRadius)
			{
				// A touch that begins in the outer ring does nothing, so the stick can only be
				// grabbed inside the button.
				if (touch.phase == UnityEngine.TouchPhase.Began)
				{
				}
				else if ((touch.phase == UnityEngine.TouchPhase.Moved) || (touch.phase == UnityEngine.TouchPhase.Stationary))
				{
					if (_isDown)
					{
						SetAngleFromPoint(vector);
						_fingerId = touch.fingerId;
						OnAngleChanged();
						break;
					}
				}
				else if ((touch.phase == UnityEngine.TouchPhase.Ended) || (touch.phase == UnityEngine.TouchPhase.Canceled))
				{
					ShowReleasedVisual();
					_fingerId = -1;
					if (_isDown)
					{
						_isDown = false;
					}
				}
				else
				{
					throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
				}
			}
			else if (_fingerId == touch.fingerId)
			{
				ShowReleasedVisual();
				_fingerId = -1;
				_isDown = false;
			}
			num++;
		}
		// Any touch on screen turns off the keyboard/axis fallback for this frame.
		if (touchCount > 0)
		{
			flag = false;
		}
		if (!flag)
		{
			return;
		}
		float num3 = UnityEngine.Input.GetAxisRaw("Horizontal");
		float num4 = UnityEngine.Input.GetAxisRaw("Vertical");
		if (((num3 == 0) && (num4 == 0)))
		{
			ShowReleasedVisual();
			return;
		}
		// The angles follow SetAngleFromPoint's convention: up 0, right -90, down -180, left -270.
		// Diagonals fall between these, so -225 points down-left.
		if ((num3 > 0) && (num4 > 0))
		{
			_currentAngle = -45;
		}
		else if ((num3 > 0) && (num4 < 0))
		{
			_currentAngle = -135;
		}
		else if ((num3 > 0) && (num4 == 0))
		{
			_currentAngle = -90;
		}
		else if ((num3 < 0) && (num4 > 0))
		{
			_currentAngle = 45;
		}
		else if ((num3 < 0) && (num4 < 0))
		{
			_currentAngle = -225;
		}
		else if ((num3 < 0) && (num4 == 0))
		{
			_currentAngle = -270;
		}
		else if ((num3 == 0) && (num4 > 0))
		{
			_currentAngle = 0;
		}
		else if ((num3 == 0) && (num4 < 0))
		{
			_currentAngle = -180;
		}
		ShowPressedVisual();
		float z = _currentAngle;
		UnityEngine.Vector3 localEulerAngles = _buttonUp.localEulerAngles;
		localEulerAngles.z = z;
		_buttonUp.localEulerAngles = localEulerAngles;
		float z4 = _currentAngle;
		UnityEngine.Vector3 localEulerAngles4 = _buttonDown.localEulerAngles;
		localEulerAngles4.z = z4;
		_buttonDown.localEulerAngles = localEulerAngles4;
		OnAngleChanged();
	}

	protected virtual  void OnAngleChanged()
	{
		throw new System.Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}

	/// <summary>
	/// Adding 90 undoes the offset, giving usual math degrees: right 0, up 90.
	/// </summary>
	protected virtual  float GetDisplayAngle()
	{
		return _currentAngle + 90;
	}

	protected virtual  void SetAngleFromPoint(UnityEngine.Vector2 point)
	{
		UnityEngine.Vector2 vector = point - _buttonCenter;
		vector = vector.normalized;
		// 57.29578 converts radians to degrees, and 90 is subtracted so straight up becomes 0. For
		// a point directly right of the centre, atan2 gives 0, so the angle is -90.
		_currentAngle = UnityEngine.Mathf.Atan2(vector.y, vector.x) * 57.29578f - 90;
		float z = _currentAngle;
		UnityEngine.Vector3 localEulerAngles = _buttonUp.localEulerAngles;
		localEulerAngles.z = z;
		_buttonUp.localEulerAngles = localEulerAngles;
		float z4 = _currentAngle;
		UnityEngine.Vector3 localEulerAngles4 = _buttonDown.localEulerAngles;
		localEulerAngles4.z = z4;
		_buttonDown.localEulerAngles = localEulerAngles4;
	}

	/// <summary>
	/// The press, release and cancel callbacks are deliberately empty; the stick reports through
	/// OnAngleChanged instead.
	/// </summary>
	public override  void OnPressed()
	{
	}

	public override  void OnReleased()
	{
	}

	public override  void OnCancelled()
	{
	}
}
