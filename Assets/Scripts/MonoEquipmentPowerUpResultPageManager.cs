/*
 * Shows the result of an equipment power-up by comparing a stored pre-upgrade snapshot (the static
 * source) with the upgraded equipment looked up by id, then animating the change. Awake creates
 * the back button and resets the animation state. Init builds the title, data panels, figure, cost
 * text, skill frames and function button from the snapshot, and queues each skill level that was
 * gained. Update then runs the phases in order: the experience bar fills level by level, an
 * optional star animation plays, and the new skill levels flash one by one. Taps skip ahead
 * through the phases. RefreshEquipDynData rewrites the labels from source whenever source changes,
 * and the two button callbacks tear the page down and open the next page.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using CompilerGenerated;

[System.Serializable]
public class MonoEquipmentPowerUpResultPageManager : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Localization text ids, passed to LocalizationGeneralLogicData.GetText or
    /// CommonMenuUIData.SetTextById to fill the page labels.
    /// </summary>
    [System.NonSerialized]
    public static int POWER_TEXT_ID = 10020;

    [System.NonSerialized]
    public static int AMMO_TEXT_ID = 10021;

    [System.NonSerialized]
    public static int RATE_TEXT_ID = 10022;

    [System.NonSerialized]
    public static int RATE_UNIT_TEXT_ID = 10023;

    [System.NonSerialized]
    public static int CURRENT_LV_TEXT_ID = 10024;

    [System.NonSerialized]
    public static int MAX_LV_TEXT_ID = 10025;

    [System.NonSerialized]
    public static int COST_TEXT_ID = 10013;

    [System.NonSerialized]
    public static int NEXT_EXP_TEXT_ID = 10027;

    [System.NonSerialized]
    public static int ADD_HP_TEXT_ID = 10034;

    [System.NonSerialized]
    public static int STAR_LEVEL_TEXT_ID = 10632;

    [System.NonSerialized]
    public static int COSTUME_STAR_TITLE_TEXT_ID = 10636;

    [System.NonSerialized]
    public static int SKILL_STAR_TITLE_TEXT_ID = 10637;

    [System.NonSerialized]
    public static int HPREGEN_TEXT_ID = 12043;

    [System.NonSerialized]
    public static int EXP_ADD_RATIO_TEXT_ID = 10688;

    [System.NonSerialized]
    public static int CONTINUE_POWER_UP_TEXT_ID = 10765;

    /// <summary>
    /// This is the only _scanior value the page handles. Init relabels the function button for it,
    /// and BackCallBack throws for any other value.
    /// </summary>
    [System.NonSerialized]
    public static int FROM_POWER_UP_ANI_TO_POWER_UP_RESULT = 1;

    /// <summary>
    /// Length in seconds of the pause after each level-up while the bar fills, during which the bar
    /// does not advance.
    /// </summary>
    [System.NonSerialized]
    private static float skillFrameSlideTime = 0.35f;

    /// <summary>
    /// Bar fraction added per second, so a full bar takes 1 / 2.5 = 0.4 seconds to fill.
    /// </summary>
    [System.NonSerialized]
    private static float expSpeed = 2.5f;

    /// <summary>
    /// Seconds during which a tap cannot skip the experience animation. The countdown only runs
    /// while _sourceEquipLevel is non-zero.
    /// </summary>
    [System.NonSerialized]
    private static float levelUpNoSkipCD = 1.3f;

    [System.NonSerialized]
    private static float offsetTime = 0.3f;

    /// <summary>
    /// Entry mode given to Init. It picks the function button label and is checked by BackCallBack.
    /// </summary>
    private int _scanior;

    private int _equipmentID;

    /// <summary>
    /// Snapshot of the equipment before the power-up, set by SetSourceEquipment and shared by all
    /// instances. Init reads it throughout, so it must be stored before Init runs. DoneExpPowerUp
    /// replaces it with _equipBase, so later refreshes show the upgraded values.
    /// </summary>
    [System.NonSerialized]
    private static EquipmentMetaBase source;

    /// <summary>
    /// The upgraded equipment, found by _equipmentID in Init. It gives the target level, exp ratio,
    /// star count and skill levels that the animations head towards.
    /// </summary>
    private EquipmentMetaBase _equipBase;

    /// <summary>
    /// Level currently shown by the experience animation. Zero also marks the experience phase as
    /// finished, so the bar only animates while this holds a non-zero level.
    /// </summary>
    private int _sourceEquipLevel;

    /// <summary>
    /// Fill fraction currently drawn on the bar, normally from 0 up to 1 within the shown level.
    /// </summary>
    private float _sourceExpBarRatio;

    /// <summary>
    /// Zero means no pause. After a level-up it starts at one frame's deltaTime and grows each
    /// frame until it passes skillFrameSlideTime, then drops back to zero.
    /// </summary>
    private float _levelUpPauseTime;

    private BackButton _backButton;

    private GeneralLongFunctionButton _functionButton;

    private EquipmentTitle _equipmentTitle;

    private BaseStaticPanel _equipSpecificDataPanel;

    private BaseStaticPanel _equipGeneralDataPanel;

    private ExpProgressBar _expProgressBar;

    /// <summary>
    /// Skill frames created by Init, at most two. Only skills with a non-empty summary get a frame.
    /// </summary>
    private System.Collections.Generic.List<UnityEngine.Transform> _skillFrame;

    private float _levelUpNoSkipCD;

    private EquipmentStarText _starText;

    /// <summary>
    /// Star row index in the specific data panel that the star text replaces. -1 means none has
    /// been picked yet.
    /// </summary>
    private int _starFrom;

    private int _starRow;

    /// <summary>
    /// Animation phase values held in _animateState. NONE covers the experience phase. PLAY covers
    /// the star animation. WAITING flashes queued skill levels. OVER means the queue is done,
    /// though a running flash still finishes.
    /// </summary>
    private const int STAR_POWER_UP_NONE = 0;

    private const int STAR_POWER_UP_PLAY = 1;

    private const int STAR_POWER_UP_WAITING = 2;

    private const int STAR_POWER_UP_OVER = 3;

    private int _animateState;

    /// <summary>
    /// Two parallel queues, kept the same length: entry k pairs a skill frame index with one level
    /// it gained. Update takes entries from the front and removes both together.
    /// </summary>
    private System.Collections.Generic.List<int> _animatePropIndices;

    private System.Collections.Generic.List<int> _animatePropLevels;

    /// <summary>
    /// Starts at propAnimateStartTime rather than 0, so the first queued level flashes after 1.3 -
    /// 0.5 = 0.8 seconds and later ones every 1.3 seconds.
    /// </summary>
    private float _animatePropTimer;

    /// <summary>
    /// Bright pip of the skill level now flashing. Its material shader and scale are changed for
    /// the flash and put back afterwards.
    /// </summary>
    private UnityEngine.Transform _animatePropColorTrans;

    /// <summary>
    /// Counts down from propColorFlashTime. The first half fades the emission in, the second half
    /// fades it out.
    /// </summary>
    private float _animatePropColorTimer;

    [System.NonSerialized]
    private static float propFlashTimeGap = 1.3f;

    [System.NonSerialized]
    private static float propAnimateStartTime = 0.5f;

    [System.NonSerialized]
    private static float propColorFlashTime = 0.9f;

    /// <summary>
    /// Delay before Update runs the animation step. Each phase change sets it to animateGap, so the
    /// next phase starts one short gap later.
    /// </summary>
    private float _animateGapTimer;

    [System.NonSerialized]
    private static float animateGap = 0.1f;

    /// <summary>
    /// Emission colours used in the flash: it goes from phase1 to phase2 in the first half, then
    /// from phase2 to phase3.
    /// </summary>
    [System.NonSerialized]
    private static Color phase1Color = new Color(0.392f, 0.392f, 0.392f, 0f);

    [System.NonSerialized]
    private static Color phase2Color = new Color(0.7f, 0.7f, 0.7f, 1f);

    [System.NonSerialized]
    private static Color phase3Color = new Color(0.392f, 0.392f, 0.392f, 0.392f);

    private UnityEngine.GameObject _animatePropParticle;

    /// <summary>
    /// Scale applied to a skill frame's ElementMark when the skill is elemental.
    /// </summary>
    [System.NonSerialized]
    private static float starRowZoom = 0.9f;

    /// <summary>
    /// Text id shown on the ElementMark of elemental skills.
    /// </summary>
    [System.NonSerialized]
    private static int custumeStarTitleTextID = 10927;

    public MonoEquipmentPowerUpResultPageManager()
    {
    }

    /// <summary>
    /// Resets every piece of animation state. Init and Update rely on these start values, for
    /// example _starRow of -1 and the prop timer starting at propAnimateStartTime.
    /// </summary>
    public virtual void Awake()
    {
        // The back button is made here, not in Init, so it exists even when Init returns early
        // because no equipment is found.
        UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as UnityEngine.GameObject;
        this._backButton = new BackButton(gameObject.transform, new ButtonCallback(this.BackCallBack));
        this._sourceEquipLevel = 0;
        this._sourceExpBarRatio = 0;
        this._levelUpPauseTime = 0;
        this._levelUpNoSkipCD = levelUpNoSkipCD;
        this._skillFrame = new System.Collections.Generic.List<UnityEngine.Transform>();
        this._starRow = -1;
        this._animateState = STAR_POWER_UP_NONE;
        this._animatePropIndices = new System.Collections.Generic.List<int>();
        this._animatePropLevels = new System.Collections.Generic.List<int>();
        this._animatePropTimer = propAnimateStartTime;
    }

    /// <summary>
    /// Builds the whole page from source, the pre-upgrade values, and looks up the upgraded
    /// equipment. It then decides whether the experience animation is needed. exp_add_ratio is not
    /// read here. An equipID of 0 keeps the id from a previous call.
    /// </summary>
    public virtual void Init(int equipID, float exp_add_ratio, int scanior)
    {
        int i;
        i = default(int);
        int j;
        j = default(int);

        if (equipID != 0)
        {
            this._equipmentID = equipID;
        }
        this._scanior = scanior;
        this._equipBase = EquipmentGeneralLogic.FindById(this._equipmentID);
        // Nothing is built when the id matches no equipment. Only the back button exists then.
        if (RuntimeServices.EqualityOperator(this._equipBase, null))
        {
            return;
        }
        this._equipmentTitle = new EquipmentTitle(EquipmentGeneralLogic.FindById(this._equipmentID));
        // The title is placed 460 units right and 5 units down from the back button. The data
        // panels and skill frames take their y position from the title.
        this._equipmentTitle.GetTransform().position = this._backButton.GetButtonTransform().position;
        this._equipmentTitle.GetTransform().position = this._equipmentTitle.GetTransform().position + new UnityEngine.Vector3(460f, -5f, 0f);
        UnityEngine.Transform dataPanelItem = null;
        int equipmentType = this._equipBase.GetTypeId();
        // Only weapons and costumes get a specific data panel here. Other passive-type equipment
        // gets one in InitStarText, and material equipment gets none. Any other type throws.
        if (equipmentType == EquipmentGeneralLogicData.WeaponKindId)
        {
            // Weapons fill three rows with effect texts 1 to 3. RefreshEquipDynData later rewrites
            // rows 0 to 2 in the same order.
            this._equipSpecificDataPanel = new BaseStaticPanel(BaseStaticPanel.VIEW_4_EQUIPMENT_RESULT, 4);
            dataPanelItem = this._equipSpecificDataPanel.NextLine();
            CommonMenuUIData.SetTextWithFont(dataPanelItem, source.GetEffectText(1), CommonMenuUIData.ColorGrayMedium, true);
            dataPanelItem = this._equipSpecificDataPanel.NextLine();
            CommonMenuUIData.SetTextWithFont(dataPanelItem, source.GetEffectText(2), CommonMenuUIData.ColorGrayMedium, true);
            dataPanelItem = this._equipSpecificDataPanel.NextLine();
            CommonMenuUIData.SetTextWithFont(dataPanelItem, source.GetEffectText(3), CommonMenuUIData.ColorGrayMedium, true);
        }
        else if (equipmentType == EquipmentGeneralLogicData.CostumeKindId)
        {
            this._equipSpecificDataPanel = new BaseStaticPanel(BaseStaticPanel.VIEW_4_EQUIPMENT_RESULT, 4);
            dataPanelItem = this._equipSpecificDataPanel.NextLine();
            CommonMenuUIData.SetTextWithFont(dataPanelItem, LocalizationGeneralLogicData.GetText(COSTUME_STAR_TITLE_TEXT_ID), CommonMenuUIData.ColorGrayMedium, true);
            dataPanelItem = this._equipSpecificDataPanel.NextLine();
            // Row 1 holds the costume HP bonus. InitStarText and RefreshEquipDynData use this same
            // row for the costume star value.
            CommonMenuUIData.SetTextWithFont(dataPanelItem, LocalizationGeneralLogicData.GetText(ADD_HP_TEXT_ID) + " " + source.GetCostumeBonus(), CommonMenuUIData.ColorGrayMedium, true);
        }
        else if (!(equipmentType == EquipmentGeneralLogicData.PossiveKindId) && !(equipmentType == EquipmentGeneralLogicData.MaterialKindId))
        {
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        UnityEngine.Transform skillFrameTrans;
        string skillDesp;
        BaseFigure image;
        UnityEngine.Vector3 position;
        if (this._equipSpecificDataPanel != null)
        {
            // Places the panel's centre at half the screen width minus ItemHeight minus half an
            // item width, 38 units below the title, at depth 150.
            int specificX = GlobalVars.GetScreenWidthForAspect() / 2 - EquipmentPageConstants.ItemHeight - this._equipSpecificDataPanel.GetItemHalfWidth();
            position = this._equipSpecificDataPanel.GetTransform().position;
            position.x = specificX;
            this._equipSpecificDataPanel.GetTransform().position = position;
            float specificY = this._equipmentTitle.GetTransform().position.y - 38;
            position = this._equipSpecificDataPanel.GetTransform().position;
            position.y = specificY;
            this._equipSpecificDataPanel.GetTransform().position = position;
            position = this._equipSpecificDataPanel.GetTransform().position;
            position.z = 150;
            this._equipSpecificDataPanel.GetTransform().position = position;
        }
        // General panel rows: 0 is the level line, then the exp bar, then row 2 for exp still
        // needed. Row 3, the star line, exists only if the upgraded equipment has stars.
        // InitStarText hands label 3 to the star text.
        this._equipGeneralDataPanel = new BaseStaticPanel(BaseStaticPanel.VIEW_4_EQUIPMENT_GENERAL, 4);
        dataPanelItem = this._equipGeneralDataPanel.NextLine();
        CommonMenuUIData.SetTextWithFont(dataPanelItem, LocalizationGeneralLogicData.GetText(CURRENT_LV_TEXT_ID) + source.GetEffectiveLevel() + " " +
            LocalizationGeneralLogicData.GetText(MAX_LV_TEXT_ID) + source.GetMaxLevel(), CommonMenuUIData.ColorGrayMedium, true);
        this._expProgressBar = this._equipGeneralDataPanel.GetExpProgressBar();
        this._expProgressBar.SetBarValue(source.GetExpRatio());
        this._expProgressBar.SetPreview(0);
        dataPanelItem = this._equipGeneralDataPanel.NextLine();
        CommonMenuUIData.SetTextWithFont(dataPanelItem,
            LocalizationGeneralLogicData.GetText(NEXT_EXP_TEXT_ID) + " " + source.GetExpStillNeeded(), CommonMenuUIData.ColorGrayMedium, true);
        if (this._equipBase.GetStar() > 0)
        {
            dataPanelItem = this._equipGeneralDataPanel.NextLine();
            dataPanelItem.parent.name = "StarPanelItem";
            // The star line uses the upgraded equipment's star check to decide whether it exists.
            // Its text shows the pre-upgrade star count, coloured orange only if that count is
            // above zero.
            CommonMenuUIData.SetTextWithFont(dataPanelItem, LocalizationGeneralLogicData.GetText(STAR_LEVEL_TEXT_ID) + " +" + source.GetStar(),
                source.GetStar() <= 0 ? CommonMenuUIData.ColorGrayMedium : CommonMenuUIData.ColorOrange, true);
        }
        int generalX = GlobalVars.GetScreenWidthForAspect() / 2 - EquipmentPageConstants.ContentWidth - this._equipGeneralDataPanel.GetItemHalfWidth();
        position = this._equipGeneralDataPanel.GetTransform().position;
        position.x = generalX;
        this._equipGeneralDataPanel.GetTransform().position = position;
        float generalY = this._equipmentTitle.GetTransform().position.y - 38;
        position = this._equipGeneralDataPanel.GetTransform().position;
        position.y = generalY;
        this._equipGeneralDataPanel.GetTransform().position = position;
        position = this._equipGeneralDataPanel.GetTransform().position;
        position.z = 150;
        this._equipGeneralDataPanel.GetTransform().position = position;
        // When force is false, this only creates star text if the pre-upgrade equipment already
        // had stars. DoneExpPowerUp creates it later with force when stars were gained from zero.
        this.InitStarText(false);
        j = source.GetSkillCount();
        i = 0;
        // At most two skill frames are built. A skill with an empty summary is skipped, so frame
        // indices and skill indices can differ.
        while (i < j && i < 2)
        {
            string skillFrameItem = source.GetSkillSummary(i);
            if (!string.IsNullOrEmpty(skillFrameItem))
            {
                skillFrameTrans = (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/SkillFrameV2")) as UnityEngine.GameObject).transform;
                CommonMenuUIData.SetTextWithFont(skillFrameTrans.Find("TitleText"), skillFrameItem, CommonMenuUIData.ColorOrange, true);
                skillDesp = null;
                // A skill the snapshot already has shows its coloured description and filled pips.
                // Otherwise it shows the plain description. If the upgraded equipment unlocks that
                // skill, the pips are set at level 0 so the flash animation can fill them in.
                if (source.GetSkillLevel(i) > 0)
                {
                    skillDesp = source.GetColoredSkillDescription(i, source.GetSkillLevel(i), CommonMenuUIData.ColorGrayMedium, CommonMenuUIData.ColorSkyBlue);
                    CommonMenuUIData.SetText(skillFrameTrans.Find("DespText"), skillDesp);
                    MonoEquipmentDetailPageManager.SetupSkillFramePropLevels(skillFrameTrans, source.GetSkillLevel(i), source.GetSkillBonus(i));
                }
                else
                {
                    skillDesp = source.GetSkillDescription(i);
                    CommonMenuUIData.SetTextWithFont(skillFrameTrans.Find("DespText"), skillDesp, CommonMenuUIData.ColorGrayMedium, true);
                    if (this._equipBase.GetSkillLevel(i) > 0)
                    {
                        MonoEquipmentDetailPageManager.SetupSkillFramePropLevels(skillFrameTrans, 0, source.GetSkillBonus(i));
                    }
                }
                if (source.IsElementalSkill(i) == 1)
                {
                    skillFrameTrans.Find("ElementMark").localScale = UnityEngine.Vector3.one * starRowZoom;
                    CommonMenuUIData.SetTextById(skillFrameTrans.Find("ElementMark/ElementText"), custumeStarTitleTextID, CommonMenuUIData.ColorWhite, true);
                }
                int frameX = GlobalVars.GetScreenWidthForAspect() / 2 - EquipmentPageConstants.RightColumnX;
                position = skillFrameTrans.position;
                position.x = frameX;
                skillFrameTrans.position = position;
                // Frames stack downward from the title. Each later skill index moves down by
                // LeftColumnX.
                float frameY = this._equipmentTitle.GetTransform().position.y - EquipmentPageConstants.ContentHeight - i * EquipmentPageConstants.LeftColumnX;
                position = skillFrameTrans.position;
                position.y = frameY;
                skillFrameTrans.position = position;
                position = skillFrameTrans.position;
                position.z = 150;
                skillFrameTrans.position = position;
                // Frames, the figure and the cost text are parented to this object, so destroying
                // the game object in Destroy removes them too.
                skillFrameTrans.parent = this.transform;
                this._skillFrame.Add(skillFrameTrans);
            }
            i++;
        }
        // The figure path uses the tertiary stat padded with zeros on the left to three digits.
        // For example, 7 becomes "007" and 42 becomes "042". Longer numbers are left as they are.
        string url = string.Empty + source.GetTertiaryStat();
        while (url.Length < 3)
        {
            url = "0" + url;
        }
        image = new BaseFigure("MenusV2/Equipment/AllEquipmentFigures/" + url);
        // Puts the figure midway between the left screen edge and the general panel. With a width
        // of 1136 and a panel x of -100, it lands at (-568 + -100) / 2 = -334.
        float imageX = (-GlobalVars.GetScreenWidthForAspect() / 2 + this._equipGeneralDataPanel.GetTransform().position.x) / 2;
        position = image.GetTransform().position;
        position.x = imageX;
        image.GetTransform().position = position;
        position = image.GetTransform().position;
        position.y = -30;
        image.GetTransform().position = position;
        position = image.GetTransform().position;
        position.z = 150;
        image.GetTransform().position = position;
        image.GetTransform().parent = this.transform;
        UnityEngine.Transform costText = (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSmallText")) as UnityEngine.GameObject).transform;
        // RefreshEquipDynData finds this label by the name "CostText", so the name must not
        // change.
        costText.name = "CostText";
        costText.position = this._equipGeneralDataPanel.GetTransform().position - new UnityEngine.Vector3(150f, 20f, 0f);
        CommonMenuUIData.SetTextWithFont(costText, LocalizationGeneralLogicData.GetText(COST_TEXT_ID) + " " + source.GetPrimaryStat(), CommonMenuUIData.ColorGrayMedium, true);
        costText.parent = this.transform;
        UnityEngine.Transform functionButton = (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralLongFunctionButton")) as UnityEngine.GameObject).transform;
        functionButton.name = "FunctionButton";
        // The function button is centred under the figure at y -255.
        float buttonX = image.GetTransform().position.x;
        position = functionButton.position;
        position.x = buttonX;
        functionButton.position = position;
        position = functionButton.position;
        position.y = -255;
        functionButton.position = position;
        position = functionButton.position;
        position.z = 150;
        functionButton.position = position;
        functionButton.tag = "GeneralLongFunctionButton";
        this._functionButton = new GeneralLongFunctionButton(functionButton, new ButtonCallback(this.FuncCallBack));
        int scaniorState = this._scanior;
        if (scaniorState == FROM_POWER_UP_ANI_TO_POWER_UP_RESULT)
        {
            CommonMenuUIData.SetTextById(functionButton.Find("ButtonText"), CONTINUE_POWER_UP_TEXT_ID, CommonMenuUIData.ColorWhite, true);
        }
        // Seeds the experience animation at the pre-upgrade level and fill. Update then advances
        // both towards the upgraded equipment's values.
        this._sourceEquipLevel = source.GetEffectiveLevel();
        this._sourceExpBarRatio = source.GetExpRatio();
        j = this._skillFrame.Count;
        i = 0;
        // Queues one entry for each level a skill gained. For example, a snapshot level of 1 and
        // an upgraded level of 3 queue (i,2) then (i,3). No levels gained queues nothing.
        while (i < j && i < 2)
        {
            int sourceSkillFrameLevel = source.GetSkillLevel(i);
            int skillFrameLevel = this._equipBase.GetSkillLevel(i);
            int index3 = 1;
            while (index3 <= skillFrameLevel - sourceSkillFrameLevel)
            {
                this._animatePropIndices.Add(i);
                this._animatePropLevels.Add(sourceSkillFrameLevel + index3);
                index3++;
            }
            i++;
        }
        // Skips the bar animation when there is nothing to fill. That is the case at the same
        // level with the stored fill already past the target, or when the snapshot is already at
        // max level.
        if (this._sourceEquipLevel == this._equipBase.GetEffectiveLevel() && this._sourceExpBarRatio > this._equipBase.GetExpRatio() || this._sourceEquipLevel == this._equipBase.GetMaxLevel())
        {
            this.DoneExpPowerUp();
        }
    }

    /// <summary>
    /// Ends the experience phase. It starts the star animation if stars were gained, or goes
    /// straight to the skill-level flashes. It then switches source to the upgraded equipment and
    /// redraws the labels from it.
    /// </summary>
    private void DoneExpPowerUp()
    {
        if (this._equipBase.GetStar() > source.GetStar())
        {
            // Star text may not exist yet when the snapshot had no stars, so it is built with
            // force.
            if (this._starText == null)
            {
                this.InitStarText(true);
            }
            this._starText.StartAnimation();
            this._animateState = STAR_POWER_UP_PLAY;
        }
        else
        {
            this.DonePropPowerUp();
        }
        // Setting the level to zero stops the bar logic in Update and sends later taps to the star
        // and skill phases.
        this._sourceEquipLevel = 0;
        MonoEquipmentPowerUpResultPageManager.source = this._equipBase;
        this.RefreshEquipDynData();
        this._animateGapTimer = animateGap;
    }

    /// <summary>
    /// Moves to the skill-level flash phase after a short gap.
    /// </summary>
    private void DonePropPowerUp()
    {
        this._animateState = STAR_POWER_UP_WAITING;
        this._animateGapTimer = animateGap;
    }
    private void AnimateOver()
    {
        this._animateState = STAR_POWER_UP_OVER;
    }

    /// <summary>
    /// Skips the rest of the flashes. It empties both queues and writes every unlocked skill's
    /// final description and pips from the upgraded equipment.
    /// </summary>
    private void RefreshSkillFrame()
    {
        this._animatePropLevels.Clear();
        this._animatePropIndices.Clear();
        for (int i = 0; i < this._skillFrame.Count && i < 2; i++)
        {
            if (this._equipBase.GetSkillLevel(i) > 0)
            {
                UnityEngine.Transform trans = this._skillFrame[i];
                string skillName = source.GetColoredSkillDescription(i, this._equipBase.GetSkillLevel(i), CommonMenuUIData.ColorGrayMedium, CommonMenuUIData.ColorSkyBlue);
                CommonMenuUIData.SetTextWithFont(trans.Find("TitleText"), this._equipBase.GetSkillSummary(i), CommonMenuUIData.ColorOrange, true);
                CommonMenuUIData.SetText(trans.Find("DespText"), skillName);
                MonoEquipmentDetailPageManager.SetupSkillFramePropLevels(trans, this._equipBase.GetSkillLevel(i), this._equipBase.GetSkillBonus(i));
            }
        }
        // Puts back the plain shader on a pip left in the middle of a flash.
        if ((bool)(UnityEngine.Object)this._animatePropColorTrans)
        {
            this._animatePropColorTrans.renderer.material.shader = UnityEngine.Shader.Find("Unlit/Transparent");
        }

    }
    /// <summary>
    /// Releases the helper objects this page made, then destroys the game object. Children parented
    /// in Init go with it.
    /// </summary>
    public virtual void Destroy()
    {
        this._backButton.DestroyButton();
        if (this._functionButton != null)
        {
            this._functionButton.DestroyTransform();
        }

        if (this._equipmentTitle != null)
        {
            this._equipmentTitle.DestroyView();
        }

        if (this._equipSpecificDataPanel != null)
        {
            this._equipSpecificDataPanel.Destroy();
        }

        if (this._equipGeneralDataPanel != null)
        {
            this._equipGeneralDataPanel.Destroy();
        }

        UnityEngine.Object.Destroy((UnityEngine.Object)this.gameObject);
    }
    /// <summary>
    /// Closes this page and opens the power-up page for the same equipment uid. It reuses an
    /// existing EquipmentPowerUpPageManager object if one is found by name, or creates one.
    /// </summary>
    public virtual void FuncCallBack()
    {
        this.Destroy();
        if ((UnityEngine.Object)UnityEngine.GameObject.Find("EquipmentPowerUpPageManager") == (UnityEngine.Object)null)
        {
            UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentPowerUpPageManager")).name = "EquipmentPowerUpPageManager";
        }

        ((MonoEquipmentPowerUpPageManager)UnityEngine.GameObject.Find("EquipmentPowerUpPageManager").GetComponent(typeof(MonoEquipmentPowerUpPageManager))).Init(this._equipBase.GetUid(), MonoEquipmentPowerUpPageManager.FROM_BOX_TO_POWER_UP);
    }
    /// <summary>
    /// Valid only when the page was opened with FROM_POWER_UP_ANI_TO_POWER_UP_RESULT. Any other
    /// mode throws before anything is destroyed. The box page is only created and initialised when
    /// no object with that name exists.
    /// </summary>
    public virtual void BackCallBack()
    {
        int num = this._scanior;
        if (num != FROM_POWER_UP_ANI_TO_POWER_UP_RESULT)
        {
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        this.Destroy();
        num = this._scanior;
        if (num == FROM_POWER_UP_ANI_TO_POWER_UP_RESULT)
        {
            if ((UnityEngine.Object)UnityEngine.GameObject.Find("EquipmentBoxPageManager") == (UnityEngine.Object)null)
            {
                UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentBoxPageManager")).name = "EquipmentBoxPageManager";
                ((MonoEquipmentBoxPageManager)UnityEngine.GameObject.Find("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager))).Init(MonoEquipmentBoxPageManager.SELECT_EQUIP_TO_POWER_UP);
            }
            return;
        }
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
    /// <summary>
    /// Stores the pre-upgrade snapshot that Init and the refresh methods read. It must be called
    /// before Init.
    /// </summary>
    public static void SetSourceEquipment(EquipmentMetaBase source)
    {
        MonoEquipmentPowerUpResultPageManager.source = source;
    }
    /// <summary>
    /// Builds the star text on the specific data panel row that carries the star-boosted value. It
    /// is configured to count from the snapshot's stars up to the upgraded stars. When force is
    /// false, nothing is built unless the snapshot already had stars.
    /// </summary>
    public virtual void InitStarText(bool force)
    {
        int equipmentType = this._equipBase.GetTypeId();
        if (equipmentType == EquipmentGeneralLogicData.WeaponKindId)
        {
            if (force || source.GetStar() > 0)
            {
                int num;
                num = default(int);
                // The weapon's prop character picks the row: "damage" uses row 0 with the damage
                // value, and "ammo" uses row 1 with the ammo value. Any other character throws.
                string pattern = WeaponGeneralLogicV2.GetWeaponPropCharacter(source.GetGroupId());
                if (pattern == "damage")
                {
                    this._starRow = 0;
                    num = this._equipBase.GetDamage();
                }
                else
                {
                    if (!(pattern == "ammo"))
                    {
                        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
                    }
                    this._starRow = 1;
                    num = this._equipBase.GetWeaponAmmo();
                }
                // The star text takes over the row label. SetupFromContent gives it the star
                // addition for the snapshot's star count, and Configure sets the range from old to
                // new stars. It also gets the max-reward skill name and the general panel's star
                // line, label 3.
                this._starText = new EquipmentStarText(this._equipSpecificDataPanel.GetItemLabel(this._starRow), source.GetStar());
                this._starText.SetupFromContent(this._equipSpecificDataPanel.GetItemLabel(this._starRow), WeaponGeneralLogicV2.GetWeaponStarAddition(source.GetGroupId(), source.GetStar()));
                this._starText.Configure(source.GetStar(), this._equipBase.GetStar(), num, WeaponGeneralLogicV2.getStarMaxRewardSkillName(this._equipBase.GetGroupId()), false, this._equipGeneralDataPanel.GetItemLabel(3));
            }
        }
        else if (equipmentType == EquipmentGeneralLogicData.CostumeKindId)
        {
            if (force || source.GetStar() > 0)
            {
                this._starRow = 1;
                this._starText = new EquipmentStarText(this._equipSpecificDataPanel.GetItemLabel(this._starRow), source.GetStar());
                this._starText.SetupFromContent(this._equipSpecificDataPanel.GetItemLabel(this._starRow), CostumeGeneralLogicV2.GetCostumeStarAddition(source.GetGroupId(), source.GetStar()));
                this._starText.Configure(source.GetStar(), this._equipBase.GetStar(), this._equipBase.GetCostumeBonus(), CostumeGeneralLogicV2.getCostumeStarMaxRewardSkillName(this._equipBase.GetGroupId()), false, this._equipGeneralDataPanel.GetItemLabel(3));
            }
        }
        else if (equipmentType == EquipmentGeneralLogicData.PossiveKindId)
        {
            // Passive-type equipment has no specific panel from Init, so one is built and placed
            // here with the same layout rule. Row 1 is left empty for the star text.
            if (force || source.GetStar() > 0)
            {
                float calStarValue3 = PossiveGeneralLogicV2.GetPossiveStarAddition(source.GetGroupId(), source.GetStar());
                this._equipSpecificDataPanel = new BaseStaticPanel(BaseStaticPanel.VIEW_4_EQUIPMENT_RESULT, 4);
                UnityEngine.Transform trans = this._equipSpecificDataPanel.NextLine();
                CommonMenuUIData.SetTextWithFont(trans, LocalizationGeneralLogicData.GetText(SKILL_STAR_TITLE_TEXT_ID), CommonMenuUIData.ColorGrayMedium, true);
                trans = this._equipSpecificDataPanel.NextLine();
                CommonMenuUIData.SetTextWithFont(trans, string.Empty, CommonMenuUIData.ColorGrayMedium, true);
                int num7 = GlobalVars.GetScreenWidthForAspect() / 2 - EquipmentPageConstants.ItemHeight - this._equipSpecificDataPanel.GetItemHalfWidth();
                UnityEngine.Vector3 position = this._equipSpecificDataPanel.GetTransform().position;
                position.x = num7;
                this._equipSpecificDataPanel.GetTransform().position = position;
                float num12 = this._equipmentTitle.GetTransform().position.y - 38;
                position = this._equipSpecificDataPanel.GetTransform().position;
                position.y = num12;
                this._equipSpecificDataPanel.GetTransform().position = position;
                position = this._equipSpecificDataPanel.GetTransform().position;
                position.z = 150;
                this._equipSpecificDataPanel.GetTransform().position = position;
                this._starText = new EquipmentStarText(this._equipSpecificDataPanel.GetItemLabel(1), source.GetStar());
                // This branch sets labels directly and passes true to Configure, where the weapon
                // and costume branches pass false.
                this._starText.SetLabels(this._equipSpecificDataPanel.GetItemLabel(1), LocalizationGeneralLogicData.GetText(HPREGEN_TEXT_ID), string.Empty, calStarValue3);
                this._starText.Configure(source.GetStar(), this._equipBase.GetStar(), calStarValue3, PossiveGeneralLogicV2.getStarMaxRewardSkillName(this._equipBase.GetGroupId()), true, this._equipGeneralDataPanel.GetItemLabel(3));
            }
        }
        else if (equipmentType != EquipmentGeneralLogicData.MaterialKindId)
        {
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }
    /// <summary>
    /// True only while star text exists and is still animating.
    /// </summary>
    public virtual bool HasStarPowerUp()
    {
        bool flag = !RuntimeServices.EqualityOperator(this._starText, null);
        if (flag)
        {
            flag = this._starText.IsAnimating();
        }
        return flag;
    }
    /// <summary>
    /// Rewrites every label from source. Before DoneExpPowerUp, source is the snapshot that Update
    /// steps through each level. After it, source is the upgraded equipment.
    /// </summary>
    public virtual void RefreshEquipDynData()
    {
        int equipmentType = this._equipBase.GetTypeId();
        if (equipmentType == EquipmentGeneralLogicData.WeaponKindId)
        {
            // The star row is drawn through the star text so its animated value stays in sync. The
            // other rows show the plain effect texts 1 to 3.
            for (int i = 0; i < 3; i++)
            {
                if (this._starRow == i)
                {
                    this._starText.SetPropValue(source.GetMainValue());
                }
                else
                {
                    CommonMenuUIData.SetTextWithFont(this._equipSpecificDataPanel.GetItemLabel(i), source.GetEffectText(i + 1), CommonMenuUIData.ColorGrayMedium, true);
                }
            }
        }
        else if (equipmentType == EquipmentGeneralLogicData.CostumeKindId)
        {
            if (this._starText != null)
            {
                this._starText.SetPropValue(source.GetMainValue());
            }
            else
            {
                CommonMenuUIData.SetTextWithFont(this._equipSpecificDataPanel.GetItemLabel(1), LocalizationGeneralLogicData.GetText(ADD_HP_TEXT_ID) + " " + source.GetCostumeBonus(),
                    CommonMenuUIData.ColorGrayMedium, true);
            }
        }
        else
        {
            if (!(equipmentType == EquipmentGeneralLogicData.PossiveKindId) && !(equipmentType == EquipmentGeneralLogicData.MaterialKindId))
            {
                throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
            }
        }
        // Rows 0 and 2 of the general panel match the layout built in Init.
        CommonMenuUIData.SetTextWithFont(this._equipGeneralDataPanel.GetItemLabel(0), LocalizationGeneralLogicData.GetText(CURRENT_LV_TEXT_ID) + source.GetEffectiveLevel() + " " +
            LocalizationGeneralLogicData.GetText(MAX_LV_TEXT_ID) + source.GetMaxLevel(), CommonMenuUIData.ColorGrayMedium, true);
        CommonMenuUIData.SetTextWithFont(this.transform.Find("CostText"), LocalizationGeneralLogicData.GetText(COST_TEXT_ID) + " " + source.GetPrimaryStat(), CommonMenuUIData.ColorGrayMedium, true);
        CommonMenuUIData.SetTextWithFont(this._equipGeneralDataPanel.GetItemLabel(2), LocalizationGeneralLogicData.GetText(NEXT_EXP_TEXT_ID) + " " + source.GetExpStillNeeded(), CommonMenuUIData.ColorGrayMedium, true);
        this._expProgressBar.SetBarValue(source.GetExpRatio());
        this._expProgressBar.SetPreview(0);
        // Skill frames are only redrawn during the experience phase. Once the star or flash phase
        // begins, the flash queue and RefreshSkillFrame control their text.
        if (this._animateState == STAR_POWER_UP_NONE)
        {
            int index = 0;
            while (index < this._skillFrame.Count && index < 2)
            {
                UnityEngine.Transform trans = this._skillFrame[index];
                CommonMenuUIData.SetTextWithFont(trans.Find("TitleText"), source.GetSkillSummary(index), CommonMenuUIData.ColorOrange, true);
                string treeViewName = null;
                if (source.GetSkillLevel(index) > 0)
                {
                    treeViewName = source.GetColoredSkillDescription(index, source.GetSkillLevel(index), CommonMenuUIData.ColorGrayMedium, CommonMenuUIData.ColorSkyBlue);
                    CommonMenuUIData.SetText(trans.Find("DespText"), treeViewName);
                    MonoEquipmentDetailPageManager.SetupSkillFramePropLevels(trans, source.GetSkillLevel(index), source.GetSkillBonus(index));
                }
                else
                {
                    treeViewName = source.GetSkillDescription(index);
                    CommonMenuUIData.SetTextWithFont(trans.Find("DespText"), treeViewName, CommonMenuUIData.ColorGrayMedium, true);
                }
                index++;
            }
        }
    }
    public virtual void Start()
    {
    }
    /// <summary>
    /// Each frame: button input, tap skipping, the level-up pause, and, once the gap timer runs
    /// out, the bar, star and skill-flash phases.
    /// </summary>
    public virtual void Update()
    {
        // Input and animation are paused while a connection, error or exception dialog is open.
        if ((UnityEngine.Object)UnityEngine.GameObject.FindWithTag("ConnectionDialog") != (UnityEngine.Object)null || ((UnityEngine.Object)UnityEngine.GameObject.FindWithTag("ErrorDialog") != (UnityEngine.Object)null || (UnityEngine.Object)UnityEngine.GameObject.FindWithTag("ExceptionAlertDialog") != (UnityEngine.Object)null))
        {
            return;
        }
        ((SimpleRectButtonBase)this._backButton).ProcessInput();
        if(_functionButton != null)
            ((SimpleRectButtonBase)this._functionButton).ProcessInput();
        if (this._sourceEquipLevel != 0)
        {
            this._levelUpNoSkipCD -= UnityEngine.Time.deltaTime;
        }
        // A finished touch skips one phase. During the experience phase it works only after the
        // no-skip countdown. Next, it finishes a running star animation. In the flash phase it
        // jumps to the final skill levels.
        if (UnityEngine.Input.touchCount != 0 && UnityEngine.Input.GetTouch(UnityEngine.Input.touchCount - 1).phase == UnityEngine.TouchPhase.Ended)
        {
            if (this._sourceEquipLevel != 0)
            {
                if (this._levelUpNoSkipCD <= 0)
                {
                    this.DoneExpPowerUp();
                }
            }
            else
            {
                if (this._starText != null && this._starText.IsAnimating())
                {
                    this._starText.FinishAnimation();
                    this.DonePropPowerUp();
                }
                else if (this._animateState == STAR_POWER_UP_WAITING)
                {
                    this.RefreshSkillFrame();
                    this.AnimateOver();
                }
            }
        }
        // When the pause passes skillFrameSlideTime (0.35 seconds) it resets to zero, which lets
        // the bar continue.
        if (this._levelUpPauseTime != 0)
        {
            this._levelUpPauseTime += UnityEngine.Time.deltaTime;
            if (this._levelUpPauseTime > skillFrameSlideTime)
            {
                this._levelUpPauseTime = 0;
            }
        }
        if (this._animateGapTimer <= 0)
        {
            if (this._sourceEquipLevel != 0 && this._levelUpPauseTime == 0)
            {
                // Fill continues only while the shown level is below the target level, or the
                // shown level is the target level and the fill is below the target ratio.
                if (this._sourceEquipLevel < this._equipBase.GetEffectiveLevel() || this._sourceEquipLevel == this._equipBase.GetEffectiveLevel() && this._sourceExpBarRatio < this._equipBase.GetExpRatio())
                {
                    this._sourceExpBarRatio += UnityEngine.Time.deltaTime * expSpeed;
                    // Ends the phase once the fill passes the target on the final level, or when
                    // the shown level is the max level.
                    if (this._sourceEquipLevel == this._equipBase.GetEffectiveLevel() && this._sourceExpBarRatio > this._equipBase.GetExpRatio() || this._sourceEquipLevel == this._equipBase.GetMaxLevel())
                    {
                        this.DoneExpPowerUp();
                    }
                    else if (this._sourceExpBarRatio >= 1f)
                    {
                        // A full bar wraps to zero and raises the shown level by one, then starts
                        // the pause. SetExperience writes that level with 0 exp into the snapshot,
                        // so the refresh shows the intermediate level.
                        this._expProgressBar.SetBarValue(1f);
                        this._sourceExpBarRatio = 0;
                        this._sourceEquipLevel++;
                        this._levelUpPauseTime += UnityEngine.Time.deltaTime;
                        source.SetExperience(this._sourceEquipLevel, 0);
                        this.RefreshEquipDynData();
                    }
                    else
                    {
                        this._expProgressBar.SetBarValue(this._sourceExpBarRatio);
                    }
                }
            }
            if (this._starText != null)
            {
                this._starText.Tick();
            }
            // The star phase hands over to the flash phase once the star text reports it has
            // reached the max star.
            if (this._animateState == STAR_POWER_UP_PLAY && this._starText.IsMaxStar())
            {
                this.DonePropPowerUp();
            }
            else if (this._animateState == STAR_POWER_UP_WAITING)
            {
                this._animatePropTimer += UnityEngine.Time.deltaTime;
                if (this._animatePropTimer > propFlashTimeGap)
                {
                    this._animatePropTimer = 0;
                    // An empty queue ends the animation. Otherwise the front entry is shown and
                    // removed.
                    if (this._animatePropLevels.Count == 0)
                    {
                        this.AnimateOver();
                    }
                    else
                    {
                        int num2 = this._animatePropIndices[0];
                        int num3 = this._animatePropLevels[0];
                        string skillName = source.GetColoredSkillDescription(num2, num3, CommonMenuUIData.ColorGrayMedium, CommonMenuUIData.ColorSkyBlue);
                        CommonMenuUIData.SetText(this._skillFrame[num2].Find("DespText"), skillName);
                        MonoEquipmentDetailPageManager.SetupSkillFramePropLevels(this._skillFrame[num2], num3, source.GetSkillBonus(num2));
                        CommonMenuUIData.SetTextWithFont(this._skillFrame[num2].Find("TitleText"), source.GetSkillSummary(num2), CommonMenuUIData.ColorOrange, true);
                        // The pip to flash is the PropLevels child named bonus minus level plus
                        // one. For example, a bonus of 5 and a new level of 2 pick child "4".
                        this._animatePropColorTrans = this._skillFrame[num2].Find("PropLevels").Find(string.Empty + (source.GetSkillBonus(num2) - num3 + 1)).Find("EquipmentPropBright");
                        this._animatePropColorTimer = propColorFlashTime;
                        // The pip gets an emissive shader, starts at phase1Color, is moved
                        // slightly forward and shown at full scale. A particle effect is attached
                        // to it.
                        this._animatePropColorTrans.renderer.material.shader = UnityEngine.Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
                        this._animatePropColorTrans.renderer.material.SetColor("_Emission", phase1Color);
                        UnityEngine.Vector3 localPosition = this._animatePropColorTrans.localPosition;
                        localPosition.z = -0.01f;
                        this._animatePropColorTrans.localPosition = localPosition;
                        this._animatePropColorTrans.localScale = UnityEngine.Vector3.one;
                        this._animatePropParticle = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/PropFlashParticle") as UnityEngine.GameObject);
                        this._animatePropParticle.transform.parent = this._animatePropColorTrans;
                        this._animatePropParticle.transform.localPosition = UnityEngine.Vector3.zero;
                        this._animatePropIndices.RemoveAt(0);
                        this._animatePropLevels.RemoveAt(0);
                    }
                }
            }
            if (this._animateState == STAR_POWER_UP_WAITING || this._animateState == STAR_POWER_UP_OVER)
            {
                // The colour fades over propColorFlashTime, 0.9 seconds. At t = 0.9 the first lerp
                // factor is 2 * (1 - 1) = 0, and at t = 0.45 it reaches 1. The second lerp then
                // runs from 0 at t = 0.45 to 1 at t = 0.
                if (this._animatePropColorTimer > propColorFlashTime / 2)
                {
                    this._animatePropColorTimer -= UnityEngine.Time.deltaTime;
                    this._animatePropColorTrans.renderer.material.SetColor("_Emission", UnityEngine.Color.Lerp(phase1Color, phase2Color, 2f * (1 - this._animatePropColorTimer / propColorFlashTime)));
                }
                else if (this._animatePropColorTimer > 0)
                {
                    this._animatePropColorTimer -= UnityEngine.Time.deltaTime;
                    this._animatePropColorTrans.renderer.material.SetColor("_Emission", UnityEngine.Color.Lerp(phase2Color, phase3Color, 2f * (1 - this._animatePropColorTimer / propColorFlashTime) - 1));
                }
                else if ((bool)(UnityEngine.Object)this._animatePropColorTrans)
                {
                    this._animatePropColorTrans.renderer.material.shader = UnityEngine.Shader.Find("Unlit/Transparent");
                    this._animatePropColorTrans.localScale = UnityEngine.Vector3.zero;
                    if ((bool)(UnityEngine.Object)this._animatePropParticle.transform.Find("Lightbeams"))
                    {
                        this._animatePropParticle.transform.Find("Lightbeams").particleEmitter.emit = false;
                    }
                    if ((bool)(UnityEngine.Object)this._animatePropParticle.transform.Find("EclipseGlow"))
                    {
                        this._animatePropParticle.transform.Find("EclipseGlow").particleEmitter.emit = false;
                    }
                }
            }
        }
        else
        {
            // Animation steps wait until this gap timer reaches zero. Button input and tap
            // skipping above still run meanwhile.
            this._animateGapTimer -= UnityEngine.Time.deltaTime;
        }
    }
}
