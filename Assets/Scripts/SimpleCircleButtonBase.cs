/*
 * Base for a round touch button shown as an up frame and a down frame, swapped by zeroing one's
 * scale. ProcessTouches, called each frame, tests every touch against the radius around a centre
 * fixed at construction and calls OnPressed, OnReleased or OnCancelled. Subclasses must override
 * all three, since the base versions throw. _fingerId holds the finger pressing the button, or -1.
 */
using System;
using UnityEngine;

[Serializable]
public class SimpleCircleButtonBase
{
	protected Transform _buttonUp;
	
	protected Transform _buttonDown;
	
	protected Vector2 _buttonCenter;
	
	protected int _buttonRadius;
	
	protected bool _isDown;
	
	protected int _fingerId;
	
	protected Vector3 _originalScale;

	public SimpleCircleButtonBase(Transform buttonUp, Transform buttonDown, int radius) {
		_buttonUp = buttonUp;
		_buttonDown = buttonDown;
		_originalScale = _buttonUp.localScale;
		_buttonDown.localScale = Vector3.zero;
		// The centred up-frame position becomes bottom-left units, with the x half-width divided
		// by the screen scale to match the touch mapping in ProcessTouches.
		_buttonCenter = new Vector2(_buttonUp.position.x + GlobalVars.GetScreenWidthForAspect() / 2 / GlobalVars.ComputeScreenScale(), _buttonUp.position.y + GlobalVars.GetScreenHeightForAspect() / 2);
		_buttonRadius = radius;
		_isDown = false;
		_fingerId = -1;
	}

    public virtual void ProcessTouches() {
        int touchCount = Input.touchCount;
        for (int index = 0; index < touchCount; index++) {
            Touch touch = Input.GetTouch(index);
            // With aspect width 960 and scale 1.2, a touch at mid-screen maps to x 400, the same
            // as the centre of a button at x 0, which is 960/2/1.2.
            float touchX = touch.position.x / Screen.width * (GlobalVars.GetScreenWidthForAspect() / GlobalVars.ComputeScreenScale());
            float normalizedY = touch.position.y / Screen.height;
            int screenHeight = GlobalVars.GetScreenHeightForAspect();
            Vector2 touchPoint = new Vector2(touchX, normalizedY * screenHeight);
            float distance = Vector2.Distance(touchPoint, _buttonCenter);
            if (!(distance >= _buttonRadius))
            {
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    _fingerId = -1;
                    ShowReleasedVisual();
                    // A release inside the circle fires OnReleased even for a finger that never
                    // pressed here.
                    if (touch.phase == TouchPhase.Ended) OnReleased(); else OnCancelled();
                }
                else if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                {
                    ShowPressedVisual();
                    // OnPressed fires once per finger; later frames only refresh the pressed
                    // visual.
                    if (_fingerId != touch.fingerId)
                    {
                        _fingerId = touch.fingerId;
                        OnPressed();
                    }
                }
                else throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
            }
            else if (_fingerId == touch.fingerId)
            {
                // The pressing finger sliding out of the circle cancels the press.
                _fingerId = -1;
                ShowReleasedVisual();
                OnCancelled();
            }
        }
    }

    public virtual void OnPressed() { throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION); }

    public virtual void OnReleased() { throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION); }

    public virtual void OnCancelled() { throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION); }

	protected virtual void ShowPressedVisual() {
		_buttonDown.localScale = _originalScale;
		_buttonUp.localScale = Vector3.zero;
	}

	protected virtual void ShowReleasedVisual() {
		_buttonUp.localScale = _originalScale;
		_buttonDown.localScale = Vector3.zero;
	}
}
