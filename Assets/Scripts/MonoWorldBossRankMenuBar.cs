/*
 * Menu bar for the world boss rank screen, with four rank tabs (last and current, top and own) and
 * a back button. Awake places the bar by screen aspect, wraps and labels the buttons, and makes
 * sure one rank page manager object exists. Start and each tab callback store the chosen tab in a
 * static field, highlight its button, then either show held rank data through the page manager or
 * request a sync. Update routes input only while no sync or listed dialog is pending, and
 * BackCallBack tears everything down and rebuilds the map page if it is gone.
 */
using System;
using System.Collections.Generic;
using CompilerGenerated;
using UnityEngine;

[Serializable]
public class MonoWorldBossRankMenuBar : MonoBehaviour
{
    private BackButton _backButton;
    /// <summary>
    /// Localized text ids for the four tab labels, passed to CommonMenuUIData.SetTextById in Awake.
    /// </summary>
    private int LAST_TOP_TEXT_ID = 10816;
    private int LAST_MY_TEXT_ID = 10817;
    private int CUR_TOP_TEXT_ID = 10818;
    private int CUR_MY_TEXT_ID = 10819;
    /// <summary>
    /// Hint text ids: top-rank tabs use TOP_NOT_READY_TEXT_ID and own-rank tabs
    /// MY_NOT_READY_TEXT_ID, chosen in RefreshTextButtonColor.
    /// </summary>
    private int TOP_NOT_READY_TEXT_ID = 10845;
    private int MY_NOT_READY_TEXT_ID = 10858;

    private TabbedShortFunctionButton _lastTopRankButton;
    private TabbedShortFunctionButton _lastMyRankButton;
    private TabbedShortFunctionButton _curTopRankButton;
    private TabbedShortFunctionButton _curMyRankButton;

    /// <summary>
    /// Static, so the chosen tab outlives this object and a new instance opens on it. BackCallBack
    /// does not reset it; it begins at RANK_TOP_LAST.
    /// </summary>
    static int lastTodayButtonSelected = WorldBossGeneralLogic.RANK_TOP_LAST;
    static int TOP_POS_OTHER = (int) 175.5f; // 175

    static int MY_POS_OTHER = (int) 175.5f; // 175

    /// <summary>
    /// Used only for the standard aspect category. Ultra-wide uses MY_POS_OTHER and every other
    /// category uses TOP_POS_OTHER.
    /// </summary>
    static int TITLE_POS_OTHER = 182;

    public virtual void Awake()
    {
        //position fix
        if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard) 
        {
            // Example: a GetScreenHeightForAspect of 1136 gives 1136 / 2 - 182 = 386 as the bar's
            // y, while x and z are kept.
            int pos = GlobalVars.GetScreenHeightForAspect() / 2 - TITLE_POS_OTHER;
            Vector3 tmp2 = transform.position;
            tmp2.y = pos;
            transform.position = tmp2;
        }
        else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide) 
        {
            int pos = GlobalVars.GetScreenHeightForAspect() / 2 - MY_POS_OTHER;
            Vector3 tmp2 = transform.position;
            tmp2.y = pos;
            transform.position = tmp2;
        }
        else
        {
            int pos = GlobalVars.GetScreenHeightForAspect() / 2 - TOP_POS_OTHER;
            Vector3 tmp2 = transform.position;
            tmp2.y = pos;
            transform.position = tmp2;
        }

        // Each wrapper takes a child transform found by name and the method it calls on tap;
        // Update drives all of them through ProcessInput.
        _lastTopRankButton = 
            new TabbedShortFunctionButton
                (transform.Find("LastTopRankButton"), new ButtonCallback(LastTopRankButtonCallBack));
        _lastMyRankButton = 
            new TabbedShortFunctionButton
                (transform.Find("LastMyRankButton"), new ButtonCallback(LastMyRankButtonCallBack));
        _curTopRankButton = 
            new TabbedShortFunctionButton
                (transform.Find("CurTopRankButton"), new ButtonCallback(CurTopRankButtonCallBack));
        _curMyRankButton = 
            new TabbedShortFunctionButton
                (transform.Find("CurMyRankButton"), new ButtonCallback(CurMyRankButtonCallBack));

        // The back button is a new instance from the asset bundle, not a child of this bar, so
        // Destroy removes it separately through DestroyButton.
        GameObject backButton = (GameObject) Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton"));
        _backButton = new BackButton(backButton.transform, new ButtonCallback(BackCallBack));
        
        CommonMenuUIData.SetTextById(transform.Find("LastTopRankButton/ButtonText"), 
            LAST_TOP_TEXT_ID, CommonMenuUIData.ColorWhite, true);
        CommonMenuUIData.SetTextById(transform.Find("LastMyRankButton/ButtonText"), 
            LAST_MY_TEXT_ID, CommonMenuUIData.ColorWhite, true);
        CommonMenuUIData.SetTextById(transform.Find("CurTopRankButton/ButtonText"), 
            CUR_TOP_TEXT_ID, CommonMenuUIData.ColorWhite, true);
        CommonMenuUIData.SetTextById(transform.Find("CurMyRankButton/ButtonText"), 
            CUR_MY_TEXT_ID, CommonMenuUIData.ColorWhite, true);

        // Only one page manager is created. It is named so the GameObject.Find calls in
        // ReloadRankData, BackCallBack's Destroy and this check can locate it.
        if(GameObject.Find("WorldBossRankBoxPageManager")==null)
        {
            ((GameObject) GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/WorldBoss/WorldBossRankBoxPageManager"))).name="WorldBossRankBoxPageManager";
        }
    }

    public virtual void Start() {
        MonoWorldBossRankMenuBar self = this;

        // RefreshTextButtonColor also writes the tab's hint text; SetNotReadyText(false)
        // afterwards hides it by zero scale.
        self.RefreshTextButtonColor(lastTodayButtonSelected);

        self.ReloadRankData(lastTodayButtonSelected);
        
        SetNotReadyText(false);
    }

    /// <summary>
    /// Input is ignored while a rank sync is pending or any of the listed dialogs is
    /// open, so taps cannot reach the tabs under a dialog.
    /// </summary>
    public virtual void Update() {
        if(RequestStatusManager.IsPending(RequestStatusManager.SyncWorldBossRankRequest) || 
            GameObject.FindWithTag("ConnectionDialog") != null ||
            GameObject.FindWithTag("ErrorDialog") != null ||
            GameObject.FindWithTag("ExceptionAlertDialog") != null ||
            GameObject.FindWithTag("ViewPlayerDetailDialog") != null ||
            GameObject.FindWithTag("GeneralSingleButtonDialog") != null ||
            GameObject.FindWithTag("GeneralDoubleButtonDialog") != null)
        {
            return;
        }
        
        _lastTopRankButton.ProcessInput();
        _lastMyRankButton.ProcessInput();
        _curTopRankButton.ProcessInput();
        _curMyRankButton.ProcessInput();        
        _backButton.ProcessInput();
    }

    #region Function Callback
    /// <summary>
    /// All four tab callbacks take the same steps: store their tab constant in the static
    /// selection, update highlights and hint, then load or request that tab's data.
    /// </summary>
    public virtual void LastTopRankButtonCallBack() 
    {
        MonoWorldBossRankMenuBar self = this;

        lastTodayButtonSelected=WorldBossGeneralLogic.RANK_TOP_LAST;
        self.RefreshTextButtonColor(lastTodayButtonSelected);
        self.ReloadRankData(lastTodayButtonSelected);
    }

    public virtual void LastMyRankButtonCallBack() 
    {
        MonoWorldBossRankMenuBar self = this;

        lastTodayButtonSelected=WorldBossGeneralLogic.RANK_MY_LAST;
        self.RefreshTextButtonColor(lastTodayButtonSelected);
        self.ReloadRankData(lastTodayButtonSelected);
    }

    public virtual void CurTopRankButtonCallBack() 
    {
        MonoWorldBossRankMenuBar self = this;

        lastTodayButtonSelected=WorldBossGeneralLogic.RANK_TOP_TODAY;
        self.RefreshTextButtonColor(lastTodayButtonSelected);
        self.ReloadRankData(lastTodayButtonSelected);
    }

    public virtual void CurMyRankButtonCallBack() 
    {
        MonoWorldBossRankMenuBar self = this;

        lastTodayButtonSelected=WorldBossGeneralLogic.RANK_MY_TODAY;
        self.RefreshTextButtonColor(lastTodayButtonSelected);
        self.ReloadRankData(lastTodayButtonSelected);
    }

    private void ReloadRankData(int index) 
    {
        //requestServerForRankList
        List<RankPlayerItem> rankList = WorldBossGeneralLogic.GetRankData(index);
        // A null list sends a sync request for the tab instead of showing anything. A non-null
        // list is shown only if the page manager object exists.
        int myRank = WorldBossGeneralLogic.GetMyRank(index);
        
        if(rankList!=null)
        {
            if(GameObject.Find("WorldBossRankBoxPageManager")!=null)
            {
                ((MonoWorldBossRankBoxPageManager) GameObject.Find("WorldBossRankBoxPageManager").GetComponent(typeof(MonoWorldBossRankBoxPageManager))).ShowRankList(index, myRank, rankList);
            }
        }
        else
        {
            // Nothing is shown here; the call only starts the request, and Update ignores input
            // while it is pending.
            RequestStatusManager.SendWorldBossRankSync(index);
        }
    }


    /// <summary>
    /// Each of the four checks compares index against one tab constant. The button whose constant
    /// matches gets the highlight shader and the rest the transparent one. The hint text is set
    /// only inside a matching branch, and its visibility is controlled separately by
    /// SetNotReadyText.
    /// </summary>
    private void RefreshTextButtonColor(int index) 
    {
        if(index==WorldBossGeneralLogic.RANK_TOP_LAST)
        {
            _lastTopRankButton.ApplyHighlightShader();
            CommonMenuUIData.SetTextById
                (transform.Find("HintText"), TOP_NOT_READY_TEXT_ID, CommonMenuUIData.ColorGrayLight, true);
        }
        else
        {
            _lastTopRankButton.ApplyTransparentShader();
        }

        if(index==WorldBossGeneralLogic.RANK_MY_LAST)
        {
            _lastMyRankButton.ApplyHighlightShader();
            CommonMenuUIData.SetTextById
                (transform.Find("HintText"), MY_NOT_READY_TEXT_ID, CommonMenuUIData.ColorGrayLight, true);
        }
        else
        {
            _lastMyRankButton.ApplyTransparentShader();
        }

        if(index==WorldBossGeneralLogic.RANK_TOP_TODAY)
        {
            _curTopRankButton.ApplyHighlightShader();
            CommonMenuUIData.SetTextById
                (transform.Find("HintText"), TOP_NOT_READY_TEXT_ID, CommonMenuUIData.ColorGrayLight, true);
        }
        else
        {
            _curTopRankButton.ApplyTransparentShader();
        }

        if(index==WorldBossGeneralLogic.RANK_MY_TODAY)
        {
            _curMyRankButton.ApplyHighlightShader();
            CommonMenuUIData.SetTextById
                (transform.Find("HintText"), MY_NOT_READY_TEXT_ID, CommonMenuUIData.ColorGrayLight, true);
        }
        else
        {
            _curMyRankButton.ApplyTransparentShader();
        }
    }

    public virtual void BackCallBack() 
    {
        // Destroy runs first and removes the buttons, this object and the page manager. The rank
        // backup, today's memory and stored scroll positions are then cleared before returning to
        // the map.
        Destroy();
        WorldBossGeneralLogic.ClearRankBackup();
        WorldBossGeneralLogic.ClearTodayMemory();
        MonoWorldBossRankBoxPageManager.ClearScrollPositions();

        //has to go back to map page
        if(GameObject.Find("MapPageManager") == null) {
            ((GameObject) GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/MapPageManager"))).name="MapPageManager";
            ((MonoMapPageManager) GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager))).Init(MonoMapPageManager.FROM_TOP_TO_SPECIAL_MAP);
        }
    }

    /// <summary>
    /// Unity defers Destroy(gameObject) to the end of the frame, so the page manager lookup after
    /// it still runs.
    /// </summary>
    public virtual void Destroy() 
    {
        _lastTopRankButton.DestroyTransform();
        _lastMyRankButton.DestroyTransform();
        _curTopRankButton.DestroyTransform();
        _curMyRankButton.DestroyTransform();
        _backButton.DestroyButton();
        
        Destroy(gameObject);

        if(GameObject.Find("WorldBossRankBoxPageManager")!=null) {
            ((MonoWorldBossRankBoxPageManager) GameObject.Find("WorldBossRankBoxPageManager").GetComponent(typeof(MonoWorldBossRankBoxPageManager))).Destroy();
        }
    }
    #endregion

    public virtual void SetNotReadyText(bool show) 
    {
        // Shows the hint at eight times unit scale and hides it by scaling to zero, leaving the
        // object active.
        transform.Find("HintText").localScale = show ? Vector3.one * 8f : Vector3.zero;
    }
}
