/*
 * Builds and runs the player's own community page: a vertical scroller holding one community
 * detail frame and a grid of member frames, plus a back button and a button that jumps to the
 * community stage. Awake creates the scroller, sized to the screen aspect category, and the two
 * buttons. Init then fills the scroller from the player's community item, and Refresh tears the
 * frames down and rebuilds them the same way. Update forwards input only while none of a set of
 * tagged dialogs exists. The static scroll offset is saved before each teardown and reapplied
 * after each rebuild, so it carries over to later instances of this page.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using CompilerGenerated;

[Serializable]
public class MonoMyCommunityPageManager : MonoBehaviour 
{
	public static int MEMBER_TEXT_ID = 10479;
	public static int JUMP_TO_COMMUNITY_STAGE_BUTTON_TEXT_ID = 10757;
	
	/// <summary>
	/// Owns the layout of the page's frames; the two AddToScroller overloads place each frame at an
	/// offset relative to it.
	/// </summary>
	private VerticalScrollerBase _scroller;
    private CommunityDetailFrame _communityFrame;
	/// <summary>
	/// Member frames in insertion order; a frame's position in this list decides its grid cell in
	/// AddToScroller.
	/// </summary>
	private  List<MemberFrame> _memberFrameList;
	private BackButton _backButton;
	private GeneralFunctionButtonBase _communityStageButton;
	
	/// <summary>
	/// Static so the scroll offset survives Destroy and is reapplied by the next instance's
	/// SetInitPosition; zero means there is nothing to restore.
	/// </summary>
	private static float _scrollerPosition;
	
	// Scroller Information
	private static int MEMBER_FRAME_PER_ROW = 2;
	/// <summary>
	/// With two frames per row, a member's cell is (index % 2, index / 2); these units are the
	/// column and row spacing added to the first cell's offset.
	/// </summary>
	private static int MEMBER_FRAME_HORIZIONAL_UNIT = 410;
	private static int MEMBER_FRAME_VERTICAL_UNIT = 135;
	private static int COMMUNITY_DETAIL_FRAME_HEIGHT_DIFF_TO_TOP = 25;
	private static int COMMUNITY_DETAIL_FRAME_WIDTH_DIFF_TO_TOP = 95;
	private static int FRONT_MEMBER_FRAME_VERTICAL_UNIT = -170;
	private static int FRONT_RESTRICTED_VERTICAL_POSITION = 280;
	public static int TOP_RESTRICT = 230;
	public static int TOP_RESTRICT_IPAD = 230;
	public static int TOP_RESTRICT_IPHONE_5 = 230;
	public static float MOVE_RATIO = 1.0f;
	
	private static int LOWER_RESTRICT = 140;
	private static int LOWER_RESTRICT_IPAD = 148;
	private static int LOWER_RESTRICT_IPHONE_5 = 140;
	
	private static int SIDE_RESTRICT = 20;
	private static int SIDE_RESTRICT_IPAD = 20;
	private static int SIDE_RESTRICT_IPHONE_5 = 20;
	
	#region STAGE1: AWAKE()
	public virtual void Awake()
	{	
		// The three branches differ only in which restrict constants trim the scroller's area in
		// from the half-screen extents.
		if( GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard )
		{
			this._scroller = new VerticalScrollerBase(
				this.transform, 
				GlobalVars.GetScreenHeightForAspect() / 2 - MonoMyCommunityPageManager.TOP_RESTRICT_IPAD, 
				- GlobalVars.GetScreenWidthForAspect() / 2, 
				GlobalVars.GetScreenWidthForAspect() / 2, 
				GlobalVars.GetScreenHeightForAspect() / 2 - MonoMyCommunityPageManager.LOWER_RESTRICT_IPAD, 
				- GlobalVars.GetScreenHeightForAspect() / 2 + MonoMyCommunityPageManager.SIDE_RESTRICT_IPAD, 
				MonoMyCommunityPageManager.MOVE_RATIO);
		}
		else if( GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide )
		{
			this._scroller = new VerticalScrollerBase(
				this.transform, 
				GlobalVars.GetScreenHeightForAspect() / 2 - MonoMyCommunityPageManager.TOP_RESTRICT_IPHONE_5, 
				- GlobalVars.GetScreenWidthForAspect() / 2, 
				GlobalVars.GetScreenWidthForAspect() / 2, 
				GlobalVars.GetScreenHeightForAspect() / 2 - MonoMyCommunityPageManager.LOWER_RESTRICT_IPHONE_5, 
				- GlobalVars.GetScreenHeightForAspect() / 2 + MonoMyCommunityPageManager.SIDE_RESTRICT_IPHONE_5, 
				MonoMyCommunityPageManager.MOVE_RATIO);
		}
		else
		{
			this._scroller = new VerticalScrollerBase(
				this.transform, 
				GlobalVars.GetScreenHeightForAspect() / 2 - MonoMyCommunityPageManager.TOP_RESTRICT, 
				- GlobalVars.GetScreenWidthForAspect() / 2, 
				GlobalVars.GetScreenWidthForAspect() / 2, 
				GlobalVars.GetScreenHeightForAspect() / 2 - MonoMyCommunityPageManager.LOWER_RESTRICT, 
				- GlobalVars.GetScreenHeightForAspect() / 2 + MonoMyCommunityPageManager.SIDE_RESTRICT, 
				MonoMyCommunityPageManager.MOVE_RATIO);
		}
		// Stays null until SetupCommunityDetail finds a community, which is why Refresh, Update
		// and Destroy check it first.
		this._communityFrame = null;
		this._memberFrameList = new  List<MemberFrame>();
		GameObject backButtonClone = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as GameObject;
		this._backButton = new  BackButton(
			backButtonClone.transform, 
			new ButtonCallback(this.BackCallBack));
		
		GameObject communityStageButtonClone = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/CommunityStageButton")) as GameObject;
		CommonMenuUIData.SetTextById(
			communityStageButtonClone.transform.Find("ButtonText"),
			MonoMyCommunityPageManager.JUMP_TO_COMMUNITY_STAGE_BUTTON_TEXT_ID,
			CommonMenuUIData.ColorWhite,
			true);
		// Placed at a fixed offset from the back button rather than by screen size, so it follows
		// wherever the back button prefab sits.
		communityStageButtonClone.transform.position = this._backButton.GetButtonTransform().position +
			new Vector3(2, -74, 0);
		this._communityStageButton = new  GeneralFunctionButtonBase(
			communityStageButtonClone.transform, 
			new ButtonCallback(this.JumpToCommunityStage),
			100, 60);
	}
	#endregion
	#region STAGE2: INIT()
	public virtual void Init()
	{
		this.SetupCommunityDetail();
	}
	
	public virtual void  SetupCommunityDetail()
	{
		// With no community the page stays empty, and the saved scroll offset is not reapplied.
		CommunityItem communityItem = CommunityGeneralLogic.GetSelfCommunityItem();
		if( communityItem == null )
			return;
		
		this._communityFrame = new CommunityDetailFrame(communityItem);
		this.AddToScroller(this._communityFrame);
		
		List<MemberItem> memberItemList = communityItem.GetMembers();
		for(int i = 0; i < memberItemList.Count; i ++ )
		{
			// Skips a member when the scroller already reports a frame under that member's
			// player-id string, so a repeated entry yields only one frame.
			if( this._scroller.HasFrame(string.Empty + memberItemList[i].GetPlayerId()) )
				continue;
			
			MemberFrame memberFrame = new  MemberFrame(
				new  MemberButtonClickHandler(this.MemberFrameButtonCallBack), memberItemList[i]);
			memberFrame.SetInitPosition(memberItemList[i].GetPosition());
			memberFrame.SetCurrentPosition(memberItemList[i].GetPosition());
			this.AddToScroller(memberFrame);
		}
		
		// The member count label is found by name: an existing one is reused on Refresh, and a
		// missing one is instantiated and placed at (half width, minus half height, 150).
		GameObject memberTextGameObject = GameObject.Find("MemberListContent");
		if( memberTextGameObject == null )
		{
			memberTextGameObject = (UnityEngine.Object.Instantiate(
				AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendListContent"))) as GameObject;
			memberTextGameObject.name = "MemberListContent";
			memberTextGameObject.transform.position =
				new Vector3(
					GlobalVars.GetScreenWidthForAspect() / 2, 
					- GlobalVars.GetScreenHeightForAspect() / 2, 
					150);
		}
		
		// Shows the localized label followed by the counts, e.g. " 12 / 30" for 12 members out of
		// a maximum of 30.
		CommonMenuUIData.SetTextWithFont(
		     memberTextGameObject.transform.Find("DespText"),
		     LocalizationGeneralLogicData.GetText(
		     MonoMyCommunityPageManager.MEMBER_TEXT_ID) + " " +
		     communityItem.GetMemberCount() + " / " + communityItem.GetMaxMemberCount(),
		     CommonMenuUIData.ColorGrayMedium,
		     true);
		
		// Runs after all frames are added, so the restored offset applies to the rebuilt content.
		this.SetInitPosition();
	}
	#endregion
	#region STAGE3: REFRESH()
	public virtual void  Refresh()
	{
		// Saves the offset before ClearFrames resets the scroller, so SetupCommunityDetail can
		// restore it after rebuilding.
		this.GetInitPosition();
		
		if(this._communityFrame != null)
			this._communityFrame.DestroyViews();
		
		for(int i = 0; i < this._memberFrameList.Count; i ++ )
			this._memberFrameList[i].Destroy();
		
		this._memberFrameList.Clear();
		// Both the list and the scroller must be emptied: otherwise HasFrame would still find
		// every old member and skip them all, and grid indices would continue past the old frames.
		this._scroller.ClearFrames();
		this.SetupCommunityDetail();
	}
	#endregion
	#region STAGE4: START()
	public virtual void Start()
	{
		
	}
	#endregion
	#region STAGE5: UPDATE()
	public virtual void Update()
	{
		// Any open dialog or overlay with one of these tags freezes the whole page, so taps on it
		// do not reach the buttons or scroller behind it.
		if( GameObject.FindWithTag("ConnectionDialog") != null ||
			GameObject.FindWithTag("ErrorDialog") != null ||
			GameObject.FindWithTag("ExceptionAlertDialog") != null ||
			GameObject.FindWithTag("GeneralSingleButtonDialog") != null ||
			GameObject.FindWithTag("GeneralDoubleButtonDialog") != null ||
			GameObject.FindWithTag("ViewMemberDetailDialog") != null ||
			GameObject.FindWithTag("FriendDetailPageManager") != null ||
			GameObject.FindWithTag("ViewBadgeDetailDialog") != null )
			return;
		
		this._backButton.ProcessInput();
		this._communityStageButton.ProcessInput();
		if( this._scroller != null )
		{
			this._scroller.UpdateScroll();
			// Frame work waits while the scroller is busy; member taps are further limited to when
			// the scroller is in range, while effect positions update either way.
			if( !this._scroller.IsBusy() )
			{
				if( this._scroller.IsInRange() )
				{
					if(this._communityFrame != null)
						this._communityFrame.RefreshButtons();
					for(int i = 0; i < this._memberFrameList.Count; i ++ )
						this._memberFrameList[i].ProcessInput();
				}
				for(int i = 0; i < this._memberFrameList.Count; i ++ )
					this._memberFrameList[i].OnScreenEffectLocationUpdate();
			}
		}
	}
	#endregion
	public virtual void  OnDrawGizmos()
	{
		if( this._scroller != null )
			this._scroller.DrawGizmos();
	}
	
	#region STAGE FINAL: DESTROY()
	public virtual void  Destroy()
	{
		// Saving the offset here lets the next instance of this page reopen at the same scroll
		// position.
		this.GetInitPosition();
		if(this._communityFrame != null)
			this._communityFrame.DestroyViews();
		for(int i = 0; i < this._memberFrameList.Count; i ++ )
			this._memberFrameList[i].Destroy();
		
		this._backButton.DestroyButton();
		this._communityStageButton.DestroyTransform();
		UnityEngine.Object.Destroy(this.gameObject);
		
		// The member count label is not destroyed with this object, so it is looked up by name and
		// destroyed separately.
		if(GameObject.Find("MemberListContent"))
			UnityEngine.Object.Destroy(GameObject.Find("MemberListContent"));
	}
	#endregion
	
	private void  AddToScroller(CommunityDetailFrame tempFrame)
	{
		this._communityFrame = tempFrame;
		// Uses the fixed offset (25, 95, 0) in the scroller; the frame is also kept in
		// _communityFrame for later refresh and teardown.
		this._scroller.AddFrameAtPosition(tempFrame,
			new Vector3(
				MonoMyCommunityPageManager.COMMUNITY_DETAIL_FRAME_HEIGHT_DIFF_TO_TOP,
				MonoMyCommunityPageManager.COMMUNITY_DETAIL_FRAME_WIDTH_DIFF_TO_TOP,
				0));
	}

	private void AddToScroller(MemberFrame tempFrame)
	{
		this._memberFrameList.Add(tempFrame);
		// The index is Count - 1 after the add: the first frame gets cell (0,0) at (-170, 280),
		// the second (1,0) at (240, 280), and the third (0,1) at (-170, 415).
		int horizionalStep = (this._memberFrameList.Count - 1) % MonoMyCommunityPageManager.MEMBER_FRAME_PER_ROW;
		int verticalStep = (this._memberFrameList.Count - 1) / MonoMyCommunityPageManager.MEMBER_FRAME_PER_ROW;
		Vector3 relativePosition = 
			new Vector3(
				(int)(MonoMyCommunityPageManager.FRONT_MEMBER_FRAME_VERTICAL_UNIT + horizionalStep * MonoMyCommunityPageManager.MEMBER_FRAME_HORIZIONAL_UNIT),
				MonoMyCommunityPageManager.FRONT_RESTRICTED_VERTICAL_POSITION + verticalStep * MonoMyCommunityPageManager.MEMBER_FRAME_VERTICAL_UNIT,
				0);
		this._scroller.AddFrameAtPosition(tempFrame, relativePosition);
	}

	public virtual void MemberFrameButtonCallBack(MemberItem memberItem)
	{
		// Tapping the player's own entry does nothing.
		if( memberItem.GetPlayerId() == PlayerGeneralLogicV2.GetUserId() )
			return;
		
		// Opens at most one member dialog; the tag lookup right after instantiation needs the
		// prefab to carry the ViewMemberDetailDialog tag.
		if(GameObject.FindWithTag("ViewMemberDetailDialog") == null)
		{
			GameObject viewMemberDetailDialogClone = UnityEngine.Object.Instantiate(
				AssetBundleDataV2.LoadAsset("MenusV2/Community/ViewMemberDetailDialog")) as GameObject;
			viewMemberDetailDialogClone.name = "ViewMemberDetailDialog";
			(GameObject.FindWithTag("ViewMemberDetailDialog").
				GetComponent(typeof(MonoViewMemberDetailDialog))
				as MonoViewMemberDetailDialog).Init(memberItem);
		}
	}
	
	public virtual void  BackCallBack()
    {
		// Tears this page down first, then brings back the friend top menu only if it is not
		// already present.
		this.Destroy();
		if(GameObject.Find("FriendTopBtnManager") == null)
		{
			UnityEngine.Object.Instantiate(
				AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendTopBtnManager"))
				.name = "FriendTopBtnManager";
		}
    }

	public virtual void JumpToCommunityStage()
	{
		this.Destroy();
		// Puts the map into special mode on the community stage, then switches the main menu to
		// tab 0 if that tab bar exists.
		MapGeneralLogicV2.UseSpecialMode();
		MapGeneralLogicV2.SetSpecialStage(MapGeneralLogicDataV2.COMMUNITY_STAGE_ID);
		if (GameObject.FindWithTag("MainMenuTab"))
			(GameObject.FindWithTag("MainMenuTab")
				.GetComponent(typeof(MonoMainMenuTab))
				as MonoMainMenuTab).ChangeActiveTab(0);
	}
	
	#region SPECIAL FUNCTIONS: GetInitPosition() and SetInitPosition()
	private void  GetInitPosition()
	{
		_scrollerPosition = this._scroller.GetScrollY();
	}
	
	private void  SetInitPosition()
	{
		// The value returned by setPosition replaces the saved offset.
		if(_scrollerPosition != 0)
			_scrollerPosition = this._scroller.setPosition(_scrollerPosition);
	}
	#endregion
	
	public virtual void ViewBadgeList()
	{
		CommunityItem communityItem = CommunityGeneralLogic.GetSelfCommunityItem();
		if (communityItem == null)
			return;
		
		// Destroys whichever my-community page is found by tag, then opens the badge box for the
		// same community unless one is already open.
		if (GameObject.FindWithTag("MyCommunityPageManager"))
			(GameObject.FindWithTag("MyCommunityPageManager")
				.GetComponent(typeof(MonoMyCommunityPageManager)) 
				as MonoMyCommunityPageManager).Destroy();
		
		if (GameObject.FindWithTag("BadgeBoxPageManager") == null)
		{
			UnityEngine.Object.Instantiate(
				AssetBundleDataV2.LoadAsset("MenusV2/Community/BadgeBoxPageManager"))
				.name = "BadgeBoxPageManager";
			(GameObject.FindWithTag("BadgeBoxPageManager")
				.GetComponent(typeof(MonoBadgeBoxPageManager))
				as MonoBadgeBoxPageManager).Init(
					MonoBadgeBoxPageManager.FROM_MY_COMMUNITY_VIEW_BADGE, communityItem, null);
		}
	}
}
