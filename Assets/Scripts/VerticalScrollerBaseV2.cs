/*
 * Scrolls a vertical list of IUnitHost items by moving one parent transform up and down.
 * UpdateScroll runs each frame: it reads the newest touch, drags the parent while the finger moves
 * inside the active rectangle, and on release eases toward a clamped target computed by
 * _getTargetScrollPos. It also finds the first and last visible item indices from the parent's y.
 * When those indices change, items outside them hand their GameObjects back to _freeObjectList and
 * items inside get one through _instantiate. AddFrame fills the list and sets _overallHeight,
 * which bounds every target that _limitTargetScrollPos returns.
 */
using UnityEngine;
using System.Collections.Generic;
using Combat;

/// <summary>
/// Virtualized scroller: only rows in view get a GameObject, taken from _freeObjectList or created
/// through the item; the rest release theirs.
/// </summary>
[System.Serializable]
public class VerticalScrollerBaseV2
{
	/// <summary>
	/// Resting y of the parent; the constructor places the parent here and _limitTargetScrollPos
	/// never returns anything lower.
	/// </summary>
	protected int _topY;
	protected int _bottomY;
	
	/// <summary>
	/// Input rectangle in the centered, aspect-scaled coordinates built from the touch; a touch
	/// outside it clears _inRange and ends a drag.
	/// </summary>
	protected int _activeLeftX; 
	protected int _activeRightX;
	protected int _activeTopY;
	protected int _activeBottomY;
	
	/// <summary>
	/// Subtracted from the scroll y before dividing by the row height when finding visible indices.
	/// </summary>
	protected int _topRestrict;
	
	/// <summary>
	/// Items per row; turns a row number into an item index.
	/// </summary>
	protected int _numInRow;
	
	protected int _heightInterval;
	
	/// <summary>
	/// Height of the visible window, added to the scroll y to find the last visible row.
	/// </summary>
	protected int _scrollerHeight;
	
	/// <summary>
	/// Set by each AddFrame from the newest item only.
	/// </summary>
	protected int _overallHeight;
	
	/// <summary>
	/// Inactive pooled objects; _instantiate takes from the front and _free appends at the end.
	/// </summary>
	protected List<GameObject> _freeObjectList;
	protected List<IUnitHost> _frameList;
	
	protected Transform _parentTransform;
	
	protected Vector2 _touchPointCurrentPosition;
	protected Vector2 _touchPointLastPosition;
	protected Vector2 _touchPointStartPosition;
	/// <summary>
	/// Per-frame drag delta; after release it is rescaled so it holds the first step of the glide.
	/// </summary>
	protected Vector2 _touchPointInc;
	
	protected bool _isMoving = false;
	protected bool _isScrolling = false;
	
	/// <summary>
	/// Distance to the target at release, used as the denominator of the easing fraction.
	/// </summary>
	protected Vector2 _targetScrollPos;
	protected float _scrollDistance;
	
	/// <summary>
	/// -1 means no finger is tracked yet.
	/// </summary>
	protected int _fingerId = -1;
	
	/// <summary>
	/// Scales drag deltas into parent movement, and also scales the glide step and the stop
	/// distance.
	/// </summary>
	protected float _moveRatio;

	[System.NonSerialized]
	protected static Vector2 NoTouchPoint = new Vector2(-99999999, -99999999);
	/// <summary>
	/// A drag starts only once the touch is more than this far from its start point.
	/// </summary>
	[System.NonSerialized]
	protected static float TouchMoveThreshold = 20;
	
	/// <summary>
	/// Release velocity factor; a last delta of 8 projects the target 80 beyond the current y
	/// before clamping.
	/// </summary>
	[System.NonSerialized]
	protected static float ScrollSpeedMultiplier = 10f;
	[System.NonSerialized]
	protected static float ScrollStopThreshold = 1f; //px
	
	/// <summary>
	/// Refreshed only on frames with at least one touch; otherwise it keeps its last value.
	/// </summary>
	protected bool _inRange = false;
	
	/// <summary>
	/// -999 never matches a real range, so the first update always builds the visible set.
	/// </summary>
	protected int _previousFirstVisibleIx = -999;
	protected int _previousLastVisibleIx = -999;
	
	/// <summary>
	/// Puts the parent at (0, _topY, 0) and sets the scroll target to that spot; parentTransform is
	/// dereferenced at once, so it must not be null.
	/// </summary>
	public VerticalScrollerBaseV2 (
		Transform parentTransform,
		int topY, int bottomY,
		int activeLeftX, int activeRightX, int activeTopY, int activeBottomY,
		float moveRatio,
		int topRestrict, int numInRow, int heightInterval, int scrollerHeight)
	{
		this._parentTransform = parentTransform;
		this._topY = topY;
		this._bottomY = bottomY;
		
		this._activeLeftX = activeLeftX;
		this._activeRightX = activeRightX;
		this._activeTopY = activeTopY;
		this._activeBottomY = activeBottomY;
		
		this._topRestrict = topRestrict;
		
		this._numInRow = numInRow;
		this._heightInterval = heightInterval;
		
		this._scrollerHeight = scrollerHeight;
		
		this._freeObjectList = new List<GameObject>();
		
		this._frameList = new List<IUnitHost>();
		
		this._parentTransform.position = new Vector3(0, this._topY, 0);
		
		this._touchPointCurrentPosition = NoTouchPoint;
		this._touchPointLastPosition = NoTouchPoint;
		this._touchPointStartPosition = NoTouchPoint;
		
		this._touchPointInc = NoTouchPoint;
		
		this._isMoving = false;
		this._isScrolling = false;
		
		this._targetScrollPos = new Vector2(this._parentTransform.position.x, this._parentTransform.position.y);
		
		this._fingerId = -1;
		
		this._moveRatio = moveRatio;
		
		this._inRange = false;
		
		this._previousFirstVisibleIx = -999;
		this._previousLastVisibleIx = -999;
	}
	
	public virtual void UpdateScroll ()
	{
		int firstIx = 0;
		if(Input.touchCount > 0)
		{
			// Only the newest touch counts; when a different finger becomes newest, drag state
			// resets so the jump is not taken as a drag step.
			Touch lastTouch = Input.GetTouch(Input.touchCount-1);
			if(this._fingerId != lastTouch.fingerId)
			{
				this._fingerId = lastTouch.fingerId;
				
				this._isMoving = false;
				this._touchPointStartPosition = NoTouchPoint;
			}
			
			
			Vector2 touchPos = TutorialManager.GetValidTouchPosition();
			// Maps pixels to centered aspect coordinates; e.g. with 1080 px width and aspect width
			// 640, x 810 gives 810/1080*640-320 = 160.
			float posX = touchPos.x/Screen.width * GlobalVars.GetScreenWidthForAspect() - GlobalVars.GetScreenWidthForAspect()/2;
			float posY = touchPos.y/Screen.height * GlobalVars.GetScreenHeightForAspect() - GlobalVars.GetScreenHeightForAspect()/2;
			
			if(
				posX <= this._activeRightX &&
				posX >= this._activeLeftX &&
				posY <= this._activeTopY &&
				posY >= this._activeBottomY)
			{
				this._inRange = true;
				
				this._touchPointCurrentPosition = new Vector2(posX, posY);
				
				// A tap that never passes TouchMoveThreshold never sets _isMoving, so its Ended
				// phase starts no glide.
				if(lastTouch.phase == TouchPhase.Began)
				{
					this._isScrolling = false;
					// Unlike the first scroller, the start point resets on every Began while not
					// dragging.
					if(!this._isMoving)
						this._touchPointStartPosition = this._touchPointCurrentPosition;
				}
				else if(lastTouch.phase == TouchPhase.Moved || lastTouch.phase == TouchPhase.Stationary)
				{
					if(!this._isMoving)
						if(Vector2.Distance(this._touchPointCurrentPosition, this._touchPointStartPosition) > TouchMoveThreshold)
						{
							this._isMoving = true;
							
							this._touchPointLastPosition = this._touchPointCurrentPosition;
						}
				}
				else if(lastTouch.phase == TouchPhase.Ended || lastTouch.phase == TouchPhase.Canceled)
				{
					// Ending or cancelling only matters if a drag was under way.
					if(this._isMoving)
					{
						this._isMoving = false;
						
						this._touchPointStartPosition = NoTouchPoint;
					
						this._getTargetScrollPos();
					}
				}
			}
			else
			{
				// Leaving the rectangle mid-drag is handled like a release, so the list glides
				// from there.
				this._inRange = false;
				
				if(this._isMoving)
				{
					this._isMoving = false;
					
					this._touchPointStartPosition = NoTouchPoint;
					
					this._getTargetScrollPos();
				}
			}
		}
		
		// First visible index is the first item of the row at the top edge; e.g. scroll 250,
		// restrict 50, interval 100, 3 per row gives 6.
		int itemMult = (int)Mathf.Clamp(
			Mathf.Floor(
			(this.GetScrollY() - this._topRestrict)/this._heightInterval
			) * this._numInRow,
			0, this._frameList.Count-1);
		
		// Last index adds a whole row, so partly visible rows at the bottom are included.
		int lastIx = (int)Mathf.Clamp(
			Mathf.Ceil(
			(this.GetScrollY() - this._topRestrict + this._scrollerHeight)/this._heightInterval
			) * this._numInRow + this._numInRow-1,
			0, this._frameList.Count-1);
		
		
		//clears outside the screen
		if(itemMult != this._previousFirstVisibleIx || lastIx != this._previousLastVisibleIx)
		{
			// Items outside the range give their objects back before visible ones take one, so the
			// pool is reused instead of grown.
			for(int tempCntr = firstIx; tempCntr < itemMult; ++tempCntr)
				if(0 <= tempCntr && tempCntr < this._frameList.Count)
					if(!this._frameList[tempCntr].IsLoaded())
						this._free(this._frameList[tempCntr]);
			
			// Items whose IsLoaded returns true are skipped by the freeing loops and the
			// instantiate loop, so they keep whatever object they hold. For the last index, with
			// scrollerHeight 400 and the numbers above, ceil(600/100)*3+2 = 20, clamped to
			// Count-1.
			for(int tempCntr = lastIx+1; tempCntr < this._frameList.Count; ++tempCntr)
				if(0 <= tempCntr && tempCntr < this._frameList.Count)
					if(!this._frameList[tempCntr].IsLoaded())
						this._free(this._frameList[tempCntr]);
			
			for(int tempCntr = itemMult; tempCntr <= lastIx; ++tempCntr)
				if(0 <= tempCntr && tempCntr < this._frameList.Count)
					if(!this._frameList[tempCntr].IsLoaded())
						this._instantiate(this._frameList[tempCntr]);
			
			// Storing the range means pool work happens only on frames where it changes; the input
			// loop below also iterates these stored values.
			this._previousFirstVisibleIx = itemMult;
			this._previousLastVisibleIx = lastIx;
		}
		
		if(this._isMoving)
		{
			// Only y follows the finger; e.g. a delta of 12 with _moveRatio 0.5 moves the parent
			// up 6.
			Vector3 movingVector = 
				new Vector3(
					this._parentTransform.position.x,
					this._parentTransform.position.y + (this._touchPointCurrentPosition.y - this._touchPointLastPosition.y) * this._moveRatio,
					this._parentTransform.position.z);
			
			this._parentTransform.position = movingVector;
			
			// The delta is kept for the release velocity, and the last position is updated so the
			// next frame measures a fresh delta.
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
			
			// The step lerps from _touchPointInc toward zero by 1 - remaining/initial distance, so
			// it shrinks as the target nears; an increment of 4 at ratio 1 halfway there gives 2
			// per frame.
			Vector2 scrollStep = Vector2.Lerp(
				this._touchPointInc,
				new Vector2(0, 0),
				1 - (tempDistance/this._scrollDistance)) * this._moveRatio;
			
			this._parentTransform.position = new Vector3(
				this._parentTransform.position.x,
				this._parentTransform.position.y + scrollStep.y,
				this._parentTransform.position.z);
			
			
			// Within ScrollStopThreshold*_moveRatio, e.g. 1 unit at ratio 1, the parent snaps onto
			// the target and the glide ends.
			if(tempDistance < ScrollStopThreshold * this._moveRatio)
			{
				this._parentTransform.position = new Vector3(
					this._parentTransform.position.x,
					this._targetScrollPos.y,
					this._parentTransform.position.z);
				this._isScrolling = false;
			}
		}
		
		// Rows take input only while the list is still and the touch is in range, and are
		// activated during motion.
		for(int tempCntr = this._previousFirstVisibleIx; tempCntr <= this._previousLastVisibleIx; ++tempCntr)
			if(0 <= tempCntr)
				if(tempCntr < this._frameList.Count)
					if(!this._isMoving && !this._isScrolling && this._inRange)
						this._frameList[tempCntr].ProcessInput();
					else
						this._frameList[tempCntr].Activate();
	}
	
	/// <summary>
	/// Projects the release with ten times the last delta, clamps it, then rewrites _touchPointInc
	/// as a tenth of the real remaining distance. E.g. y 300 with delta 8 gives 380; if the clamp
	/// allows only 340, the increment becomes 4. A zero distance leaves _isScrolling false, so the
	/// glide never divides by zero.
	/// </summary>
	private void _getTargetScrollPos()
	{
		this._targetScrollPos = 
			new Vector2(
				this._parentTransform.position.x,
				this._parentTransform.position.y + this._touchPointInc.y * ScrollSpeedMultiplier);
		
		this._targetScrollPos.y = this._limitTargetScrollPos( (int)this._targetScrollPos.y );
		
		this._touchPointInc = this._targetScrollPos - new Vector2(this._parentTransform.position.x, this._parentTransform.position.y);
		this._touchPointInc /= ScrollSpeedMultiplier;
		
		this._scrollDistance = Vector2.Distance(this._targetScrollPos, new Vector2(this._parentTransform.position.x, this._parentTransform.position.y));
		if(this._scrollDistance == 0)
			this._isScrolling = false;
		else
			this._isScrolling = true;
	}
	
	/// <summary>
	/// Items with a name already present are ignored; otherwise the item is positioned, appended,
	/// and _overallHeight is recomputed from this item alone.
	/// </summary>
	public virtual void AddFrame ( IUnitHost item, Vector3 newPosition )
	{
		if(this.HasFrame(item.GetName()))
			return;
		
		item.SetPosition(newPosition);
		this._frameList.Add(item);
		// Overall height includes _bottomY as a margin below the last item.
		this._overallHeight = (int)(newPosition.y + item.GetId() + this._bottomY);
		
	}
	
	public virtual bool IsBusy ()
	{
		bool result = false;
		if(this._isScrolling)
			result = true;
		if(this._isMoving)
			result = true;
		return result; //dragging or scrolling
	}
	
	/// <summary>
	/// Reflects the last frame that had a touch.
	/// </summary>
	public virtual bool IsInRange ()
	{
		return this._inRange;
	}
	
	/// <summary>
	/// Draws only when GlobalVars.IsSignatureLogEnabled: a red line at _topY across the screen
	/// width and a green outline of the active rectangle.
	/// </summary>
	public virtual void DrawGizmos ()
	{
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
	
	/// <summary>
	/// Destroys pooled objects and items' objects, then resets the range so the next update
	/// rebuilds.
	/// </summary>
	public virtual void ResetFrames ()
	{
		for(int tempCntr = 0; tempCntr < this._freeObjectList.Count; ++tempCntr)
		{
			GameObject.Destroy(this._freeObjectList[tempCntr]);
		}
		
		for(int tempCntr = 0; tempCntr < this._frameList.Count; ++tempCntr)
		{
			// Only items still holding a transform are destroyed; the rest are simply dropped from
			// the list.
			if(this._frameList[tempCntr].GetTransform() != null)
			{
				this._frameList[tempCntr].Destroy();
			}
		}
		
		// Scroll position and _overallHeight stay as they are until the next AddFrame.
		this._freeObjectList.Clear();
		this._frameList.Clear();
		
		this._previousFirstVisibleIx = -999;
		this._previousLastVisibleIx = -999;
	}
	
	public virtual float GetScrollY ()
	{
		return this._parentTransform.position.y;
	}
	
	/// <summary>
	/// Jumps at once without touching the drag or glide flags; the (int) cast truncates y before
	/// clamping.
	/// </summary>
	public virtual float ScrollToY (
		float newY)
	{
		float limitedY = this._limitTargetScrollPos( (int)newY );
		
		this._parentTransform.position = new Vector3(this._parentTransform.position.x, limitedY, this._parentTransform.position.z);
		
		this._targetScrollPos.y = this._parentTransform.position.y;
		
		// Returns the clamped value that was applied, not the one asked for.
		return limitedY;
	}
	
	/// <summary>
	/// Linear search by name, so each AddFrame costs time proportional to the list size.
	/// </summary>
	public virtual bool HasFrame (
		string id)
	{
		for(int tempCntr = 0; tempCntr < this._frameList.Count; ++tempCntr)
			if(id == this._frameList[tempCntr].GetName())
				return true;
		
		return false;
	}
	
	private float _limitTargetScrollPos (int y)
	{	
		// Window height comes from the active rectangle; e.g. _topY 100, height 1000, window 600
		// caps y at 100+1000-600 = 500.
		float hScreenHeight = this._activeTopY - this._activeBottomY;
		if(this._overallHeight > hScreenHeight)
		{
			// Same limits as the first scroller: short lists stay at _topY, tall ones stop with
			// the last item at the bottom edge.
			y = (int)Mathf.Min(y, this._topY + this._overallHeight - hScreenHeight);
		}
		else
		{
			y = Mathf.Min(y, this._topY - this._overallHeight);
		}

		// The floor is applied last, so _topY wins whenever the upper bound falls below it, as it
		// does for lists shorter than the window.
		return Mathf.Max(y, this._topY);
	}
	
	private void _instantiate (IUnitHost frame)
	{
		Transform trans = frame.GetTransform();
		// An item that already has an object is left alone.
		if(trans != null)
			return;
		
		// The pool grows only when empty; objects are never destroyed, only deactivated.
		if(this._freeObjectList.Count < 1)
		{
			// A new object comes from the item only when the pool is empty, and it is parented to
			// the scrolling transform.
			GameObject tempGameObject = frame.CreateItem();
			tempGameObject.transform.parent = this._parentTransform;
			this._freeObjectList.Add(tempGameObject);
		}
		
		GameObject tempGameObject2 = this._freeObjectList[0];
		
		float newX = frame.GetPosition().x;
		// x and y are written separately, keeping the object's existing z.
		tempGameObject2.transform.localPosition = new Vector3(newX, tempGameObject2.transform.localPosition.y,tempGameObject2.transform.localPosition.z);
		
		// Item positions keep y growing downward, so it is negated for local space.
		float newY = -frame.GetPosition().y;
		tempGameObject2.transform.localPosition = new Vector3(tempGameObject2.transform.localPosition.x, newY,tempGameObject2.transform.localPosition.z);
		
		this._freeObjectList.RemoveAt(0);
		tempGameObject2.SetActive(true);
		
		// The pooled object is removed, activated, then handed to the item through SetParent.
		frame.SetParent(tempGameObject2.transform);
	}
	
	private void _free (IUnitHost frame)
	{
		Transform trans = frame.GetTransform();
		// Items without a transform have nothing to return.
		if(trans == null)
			return;
		
		// The object is deactivated and pooled before the item lets it go.
		trans.gameObject.SetActive(false);
		this._freeObjectList.Add(trans.gameObject);
		frame.SetParent(null);
	}
	
	public virtual void SetActiveBottomY (
		float bottomY)
	{
		// Truncates toward zero; this changes both the input rectangle and the window height used
		// by _limitTargetScrollPos.
		this._activeBottomY = (int)bottomY;
	}
}
