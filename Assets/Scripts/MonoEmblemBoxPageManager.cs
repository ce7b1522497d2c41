/*
 * Builds and drives a vertically scrolling two-column grid of emblem frames. Awake creates the
 * scroller, sized by screen aspect category, and a back button. Init checks the equipped emblem,
 * fills the grid and then restores the scroll offset kept in the static _scrollerOffset. Refresh
 * and Destroy both save that offset first, so a rebuilt or reopened page returns to the same
 * scroll position. Update blocks all input while any of several tagged dialogs is open, and frames
 * get input only while the scroller is idle and in range. Tapping a frame opens either a
 * confirm-remove dialog or an emblem detail dialog.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CompilerGenerated;

[Serializable]
public class MonoEmblemBoxPageManager : MonoBehaviour
{
	[NonSerialized]
	public static int		CONTENT_TEXT_ID = 10878;
	[NonSerialized]
	public static int		HINT_TITLE_TEXT_ID = 10470;
	[NonSerialized]
	public static int		HINT_CONFIRM_REMOVE_DESP_TEXT_ID = 10882;
	[NonSerialized]
	public static int		HINT_CONFIRM_BUTTON_TEXT_ID = 10006;
	[NonSerialized]
	public static int		HINT_CANCEL_BUTTON_TEXT_ID = 10040;
	[NonSerialized]
	public static int		NO_EMBLEM_TEXT_ID = 10928;
	[NonSerialized]
	public static int		SORT_DEFAULT_TEXT_ID = 10147;
	[NonSerialized]
	public static int		SORT_TIME_TEXT_ID = 10148;
	[NonSerialized]
	public static int		SORT_RARITY_TEXT_ID = 10149;
	
	
	
	[NonSerialized]
	public static int		FROM_TOP_TO_EMBLEM = 1;
	
	/// <summary>
	/// Set by Init and kept across Refresh. Only FROM_TOP_TO_EMBLEM is accepted: Init,
	/// BackCallBack, Init_Scroller and Init_Scroller_Done all throw on any other value.
	/// </summary>
	private int _scanior;
	
	/// <summary>
	/// Number of columns in the grid; Add_FromTopToEmblem uses it as both the modulus and the
	/// divisor.
	/// </summary>
	[NonSerialized]
	static int EMBLEM_LIST_SIZE = 2;
	
	
	/// <summary>
	/// Pixel spacing between grid cells. DEFAULT_START_POS_X is the x of column 0, so column 1 sits
	/// at -170 + 410 = 240.
	/// </summary>
	[NonSerialized]
	static int EMBLEM_X_DISTANCE = 410;
	[NonSerialized]
	static int EMBLEM_Y_DISTANCE = 135;
	[NonSerialized]
	static int DEFAULT_START_POS_X = -170;
	
	[NonSerialized]
	public static int   	TOP_RESTRICT 				= 230;
	[NonSerialized]
	public static int   	TOP_RESTRICT_IPAD 				= 230;
	[NonSerialized]
	public static int   	TOP_RESTRICT_IPHONE_5 				= 230;
	
	
	[NonSerialized]
	public static float   	MOVE_RATIO 				= 1f;
	
	[NonSerialized]
	static int 				DOWN_RESTRICT = 140;
	[NonSerialized]
	static int 				DOWN_RESTRICT_IPAD = 148;
	[NonSerialized]
	static int 				DOWN_RESTRICT_IPHONE_5 	= 140;
	
	[NonSerialized]
	static int 				RIGHT_RESTRICT = 20;
	[NonSerialized]
	static int 				RIGHT_RESTRICT_IPAD = 20;
	[NonSerialized]
	static int 				RIGHT_RESTRICT_IPHONE_5 = 20;
	
	/// <summary>
	/// Base y of row 0. No code in this class assigns it, so it keeps the static default of 0.
	/// </summary>
	[NonSerialized]
	static int emblemListStartY;
	
	/// <summary>
	/// Static, so it outlives this component. Destroy stores the scroll y here, and the next Init
	/// on a new page restores it.
	/// </summary>
	[NonSerialized]
	static float _scrollerOffset;
	
	private VerticalScrollerBase _scroller;
	
	private List<EmblemFrame> _emblemFrameList;
	
	private BackButton _backButton;
	private SortButton _sortButton;
	
			
	public virtual void Awake ()
	{
		// The three branches differ only in which TOP, DOWN and RIGHT constants they subtract from
		// half the screen size. For example, with a screen height H in the default branch, the
		// first bound is H/2 - 230.
		if(GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
			_scroller
				= new VerticalScrollerBase(transform,
										 GlobalVars.GetScreenHeightForAspect()/2 - TOP_RESTRICT_IPAD,
										 -GlobalVars.GetScreenWidthForAspect()/2,
										 GlobalVars.GetScreenWidthForAspect()/2,
										 GlobalVars.GetScreenHeightForAspect()/2 - DOWN_RESTRICT_IPAD,
										 -GlobalVars.GetScreenHeightForAspect()/2 + RIGHT_RESTRICT_IPAD,
			MOVE_RATIO
			, new ButtonCallback(OnScrollingStart), new ButtonCallback(OnScrollingEnd));
		
		else if(GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
			_scroller
				= new VerticalScrollerBase(transform,
										 GlobalVars.GetScreenHeightForAspect()/2 - TOP_RESTRICT_IPHONE_5,
										 -GlobalVars.GetScreenWidthForAspect()/2,
										 GlobalVars.GetScreenWidthForAspect()/2,
										 GlobalVars.GetScreenHeightForAspect()/2 - DOWN_RESTRICT_IPHONE_5,
										 -GlobalVars.GetScreenHeightForAspect()/2 + RIGHT_RESTRICT_IPHONE_5,
			MOVE_RATIO
			, new ButtonCallback(OnScrollingStart), new ButtonCallback(OnScrollingEnd));
		
		else
			_scroller
				= new VerticalScrollerBase(transform,
										 GlobalVars.GetScreenHeightForAspect()/2 - TOP_RESTRICT,
										 -GlobalVars.GetScreenWidthForAspect()/2,
										 GlobalVars.GetScreenWidthForAspect()/2,
										 GlobalVars.GetScreenHeightForAspect()/2 - DOWN_RESTRICT,
										 -GlobalVars.GetScreenHeightForAspect()/2 + RIGHT_RESTRICT,
			MOVE_RATIO
			, new ButtonCallback(OnScrollingStart), new ButtonCallback(OnScrollingEnd));
		
		_emblemFrameList = new List<EmblemFrame>();
		
		GameObject backButton = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as GameObject;
		_backButton = new BackButton(backButton.transform, new ButtonCallback(BackCallBack));
		// No sort button is created here. Every later use checks for null first.
		_sortButton = null;
			
	}
	
	public virtual void Init(int scanior)
	{
		_scanior = scanior;

		// Runs before the grid is built, so the equipped-id checks in Init_FromTopToEmblem read
		// the checked state.
		EmblemGeneralLogic.ValidateEquippedEmblem();
		if (_scanior == FROM_TOP_TO_EMBLEM)
			Init_FromTopToEmblem();
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		// Must follow the frame building, because it positions the scroller over the frames just
		// added.
		Init_Scroller_Done();
	}
	
	public virtual void Refresh()
	{
		// Reads the scroll y before ClearFrames resets the scroller, so Init can put the view back
		// where it was.
		Init_Scroller();
		
		int i = 0;
		for(i = 0; i < _emblemFrameList.Count; i++)
			_emblemFrameList[i].DestroyView();
		_emblemFrameList.Clear();
		
		_scroller.ClearFrames();
		
		Init(_scanior);
	}
	
	
	void Init_FromTopToEmblem ()
	{
		List<EmblemItem> emblemList = EmblemGeneralLogic.GetEmblemItems();
		
		EmblemFrame tmpEmblemFrame;
		
		// The "no emblem" frame is added only when emblems exist and one is equipped. Being added
		// first, it takes the top-left cell, and it is built with 0 instead of the VIP level.
		if(emblemList.Count > 0)
			if(EmblemGeneralLogic.GetEquippedEmblemId() != EmblemGeneralLogicData.NoEmblemId)
			{
				tmpEmblemFrame
					= new EmblemFrame(new IntCallback(EmblemFrameButtonCallBack),
										EmblemGeneralLogicData.NoEmblemId, 0);
				Add_FromTopToEmblem(tmpEmblemFrame);
			}
		
		int i;
		for(i = 0; i < emblemList.Count; i++)
		{
			// Skips an emblem id the scroller already holds, so a repeated id in the list yields
			// one frame.
			if(_scroller.HasFrame("" + emblemList[i].GetEmblemID())) //check if has already added
				continue;
			
			tmpEmblemFrame
				= new EmblemFrame(new IntCallback(EmblemFrameButtonCallBack),
				                  emblemList[i].GetEmblemID(), VIPGeneralLogic.GetPlayerVipLevel());
			
			if(emblemList[i].GetEmblemID() == EmblemGeneralLogic.GetEquippedEmblemId())
				tmpEmblemFrame.ShowSelectedText();
			
			Add_FromTopToEmblem(tmpEmblemFrame);
		}
		
		// Reuses an existing content object found by name. A new one is created only when none
		// exists, at (W/2, -H/2, 150).
		GameObject emblemListContent = GameObject.Find("EmblemListContent");
		
		if(emblemListContent == null)
		{
			emblemListContent = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Emblem/EmblemListContent")) as GameObject;
			emblemListContent.name = "EmblemListContent";
			
			
			emblemListContent.transform.position
				= new Vector3(GlobalVars.GetScreenWidthForAspect()/2, -GlobalVars.GetScreenHeightForAspect()/2, 150);

		}
		
		
		// The count shown is the raw list size. It leaves out the "no emblem" frame and still
		// counts skipped duplicates.
		CommonMenuUIData.SetTextWithFont(emblemListContent.transform.Find("DespText"),
				LocalizationGeneralLogicData.GetText(CONTENT_TEXT_ID) 
				+ " " + emblemList.Count,
				CommonMenuUIData.ColorGrayMedium, true);
	
	
		// The hint is shown by scaling it to 8 and hidden by scaling it to zero, not by
		// deactivating it.
		if(emblemList.Count == 0)
		{
			CommonMenuUIData.SetTextById(transform.Find("NoEmblemText"), NO_EMBLEM_TEXT_ID,
				CommonMenuUIData.ColorGrayMedium, true);
			
			transform.Find("NoEmblemText").localScale = (Vector3.one * 8);
		}
		
		else
			transform.Find("NoEmblemText").localScale = Vector3.zero;


	}
	
	void Add_FromTopToEmblem (EmblemFrame emblemFrame)
	{
		_emblemFrameList.Add(emblemFrame);
		
		// The index of the newly added frame sets its cell. For the third frame, (3-1) % 2 = 0 and
		// (3-1) / 2 = 1, so with emblemListStartY at 0 it lands at (-170, 135).
		int col = (_emblemFrameList.Count-1) % EMBLEM_LIST_SIZE;
		int row = (_emblemFrameList.Count-1) / EMBLEM_LIST_SIZE;
		
		Vector3 position = new Vector3(DEFAULT_START_POS_X + col * EMBLEM_X_DISTANCE, 
		                               emblemListStartY + row * EMBLEM_Y_DISTANCE, 0);
		
		_scroller.AddFrameAtPosition(emblemFrame, position);
	}
	
	public virtual void Start ()
	{
		
	}
	
	
	public virtual void Update ()
	{
		// While any of these tagged dialogs exists, neither the buttons nor the scroller get input
		// for the frame.
		if(GameObject.FindWithTag("ConnectionDialog") != null ||
			GameObject.FindWithTag("ErrorDialog") != null ||
			GameObject.FindWithTag("ExceptionAlertDialog") != null ||
			GameObject.FindWithTag("ViewEmblemDetailDialog") != null ||
			GameObject.FindWithTag("GeneralSingleButtonDialog") != null ||
			GameObject.FindWithTag("GeneralDoubleButtonDialog") != null)
			return;
			
		_backButton.ProcessInput();
		
		if(_sortButton != null)
			_sortButton.ProcessInput();
		
		
		// A touch inside the sort button's range is left to that button and is not passed to the
		// scroller or the frames.
		if(_sortButton != null)
			if(_sortButton.IsInRange())
				return;
		
		
		// The scroller does not update while a sort panel is open.
		if(GameObject.FindWithTag("SortPanel") == null && _scroller != null)
		{
			_scroller.UpdateScroll();
			
			// Frames are skipped while a drag is in progress or out of range, so a scroll gesture
			// does not also tap a frame.
			if(!_scroller.IsBusy() && _scroller.IsInRange())
			{
				for (int i = 0; i < _emblemFrameList.Count; i++)
					_emblemFrameList[i].ProcessInput();
			}
		
		}
	}
	
	/// <summary>
	/// Called by the scroller when a drag begins. OnScrollingEnd turns the frames back on when it
	/// ends.
	/// </summary>
	public virtual void OnScrollingStart ()
	{
		int i;
		for (i = 0; i < _emblemFrameList.Count; i++)
			_emblemFrameList[i].Deactivate();
	}
	
	public virtual void OnScrollingEnd ()
	{
		int i;
		for (i = 0; i < _emblemFrameList.Count; i++)
			_emblemFrameList[i].Activate();
	}
	
	public virtual void OnDrawGizmos()
	{
		if(_scroller != null)
			_scroller.DrawGizmos();
	}
	
	public virtual void Destroy()
	{
		// Saves the scroll offset before anything is torn down. Unity's Destroy takes effect at
		// the end of the frame, so the lookups after Destroy(gameObject) still run.
		Init_Scroller();
		
		int i;
		for(i = 0; i < _emblemFrameList.Count; i++)
			_emblemFrameList[i].DestroyView();
		
		if(_sortButton != null)
			_sortButton.DestroyView();
		
		_backButton.DestroyButton();
		
		
		Destroy(gameObject);
		
		if(GameObject.Find("EmblemListContent"))
			Destroy(GameObject.Find("EmblemListContent"));
		
		if(GameObject.FindWithTag("SortPanel"))
			((MonoSortPanel)GameObject.FindWithTag("SortPanel").GetComponent(typeof(MonoSortPanel))).Destroy();
	}
	
	/// <summary>
	/// The NoEmblemId frame asks for confirmation before removing the equipped emblem. Any other id
	/// opens the detail dialog. Each dialog is created only if none with its tag already exists.
	/// </summary>
	public virtual void EmblemFrameButtonCallBack(int emblemMID)
	{
		if(emblemMID == EmblemGeneralLogicData.NoEmblemId)
		{
			if(GameObject.FindWithTag("GeneralDoubleButtonDialog") == null)
			{
			GameObject confirmQuitDialog
				= (GameObject) Instantiate(AssetBundleDataV2.LoadAsset(
										"MenusV2/General/GeneralDoubleButtonDialog") as GameObject);
			
			((MonoGeneralDoubleButtonDialog)confirmQuitDialog
				.GetComponent(typeof(MonoGeneralDoubleButtonDialog))).Init(
						HINT_TITLE_TEXT_ID, HINT_CONFIRM_REMOVE_DESP_TEXT_ID,
						0, 0, HINT_CANCEL_BUTTON_TEXT_ID, HINT_CONFIRM_BUTTON_TEXT_ID,
						null, new ButtonCallback(ConfirmRemoveEmblem));
				
			confirmQuitDialog.name = "ConfirmRemoveDialog";
			}
		}
		
		else
		{
			if(GameObject.FindWithTag("ViewEmblemDetailDialog") == null)
			{
				GameObject viewEmblemDetailDialog
					= (GameObject) Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Emblem/ViewEmblemDetailDialog"));
				
				viewEmblemDetailDialog.name = "ViewEmblemDetailDialog";
	
				((MonoViewEmblemDetailDialog)GameObject.FindWithTag("ViewEmblemDetailDialog").GetComponent(typeof(MonoViewEmblemDetailDialog))).Init(
						emblemMID,MonoViewEmblemDetailDialog.FROM_BOX_FOR_CHANGE);
				
			}
		
		}
	}
	
	
	internal void ConfirmRemoveEmblem ()
	{
		// Only sends the request. This method does not rebuild the grid.
		EmblemGeneralLogic.SendEquipEmblem(EmblemGeneralLogicData.NoEmblemId, EmblemGeneralLogic.FirstState);
	}
	
	public virtual void BackCallBack ()
	{
		// Tears the page down first, then opens the top menu only if one is not already in the
		// scene.
		Destroy();
		
		if (_scanior == FROM_TOP_TO_EMBLEM)
		{
			if(GameObject.Find("OtherTopBtnManager") == null)
				Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Other/OtherTopBtnManager"))
					.name = "OtherTopBtnManager";
		}
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	void Init_Scroller ()
	{
		if (_scanior == FROM_TOP_TO_EMBLEM)
			_scrollerOffset = _scroller.GetScrollY();
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	void Init_Scroller_Done ()
	{
		if (_scanior == FROM_TOP_TO_EMBLEM)
		{
			// A saved offset of 0 leaves the scroller as it is. Otherwise the value setPosition
			// returns replaces the saved offset.
			if(_scrollerOffset != 0)
				_scrollerOffset = _scroller.setPosition(_scrollerOffset);
		}
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	public virtual bool HasUsableEmblem()
	{
		// Counts all frames, including the "no emblem" frame, so it is true whenever the grid has
		// at least one frame.
		bool tmphHasUsableEmblem = _scanior == FROM_TOP_TO_EMBLEM;
		
		if(tmphHasUsableEmblem)
			tmphHasUsableEmblem
				= _emblemFrameList.Count > 0;
		
		return tmphHasUsableEmblem;
	}
			
	
}
