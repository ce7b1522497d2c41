/*
 * Runs the equipment power-up screen: it keeps up to five material slots, shows the predicted
 * result, and sends the power-up request. The slot array, the main equipment UID and its cached
 * meta are static, so they outlive any one page instance, and the static helpers (exp, cost, star
 * and rare checks, hint text) all read them. Init builds the panel, figure, power-up button, slot
 * frames and hint text, and Update polls their input each frame. Every navigation callback first
 * calls Destroy, then opens the next page. After a power-up or a back navigation, the slots and
 * main UID are reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MonoEquipmentPowerUpPageManager : MonoBehaviour
{
    /// <summary>
    /// Localization text IDs, passed to LocalizationGeneralLogicData.GetText or
    /// CommonMenuUIData.SetTextById.
    /// </summary>
    public static int POWER_UP_TEXT_ID = 10016;
    public static int COST_COIN_TEXT_ID = 10401;
    public static int NEXT_EXP_TEXT_ID = 10027;
    public static int MAX_LV_TEXT_ID = 10025;
    public static int EXP_TEXT_ID = 10048;
    public static int PROP_LEVEL_UP_HINT_TEXT_ID = 10625;

    /// <summary>
    /// Title and body text IDs for the two confirmation dialogs in PowerUpEntrance.
    /// </summary>
    public static int DIALOG_TITLE_TEXT_ID = 10054;
    public static int DIALOG_STAR_WARN_TEXT_ID = 10640;
    public static int DIALOG_RARE_TEXT_ID = 10055;

    /// <summary>
    /// MAX_EQUIPMENT_NUM sizes the slot array and bounds every slot loop; EQUIPMENT_FRAME_WIDTH is
    /// the x step between neighbouring slot frames.
    /// </summary>
    public static int MAX_EQUIPMENT_NUM = 5;
    public static int EQUIPMENT_FRAME_WIDTH = 139;

    /// <summary>
    /// BackCallBack compares _scanior against this; it is the only value that leads back to the
    /// detail page.
    /// </summary>
    public static int FROM_BOX_TO_POWER_UP = 1;

    /// <summary>
    /// Slot i holds a material UID, or 0 for an empty slot. Being static, the choices persist while
    /// this page is destroyed and re-created.
    /// </summary>
    [NonSerialized]
    private static int[] _equipmentBox;
    /// <summary>
    /// Init overwrites this only for a nonzero equipID, so Init(0, ...) reuses the stored main
    /// equipment. It is set to 0 after back navigation or a power-up.
    /// </summary>
    [NonSerialized]
    private static int _mainEquipmentUID;
    /// <summary>
    /// Read by the static helpers; GetCostCoins returns 0 while this is null, and
    /// HasStarMaterialWontBeInherited and GetPropLevelUpHintText dereference it directly.
    /// </summary>
    [NonSerialized]
    private static EquipmentMetaBase _equipmentMeta;

    /// <summary>
    /// One frame per slot index; an entry stays null when its slot UID no longer resolves, so
    /// readers null-check it.
    /// </summary>
    private EquipmentFrame[] _equipFrameList;
    private BackButton _backButton;
    private EquipmentTitle _equipmentTitle;
    private BaseStaticPanel _equipGeneralDataPanel;
    private GameObject _powerUpButtonView;
    private PowerUpButton _powerUpButton;
    private GameObject _addOnButtonView;
    private GeneralShortFunctionButton _addOnButton;

    /// <summary>
    /// Entry-source flag set by Init and checked by BackCallBack.
    /// </summary>
    private int _scanior;

    /// <summary>
    /// True while HintText shows the power-up event name, so Update rewrites the text only when the
    /// event starts or ends.
    /// </summary>
    private bool _showEventText;

    /// <summary>
    /// Parallel lists: the same index refers to one highlighted renderer, its shader before
    /// highlighting, and its flasher. ClearHighlight depends on the indices staying aligned.
    /// </summary>
    private List<Component> _highLightComponents = new List<Component>();
    private List<Shader> _orignalShaders = new List<Shader>();
    private List<Flasher> _highLightFlashers = new List<Flasher>();

    /// <summary>
    /// Colour and timing arguments handed to the Flasher constructor in Highlight.
    /// </summary>
    static Color HIGHLIGHT_COLOR = new Color(131f / 255f, 104f / 255f, 43f / 255f, 1f);
    static float MIN_HIGHLIGHT_ALPHA = 0.45f;
    static float START_HIGHLIGHT_RATE = 0.1f;
    static float END_HIGHLIGHT_RATE = 0.45f;
    static float HIGHLIGHT_SECONDS = 0.5f;

    /// <summary>
    /// Creates the back button. The slot array is created only when it is still null, so materials
    /// picked before the page was re-created are kept.
    /// </summary>
    public virtual void Awake()
    {
        var backButtonObj = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as GameObject;
        _backButton = new BackButton(backButtonObj.transform, new CompilerGenerated.ButtonCallback(BackCallBack));

        if (_equipmentBox == null)
        {
            ResetMaterialList();
        }

        _showEventText = false;
    }

    /// <summary>
    /// Init must run after Awake, because it positions the title from _backButton. If the main UID
    /// does not resolve, it returns before creating any view, and Destroy's null checks cover that
    /// case.
    /// </summary>
    public virtual void Init(int equipID, int scanior)
    {
        if (equipID != 0)
        {
            _mainEquipmentUID = equipID;
        }

        this._scanior = scanior;

        var equipMeta = EquipmentGeneralLogic.FindById(_mainEquipmentUID);
        if (equipMeta == null)
        {
            return;
        }

        _equipmentMeta = equipMeta;
            
        // The title sits at the back button's position, shifted by (460, -5).
        _equipmentTitle = new EquipmentTitle(EquipmentGeneralLogic.FindById(_mainEquipmentUID));
        _equipmentTitle.GetTransform().position = _backButton.GetButtonTransform().position;
        _equipmentTitle.GetTransform().position += new Vector3(460f, -5f, 0f);

        _equipGeneralDataPanel = new BaseStaticPanel(BaseStaticPanel.STATIC_PANEL_PREFAB_PATH);

        int equipLevel = equipMeta.GetEffectiveLevel();
        int levelup = GetMaterialLevel();
        int maxLevel = equipMeta.GetMaxLevel();

        // Three cases. With no material exp, the line shows the current level and the max level.
        // If the predicted level is below max, it shows an arrow, e.g. level 10 with exp reaching
        // 12 gives "LV.10 → LV.12". Otherwise it shows "→ LV.MAX".
        string levelText = null;
        if (GetMaterialExp() == 0)
        {
            levelText = "LV." + equipLevel + " " + LocalizationGeneralLogicData.GetText(MAX_LV_TEXT_ID) + maxLevel;
        }
        else if (levelup < maxLevel)
        {
            levelText = "LV." + equipLevel + " → LV." + levelup;
        }
        else
        {
            levelText = "LV." + equipLevel + " → LV.MAX" ;
        }

        CommonMenuUIData.SetTextWithFont(_equipGeneralDataPanel.NextLine(), levelText, CommonMenuUIData.ColorGrayMedium, true);
        // The coin cost is drawn in vermilion when it exceeds the player's soft coins.
        CommonMenuUIData.SetTextWithFont(_equipGeneralDataPanel.NextLine(), LocalizationGeneralLogicData.GetText(COST_COIN_TEXT_ID) + " " + GetCostCoins(), (_equipmentMeta != null && GetCostCoins() > PlayerGeneralLogicV2.GetSoftCoins()) ? CommonMenuUIData.ColorVermilion : CommonMenuUIData.ColorGrayMedium, true);
        CommonMenuUIData.SetTextWithFont(_equipGeneralDataPanel.NextLine(), LocalizationGeneralLogicData.GetText(EXP_TEXT_ID) + " " + GetMaterialExp(), CommonMenuUIData.ColorGrayMedium, true);
        CommonMenuUIData.SetTextWithFont(_equipGeneralDataPanel.NextLine(), LocalizationGeneralLogicData.GetText(NEXT_EXP_TEXT_ID) + " " + equipMeta.GetExpStillNeeded(), CommonMenuUIData.ColorGrayMedium, true);

        // Panel x is half the screen width minus ItemWidth minus the panel's half width; e.g. 1136
        // wide, ItemWidth 100, half width 150 gives 568 - 100 - 150 = 318.
        int panelPositionX = GlobalVars.GetScreenWidthForAspect() / 2 - EquipmentPageConstants.ItemWidth - _equipGeneralDataPanel.GetItemHalfWidth();
        Vector3 panelPos = _equipGeneralDataPanel.GetTransform().position;
        panelPos.x = panelPositionX;
        _equipGeneralDataPanel.GetTransform().position = panelPos;

        // The panel sits 38 below the title at z 150; each axis is written through a copy, because
        // Transform.position returns a Vector3 value.
        float panelPositionY = _equipmentTitle.GetTransform().position.y - 38;
        panelPos = _equipGeneralDataPanel.GetTransform().position;
        panelPos.y = panelPositionY;
        _equipGeneralDataPanel.GetTransform().position = panelPos;

        int panelPositionZ = 150;
        panelPos = _equipGeneralDataPanel.GetTransform().position;
        panelPos.z = panelPositionZ;
        _equipGeneralDataPanel.GetTransform().position = panelPos;

        // The bar shows the current ratio, and the preview is (material exp +
        // GetExpForNextLevel()) / GetExpCostForLevel(), capped at 1. For example, (300 + 200) /
        // 1000 gives 0.5, and (900 + 200) / 1000 is clamped to 1.
        var progressBar = _equipGeneralDataPanel.GetExpProgressBar();
        progressBar.SetBarValue(equipMeta.GetExpRatio());
        float expNow = (GetMaterialExp() + equipMeta.GetExpForNextLevel()) * 1.0f;
        progressBar.SetPreview((expNow / equipMeta.GetExpCostForLevel()) <= 1.0f ? (expNow / equipMeta.GetExpCostForLevel()) : 1.0f);

        // The figure asset name is the tertiary stat left-padded with zeros to three characters,
        // e.g. 7 becomes "007" and 42 becomes "042"; three or more digits are kept as they are.
        string equipFigureId = "" + _equipmentMeta.GetTertiaryStat();
        while (equipFigureId.Length < 3)
        {
            equipFigureId = "0" + equipFigureId;
        }
        
        var equipFigure = new BaseFigure("MenusV2/Equipment/AllEquipmentFigures/" + equipFigureId);

        int positionX = -40;
        Vector3 figurePos = equipFigure.GetTransform().position;
        figurePos.x = positionX;
        equipFigure.GetTransform().position = figurePos;

        float positionY = _equipmentTitle.GetTransform().position.y - 160;
        figurePos = equipFigure.GetTransform().position;
        figurePos.y = positionY;
        equipFigure.GetTransform().position = figurePos;

        int positionZ = 150;
        figurePos = equipFigure.GetTransform().position;
        figurePos.z = positionZ;
        equipFigure.GetTransform().position = figurePos;

        equipFigure.GetTransform().parent = transform;

        // The button x is the panel x plus 105, and its y is -0.296875 of the screen height, e.g.
        // 640 high gives -190.
        _powerUpButtonView = (Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/PowerUpButton")) as GameObject);

        var powerUpButtonWidth = _equipGeneralDataPanel.GetTransform().position.x + 105;
        var powerUpButtonPos = _powerUpButtonView.transform.position;
        powerUpButtonPos.x = powerUpButtonWidth;
        _powerUpButtonView.transform.position = powerUpButtonPos;

        var powerUpButtonHeight = -GlobalVars.GetScreenHeightForAspect() * 0.296875f;
        powerUpButtonPos = _powerUpButtonView.transform.position;
        powerUpButtonPos.y = powerUpButtonHeight;
        _powerUpButtonView.transform.position = powerUpButtonPos;

        positionZ = 150;
        powerUpButtonPos = _powerUpButtonView.transform.position;
        powerUpButtonPos.z = positionZ;
        _powerUpButtonView.transform.position = powerUpButtonPos;

        _powerUpButton = new PowerUpButton(_powerUpButtonView.transform, new CompilerGenerated.ButtonCallback(PowerUpCallBack));
        CommonMenuUIData.SetTextById(_powerUpButtonView.transform.Find("ButtonText"), POWER_UP_TEXT_ID, CommonMenuUIData.ColorWhite, true);

        // With no materials, or a cost above the player's coins, the button gets the highlight
        // shader and grey text instead of white.
        if (GetMaterialNums() == 0 || (_equipmentMeta != null && GetCostCoins() > PlayerGeneralLogicV2.GetSoftCoins()))
        {
            _powerUpButton.ApplyHighlightShader();
            CommonMenuUIData.SetTextById(_powerUpButtonView.transform.Find("ButtonText"), POWER_UP_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
        }

        // These run last because the frame row takes its y from _powerUpButtonView and the hint
        // text is placed relative to _equipmentTitle.
        Init_EquipmentFrames();
        Init_SecondLineHintText();

    }



    //UI FRAME
    private void Init_EquipmentFrames()
    {
        // Builds one frame per slot. Empty slots get an add-on frame and filled slots a material
        // frame that can also open the detail view.
        _equipFrameList = new EquipmentFrame[MAX_EQUIPMENT_NUM];

        // The row is centred on the midpoint between the left screen edge and the panel x, minus
        // two frame widths (5 / 2 in integer division). For example, width 1136 and panel x 318
        // give (-568 + 318) / 2 - 278 = -403, so frames sit at -403, -264, -125, 14 and 153.
        int startPosX = (int)((-GlobalVars.GetScreenWidthForAspect() / 2 + _equipGeneralDataPanel.GetTransform().position.x) / 2 - EQUIPMENT_FRAME_WIDTH * int.Parse((MAX_EQUIPMENT_NUM / 2).ToString()));

        // True only when every slot is empty; then each empty frame flashes to draw attention to
        // adding material.
        bool equipMaterialCount = GetMaterialNums() == 0;

        for (int i = 0; i < MAX_EQUIPMENT_NUM; i++)
        {
            EquipmentFrame frame = null;

            bool shine = false;
            // A slot whose UID no longer resolves gets no frame, leaving a gap in the row and a
            // null entry in _equipFrameList.
            if (_equipmentBox[i] != 0)
            {
                EquipmentMetaBase material = EquipmentGeneralLogic.FindById(_equipmentBox[i]);
                if (material == null)
                {
                    continue;
                }
                frame = new EquipmentFrame(new CompilerGenerated.IntCallback(AddOnCallBack), _equipmentBox[i], null);
                frame.SetSelectCallBack(new CompilerGenerated.EquipmentViewCallback(ViewEquipmentCallBack));
            }
            else
            {
                frame = new EquipmentFrame(new CompilerGenerated.IntCallback(AddOnCallBack), 0, null);
                if (equipMaterialCount) shine = true;
            }

            frame.SetParent(frame.CreateItem().transform);

            // All frames share the power-up button's y; x steps by EQUIPMENT_FRAME_WIDTH from
            // startPosX.
            float positionY = _powerUpButtonView.transform.position.y;
            Vector3 framePos = frame.GetTransform().position;
            framePos.y = positionY;
            frame.GetTransform().position = framePos;

            int positionX = startPosX + i * EQUIPMENT_FRAME_WIDTH;
            framePos = frame.GetTransform().position;
            framePos.x = positionX;
            frame.GetTransform().position = framePos;

            if (shine)
            {
                Highlight(frame.GetTransform());
            }

            _equipFrameList[i] = frame;
        }
    }

    /// <summary>
    /// Fills HintText with a randomly picked tip text. The three aspect categories differ only in
    /// x: -490 for standard, -460 for wide, -550 otherwise; the value held in figurePositionZ is
    /// written to x. PropLevelHintText is placed 128 below the title and filled only when there is
    /// hint text.
    /// </summary>
    private void Init_SecondLineHintText()
    {
        // Computed before layout; a null result means no skill gain applies, and the second hint
        // line is left untouched.
        string propLevelUpText = GetPropLevelUpHintText();
        CommonMenuUIData.SetTextById(transform.Find("HintText"), EquipmentGeneralLogicData.PickRandomItemId(),
                                                CommonMenuUIData.ColorGrayMedium, true);

        if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
        {
            float figurePositionY = _equipmentTitle.GetTransform().position.y - 38;
            Vector3 figurePos = transform.Find("HintText").position;
            figurePos.y = figurePositionY;
            transform.Find("HintText").position = figurePos;

            int figurePositionZ = -490;
            figurePos = transform.Find("HintText").position;
            figurePos.x = figurePositionZ;
            transform.Find("HintText").position = figurePos;

            if (propLevelUpText != null)
            {
                figurePositionY = _equipmentTitle.GetTransform().position.y - 128;
                figurePos = transform.Find("PropLevelHintText").position;
                figurePos.y = figurePositionY;
                transform.Find("PropLevelHintText").position = figurePos;

                figurePositionZ = -490;
                figurePos = transform.Find("PropLevelHintText").position;
                figurePos.x = figurePositionZ;
                transform.Find("PropLevelHintText").position = figurePos;

                CommonMenuUIData.SetTextWithFont(transform.Find("PropLevelHintText"), propLevelUpText,
                    CommonMenuUIData.ColorSkyBlue, true);
            }
        }
        else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryWide)
        {
            float figurePositionY = _equipmentTitle.GetTransform().position.y - 38;
            Vector3 figurePos = transform.Find("HintText").position;
            figurePos.y = figurePositionY;
            transform.Find("HintText").position = figurePos;

            int figurePositionZ = -460;
            figurePos = transform.Find("HintText").position;
            figurePos.x = figurePositionZ;
            transform.Find("HintText").position = figurePos;

            if (propLevelUpText != null)
            {
                figurePositionY = _equipmentTitle.GetTransform().position.y - 128;
                figurePos = transform.Find("PropLevelHintText").position;
                figurePos.y = figurePositionY;
                transform.Find("PropLevelHintText").position = figurePos;

                figurePositionZ = -460;
                figurePos = transform.Find("PropLevelHintText").position;
                figurePos.x = figurePositionZ;
                transform.Find("PropLevelHintText").position = figurePos;

                CommonMenuUIData.SetTextWithFont(transform.Find("PropLevelHintText"), propLevelUpText,
                    CommonMenuUIData.ColorSkyBlue, true);
            }
        }
        else
        {
            float figurePositionY = _equipmentTitle.GetTransform().position.y - 38;
            Vector3 figurePos = transform.Find("HintText").position;
            figurePos.y = figurePositionY;
            transform.Find("HintText").position = figurePos;

            int figurePositionZ = -550;
            figurePos = transform.Find("HintText").position;
            figurePos.x = figurePositionZ;
            transform.Find("HintText").position = figurePos;

            if (propLevelUpText != null)
            {
                figurePositionY = _equipmentTitle.GetTransform().position.y - 128;
                figurePos = transform.Find("PropLevelHintText").position;
                figurePos.y = figurePositionY;
                transform.Find("PropLevelHintText").position = figurePos;

                figurePositionZ = -550;
                figurePos = transform.Find("PropLevelHintText").position;
                figurePos.x = figurePositionZ;
                transform.Find("PropLevelHintText").position = figurePos;

                CommonMenuUIData.SetTextWithFont(transform.Find("PropLevelHintText"), propLevelUpText,
                    CommonMenuUIData.ColorSkyBlue, true);
            }
        }
    }

    /// <summary>
    /// Swaps the BG child's MeshRenderer shader for a flashing one and records the original in the
    /// parallel lists so ClearHighlight can restore it. The flasher runs with no repeat limit and
    /// is advanced by Update.
    /// </summary>
    private void Highlight(Transform buttonIcon) //悬浮框闪烁
    {
        var originalShaider = ((MeshRenderer)buttonIcon.Find("BG").GetComponent(typeof(MeshRenderer)));
        _highLightComponents.Add(originalShaider);
        _orignalShaders.Add(originalShaider.material.shader);

        var shaider =  Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");

        originalShaider.material.shader = shaider; //Flag material have to make the highlight material applies
        var flasher = new Flasher(originalShaider, HIGHLIGHT_COLOR, MIN_HIGHLIGHT_ALPHA, START_HIGHLIGHT_RATE, END_HIGHLIGHT_RATE, HIGHLIGHT_SECONDS, Flasher.EmissionFlag, Color.black);
        flasher.Start(Flasher.InfiniteTimes);

        _highLightFlashers.Add(flasher);
    }

    /// <summary>
    /// Restores the shader and resets the flasher only for renderers that still exist, since Unity
    /// objects compare false once destroyed. It then empties all three lists together.
    /// </summary>
    private void ClearHighlight()
    {
        for (int i = 0; i < _highLightComponents.Count; i++)
        {
            if (_highLightComponents[i])
            {
                _highLightFlashers[i].Reset();
                ((_highLightComponents[i] as MeshRenderer)).material.shader = _orignalShaders[i];
            }
        }

        _highLightComponents.Clear();
        _highLightFlashers.Clear();
        _orignalShaders.Clear();
    }
    //UI FRAME END

    public virtual void Start()
    {
    }

    /// <summary>
    /// Input is ignored while any connection, error, exception or double-button dialog is present,
    /// so taps cannot pass through a modal. Flashers still pause too, because the return comes
    /// before them.
    /// </summary>
    public virtual void Update()
    {
        if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null
            || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("GeneralDoubleButtonDialogV2") != null)
        {
            return;
        }

        if (_backButton != null) _backButton.ProcessInput();
        if (_powerUpButton != null) _powerUpButton.ProcessInput();
        if (_addOnButton != null) _addOnButton.ProcessInput();

        if (_equipFrameList != null)
        {
            for (int i = 0; i < _equipFrameList.Length; i++)
            {
                if (_equipFrameList[i] != null) _equipFrameList[i].ProcessInput();
            }
        }

        foreach (var flasher in _highLightFlashers)
        {
            flasher.Update();
        }

        // Switches HintText to the event name when an event appears, and back to a random tip when
        // it ends; the flag limits each rewrite to one per transition.
        if (PowerUpEventGeneralLogic.GetIsEventExistence() && !_showEventText) //初次判断
        {
            CommonMenuUIData.SetTextWithFont(transform.Find("HintText"), PowerUpEventGeneralLogic.GetName(), CommonMenuUIData.ColorOrange, true);
            _showEventText = true;
        }
        else if (!PowerUpEventGeneralLogic.GetIsEventExistence() && _showEventText)
        {
            CommonMenuUIData.SetTextById(transform.Find("HintText"), EquipmentGeneralLogicData.PickRandomItemId(), CommonMenuUIData.ColorGrayMedium, true);
            _showEventText = false;
        }
    }

    /// <summary>
    /// Tears down the views this page created and its own game object. The static slot state is
    /// left alone, so callers decide whether to reset it.
    /// </summary>
    public virtual void Destroy()
    {
        ClearHighlight();

        // If Init returned early, Init_EquipmentFrames did not run and _equipFrameList is null,
        // so this loop is skipped.
        if (_equipFrameList != null)
        for (int i = 0; i < _equipFrameList.Length; i++)
        {
            if (_equipFrameList[i] != null) _equipFrameList[i].Destroy();
        }

        if (_equipmentTitle != null) _equipmentTitle.DestroyView();
        if (_equipGeneralDataPanel != null) _equipGeneralDataPanel.Destroy();
        if (_backButton != null) _backButton.DestroyButton();
        Destroy(_powerUpButtonView);
        Destroy(_addOnButtonView);
        Destroy(gameObject);
    }

    /// <summary>
    /// Only the box entry path reopens the detail page for the main equipment. Any other _scanior
    /// throws after the page is already destroyed, and then the reset below does not run.
    /// </summary>
    public virtual void BackCallBack()
    {
        Destroy();

        if (_scanior == FROM_BOX_TO_POWER_UP)
        {
            if (GameObject.FindWithTag("EquipmentDetailPageManager") == null)
            {
                var gameObject = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager")) as GameObject;
                gameObject.name = "EquipmentDetailPageManager";
                ((MonoEquipmentDetailPageManager)(GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager)))).Init(EquipmentGeneralLogic.FindById(_mainEquipmentUID), MonoEquipmentDetailPageManager.FROM_SELECT_EQUIP_TO_POWER_UP);
            }
        }
        else
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }

        // Leaving through back discards the chosen materials and the main UID.
        ResetMaterialList();
        _mainEquipmentUID = 0;
    }

    /// <summary>
    /// The equipID argument is not used. The page is destroyed and the box page opens in
    /// material-selection mode; the slots survive because they are static and Awake does not reset
    /// a non-null array.
    /// </summary>
    public virtual void AddOnCallBack(int equipID)
    {
        Destroy();

        if (GameObject.Find("EquipmentBoxPageManager") == null)
        {
            var equipmentBoxPageManager = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentBoxPageManager")) as GameObject;
            equipmentBoxPageManager.name = "EquipmentBoxPageManager";
            ((MonoEquipmentBoxPageManager)(GameObject.Find("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager)))).Init(MonoEquipmentBoxPageManager.SELECT_POWER_UP_MATERIAL);
        }
    }

    /// <summary>
    /// Runs as a coroutine because the confirmation dialogs must be waited on across frames.
    /// </summary>
    public virtual void PowerUpCallBack()
    {
        StartCoroutine(PowerUpEntrance());
    }

    /// <summary>
    /// Shows up to two confirmations, the star warning and then the rare warning. For each one, it
    /// creates the dialog if absent and waits while it is in InitialState. HiddenState aborts with
    /// no power-up, and any other state continues.
    /// </summary>
    IEnumerator PowerUpEntrance()
    {
        if (HasStarMaterialWontBeInherited())
        {
            DialogState noticeDialogState = null;

            if (GameObject.FindWithTag("GeneralDoubleButtonDialogV2") == null)
                (Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralDoubleButtonDialogV2")) as GameObject).name = "GeneralDoubleButtonDialogV2";

            noticeDialogState = ((MonoGeneralDoubleButtonDialogV2)(GameObject.Find("GeneralDoubleButtonDialogV2").GetComponent(typeof(MonoGeneralDoubleButtonDialogV2)))).Init(DIALOG_TITLE_TEXT_ID, DIALOG_STAR_WARN_TEXT_ID);

            while (noticeDialogState.GetState() == DialogState.InitialState)
            {
                yield return null;
            }

            if (noticeDialogState.GetState() == DialogState.HiddenState)
            {
                yield break;
            }

            // Waits until the first dialog object is gone, so the rare-material check does not
            // find and re-initialise the closing dialog.
            while (GameObject.FindWithTag("GeneralDoubleButtonDialogV2") != null)
            {
                yield return null;
            }
        }

        if (IsHaveRareMaterial())
        {
            DialogState noticeDialogState = null;

            if (GameObject.FindWithTag("GeneralDoubleButtonDialogV2") == null)
                (Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralDoubleButtonDialogV2")) as GameObject).name = "GeneralDoubleButtonDialogV2";

            noticeDialogState = ((MonoGeneralDoubleButtonDialogV2)(GameObject.Find("GeneralDoubleButtonDialogV2").GetComponent(typeof(MonoGeneralDoubleButtonDialogV2)))).Init(DIALOG_TITLE_TEXT_ID, DIALOG_RARE_TEXT_ID);

            while (noticeDialogState.GetState() == DialogState.InitialState)
            {
                yield return null;
            }

            if (noticeDialogState.GetState() == DialogState.HiddenState)
            {
                yield break;
            }
        }

        ActPowerUp();
    }

    /// <summary>
    /// Order: destroy the page, send the packet with the main UID and the slot array, hand data to
    /// the result and animation pages, then reset. ResetMaterialList assigns a new array, so the
    /// array given to the packet keeps its contents.
    /// </summary>
    public virtual void ActPowerUp()
    {
        Destroy();

        var packet = new EquipmentPowerUpPacket(_mainEquipmentUID, _equipmentBox);
        MonoNetworkManagerV2.GetInstance().SendPack(packet);

        MonoEquipmentPowerUpResultPageManager.SetSourceEquipment(_equipmentMeta);
        // Maps slot UIDs to meta IDs while keeping slot positions, e.g. UIDs {12, 0, 40, 0, 0}
        // become {mid(12), 0, mid(40), 0, 0}; unresolved slots become 0.
        int[] equipCommandList = new int[MAX_EQUIPMENT_NUM];
        for (int i = 0; i < MAX_EQUIPMENT_NUM; i++)
        {
            int mid = 0;
            if (_equipmentBox[i] != 0)
            {
                var meta = EquipmentGeneralLogic.FindById(_equipmentBox[i]);
                if (meta != null) mid = meta.GetMetaId();
            }
            equipCommandList[i] = mid;
        }
            
        MonoEquipmentPowerUpAniPageManager.SetMaterialMIDList(equipCommandList);

        ResetMaterialList();
        _mainEquipmentUID = 0;
    }

    /// <summary>
    /// Opens the detail page for the tapped material; the slots are untouched, so they remain after
    /// the detail page.
    /// </summary>
    public virtual void ViewEquipmentCallBack(int equipmentMID, int equipmentLevel, int equipmentUID)
    {
        Destroy();

        if (GameObject.FindWithTag("EquipmentDetailPageManager") == null)
        {
            var gameObject = Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager")) as GameObject;
            gameObject.name = "EquipmentDetailPageManager";
            ((MonoEquipmentDetailPageManager)(GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager)))).Init(equipmentMID, equipmentLevel, equipmentUID, MonoEquipmentDetailPageManager.FROM_POWER_UP_VIEW_DETAIL);
        }
    }

    /// <summary>
    /// Puts the UID into the first empty slot. It does nothing when the UID does not resolve or all
    /// five slots are full, and there is no check for a UID already present. It needs _equipmentBox
    /// to exist, which Awake or ResetMaterialList provides.
    /// </summary>
    public static void AddMaterial(int uid)
    {
        for (int i = 0; i < MAX_EQUIPMENT_NUM; i++)
        {
            if (_equipmentBox[i] == 0)
            {
                var equipmentMeta = EquipmentGeneralLogic.FindById(uid);
                if (equipmentMeta == null)
                {
                    break;
                }

                _equipmentBox[i] = uid;
                break;
            }
        }
    }

    /// <summary>
    /// Clears only the first matching slot, and later slots are not shifted, so the gap is what
    /// AddMaterial fills next.
    /// </summary>
    public static void RemoveMaterial(int uid)
    {
        for (int i = 0; i < MAX_EQUIPMENT_NUM; i++)
        {
            if (_equipmentBox[i] == uid)
            {
                _equipmentBox[i] = 0;
                break;
            }
        }
    }

    /// <summary>
    /// Counts nonzero slots, including UIDs that no longer resolve.
    /// </summary>
    public static int GetMaterialNums() //取得素材数量
    {
        int count = 0;
        for (int i = 0; i < MAX_EQUIPMENT_NUM; i++)
        {
            if (_equipmentBox[i] != 0) count++;
        }
        return count;
    }

    /// <summary>
    /// Sums the stars of every slot whose lookup returns a meta; slots with a null lookup add
    /// nothing.
    /// </summary>
    public static int GetMaterialStarSum()
    {
        int star = 0;

        for (int i = 0; i < MAX_EQUIPMENT_NUM; i++)
        {
            var meta = EquipmentGeneralLogic.FindById(_equipmentBox[i]);
            if (meta == null)
            {
                continue;
            }

            star += meta.GetStar();
        }

        return star;
    }

    /// <summary>
    /// True when any material has a type ID different from the main equipment and at least one
    /// star; this triggers the first warning dialog.
    /// </summary>
    public static bool HasStarMaterialWontBeInherited()
    {
        for (int i = 0; i < MAX_EQUIPMENT_NUM; i++)
        {
            var meta = EquipmentGeneralLogic.FindById(_equipmentBox[i]);
            if (meta == null)
            {
                continue;
            }

            if (_equipmentMeta.GetTypeId() != meta.GetTypeId() && meta.GetStar() > 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// With uid 0, this returns true whenever any slot is empty.
    /// </summary>
    public static bool IsSelectedMaterial(int uid) //是否已经选择了相对应格子的UID
    {
        for (int i = 0; i < MAX_EQUIPMENT_NUM; i++)
        {
            if (_equipmentBox[i] == uid)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// First it collects the main equipment's skills whose bonus is positive and whose level is
    /// still below that bonus. It keeps those skill IDs that appear in any material's skill list,
    /// without duplicates, in first-seen order. For example, candidates {A} and a material with {A,
    /// C} give the header, a newline, and the quoted description of A, with no trailing newline.
    /// </summary>
    public static string GetPropLevelUpHintText()
    {
        List<int> propLevelWillIncreseThisTime = new List<int>();
        List<int> propWillIncreseWhenMainEquipLevelIncrese = new List<int>();

        for (int i = 0; i < _equipmentMeta.GetSkillCount(); i++)
        {
            if (_equipmentMeta.GetSkillBonus(i) > 0)
                if (_equipmentMeta.GetSkillLevel(i) < _equipmentMeta.GetSkillBonus(i))
                    propWillIncreseWhenMainEquipLevelIncrese.Add(_equipmentMeta.GetBaseSkillId(i));
        }

        for (int i = 0; i < MAX_EQUIPMENT_NUM; i++)
        {
            var meta = EquipmentGeneralLogic.FindById(_equipmentBox[i]);
            if (meta == null)
            {
                continue;
            }

            int[] propTypeList = meta.GetSkillIds();

            for (int j = 0; j < propTypeList.Length; j++)
            {
                if (propWillIncreseWhenMainEquipLevelIncrese.Contains(propTypeList[j])) //如果已装备有当前装备增加的某属性
                {
                    if (!propLevelWillIncreseThisTime.Contains(propTypeList[j])) //如果此属性未记录
                    {
                        propLevelWillIncreseThisTime.Add(propTypeList[j]);
                    }
                }
            }
        }

        // A null result tells Init_SecondLineHintText to leave the second hint line untouched.
        if (propLevelWillIncreseThisTime.Count == 0) //如果主装备的属性不会因为强化而变强，则返回空
            return null;

        string displayDetail = LocalizationGeneralLogicData.GetText(PROP_LEVEL_UP_HINT_TEXT_ID);
        displayDetail += "\n";

        for (int i = 0; i < propLevelWillIncreseThisTime.Count; i++)
        {
            displayDetail += "\"" + LocalizationGeneralLogicData.GetText(LocalizationGeneralLogicData.ParseTextId(EquipmentGeneralLogicData.GetSkillDescription(propLevelWillIncreseThisTime[i]))) + "\"";

            if (i < propLevelWillIncreseThisTime.Count - 1)
            {
                displayDetail += "\n";
            }
        }

        return displayDetail;
    }

    /// <summary>
    /// Adds each resolvable material's synergy value against the main meta as a float and truncates
    /// once at the end, e.g. 120.5 + 80.7 = 201.2 returns 201.
    /// </summary>
    public static int GetMaterialExp()
    {
        float sumExpGet = 0;

        for (int i = 0; i < MAX_EQUIPMENT_NUM; i++)
        {
            if (_equipmentBox[i] != 0)
            {
                var material = EquipmentGeneralLogic.FindById(_equipmentBox[i]);
                if (material != null) sumExpGet += material.GetSynergyValue(_equipmentMeta);
            }
        }

        return (int)sumExpGet;
    }

    /// <summary>
    /// The level the main equipment would reach with the current material exp; it looks up the
    /// stored UID rather than the cached meta.
    /// </summary>
    public static int GetMaterialLevel()
    {
        int materialExp = GetMaterialExp();
        var equipmentMNF = EquipmentGeneralLogic.FindById(_mainEquipmentUID);
        return equipmentMNF.GetLevelForExp(materialExp);
    }

    /// <summary>
    /// Assigns a new zero-filled array, which means every slot is empty, instead of clearing the
    /// old array in place.
    /// </summary>
    public static void ResetMaterialList()
    {
        _equipmentBox = new int[MAX_EQUIPMENT_NUM];
    }

    public static int GetMainEquipmentUID()
    {
        return _mainEquipmentUID;
    }

    /// <summary>
    /// Returns true at the first material whose GetStatFour() is at least 3. The loop stops at the
    /// first nonzero slot whose UID does not resolve, so later slots are not checked.
    /// </summary>
    public static bool IsHaveRareMaterial()
    {
        for (int i = 0; i < MAX_EQUIPMENT_NUM; i++)
        {
            if (_equipmentBox[i] != 0)
            {
                var meta = EquipmentGeneralLogic.FindById(_equipmentBox[i]);
                if (meta == null)
                {
                    break;
                }

                if (meta.GetStatFour() >= 3)
                {
                    return true;
                }

            }
        }
        return false;
    }

    /// <summary>
    /// Cost is level × 100 × material count plus (main stars + material stars) × 1000. For example,
    /// level 10, three materials, 1 main star and 2 material stars give 3000 + 3000 = 6000. The
    /// star term applies even with no materials.
    /// </summary>
    public static int GetCostCoins()
    {
        int cost = 0;

        if (_equipmentMeta == null)
        {
            return cost;
        }

        cost = _equipmentMeta.GetEffectiveLevel() * 100 * GetMaterialNums();
        cost += (_equipmentMeta.GetStar() + GetMaterialStarSum())* 1000;

        return cost;
    }

    /// <summary>
    /// True if any other owned equipment shares the main equipment's type ID and has at least one
    /// star; it needs _equipmentMeta to be set.
    /// </summary>
    public virtual bool HasUsableStarMaterialInPack()
    {
        List<EquipmentMetaBase> equipList = EquipmentGeneralLogic.GetEquipments();

        foreach (EquipmentMetaBase meta in equipList)
        {
            if (meta.GetUid() != _mainEquipmentUID && meta.GetTypeId() == _equipmentMeta.GetTypeId())
            {
                if (meta.GetStar() >= 1)
                {
                    return true;
                }
            }
        }

        return false;
    }
}
