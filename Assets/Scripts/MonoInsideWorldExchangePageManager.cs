/*
 * Builds and runs a scrollable exchange page. Awake sizes a vertical scroller to the current
 * screen-aspect category, creates a back button, and creates a separate content view that shows
 * the pending coin amount. Start turns the exchange list into frames laid out three per row inside
 * that scroller. Update passes input to the frames, the back button and the scroller only while no
 * sync request or blocking dialog is active. Destroy removes the frames, the button, the content
 * view and the page together, and the back button also reopens the map page if none exists.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MonoInsideWorldExchangePageManager : MonoBehaviour {

	/// <summary>
	/// Top-edge offsets for the scroller, chosen per aspect category in Awake; all three are 230,
	/// so every category gets the same top bound.
	/// </summary>
	public static int TOP_RESTRICT = 230;
	public static int TOP_RESTRICT_IPAD = 230;
	public static int TOP_RESTRICT_IPHONE_5 = 230;
	public static float MOVE_RATIO = 1.0f;

	[System.NonSerialized]
	private static int TEST_TEXT_ID = 10871;
	[System.NonSerialized]
	private static int OFFSET_X_CENTER = 0;
	[System.NonSerialized]
	private static int INVENTORY_BOTTOM_RESTRICT = 140;
	[System.NonSerialized]
	private static int INVENTORY_BOTTOM_RESTRICT_IPAD = 148;
	[System.NonSerialized]
	private static int INVENTORY_BOTTOM_RESTRICT_IPHONE_5 = 140;
	[System.NonSerialized]
	private static int INVENTORY_TOP_RESTRICT = 20;
	[System.NonSerialized]
	private static int INVENTORY_TOP_RESTRICT_IPAD = 20;
	[System.NonSerialized]
	private static int INVENTORY_TOP_RESTRICT_IPHONE_5 = 20;
	[System.NonSerialized]
	private static int OFFSET_X_NUM = 3;
	[System.NonSerialized]
	private static int OFFSET_X = 260;
	
	private VerticalScrollerBase _scroller;
	private BackButton _backButton;
    private GameObject _contentView;
    /// <summary>
    /// Frames in insertion order: the position in this list decides the grid cell, and Destroy
    /// walks it to free every frame. It is created in Awake, so Start and Update can rely on it
    /// being non-null.
    /// </summary>
    private List<ExchangeItemFrame> _exchangeFrameList;

	public virtual void Awake() {
		// Each branch builds the same shape of bounds and differs only in which constant set it
		// uses: standard screens use the IPAD set, ultra-wide screens the IPHONE_5 set, and all
		// other categories the plain set. Each bound is half the aspect-adjusted screen size
		// offset by a restriction; for example, the standard fifth argument is H/2 - 148.
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard) {
			_scroller = new VerticalScrollerBase(transform,	(int)(GlobalVars.GetScreenHeightForAspect() / 2) - TOP_RESTRICT_IPAD,
				-(int)(GlobalVars.GetScreenWidthForAspect() / 2), 
				(int)(GlobalVars.GetScreenWidthForAspect() / 2), 
				(int)(GlobalVars.GetScreenHeightForAspect() / 2) - INVENTORY_BOTTOM_RESTRICT_IPAD, 
				-(int)(GlobalVars.GetScreenHeightForAspect() / 2) + INVENTORY_TOP_RESTRICT_IPAD,
				MOVE_RATIO );
		}
		else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide) {
			_scroller = new VerticalScrollerBase(transform,	(int)(GlobalVars.GetScreenHeightForAspect() / 2) - TOP_RESTRICT_IPHONE_5,
				-(int)(GlobalVars.GetScreenWidthForAspect() / 2), 
				(int)(GlobalVars.GetScreenWidthForAspect() / 2), 
				(int)(GlobalVars.GetScreenHeightForAspect() / 2) - INVENTORY_BOTTOM_RESTRICT_IPHONE_5, 
				-(int)(GlobalVars.GetScreenHeightForAspect() / 2) + INVENTORY_TOP_RESTRICT_IPHONE_5,
				MOVE_RATIO );
		}
		else {
			_scroller = new VerticalScrollerBase(transform,	(int)(GlobalVars.GetScreenHeightForAspect() / 2) - TOP_RESTRICT,
				-(int)(GlobalVars.GetScreenWidthForAspect() / 2), 
				(int)(GlobalVars.GetScreenWidthForAspect() / 2), 
				(int)(GlobalVars.GetScreenHeightForAspect() / 2) - INVENTORY_BOTTOM_RESTRICT, 
				-(int)(GlobalVars.GetScreenHeightForAspect() / 2) + INVENTORY_TOP_RESTRICT,
				MOVE_RATIO );
		}

		GameObject backButton = (GameObject) (Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton") as GameObject)  as GameObject);
		_backButton = new BackButton(backButton.transform, new CompilerGenerated.ButtonCallback(BackCallBack));

        // Instantiated as its own root object rather than as a child of this page, so Destroy has
        // to remove it explicitly.
        _contentView = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendListContent") as GameObject) as GameObject;
        _contentView.name = "InsideWorldCoinView";
        _contentView.transform.position = new Vector3((int)GlobalVars.GetScreenWidthForAspect() / 2, -(int)GlobalVars.GetScreenHeightForAspect() / 2, 150);

        // Needs _contentView to exist already, because SetCoinDisplay looks up its DespText child.
        SetCoinDisplay(InsideWorldGeneralLogic.GetPendingCost());
        _exchangeFrameList = new List<ExchangeItemFrame>();
        
    }

	public virtual void Start() {
		SafeList<ExchangeItem> exchangeList = InsideWorldGeneralLogic.GetExchangeList();

		// Counting starts at 1, so the element at index 0 never gets a frame; null entries are
		// skipped and do not take up a grid cell.
		for ( int equipmentIndex = 1; equipmentIndex < exchangeList.Count; equipmentIndex++ ) {

			ExchangeItem anExchangeItem = exchangeList[equipmentIndex];

			if ( anExchangeItem != null ) {
			
				ExchangeItemFrame exchangeFrame = new ExchangeItemFrame(
					anExchangeItem.GetId(),
					anExchangeItem.GetEquipId(),
					anExchangeItem.GetEquipLevel(),
					anExchangeItem.GetCoin(),
					anExchangeItem.GetNum(),
					anExchangeItem.GetStar(),
					anExchangeItem.GetAwardType(),
					TEST_TEXT_ID,
					MonoEquipmentDetailPageManager.FROM_INSIDEWORLD_EXCHANGE);
				
				AddExchangeFrame(exchangeFrame);
				
			}
		}

		float offset = 150f;
		// After all frames are placed, the page root is moved to z = 150, the same depth the
		// content view uses.
		Vector3 originalPos = transform.position;
		originalPos.z = offset;
		transform.position = originalPos;
	}

	public virtual void BackCallBack() {
		// The page is destroyed first. The map page is created only if no object named
		// MapPageManager exists, so returning never duplicates it. It is then found again by tag,
		// so its instance must carry the MapPageManager tag for Init to run.
		Destroy();

		if( GameObject.Find("MapPageManager") == null ) {
			(Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/MapPageManager")) as GameObject).name = "MapPageManager";
			(GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager)) as MonoMapPageManager)
				.Init(MonoMapPageManager.FROM_TOP_TO_INSIDE_WORLD_MAP);
		}
	}

	public virtual void Update() {
		// While the exchange sync request is pending or any blocking dialog is open, the
		// frames, back button and scroller receive no input.
		if ( RequestStatusManager.IsPending(RequestStatusManager.SyncInsideWorldExchangeRequest) ||
	         GameObject.FindWithTag("ConnectionDialog") != null || 
	         GameObject.FindWithTag("ErrorDialog") != null ||
	         GameObject.FindWithTag("ExceptionAlertDialog") != null ||
	         GameObject.FindWithTag("QuitConfirmDialog") != null ||
	         GameObject.FindWithTag("ViewFriendDetailDialog") != null ||
	         GameObject.FindWithTag("GeneralSingleButtonDialog") != null ||
	         GameObject.FindWithTag("GeneralDoubleButtonDialog") != null ) {
	         
			return;
		}
		
        // Frames, then the back button, then the scroller each poll once per unblocked frame.
        for (int memberIndex = 0; memberIndex < _exchangeFrameList.Count; memberIndex++)
            _exchangeFrameList[memberIndex].UpdateButtons();

		_backButton.ProcessInput();

		_scroller.UpdateScroll();
	}

    public virtual void Destroy()
    {
        int i = 0;

        for (i = 0; i < _exchangeFrameList.Count; i++)
            _exchangeFrameList[i].DestroyFrame();

        _backButton.DestroyButton();

        // Destroy(_contentView) and Destroy(gameObject) resolve to Unity's static Object.Destroy,
        // not to this parameterless method, so there is no recursion.
        Destroy(_contentView);

        Destroy(gameObject);
	}

	public virtual void AddExchangeFrame(ExchangeItemFrame exchangeFrame) {
		
		_exchangeFrameList.Add(exchangeFrame);

        // The new frame's zero-based index picks its cell: the 5th frame has index 4, giving
        // column 1 and row 1.
        int column = (_exchangeFrameList.Count - 1) % OFFSET_X_NUM;
        int row = (_exchangeFrameList.Count - 1) / OFFSET_X_NUM;

		// In integer maths OFFSET_X * OFFSET_X_NUM / 2 is 390 and OFFSET_X / 2 is 130, so posX =
		// 260 * column - 260, which gives -260, 0 and 260 for columns 0 to 2. Rows step down by
		// the frame's own level-button offset.
		int posX =  OFFSET_X * column - OFFSET_X * OFFSET_X_NUM/ 2 + OFFSET_X / 2 +  OFFSET_X_CENTER;
		int posY = exchangeFrame.GetLevelButtonOffsetY() * row;
		Vector3 renderPos = new Vector3(posX, posY, 100);

		_scroller.AddFrameAtPosition((Combat.IPlayerRef)exchangeFrame, renderPos);
	}

    public virtual void SetCoinDisplay(int coins)
    {
        // Shows the localized label and the amount joined by a colon; for example, 1200 coins
        // gives "<label>:1200".
        CommonMenuUIData.SetTextWithFont(_contentView.transform.Find("DespText"), string.Format("{0}:{1}", LocalizationGeneralLogicData.GetText(TEST_TEXT_ID), coins.ToString()), CommonMenuUIData.ColorGrayMedium, true);
    }

}
