/*
 * Builds a vertically scrolling list of PvP log frames and drives its scrolling. Awake sizes the
 * scroller's bounds and picks a top margin by screen aspect category. Init rebuilds the list, with
 * one frame per log item or a single placeholder. AddFrame places each frame by its position in
 * the list, and Update scrolls only while no blocking overlay exists and the network is idle.
 * Awake must run before Init or Destroy, because both reach _scroller and _logFrameList through
 * RemoveAllFrames.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Object = UnityEngine.Object;
using UnityScript.Lang;

[Serializable]
public class MonoPvPLogBoxManager : MonoBehaviour
{
	[NonSerialized]
	private static int SCROLL_OFFSET_PER_FRAME = 60;
	[NonSerialized]
	private static int SCROLL_OFFSET_X = -276;

	private VerticalScrollerBase _scroller;

	private List<PvPLogFrame> _logFrameList;

	[NonSerialized]
	private static int TOP_MARGIN_IPHONE = 20;
	[NonSerialized]
	private static int TOP_MARGIN_IPAD = 85;
	/// <summary>
	/// Static, so it is shared by every instance; each Awake overwrites it, and AddFrame reads
	/// whichever value was written last.
	/// </summary>
	[NonSerialized]
	private static int _topMargin;
	[NonSerialized]
	public static int TOP_RESTRICT = 230;
	[NonSerialized]
	public static int TOP_RESTRICT_IPAD = 230;
	[NonSerialized]
	public static int TOP_RESTRICT_IPHONE_5 = 230;
	[NonSerialized]
	public static float MOVE_RATIO = 1f;
	[NonSerialized]
	private static Vector4 CONTENT_MARGIN_IPHONE = new Vector4(20f, 613f, 220f, 100f);
	[NonSerialized]
	private static Vector4 CONTENT_MARGIN_IPAD = new Vector4(50f, 643f, 238f, 150f);
	[NonSerialized]
	private static Vector4 CONTENT_MARGIN_IPHONE_5 = new Vector4(103f, 698f, 180f, 90f);

	public virtual void Awake()
	{
		// Worked example for the standard category at 1024x768: left = -512 + 50 = -462, right =
		// 512 - 643 = -131, top = 384 - 238 = 146, bottom = -384 + 150 = -234, and the top
		// restriction is 384 - 230 = 154.
		if(GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			// Scroll bounds are inset from the screen edges by per-aspect margins given as (left,
			// right, top, bottom).
			_scroller = new VerticalScrollerBase(transform, GlobalVars.GetScreenHeightForAspect() / 2 - TOP_RESTRICT, (int)(-GlobalVars.GetScreenWidthForAspect() / 2 + CONTENT_MARGIN_IPAD.x), (int)(GlobalVars.GetScreenWidthForAspect() / 2 - CONTENT_MARGIN_IPAD.y), (int)(GlobalVars.GetScreenHeightForAspect() / 2 - CONTENT_MARGIN_IPAD.z), (int)(-GlobalVars.GetScreenHeightForAspect() / 2 + CONTENT_MARGIN_IPAD.w), MOVE_RATIO);
			_topMargin = TOP_MARGIN_IPAD;
		}
		else if(GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
		{
			_scroller = new VerticalScrollerBase(transform, GlobalVars.GetScreenHeightForAspect() / 2 - TOP_RESTRICT, (int)(-GlobalVars.GetScreenWidthForAspect() / 2 + CONTENT_MARGIN_IPHONE_5.x), (int)(GlobalVars.GetScreenWidthForAspect() / 2 - CONTENT_MARGIN_IPHONE_5.y), (int)(GlobalVars.GetScreenHeightForAspect() / 2 - CONTENT_MARGIN_IPHONE_5.z), (int)(-GlobalVars.GetScreenHeightForAspect() / 2 + CONTENT_MARGIN_IPHONE_5.w), MOVE_RATIO);
			// Ultra-wide uses the iPhone 5 content margins but the iPhone top margin.
			_topMargin = TOP_MARGIN_IPHONE;
		}
		else
		{
			_scroller = new VerticalScrollerBase(transform, GlobalVars.GetScreenHeightForAspect() / 2 - TOP_RESTRICT, (int)(-GlobalVars.GetScreenWidthForAspect() / 2 + CONTENT_MARGIN_IPHONE.x), (int)(GlobalVars.GetScreenWidthForAspect() / 2 - CONTENT_MARGIN_IPHONE.y), (int)(GlobalVars.GetScreenHeightForAspect() / 2 - CONTENT_MARGIN_IPHONE.z), (int)(-GlobalVars.GetScreenHeightForAspect() / 2 + CONTENT_MARGIN_IPHONE.w), MOVE_RATIO);
			_topMargin = TOP_MARGIN_IPHONE;
		}

		_logFrameList = new List<PvPLogFrame>();
	}

	public virtual void Init()
	{
		// Clearing first lets Init run again without duplicating frames, and it restarts the frame
		// offsets from zero.
		RemoveAllFrames();

		// An empty log still gets one placeholder frame, so the list is never blank.
		if(PvPGeneralLogic.GetLogList().Count <= 0)
			AddFrame(new PvPLogFrame());
		else
		{
			int f = 0;
			// The list is walked through the UnityScript runtime enumerator, so elements that are
			// not PvPLogItem are coerced to that type instead of failing a plain cast.
			IEnumerator logEnumerator = UnityRuntimeServices.GetEnumerator(PvPGeneralLogic.GetLogList());
			while(logEnumerator.MoveNext())
			{
				object current = logEnumerator.Current;
				if(!(current is PvPLogItem))
					current = RuntimeServices.Coerce(current, typeof(PvPLogItem));
				PvPLogItem item = (PvPLogItem)current;
				// f is the zero-based log index, so a real frame's name matches its list position,
				// while the placeholder uses 999.
				AddFrame(new PvPLogFrame(item, f));
				// Writes the coerced item back through the enumerator, as the UnityScript runtime
				// requires during iteration.
				UnityRuntimeServices.Update(logEnumerator, item);
				f++;
			}
		}
	}

	public virtual void Update()
	{
		// Scrolling stops while any of these overlays or pages exists, so drags on them do not
		// move the list.
		if(GameObject.FindWithTag("ConnectionDialog") != null
		|| GameObject.FindWithTag("ErrorDialog") != null
		|| GameObject.FindWithTag("ExceptionAlertDialog") != null
		|| GameObject.FindWithTag("LevelDetailPageManager") != null
		|| GameObject.FindWithTag("FriendBoxPageManager") != null
		|| GameObject.FindWithTag("ViewFriendDetailDialog") != null
		|| GameObject.FindWithTag("FriendDetailPageManager") != null
		|| GameObject.FindWithTag("LevelEndPageManager") != null
		|| GameObject.FindWithTag("GeneralSingleButtonDialog") != null
		|| GameObject.FindWithTag("StoryDialog") != null
		|| GameObject.FindWithTag("ChatWindow") != null
		|| GameObject.FindWithTag("InviteCodeInputDialog") != null
		|| GameObject.FindWithTag("SharePhotoDialog") != null
		|| GameObject.FindWithTag("CommentGuideDialog") != null
		|| GameObject.FindWithTag("StageBonusPageManager") != null
		|| GameObject.FindWithTag("InfiniteLevelFailedDialog") != null
		|| GameObject.FindWithTag("EquipmentDetailPageManager") != null
		|| GameObject.FindWithTag("ViewEmblemDetailDialog") != null
		|| RequestStatusManager.IsNetworkBusy()
		)
		{
			return;
		}

		// _scroller is null only before Awake has run.
		if(!object.ReferenceEquals(_scroller, null))
			_scroller.UpdateScroll();
	}

	public virtual void OnDrawGizmos()
	{
		if(!object.ReferenceEquals(_scroller, null))
			_scroller.DrawGizmos();
	}

	public virtual void Destroy()
	{
		// Frames are released before the box is destroyed, because each frame owns its own
		// instantiated view.
		RemoveAllFrames();

		Object.Destroy(gameObject);
	}

	//del frame class
	private void RemoveAllFrames()
	{
		for(int i = 0; i < _logFrameList.Count; i++)
			_logFrameList[i].Release();

		// Both the local list and the scroller's frames are emptied, so the next AddFrame computes
		// index 0 and sits at the top margin again.
		_logFrameList.Clear();
		_scroller.ClearFrames();
	}

	//add frame
	private void AddFrame(PvPLogFrame frame)
	{
		_logFrameList.Add(frame);
		// Frames stack down by 60 units each; for example, on the standard category the third
		// frame (index 2) sits at y offset 2 * 60 + 85 = 205.
		int newLogFrameNumber = _logFrameList.Count - 1;
		Vector3 scrollOffset = new Vector3(SCROLL_OFFSET_X, newLogFrameNumber * SCROLL_OFFSET_PER_FRAME + _topMargin, 0);
		_scroller.AddFrameAtPosition(frame, scrollOffset);
	}
}
