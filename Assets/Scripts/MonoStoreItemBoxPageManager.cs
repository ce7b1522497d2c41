/*
 * Shows the store's purchasable items in a vertical scroller, with an optional VIP info bar and a
 * back button. Awake sets the scroll bounds for the screen aspect category and shifts them down
 * when the VIP bar is shown. Init records the origin code, builds one frame per store item not
 * already in the scroller, and resumes any pending purchase. Update gives input to the frames only
 * while no blocking dialog exists and the scroller is idle and in range. BackCallBack destroys the
 * page and uses the stored origin code to rebuild the page it came from.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MonoStoreItemBoxPageManager : MonoBehaviour {	
	public static int EMPTY_TITLE_TEXT_ID = 10093;
	public static int EMPTY_CONTENT_TEXT_ID = 10113;

	/// <summary>
	/// Static, so it is shared across instances: Init resets it to false, and BackCallBack plays
	/// its sound only while it is false.
	/// </summary>
	public static bool HAS_CLICK_BUY = false;
	
	/// <summary>
	/// Origin codes passed to Init; BackCallBack handles only codes 1 to 4 and throws for any
	/// other.
	/// </summary>
	public static int FROM_MACHINE_PAGE	= 1;
	public static int FROM_EQUIPMENT_PAGE	= 2;
	public static int FROM_MAP_PAGE = 3;
	public static int FROM_OTHER_PAGE = 4;
	public static int FROM_VIP_LEVEL_UP = 5;
	public static int FROM_LOGIN_IMPLICIT = 6;
	public static int FROM_TOP_TO_VIP = 7;

	
	/// <summary>
	/// Origin code stored by Init and read by BackCallBack; if Init never ran it stays 0, which
	/// BackCallBack rejects by throwing.
	/// </summary>
	private int _scanior;
	
	private VerticalScrollerBase _scroller;
	private List<StoreItemFrame> _storeItemFrameList = null;
	
	/// <summary>
	/// Vertical spacing between frames; AddIAPFrame places the frame at index 2 at y = 2 * 135 =
	/// 270.
	/// </summary>
	private static int STORE_ITEM_BOX_INIT_Y_POS = 135;
	
	/// <summary>
	/// The three top restrictions are equal; only the bottom restrictions differ by aspect
	/// category, 148 for the standard case and 140 otherwise.
	/// </summary>
	public static int TOP_RESTRICT = 230;
	public static int TOP_RESTRICT_IPAD = 230;
	public static int TOP_RESTRICT_IPHONE_5 = 230;

	
	
	public static float MOVE_RATIO = 1.0f;
	
	private static int BOTTOM_RESTRICT_IPHONE_3G = 140;
	
	private static int BOTTOM_RESTRICT_IPAD = 148;
	
	private static int BOTTOM_RESTRICT_IPHONE_5 = 140;
	
	private static int REFRESH_BUTTON_LOWER_RESTRICT = 20;
	
	private static int REFRESH_BUTTON_LOWER_RESTRICT_IPAD = 20;
	
	private static int REFRESH_BUTTON_LOWER_RESTRICT_IPHONE_5 = 20;
	
	private static int x_pos = 0;
	
	private static int frame_y_offset = 0;
	
	/// <summary>
	/// Extra downward shift applied to both height-based bounds when the VIP info bar is shown.
	/// </summary>
	private static int init_y_pos = 70;
	
	
	private BackButton _backButton;
	private GameObject _VIPInfoBarView = null;
	
	public virtual void Awake() {
		
		int offsetY = 0;
		
		if (VIPGeneralLogic.isVIPSystemOn()) {
			offsetY = init_y_pos;
			//=== VIP Info Bar ===
			_VIPInfoBarView =  Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/VIP/VIPInfoBar") ) as GameObject;
			_VIPInfoBarView.name = "VIPInfoBar";
		}
		
		// With a screen height of 960 in the standard category and VIP on, the top bound is 480 -
		// 230 - 70 = 180, the second height bound is 480 - 148 - 70 = 262, and the lower bound is
		// -480 + 20 = -460.
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard) {	
			_scroller = new VerticalScrollerBase(this.transform, GlobalVars.GetScreenHeightForAspect()/2 - TOP_RESTRICT_IPAD-offsetY, -GlobalVars.GetScreenWidthForAspect()/2, GlobalVars.GetScreenWidthForAspect()/2,GlobalVars.GetScreenHeightForAspect()/2 - BOTTOM_RESTRICT_IPAD-offsetY,-GlobalVars.GetScreenHeightForAspect()/2 + REFRESH_BUTTON_LOWER_RESTRICT_IPAD, MOVE_RATIO );
		} else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide) {			
			_scroller = new VerticalScrollerBase(this.transform, GlobalVars.GetScreenHeightForAspect()/2 - TOP_RESTRICT_IPHONE_5-offsetY, -GlobalVars.GetScreenWidthForAspect()/2, GlobalVars.GetScreenWidthForAspect()/2,GlobalVars.GetScreenHeightForAspect()/2 - BOTTOM_RESTRICT_IPHONE_5-offsetY,-GlobalVars.GetScreenHeightForAspect()/2 + REFRESH_BUTTON_LOWER_RESTRICT_IPHONE_5, MOVE_RATIO );
		} else {			
			_scroller = new VerticalScrollerBase(this.transform, GlobalVars.GetScreenHeightForAspect()/2 - TOP_RESTRICT-offsetY, -GlobalVars.GetScreenWidthForAspect()/2, GlobalVars.GetScreenWidthForAspect()/2,GlobalVars.GetScreenHeightForAspect()/2 - BOTTOM_RESTRICT_IPHONE_3G-offsetY,-GlobalVars.GetScreenHeightForAspect()/2 + REFRESH_BUTTON_LOWER_RESTRICT, MOVE_RATIO );
		}
		
		_storeItemFrameList = new List<StoreItemFrame>();

		GameObject go =  (GameObject)((GameObject) Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton") )  );
		_backButton = new BackButton(go.transform, new CompilerGenerated.ButtonCallback(BackCallBack));
	}
	
	public virtual void Init(int scanior) {
		_scanior = scanior;

		if (_VIPInfoBarView != null)
			((MonoVIPInfoBar)_VIPInfoBarView.GetComponent(typeof(MonoVIPInfoBar))).Init(_scanior, true);
	
			StoreItemFrame tmpStoreItemFrame = null;
			
			int i = 0;
			
			List<StoreItem> tmpStoreItemList = BankGeneralLogicV2.getStoreItemList();
		
			// Product ids the scroller already holds are skipped, so a repeated Init adds no
			// duplicate frames; "" + turns the id into the key string.
			for (i = 0; i < tmpStoreItemList.Count; ++i) {
				if (_scroller.HasFrame("" + tmpStoreItemList[i].GetProductId())) {
					continue;
				}
				
				tmpStoreItemFrame = new StoreItemFrame(tmpStoreItemList[i]);
			
				AddIAPFrame(tmpStoreItemFrame);
			}
			
			// A pending purchase is resumed only after the frames exist.
			if (BankGeneralLogicV2.getKeepBuyProductID() != null)
				BankGeneralLogicV2.continueRunBuyIAPItemProcess();
		
		HAS_CLICK_BUY = false;
			
		if (GameObject.FindWithTag("MainMenuTab"))			
			((MonoMainMenuTab)((GameObject.FindWithTag("MainMenuTab")).GetComponent(typeof(MonoMainMenuTab)))).GetUIAudioManager().PlaySound(AudioData.SoundIndex24);
	}
	
	/// <summary>
	/// Frames are matched to fresh store data by comparing the frame name with the product id. A
	/// frame with no match keeps its old item, and new store items get no frame here.
	/// </summary>
	public virtual void Refresh() {
		List<StoreItem> tmpStoreItemList = BankGeneralLogicV2.getStoreItemList();
		
		for (int i=0; i<_storeItemFrameList.Count; ++i) {
			for (int j=0; j<tmpStoreItemList.Count; ++j) {
				if (tmpStoreItemList[j].GetProductId() == _storeItemFrameList[i].GetName()) {
					_storeItemFrameList[i].SetStoreItem(tmpStoreItemList[j]);
					break;
				}
			}
		}
	}
	
	public virtual void Start() {
	}
	
	public virtual void Update() {
		
		// This list also covers the purchase loading wheel and the free coin dialog, so taps
		// cannot reach the frames during a purchase.
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null 
			|| GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("GeneralSingleButtonDialog") != null  
			|| GameObject.FindWithTag("IAPLoadingWheel") != null
			|| GameObject.FindWithTag("FreeHardCoinDialog") != null
			)
		{
			return;
		}
		
		_backButton.ProcessInput();
				
		
		if (_scroller != null) {
			
			_scroller.UpdateScroll();
		
			// The frames get input only while the scroller is idle and in range.
			if (!_scroller.IsBusy() && _scroller.IsInRange()) {
				for (int i = 0; i < _storeItemFrameList.Count; i++)
					_storeItemFrameList[i].ProcessInput();
			
				
			}
				
		}
	}
	
	public virtual void OnDrawGizmos() {
		if (_scroller != null)
			_scroller.DrawGizmos();
	}
	
	/// <summary>
	/// Frames, any free coin dialog, the back button and the VIP bar are torn down before the page
	/// object itself. The dialog is detected by tag but fetched by name, so both must match.
	/// </summary>
	public virtual void Destroy() {
		for (int i = 0; i < _storeItemFrameList.Count; ++i) 
			_storeItemFrameList[i].DestroyFrame();
		
		
		if (GameObject.FindWithTag("FreeHardCoinDialog") != null)			
			((MonoFreeHardCoinDialog)((GameObject.Find("FreeHardCoinDialog")).GetComponent(typeof(MonoFreeHardCoinDialog)))).Destroy();
		
		_backButton.DestroyButton();
		
		if (_VIPInfoBarView != null)
			((MonoVIPInfoBar)_VIPInfoBarView.GetComponent(typeof(MonoVIPInfoBar))).Destroy();
		
		Destroy(this.gameObject);
		
	}
	
	public virtual void AddIAPFrame(StoreItemFrame storeItemFrame) {
		_storeItemFrameList.Add(storeItemFrame);
		
		// The index is taken after Add, so the new frame gets the next slot below the last one.
		int storeItemFrameIndex = _storeItemFrameList.Count-1;
			
		Vector3 pos = new Vector3(x_pos, storeItemFrameIndex * STORE_ITEM_BOX_INIT_Y_POS + frame_y_offset, 0);
		
		
		_scroller.AddFrameAtPosition(storeItemFrame, pos);
	}
	
	/// <summary>
	/// The page is destroyed first, and the destruction takes effect at the end of the frame. Each
	/// branch creates the origin page only when none exists, and only the machine and map pages get
	/// an Init call.
	/// </summary>
	public virtual void BackCallBack() {
		Destroy();
		
		int scanior = _scanior;
		
		if (scanior == FROM_MACHINE_PAGE) {
			if (GameObject.FindWithTag("MachinePageManager") == null) {
				Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/Machine/MachinePageManager") ).name = "MachinePageManager";			
				((MonoMachinePageManager)(GameObject.FindWithTag("MachinePageManager").GetComponent(typeof(MonoMachinePageManager)))).Init();
			}
		} else if (scanior == FROM_EQUIPMENT_PAGE) {
			if (GameObject.Find("EquipmentTopBtnManager") == null) {
				Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentTopBtnManager") ).name = "EquipmentTopBtnManager";
			}
		} else if (scanior == FROM_MAP_PAGE) {
			if (GameObject.Find("MapPageManager") == null) {
				// The map return page is read before the map page is instantiated and is then
				// passed to its Init.
				int returnMapPage = MapGeneralLogicV2.GetReturnMapPage();
				Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/Map/MapPageManager") ).name = "MapPageManager";
				((MonoMapPageManager)(GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager)))).Init(returnMapPage);
			}
		} else if (scanior == FROM_OTHER_PAGE) {
			if (GameObject.Find("OtherTopBtnManager") == null) {
				Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/Other/OtherTopBtnManager") ).name = "OtherTopBtnManager";
			}
		} else {
			// This throw comes after Destroy, so the store page is already being torn down when an
			// unknown origin code arrives.
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		
		if (!HAS_CLICK_BUY)
			if (GameObject.FindWithTag("MainMenuTab"))			
				((MonoMainMenuTab)(GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)))).GetUIAudioManager().PlaySound(AudioData.SoundIndex21);
	}
}
