/*
 * Chooses and configures the expand-pack dialog and routes its buttons. Init records which page
 * opened it, then computes the slot limit: 500 plus a VIP bonus. It picks one of three setups: at
 * the limit only a warning is shown; with enough hard coins, confirm sends an ExpandPackPacket;
 * otherwise confirm leads to the store. Back and store actions use the recorded origin to restore
 * or leave the page. Awake hides any level detail page behind the foreground, and Destroy reveals
 * it again.
 */
using System;
using UnityEngine;
using Boo.Lang;

public class MonoExpandPackPageManager : MonoBehaviour {
	
	/// <summary>
	/// GotoStoreCallBack and BackCallBack accept only these three origins and throw for any other
	/// value.
	/// </summary>
	public static int FROM_MACHINE_PAGE = 1;
	public static int FROM_EQUIPMENT_PAGE = 2;
	public static int FROM_MAP_PAGE = 3;
	
	private int _scanior;
	
	private int _titleID;
	private int _contentID;
	private int _pointID;
	private int _warnID;
	private int _buttonID;
	private int _cancleID;
	private ICallable _callback;
	
	private static int TITLE_ID = 12134;
	private static int CONTENT_ID = 12135;
	private static int WARNING_ID = 12137;
	private static int TEN_WARNING_ID = 10699;
	private static int POINT_ID = 12136;
	private static int BUTTON_ID = 10006;
	private static int CANCLE_ID = 10070;
	private static int WARNING_ID_2 = 12138;
	private static int NO_POINT_TITLE_ID = 12139;
	private static int ITEM_BOX_FULL_ID = 12140;
	private static int BACK_TEXT_ID = 10040;
	
	private static int EXPAND_PACK_SLOT_COUNT	= 500;
	
	public virtual void Awake() {
		if (GameObject.FindWithTag("LevelDetailPageManager") != null)
			((MonoLevelDetailPageManager) GameObject.FindWithTag("LevelDetailPageManager").GetComponent(typeof(MonoLevelDetailPageManager))).HideBehindFG();
	}

	/// <summary>
	/// Clears the cached IDs. _scanior is left unchanged, and a dialog already configured by Init
	/// keeps its settings.
	/// </summary>
	public virtual void Start() {
		_titleID = 0;
		_contentID = 0;
		_pointID = 0;
		_warnID = 0;
		_buttonID = 0;
		_cancleID = 0;
		_callback = null;

	}
	
	public virtual void Init(int scanior) {
		// Reuses an existing active dialog; otherwise it loads a new one under the name the rest
		// of the code looks up.
		if (GameObject.Find("ExpandPackDialog") == null || !((MonoExpandPackDialog) GameObject.Find("ExpandPackDialog").GetComponent(typeof(MonoExpandPackDialog))).IsActive())
			((GameObject)MonoBehaviour.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/ExpandPackDialog"))).name = "ExpandPackDialog";
		_scanior = scanior;
		_titleID = TITLE_ID;
		_contentID = CONTENT_ID;
		
		int totalLimit = EXPAND_PACK_SLOT_COUNT ;
		
		bool isMaxExpand = false;
		if (VIPGeneralLogic.IsVIPUser(VIPGeneralLogicData.BonusTypeTwelve)) {
			// With a bonus of 100 at the current VIP level, the limit becomes 600.
			totalLimit += VIPGeneralLogicData.Bonus15Values[VIPGeneralLogic.GetCurrentVIPLevel()];
		}
		

		// At or above the limit there is no price and no confirm button. VIP users at level 10 or
		// below get the TEN_WARNING_ID text. isMaxExpand raises the warning text.
		if (EquipmentGeneralLogic.GetCapacity() >= totalLimit) {
			_pointID = 0;
			_warnID = (VIPGeneralLogic.IsVIPUser() && VIPGeneralLogic.GetCurrentVIPLevel() <= 10) ? TEN_WARNING_ID : WARNING_ID;
			_buttonID = 0;
			_callback = null;
			
			isMaxExpand = true;
		} else {
			// The expand can be bought directly only when hard coins cover the price.
			if (PlayerGeneralLogicV2.GetHardCoins() >= PriceData.GetExpandPackPrice()) {
				_pointID = POINT_ID;
				_warnID = 0;
				_buttonID = BUTTON_ID;
				_callback = new CompilerGenerated.ButtonCallback(ExpandPackCallBack);
				
			} else {
				// Shows the price with a warning, and the confirm button sends the player to the
				// store.
				_pointID = POINT_ID;
				_warnID = WARNING_ID_2;
				_buttonID = CANCLE_ID;
				_callback = new CompilerGenerated.ButtonCallback(GotoStoreCallBack);
			}
		}
		// The back button is present in every setup and always routes to BackCallBack.
		_cancleID = BACK_TEXT_ID;
		
		((MonoExpandPackDialog) GameObject.Find("ExpandPackDialog").GetComponent(typeof(MonoExpandPackDialog))).Init(_titleID, _contentID, _pointID, _warnID, _buttonID, _callback, _cancleID, new CompilerGenerated.ButtonCallback(BackCallBack), isMaxExpand);
	}
	
	/// <summary>
	/// A result below 30 gives the ITEM_BOX_FULL_ID title and any other value the NO_POINT_TITLE_ID
	/// title; for example 12 picks the first and 30 the second. Both buttons lead to BackCallBack,
	/// and _warnID keeps its earlier value.
	/// </summary>
	public virtual void InitForResult(short result) {
		GameObject dialog = GameObject.Find("ExpandPackDialog");
		if (dialog == null || !((MonoExpandPackDialog) dialog.GetComponent(typeof(MonoExpandPackDialog))).IsActive()) {
			dialog = (GameObject)MonoBehaviour.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/ExpandPackDialog"));
			dialog.name = "ExpandPackDialog";
		}
		
		_titleID = NO_POINT_TITLE_ID;
		if (result < 30)
			_titleID = ITEM_BOX_FULL_ID;
		
		_contentID = CONTENT_ID;
		_pointID = 0;
		_buttonID = BUTTON_ID;
		_callback = new CompilerGenerated.ButtonCallback(BackCallBack);
		_cancleID = BACK_TEXT_ID;
			
		((MonoExpandPackDialog) dialog.GetComponent(typeof(MonoExpandPackDialog))).Init(_titleID, _contentID, _pointID, _warnID, _buttonID, _callback, _cancleID, new CompilerGenerated.ButtonCallback(BackCallBack), false);
	}
	
	
	public virtual void Update() {
		if (GameObject.FindWithTag ("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null)
			return;
		
	}
	
	/// <summary>
	/// Reveals the level detail page before destroying this object.
	/// </summary>
	public virtual void Destroy() {
		if (GameObject.FindWithTag("LevelDetailPageManager") != null)
			((MonoLevelDetailPageManager) GameObject.FindWithTag("LevelDetailPageManager").GetComponent(typeof(MonoLevelDetailPageManager))).UnHideBehindFG();
		
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Closes the dialog and sends the expand request. This manager itself is not destroyed here.
	/// </summary>
	public virtual void ExpandPackCallBack() {
		if (GameObject.Find("ExpandPackDialog"))
			((MonoExpandPackDialog) GameObject.Find("ExpandPackDialog").GetComponent(typeof(MonoExpandPackDialog))).Destroy();
		
		ExpandPackPacket pack = new ExpandPackPacket();
		MonoNetworkManagerV2.GetInstance().SendPack(pack);;
	}
	
	/// <summary>
	/// Maps the recorded origin to the matching store page. The map origin also closes the level
	/// detail and map pages first.
	/// </summary>
	public virtual void GotoStoreCallBack() {
		Destroy();
		
		if (_scanior == FROM_MACHINE_PAGE) {
			BankGeneralLogicV2.ChangePage(MonoStoreItemBoxPageManager.FROM_MACHINE_PAGE);
		}else if (_scanior == FROM_EQUIPMENT_PAGE) {
			BankGeneralLogicV2.ChangePage(MonoStoreItemBoxPageManager.FROM_EQUIPMENT_PAGE);
		} else if (_scanior == FROM_MAP_PAGE) 	{
			if (GameObject.FindWithTag("LevelDetailPageManager"))
				((MonoLevelDetailPageManager) GameObject.FindWithTag("LevelDetailPageManager").GetComponent(typeof(MonoLevelDetailPageManager))).Destroy();
			
			if (GameObject.FindWithTag("MapPageManager"))
				((MonoMapPageManager) GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager))).Destroy();
			
			BankGeneralLogicV2.ChangePage(MonoStoreItemBoxPageManager.FROM_MAP_PAGE);
		} else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	/// <summary>
	/// Destroy(gameObject) takes effect at the end of the frame, so the steps below still run and
	/// read _scanior. The machine page or the equipment top buttons are recreated only if missing,
	/// and the map origin shows the box-full dialog again.
	/// </summary>
	public virtual void BackCallBack() {
		Destroy();
		
		if (GameObject.Find("ExpandPackDialog"))
			((MonoExpandPackDialog) GameObject.Find("ExpandPackDialog").GetComponent(typeof(MonoExpandPackDialog))).Destroy();
		 
		if (_scanior == FROM_MACHINE_PAGE) {
			if (GameObject.FindWithTag("MachinePageManager") == null) {
				((GameObject)MonoBehaviour.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Machine/MachinePageManager"))).name = "MachinePageManager";
				((MonoMachinePageManager) GameObject.FindWithTag("MachinePageManager").GetComponent(typeof(MonoMachinePageManager))).Init();
			}
		} else if (_scanior == FROM_EQUIPMENT_PAGE) {

			if (GameObject.Find("EquipmentTopBtnManager") == null)
				((GameObject)MonoBehaviour.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentTopBtnManager"))).name = "EquipmentTopBtnManager";
			
		} else if (_scanior == FROM_MAP_PAGE) {
			EquipmentGeneralLogic.ShowBoxFullDialog();
		} else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

}
