/*
 * Builds a scrollable grid of equipment frames for one of nine screen modes, chosen by the integer
 * passed to Init: viewing the box, picking a power-up target, picking materials, picking an evolve
 * target, picking an item to equip (three variants), picking items to sell, and browsing the
 * handbook. Awake picks the column count from the screen aspect and creates the scroller and back
 * button. Init stores the mode, wires the sort button, runs that mode's Load method, which adds
 * each frame through AddToScroller, and then Relocation restores a saved scroll offset. Frame
 * clicks either toggle a selection and redraw the bottom panel through RefreshForMaterial or
 * RefreshForSell, or call Destroy and open another page. Static fields keep per-mode scroll
 * offsets, the sell list and the last selection count across page instances.
 */
using System;
using System.Collections.Generic;
using CompilerGenerated;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class MonoEquipmentBoxPageManager : MonoBehaviour
{
    /// <summary>
    /// Localization text ids, passed to CommonMenuUIData.SetTextById or
    /// LocalizationGeneralLogicData.GetText to label the bottom panels and the box counter.
    /// </summary>
    public static int CONTEXT_TEXT_ID = 10026;
    public static int EXPTITLE_TEXT_ID = 10145;
    public static int COSTS_TEXT_ID = 10760;
    public static int GETS_TEXT_ID = 10761;
    public static int CHOOSE_TEXT_ID = 10045;
    public static int ALREADY_CHOOSE_TEXT_ID = 10766;
    public static int SELL_TEXT_ID = 10036;

    /// <summary>
    /// Label ids for the sort panel entries that SortCallBack fills in; each entry is coloured by
    /// comparing EquipmentGeneralLogic.SortMode with one slot constant.
    /// </summary>
    public static int SORT_DEFAULT_TEXT_ID = 10147;
    public static int SORT_UID_TEXT_ID = 10148;
    public static int SORT_RARITY_TEXT_ID = 10149;
    public static int SORT_COST_TEXT_ID = 10150;
    public static int SORT_TYPE_TEXT_ID = 10151;
    public static int SORT_PROTECT_TEXT_ID = 10399;
    public static int SORT_STAR_TEXT_ID = 10624;

    /// <summary>
    /// Mode values stored in _scanior. The switches in Init, SavePos, Relocation and the callbacks
    /// match on the literal numbers 1 to 9 rather than on these names, so a value changed here must
    /// also be changed in every case label.
    /// </summary>
    public static int DIRECTLY_VIEW_BOX = 1;
    public static int SELECT_EQUIP_TO_POWER_UP = 2;
    public static int SELECT_POWER_UP_MATERIAL = 3;
    public static int SELECT_EQUIP_TO_EVO_UP = 4;
    public static int SELECT_EQUIP_TO_EQUIP = 5;
    public static int SELECT_EQUIP_TO_SELL = 6;
    public static int VIEW_HANDBOOK = 7;
    public static int INSIDE_INFINITE_SELECT_EQUIP_TO_EQUIP = 8;
    public static int INSIDE_INFINITE_MAP_SELECT_EQUIP_TO_EQUIP = 9;


    /// <summary>
    /// Current mode, set first thing in Init and read by every switch in the class; Refresh reuses
    /// it to rebuild the same mode.
    /// </summary>
    private int _scanior;
    /// <summary>
    /// Columns per grid row, fixed in Awake and used by AddToScroller to turn a frame's index into
    /// a column and row.
    /// </summary>
    private int _numInRow;
    /// <summary>
    /// Saved scroll offsets, one per mode, plus one per equipment kind for the equip modes. They
    /// are static, so they outlive the page: SavePos writes them before frames are cleared, and
    /// Relocation reads them after a rebuild. Zero is treated as nothing to restore.
    /// </summary>
    private static float _equipmentBoxScrollerPosition = 0;
    private static float _selectPowerUpScrollerPosition = 0;
    private static float _selectEvoUpScrollerPosition = 0;
    private static float _selectMaterialScrollerPosition = 0;
    private static float _selectWeaponScrollerPosition = 0;
    private static float _selectGloveScrollerPosition = 0;
    private static float _selectCostumeScrollerPosition = 0;
    private static float _selectSellEquipScrollerPosition = 0;
    private static float _viewHandbookScrollerPosition = 0;

    /// <summary>
    /// Column counts chosen in Awake: 5 for the standard aspect category, 6 for ultra-wide, and 5
    /// for any other category.
    /// </summary>
    private static int _equipmentNumInRowInBox = 5;
    private static int _equipmentNumInRowInPowerUp = 6;
    private static int _equipmentNumInRowInPowerUpIpad = 5;
    /// <summary>
    /// Horizontal cell size and shift used in AddToScroller; each column is 160 units wide and the
    /// whole row is moved 30 units to the right.
    /// </summary>
    private static int _equipFrameWidth = 160;
    private static int _equipFrameOffset = 30;

    /// <summary>
    /// Distance kept clear from the top edge; the scroller's top is placed at half the screen
    /// height minus this value.
    /// </summary>
    public static int TOP_RESTRICT = 230;

    /// <summary>
    /// Offsets of the scroller's active region from the screen edges; AdjustActiveAreaOfScroller
    /// puts the bottom 20 units above the screen edge while the bottom panel is hidden.
    /// </summary>
    private static int _activeRegionBottomDeviation = 140;
    private static int _selectPowerUpActiveRegionBottomDeviation = 20;

    /// <summary>
    /// Passed straight to the scroller as its move ratio.
    /// </summary>
    public static float MOVE_RATIO = 1f;
    private VerticalScrollerBaseV2 _scroller;
    /// <summary>
    /// Frames in the order they were added. A frame's index decides its grid cell in AddToScroller,
    /// and the Count also feeds the item counter on the sell panel, so the list must be cleared
    /// whenever the scroller's frames are reset.
    /// </summary>
    private List<EquipmentFrame> _equipFrameList;
    private BackButton _backButton;
    private SortButton _sortButton;
    /// <summary>
    /// The sell and select buttons exist only after their bottom panel has been built, and stay
    /// null in other modes; Update checks for null before polling them.
    /// </summary>
    private GeneralShortFunctionButton _sellButton;
    private GeneralShortFunctionButton _selectButton;
    /// <summary>
    /// Material cap: once this many materials are chosen, RefreshForMaterial greys every frame that
    /// is not already chosen.
    /// </summary>
    private static int _maxMaterialNums = 5;
    
    /// <summary>
    /// Cap on the sell list; at 20 entries every unselected frame is greyed by RefreshForSell.
    /// </summary>
    private static int _maxSellEquipNums = 20;
    /// <summary>
    /// UIDs chosen for sale. Being a static HashSet, it cannot hold a UID twice and it keeps its
    /// contents across page instances; only ClearSellList empties it.
    /// </summary>
    private static HashSet<int> _sellList = new HashSet<int>();
    /// <summary>
    /// UID for the extra frame that LoadSelectEquipToChange adds in front of the list; its string
    /// form is also the key checked with HasFrame.
    /// </summary>
    private static int _emptyEquipUID;
    /// <summary>
    /// Holds the selection count from the previous refresh, so comparing it with the new count
    /// detects the change from zero to some (slide the panel in) and from some to zero (slide it
    /// out).
    /// </summary>
    private static int _selectedNums = 0; // for checking if panel should display

    /// <summary>
    /// Runs once per page instance, before Init. It fixes the column count, builds the scroller and
    /// creates the back button that every mode shares.
    /// </summary>
    public virtual void Awake()
    {
        // set num in row for different device
        if(GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
            _numInRow = _equipmentNumInRowInPowerUpIpad;
        else if(GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
            _numInRow = _equipmentNumInRowInPowerUp;
        else 
            _numInRow = _equipmentNumInRowInBox;
        
        // Scroller geometry comes from the screen size. For a screen height of 1136, the top is
        // 568 - 230 = 338, the active region's bottom is -568 + 20 = -548, and the last argument
        // is 1136 + 20 - 140 = 1016. The column count and EquipmentFrame.RowHeight are passed in
        // as well.
        _scroller = new VerticalScrollerBaseV2(transform, GlobalVars.GetScreenHeightForAspect()/2 - TOP_RESTRICT, 0, -GlobalVars.GetScreenWidthForAspect()/2, GlobalVars.GetScreenWidthForAspect()/2, GlobalVars.GetScreenHeightForAspect()/2 - _activeRegionBottomDeviation, -GlobalVars.GetScreenHeightForAspect()/2 + _selectPowerUpActiveRegionBottomDeviation, MOVE_RATIO, TOP_RESTRICT, _numInRow, EquipmentFrame.RowHeight, GlobalVars.GetScreenHeightForAspect() + _selectPowerUpActiveRegionBottomDeviation - _activeRegionBottomDeviation);

        _equipFrameList = new List<EquipmentFrame> ();

        // the back button 
        var backBtn = (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as GameObject);
        // The back button calls BackCallBack, which leads to a different page for each mode;
        // Destroy releases it through DestroyButton.
        _backButton = new BackButton(backBtn.transform, new ButtonCallback(BackCallBack));
    }

    // hook up button, transfer info and load box or power up
    public virtual void Init(int scanior)
    {
        // The mode must be stored before the Load methods run, because they, RefreshForMaterial
        // and LoadSelectEquipToChange all branch on it.
        _scanior = scanior;

        // The handbook mode gets no sort button, so _sortButton stays null there; Update and
        // Destroy both check for that.
        if(_scanior != VIEW_HANDBOOK)
        {
            // The button is looked up by name first, so a second Init through Refresh reuses the
            // object already in the scene instead of creating a copy.
            var sortBtn = GameObject.Find("SortButton");
            if(sortBtn == null)
            {
                sortBtn = (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/SortButton")) as GameObject);
                sortBtn.name = "SortButton";
            }
            _sortButton = new SortButton(sortBtn.transform, new ButtonCallback(SortCallBack));
        }

        // Each mode fills the scroller in its own way; modes 5, 8 and 9 share one loader, which
        // reads _scanior again to tell them apart.
        switch(_scanior)
        {
            case 1:
                LoadDirectlyViewEquipBox();
                break;
            case 4:
                LoadSelectEvoUpTargetEquip();
                break;
            case 2:
                LoadSelectPowerUpTargetEquip();
                break;
            case 3:
                LoadSelectMaterial();
                break;
            case 5:
            case 8:
            case 9:
                LoadSelectEquipToChange();
                break;
            case 6:
                LoadSelectEquipToSell();
                break;
            case 7:
                LoadBookView();
                break;
            default:
                // An unknown mode throws here, before Relocation runs.
                throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        // Runs after the frames are loaded, so the saved offset is applied to a filled scroller.
        Relocation();
    }

    /// <summary>
    /// Rebuilds the grid in the current mode, for example after the sort mode changes.
    /// </summary>
    public virtual void Refresh()
    {
        // The offset must be captured before the frames go away, so the rebuilt grid can be
        // scrolled back to where it was.
        SavePos();
        // Clearing the list restarts frame indexing at zero, so AddToScroller lays out the new
        // frames from the first cell again.
        _equipFrameList.Clear();
        _scroller.ResetFrames();
        // The scroller's frames are reset before Init, so the HasFrame checks in the Load methods
        // run against the reset scroller. Init then finds the existing sort button and panels by
        // name instead of creating new ones.
        Init(_scanior);
    }

    /// <summary>
    /// Redraws the material grid after any change to the chosen materials, then shows, fills or
    /// hides the cost panel. It is called from LoadSelectMaterial and after each material click in
    /// mode 3.
    /// </summary>
    public virtual void RefreshForMaterial()
    {
        // gray those not selected
        for(int i = 0; i < _equipFrameList.Count; ++i)
        {
            // Three states per frame, in this order: a chosen material gets the on icon; a frame
            // that is in use, protected or blocked by the cap gets the off icon; any other frame
            // has both marks removed. With 5 chosen, all unchosen frames grey out; removing one
            // brings the count to 4 and they clear again.
            if(MonoEquipmentPowerUpPageManager.IsSelectedMaterial(_equipFrameList[i].GetEquipmentData().GetUid()))
                _equipFrameList[i].GetOnIcon();
            else if( PlayerGeneralLogicV2.IsEquipmentInUse(_equipFrameList[i].GetEquipmentData().GetUid()) 
                 || _equipFrameList[i].GetEquipmentData().IsProtected()
                 || MonoEquipmentPowerUpPageManager.GetMaterialNums() >= _maxMaterialNums)
            {
                _equipFrameList[i].GetOffIcon();
            }
            else
            {
                _equipFrameList[i].RemoveOffIcon();
                _equipFrameList[i].SetNotOn();
            }
        }


        // special handle for material layout
        var materialUI = GameObject.Find("EquipmentBoxPowerUpContent");
        // The panel is built once and found by name afterwards. A new panel starts 150 units below
        // the bottom edge if nothing was chosen, or at the edge otherwise, and the scroller's
        // active bottom is set to match. Its confirm button runs BackCallBack, so confirming leads
        // back to the power-up page.
        if(materialUI == null)
        {
            materialUI = (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentBoxPowerUpContent")) as GameObject);
            materialUI.name = "EquipmentBoxPowerUpContent";
            if(_selectedNums == 0)
            {
                materialUI.transform.position = new Vector3(0, - GlobalVars.GetScreenHeightForAspect()/2 - 150, 150);
                AdjustActiveAreaOfScroller(false);
            }
            else
            {
                materialUI.transform.position = new Vector3(0, - GlobalVars.GetScreenHeightForAspect()/2, 150);
                AdjustActiveAreaOfScroller(true);
            }
            _selectButton = new GeneralShortFunctionButton(materialUI.transform.Find("ConfirmBtn"), new ButtonCallback(BackCallBack)); 
        }

        // The texts are refilled only while at least one material is chosen; with none chosen the
        // panel keeps its old texts and is slid out if it was showing.
        if(MonoEquipmentPowerUpPageManager.GetMaterialNums() > 0)
        {
            // The cost turns vermilion when it exceeds the player's soft coins, and the same flag
            // dims the confirm label and swaps the button shader.
            bool notEnoughCoin =  MonoEquipmentPowerUpPageManager.GetCostCoins() > PlayerGeneralLogicV2.GetSoftCoins();

            // "Costs: "
            CommonMenuUIData.SetTextById(materialUI.transform.Find("CostText"), COSTS_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
            
            // amount coin
            CommonMenuUIData.SetTextWithFont(materialUI.transform.Find("CoinNum"), MonoEquipmentPowerUpPageManager.GetCostCoins() + string.Empty,  notEnoughCoin ? CommonMenuUIData.ColorVermilion : CommonMenuUIData.ColorGrayMedium, false);

            // re arrange position for "Costs: "
            var pos1 = materialUI.transform.Find("CostText").position;
            // Puts the label 10 units left of the number's rendered left edge, so the label moves
            // as the number gets wider. If the coin text starts at x = 120, the label's x becomes
            // 110.
            pos1.x = materialUI.transform.Find("CoinNum").GetComponent<TextMesh>().renderer.bounds.min.x - 10;
            materialUI.transform.Find("CostText").position = pos1;


            // "Gets: " amount exp
            CommonMenuUIData.SetTextById(materialUI.transform.Find("GetText"), GETS_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);

            CommonMenuUIData.SetTextWithFont(materialUI.transform.Find("EXPNum"), MonoEquipmentPowerUpPageManager.GetMaterialExp() + string.Empty, CommonMenuUIData.ColorGrayMedium, false);

            CommonMenuUIData.SetTextById(materialUI.transform.Find("EXPText"), EXPTITLE_TEXT_ID, CommonMenuUIData.ColorOrange, true);

            var pos2 = materialUI.transform.Find("GetText").position;
            pos2.x = materialUI.transform.Find("EXPNum").GetComponent<TextMesh>().renderer.bounds.min.x - 10;
            materialUI.transform.Find("GetText").position = pos2;


            // Bottom button "choose"
            CommonMenuUIData.SetTextById(materialUI.transform.Find("ConfirmBtn/ButtonText"), CHOOSE_TEXT_ID, notEnoughCoin ? CommonMenuUIData.ColorGrayMedium : CommonMenuUIData.ColorWhite, true);
            // The button shader follows the coin check, so the button looks different when the
            // player cannot afford the cost.
            if(notEnoughCoin)
                _selectButton.ApplyHighlightShader();
            else
                _selectButton.ApplyTransparentShader();

            // The slide-in runs only on the change from zero chosen to some chosen. It tweens from
            // 150 units below the bottom edge up to the edge, and raises the scroller's active
            // bottom to 80 at the same time.
            if(_selectedNums == 0)
            {
                ((TweenPosition)materialUI.GetComponent(typeof(TweenPosition))).from = new Vector3(0, - GlobalVars.GetScreenHeightForAspect()/2 -150, 150);
                ((TweenPosition)materialUI.GetComponent(typeof(TweenPosition))).to = new Vector3(0, - GlobalVars.GetScreenHeightForAspect()/2, 150);
                ((TweenPosition)materialUI.GetComponent(typeof(TweenPosition))).PlayForward();
                AdjustActiveAreaOfScroller(true);
            }
        }
        else if(_selectedNums > 0)
        {
            ((TweenPosition)materialUI.GetComponent(typeof(TweenPosition))).from = new Vector3(0, - GlobalVars.GetScreenHeightForAspect()/2 -150, 150);
            ((TweenPosition)materialUI.GetComponent(typeof(TweenPosition))).to = new Vector3(0, - GlobalVars.GetScreenHeightForAspect()/2, 150);
            ((TweenPosition)materialUI.GetComponent(typeof(TweenPosition))).PlayReverse();
            // This branch runs when the count drops to zero from a positive value: the same tween
            // plays in reverse, moving the panel back down, and the active bottom returns to 20.
            AdjustActiveAreaOfScroller(false);
        }

        // Must come last, so the next call compares against this call's count when it decides
        // whether to slide the panel in or out.
        _selectedNums = MonoEquipmentPowerUpPageManager.GetMaterialNums() ;
    }

    /// <summary>
    /// Moves the bottom of the scroller's active region to suit the bottom panel. With a screen
    /// height of 1136, true gives -568 + 80 = -488, and false gives -568 + 20 = -548.
    /// </summary>
    public virtual void AdjustActiveAreaOfScroller(bool limitBottom)
    {
        int limit = 80;
        // 80 is used while a bottom panel is shown, and _selectPowerUpActiveRegionBottomDeviation
        // (20) while it is hidden.
        int bottom = !limitBottom ? _selectPowerUpActiveRegionBottomDeviation : limit;
        _scroller.SetActiveBottomY(-GlobalVars.GetScreenHeightForAspect()/2 + bottom);
    }

    /// <summary>
    /// Sell-mode version of RefreshForMaterial. It marks frames against the static sell list and
    /// the cap of 20, then fills the coin, pick-count and item-count texts and slides the panel in
    /// or out.
    /// </summary>
    public virtual void RefreshForSell()
    {
        // gray those not selected
        for(int i = 0; i < _equipFrameList.Count; ++i)
        {
            // The same three-state marking as for materials: a listed UID gets the on icon; in
            // use, protected or at the cap of 20 gets the off icon; anything else is cleared.
            if(_sellList.Contains(_equipFrameList[i].GetEquipmentData().GetUid()))
            {
                _equipFrameList[i].GetOnIcon();
            }
            else if( PlayerGeneralLogicV2.IsEquipmentInUse(_equipFrameList[i].GetEquipmentData().GetUid()) 
                 || _equipFrameList[i].GetEquipmentData().IsProtected()
                 || _sellList.Count >= _maxSellEquipNums)
            {
                _equipFrameList[i].GetOffIcon();
            }
            else
            {
                _equipFrameList[i].RemoveOffIcon();
                _equipFrameList[i].SetNotOn();
            }
        }


        // Built once and found by name afterwards, with the same starting position rule as the
        // material panel. Its confirm button runs SellCallBack.
        var sellUI = GameObject.Find("EquipmentBoxSellContent");
        if(sellUI == null)
        {
            sellUI = (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentBoxSellContent")) as GameObject);
            sellUI.name = "EquipmentBoxSellContent";
            if(_selectedNums == 0)
            {
                sellUI.transform.position = new Vector3(0, - GlobalVars.GetScreenHeightForAspect()/2 - 150, 150);
                AdjustActiveAreaOfScroller(false);
            }
            else
            {
                sellUI.transform.position = new Vector3(0, - GlobalVars.GetScreenHeightForAspect()/2, 150);
                AdjustActiveAreaOfScroller(true);
            }
            _sellButton = new GeneralShortFunctionButton(sellUI.transform.Find("ConfirmBtn"), new ButtonCallback(SellCallBack)); 
        }

        // With a non-empty list, every label and number is written and each label is placed 10
        // units left of its number.
        if(_sellList.Count > 0)
        {
            // "Gets: "
            CommonMenuUIData.SetTextById(sellUI.transform.Find("GetText"), GETS_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
            
            // amount coin
            CommonMenuUIData.SetTextWithFont(sellUI.transform.Find("CoinNum"), GetTotalSellCoin() + string.Empty, CommonMenuUIData.ColorGrayMedium, true);

            // re arrange position for "Gets: "
            var pos1 = sellUI.transform.Find("GetText").position;
            // The label follows the coin number's left edge. For example, a number starting at x =
            // 200 puts the label at x = 190.
            pos1.x = sellUI.transform.Find("CoinNum").GetComponent<TextMesh>().renderer.bounds.min.x - 10;
            sellUI.transform.Find("GetText").position = pos1;


            // "Picked: " amount 
            CommonMenuUIData.SetTextById(sellUI.transform.Find("PickText"), ALREADY_CHOOSE_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);

            // Shows the cap as "/ 20" beside the count of picked items.
            CommonMenuUIData.SetTextWithFont(sellUI.transform.Find("MaxPickNum"), "/ " + _maxSellEquipNums, CommonMenuUIData.ColorOrange, true);

            CommonMenuUIData.SetTextWithFont(sellUI.transform.Find("PickNum"), string.Empty + _sellList.Count,  CommonMenuUIData.ColorGrayMedium, true);

            var pos2 = sellUI.transform.Find("PickText").position;
            pos2.x = sellUI.transform.Find("PickNum").GetComponent<TextMesh>().renderer.bounds.min.x - 10;
            sellUI.transform.Find("PickText").position = pos2;


            // "Item: " amount
            CommonMenuUIData.SetTextById(sellUI.transform.Find("VolumeText"), CONTEXT_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);

            CommonMenuUIData.SetTextWithFont(sellUI.transform.Find("VolumeNum"), "/ " + EquipmentGeneralLogic.GetCapacity(), CommonMenuUIData.ColorGrayMedium, true);

            // Items left after the sale: frames on the grid minus picked UIDs. With 35 frames and
            // 3 picked, this shows 32 against the box capacity.
            CommonMenuUIData.SetTextWithFont(sellUI.transform.Find("ItemNum"), string.Empty + (_equipFrameList.Count - _sellList.Count), CommonMenuUIData.ColorOrange, true);

            var pos3 = sellUI.transform.Find("VolumeText").position;
            pos3.x = sellUI.transform.Find("ItemNum").GetComponent<TextMesh>().renderer.bounds.min.x - 10;
            sellUI.transform.Find("VolumeText").position = pos3;


            // Bottom button "Sell"
            CommonMenuUIData.SetTextById(sellUI.transform.Find("ConfirmBtn/ButtonText"), SELL_TEXT_ID, CommonMenuUIData.ColorWhite, true);

            if(_selectedNums == 0)
            {
                ((TweenPosition)sellUI.GetComponent(typeof(TweenPosition))).from = new Vector3(0, - GlobalVars.GetScreenHeightForAspect()/2 -150, 150);
                ((TweenPosition)sellUI.GetComponent(typeof(TweenPosition))).to = new Vector3(0, - GlobalVars.GetScreenHeightForAspect()/2, 150);
                ((TweenPosition)sellUI.GetComponent(typeof(TweenPosition))).PlayForward();
                AdjustActiveAreaOfScroller(true);
            }
        }
        else // empty list
        {
            // The empty-list branch writes only the numbers (zero coins, zero picked, all frames
            // as items); the label texts and positions set by the other branch are left as they
            // are.
            CommonMenuUIData.SetTextWithFont(sellUI.transform.Find("CoinNum"), "0", CommonMenuUIData.ColorGrayMedium, true);

            CommonMenuUIData.SetTextWithFont(sellUI.transform.Find("MaxPickNum"), "/ " + _maxSellEquipNums, CommonMenuUIData.ColorOrange, true);
            
            CommonMenuUIData.SetTextWithFont(sellUI.transform.Find("PickNum"), "0",  CommonMenuUIData.ColorGrayMedium, true);

            CommonMenuUIData.SetTextWithFont(sellUI.transform.Find("ItemNum"), string.Empty + (_equipFrameList.Count), CommonMenuUIData.ColorGrayMedium, true);


            // hide panel
            if(_selectedNums > 0)
            {
                ((TweenPosition)sellUI.GetComponent(typeof(TweenPosition))).from = new Vector3(0, - GlobalVars.GetScreenHeightForAspect()/2 -150, 150);
                ((TweenPosition)sellUI.GetComponent(typeof(TweenPosition))).to = new Vector3(0, - GlobalVars.GetScreenHeightForAspect()/2, 150);
                ((TweenPosition)sellUI.GetComponent(typeof(TweenPosition))).PlayReverse();
                // Runs only on the change from some picked to none: the panel slides back down and
                // the active bottom returns to 20.
                AdjustActiveAreaOfScroller(false);
            }
        }

        // Stored for the next call's slide-in or slide-out check.
        _selectedNums = _sellList.Count ;
    }



    /// <summary>
    /// Box view: one frame per filtered item, each opening its detail page through
    /// ViewEquipmentByUIDCallBack, followed by empty frames up to the capacity and a count text.
    /// </summary>
    private void LoadDirectlyViewEquipBox()
    {
        // Filtered and ordered by EquipmentGeneralLogic, so the grid follows the current sort
        // mode.
        var equipList = EquipmentGeneralLogic.GetFilteredEquipments();
        for(int i = 0; i < equipList.Count; ++i)
        {
            var equipFrame = new EquipmentFrame(new IntCallback(ViewEquipmentByUIDCallBack), equipList[i].GetUid(), null);
            AddToScroller(equipFrame);
        }

        // empty slots up to the box capacity
        for(int i = 0; i < EquipmentGeneralLogic.GetCapacity() - equipList.Count; ++i)
        {
            // Empty slots get ids 0, -1, -2 and so on, one distinct id per slot, and no click
            // callback. With capacity 50 and 47 items, three empty frames are added; at or above
            // capacity, none are added.
            var emptyFrame = new EquipmentFrame(null, 0 - i, null);
            AddToScroller(emptyFrame);
        }

        // The content panel is built once, placed at the bottom-right corner (half width, minus
        // half height, depth 150), and found by name on later loads.
        var equipBoxPage = GameObject.Find("EquipmentBoxContent");
        if(equipBoxPage == null)
        {
            equipBoxPage = (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentBoxContent")) as GameObject);
            equipBoxPage.name = "EquipmentBoxContent";
            equipBoxPage.transform.position = new Vector3(GlobalVars.GetScreenWidthForAspect()/2, -GlobalVars.GetScreenHeightForAspect()/2, 150);
        }
        // The counter turns crimson only when the item count is above capacity, for example 52 /
        // 50.
        Color color = equipList.Count <= EquipmentGeneralLogic.GetCapacity() ? CommonMenuUIData.ColorGrayMedium : CommonMenuUIData.ColorCrimson;
        CommonMenuUIData.SetTextWithFont(equipBoxPage.transform.Find("DespText"), LocalizationGeneralLogicData.GetText(CONTEXT_TEXT_ID) + " " +  equipList.Count  + " / " + EquipmentGeneralLogic.GetCapacity(), color, true);
    }


    /// <summary>
    /// Power-up target list: every filtered item not already on the scroller, each opening its
    /// detail page when clicked.
    /// </summary>
    private void LoadSelectPowerUpTargetEquip()
    {
        var equipList = EquipmentGeneralLogic.GetFilteredEquipments();
        for(int i = 0; i < equipList.Count; ++i)
        {
            // Frames are keyed on the scroller by the UID's string form, so a UID already shown is
            // skipped.
            if(_scroller.HasFrame(equipList[i].GetUid() + string.Empty))
                continue;

            var equipFrame = new EquipmentFrame(new IntCallback(ViewEquipmentByUIDCallBack), equipList[i].GetUid(), null);
            AddToScroller(equipFrame);
        }

    }



    /// <summary>
    /// Evolve target list: like the power-up list, but items for which HasSubItems returns false
    /// are left out.
    /// </summary>
    private void LoadSelectEvoUpTargetEquip()
    {
        var equipList = EquipmentGeneralLogic.GetFilteredEquipments();
        for(int i = 0; i < equipList.Count; ++i)
        {
            if(_scroller.HasFrame(equipList[i].GetUid() + string.Empty))
                continue;

            if(!EquipmentGeneralLogic.HasSubItems(equipList[i]))
                continue;

            var equipFrame = new EquipmentFrame(new IntCallback(ViewEquipmentByUIDCallBack), equipList[i].GetUid(), null);
            AddToScroller(equipFrame);
        }
    }




    /// <summary>
    /// Material list. A click toggles the material through EquipmentFrameButtonCallBack, and the
    /// separate select callback opens the item's details.
    /// </summary>
    private void LoadSelectMaterial()
    {
        // information for all equipment
        var equipList = EquipmentGeneralLogic.GetFilteredEquipments();
        // The item currently being powered up is skipped, as is any UID already on the scroller.
        for(int i = 0; i < equipList.Count; ++i)
        {
            // the main equipment can not be material, and skip UIDs already on the scroller
            if(MonoEquipmentPowerUpPageManager.GetMainEquipmentUID() == equipList[i].GetUid() || _scroller.HasFrame(equipList[i].GetUid() + string.Empty))
                continue;
             
            // NotSelectable and SetSelectCallBack together split the click, which toggles the
            // material, from the select action, which opens details through ViewEquipmentCallBack.
            var equipFrame = new EquipmentFrame(new IntCallback(EquipmentFrameButtonCallBack), equipList[i].GetUid(), null);
            equipFrame.NotSelectable();
            equipFrame.SetSelectCallBack(new EquipmentViewCallback(ViewEquipmentCallBack));
            AddToScroller(equipFrame);
        }

        // Marks the new frames and builds or updates the cost panel for the materials already
        // chosen.
        RefreshForMaterial();
    }

    /// <summary>
    /// Sell list: each filtered item not yet on the scroller; a click toggles it in _sellList and
    /// the select callback opens details.
    /// </summary>
    private void LoadSelectEquipToSell()
    {
        // information for all equipment
        var equipList = EquipmentGeneralLogic.GetFilteredEquipments();
        for(int i = 0; i < equipList.Count; ++i)
        {
            // remove UID that already exist on scroller
            if(_scroller.HasFrame(equipList[i].GetUid() + string.Empty))
                continue;

            var equipFrame = new EquipmentFrame(new IntCallback(EquipmentFrameButtonCallBack), equipList[i].GetUid(), null);
            equipFrame.NotSelectable();
            equipFrame.SetSelectCallBack(new EquipmentViewCallback(ViewEquipmentCallBack));
            AddToScroller(equipFrame);
        }

        // Resetting the count before the refresh makes a newly built panel start offscreen. If the
        // static sell list still holds UIDs from before, RefreshForSell then plays the slide-in.
        _selectedNums = 0;
        RefreshForSell();
    }

    /// <summary>
    /// Equip modes 5, 8 and 9. The item being replaced comes from the edit-team page; only items of
    /// the same type id are listed, and some may be preceded by an extra frame under
    /// _emptyEquipUID.
    /// </summary>
    private void LoadSelectEquipToChange()
    {
        // Read again by SavePos and Relocation, which choose the saved offset from this item's
        // type id.
        var originEquip = MonoEquipmentEditTeamPageManager.GetEquipmentToChange();

        EquipmentFrame add;

        // The extra frame is added only when CanMergeInto accepts the item into itself and the
        // item's UID is non-zero, and only once per scroller.
        if(EquipmentGeneralLogic.CanMergeInto(originEquip, originEquip))
        {
            if(originEquip.GetUid() != 0)
            {
                // equip add
                if(!_scroller.HasFrame(string.Empty + _emptyEquipUID))
                {
                    // Uses the same click callback as the other frames; SetForChangeEquip sets
                    // this frame apart from a normal item frame.
                    add = new EquipmentFrame(new IntCallback(EquipmentFrameButtonCallBack), _emptyEquipUID, null);
                    add.SetForChangeEquip();
                    AddToScroller(add);
                }
            }
        }


        // Items of another type id are skipped, as are UIDs already on the scroller.
        var equipList = EquipmentGeneralLogic.GetFilteredEquipments();
        for(int i = 0; i < equipList.Count; ++i)
        {
            // can not equip type != original equip
            if(equipList[i].GetTypeId() != originEquip.GetTypeId())
                continue;

            //remove UID that already exist on scroller
            if( _scroller.HasFrame(equipList[i].GetUid() + string.Empty))
                continue;

            var equipFrame = new EquipmentFrame(new IntCallback(EquipmentFrameButtonCallBack), equipList[i].GetUid(), null);
            // Items that CanMergeInto rejects for the slot stay listed but are greyed.
            if(!EquipmentGeneralLogic.CanMergeInto(equipList[i], originEquip))
                equipFrame.GetOffIcon();

            // inside panel, remove character display and gray equipment over the limit
            if(_scanior == INSIDE_INFINITE_SELECT_EQUIP_TO_EQUIP  || _scanior == INSIDE_INFINITE_MAP_SELECT_EQUIP_TO_EQUIP)
            {
                // Modes 8 and 9 also hide the character display and grey items that
                // InsideWorldGeneralLogic reports as over its limit.
                equipFrame.RemoveCharacterDisplay();
                if(InsideWorldGeneralLogic.IsEquipOverLimit(equipFrame.GetMetaData()))
                    equipFrame.GetOffIcon();
            }

            // gray those already equiped by currentViewCharacter
            int[] equippedEquip = PlayerGeneralLogicV2.GetCurrentSuitUids();
            // An item in the current suit gets the on icon and cannot be selected. Zero entries in
            // the suit array are skipped, so an empty slot never matches an item.
            for(int j = 0; j < equippedEquip.Length; ++j)
            {
                if(equipList[i].GetUid() == equippedEquip[j] && equippedEquip[j] != 0)
                {   
                    equipFrame.GetOnIcon();
                    equipFrame.NotSelectable();
                }
            }
            AddToScroller(equipFrame);
        }
    }


    /// <summary>
    /// Handbook: every catalog id of weapons, costumes, gloves and materials, in that order. The
    /// list is sorted by metadata sort order and then added to the scroller.
    /// </summary>
    private void LoadBookView()
    {
        EquipmentFrame equipment;
        int i;
        var frameList = new List<EquipmentFrame>();
        SyncHandbookPacket packet;
        // When the equipment logic is not ready, a handbook sync packet is sent; the lists below
        // are read straight away, without waiting for any reply.
        if(!EquipmentGeneralLogic.IsReady)
        {
            packet = new SyncHandbookPacket();
            var sent = MonoNetworkManagerV2.GetInstance().SendPack(packet);
        }

        // Acquired ids decide what is hidden, and viewed ids decide whether the new badge is
        // shown.
        var collectedHB = EquipmentGeneralLogic.GetAcquiredIds();
        var viewedHB = MiscData.GetViewedHandbook();

        // weapons
        i = 1;
        // Each catalog loop starts at index 1, so element 0 of each array never gets a frame; an
        // array of length 10 gives 9 frames.
        while(i < WeaponGeneralLogicV2.weaponIDArray.Length)
        {
            equipment = new EquipmentFrame(new IntCallback(EquipmentFrameButtonCallBack), WeaponGeneralLogicV2.weaponIDArray[i], 1, 0, false, null);
            // A viewed entry loses its new badge and gets no select callback. An unviewed entry
            // keeps the badge and gets a callback, and if it was never acquired it is also hidden
            // and greyed.
            if(viewedHB.Contains(WeaponGeneralLogicV2.weaponIDArray[i]))
                equipment.RemoveNewIcon();
            else
            {
                if(!collectedHB.Contains(WeaponGeneralLogicV2.weaponIDArray[i]))
                {
                    equipment.HideInHandbook();
                    equipment.GetOffIcon();
                }
                equipment.SetSelectCallBack(new EquipmentViewCallback(ViewEquipmentCallBack));
            }

            frameList.Add(equipment);
            ++i;
        }

        // costume
        i = 1;
        while(i < CostumeGeneralLogicV2.costumeArray.Length)
        {
            equipment = new EquipmentFrame(new IntCallback(EquipmentFrameButtonCallBack), CostumeGeneralLogicV2.costumeArray[i], 1, 0, false, null);
            if(viewedHB.Contains(CostumeGeneralLogicV2.costumeArray[i]))
                equipment.RemoveNewIcon();
            else
            {
                if(!collectedHB.Contains(CostumeGeneralLogicV2.costumeArray[i]))
                {
                    equipment.HideInHandbook();
                    equipment.GetOffIcon();
                }
                equipment.SetSelectCallBack(new EquipmentViewCallback(ViewEquipmentCallBack));
            }

            frameList.Add(equipment);
            ++i;
        }

        // glove
        i = 1;
        while(i < PossiveGeneralLogicV2.gloveArray.Length)
        {
            equipment = new EquipmentFrame(new IntCallback(EquipmentFrameButtonCallBack), PossiveGeneralLogicV2.gloveArray[i], 1, 0, false, null);
            if(viewedHB.Contains(PossiveGeneralLogicV2.gloveArray[i]))
                equipment.RemoveNewIcon();
            else
            {
                if(!collectedHB.Contains(PossiveGeneralLogicV2.gloveArray[i]))
                {
                    equipment.HideInHandbook();
                    equipment.GetOffIcon();
                }
                equipment.SetSelectCallBack(new EquipmentViewCallback(ViewEquipmentCallBack));
            }

            frameList.Add(equipment);
            ++i;
        }

        // material
        i = 1;
        while(i < MaterialGeneralLogic.materilaIDArray.Length)
        {
            equipment = new EquipmentFrame(new IntCallback(EquipmentFrameButtonCallBack), MaterialGeneralLogic.materilaIDArray[i], 1, 0, false, null);
            if(viewedHB.Contains(MaterialGeneralLogic.materilaIDArray[i]))
                equipment.RemoveNewIcon();
            else
            {
                if(!collectedHB.Contains(MaterialGeneralLogic.materilaIDArray[i]))
                {
                    equipment.HideInHandbook();
                    equipment.GetOffIcon();
                }
                equipment.SetSelectCallBack(new EquipmentViewCallback(ViewEquipmentCallBack));
            }

            frameList.Add(equipment);
            ++i;
        }
        
        // List.Sort is not stable, so entries with equal sort order may end up in any order among
        // themselves.
        frameList.Sort(SortEquipmentFrame);

        for(i = 0; i < frameList.Count; ++i)
        {
            // An entry whose name is already on the scroller is destroyed and nulled instead of
            // added, so a rebuild does not show duplicates.
            if(_scroller.HasFrame(frameList[i].GetName()))
            {
                frameList[i].Destroy();
                frameList[i] = null;
                continue;
            }
            AddToScroller(frameList[i]);
        }
    }

    /// <summary>
    /// Orders frames by ascending metadata sort order: 3 against 7 gives -1, and 7 against 3 gives
    /// 1. If either frame has no metadata, the pair counts as equal.
    /// </summary>
    private static int SortEquipmentFrame(EquipmentFrame a, EquipmentFrame b)
    {
        if(a.GetMetaData() == null || b.GetMetaData() == null)
            return 0;

        var aOrder = a.GetMetaData().GetSortOrder();
        var bOrder = b.GetMetaData().GetSortOrder();

        if(aOrder < bOrder)
            return -1;
        else if(aOrder > bOrder)
            return 1;
        else
            return 0;

    }

    /// <summary>
    /// Places a frame in the next grid cell. The cell comes from how many frames were added before
    /// it, so frames must be added only through this method.
    /// </summary>
    private void AddToScroller(EquipmentFrame frame)
    {
        _equipFrameList.Add(frame);

        // from scroll position, calculated its x, y
        int col = (_equipFrameList.Count- 1) % _numInRow;
        // Column and row come from the new frame's zero-based index. With 5 columns, the 8th frame
        // has index 7: column 2, row 1.
        int row = (_equipFrameList.Count- 1) / _numInRow;
        // Centres the row and then shifts it. With 5 columns: 160*col - 400 + 80 + 30, so column 2
        // is at x = 30 and column 0 at x = -290. The half-row width uses integer division before
        // any float is involved.
        var posX = _equipFrameWidth* col - (_equipFrameWidth* _numInRow)/2 + _equipFrameWidth* 0.5f + _equipFrameOffset ;
        // Row spacing is taken from the frame itself, so the y position is that offset times the
        // row number.
        var offsetY = frame.GetOffsetY();
        Vector3 pos = new Vector3(posX, offsetY * row, 0);

        _scroller.AddFrame(frame, pos);
    }

    public virtual void Start()
    {}


    /// <summary>
    /// Polls input every frame unless a blocking dialog is open.
    /// </summary>
    public virtual void Update()
    {
        // For mole dialog popup event, prevent other parts of system being interfered
        if(GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null
            || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("SellEquipmentDialog") != null)
        return;


        // The back button is always polled; the others are polled only when they exist in the
        // current mode.
        _backButton.ProcessInput();
        
        if(_sortButton != null)
            _sortButton.ProcessInput();
            
        if(_sellButton != null)
            _sellButton.ProcessInput();

        if(_selectButton != null)
            _selectButton.ProcessInput();

        // Scrolling is skipped while a touch is over the sort button or the sort panel is open, so
        // opening the sort panel does not also drag the list.
        var needSort= _sortButton != null && _sortButton.IsInRange();
        var isSortOpen = GameObject.FindWithTag("SortPanel") != null;

        // (_scroller == null) is for protection during clicking too rapidly
        // Handle the order of event
        if(!needSort && !isSortOpen && _scroller != null)
            _scroller.UpdateScroll();
    }

    /// <summary>
    /// Lets the scroller draw its editor gizmos, once it exists.
    /// </summary>
    public virtual void OnDrawGizmos()
    {
        if(_scroller != null)
            _scroller.DrawGizmos();
    }

    /// <summary>
    /// Tears the page down: saves the scroll offset, clears the frames, releases the buttons, and
    /// removes this object plus any box, power-up, sell or sort panel in the scene. _sellList is
    /// not touched, so sell picks survive into the next instance.
    /// </summary>
    public virtual void Destroy()
    {
        // Must come before the frames are reset, so GetScrollY still reports the real offset.
        SavePos();
        _equipFrameList.Clear();
        _scroller.ResetFrames();
        _backButton.DestroyButton();
        if(_sortButton != null)
            _sortButton.DestroyView();

        _selectButton = null;
        _sellButton = null;
        // Unity's Object.Destroy takes effect at the end of the frame, so the callbacks that call
        // Destroy can still read fields and open the next page afterwards.
        Object.Destroy(this.gameObject);

        if(GameObject.Find("EquipmentBoxContent"))
            Object.Destroy(GameObject.Find("EquipmentBoxContent"));

        if(GameObject.Find("EquipmentBoxPowerUpContent"))
            Object.Destroy(GameObject.Find("EquipmentBoxPowerUpContent"));

        if(GameObject.Find("EquipmentBoxSellContent"))
            Object.Destroy(GameObject.Find("EquipmentBoxSellContent"));

        if(GameObject.FindWithTag("SortPanel"))
            ((MonoSortPanel)GameObject.FindWithTag("SortPanel").GetComponent(typeof(MonoSortPanel))).Destroy();

    }

    /// <summary>
    /// Click handler for modes 1, 2 and 4. It closes this page, maps the mode to the matching
    /// detail-page origin, and opens the detail page for the item with that UID.
    /// </summary>
    public virtual void ViewEquipmentByUIDCallBack(int equipmentUID)
    {
        // The page is torn down before the mode check, so a mode that does not match still loses
        // the page before the exception.
        Destroy();
        int viewEquipFrom;
        switch(_scanior)
        {
            case 1:
                viewEquipFrom = MonoEquipmentDetailPageManager.FROM_BOX_ONLY_VIEW_DETAIL;
                break;
            case 2:
                viewEquipFrom = MonoEquipmentDetailPageManager.FROM_SELECT_EQUIP_TO_POWER_UP;
                break;
            case 4:
                viewEquipFrom = MonoEquipmentDetailPageManager.FROM_SELECT_EQUIP_TO_EVO_UP;
                break;
            default:
                throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }

        // The detail page is created only if none with its tag exists yet, and it is initialised
        // through the tag lookup right after it is created.
        if(GameObject.FindWithTag("EquipmentDetailPageManager") == null)
        {
            (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager"))).name = "EquipmentDetailPageManager";
            ((MonoEquipmentDetailPageManager)GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager))).Init(EquipmentGeneralLogic.FindById(equipmentUID), viewEquipFrom);
        }
    }

    /// <summary>
    /// Select handler for modes 3, 6 and 7. It passes the frame's master id, level and UID to the
    /// detail page along with the origin for the mode.
    /// </summary>
    public virtual void ViewEquipmentCallBack(int equipmentMID, int equipmentLevel, int equipmentUID)
    {
        Destroy();
        int viewEquipFrom;
        switch(_scanior)
        {
            case 3:
                viewEquipFrom = MonoEquipmentDetailPageManager.FROM_SELECT_POWER_UP_MATERIAL;
                break;
            case 6:
                viewEquipFrom = MonoEquipmentDetailPageManager.FROM_SELECT_EQUIP_TO_SELL;
                break;
            case 7:
                viewEquipFrom = MonoEquipmentDetailPageManager.FROM_HANDBOOK;
                break;
            default:
                throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }

        if(GameObject.FindWithTag("EquipmentDetailPageManager") == null)
        {
            (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager"))).name = "EquipmentDetailPageManager";
            ((MonoEquipmentDetailPageManager)GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager))).Init(equipmentMID, equipmentLevel, equipmentUID, viewEquipFrom);
        }
    }

    // Hook up with EquipFrame's callback clicked event
    public virtual void EquipmentFrameButtonCallBack(int equipID)
    {
        // Click handler for every mode except 1, 2 and 4. Modes 3 and 6 toggle a selection and
        // redraw; modes 5, 8 and 9 either open details or equip; mode 7 opens a handbook entry.
        switch(_scanior)
        {
            // Toggles the UID in the power-up page's material set and redraws, which also updates
            // the cap greying and the cost panel.
            case 3:
                //If choose pu Material
                if(MonoEquipmentPowerUpPageManager.IsSelectedMaterial(equipID))
                    MonoEquipmentPowerUpPageManager.RemoveMaterial(equipID);
                else
                    MonoEquipmentPowerUpPageManager.AddMaterial(equipID);

                RefreshForMaterial();
                break;
            case 5:

                // A positive id opens the detail page with a mode-specific origin; a zero or
                // negative id goes to EquipItem for the slot being changed and then back to the
                // edit-team page. Modes 8 and 9 repeat this with their own origin constants.
                if(equipID > 0)
                {
                    Destroy();

                    if(GameObject.FindWithTag("EquipmentDetailPageManager") == null)
                    {
                        (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager"))).name = "EquipmentDetailPageManager";
                        ((MonoEquipmentDetailPageManager)GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager))).Init(EquipmentGeneralLogic.FindById(equipID), MonoEquipmentDetailPageManager.FROM_SELECT_EQUIP_TO_EQUIP);
                    }

                    break;
                }

                // The change is applied before this page is torn down; the edit-team page is then
                // created if needed and initialised with the origin for mode 5.
                PlayerGeneralLogicV2.EquipItem(MonoEquipmentEditTeamPageManager.GetEquipmentToChange(), equipID);
                Destroy();
                if(GameObject.Find("EquipmentEditTeamPageManager") == null)
                    (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentEditTeamPageManager"))).name = "EquipmentEditTeamPageManager";
                ((MonoEquipmentEditTeamPageManager)GameObject.Find("EquipmentEditTeamPageManager").GetComponent(typeof(MonoEquipmentEditTeamPageManager))).Init(MonoEquipmentEditTeamPageManager.FROM_TOP_TO_EDIT_TEAM);
                break;
            case 8:

                if(equipID > 0)
                {
                    Destroy();

                    if(GameObject.FindWithTag("EquipmentDetailPageManager") == null)
                    {
                        (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager"))).name = "EquipmentDetailPageManager";
                        ((MonoEquipmentDetailPageManager)GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager))).Init(EquipmentGeneralLogic.FindById(equipID), MonoEquipmentDetailPageManager.FROM_INSIDE_INFINITE_SELECT_EQUIP_TO_EQUIP);
                    }

                    break;
                }

                PlayerGeneralLogicV2.EquipItem(MonoEquipmentEditTeamPageManager.GetEquipmentToChange(), equipID);
                Destroy();
                if(GameObject.Find("EquipmentEditTeamPageManager") == null)
                    (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentEditTeamPageManager"))).name = "EquipmentEditTeamPageManager";
                ((MonoEquipmentEditTeamPageManager)GameObject.Find("EquipmentEditTeamPageManager").GetComponent(typeof(MonoEquipmentEditTeamPageManager))).Init(MonoEquipmentEditTeamPageManager.FROM_LEVEL_DETAIL_TO_EDIT_TEAM);
                break;
            case 9:

            if(equipID > 0)
                {                
                    Destroy();

                    if(GameObject.FindWithTag("EquipmentDetailPageManager") == null)
                    {
                        (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager"))).name = "EquipmentDetailPageManager";
                        ((MonoEquipmentDetailPageManager)GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager))).Init(EquipmentGeneralLogic.FindById(equipID), MonoEquipmentDetailPageManager.FROM_INSIDE_INFINITE_SELECT_EQUIP_TO_EQUIP_VIA_MAP);
                    }

                    break;
                }

                PlayerGeneralLogicV2.EquipItem(MonoEquipmentEditTeamPageManager.GetEquipmentToChange(), equipID);
                Destroy();
                if(GameObject.Find("EquipmentEditTeamPageManager") == null)
                    (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentEditTeamPageManager"))).name = "EquipmentEditTeamPageManager";
                ((MonoEquipmentEditTeamPageManager)GameObject.Find("EquipmentEditTeamPageManager").GetComponent(typeof(MonoEquipmentEditTeamPageManager))).Init(MonoEquipmentEditTeamPageManager.FROM_INSIDE_PANEL_TO_EDIT_TEAM);
                break;
            case 6:
                // Toggles membership: a UID clicked twice is removed again, and RefreshForSell
                // updates the greying, the totals and the panel.
                if(_sellList.Contains(equipID) )
                {   _sellList.Remove(equipID);
                }
                else
                    _sellList.Add(equipID);

                RefreshForSell();
                break;
            case 7:
                // The detail page opens only if none is found by name; otherwise the click is
                // ignored.
                if(GameObject.Find("EquipmentDetailPageManager") == null)
                {
                    Destroy();
                    // The temporary meta object is used only to read the max level; the entry
                    // opens at that level with UID 0.
                    var equipInfo = new EquipmentMetaBase(equipID, 1);
                    var maxLevel = equipInfo.GetMaxLevel();
                    (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager"))).name = "EquipmentDetailPageManager";
                    ((MonoEquipmentDetailPageManager)GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager))).Init(equipID, maxLevel, 0, MonoEquipmentDetailPageManager.FROM_HANDBOOK);
                }
                break;
            default:
                throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }


    /// <summary>
    /// Closes this page and opens the one the mode came from. Mode 3 also reaches this through the
    /// material panel's confirm button.
    /// </summary>
    public virtual void BackCallBack()
    {
        // Destroy runs before the switch; modes 5, 8 and 9 call it again inside their cases.
        Destroy();
        switch(_scanior)
        {
            case 1:
            {
                if(GameObject.Find("EquipmentTopBtnManager") == null)
                    (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentTopBtnManager"))).name = "EquipmentTopBtnManager";
                break;
            }
            case 2:
            {
                if(GameObject.Find("EquipmentTopBtnManager") == null)
                    (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentTopBtnManager"))).name = "EquipmentTopBtnManager";
                break;
            }
            case 4:
            {
                if(GameObject.Find("EquipmentTopBtnManager") == null)
                    (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentTopBtnManager"))).name = "EquipmentTopBtnManager";
                break;
            }
            case 3:
            {
                // Material mode goes back to the power-up page, creating it if needed and calling
                // Init with 0 and FROM_BOX_TO_POWER_UP.
                if(GameObject.Find("EquipmentPowerUpPageManager") == null)
                    (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentPowerUpPageManager"))).name = "EquipmentPowerUpPageManager";
                ((MonoEquipmentPowerUpPageManager)GameObject.Find("EquipmentPowerUpPageManager").GetComponent(typeof(MonoEquipmentPowerUpPageManager))).Init(0, MonoEquipmentPowerUpPageManager.FROM_BOX_TO_POWER_UP);
                break;
            }
            case 5:
            {
                Destroy();
                if(GameObject.Find("EquipmentEditTeamPageManager") == null)
                    (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentEditTeamPageManager"))).name = "EquipmentEditTeamPageManager";
                ((MonoEquipmentEditTeamPageManager)GameObject.Find("EquipmentEditTeamPageManager").GetComponent(typeof(MonoEquipmentEditTeamPageManager))).Init(MonoEquipmentEditTeamPageManager.FROM_TOP_TO_EDIT_TEAM);
                break;
            }
            case 8:
            {
                Destroy();
                if(GameObject.Find("EquipmentEditTeamPageManager") == null)
                    (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentEditTeamPageManager"))).name = "EquipmentEditTeamPageManager";
                ((MonoEquipmentEditTeamPageManager)GameObject.Find("EquipmentEditTeamPageManager").GetComponent(typeof(MonoEquipmentEditTeamPageManager))).Init(MonoEquipmentEditTeamPageManager.FROM_LEVEL_DETAIL_TO_EDIT_TEAM);
                break;
            }
            case 9:
            {
                Destroy();
                if(GameObject.Find("EquipmentEditTeamPageManager") == null)
                    (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentEditTeamPageManager"))).name = "EquipmentEditTeamPageManager";
                ((MonoEquipmentEditTeamPageManager)GameObject.Find("EquipmentEditTeamPageManager").GetComponent(typeof(MonoEquipmentEditTeamPageManager))).Init(MonoEquipmentEditTeamPageManager.FROM_INSIDE_PANEL_TO_EDIT_TEAM);
                break;
            }
             // Sell mode returns to the equipment top menu and also closes a sell dialog if one is
             // open.
             case 6:
            {
                if(GameObject.Find("EquipmentTopBtnManager") == null)
                    (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentTopBtnManager"))).name = "EquipmentTopBtnManager";
                
                if(GameObject.Find("SellEquipmentDialog") )
                    ((MonoSellEquipmentDialog)GameObject.Find("SellEquipmentDialog").GetComponent(typeof(MonoSellEquipmentDialog))).Destroy();

                break;
            }
            case 7:
            {
                // The handbook goes back to the other top menu instead of the equipment one.
                if(GameObject.Find("OtherTopBtnManager") == null)
                    (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Other/OtherTopBtnManager"))).name = "OtherTopBtnManager";
                break;
            }
            default:
                throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }

    /// <summary>
    /// Copies the scroller's current offset into the static field for this mode. The equip modes
    /// pick the field from the replaced item's type id (weapon, costume or glove), and any other
    /// type id throws, which also stops Refresh or Destroy at that point.
    /// </summary>
    private void SavePos()
    {
        switch(_scanior)
        {
            case 1:
                _equipmentBoxScrollerPosition = _scroller.GetScrollY();
                break;
            case 2:
                _selectPowerUpScrollerPosition = _scroller.GetScrollY();
                break;
            case 4:
                _selectEvoUpScrollerPosition = _scroller.GetScrollY();
                break;
            case 3:
                _selectMaterialScrollerPosition = _scroller.GetScrollY();
                break;
            case 5:
            case 8:
            case 9:
                {
                    var originEquip = MonoEquipmentEditTeamPageManager.GetEquipmentToChange();
                    var type = originEquip.GetTypeId();

                    if(type == EquipmentGeneralLogicData.WeaponKindId) _selectWeaponScrollerPosition = _scroller.GetScrollY();
                    else if(type == EquipmentGeneralLogicData.CostumeKindId) _selectCostumeScrollerPosition = _scroller.GetScrollY();
                    else if(type == EquipmentGeneralLogicData.PossiveKindId) _selectGloveScrollerPosition = _scroller.GetScrollY();
                    else throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
                    break;
                }
            case 6:
                _selectSellEquipScrollerPosition = _scroller.GetScrollY();
                break;
            case 7:
                _viewHandbookScrollerPosition = _scroller.GetScrollY();
                break;

            default:
                throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }

    /// <summary>
    /// Reverse of SavePos: restores the offset for the mode after a load. Zero means nothing to
    /// restore, and an unknown mode or type id throws.
    /// </summary>
    private void Relocation()
    {
        switch(_scanior)
        {
            case 1:
                // The stored value is replaced by what ScrollToY returns, so the next save and
                // restore start from the position the scroller actually reached.
                if(_equipmentBoxScrollerPosition != 0) _equipmentBoxScrollerPosition = _scroller.ScrollToY(_equipmentBoxScrollerPosition);
                break;
            case 2:
                if(_selectPowerUpScrollerPosition != 0) _selectPowerUpScrollerPosition = _scroller.ScrollToY(_selectPowerUpScrollerPosition);
                break;
            case 4:
                if(_selectEvoUpScrollerPosition != 0) _selectEvoUpScrollerPosition = _scroller.ScrollToY(_selectEvoUpScrollerPosition);
                break;
            case 3:
                if(_selectMaterialScrollerPosition != 0) _selectMaterialScrollerPosition = _scroller.ScrollToY(_selectMaterialScrollerPosition);
                break;
            case 5:
            case 8:
            case 9:
                {
                    var originEquip = MonoEquipmentEditTeamPageManager.GetEquipmentToChange();
                    var type = originEquip.GetTypeId();

                    // Weapons, costumes and gloves each keep their own offset, so switching slots
                    // does not carry one list's position into another.
                    if(type == EquipmentGeneralLogicData.WeaponKindId) 
                    {   
                        if(_selectWeaponScrollerPosition != 0) _selectWeaponScrollerPosition = _scroller.ScrollToY(_selectWeaponScrollerPosition);
                    }
                    else if(type == EquipmentGeneralLogicData.CostumeKindId) 
                    {
                        if(_selectCostumeScrollerPosition != 0) _selectCostumeScrollerPosition = _scroller.ScrollToY(_selectCostumeScrollerPosition);
                    }
                    else if(type == EquipmentGeneralLogicData.PossiveKindId) 
                    {
                        if(_selectGloveScrollerPosition != 0) _selectGloveScrollerPosition = _scroller.ScrollToY(_selectGloveScrollerPosition);
                    }
                    else throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
                    break;
                }
            case 6:
                if(_selectSellEquipScrollerPosition != 0) _selectSellEquipScrollerPosition = _scroller.ScrollToY(_selectSellEquipScrollerPosition);
                break;
            case 7:
                if(_viewHandbookScrollerPosition != 0) _viewHandbookScrollerPosition = _scroller.ScrollToY(_viewHandbookScrollerPosition);
                break;

            default:
                throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }



    /// <summary>
    /// Toggles the sort panel: opens it with six labelled entries if none is tagged in the scene,
    /// or closes the open one.
    /// </summary>
    public virtual void SortCallBack()
    {
        if(GameObject.FindWithTag("SortPanel") == null)
        {
            var sortPanel = (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/SortPanel"))) as GameObject;
            sortPanel.name = "SortPanel";

            // The entry matching the current EquipmentGeneralLogic.SortMode is orange and the rest
            // are grey; each entry calls the matching SortButtonNCallBack.
            CommonMenuUIData.SetTextById(sortPanel.transform.Find("SortType1"), SORT_DEFAULT_TEXT_ID, EquipmentGeneralLogic.SortMode != EquipmentGeneralLogicData.EquipSlotWeapon ? CommonMenuUIData.ColorGrayMedium : CommonMenuUIData.ColorOrange, true);
            CommonMenuUIData.SetTextById(sortPanel.transform.Find("SortType2"), SORT_UID_TEXT_ID, EquipmentGeneralLogic.SortMode != EquipmentGeneralLogicData.EquipSlotBody ? CommonMenuUIData.ColorGrayMedium : CommonMenuUIData.ColorOrange, true);
            CommonMenuUIData.SetTextById(sortPanel.transform.Find("SortType3"), SORT_RARITY_TEXT_ID, EquipmentGeneralLogic.SortMode != EquipmentGeneralLogicData.EquipSlotArm ? CommonMenuUIData.ColorGrayMedium : CommonMenuUIData.ColorOrange, true);
            CommonMenuUIData.SetTextById(sortPanel.transform.Find("SortType4"), SORT_COST_TEXT_ID, EquipmentGeneralLogic.SortMode != EquipmentGeneralLogicData.EquipSlotLeg ? CommonMenuUIData.ColorGrayMedium : CommonMenuUIData.ColorOrange, true);
            CommonMenuUIData.SetTextById(sortPanel.transform.Find("SortType5"), SORT_TYPE_TEXT_ID, EquipmentGeneralLogic.SortMode != EquipmentGeneralLogicData.EquipSlotAccessory ? CommonMenuUIData.ColorGrayMedium : CommonMenuUIData.ColorOrange, true);
            CommonMenuUIData.SetTextById(sortPanel.transform.Find("SortType6"), SORT_STAR_TEXT_ID, EquipmentGeneralLogic.SortMode != EquipmentGeneralLogicData.EquipSlotCore ? CommonMenuUIData.ColorGrayMedium : CommonMenuUIData.ColorOrange, true);

            ((MonoSortPanel)sortPanel.GetComponent(typeof(MonoSortPanel))).AddSortPanelButton(sortPanel.transform.Find("SortType1"), new ButtonCallback(SortButton1CallBack));
            ((MonoSortPanel)sortPanel.GetComponent(typeof(MonoSortPanel))).AddSortPanelButton(sortPanel.transform.Find("SortType2"), new ButtonCallback(SortButton2CallBack));
            ((MonoSortPanel)sortPanel.GetComponent(typeof(MonoSortPanel))).AddSortPanelButton(sortPanel.transform.Find("SortType3"), new ButtonCallback(SortButton3CallBack));
            ((MonoSortPanel)sortPanel.GetComponent(typeof(MonoSortPanel))).AddSortPanelButton(sortPanel.transform.Find("SortType4"), new ButtonCallback(SortButton4CallBack));
            ((MonoSortPanel)sortPanel.GetComponent(typeof(MonoSortPanel))).AddSortPanelButton(sortPanel.transform.Find("SortType5"), new ButtonCallback(SortButton5CallBack));
            ((MonoSortPanel)sortPanel.GetComponent(typeof(MonoSortPanel))).AddSortPanelButton(sortPanel.transform.Find("SortType6"), new ButtonCallback(SortButton6CallBack));

        }
        else
        {
            ((MonoSortPanel)GameObject.FindWithTag("SortPanel").GetComponent(typeof(MonoSortPanel))).Destroy();
        }
    }

    /// <summary>
    /// Each sort entry sets its mode and calls Refresh, which saves the scroll offset and rebuilds
    /// the grid from the newly filtered list.
    /// </summary>
    public virtual void SortButton1CallBack()
    {
        EquipmentGeneralLogic.SetSortMode(EquipmentGeneralLogicData.EquipSlotWeapon);
        Refresh();
    }

    public virtual void SortButton2CallBack()
    {
        EquipmentGeneralLogic.SetSortMode(EquipmentGeneralLogicData.EquipSlotBody);
        Refresh();
    }

    public virtual void SortButton3CallBack()
    {
        EquipmentGeneralLogic.SetSortMode(EquipmentGeneralLogicData.EquipSlotArm);
        Refresh();
    }

    public virtual void SortButton4CallBack()
    {
        EquipmentGeneralLogic.SetSortMode(EquipmentGeneralLogicData.EquipSlotLeg);
        Refresh();
    }

    public virtual void SortButton5CallBack()
    {
        EquipmentGeneralLogic.SetSortMode(EquipmentGeneralLogicData.EquipSlotAccessory);
        Refresh();
    }

    public virtual void SortButton6CallBack()
    {
        EquipmentGeneralLogic.SetSortMode(EquipmentGeneralLogicData.EquipSlotCore);
        Refresh();
    }

    /// <summary>
    /// Copies the sell set into a list and hands it to the sell dialog, creating the dialog if none
    /// is found by name. While the dialog is tagged in the scene, Update stops polling this page.
    /// </summary>
    public virtual void SellCallBack()
    {
        // HashSet enumeration order is not defined, so the dialog receives the UIDs in no
        // guaranteed order.
        var it = _sellList.GetEnumerator();
        var resultList = new List<int>();
        while(it.MoveNext())
            resultList.Add(it.Current);

        if(GameObject.Find("SellEquipmentDialog") == null)
            (Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/SellEquipmentDialog"))).name = "SellEquipmentDialog";
        ((MonoSellEquipmentDialog)GameObject.Find("SellEquipmentDialog").GetComponent(typeof(MonoSellEquipmentDialog))).Init(resultList);
    }

    /// <summary>
    /// Adds up the sell prices of the listed UIDs for the sell panel's coin text. With two items
    /// worth 100 and 250 the result is 350; a UID that FindById cannot resolve adds nothing, and an
    /// empty list gives 0.
    /// </summary>
    public virtual int GetTotalSellCoin()
    {
        int result = 0;
        EquipmentMetaBase equip = null;
        var arrayEnumerator = _sellList.GetEnumerator();
        while(arrayEnumerator.MoveNext())
        {
            equip = EquipmentGeneralLogic.FindById(arrayEnumerator.Current);
            if(equip != null) result += equip.GetSellPrice();
        } 
        return result;
    }

    /// <summary>
    /// The set is static, so clearing it also affects the next sell page that opens.
    /// </summary>
    public virtual void ClearSellList()
    {
        _sellList.Clear();
    }

    /// <summary>
    /// Gives other pages the mode this page was opened in.
    /// </summary>
    public virtual int GetScanior()
    {
        return _scanior;
    }

}
