/*
 * A MonoBehaviour that shows the cached friend ranking as a scrollable column of RankFrame rows.
 * Awake picks scroller bounds and the first row's y from the screen's aspect category and creates
 * the row list, so it must run before Init. Init destroys the old rows and rebuilds them from
 * FriendRankDataLogic.GetRanks. Update then scrolls, and it passes input to the rows only when the
 * view is free and the scroller is idle and in range.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class MonoFriendRankBoxManager : MonoBehaviour
{
	[NonSerialized]
	private static int FRAME_WIDTH = 64;
	[NonSerialized]
	private static int FRAME_START_POSITION_X = -276;

	[NonSerialized]
	private static int FRAME_START_POSITION_Y = 20;
	[NonSerialized]
	private static int FRAME_START_POSITION_Y_IPAD = 85;
	[NonSerialized]
	public static int TOP_RESTRICT = 230;
	[NonSerialized]
	public static int TOP_RESTRICT_IPAD = 230;
	[NonSerialized]
	public static int TOP_RESTRICT_IPHONE_5 = 230;
	[NonSerialized]
	public static float MOVE_RATIO = 1.0f;
	
	[NonSerialized]
	private static int frame_start_position_y;

	private VerticalScrollerBase _scroller;
	
	[NonSerialized] 
	private static Vector4 PhoneWithLongerHeight = new Vector4(20.0f, 613.0f, 220, 100);
	[NonSerialized]
	private static Vector4 PhoneWithLongerHeight5 = new Vector4(50.0f, 643.0f, 238, 150);
	[NonSerialized]
	private static Vector4 IPadOrBigger = new Vector4(103.0f, 698.0f, 180, 90);

	private List<RankFrame> _rankFrameList;
	
	private int MAX_RANK_NUM = 20;
	
	public virtual void Awake()
	{
		// The bounds after the top value add x to the left edge, subtract y from the right edge,
		// subtract z from the top and add w to the bottom. For the last branch with a 640 by 960
		// screen, they come to -300, -293, 260 and -380, and the top value is 480 - 230 = 250.
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			this._scroller = new VerticalScrollerBase(this.transform, GlobalVars.GetScreenHeightForAspect() / 2 - TOP_RESTRICT,
			(int)(-GlobalVars.GetScreenWidthForAspect()/2 + PhoneWithLongerHeight5.x), (int)(GlobalVars.GetScreenWidthForAspect()/2 - PhoneWithLongerHeight5.y),
			(int)(GlobalVars.GetScreenHeightForAspect()/2 - PhoneWithLongerHeight5.z), (int)(- GlobalVars.GetScreenHeightForAspect()/2 + PhoneWithLongerHeight5.w), MOVE_RATIO);
			
			frame_start_position_y = FRAME_START_POSITION_Y_IPAD;
		}
		else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
		{
			this._scroller = new VerticalScrollerBase(this.transform, GlobalVars.GetScreenHeightForAspect() / 2 - TOP_RESTRICT,
			(int)(-GlobalVars.GetScreenWidthForAspect()/2 + IPadOrBigger.x), (int)(GlobalVars.GetScreenWidthForAspect()/2 - IPadOrBigger.y),
			(int)(GlobalVars.GetScreenHeightForAspect()/2 - IPadOrBigger.z), (int)(- GlobalVars.GetScreenHeightForAspect()/2 + IPadOrBigger.w), MOVE_RATIO);
			
			frame_start_position_y = FRAME_START_POSITION_Y;
		}
		else
		{
			this._scroller = new VerticalScrollerBase(this.transform, GlobalVars.GetScreenHeightForAspect() / 2 - TOP_RESTRICT,
			(int)(-GlobalVars.GetScreenWidthForAspect()/2 + PhoneWithLongerHeight.x), (int)(GlobalVars.GetScreenWidthForAspect()/2 - PhoneWithLongerHeight.y),
			(int)(GlobalVars.GetScreenHeightForAspect()/2 - PhoneWithLongerHeight.z), (int)(- GlobalVars.GetScreenHeightForAspect()/2 + PhoneWithLongerHeight.w), MOVE_RATIO);
			
			frame_start_position_y = FRAME_START_POSITION_Y;
		}

		this._rankFrameList = new List<RankFrame>();
	}
	
	public virtual void Init()
	{
		for (int i = 0; i < this._rankFrameList.Count; i++)
		{
			// Old row views are destroyed before the scroller forgets them, so no stale row
			// objects remain.
			this._rankFrameList[i].DestroyView();
		}
		this._rankFrameList.Clear();
		
		this._scroller.ClearFrames();

		List<RankItem> list = FriendRankDataLogic.GetRanks();
		for (int j = 0; j < list.Count; j++)
		{
			// Rows are keyed by the uid string, so a uid already in the scroller is not added
			// twice.
			if (_scroller.HasFrame(string.Empty + list[j].GetUid()))
				continue;

			this.AddRankFrame(new RankFrame(list[j]));
		}
	}

	public virtual void Update()
	{
		// Scrolling and highlights are frozen while an overlay covers the map that holds the box,
		// and also when RequestStatusManager.IsNetworkBusy() returns true.
		if (((MonoMapPageManager)transform.parent.GetComponent(typeof(MonoMapPageManager))).IsCovered() ||
			RequestStatusManager.IsNetworkBusy()) return;
		
		if (_scroller != null)
		{
			this._scroller.UpdateScroll();

			// Rows get input only while the scroller reports not busy and in range.
			if (!this._scroller.IsBusy())
			{
				if (this._scroller.IsInRange())
				{
					for (int i = 0; i < this._rankFrameList.Count; i++)
					{
						this._rankFrameList[i].ProcessInput();
					}
				}
			}
		}
	}

	public virtual void OnDrawGizmos()
	{
		if (_scroller != null)
		_scroller.DrawGizmos();
	}

	public virtual void Destroy()
	{
		// Row views are destroyed explicitly before the box's own object.
		for (int i = 0; i < this._rankFrameList.Count; i++)
		{
			this._rankFrameList[i].DestroyView();
		}
		Object.Destroy(this.gameObject);
	}

	private void  AddRankFrame(RankFrame rankFrame)
	{
		this._rankFrameList.Add(rankFrame);
		int count = this._rankFrameList.Count - 1;
		// Each row is placed by its index: x is fixed at -276 and y is index * 64 + the start y.
		// So the third row (index 2) in the standard category sits at 2 * 64 + 85 = 213.
		Vector3 positionWorld = new Vector3(FRAME_START_POSITION_X,(count) * FRAME_WIDTH + frame_start_position_y, 0);
		this._scroller.AddFrameAtPosition(rankFrame,positionWorld);
	}
}
