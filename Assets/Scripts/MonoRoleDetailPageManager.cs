/*
 * Shows a role's detail page: text fields from per-role tables, the role figure, a choose button,
 * an optional CV button and, for some sources, a back button. _scanior records where the page was
 * opened from. It decides whether a back button exists, what follows a successful choice, and
 * which page BackCallBack reopens. Init must run first and also picks the shared figureYOffsets
 * table for the screen's aspect category. Update forwards input to whichever buttons exist;
 * Destroy removes the object, after which OnDestroy releases the figure and back button.
 */
using System.Runtime.CompilerServices;
using Boo.Lang;
using CompilerGenerated;

[System.Serializable]
public class MonoRoleDetailPageManager : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Source code matching one of the FROM_ constants below; set by Init.
    /// </summary>
    private int _scanior;
    private int _roleID;
    private BaseFigure _roleFigure;
    private BackButton _backButton;
    private EllipseButton _chooseButton;
    private EllipseButton _cvSelectButton;
    /// <summary>
    /// Shared across instances. Init assigns it from one of the three aspect tables, and it is
    /// indexed by _roleID.
    /// </summary>
    [System.NonSerialized]
    private static int[] figureYOffsets = null;
    /// <summary>
    /// Handed back to the VIP detail page on return. SetStoreScanior sets these two fields;
    /// otherwise they stay 0.
    /// </summary>
    private int _storeScanior;
    private int _selectedLevel;

    /// <summary>
    /// Text IDs passed to CommonMenuUIData.SetTextById and to the single-button dialogs.
    /// </summary>
    [System.NonSerialized]
    private static int hintTextId = 10323;

    [System.NonSerialized]
    private static int chosenTextId = 10325;

    [System.NonSerialized]
    private static int chooseTextId = 10324;

    [System.NonSerialized]
    private static int cvButtonTextId = 24001;

    [System.NonSerialized]
    private static int chooseResultTitleId = 10327;

    [System.NonSerialized]
    private static int chooseResultMessageId = 10328;

    [System.NonSerialized]
    private static int chooseFailTitleId = 10634;

    [System.NonSerialized]
    private static int chooseFailMessageId = 10635;

    /// <summary>
    /// Values for _scanior. FROM_SELECT_ROLE_TO_EQUIP gets no back button. The four machine levels
    /// and FROM_VIP_DETAIL_PAGE get one and send an equipment packet after a successful choice.
    /// </summary>
    [System.NonSerialized]
    public static int FROM_SELECT_ROLE_TO_EQUIP = 1;

    [System.NonSerialized]
    public static int FROM_MACHINE_LOW_LEVEL = 2;

    [System.NonSerialized]
    public static int FROM_MACHINE_MID_LEVEL = 3;

    [System.NonSerialized]
    public static int FROM_MACHINE_HIGH_LEVEL = 4;

    [System.NonSerialized]
    public static int FROM_MACHINE_VIP_LEVEL = 5;

    [System.NonSerialized]
    public static int FROM_VIP_DETAIL_PAGE = 6;

    /// <summary>
    /// Per-role figure offsets indexed by _roleID, so _roleID must fall within their four entries.
    /// For example, role 1 on a standard screen sits at (-300, -72).
    /// </summary>
    [System.NonSerialized]
    private static int[] ultraWideFigureYOffsets = new int[] {(int)0, (int)-7, (int)-7, (int)-15};

    [System.NonSerialized]
    private static int[] defaultFigureYOffsets = new int[] {(int)0, (int)-7, (int)-7, (int)-15};

    [System.NonSerialized]
    private static int[] standardFigureYOffsets = new int[] {(int)0, (int)-72, (int)-72, (int)-80};

    [System.NonSerialized]
    private static int[] figureXOffsets = new int[] {(int)0, (int)-300, (int)-300, (int)-260};

    /// <summary>
    /// _roleID is raised to at least RoleKindOne before it picks the figure and its offsets.
    /// </summary>
    public virtual void Init(int roleID, int scanior)
    {
        // Offsets are chosen before the figure is placed, because the placement indexes
        // figureYOffsets.
        if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
            MonoRoleDetailPageManager.figureYOffsets = MonoRoleDetailPageManager.standardFigureYOffsets;
        else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
            MonoRoleDetailPageManager.figureYOffsets = MonoRoleDetailPageManager.ultraWideFigureYOffsets;
        else
            MonoRoleDetailPageManager.figureYOffsets = MonoRoleDetailPageManager.defaultFigureYOffsets;
        _scanior = scanior;
        _roleID = UnityEngine.Mathf.Max(roleID, RoleGeneralLogicData.RoleKindOne);
        // Each text field is filled from the role's entry in a RoleGeneralLogicData table.
        CommonMenuUIData.SetTextById(((UnityEngine.Component) this).transform.Find("RoleNameText"), RoleGeneralLogicData.RoleAttacks[roleID], CommonMenuUIData.ColorOrange, true);
        CommonMenuUIData.SetTextById(((UnityEngine.Component) this).transform.Find("AgeText"), RoleGeneralLogicData.RoleDefenses[roleID], CommonMenuUIData.ColorOrange, true);
        CommonMenuUIData.SetTextById(((UnityEngine.Component) this).transform.Find("BirthText"), RoleGeneralLogicData.RoleSpeeds[roleID], CommonMenuUIData.ColorOrange, true);
        CommonMenuUIData.SetTextById(((UnityEngine.Component) this).transform.Find("DespText"), RoleGeneralLogicData.RoleHealths[roleID], CommonMenuUIData.ColorOrange, true);
        CommonMenuUIData.SetTextById(((UnityEngine.Component) this).transform.Find("PropsText"), RoleGeneralLogicData.RoleMagics[roleID], CommonMenuUIData.ColorOrange, true);
        CommonMenuUIData.SetTextById(((UnityEngine.Component) this).transform.Find("HintText"), MonoRoleDetailPageManager.hintTextId, CommonMenuUIData.ColorOrange, true);
        CommonMenuUIData.SetTextById(((UnityEngine.Component) this).transform.Find("CVButton/ButtonText"), MonoRoleDetailPageManager.cvButtonTextId, CommonMenuUIData.ColorWhite, true);
        _roleFigure = new BaseFigure(Boo.Lang.Runtime.RuntimeServices.op_Addition("MenusV2/Map/Figure/", RoleGeneralLogicData.RoleNames[_roleID]));
        // A z of -0.04 keeps the figure in front. Parenting it to this object makes it move with
        // the page.
        _roleFigure.GetTransform().position = new UnityEngine.Vector3((float) ((int) MonoRoleDetailPageManager.figureXOffsets[_roleID]), (float) ((int) MonoRoleDetailPageManager.figureYOffsets[_roleID]), -0.04f);
        _roleFigure.GetTransform().parent = ((UnityEngine.Component) this).gameObject.transform;
        _chooseButton = new EllipseButton(((UnityEngine.Component) this).transform.Find("ChooseButton"), new ButtonCallback(this.ChooseCallBack));
        // Without CV, the CV button is hidden by zero scale and the choose button moves 130 left
        // to take its place. _cvSelectButton stays null, so Update skips it.
        if (MiscData.IsCVEnabled())
            _cvSelectButton = new EllipseButton(((UnityEngine.Component) this).transform.Find("CVButton"), new ButtonCallback(this.CVCallBack));
        else
        {
            _cvSelectButton = null;
            ((UnityEngine.Component) this).transform.Find("CVButton").localScale = UnityEngine.Vector3.zero;
            float chooseButtonX = ((UnityEngine.Component) this).transform.Find("ChooseButton").localPosition.x - (float) 130;
            UnityEngine.Vector3 localPosition = ((UnityEngine.Component) this).transform.Find("ChooseButton").localPosition;
            localPosition.x = chooseButtonX;
            ((UnityEngine.Component) this).transform.Find("ChooseButton").localPosition = localPosition;
        }
        // Needs _chooseButton, so it must run after that button is built.
        this.RefreshChooseButton();
        int source = _scanior;
        // Only machine and VIP-detail sources get a back button wired to BackCallBack.
        // FROM_SELECT_ROLE_TO_EQUIP and any other value create none.
        if (source == FROM_SELECT_ROLE_TO_EQUIP)
            _backButton = null;
        else if ((source == FROM_MACHINE_LOW_LEVEL) || (source == FROM_MACHINE_MID_LEVEL) || (source == FROM_MACHINE_HIGH_LEVEL) || (source == FROM_MACHINE_VIP_LEVEL) || (source == FROM_VIP_DETAIL_PAGE))
        {
            UnityEngine.GameObject backButtonObject = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as UnityEngine.GameObject;
            _backButton = new BackButton(backButtonObject.transform, new ButtonCallback(this.BackCallBack));
        }
    }

    /// <summary>
    /// Shows the chosen label with the highlight shader when this role matches the player's
    /// normalized role level. Otherwise it shows the choose label with the transparent shader. It
    /// is called again after a successful choice so the button reflects the new role.
    /// </summary>
    private void RefreshChooseButton()
    {
        if (_roleID == EquipmentGeneralLogic.NormalizeRoleId(PlayerGeneralLogicV2.GetRoleLevel()))
        {
            CommonMenuUIData.SetTextById(((UnityEngine.Component) this).transform.Find("ChooseButton/ButtonText"), MonoRoleDetailPageManager.chosenTextId, CommonMenuUIData.ColorWhite, true);
            _chooseButton.ApplyHighlightShader();
        }
        else
        {
            CommonMenuUIData.SetTextById(((UnityEngine.Component) this).transform.Find("ChooseButton/ButtonText"), MonoRoleDetailPageManager.chooseTextId, CommonMenuUIData.ColorWhite, true);
            _chooseButton.ApplyTransparentShader();
        }
    }

    /// <summary>
    /// Input pauses while any blocking dialog exists, including the fail and result dialogs this
    /// page opens. Null buttons are skipped.
    /// </summary>
    public virtual void Update()
    {
        if (((UnityEngine.GameObject.FindWithTag("ConnectionDialog") != null) || (UnityEngine.GameObject.FindWithTag("ErrorDialog") != null)) || ((UnityEngine.GameObject.FindWithTag("ExceptionAlertDialog") != null) || (UnityEngine.GameObject.FindWithTag("GeneralSingleButtonDialog") != null)))
            return;
        if (_chooseButton != null)
            ((SimpleRectButtonBase) _chooseButton).ProcessInput();
        if (_cvSelectButton != null)
            ((SimpleRectButtonBase) _cvSelectButton).ProcessInput();
        if (_backButton != null)
            ((SimpleRectButtonBase) _backButton).ProcessInput();
    }

    /// <summary>
    /// Closes an open CVSelection first, then destroys this object. The figure and back button are
    /// cleaned up in OnDestroy.
    /// </summary>
    public virtual void Destroy()
    {
        if (UnityEngine.GameObject.Find("CVSelection"))
            ((MonoCVSelection) UnityEngine.GameObject.Find("CVSelection").GetComponent(typeof(MonoCVSelection))).Destroy();
        UnityEngine.Object.Destroy(((UnityEngine.Component) this).gameObject);
    }

    /// <summary>
    /// Unity calls this when the object is destroyed. It releases the back button and figure views
    /// and clears every reference, so a repeated call does nothing.
    /// </summary>
    public virtual void OnDestroy()
    {
        if (_backButton != null)
        {
            _backButton.DestroyButton();
            _backButton = null;
        }
        if (_roleFigure != null)
        {
            _roleFigure.DestroyView();
            _roleFigure = null;
        }
        if (_chooseButton != null)
            _chooseButton = null;
        if (_cvSelectButton != null)
            _cvSelectButton = null;
    }

    /// <summary>
    /// Toggles the CV selection: when absent, creates it for this role and highlights the button;
    /// otherwise destroys it and resets the shader. Reachable only when CV is enabled, since the
    /// button exists only then.
    /// </summary>
    public virtual void CVCallBack()
    {
        if (UnityEngine.GameObject.Find("CVSelection") == null)
        {
            UnityEngine.GameObject cvSelection = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/CVSelection") as UnityEngine.GameObject);
            cvSelection.name = "CVSelection";
            ((MonoCVSelection) cvSelection.GetComponent(typeof(MonoCVSelection))).Init(_roleID);
            _cvSelectButton.SetHighlightShader();
        }
        else
        {
            ((MonoCVSelection) UnityEngine.GameObject.Find("CVSelection").GetComponent(typeof(MonoCVSelection))).Destroy();
            _cvSelectButton.SetUnlitShader();
        }
    }

    public virtual void ChooseCallBack()
    {
        int roleUid = PlayerGeneralLogicV2.GetRoleUid();
        // Role equipment is looked up by level _roleID + 4000, so role 2 maps to 4002.
        EquipmentMetaBase roleEquipment = EquipmentGeneralLogic.FindByEquipLevel(_roleID + 4000);
        // Nothing happens when the player has no role equipped and no equipment exists for this
        // role.
        if ((roleUid == 0) && (roleEquipment == null))
            return;
        // The choice fails when the player's highest equipment level exceeds the power this role
        // reaches at the current exp level. The fail dialog is created only if no single-button
        // dialog is already open.
        if (PlayerGeneralLogicV2.GetMaxEquipmentLevel() > PlayerGeneralLogicV2.CalculateRolePower(_roleID, PlayerGeneralLogicV2.GetExpLevel()))
        {
            if (UnityEngine.GameObject.FindWithTag("GeneralSingleButtonDialog") == null)
            {
                UnityEngine.GameObject failDialog = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") as UnityEngine.GameObject);
                failDialog.name = "ChooseRoleFailDialog";
                ((MonoGeneralSingleButtonDialog) failDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))).Init(MonoRoleDetailPageManager.chooseFailTitleId, MonoRoleDetailPageManager.chooseFailMessageId, null);
            }
        }
        else
        {
            // With uid 0, a new EquipmentMetaBase(4000, 0) is used as the current equipment. A
            // missing role equipment is passed as uid 0.
            EquipmentMetaBase currentEquipment = (roleUid != 0) ? EquipmentGeneralLogic.FindById(roleUid) : new EquipmentMetaBase(4000, 0);
            int roleEquipmentUid = (roleEquipment != null) ? roleEquipment.GetUid() : 0;
            PlayerGeneralLogicV2.EquipItem(currentEquipment, roleEquipmentUid);
            this.RefreshChooseButton();
            // The role IID is derived from the role level after the equip, so it reflects the new
            // role.
            PlayerGeneralLogicV2.SetRoleIid(EquipmentGeneralLogic.NormalizeRoleId(PlayerGeneralLogicV2.GetRoleLevel()));
            // The select-role source stops here. Machine and VIP-detail sources send the change
            // and show a result dialog whose button runs BackCallBack. Any other source throws
            // after the equip has already been applied.
            int source = _scanior;
            if (source == FROM_SELECT_ROLE_TO_EQUIP)
                return;
            else if ((source == FROM_MACHINE_LOW_LEVEL) || (source == FROM_MACHINE_MID_LEVEL) || (source == FROM_MACHINE_HIGH_LEVEL) || (source == FROM_MACHINE_VIP_LEVEL) || (source == FROM_VIP_DETAIL_PAGE))
            {
                MonoEquipmentEditTeamPageManager.SendEquipmentChangePacketIfNeeded();
                // A result dialog is created unless the open single-button dialog is already named
                // ChooseRoleRstDialog.
                if ((UnityEngine.GameObject.FindWithTag("GeneralSingleButtonDialog") == null) || (((UnityEngine.GameObject.FindWithTag("GeneralSingleButtonDialog")).name != "ChooseRoleRstDialog")))
                {
                    UnityEngine.GameObject resultDialog = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") as UnityEngine.GameObject);
                    resultDialog.name = "ChooseRoleRstDialog";
                    ((MonoGeneralSingleButtonDialog) resultDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))).Init(MonoRoleDetailPageManager.chooseResultTitleId, MonoRoleDetailPageManager.chooseResultMessageId, new ButtonCallback(this.BackCallBack));
                }
            }
            else
                throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }

    /// <summary>
    /// Object.Destroy is deferred to the end of the frame, so _scanior and the stored values can
    /// still be read after Destroy returns.
    /// </summary>
    public virtual void BackCallBack()
    {
        Destroy();
        int source = _scanior;
        // Sources other than the four machine levels and FROM_VIP_DETAIL_PAGE throw,
        // FROM_SELECT_ROLE_TO_EQUIP included.
        if ((source == FROM_MACHINE_LOW_LEVEL) || (source == FROM_MACHINE_MID_LEVEL) || (source == FROM_MACHINE_HIGH_LEVEL) || (source == FROM_MACHINE_VIP_LEVEL))
        {
            // The machine page is created only when nothing is tagged MachinePageManager. It is
            // then looked up by that tag, so the prefab must carry it.
            if (UnityEngine.GameObject.FindWithTag("MachinePageManager") == null)
            {
                UnityEngine.Object machinePage = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Machine/MachinePageManager"));
                machinePage.name = "MachinePageManager";
                ((MonoMachinePageManager) (UnityEngine.GameObject.FindWithTag("MachinePageManager").GetComponent(typeof(MonoMachinePageManager)))).Init();
            }
        }
        else if (source == FROM_VIP_DETAIL_PAGE)
        {
            // The VIP detail page is reopened with the values stored by SetStoreScanior.
            if (UnityEngine.GameObject.Find("VIPDetailPageManager") == null)
            {
                UnityEngine.Object vipDetailPage = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/VIP/VIPDetailPageManager"));
                vipDetailPage.name = "VIPDetailPageManager";
                ((MonoVIPDetailPageManager) UnityEngine.GameObject.Find("VIPDetailPageManager").GetComponent(typeof(MonoVIPDetailPageManager))).Init(_storeScanior, _selectedLevel);
            }
        }
        else
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }

    /// <summary>
    /// Stores the VIP page's own source and selected level so BackCallBack can restore them. It
    /// needs to run before the user can go back.
    /// </summary>
    public virtual void SetStoreScanior(int scanior, int selectedLevel)
    {
        _storeScanior = scanior;
        _selectedLevel = selectedLevel;
    }
}
