/*
 * Base for a rectangular touch button with up and down frames, click throttling and long press.
 * ProcessInput, run each frame, refreshes screen-fraction bounds from the up frame's position,
 * reads the newest touch and drives OnPress, OnRelease, OnClick and the long-press path.
 * Subclasses must override OnClick, and OnLongPress when a long-press callback is set, since the
 * base versions throw. Touch positions come from TutorialManager unless IgnoreTutorialRange is
 * called.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class SimpleRectButtonBase
{
	/// <summary>
	/// Clicks closer together than this many seconds are dropped; _throttleTimer starts at this
	/// value, so the first click passes.
	/// </summary>
	private static float ClickThrottleInterval = 0.3f;

	protected Transform _buttonUp;
	
	protected Transform _buttonDown;
	
	/// <summary>
	/// Bounds are screen fractions from the bottom-left, 0 to 1, refilled by UpdateBounds.
	/// </summary>
	protected float _top;
	
	protected float _bottom;
	
	protected float _left;
	
	protected float _right;
	
	protected float _width;
	
	protected float _height;
	
	protected bool _isDown;
	
	protected bool _isActive;
	
	protected bool _isInRange;
	
	protected Vector3 _originalScale;
	
	protected bool _ignoreTutorialRange;

	protected DateTime _pressStartTime;
	
	protected float _longPressActiveTime;

	/// <summary>
	/// Only tested against null, to choose OnLongPress over OnClick.
	/// </summary>
	protected ICallable _longPressCallback;
	
	protected float _throttleTimer;

	public SimpleRectButtonBase(Transform buttonUp, Transform buttonDown, int width, int height) {
		_width = width;
		_height = height;
		_isDown = false;
		_isActive = true;
		_isInRange = false;
		_ignoreTutorialRange = false;
		_pressStartTime = DateTime.Now;
		_longPressActiveTime = 0.5f;
		_longPressCallback = null;
		_throttleTimer = ClickThrottleInterval;
		SetButtons(buttonUp, buttonDown);
	}

	/// <summary>
	/// If either frame is null, the original scale is zero and the bounds collapse to a point at
	/// the bottom-left corner.
	/// </summary>
	public virtual void SetButtons(Transform buttonUp, Transform buttonDown) {
        _buttonUp = buttonUp;
        _buttonDown = buttonDown;
        if (_buttonUp != null) if (_buttonDown != null) {
            _originalScale = _buttonUp.localScale;
            ShowReleasedVisual();
        } else
        {
            _originalScale = Vector3.zero;
        }
        else
        {
            _originalScale = Vector3.zero;
        }
        UpdateBounds();
	}

	protected virtual void UpdateBounds() {
		if (_buttonUp != null) if (_buttonDown != null) {
			// Half the aspect size moves the centred position to bottom-left units: aspect height
			// 640, y 100 and height 80 give top (320+140)/640 ≈ 0.72.
			_top = (GlobalVars.GetScreenHeightForAspect() / 2 + (_buttonUp.position.y + _height / 2)) / GlobalVars.GetScreenHeightForAspect();
			_bottom = (GlobalVars.GetScreenHeightForAspect() / 2 + (_buttonUp.position.y - _height / 2)) / GlobalVars.GetScreenHeightForAspect();
			_left = (GlobalVars.GetScreenWidthForAspect() / 2 + (_buttonUp.position.x - _width / 2)) / GlobalVars.GetScreenWidthForAspect();
			_right = (GlobalVars.GetScreenWidthForAspect() / 2 + (_buttonUp.position.x + _width / 2)) / GlobalVars.GetScreenWidthForAspect();
			// The x edges are then scaled about the centre: with scale 0.8 a left of 0.25 becomes
			// 0.3.
			_left = (_left - 0.5f) * GlobalVars.ComputeScreenScale() + 0.5f;
			_right = (_right - 0.5f) * GlobalVars.ComputeScreenScale() + 0.5f;
			return ;
		}
		_top = 0;
		_bottom = 0;
		_left = 0;
		_right = 0;
	}

	public virtual bool IsTouched() { return IsTouched(0, 0, 0, 0); }

	/// <summary>
	/// Each offset is subtracted from its edge, so positive left and bottom offsets widen the area
	/// while right and top ones shrink it. Edges are inclusive, and the touch phase is not checked.
	/// </summary>
	public virtual bool IsTouched(float leftOffset, float rightOffset, float bottomOffset, float topOffset) {
		if (!_isActive) return false;
		if (Input.touchCount == 0) return false;
		Vector2 position = !_ignoreTutorialRange ? TutorialManager.GetValidTouchPosition() : Input.GetTouch(Input.touchCount - 1).position;
		float x = position.x / Screen.width;
		float y = position.y / Screen.height;
		return !(x > _right - rightOffset) && !(x < _left - leftOffset) && !(y > _top - topOffset) && !(y < _bottom - bottomOffset);
	}

	public virtual void DrawGizmos() {
		if (_isActive) if (_buttonUp != null) {
		Gizmos.color = Color.blue;
		Gizmos.DrawWireCube(_buttonUp.position, new Vector3((_right - _left) * GlobalVars.GetScreenWidthForAspect(), (_top - _bottom) * GlobalVars.GetScreenHeightForAspect(), 1));
		}
	}

	public virtual void ProcessInput() {
		if (!_isActive) return ;
        UpdateBounds();
        _throttleTimer += Time.deltaTime;
		if (Input.touchCount != 0) {
		    Touch touch = Input.GetTouch(Input.touchCount - 1);
		    Vector2 position = !_ignoreTutorialRange ? TutorialManager.GetValidTouchPosition() : Input.GetTouch(Input.touchCount - 1).position;
		    float x = position.x / Screen.width;
		    float y = position.y / Screen.height;
			bool inRange = !(x > _right);
			if (inRange) {
				inRange = !(x < _left);
			}
			if (inRange) {
				inRange = !(y > _top);
			}
			if (inRange) {
				inRange = !(y < _bottom);
			}
            if (inRange) {
                _isInRange = true;
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
					ShowReleasedVisual();
                    // A click needs the press to have begun here and the release to be Ended;
                    // Canceled only restores the up frame and leaves _isDown set.
                    if (_isDown) if (touch.phase == TouchPhase.Ended) {
					OnRelease();
                        // Within 0.3 s of the last click, the release still calls OnRelease and
                        // clears _isDown, but no sound or click follows.
                        if (!(_throttleTimer <= ClickThrottleInterval))
                        {
                            PlayClickSound();
                            OnClick();
                            _throttleTimer = 0;
                        }
                        _isDown = false;
                        // Only buttons using the tutorial range notify TutorialManager after a
                        // release or long press.
                        if (!_ignoreTutorialRange) TutorialManager.EnableClipIfStepTriggered();
                    }
                }
                else if (touch.phase == TouchPhase.Began) {
                    if (!_isDown) {
                        OnPress();
                        ShowPressedVisual();
                        _isDown = true;
                        _pressStartTime = DateTime.Now;
                    }
                }
                else {
                    // On Moved or Stationary, a press held past _longPressActiveTime (0.5 s by
                    // default) ends as a long press. A press at 0 s still held at 0.6 s gives
                    // OnRelease then HandleLongPress, and the later release finds _isDown false
                    // and does not click.
                    TimeSpan pressDuration = System.DateTime.Now - _pressStartTime;
                    if (_isDown && !(pressDuration.TotalSeconds <= _longPressActiveTime)) {
                        OnRelease();
                        HandleLongPress();
                        _isDown = false;
                        if (!_ignoreTutorialRange) TutorialManager.EnableClipIfStepTriggered();
                    }
                }
            }
            else {
                // Outside the bounds the press is dropped, and OnRelease runs on each such frame
                // whether or not the button was down.
                OnRelease();
                ShowReleasedVisual();
                _isDown = false;
                _isInRange = false;
                }
        }
        else {
            // With no touch, the press is dropped without OnRelease.
            ShowReleasedVisual();
            _isDown = false;
        }
    }

	public virtual void OnClick() { throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION); }

	/// <summary>
	/// Played just before OnClick: the shared UI click, when the main menu tab is there.
	/// </summary>
	public virtual void PlayClickSound() {
		if (GameObject.FindWithTag("MainMenuTab") != null)
			((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
	}

	/// <summary>
	/// Plain look: the up frame drawn with the transparent unlit shader.
	/// </summary>
	public virtual void ApplyTransparentShader() {
		if (_buttonUp != null)
			((MeshRenderer)_buttonUp.GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find("Unlit/Transparent");
	}

	/// <summary>
	/// Tinted look: the up frame drawn with the colour-effect shader and a dark grey emission.
	/// </summary>
	public virtual void ApplyHighlightShader() {
		if (_buttonUp != null) {
			Material material = ((MeshRenderer)_buttonUp.GetComponent(typeof(MeshRenderer))).material;
			material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
			material.SetColor("_Emission", new Color(0.19607843f, 0.19607843f, 0.19607843f, 0));
		}
	}

    private void HandleLongPress() {
        // With no callback, or before the tutorial is completed, a long press becomes a plain
        // OnClick, without the throttle or the click sound.
        if ((object)_longPressCallback != null && TutorialGeneralLogic.IsTutorialCompleted()) {
            OnLongPress();
            return;
        }
        OnClick();
    }

    protected virtual void OnLongPress() { throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION); }

    public virtual void OnRelease() { }

    public virtual void OnPress() {}

	protected virtual void ShowPressedVisual() {
		if (_buttonUp != null) if (_buttonDown != null) {
		_buttonDown.localScale = _originalScale;
		_buttonUp.localScale = Vector3.zero;
		}
	}

	protected virtual void ShowReleasedVisual() {
		if (_buttonUp != null) if (_buttonDown != null) {
		_buttonUp.localScale = _originalScale;
		_buttonDown.localScale = Vector3.zero;
		}
	}

	public virtual bool IsActive() { return _isActive; }

	public virtual void Activate() { _isActive = true; }

	/// <summary>
	/// Also shows the up frame and drops any press, so a later Activate starts unpressed.
	/// </summary>
	public virtual void Deactivate() {
		_isActive = false;
		ShowReleasedVisual();
        _isDown = false;
    }

	/// <summary>
	/// Stays true after an in-range touch ends, until a touch lands outside the bounds.
	/// </summary>
	public virtual bool IsInRange() { return _isInRange; }

	/// <summary>
	/// Switches hit tests to the raw newest touch and stops TutorialManager notifications.
	/// </summary>
	public virtual void IgnoreTutorialRange() { _ignoreTutorialRange = true; }

	public virtual void SetLongPressCallback(ICallable callback) { _longPressCallback = callback; }
}
