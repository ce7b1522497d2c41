/*
 * Shows a popup panel of touch buttons. Each button runs a callback when it is tapped and then
 * closes the panel. MonoSortPanel places itself relative to the "SortButton" object and keeps a
 * list of SortPanelButton entries added through AddSortPanelButton. Every frame it lets each
 * button test the newest touch, and it draws each button's hit rectangle as gizmos. A button fires
 * only when a touch begins inside its rectangle and ends there without leaving it. Firing runs the
 * callback and then destroys the panel found by the "SortPanel" tag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class SortPanelButton
{
	protected Transform _transform;
	
	/// <summary>
	/// _top, _bottom, _left and _right are fractions of the screen, from 0 at the bottom or left to
	/// 1 at the top or right, so they can be compared with the normalised touch position.
	/// </summary>
	protected float _top;
	
	protected float _bottom;
	
	protected float _left;
	
	protected float _right;
	
	protected float _width;
	
	protected float _height;
	
	/// <summary>
	/// True only from a Began touch inside the rectangle until that touch ends or leaves the
	/// rectangle.
	/// </summary>
	protected bool _isDown;
	
	private Boo.Lang.ICallable _callBack;
	
	public SortPanelButton(Transform trans, int width, int height, Boo.Lang.ICallable callback)
	{
		_transform = trans;
		_width = width;
		_height = height;
		_callBack = callback;
		_isDown = false;
		RecalculateBounds();
	}
	
	/// <summary>
	/// Converts the centre-origin position and size to screen fractions; for a height of 640, y of
	/// 100 and a button height of 42, top is (320 + 121) / 640, about 0.689.
	/// </summary>
	protected virtual void RecalculateBounds()
	{
		_top = (GlobalVars.GetScreenHeightForAspect() / 2 + (_transform.position.y + _height / 2)) / GlobalVars.GetScreenHeightForAspect();
		_bottom = (GlobalVars.GetScreenHeightForAspect() / 2 + (_transform.position.y - _height / 2)) / GlobalVars.GetScreenHeightForAspect();
		_left = (GlobalVars.GetScreenWidthForAspect() / 2 + (_transform.position.x - _width / 2)) / GlobalVars.GetScreenWidthForAspect();
		_right = (GlobalVars.GetScreenWidthForAspect() / 2 + (_transform.position.x + _width / 2)) / GlobalVars.GetScreenWidthForAspect();
	}
	
	public virtual void DrawBoundsGizmo()
	{
		// The outline is drawn only while this flag is set.
		if (!GlobalVars.IsSignatureLogEnabled)
		{
			return;
		}
		Gizmos.color = Color.red;
		// Turns the fractions back into centre-origin units and draws the top, bottom, left and
		// right edges.
		Gizmos.DrawLine(new Vector3(_left * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect() / 2, _top * GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect() / 2, 0f), new Vector3(_right * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect() / 2, _top * GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect() / 2, 0f));
		Gizmos.DrawLine(new Vector3(_left * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect() / 2, _bottom * GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect() / 2, 0f), new Vector3(_right * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect() / 2, _bottom * GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect() / 2, 0f));
		Gizmos.DrawLine(new Vector3(_left * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect() / 2, _top * GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect() / 2, 0f), new Vector3(_left * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect() / 2, _bottom * GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect() / 2, 0f));
		Gizmos.DrawLine(new Vector3(_right * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect() / 2, _top * GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect() / 2, 0f), new Vector3(_right * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect() / 2, _bottom * GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect() / 2, 0f));
	}
	
	public virtual void HandleTouchInput()
	{
		// Bounds are recomputed on every call, so the rectangle follows a moved transform.
		RecalculateBounds();
		if (Input.touchCount == 0)
		{
			_isDown = false;
		}
		else
		{
			// Only the most recent touch is considered.
			Touch touch = Input.GetTouch(Input.touchCount - 1);
			Vector2 vector2 = TutorialManager.GetValidTouchPosition();
			// Dividing by the pixel size gives the same 0 to 1 fractions as the bounds.
			float single = vector2.x / Screen.width;
			float single1 = vector2.y / Screen.height;
			// Leaving the rectangle clears the press, so a finger dragged out and back in cannot
			// fire the button.
			if (single > _right || single < _left || single1 > _top || single1 < _bottom)
			{
				_isDown = false;
			}
			else if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
			{
				if (_isDown)
				{
					return;
				}
				// A press registers only on the frame the touch begins, not when a held finger
				// slides in.
				if (touch.phase != TouchPhase.Began)
				{
					return;
				}
				_isDown = true;
			}
			else if (_isDown & touch.phase == TouchPhase.Ended)
			{
				// Fires only on Ended; a Canceled touch does not call Activate.
				Activate();
				_isDown = false;
			}
		}
	}
	
	public virtual void Activate()
	{
		if (_callBack != null)
		{
			object obj = _callBack.Call(new object[0]);
		}
		// After the callback runs, the tagged panel is destroyed, so any selection closes the
		// menu.
		if (GameObject.FindWithTag("SortPanel"))
		{
			((MonoSortPanel)((MonoSortPanel)GameObject.FindWithTag("SortPanel").GetComponent(typeof(MonoSortPanel)))).Destroy();
		}
	}
}

[Serializable]
public class MonoSortPanel : MonoBehaviour
{
	/// <summary>
	/// Every button gets this hit size, in the same units as the positions.
	/// </summary>
	static int ButtonWidth = 80;
	static int ButtonHeight = 42;
	
	private List<SortPanelButton> _sortButtons;
	
	public virtual void Awake()
	{
		_sortButtons = new List<SortPanelButton>();
		// If no "SortButton" object exists, the panel keeps its current position.
		GameObject localSortButton = GameObject.Find("SortButton");
		if (localSortButton != null)
		{
			// Places the panel 200 units to the right of and 30 units below the sort button.
			transform.position = new Vector3(localSortButton.transform.position.x + 200, localSortButton.transform.position.y - 30, localSortButton.transform.position.z);
		}
	}
	
	public virtual void Update()
	{
		// Unity defers object destruction to the end of the frame, so buttons later in the list
		// are still tested in the frame in which one fires.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(_sortButtons);
		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			if (!(obj is SortPanelButton))
			{
				obj = RuntimeServices.Coerce(obj, typeof(SortPanelButton));
			}
			SortPanelButton objAsSortPanelButton = (SortPanelButton)obj;
			objAsSortPanelButton.HandleTouchInput();
			UnityRuntimeServices.Update(enumerator, objAsSortPanelButton);
		}
	}
	
	public virtual void OnDrawGizmos()
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(_sortButtons);
		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			if (!(obj is SortPanelButton))
			{
				obj = RuntimeServices.Coerce(obj, typeof(SortPanelButton));
			}
			SortPanelButton objAsSortPanelButton = (SortPanelButton)obj;
			objAsSortPanelButton.DrawBoundsGizmo();
			UnityRuntimeServices.Update(enumerator, objAsSortPanelButton);
		}
	}
	
	/// <summary>
	/// A public wrapper that lets SortPanelButton.Activate close the panel.
	/// </summary>
	public virtual void Destroy()
	{
		Destroy(gameObject);
	}
	
	/// <summary>
	/// The callback may be null; the button then only closes the panel.
	/// </summary>
	public virtual void AddSortPanelButton(Transform button, Boo.Lang.ICallable callback)
	{
		_sortButtons.Add(new SortPanelButton(button, ButtonWidth, ButtonHeight, callback));
	}
}
