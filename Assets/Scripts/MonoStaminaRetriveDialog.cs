/*
 * Runs a dialog that turns stamina retrieval on or off. It reads the current retrieval status from
 * VIPGeneralLogic each time it is needed rather than keeping its own copy. Awake builds the back
 * and OK buttons, sets the fixed texts and calls Refresh; the caller then passes the two stamina
 * counts to Init, and Update must run each frame to feed input to both buttons. Pressing OK opens
 * a confirmation dialog for starting or stopping, and its callback, SendPacket, sends the matching
 * request to the network manager.
 */
using System;
using System.Text.RegularExpressions;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class MonoStaminaRetriveDialog : MonoBehaviour
{
    private GeneralShortFunctionButton _okButton;

    private BackButton _backButton;

    /// <summary>
    /// Set only by Init and shown as today's figure.
    /// </summary>
    private int _totalStaminaUsed;

    /// <summary>
    /// Set only by Init; shown as tomorrow's figure and inserted into the start confirmation text.
    /// </summary>
    private int _staminaToSaved;

    /// <summary>
    /// Localization text ids, resolved through LocalizationGeneralLogicData.GetText or
    /// CommonMenuUIData.SetTextById.
    /// </summary>
    [System.NonSerialized]
    public static int BUFF_TEXT_ID = 10677;

    [System.NonSerialized]
    public static int TITLE_TEXT_ID = 10678;

    [System.NonSerialized]
    public static int DESC_TEXT_ID = 10679;

    [System.NonSerialized]
    public static int START_BUTTON_TEXT_ID = 10680;

    [System.NonSerialized]
    public static int STOP_BUTTON_TEXT_ID = 10681;

    [System.NonSerialized]
    public static int ERROR_TEXT_ID = 10694;

    [System.NonSerialized]
    public static int STATUS_TEXT_ID = 10682;

    [System.NonSerialized]
    public static int BUFF_NUM_LABEL_1_TEXT_ID = 10685;

    [System.NonSerialized]
    public static int BUFF_NUM_LABEL_2_TEXT_ID = 10686;

    [System.NonSerialized]
    public static int BUFF_NUM_LABEL_3_TEXT_ID = 10687;

    [System.NonSerialized]
    public static int COUNT_DOWN_LABEL_1_TEXT_ID = 10683;

    [System.NonSerialized]
    public static int COUNT_DOWN_LABEL_2_TEXT_ID = 10684;

    [System.NonSerialized]
    public static int WARN_TITLE_TEXT_ID = 10470;

    [System.NonSerialized]
    public static int OK_TEXT_ID = 10006;

    [System.NonSerialized]
    public static int CANCEL_TEXT_ID = 10012;

    [System.NonSerialized]
    public static int START_WARN_DESC_TEXT_ID = 10695;

    [System.NonSerialized]
    public static int STOP_WARN_DESC_TEXT_ID = 10696;

    [System.NonSerialized]
    public static int TODAY_INFO_LABEL_TEXT_ID = 10740;

    [System.NonSerialized]
    public static int TOMORROW_INFO_LABEL_TEXT_ID = 10741;

    public virtual void Awake()
    {
        // The back button is instantiated as its own object here, so Destroy releases it through
        // DestroyButton before destroying this dialog.
        GameObject backButtonObject = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as GameObject;
        _backButton = new BackButton(backButtonObject.transform, new CompilerGenerated.ButtonCallback(BackCallBack));
        _okButton = new GeneralShortFunctionButton(transform.Find("OkButton"), new CompilerGenerated.ButtonCallback(OkCallBack));

        CommonMenuUIData.SetTextById(transform.Find("TitleText"), TITLE_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
        CommonMenuUIData.SetTextWithFont(transform.Find("DescText"), LocalizationGeneralLogicData.GetText(DESC_TEXT_ID), CommonMenuUIData.ColorGrayMedium, true);
        CommonMenuUIData.SetTextById(transform.Find("ErrorText"), ERROR_TEXT_ID, CommonMenuUIData.ColorOrange, true);
        CommonMenuUIData.SetTextById(transform.Find("StatusText"), STATUS_TEXT_ID, CommonMenuUIData.ColorOrchid, true);

        // Refresh runs here so the layout matches the status known when the dialog opens; Init
        // fills in only the numbers.
        Refresh();
    }

    public virtual void Refresh()
    {
        // Elements are hidden by scaling them to zero, and the nonzero scales are the text sizes
        // used when shown. While saving, the saving icon and the status text show and the button
        // reads stop.
        if (VIPGeneralLogic.GetStaminaRetriveStatus() == SyncVIPReadPacket.STAMINA_RETRIVE_SAVING)
        {
            transform.Find("Icon").localScale = Vector3.zero;
            transform.Find("IconSaving").localScale = Vector3.one;
            transform.Find("StatusText").localScale = Vector3.one * 6;
            CommonMenuUIData.SetTextById(transform.Find("OkButton/ButtonText"), STOP_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true);
            _okButton.ApplyTransparentShader();
            transform.Find("ErrorText").localScale = Vector3.zero;
        }
        else
        {
            transform.Find("Icon").localScale = Vector3.one;
            transform.Find("IconSaving").localScale = Vector3.zero;
            transform.Find("StatusText").localScale = Vector3.zero;
            CommonMenuUIData.SetTextById(transform.Find("OkButton/ButtonText"), START_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true);

            // Outside saving the button reads start. In the paper empty status the button is
            // highlighted and the error text shown; otherwise the error text stays hidden.
            if (VIPGeneralLogic.GetStaminaRetriveStatus() == SyncVIPReadPacket.STAMINA_RETRIVE_PAPER_EMPTY)
            {
                _okButton.ApplyHighlightShader();
                transform.Find("ErrorText").localScale = Vector3.one * 5;
            }
            else
            {
                _okButton.ApplyTransparentShader();
                transform.Find("ErrorText").localScale = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Must follow Awake, since it writes into children found under this transform. The counts
    /// become text by string concatenation, so 0 shows as "0".
    /// </summary>
    public virtual void Init(int totalStaminaUsed, int staminaToSaved)
    {
        _totalStaminaUsed = totalStaminaUsed;
        _staminaToSaved = staminaToSaved;
        CommonMenuUIData.SetTextWithFont(transform.Find("TodayInfoLabel"), LocalizationGeneralLogicData.GetText(TODAY_INFO_LABEL_TEXT_ID) + ": ", CommonMenuUIData.ColorGrayMedium, true);
        CommonMenuUIData.SetTextWithFont(transform.Find("TodayInfoNum"), string.Empty + _totalStaminaUsed, CommonMenuUIData.ColorSkyBlue, false);
        CommonMenuUIData.SetTextWithFont(transform.Find("TomorrowInfoLabel"), LocalizationGeneralLogicData.GetText(TOMORROW_INFO_LABEL_TEXT_ID) + ": ", CommonMenuUIData.ColorGrayMedium, true);
        CommonMenuUIData.SetTextWithFont(transform.Find("TomorrowInfoNum"), string.Empty + _staminaToSaved, CommonMenuUIData.ColorOrchid, false);
    }

    public virtual void Update()
    {
        _backButton.ProcessInput();
        _okButton.ProcessInput();
    }

    public virtual void Destroy()
    {
        _backButton.DestroyButton();
        UnityEngine.Object.Destroy(gameObject);
    }

    public virtual void BackCallBack()
    {
        Destroy();

        // After closing, the main menu switches to tab 0 when a main menu tab object exists;
        // otherwise the dialog is simply removed.
        if ((bool)GameObject.FindWithTag("MainMenuTab"))
            (GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)) as MonoMainMenuTab).ChangeActiveTab(0);
    }

    public virtual void OkCallBack()
    {
        // Only a closed status leads to the start dialog. Every other status goes to
        // AlertStopWarnDialog, which does nothing unless the status is saving, so in any status
        // other than closed or saving, pressing OK opens nothing.
        if (VIPGeneralLogic.GetStaminaRetriveStatus() == SyncVIPReadPacket.STAMINA_RETRIVE_CLOSED)
        {
            AlertStartWarnDialog(_staminaToSaved);
        }
        else
        {
            AlertStopWarnDialog();
        }
    }

    public virtual void AlertStartWarnDialog(int CurrentStaminaToSaved)
    {
        // The status is read again here, so a call made while retrieval is not closed has no
        // effect.
        if (VIPGeneralLogic.GetStaminaRetriveStatus() != SyncVIPReadPacket.STAMINA_RETRIVE_CLOSED)
            return;

        // The tag lookup keeps a second confirmation dialog from opening over one already on
        // screen; the new dialog is then found through the same tag.
        if (GameObject.FindWithTag("GeneralDoubleButtonDialog") == null)
        {
            string desc = LocalizationGeneralLogicData.GetText(START_WARN_DESC_TEXT_ID);
            // Every "#1" in the localized text is replaced with the stamina count: with 12, each
            // "#1" becomes "12". Text without the marker is used unchanged.
            Regex regex = new Regex("#1");

            if (regex.IsMatch(desc))
                desc = regex.Replace(desc, string.Empty + CurrentStaminaToSaved);

            // This overload takes resolved strings; the two empty strings and the null leave those
            // slots blank, and SendPacket is the only callback supplied.
            UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralDoubleButtonDialog")).name = "AlertWarnDialog";
            (GameObject.FindWithTag("GeneralDoubleButtonDialog").GetComponent(typeof(MonoGeneralDoubleButtonDialog)) as MonoGeneralDoubleButtonDialog).Init(LocalizationGeneralLogicData.GetText(WARN_TITLE_TEXT_ID), desc, string.Empty, string.Empty, LocalizationGeneralLogicData.GetText(CANCEL_TEXT_ID), LocalizationGeneralLogicData.GetText(OK_TEXT_ID), null, new CompilerGenerated.ButtonCallback(SendPacket));
        }
    }

    public virtual void AlertStopWarnDialog()
    {
        if (VIPGeneralLogic.GetStaminaRetriveStatus() != SyncVIPReadPacket.STAMINA_RETRIVE_SAVING)
            return;

        if (GameObject.FindWithTag("GeneralDoubleButtonDialog") == null)
        {
            // Same dialog prefab, but initialized with text ids directly, zeros in place of the
            // optional texts and SendPacket as its callback.
            UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralDoubleButtonDialog")).name = "AlertWarnDialog";
            (GameObject.FindWithTag("GeneralDoubleButtonDialog").GetComponent(typeof(MonoGeneralDoubleButtonDialog)) as MonoGeneralDoubleButtonDialog).Init(WARN_TITLE_TEXT_ID, STOP_WARN_DESC_TEXT_ID, 0, 0, OK_TEXT_ID, CANCEL_TEXT_ID, new CompilerGenerated.ButtonCallback(SendPacket));
        }
    }

    public virtual void SendPacket()
    {
        // The direction comes from the status at the moment of sending, not when the dialog
        // opened: closed sends START, and any other status sends STOP.
        byte subId = VIPGeneralLogic.GetStaminaRetriveStatus() != SyncVIPReadPacket.STAMINA_RETRIVE_CLOSED ? StaminaRetriveWritePacket.STOP : StaminaRetriveWritePacket.START;
        StaminaRetriveWritePacket packet = new StaminaRetriveWritePacket(subId);
        MonoNetworkManagerV2.GetInstance().SendPack(packet);
    }
}
