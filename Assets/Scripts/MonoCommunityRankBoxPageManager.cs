/*
 * Shows a scrollable community ranking page with four tabs selected by rank type: real-time,
 * weekly total, finish, and member progress. ShowRankType saves the current scroll offset, clears
 * the frames and either builds from cached CommunityGeneralLogic lists or sends a request packet.
 * Refresh rebuilds only when its rank type matches the tab on screen. Community ranks fill one
 * column and members fill a two-column grid, both inside one VerticalScrollerBase. Scroll offsets
 * for some tabs are kept in static fields, so they carry over to later instances and are reapplied
 * once a list is built.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MonoCommunityRankBoxPageManager : MonoBehaviour
{
	#region Constants Variables
	/// <summary>
	/// Used as the vertical step between rows in AddCommunityRankFrame, so row n sits at y = n *
	/// 135.
	/// </summary>
	private int PLACE_SPEND_OFFSET_X = 135;
	private int PLACE_START_X = 0;
	private int PLACE_START_Y = 0;
	public static int TOP_RESTRICT = 290;
	public static int TOP_RESTRICT_IPAD = 290;
	public static int TOP_RESTRICT_IPHONE_5 = 290;
	public static float MOVE_RATIO = 1.0f;

	private int CONTENT_BUTTON_LEFT_X = 200;
	private int CONTENT_BUTTON_LEFT_X_IPAD = 208;
	private int CONTENT_BUTTON_LEFT_X_IPHONE_5 = 200;

	private int CONTENT_BUTTON_BOTTOM_Y = 20;
	private int CONTENT_BUTTON_BOTTOM_Y_IPAD = 20;
	private int CONTENT_BUTTON_BOTTOM_Y_IPHONE_5 = 20;

	/// <summary>
	/// Used only to work out the weekly-total centering offset: 135 per row, plus a 30 base.
	/// </summary>
	private int ABOVE_LIMIT_START_X = 135;
	private int ABOVE_LIMIT_START_Y = 30;

	/// <summary>
	/// Member frames wrap after this many per row. BELOW_OFFSET_X and BELOW_OFFSET_Y are the column
	/// and row steps.
	/// </summary>
	private int MAX_COUNT_PER_ROW = 2;

	private int BELOW_OFFSET_X = 410;
	private int BELOW_OFFSET_Y = 135;

	private int BELOW_START_X = -204;
	private int BELOW_START_Y = 0;

	public static int FINISH_NUM_TEXT_ID = 10771;
	#endregion


	private VerticalScrollerBase _scroller;
	private List<CommunityRankFrame> _communityRankFrameList;
	private List<MemberFrame> _memberFrameList;

	/// <summary>
	/// Static, so the saved offsets outlive this component. The real-time and member-progress
	/// values are written by SetupScrollValue, while the centered value is computed anew on each
	/// weekly-total build.
	/// </summary>
	private static float communityRankScrollValue = 0f;
	private static float communityRankCenterScrollValue = 0f;
	private static float friendScrollValue = 0f;

	/// <summary>
	/// Which tab is shown; SetupScrollValue, Refresh and the setup methods all branch on it.
	/// </summary>
	private int _rankType;

	#region Core Methods
	public virtual void Awake()
	{
		// The three branches differ only in the fourth argument, because the TOP_RESTRICT and
		// bottom constants are equal across variants. The standard category uses half height minus
		// 208, and the others use half height minus 200.
		if(GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			_scroller = new VerticalScrollerBase(transform, 
			                                     GlobalVars.GetScreenHeightForAspect() / 2 - TOP_RESTRICT_IPAD, 
			                                     -(GlobalVars.GetScreenWidthForAspect() / 2), GlobalVars.GetScreenWidthForAspect() / 2, 
			                                     GlobalVars.GetScreenHeightForAspect() / 2 - CONTENT_BUTTON_LEFT_X_IPAD, 
			                                     -(GlobalVars.GetScreenHeightForAspect() / 2 - CONTENT_BUTTON_BOTTOM_Y_IPAD),
			                                     MOVE_RATIO);
		}
		else if(GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
		{
			_scroller = new VerticalScrollerBase(transform, 
			                                     GlobalVars.GetScreenHeightForAspect() / 2 - TOP_RESTRICT_IPHONE_5, 
			                                     -(GlobalVars.GetScreenWidthForAspect() / 2), GlobalVars.GetScreenWidthForAspect() / 2, 
			                                     GlobalVars.GetScreenHeightForAspect() / 2 - CONTENT_BUTTON_LEFT_X_IPHONE_5, 
			                                     -(GlobalVars.GetScreenHeightForAspect() / 2 - CONTENT_BUTTON_BOTTOM_Y_IPHONE_5),
			                                     MOVE_RATIO);
		}
		else
		{
			_scroller = new VerticalScrollerBase(transform, 
			                                     GlobalVars.GetScreenHeightForAspect() / 2 - TOP_RESTRICT, 
			                                     -(GlobalVars.GetScreenWidthForAspect() / 2), GlobalVars.GetScreenWidthForAspect() / 2, 
			                                     GlobalVars.GetScreenHeightForAspect() / 2 - CONTENT_BUTTON_LEFT_X, 
			                                     -(GlobalVars.GetScreenHeightForAspect() / 2 - CONTENT_BUTTON_BOTTOM_Y),
			                                     MOVE_RATIO);
		}

		_communityRankFrameList = new List<CommunityRankFrame>();
		_memberFrameList = new List<MemberFrame>();
	}

	public virtual void ShowRankType(int newRankType)
	{
		// This runs before _rankType is overwritten, so the offset saved belongs to the tab being
		// left.
		SetupScrollValue();

		_rankType = newRankType;

		ClearContent();

		// When cached data exists, the list is built at once. Otherwise only a request is sent and
		// the frames stay empty until Refresh is called for this type.
		if(_rankType == CommunityGeneralLogic.REAL_TIME_RANK_TYPE)
		{
			if(CommunityGeneralLogic.IsCommunityRankListFetched() == true)
			{
				SetupCommunityRankList();
			}
			else
			{
				GetCommunityRankListWritePacket packet = new GetCommunityRankListWritePacket((byte)CommunityGeneralLogic.REAL_TIME_RANK_TYPE);
				bool sentPacket = MonoNetworkManagerV2.GetInstance().SendPack(packet);
			}
		}
		else if(_rankType == CommunityGeneralLogic.TOTAL_RANK_TYPE)
		{
			if(CommunityGeneralLogic.IsCommunityWeekTotalGoldRankListFetched() == true)
			{
				SetupCommunityRankList();
			}
			else
			{
				GetCommunityRankListWritePacket packet = new GetCommunityRankListWritePacket((byte)CommunityGeneralLogic.TOTAL_RANK_TYPE);
				MonoNetworkManagerV2.GetInstance().SendPack(packet);
			}
		}
		else if(_rankType == CommunityGeneralLogic.FINISH_RANK_TYPE)
		{
			if(CommunityGeneralLogic.IsCommunityFinishTotalRankFetched() == true)
			{
				SetupCommunityRankList();

				SetupFinishTotalNum();
			}
			else
			{
				GetCommunityLevelFinishRankListWritePacket packet = new GetCommunityLevelFinishRankListWritePacket();
				bool sentPacket = MonoNetworkManagerV2.GetInstance().SendPack(packet);
			}
		}
		else if(_rankType == CommunityGeneralLogic.MEMBER_PROGRESS_TYPE)
		{
			// Member progress is never built here, even when data is cached; it only sends the
			// search request. Its frames come from Refresh via SetupMemberProgressRank.
			SearchCommunityWritePacket packet = new SearchCommunityWritePacket(CommunityGeneralLogic.GetCurrentClickCommunityId(), SearchCommunityWritePacket.MESSAGE_TYPE_DIRECTLY_FROM_ID);
			MonoNetworkManagerV2.GetInstance().SendPack(packet);
		}

	}

	public virtual void Refresh(int rankType)
	{
		// Stale calls for a tab that is no longer shown are ignored, so they cannot overwrite the
		// current content.
		if(_rankType != rankType)
		{
			return;
		}

		SetupScrollValue();

		ClearContent();

		if(_rankType == CommunityGeneralLogic.REAL_TIME_RANK_TYPE)
		{
			SetupCommunityRankList();
		}
		else if(_rankType == CommunityGeneralLogic.TOTAL_RANK_TYPE)
		{
			SetupCommunityRankList();
		}
		else if(_rankType == CommunityGeneralLogic.FINISH_RANK_TYPE)
		{
			SetupCommunityRankList();

			SetupFinishTotalNum();
		}
		else if(_rankType == CommunityGeneralLogic.MEMBER_PROGRESS_TYPE)
		{
			SetupMemberProgressRank();
		}
	}

	public virtual void SetupCommunityRankList()
	{
		List<CommunityItem> communityRankList = null;

		if(_rankType == CommunityGeneralLogic.REAL_TIME_RANK_TYPE)
		{
			communityRankList = CommunityGeneralLogic.GetCommunityRankList();

			if(communityRankList == null)
			{
				return;
			}
		}
		else if(_rankType == CommunityGeneralLogic.TOTAL_RANK_TYPE)
		{
			// Finds the index of the clicked community. If it is absent, the loop ends with the
			// index equal to Count.
			communityRankList = CommunityGeneralLogic.GetGetCommunityWeekTotalGoldRankList();
			
			if(communityRankList == null)
			{
				return;
			}

			int desireCommunityId;
			for(desireCommunityId = 0; desireCommunityId < communityRankList.Count; desireCommunityId++)
			{
				if(communityRankList[desireCommunityId].GetId() == CommunityGeneralLogic.GetCurrentClickCommunityId())
				{
					break;
				}
			}

			int scrollValueIndex;
			// Clamps the index to [1, Count-2], then converts it to an offset of (index-1)*135+30.
			// With Count 10: clicked index 0 gives 30, index 5 gives 570, and not found gives
			// index 8, which is 975. An empty list gives index 1, which is 30.
			if(desireCommunityId < 1)
			{
				scrollValueIndex = 1;
			}
			else if(desireCommunityId > communityRankList.Count - 2)
			{
				scrollValueIndex = communityRankList.Count - 2;
			}
			else
			{
				scrollValueIndex = desireCommunityId;
			}

			communityRankCenterScrollValue = (scrollValueIndex - 1) * ABOVE_LIMIT_START_X + ABOVE_LIMIT_START_Y;
		}
		else if(_rankType == CommunityGeneralLogic.FINISH_RANK_TYPE)
		{
			communityRankList = CommunityGeneralLogic.GetCommunityFinishRankList();
			
			if(communityRankList == null)
			{
				return;
			}
		}

		for(int i = 0; i < communityRankList.Count; i++)
		{
			// Frames are keyed by the id as a string, so a repeated id in the list adds only one
			// frame.
			if(_scroller.HasFrame(communityRankList[i].GetId()+string.Empty))
			{
				continue;
			}

			AddCommunityRankFrame(new CommunityRankFrame(communityRankList[i], _rankType));		
		}

		FinishSetupCommunityRankList();
	}

	public virtual void SetupMemberProgressRank()
	{
		if(_rankType != CommunityGeneralLogic.MEMBER_PROGRESS_TYPE)
		{
			return;
		}

		// This reads the list for CURRENT_COMMUNITY_ID rather than the clicked id that
		// ShowRankType sent in its request.
		List<MemberItem> progressRankList = CommunityGeneralLogic.GetMemberProgressRankListByCommunityId(CommunityGeneralLogic.CURRENT_COMMUNITY_ID);

		for(int i = 0; i < progressRankList.Count; i++)
		{
			if(_scroller.HasFrame(string.Empty+progressRankList[i].GetPlayerId()))
			{
				continue;
			}

			// Each frame calls ShowMemberDetail when clicked. Its star background, level and
			// combined display are set before placement.
			MemberFrame memberFrame = new MemberFrame(new CompilerGenerated.MemberButtonClickHandler(ShowMemberDetail), progressRankList[i]);
			memberFrame.ChangeStarBackground(progressRankList[i].GetProgressNum());
			memberFrame.ChangeLevelId(progressRankList[i].GetCurrentLevelId());
			memberFrame.UpdateCommunityRankMultipleComponents();
			AddMemberFrame(memberFrame);
		}

		FinishSetupCommunityRankList();
	}

	private void AddMemberFrame(MemberFrame memberFrame)
	{
		_memberFrameList.Add(memberFrame);
		
		// The zero-based index is split into a column (remainder) and a row (quotient). The third
		// frame is column 0, row 1, placed at (-204, 135). The second is column 1, row 0, placed
		// at (206, 0).
		int repeatId = (_memberFrameList.Count-1) % MAX_COUNT_PER_ROW;
		int colId = (_memberFrameList.Count-1) / MAX_COUNT_PER_ROW;
		
		Vector3 targetTransformationLocalScale = new Vector3(BELOW_START_X + repeatId * BELOW_OFFSET_X, BELOW_START_Y + colId * BELOW_OFFSET_Y,0);
		
		_scroller.AddFrameAtPosition(memberFrame, targetTransformationLocalScale);
	}

	public virtual void Start ()
	{
	
	}

	public virtual void Update ()
	{
		// While any listed dialog exists, scrolling and frame input are both suspended for the
		// whole frame.
		if(GameObject.FindWithTag("ConnectionDialog") != null
		   || GameObject.FindWithTag("ErrorDialog") != null
		   || GameObject.FindWithTag("ExceptionAlertDialog") != null
		   || GameObject.FindWithTag("GeneralSingleButtonDialog") != null
		   || GameObject.FindWithTag("GeneralDoubleButtonDialog") != null
		   || GameObject.FindWithTag("ViewCommunityDetailDialog") != null
		   )
		{
			return;
		}

		if(_scroller != null)
		{
			_scroller.UpdateScroll();
			
			// Frames take input only when the scroller is idle and in range, so a drag does not
			// also trigger a frame.
			if(!_scroller.IsBusy())
			{
				if(_scroller.IsInRange())
				{
					for(int i=0; i<_communityRankFrameList.Count; i++)
					{
						_communityRankFrameList[i].ProcessInput();
					}

					for(int i = 0; i < _memberFrameList.Count; i++)
					{
						_memberFrameList[i].ProcessInput();
					}
				}
			}
		}
	}

	public virtual void OnDrawGizmos()
	{
		if(_scroller != null)
			_scroller.DrawGizmos();
	}
	
	public virtual void Destroy()
	{
		// Saves the scroll offset first so the static value survives the destroy.
		SetupScrollValue();
		
		ClearContent();

		Destroy(this.gameObject);
	}
	#endregion

	/// <summary>
	/// Needs _scroller, which is created in Awake. The finish-count overlay is found by name and
	/// removed as well, so it does not linger when switching away from the finish tab.
	/// </summary>
	public virtual void ClearContent()
	{
		for(int i = 0; i < _communityRankFrameList.Count; i++)
		{
			_communityRankFrameList[i].DestroyViews();
		}
		_communityRankFrameList.Clear();

		for(int i = 0; i < _memberFrameList.Count; i++)
		{
			_memberFrameList[i].Destroy();
		}
		_memberFrameList.Clear();

		_scroller.ClearFrames();

		if(GameObject.Find("FinishCommunityNumContent"))
		{
			Destroy(GameObject.Find("FinishCommunityNumContent"));
		}
	}

	public virtual void AddCommunityRankFrame(CommunityRankFrame communityRankFrame)
	{
		_communityRankFrameList.Add(communityRankFrame);
		
		int colId = _communityRankFrameList.Count-1;

		// Stacks one column at x 0, with each new frame 135 below the previous one in y.
		Vector3 targetTransformationLocalScale = new Vector3(PLACE_START_X, colId * PLACE_SPEND_OFFSET_X + PLACE_START_Y,0);
		
		_scroller.AddFrameAtPosition(communityRankFrame, targetTransformationLocalScale);
	}

	private void SetupScrollValue()
	{
		// Only these two tabs store a live offset. Weekly total recomputes its value, and the
		// finish tab keeps none.
		if(_rankType == CommunityGeneralLogic.REAL_TIME_RANK_TYPE)
		{
			communityRankScrollValue = _scroller.GetScrollY();
		}
		else if(_rankType == CommunityGeneralLogic.MEMBER_PROGRESS_TYPE)
		{
			friendScrollValue = _scroller.GetScrollY();
		}
	}

	private void FinishSetupCommunityRankList()
	{
		if(_rankType == CommunityGeneralLogic.REAL_TIME_RANK_TYPE)
		{
			// setPosition's return value replaces the stored offset, so the next save and restore
			// start from what was actually applied.
			communityRankScrollValue = _scroller.setPosition(communityRankScrollValue);
		}
		else if(_rankType == CommunityGeneralLogic.TOTAL_RANK_TYPE)
		{
			communityRankCenterScrollValue = _scroller.setPosition(communityRankCenterScrollValue);
		}
		else if(_rankType == CommunityGeneralLogic.MEMBER_PROGRESS_TYPE)
		{
			friendScrollValue = _scroller.setPosition(friendScrollValue);
		}
	}

	private void SetupFinishTotalNum()
	{
		// Reuses an existing overlay by name; only when none exists is it loaded and placed at
		// (half width, -half height, z 150).
		GameObject finishTotalNumContent = GameObject.Find("FinishCommunityNumContent");
		
		if(finishTotalNumContent == null)
		{
			finishTotalNumContent = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/FinishCommunityNumContent")) as GameObject;
			finishTotalNumContent.name = "FinishCommunityNumContent";
			finishTotalNumContent.transform.position = new Vector3(GlobalVars.GetScreenWidthForAspect() / 2, -(GlobalVars.GetScreenHeightForAspect() / 2), 150);
		}
		
		// The text is the localized label, a space, and the average finish number.
		CommonMenuUIData.SetTextWithFont(finishTotalNumContent.transform.Find("DespText"), LocalizationGeneralLogicData.GetText(FINISH_NUM_TEXT_ID) + " " + CommunityGeneralLogic.GetCommunityFinishTotalRankAverageNum(), CommonMenuUIData.ColorGrayMedium, true);
	}

	internal void ShowMemberDetail(MemberItem memberItem)
	{
		// Clicking the player's own entry does nothing, and a second dialog is not opened while
		// one with the tag exists.
		if(memberItem.GetPlayerId() == PlayerGeneralLogicV2.GetUserId())
		{
			return;
		}

		if(GameObject.FindWithTag("ViewMemberDetailDialog") == null)
		{
			// The new instance is found again by tag before Init, so the loaded prefab must carry
			// that tag.
			Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/ViewMemberDetailDialog")).name = "ViewMemberDetailDialog";
			((MonoViewMemberDetailDialog)GameObject.FindWithTag("ViewMemberDetailDialog").GetComponent(typeof(MonoViewMemberDetailDialog))).Init(memberItem);
		}
	}
}
