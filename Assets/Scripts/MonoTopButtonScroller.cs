/*
 * Lays out TopButton objects in a centered grid inside a vertical scroller and drives their input
 * each frame. Awake must run first: it builds the scroller with bounds chosen by the screen aspect
 * category and creates the button list that AddTopButton and Destroy use. AddTopButton places each
 * new button according to its index. Update scrolls and passes input to the buttons unless a
 * blocking dialog is open. Destroy removes every button view and then this object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class MonoTopButtonScroller : MonoBehaviour
{
  [NonSerialized]
  public static int NUM_IN_ROW = 4;
  
  [NonSerialized]
  private static int TOP_BUTTON_SIZE_X = 200;
  
  [NonSerialized]
  public static int NUM_IN_ROW_IPHONE_5 = 5;
  
  [NonSerialized]
  private static int TOP_BUTTON_SIZE_X_IPHONE_5 = 200;
  
  [NonSerialized]
  public static int NUM_IN_ROW_IPAD = 4;
  
  [NonSerialized]
  private static int TOP_BUTTON_SIZE_X_IPAD_2 = 200;
  
  [NonSerialized]
  public static int TOP_RESTRICT = 235;
  
  [NonSerialized]
  public static int TOP_RESTRICT_IPAD = 245;
  
  [NonSerialized]
  public static int TOP_RESTRICT_IPHONE_5 = 235;
  
  [NonSerialized]
  public static float MOVE_RATIO = 1f;
  
  [NonSerialized]
  private static int BOTTOM_INVISIBLE_RESTRICT = 140;
  
  [NonSerialized]
  private static int BOTTOM_INVISIBLE_RESTRICT_IPAD = 148;
  
  [NonSerialized]
  private static int BOTTOM_INVISIBLE_RESTRICT_IPHONE_5 = 140;
  
  [NonSerialized]
  private static int TOPMOST_INVISIBLE_RESTRICT = 20;
  
  [NonSerialized]
  private static int TOPMOST_INVISIBLE_RESTRICT_IPAD = 20;
  
  [NonSerialized]
  private static int TOPMOST_INVISIBLE_RESTRICT_IPHONE_5 = 20;
  
  private VerticalScrollerBase _scroller;
	private System.Collections.Generic.List<TopButton> _topBtnList;

	public virtual void AddTopButton(TopButton btn)
	{
		// Names come from TopButton.GetName, which returns the frame id. A button whose name the
		// scroller already holds is not added, and its newly built view is destroyed.
		if (_scroller.HasFrame(btn.GetName()))
		{
			btn.DestroyView();
		}
		else
		{
			_topBtnList.Add(btn);
			float num_in_row;
			float top_button_size;

			if(GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
			{
				num_in_row = NUM_IN_ROW_IPAD;
				top_button_size = TOP_BUTTON_SIZE_X_IPAD_2;
			}
			else if(GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
			{
				num_in_row = NUM_IN_ROW_IPHONE_5;
				top_button_size = TOP_BUTTON_SIZE_X_IPHONE_5;
			}
			else
			{
				num_in_row = NUM_IN_ROW;
				top_button_size = TOP_BUTTON_SIZE_X;
			}
			// Count-1 is the new button's zero-based index. With 4 per row and size 200, the fifth
			// button has index 4, which gives column 0 and row 1, so x = 0 - 400 + 100 = -300 and
			// y = 200. Columns sit at -300, -100, 100 and 300, centered on zero; with 5 per row
			// they run from -400 to 400.
			int colum = (int)((_topBtnList.Count-1) % num_in_row);
			int row = (int)((_topBtnList.Count-1) / num_in_row);
			float totall_controlled_width = top_button_size*colum-top_button_size*num_in_row/2+ top_button_size/2;
			// GetId returns the button's row height, which is used here as the vertical spacing
			// between rows.
			int half_y = btn.GetId();
			Vector3 new_pos = new Vector3(totall_controlled_width, half_y*row, 0.0f);
			_scroller.AddFrameAtPosition(btn, new_pos);
		}
	}

	public virtual void Awake()
	{
		// The three branches differ only in the restrict constants subtracted from or added to
		// half the screen height. Horizontally the scroller always spans the full aspect width,
		// centered on zero.
		if(GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			_scroller = new VerticalScrollerBase(transform, GlobalVars.GetScreenHeightForAspect()/2-TOP_RESTRICT_IPAD, -GlobalVars.GetScreenWidthForAspect()/2, GlobalVars.GetScreenWidthForAspect()/2, GlobalVars.GetScreenHeightForAspect()/2-BOTTOM_INVISIBLE_RESTRICT_IPAD,- GlobalVars.GetScreenHeightForAspect()/2 + TOPMOST_INVISIBLE_RESTRICT_IPAD, MOVE_RATIO);
		}
		else if(GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
		{
			_scroller = new VerticalScrollerBase(transform, GlobalVars.GetScreenHeightForAspect()/2-TOP_RESTRICT_IPHONE_5, -GlobalVars.GetScreenWidthForAspect()/2, GlobalVars.GetScreenWidthForAspect()/2, GlobalVars.GetScreenHeightForAspect()/2-BOTTOM_INVISIBLE_RESTRICT_IPHONE_5,- GlobalVars.GetScreenHeightForAspect()/2 + TOPMOST_INVISIBLE_RESTRICT_IPHONE_5, MOVE_RATIO);
		}
		else
		{
			_scroller = new VerticalScrollerBase(transform, GlobalVars.GetScreenHeightForAspect()/2-TOP_RESTRICT, -GlobalVars.GetScreenWidthForAspect()/2, GlobalVars.GetScreenWidthForAspect()/2, GlobalVars.GetScreenHeightForAspect()/2-BOTTOM_INVISIBLE_RESTRICT,- GlobalVars.GetScreenHeightForAspect()/2 + TOPMOST_INVISIBLE_RESTRICT, MOVE_RATIO);
		}
		
		_topBtnList= new System.Collections.Generic.List<TopButton>() ;
	}

	public virtual void Destroy()
	{
    	int i = 0;
		for(; i < _topBtnList.Count; i += 1)
    	{
      		_topBtnList[i].DestroyView();
		}
		UnityEngine.Object.Destroy(gameObject);
	}

	// Use this for initialization
	public virtual void Start()
	{
	}

	// Update is called once per frame
	public virtual void Update()
	{
		// While any of these tagged objects exists, this frame does not scroll, handle button
		// input or advance header flashes.
		var connection_dialog = GameObject.FindWithTag("ConnectionDialog");
		var error_dialog = GameObject.FindWithTag("ErrorDialog");
		
		var exception_alert_dialog = GameObject.FindWithTag("ExceptionAlertDialog");
		var equipment_box_full_dialog = GameObject.FindWithTag("EquipmentBoxFullDialog");

		var general_double_button_dialog_v2 = GameObject.FindWithTag("GeneralDoubleButtonDialogV2");
		var general_single_button_dialog = GameObject.FindWithTag("GeneralSingleButtonDialog");
		var chat_window = GameObject.FindWithTag("ChatWindow");
		var expand_pack_dialog = GameObject.FindWithTag("ExpandPackDialog");

		if(connection_dialog != null 
		|| error_dialog != null
		|| exception_alert_dialog != null
		|| equipment_box_full_dialog != null
		|| general_double_button_dialog_v2 != null
		|| general_single_button_dialog != null
		|| chat_window != null
		|| expand_pack_dialog != null)
		{
			return;
		}

		// The scroller stays null until Awake has run.
		if(!RuntimeServices.EqualityOperator(_scroller, null))
		{
			_scroller.UpdateScroll();
			int i = 0;
			for(; i < _topBtnList.Count; i += 1)
			{
				// IsInRange is asked of the scroller, not of each button, so while a touch is in the
				// scroller every button takes input on this frame.
				if(_scroller.IsInRange()) _topBtnList[i].ProcessInput();
				// Flashes advance on every frame, whether or not the scroller is being touched.
				_topBtnList[i].UpdateHeaderFlash();
			}
		}
	}
	/// <summary>
	/// Once the scroller exists, drawing the editor gizmos is handed to it.
	/// </summary>
	public virtual void OnDrawGizmos()
	{
		if(!RuntimeServices.EqualityOperator(_scroller, null)) _scroller.DrawGizmos();
	}
}
