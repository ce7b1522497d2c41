/*
 * Reports touches on a screen rectangle around a transform through two Boo callables, each called
 * with whether the touch was inside and with the listener itself. The bounds are fixed in the
 * constructor, since UpdateBounds is private and called only there, so later moves of the view are
 * not followed. The class is not a MonoBehaviour, so its owner must call ProcessTouch, or Update,
 * each frame to fire the start callback on Began and the end callback on Ended. DrawGizmos
 * outlines the bounds when signature logging is on.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class TouchEventListener
{
	private Transform _touchView;

	private float _top;
	
	private float _bottom;
	
	private float _left;
	
	private float _right;
	
	private float _width;
	
	private float _height;
	
	private ICallable _touchStartCallBack = null;
	
	private ICallable _touchEndCallBack = null;
	
	private bool _ignoreTutorialRange = false;

	public TouchEventListener(Transform touchView, int width, int height, ICallable touchStartCallBack, ICallable touchEndCallBack) {
		_touchView = touchView;
		_width = width;
		_height = height;
		UpdateBounds();
		_touchStartCallBack = touchStartCallBack;
		_touchEndCallBack = touchEndCallBack;
		_ignoreTutorialRange = false;
	}

	private void UpdateBounds() {
		_top = (GlobalVars.GetScreenHeightForAspect() / 2 + (_touchView.position.y + _height / 2)) / GlobalVars.GetScreenHeightForAspect();
		_bottom = (GlobalVars.GetScreenHeightForAspect() / 2 + (_touchView.position.y - _height / 2)) / GlobalVars.GetScreenHeightForAspect();
		// Centred units become screen fractions: with aspect width 960 and scale 1, a view at x 0
		// with width 200 spans 0.396 to 0.604.
		_left = (GlobalVars.GetScreenWidthForAspect() / 2 + (_touchView.position.x - _width / 2)) / GlobalVars.GetScreenWidthForAspect();
		_right = (GlobalVars.GetScreenWidthForAspect() / 2 + (_touchView.position.x + _width / 2)) / GlobalVars.GetScreenWidthForAspect();
		_left = (_left - 0.5f) * GlobalVars.ComputeScreenScale() + 0.5f;
		_right = (_right - 0.5f) * GlobalVars.ComputeScreenScale() + 0.5f;
	}

	public virtual void SetTouchStartCallback(ICallable callBack) { _touchStartCallBack = callBack; }

	public virtual void SetTouchEndCallback(ICallable callBack) { _touchEndCallBack = callBack; }

	public virtual void ProcessTouch() {
		if (Input.touchCount != 0) {
			Touch touch = Input.GetTouch(Input.touchCount - 1);
			// Only the position may come from TutorialManager; the phase always comes from the
			// newest raw touch.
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
			// Edges are inclusive, and the callbacks get the result either way, so outside touches
			// reach them too.
			bool isInside = inRange;
			// Moved, Stationary and Canceled phases fire nothing.
			if (touch.phase == TouchPhase.Began) if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(_touchStartCallBack, null)) {
			_touchStartCallBack.Call(new object[]{isInside, this});
			}
			if (touch.phase == TouchPhase.Ended) if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(_touchEndCallBack, null)) {
			_touchEndCallBack.Call(new object[]{isInside, this});
			}
		}
	}

	public virtual void IgnoreTutorialRange() { _ignoreTutorialRange = true; }

	public virtual void DrawGizmos() {
		if (GlobalVars.IsSignatureLogEnabled) {
        Gizmos.color = Color.red;
		// Undoes the bounds conversion, including the x screen scale, so each line lies in the
		// view's centred units: a left of 0.396 with width 960 draws at x -100.
		Gizmos.DrawLine(new Vector3((_left - 0.5f) * GlobalVars.GetScreenWidthForAspect() / GlobalVars.ComputeScreenScale(), (_bottom - 0.5f) * GlobalVars.GetScreenHeightForAspect(), 0), new Vector3((_right - 0.5f) * GlobalVars.GetScreenWidthForAspect() / GlobalVars.ComputeScreenScale(), (_bottom - 0.5f) * GlobalVars.GetScreenHeightForAspect(), 0));
		Gizmos.DrawLine(new Vector3((_left - 0.5f) * GlobalVars.GetScreenWidthForAspect() / GlobalVars.ComputeScreenScale(), (_top - 0.5f) * GlobalVars.GetScreenHeightForAspect(), 0), new Vector3((_right - 0.5f) * GlobalVars.GetScreenWidthForAspect() / GlobalVars.ComputeScreenScale(), (_top - 0.5f) * GlobalVars.GetScreenHeightForAspect(), 0));
		Gizmos.DrawLine(new Vector3((_left - 0.5f) * GlobalVars.GetScreenWidthForAspect() / GlobalVars.ComputeScreenScale(), (_top - 0.5f) * GlobalVars.GetScreenHeightForAspect(), 0), new Vector3((_left - 0.5f) * GlobalVars.GetScreenWidthForAspect() / GlobalVars.ComputeScreenScale(), (_bottom - 0.5f) * GlobalVars.GetScreenHeightForAspect(), 0));
		Gizmos.DrawLine(new Vector3((_right - 0.5f) * GlobalVars.GetScreenWidthForAspect() / GlobalVars.ComputeScreenScale(), (_top - 0.5f) * GlobalVars.GetScreenHeightForAspect(), 0), new Vector3((_right - 0.5f) * GlobalVars.GetScreenWidthForAspect() / GlobalVars.ComputeScreenScale(), (_bottom - 0.5f) * GlobalVars.GetScreenHeightForAspect(), 0));
		}
	}

	public virtual Transform GetTouchView() { return _touchView; }

	public virtual void Update() { ProcessTouch(); }

	public virtual void DrawTouchEventListenerGizmos() { DrawGizmos(); }
}
