/*
 * Lays out and scrolls the reward entries for one inside-world rank type beneath a title frame
 * taken from the reward menu bar. Awake builds a vertical scroller whose bounds depend on the
 * screen category. ShowRankList destroys the current frames, adds the title, places one
 * RankRewardFrame per reward in a two-column grid, and restores any saved scroll position. Scroll
 * positions sit in a static four-slot array keyed by rank type, so they survive this object being
 * rebuilt until ClearScrollPositions zeroes them. Update forwards taps to frames only when no
 * listed dialog is open and the scroller is idle and in range.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MonoInsideWorldRewardBoxPageManager : MonoBehaviour
{
	private VerticalScrollerBase _scroller;

	private List<RankRewardFrame> _frameList;

	/// <summary>
	/// Reward frames fill COLUMN_COUNT columns spaced COLUMN_SPACING apart from FRAME_START_X. Each
	/// further row adds ROW_SPACING to y from FRAME_START_Y.
	/// </summary>
	[NonSerialized]
	private static int COLUMN_COUNT = 2;

	[NonSerialized]
	private static int COLUMN_SPACING = 410;

	[NonSerialized]
	private static int ROW_SPACING = 135;

	[NonSerialized]
	private static int FRAME_START_X = -200;

	[NonSerialized]
	private static int FRAME_START_Y = 60;

	[NonSerialized]
	private static int TITLE_OFFSET_X = 10;

	[NonSerialized]
	private static int TITLE_OFFSET_Y = -40;

	[NonSerialized]
	public static int TOP_RESTRICT = 290;

	[NonSerialized]
	public static int TOP_RESTRICT_IPAD = 290;

	[NonSerialized]
	public static int TOP_RESTRICT_IPHONE_5 = 290;

	[NonSerialized]
	public static float MOVE_RATIO = 1f;

	[NonSerialized]
	private static int TOP_MARGIN = 200;

	[NonSerialized]
	private static int TOP_MARGIN_IPAD = 208;

	[NonSerialized]
	private static int TOP_MARGIN_IPHONE_5 = 200;

	[NonSerialized]
	private static int BOTTOM_MARGIN = 20;

	[NonSerialized]
	private static int BOTTOM_MARGIN_IPAD = 20;

	[NonSerialized]
	private static int BOTTOM_MARGIN_IPHONE_5 = 20;

	/// <summary>
	/// One saved scroll offset per rank type, so rank types must lie in 0 to 3 or indexing throws.
	/// A value of 0 counts as nothing saved.
	/// </summary>
	[NonSerialized]
	private static float[] savedScrollPositions = new float[4];

	/// <summary>
	/// Starts at 0, so the first ShowRankList saves the initial scroll into slot 0.
	/// </summary>
	private int _rankType;

	public static void ClearScrollPositions()
	{
		for (int i = 0; i < savedScrollPositions.Length; i++)
		{
			savedScrollPositions[i] = 0f;
		}
	}

	public virtual void Awake()
	{
		// The scroller bounds follow from the aspect size. For example, a height of 960 and a
		// width of 640 in the standard category pass 480 - 290 = 190, -320, 320, 480 - 208 = 272
		// and -480 + 20 = -460.
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			int num = GlobalVars.GetScreenHeightForAspect() / 2 - TOP_RESTRICT_IPAD;
			int num2 = -GlobalVars.GetScreenWidthForAspect() / 2;
			int num3 = GlobalVars.GetScreenWidthForAspect() / 2;
			int num4 = GlobalVars.GetScreenHeightForAspect() / 2 - TOP_MARGIN_IPAD;
			int num5 = -GlobalVars.GetScreenHeightForAspect() / 2 + BOTTOM_MARGIN_IPAD;
			float mOVE_RATIO_ = MOVE_RATIO;
			_scroller = new VerticalScrollerBase(transform, num, num2, num3, num4, num5, mOVE_RATIO_);
		}
		else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
		{
			int num6 = GlobalVars.GetScreenHeightForAspect() / 2 - TOP_RESTRICT_IPHONE_5;
			int num7 = -GlobalVars.GetScreenWidthForAspect() / 2;
			int num8 = GlobalVars.GetScreenWidthForAspect() / 2;
			int num9 = GlobalVars.GetScreenHeightForAspect() / 2 - TOP_MARGIN_IPHONE_5;
			int num10 = -GlobalVars.GetScreenHeightForAspect() / 2 + BOTTOM_MARGIN_IPHONE_5;
			float mOVE_RATIO_2 = MOVE_RATIO;
			_scroller = new VerticalScrollerBase(transform, num6, num7, num8, num9, num10, mOVE_RATIO_2);
		}
		else
		{
			int num11 = GlobalVars.GetScreenHeightForAspect() / 2 - TOP_RESTRICT;
			int num12 = -GlobalVars.GetScreenWidthForAspect() / 2;
			int num13 = GlobalVars.GetScreenWidthForAspect() / 2;
			int num14 = GlobalVars.GetScreenHeightForAspect() / 2 - TOP_MARGIN;
			int num15 = -GlobalVars.GetScreenHeightForAspect() / 2 + BOTTOM_MARGIN;
			float mOVE_RATIO_3 = MOVE_RATIO;
			_scroller = new VerticalScrollerBase(transform, num11, num12, num13, num14, num15, mOVE_RATIO_3);
		}
		_frameList = new List<RankRewardFrame>();
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		GameObject gameObject = GameObject.FindWithTag("ConnectionDialog");
		if (!(gameObject != null))
		{
			GameObject gameObject2 = GameObject.FindWithTag("ErrorDialog");
			if (!(gameObject2 != null))
			{
				GameObject gameObject3 = GameObject.FindWithTag("ExceptionAlertDialog");
				if (!(gameObject3 != null))
				{
					GameObject gameObject4 = GameObject.FindWithTag("QuitConfirmDialog");
					if (!(gameObject4 != null))
					{
						GameObject gameObject5 = GameObject.FindWithTag("GeneralSingleButtonDialog");
						if (!(gameObject5 != null))
						{
							GameObject gameObject6 = GameObject.FindWithTag("GeneralDoubleButtonDialog");
							if (!(gameObject6 != null))
							{
								GameObject gameObject7 = GameObject.FindWithTag("ViewPlayerDetailDialog");
								if (!(null != gameObject7))
								{
									// The scroller moves every frame, but frames receive taps only
									// while IsBusy is false and IsInRange is true. This dialog
									// list also checks QuitConfirmDialog.
									if (!RuntimeServices.EqualityOperator(_scroller, null))
									{
										_scroller.UpdateScroll();
										bool flag = _scroller.IsBusy();
										if (!flag)
										{
											if (_scroller.IsInRange())
											{
												int i = 0;
												for (int count = _frameList.Count; i < count; i++)
												{
													_frameList[i].ProcessInput();
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	public virtual void ShowRankList(int rankType)
	{
		// The position is saved under the old _rankType before anything is cleared, so switching
		// back to that type can restore it.
		savedScrollPositions[_rankType] = _scroller.GetScrollY();
		int i = 0;
		for (int count = _frameList.Count; i < count; i++)
		{
			_frameList[i].DestroyFrameView();
		}
		_frameList.Clear();
		_scroller.ClearFrames();
		// The InsideWorldRewardMenuBar object must exist here. Its GetTextFrame destroys any
		// previous title view and builds a new one for that bar's current page.
		GameObject gameObject = GameObject.Find("InsideWorldRewardMenuBar");
		MonoBehaviour behaviour = (MonoBehaviour)(object)gameObject.GetComponent(typeof(MonoInsideWorldRewardMenuBar));
		MonoInsideWorldRewardMenuBar obj = (MonoInsideWorldRewardMenuBar)behaviour;
		TextFrame textFrame = obj.GetTextFrame();
		Vector3 offset = new Vector3(TITLE_OFFSET_X, TITLE_OFFSET_Y, 0);
		_scroller.AddFrameAtPosition(textFrame, offset);
		List<RankRewardItem> list = InsideWorldGeneralLogic.GetRankRewards(rankType);
		int j = 0;
		for (int count2 = list.Count; j < count2; j++)
		{
			AddRewardFrame(j, list[j]);
		}
		// A saved value of 0 is skipped, leaving the scroller where ClearFrames and the new frames
		// put it.
		if (savedScrollPositions[rankType] != 0)
		{
			_scroller.setPosition(savedScrollPositions[rankType]);
		}
		// Updated last, so the save at the start of the next call goes to this type's slot.
		_rankType = rankType;
	}

	private void AddRewardFrame(int index, RankRewardItem item)
	{
		RankRewardFrame frame = new RankRewardFrame(index, item);
		// A frame whose name the scroller already holds is dropped and takes no grid slot.
		if (!_scroller.HasFrame(frame.GetName()))
		{
			_frameList.Add(frame);
			// The grid slot comes from the list count after adding. For example, the third frame
			// gives count 3, column 2 % 2 = 0 and row 2 / 2 = 1, so its position is (-200, 60 +
			// 135 = 195).
			int column = (_frameList.Count - 1) % COLUMN_COUNT;
			int row = (_frameList.Count - 1) / COLUMN_COUNT;
			Vector3 position = new Vector3(FRAME_START_X + column * COLUMN_SPACING, FRAME_START_Y + row * ROW_SPACING, 0);
			_scroller.AddFrameAtPosition(frame, position);
		}
	}

	public virtual void Destroy()
	{
		// The scroll is saved before teardown so a rebuilt manager can restore it. The menu bars'
		// BackCallBack calls ClearScrollPositions right after Destroy, which discards it.
		savedScrollPositions[_rankType] = _scroller.GetScrollY();
		int i = 0;
		for (int count = _frameList.Count; i < count; i++)
		{
			_frameList[i].DestroyFrameView();
		}
		_frameList.Clear();
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void OnDrawGizmos()
	{
		// The null check covers gizmo drawing before Awake has built the scroller.
		if (!RuntimeServices.EqualityOperator(_scroller, null))
		{
			_scroller.DrawGizmos();
		}
	}
}
