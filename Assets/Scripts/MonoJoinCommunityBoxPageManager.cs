/*
 * Shows a scrollable list of suggested communities to join, with a back button. Awake builds the
 * scroller and back button. Init either uses the cached community list or requests it, and Refresh
 * rebuilds the frames from the cache. The scroll offset is static, so a later instance starts
 * where the last one was left. The back button tears the page down and restores the friend top
 * menu.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MonoJoinCommunityBoxPageManager : MonoBehaviour
{
	#region Constants Variables
	private int PLACE_SPEND_OFFSET_X = 135;
	private int PLACE_START_X = 0;
	private int PLACE_START_Y = 0;
	public static int TOP_RESTRICT = 230;
	public static int TOP_RESTRICT_IPAD = 230;
	public static int TOP_RESTRICT_IPHONE_5 = 230;
	public static float MOVE_RATIO = 1.0f;

	/// <summary>
	/// The only value that differs by aspect category. The standard category uses 148 and the
	/// others 140, so only the scroller's fourth argument changes.
	/// </summary>
	private int CONTENT_BUTTON_LEFT_X = 140;
	private int CONTENT_BUTTON_LEFT_X_IPAD = 148;
	private int CONTENT_BUTTON_LEFT_X_IPHONE_5 = 140;
	
	private int CONTENT_BUTTON_BOTTOM_Y = 20;
	private int CONTENT_BUTTON_BOTTOM_Y_IPAD = 20;
	private int CONTENT_BUTTON_BOTTOM_Y_IPHONE_5 = 20;

	private static int NO_JOIN_COMMUNITY_TEXT_ID = 10478;
	#endregion

	private VerticalScrollerBase _scroller;
	private List<CommunityFrame> _communityFrameList;
	private BackButton _backButton;

	/// <summary>
	/// Shared across instances; saved on Refresh and Destroy and reapplied after each build.
	/// </summary>
	private static float scrollValue = 0f;

	#region Core Methods
	public virtual void Awake()
	{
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

		_communityFrameList = new List<CommunityFrame>();
		
		// The back button is created separately from this object and is released in Destroy
		// through DestroyButton.
		GameObject backButtonGameObject = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as GameObject;
		_backButton = new BackButton(backButtonGameObject.transform, new CompilerGenerated.ButtonCallback(BackCallBack));

	}

	public virtual void Init()
	{
		// Without cached data, only the suggestion request is sent, and no frames appear until
		// Refresh runs.
		if(CommunityGeneralLogic.IsCommunityListFetched() == true)
		{
			SetupCommunityList();
		}
		else
		{
			CommunitySuggestWritePacket packet = new CommunitySuggestWritePacket();
			bool sentPacket = MonoNetworkManagerV2.GetInstance().SendPack(packet);
		}
	}

	public virtual void Refresh()
	{
		// Saves the offset before the frames are cleared, so the rebuilt list can return to it.
		SetupScrollValue();
		
		for(int i = 0; i < _communityFrameList.Count; i++)
		{
			_communityFrameList[i].DestroyViews();
		}
		_communityFrameList.Clear();

		_scroller.ClearFrames();

		SetupCommunityList();
	}

	public virtual void SetupCommunityList()
	{
		List<CommunityItem> suggestCommunityList = CommunityGeneralLogic.GetCommunityList();
		
		if(suggestCommunityList == null)
		{
			return;
		}
		
		for(int i = 0; i < suggestCommunityList.Count; i++)
		{
			// A repeated community id yields only one frame, since frames are keyed by the id
			// string.
			if(_scroller.HasFrame(suggestCommunityList[i].GetId()+string.Empty))
			{
				continue;
			}
			AddCommunityFrame(new CommunityFrame(suggestCommunityList[i]));
		}

		// The placeholder text is shown by scaling it to 8 and hidden by scaling it to zero. This
		// holds even when a list of duplicates leaves fewer frames than entries.
		if(suggestCommunityList.Count == 0)
		{
			CommonMenuUIData.SetTextById(transform.Find("NoJoinCommunityText"), NO_JOIN_COMMUNITY_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
			transform.Find("NoJoinCommunityText").localScale = Vector3.one * 8;
		}
		else
		{
			transform.Find("NoJoinCommunityText").localScale = Vector3.zero;
		}

		FinishSetupCommunityList();
	}

	public virtual void Start()
	{
	
	}

	public virtual void Update()
	{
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

		// The back button takes input every frame unless a listed dialog is open, even while the
		// scroller is busy.
		_backButton.ProcessInput();

		if(_scroller != null)
		{
			_scroller.UpdateScroll();
			
			if(!_scroller.IsBusy())
			{
				if(_scroller.IsInRange())
				{
					for(int i=0; i<_communityFrameList.Count; i++)
					{
						_communityFrameList[i].ProcessInput();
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
		// The offset is stored before teardown, so it carries over to the next instance.
		SetupScrollValue();
		
		for(int i = 0; i < _communityFrameList.Count; i++)
		{
			_communityFrameList[i].DestroyViews();
		}

		_backButton.DestroyButton();

		Destroy(this.gameObject);
	}
	#endregion

	public virtual void AddCommunityFrame(CommunityFrame communityFrame)
	{
		_communityFrameList.Add(communityFrame);
		
		int colId = _communityFrameList.Count-1;
	
		// Frames stack in one column, 135 apart, so frame n sits at y = n * 135.
		Vector3 targetTransformationLocalScale = new Vector3(PLACE_START_X, colId * PLACE_SPEND_OFFSET_X + PLACE_START_Y,0);
		
		_scroller.AddFrameAtPosition(communityFrame, targetTransformationLocalScale);
	}
	
	public virtual void BackCallBack()
	{
		// The page is torn down first. The friend top menu is then created only if none exists by
		// that name, which avoids a duplicate.
		Destroy();

		if(GameObject.Find("FriendTopBtnManager") == null)
		{
			Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendTopBtnManager")).name = "FriendTopBtnManager";
		}
	}
	
	private void SetupScrollValue()
	{
		scrollValue = _scroller.GetScrollY();
	}
	
	private void FinishSetupCommunityList()
	{
		// A stored value of 0 skips setPosition, leaving the scroller at its initial position.
		if(scrollValue == 0)
		{
			return;
		}

		scrollValue = _scroller.setPosition(scrollValue);
	}
}
