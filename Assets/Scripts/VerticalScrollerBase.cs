/*
 * Scrolls a parent transform vertically by touch drag, then eases it to a clamped resting position
 * once the drag ends. UpdateScroll is meant to be called every frame: it turns the newest touch
 * into centred screen units and starts a drag once the finger travels past a threshold. While
 * dragging, it moves the parent by the finger's vertical delta; after release, it eases toward a
 * target chosen by _getTargetScrollPos. The frame methods stack IPlayerRef items under the parent
 * at local y = -index * GetId() and keep _overallHeight, which both clamping routines use for the
 * scroll bounds.
 */
using UnityEngine;
using System.Collections.Generic;
using Combat;

using ICallable = Boo.Lang.ICallable;

[System.Serializable]
public class VerticalScrollerBase
{
	/// <summary>
	/// World y of the parent at rest; the constructor places it here, and it is the lowest y that
	/// clamping allows.
	/// </summary>
	protected int _topY;
	
	/// <summary>
	/// Bounds of the touch-sensitive rectangle, in the same centred units that UpdateScroll
	/// computes from screen pixels.
	/// </summary>
	protected int _activeLeftX; 
	protected int _activeRightX;
	protected int _activeTopY;
	protected int _activeBottomY;
	
	/// <summary>
	/// Total stacked height of the frames, used only to clamp how far the parent may scroll upward.
	/// </summary>
	protected int _overallHeight;
	
	protected List<IPlayerRef> _frameList;
	
	protected Transform _parentTransform;
	
	protected Vector2 _touchPointCurrentPosition;
	protected Vector2 _touchPointLastPosition;
	protected Vector2 _touchPointStartPosition;
	/// <summary>
	/// Last per-frame finger delta while dragging; after release, _getTargetScrollPos replaces it
	/// with the distance to the target divided by ScrollSpeedMultiplier, which becomes the starting
	/// step of the ease.
	/// </summary>
	protected Vector2 _touchPointInc;
	
	protected bool _isMoving = false;
	protected bool _isScrolling = false;
	
	protected Vector2 _targetScrollPos;
	protected float _scrollDistance;
	
	/// <summary>
	/// Finger id of the touch being tracked; -1 matches no real touch, so the first touch always
	/// counts as new.
	/// </summary>
	protected int _fingerId = -1;
	
	protected float _moveRatio;

	[System.NonSerialized]
	protected static Vector2 NoTouchPoint = new Vector2(-99999999, -99999999);
	[System.NonSerialized]
	protected static float TouchMoveThreshold = 20;
	
	[System.NonSerialized]
	protected static float ScrollSpeedMultiplier = 10f;
	[System.NonSerialized]
	protected static float ScrollStopThreshold = 1f; //px
	
	protected bool _inRange = false;
	
	protected ICallable _onStartMoving = null;
	protected ICallable _onEndMoving = null;	
	
	public VerticalScrollerBase (
		Transform parentTransform,
		int topY,
		int activeLeftX, int activeRightX, int activeTopY, int activeBottomY,
		float moveRatio,
		ICallable onStartMoving,
		ICallable onEndMoving)
		: this(
			parentTransform,
			topY, 
			activeLeftX, activeRightX, activeTopY, activeBottomY,
			moveRatio)
	{
		this._onStartMoving = onStartMoving;
		this._onEndMoving = onEndMoving;
	}
	
	public VerticalScrollerBase (
		Transform parentTransform,
		int topY,
		int activeLeftX, int activeRightX, int activeTopY, int activeBottomY,
		float moveRatio)
	{	
		this._parentTransform = parentTransform;
		this._topY = topY;
		
		this._activeLeftX = activeLeftX;
		this._activeRightX = activeRightX;
		this._activeTopY = activeTopY;
		this._activeBottomY = activeBottomY;
		
		this._frameList = new List<IPlayerRef>();
		
		this._parentTransform.position = new Vector3(0, this._topY, 0);
		
		this._touchPointCurrentPosition = NoTouchPoint;
		this._touchPointLastPosition = NoTouchPoint;
		this._touchPointStartPosition = NoTouchPoint;
		
		// Also sets the delta to the sentinel; it is only read after a drag has written a real
		// delta.
		this._touchPointInc = NoTouchPoint;
		
		this._isMoving = false;
		this._isScrolling = false;
		
		// Keeps the target equal to the current position so nothing eases until a drag ends.
		this._targetScrollPos = new Vector2(this._parentTransform.position.x, this._parentTransform.position.y);

		this._fingerId = -1;
		
		this._moveRatio = moveRatio;
		
		this._inRange = false;
	}

	/// <summary>
	/// Runs once per frame in three stages: track the touch, apply any drag delta, then advance any
	/// post-release ease.
	/// </summary>
	public virtual void UpdateScroll ()
	{
		//checking
		float posX = 0;
		float posY = 0;
		
		if(Input.touchCount > 0)
		{
			// Only the newest touch is followed. When its finger id differs from the tracked one,
			// any drag is ended as if released and the start point is cleared, so the new finger
			// must pass the threshold again.
			Touch lastTouch = Input.GetTouch(Input.touchCount-1);
			if(this._fingerId != lastTouch.fingerId)
			{
				this._fingerId = lastTouch.fingerId;
				
				if(this._isMoving)
				{
					this._isMoving = false;
					
					this._getTargetScrollPos();
					
					if(this._onEndMoving != null)
						this._onEndMoving.Call(new object[0]);
				}
				this._touchPointStartPosition = NoTouchPoint;
			}
			
			Vector2 touchPos = TutorialManager.GetValidTouchPosition();
			
			// Converts pixels to units centred on the screen. For example, with a width of 1920
			// pixels and GetScreenWidthForAspect() returning 960, x = 1440 maps to 1440/1920*960 -
			// 480 = 240.
			posX = touchPos.x/Screen.width * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect()/2;
			posY = touchPos.y/Screen.height * GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect()/2;
			
			if(
				posX <= this._activeRightX &&
				posX >= this._activeLeftX &&
				posY <= this._activeTopY &&
				posY >= this._activeBottomY)
			{
				this._inRange = true;
				
				this._touchPointCurrentPosition = new Vector2(posX, posY);

				if(lastTouch.phase == TouchPhase.Began)
				{
					// A new touch inside the area stops any ongoing ease, so tapping halts the
					// scroll.
					this._isScrolling = false;
					if(!this._isMoving)
						if(this._touchPointStartPosition == NoTouchPoint)
							this._touchPointStartPosition = this._touchPointCurrentPosition;
				}
				else if(lastTouch.phase == TouchPhase.Moved || lastTouch.phase == TouchPhase.Stationary)
				{
					// A drag starts only once the finger is more than TouchMoveThreshold units
					// from where it landed, so small taps never scroll. The last position is
					// seeded here, so the first drag frame moves by zero.
					if(!this._isMoving)
						if(
							this._touchPointStartPosition != NoTouchPoint &&
							(Vector2.Distance(this._touchPointCurrentPosition, this._touchPointStartPosition) > TouchMoveThreshold)
							)
						{
							this._isMoving = true;
							
							this._touchPointLastPosition = this._touchPointCurrentPosition;
							if(this._onStartMoving != null)
								this._onStartMoving.Call(new object[0]);
						}
				}
				else if(lastTouch.phase == TouchPhase.Ended || lastTouch.phase == TouchPhase.Canceled)
				{
					if(this._isMoving)
					{
						this._isMoving = false;

						this._getTargetScrollPos();
						
						if(this._onEndMoving != null)
							this._onEndMoving.Call(new object[0]);
					}
					
					this._touchPointStartPosition = NoTouchPoint;
				}
			}
			else
			{
				// Leaving the active area ends the drag and releases it into an ease, just like
				// lifting the finger.
				this._inRange = false;
				
				if(this._isMoving)
				{
					this._isMoving = false;
					
					this._getTargetScrollPos();
					
					if(this._onEndMoving != null)
						this._onEndMoving.Call(new object[0]);
				}
				
				this._touchPointStartPosition = NoTouchPoint;
			}
		}
		
		if(this._isMoving)
		{
			this._touchPointCurrentPosition = new Vector2(posX, posY);
			
			Vector3 movingVector = 
				new Vector3(
					this._parentTransform.position.x,
					this._parentTransform.position.y + (this._touchPointCurrentPosition.y - this._touchPointLastPosition.y) * this._moveRatio,
					this._parentTransform.position.z);
			
			// Only y changes; the finger's horizontal motion is ignored.
			this._parentTransform.position = movingVector;
			
			this._touchPointInc = this._touchPointCurrentPosition - this._touchPointLastPosition;
			this._touchPointLastPosition = this._touchPointCurrentPosition;
		}
		
		if(this._isScrolling)
		{
			Vector2 movingVector = 
				new Vector2(
					this._parentTransform.position.x,
					this._parentTransform.position.y);
			
			float tempDistance = Vector2.Distance(this._targetScrollPos, movingVector);
			
			// The step shrinks as the parent nears the target, because the lerp fraction is the
			// share already covered. Example with moveRatio 1, from 100 to a target of 200: the
			// starting delta is 10 and the distance is 100, so the first step is 10, and at 110
			// the fraction is 0.1, giving a step of 9.
			Vector2 scrollStep = Vector2.Lerp(
				this._touchPointInc,
				new Vector2(0, 0),
				1 - (tempDistance/this._scrollDistance)) * this._moveRatio;
			
			this._parentTransform.position = new Vector3(this._parentTransform.position.x, this._parentTransform.position.y + scrollStep.y, this._parentTransform.position.z);
			
			
			// Once within one pixel (scaled by moveRatio), the parent snaps exactly onto the
			// target and the ease ends.
			if(tempDistance < ScrollStopThreshold * this._moveRatio)
			{
				this._parentTransform.position = new Vector3(this._parentTransform.position.x, this._targetScrollPos.y, this._parentTransform.position.z);
				this._isScrolling = false;
			}
		}
	}
	
	/// <summary>
	/// Projects the release delta forward by ScrollSpeedMultiplier and clamps the result. It then
	/// rewrites the delta and _scrollDistance so that the ease in UpdateScroll starts from a step
	/// of one tenth of the distance.
	/// </summary>
	private void _getTargetScrollPos()
	{
		this._targetScrollPos = 
			new Vector2(
				this._parentTransform.position.x,
				this._parentTransform.position.y + this._touchPointInc.y * ScrollSpeedMultiplier);
		
		float hScreenHeight = this._activeTopY - this._activeBottomY;
		if(this._overallHeight > hScreenHeight)
		{
			// Upper bound: the parent may rise until the bottom of the content reaches the bottom
			// of the active area. For example, with topY 100, height 500 and an area 300 tall, the
			// bound is 300.
			if(this._targetScrollPos.y > this._topY + this._overallHeight - hScreenHeight)
				this._targetScrollPos.y = this._topY + this._overallHeight - hScreenHeight;
		}
		else
		{
			// When the content fits within the area, this bound lies below topY, so the lower
			// clamp that follows pins the target to topY.
			if(this._targetScrollPos.y > this._topY - this._overallHeight)
				this._targetScrollPos.y = this._topY - this._overallHeight;
		}
		
		// Applied last, so topY wins over any upper bound that falls below it.
		if(this._targetScrollPos.y < this._topY)
			this._targetScrollPos.y = this._topY;
		
		this._touchPointInc = this._targetScrollPos - new Vector2(this._parentTransform.position.x, this._parentTransform.position.y);
		this._touchPointInc /= ScrollSpeedMultiplier;
		
		this._scrollDistance = Vector2.Distance(this._targetScrollPos, new Vector2(this._parentTransform.position.x, this._parentTransform.position.y));
		// A zero distance would divide by zero in the lerp fraction, so no ease is started in that
		// case.
		if(this._scrollDistance == 0)
			this._isScrolling = false;
		else
			this._isScrolling = true;
	}
	
	public virtual bool IsBusy ()
	{
		return (this._isScrolling || this._isMoving); //dragging or scrolling
	}
		
	/// <summary>
	/// Does nothing if an item with the same name is already listed. Otherwise it pushes every
	/// existing item down by the new item's GetId() value and places the new one at local (0, 0).
	/// </summary>
	public virtual void InsertFrameAtTop (
		IPlayerRef item)
	{
		for(int tempCntr = 0; tempCntr < this._frameList.Count; ++tempCntr)
			if(item.GetName() == this._frameList[tempCntr].GetName())
				return;
			
		int newItemHeight = item.GetId();
		
		for(int tempCntr = 0; tempCntr < this._frameList.Count; ++tempCntr)
			this._frameList[tempCntr].GetTransform().localPosition = new Vector3(this._frameList[tempCntr].GetTransform().localPosition.x, this._frameList[tempCntr].GetTransform().localPosition.y - newItemHeight,this._frameList[tempCntr].GetTransform().localPosition.z);
		
		item.GetTransform().parent = this._parentTransform;
		
		int newX = 0;
		item.GetTransform().localPosition = new Vector3(newX, item.GetTransform().localPosition.y,item.GetTransform().localPosition.z);
		
		int newY = 0;
		item.GetTransform().localPosition = new Vector3(item.GetTransform().localPosition.x, newY,item.GetTransform().localPosition.z);
		
		this._frameList.Insert(0,item);
		
		// Height is recomputed as count times this item's GetId(), so every item is counted at the
		// new item's size.
		this._overallHeight = this._frameList.Count * item.GetId();
	}
	
	public virtual void AddFrameAtBottom (
		IPlayerRef item)
	{
		for(int tempCntr = 0; tempCntr < this._frameList.Count; ++tempCntr)
			if(item.GetName() == this._frameList[tempCntr].GetName())
				return;

		item.GetTransform().parent = this._parentTransform;
		
		int newX = 0;
		item.GetTransform().localPosition = new Vector3(newX, item.GetTransform().localPosition.y,item.GetTransform().localPosition.z);
		
		// Places the item directly below the others, at -count * GetId(); for example, the third
		// item with GetId() 120 goes to y = -240.
		int newY = -this._frameList.Count * item.GetId();
		item.GetTransform().localPosition = new Vector3(item.GetTransform().localPosition.x, newY,item.GetTransform().localPosition.z);
		
		this._frameList.Add(item);
		
		this._overallHeight = this._frameList.Count * item.GetId();
	}
	
	/// <summary>
	/// Places the item at the slot for index and then moves each later item down by its own
	/// GetId(). Name duplicates are ignored, and the index must lie within 0..Count for
	/// List.Insert.
	/// </summary>
	public virtual void InsertFrame (
		int index,
		IPlayerRef item)
	{
		for(int tempCntr = 0; tempCntr < this._frameList.Count; ++tempCntr)
			if(item.GetName() == this._frameList[tempCntr].GetName())
				return;
			
		item.GetTransform().parent = this._parentTransform;
		
		int newX = 0;
		item.GetTransform().localPosition = new Vector3(newX, item.GetTransform().localPosition.y,item.GetTransform().localPosition.z);
		
		int newY = -index * item.GetId();
		item.GetTransform().localPosition = new Vector3(item.GetTransform().localPosition.x, newY,item.GetTransform().localPosition.z);
		
		this._frameList.Insert(index,item);
		
		for(int tempCntr = index+1; tempCntr < this._frameList.Count; ++tempCntr)
		{
			float shiftedY = this._frameList[tempCntr].GetTransform().localPosition.y - this._frameList[tempCntr].GetId();
			this._frameList[tempCntr].GetTransform().localPosition = new Vector3(this._frameList[tempCntr].GetTransform().localPosition.x, shiftedY,this._frameList[tempCntr].GetTransform().localPosition.z);
		}
		
		this._overallHeight = this._frameList.Count * item.GetId();
	}
	
	public virtual void RemoveFrame (
		string id)
	{
		int tempCntr = 0;
		// After RemoveAt, tempCntr already points at the next item, so the second loop lifts only
		// the items that followed the removed one. If nothing matched, tempCntr equals Count and
		// no item moves.
		for(; tempCntr < this._frameList.Count; ++tempCntr)
			if(id == this._frameList[tempCntr].GetName())
			{
				this._frameList.RemoveAt(tempCntr);
				break;
			}
			
		for(; tempCntr < this._frameList.Count; ++tempCntr)
		{
			float newY = this._frameList[tempCntr].GetTransform().localPosition.y + this._frameList[tempCntr].GetId();
			this._frameList[tempCntr].GetTransform().localPosition = new Vector3(this._frameList[tempCntr].GetTransform().localPosition.x, newY,this._frameList[tempCntr].GetTransform().localPosition.z);
		}
		
		if(this._frameList.Count <= 0)
			this._overallHeight = 0;
		else
			this._overallHeight = this._frameList.Count * this._frameList[0].GetId();
	}
	
	public virtual void AddFrameAtPosition (
		IPlayerRef item,
		Vector3 newPosition)
	{
		for(int tempCntr = 0; tempCntr < this._frameList.Count; ++tempCntr)
			if(item.GetName() == this._frameList[tempCntr].GetName())
				return;
			
		item.GetTransform().parent = this._parentTransform;
		
		float newX = newPosition.x;
		item.GetTransform().localPosition = new Vector3(newX, item.GetTransform().localPosition.y,item.GetTransform().localPosition.z);
		
		// The y is negated, so a positive newPosition.y places the item that far below the top.
		float newY = -newPosition.y;
		item.GetTransform().localPosition = new Vector3(item.GetTransform().localPosition.x, newY,item.GetTransform().localPosition.z);
		
		this._frameList.Add(item);
		
		// Height becomes the bottom edge of this item, regardless of where earlier items sit.
		this._overallHeight = (int)(newPosition.y + item.GetId());
	}
	
	public virtual bool IsInRange ()
	{
		return this._inRange;
	}
	
	public virtual void DrawGizmos ()
	{
		// Draws the topY line in red and the active rectangle in green, but only when
		// GlobalVars.IsSignatureLogEnabled is true.
		if(GlobalVars.IsSignatureLogEnabled)
		{
			Gizmos.color = Color.red;
			Gizmos.DrawLine(new Vector3(-GlobalVars.GetScreenWidthForAspect()/2, this._topY, 0), new Vector3(GlobalVars.GetScreenWidthForAspect()/2, this._topY, 0));
			
			Gizmos.color = Color.green;
			Gizmos.DrawLine(new Vector3(this._activeLeftX, this._activeTopY, 0),   new Vector3(this._activeLeftX, this._activeBottomY, 0));
			Gizmos.DrawLine(new Vector3(this._activeRightX, this._activeTopY, 0),  new Vector3(this._activeRightX, this._activeBottomY, 0));
			Gizmos.DrawLine(new Vector3(this._activeLeftX, this._activeTopY, 0),   new Vector3(this._activeRightX, this._activeTopY, 0));
			Gizmos.DrawLine(new Vector3(this._activeLeftX, this._activeBottomY, 0),new Vector3(this._activeRightX, this._activeBottomY, 0));
		}
	}
	
	public virtual void ClearFrames ()
	{
		// Only the list is emptied; the transforms stay parented and _overallHeight is left
		// unchanged.
		this._frameList.Clear();
	}
	
	public virtual float GetScrollY ()
	{
		return this._parentTransform.position.y;
	}
	
	/// <summary>
	/// Jumps straight to newY after applying the same clamp as _getTargetScrollPos, and returns the
	/// clamped value. The target is synced so that a later ease does not pull the parent back.
	/// </summary>
	public virtual float setPosition (
		float newY)
	{
		float hScreenHeight = this._activeTopY - this._activeBottomY;
		if(this._overallHeight > hScreenHeight)
		{
			if(newY > this._topY + this._overallHeight - hScreenHeight)
				newY = this._topY + this._overallHeight - hScreenHeight;
		}
		else
		{
			if(newY > this._topY - this._overallHeight)
				newY = this._topY - this._overallHeight;
		}
		
		if(newY < this._topY)
			newY = this._topY;
		
		this._parentTransform.position = new Vector3(this._parentTransform.position.x, newY,this._parentTransform.position.z);
		
		this._targetScrollPos.y = this._parentTransform.position.y;
		
		return newY;
	}
	
	public virtual bool HasFrame (
		string id)
	{
		for(int tempCntr = 0; tempCntr < this._frameList.Count; ++tempCntr)
			if(id == this._frameList[tempCntr].GetName())
				return true;
		
		return false;
	}
	
	public virtual void SetActiveBottomY (
		float bottomY)
	{
		// The value is truncated to an int; _overallHeight and the scroll bounds are not
		// recalculated here.
		this._activeBottomY = (int)bottomY;
	}
}
