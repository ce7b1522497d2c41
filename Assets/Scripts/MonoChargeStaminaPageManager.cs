/*
 * Shows a stamina-recharge dialog over the level detail page and handles its exits. Start hides
 * the level detail page. Init, which must be given FROM_LEVEL_DETAIL, builds a back button and a
 * single-button dialog whose text carries the current price. When hard coins fall short, the
 * dialog button closes the level detail and map pages and sends the player to the store; otherwise
 * it sends a recharge request. Both paths, and the back button, go through Destroy, which removes
 * this page and its dialog and shows the level detail page again.
 */
using System;
using System.Text.RegularExpressions;
using Boo.Lang.Runtime;
using UnityEngine;
using CompilerGenerated;

[System.Serializable]
public class MonoChargeStaminaPageManager : MonoBehaviour
{
    [NonSerialized] public static int CHARGE_STAMINA_TITLE_TEXT_ID = 10140;
    [NonSerialized] public static int CHARGE_STAMINA_DESP_TEXT_ID = 10142;
    [NonSerialized] public static int CHARGE_STAMINA_WARNING_TEXT_ID = 10143;
    [NonSerialized] public static int BUY_STAMINA_TEXT_ID = 10070;
    
    [NonSerialized] public static int FROM_LEVEL_DETAIL = 1;
    
    /// <summary>
    /// Records where the page was opened from; Init and BackCallBack accept only FROM_LEVEL_DETAIL.
    /// </summary>
    private int _scanior;
    
    private GameObject _chargeDialog;
    private BackButton _backButton;
    
    public virtual void Awake()
    {
    }
    
    public virtual void Start()
    {
        if (GameObject.FindWithTag("LevelDetailPageManager"))
            ((GameObject.FindWithTag("LevelDetailPageManager").GetComponent(typeof(MonoLevelDetailPageManager))) as
                MonoLevelDetailPageManager).HideBehindFG();
    }
    
    public virtual void Init(int scanior)
    {
        _scanior = scanior;
        // Any other value throws before anything is created.
        if (_scanior != FROM_LEVEL_DETAIL)
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

        GameObject backButtonObject = (Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as GameObject);
        _backButton = new BackButton((backButtonObject.transform), new ButtonCallback(BackCallBack));

        string title = LocalizationGeneralLogicData.GetText(CHARGE_STAMINA_TITLE_TEXT_ID);
        string desp = LocalizationGeneralLogicData.GetText(CHARGE_STAMINA_DESP_TEXT_ID);
        string warning = LocalizationGeneralLogicData.GetText(CHARGE_STAMINA_WARNING_TEXT_ID);
        string buttonText = LocalizationGeneralLogicData.GetText(BUY_STAMINA_TEXT_ID);
        
        // The warning is shown only when hard coins are below the recharge price.
        if (PlayerGeneralLogicV2.GetHardCoins() >= PriceData.GetRecoverStaminaPrice())
            warning = string.Empty;
        
        Regex priceRegex = new Regex("#1");
        
        // Example: with a price of 5, every "#1" in the description becomes "5"; a description
        // without "#1" is left unchanged.
        if (priceRegex.IsMatch(desp))
            desp = (priceRegex.Replace(desp,
                RuntimeServices.op_Addition(string.Empty, PriceData.GetRecoverStaminaPrice())));

        // When another single-button dialog already exists, none is made here and _chargeDialog
        // stays null, though the back button is still created.
        if (GameObject.FindWithTag("GeneralSingleButtonDialog") == null)
        {
            _chargeDialog = ((Instantiate((AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")) as GameObject))) as GameObject;
            (_chargeDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog)) as
                MonoGeneralSingleButtonDialog).Init(title, desp, warning, buttonText,
                new ButtonCallback(ChargeStaminaCallBack));
            _chargeDialog.name = "ChargeStaminaDialog";
        }
    }
    
    public virtual void ChargeStaminaCallBack()
    {
        // Destroy runs first and unhides the level detail page; the branch below may then destroy
        // that page.
        Destroy();
        // Coins are checked again at click time, so the choice reflects the balance when the
        // button is pressed.
        if (PlayerGeneralLogicV2.GetHardCoins() < PriceData.GetRecoverStaminaPrice())
        {
            if (GameObject.FindWithTag("LevelDetailPageManager"))
                ((GameObject.FindWithTag("LevelDetailPageManager").GetComponent(typeof(MonoLevelDetailPageManager)))
                    as MonoLevelDetailPageManager).Destroy();
 
            if (GameObject.FindWithTag("MapPageManager"))
                ((GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager))) as
                    MonoMapPageManager).Destroy();
            // Calls BankGeneralLogicV2.jue with the store item box's from-map-page value, after
            // both map-side pages are gone.
            BankGeneralLogicV2.jue(MonoStoreItemBoxPageManager.FROM_MAP_PAGE);
        }
        else
        {
            // The current stamina is handed to the level detail page before the recharge request
            // goes out.
            if (GameObject.FindWithTag("LevelDetailPageManager"))
                ((GameObject.FindWithTag("LevelDetailPageManager").GetComponent(typeof(MonoLevelDetailPageManager)))
                    as MonoLevelDetailPageManager).SetStaminaBeforeCharge(PlayerGeneralLogicV2.GetStamina());
			RequestStatusManager.SendRechargeStamina();
        }
    }

    public virtual void Update()
    {
        // Back button input is ignored while a connection or error dialog is up or when
        // IsNetworkBusy returns true.
        if (GameObject.FindWithTag("ConnectionDialog") != null ||
            GameObject.FindWithTag("ErrorDialog") != null ||
            GameObject.FindWithTag("ExceptionAlertDialog") != null ||
            RequestStatusManager.IsNetworkBusy())
            return;
        if (_backButton != null)
            _backButton.ProcessInput();
    }

    public virtual void NullButtonCallBack()
    {
    }
        
    public virtual void BackCallBack()
    {
        Destroy();
        // The check comes after Destroy, so an invalid source throws only after the page is gone.
        if (_scanior != FROM_LEVEL_DETAIL)
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }

    public virtual void Destroy()
    {
        if (_backButton != null)
        {
            _backButton.DestroyButton();
            _backButton = null;
        }
        // Destroy(gameObject) is the inherited Unity call; this parameterless Destroy is a
        // separate method, and it is the one the callbacks use.
        Destroy(gameObject);
        Destroy(_chargeDialog);
        if (GameObject.FindWithTag("LevelDetailPageManager"))
            ((GameObject.FindWithTag("LevelDetailPageManager").GetComponent(typeof(MonoLevelDetailPageManager))) as
                MonoLevelDetailPageManager).UnHideBehindFG();
    }
}
