/*
 * Builds and runs a full-screen detail page for one piece of equipment. Awake creates the back
 * button first. Then one of the Init overloads lays out the title, the stat panels, up to two
 * skill frames, the figure, the name and the cost. InitForScanior runs last and adds an action
 * button that depends on the entry point. That entry point is an int kept in _scanior, and it also
 * decides where FuncCallBack and BackCallBack go: each first tears the page down through Destroy,
 * then finds or instantiates another page by name or tag and calls its Init. SetLevel and
 * SetStoreScanior must be called beforehand when the return page needs level or store data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MonoEquipmentDetailPageManager : MonoBehaviour
{
	/// <summary>
	/// Text ids passed to LocalizationGeneralLogicData.GetText or CommonMenuUIData.SetTextById to
	/// fetch the labels this page shows.
	/// </summary>
	public static int CURRENT_LV_TEXT_ID = 10024;
	public static int MAX_LV_TEXT_ID = 10025;
	public static int COST_TEXT_ID = 10013;
	public static int NEXT_EXP_TEXT_ID = 10027;
	public static int ADD_HP_TEXT_ID = 10034;
	public static int STAR_LEVEL_TEXT_ID = 10632;
	public static int COSTUME_STAR_TITLE_TEXT_ID = 10636;
	public static int SKILL_STAR_TITLE_TEXT_ID = 10637;
	public static int HPREGEN_TEXT_ID = 12043;
	public static int POWER_UP_TEXT_ID = 10015;
	public static int EVO_UP_TEXT_ID = 10019;
	public static int PROTECT_TEXT_ID = 10397;
	public static int UNPROTECT_TEXT_ID = 10398;
	public static int EQUIP_TEXT_ID = 10045;
	public static int UNEQUIP_TEXT_ID = 10035;
	/// <summary>
	/// Entry-point codes stored in _scanior. Each one picks the function button in InitForScanior,
	/// the action in FuncCallBack and the return page in BackCallBack. BackCallBack has a branch
	/// for every value from 1 to 39.
	/// </summary>
	public static int FROM_BOX_ONLY_VIEW_DETAIL = 1;
	public static int FROM_SELECT_EQUIP_TO_POWER_UP = 2;
	public static int FROM_SELECT_EQUIP_TO_EVO_UP = 3;
	public static int FROM_MACHINE_LOW_LEVEL = 4;
	public static int FROM_MACHINE_MID_LEVEL = 5;
	public static int FROM_MACHINE_HIGH_LEVEL = 6;
	public static int FROM_SELECT_EQUIP_TO_SELL = 7;
	public static int FROM_SELECT_EQUIP_TO_EQUIP = 8;
	public static int FROM_HANDBOOK = 9;
	public static int FROM_SELECT_POWER_UP_MATERIAL = 10;
	public static int FROM_POWER_UP_VIEW_DETAIL = 11;
	public static int FROM_EVO_UP_VIEW_DETAIL = 12;
	public static int FROM_EDIT_TEAM_VIEW_DETAIL = 13;
	public static int FROM_FRIEND_EQUIPS_VIEW_DETAIL = 14;
	public static int FROM_COMMUNITY_EQUIPS_VIEW_DETAIL = 15;
	public static int FROM_FRIEND_SEARCH_EQUIPS_VIEW_DETAIL = 16;
	public static int FROM_NOTIFICATION_EQUIPS_VIEW_DETAIL = 17;
	public static int FROM_VIEW_FIGHT_EQUIPS_VIEW_DETAIL = 18;
	public static int FROM_LEVEL_END_EQUIPS_VIEW_DETAIL = 19;
	public static int FROM_VIEW_TASK_PAGE = 20;
	public static int FROM_VIEW_PVP_FRIEND_EQUIPS_VIEW_DETAIL = 21;
	public static int FROM_VIEW_PVP_COMMUNITY_EQUIPS_VIEW_DETAIL = 22;
	public static int FROM_MACHINE_VIP_LEVEL = 23;
	public static int FROM_VIP_DETAIL_PAGE = 24;
	public static int FROM_VIEW_COMMUNITY_RANK_BOX_PAGE_VIA_MAP = 25;
	public static int FROM_VIEW_COMMUNITY_RANK_BOX_PAGE_VIA_MY_COMMUNITY = 26;
	public static int FROM_LEVEL_BEGIN_DROPS_VIEW_DETAIL = 27;
	public static int FROM_LEVEL_END_DROPS_VIEW_DETAIL = 28;
	public static int FROM_WORLDBOSS_LEVEL_BEGIN = 29;
	public static int FROM_WORLDBOSS_RANK = 30;
	public static int FROM_WORLDOBSS_EXCHANGE = 31;
	public static int FROM_MAP_MINIGAME_RESULT = 32;
	public static int FROM_INSIDEWORLD_EXCHANGE = 33;
	public static int FROM_INSIDEWORLD_RANKREWARD = 34;
	public static int FROM_INSIDEWORLD_RANK = 35;
	public static int FROM_INSIDE_INFINITE_SELECT_EQUIP_TO_EQUIP = 36;
	public static int FROM_INSIDE_INFINITE_EDIT_TEAM_VIEW_DETAIL = 37;
	public static int FROM_INSIDE_INFINITE_EDIT_TEAM_VIEW_DETAIL_VIA_MAP = 38;
	public static int FROM_INSIDE_INFINITE_SELECT_EQUIP_TO_EQUIP_VIA_MAP = 39;
	/// <summary>
	/// Compared with the destroy count in Destroy to decide when to call
	/// Resources.UnloadUnusedAssets.
	/// </summary>
	public static int UNLOAD_RESOURCES_THRESHOLD = 8;
	/// <summary>
	/// Static, so it is shared by every page instance and counts Destroy calls across all of them
	/// since the last unload.
	/// </summary>
	private static int _destroyCount;
	/// <summary>
	/// Uniform scale given to a skill frame's ElementMark when the skill is elemental.
	/// </summary>
	private static float _elementMarkScale = 0.9f;
	/// <summary>
	/// Text id written into ElementMark/ElementText for elemental skills.
	/// </summary>
	private static int _elementTextId = 10927;
	public static int FROM_INSIDEWORLD_RANKREWARD_INDEX;
	/// <summary>
	/// Entry-point code from the FROM_ list, set by Init and read by InitForScanior, FuncCallBack
	/// and BackCallBack.
	/// </summary>
	private int _scanior;
	/// <summary>
	/// White foreground created only for unacquired handbook entries. It is not parented to this
	/// page, so Destroy removes it on its own.
	/// </summary>
	private GameObject _fg;
	private BackButton _backButton;
	private GeneralLongFunctionButton _functionButton;
	private EquipmentTitle _equipmentTitle;
	private BaseStaticPanel _equipSpecificDataPanel;
	private BaseStaticPanel _equipGeneralDataPanel;
	private EquipmentStarText _starText;
	/// <summary>
	/// Set only by InitForFriendItemDetail and handed to the friend detail page on the way back.
	/// Pages opened through plain Init pass null.
	/// </summary>
	private FriendItemV2 _friendBase;
	/// <summary>
	/// Level context from SetLevel, read only by BackCallBack for the level, fight, PvP and world
	/// boss return pages.
	/// </summary>
	private LevelMetaDataV2 _level;
	private int _levelMode;
	/// <summary>
	/// Store context from SetStoreScanior, read only when going back to the VIP detail page.
	/// </summary>
	private int _storeScanior;
	private int _selectedLevel;
	private bool _useStaminaSaved;
	/// <summary>
	/// The equipment on show. It can be null when Init got no item, and then no function button
	/// exists to read it.
	/// </summary>
	private EquipmentMetaBase _equipmentMeta;

	public virtual void Awake()
	{
		// Awake runs before any Init, so _backButton already exists when Init uses its position to
		// anchor the title.
		GameObject backButtonObject = (GameObject) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton"));
		// Pressing the back button calls BackCallBack, which picks the return page from _scanior.
		_backButton = new BackButton(backButtonObject.transform, new CompilerGenerated.ButtonCallback(BackCallBack));
		Vector3 position = backButtonObject.transform.position;
		// The back button is pushed to depth 99.5 so it sits in front of the content placed at
		// 150.
		position.z = 99.5f;
		backButtonObject.transform.position = position;
	}

	/// <summary>
	/// Turns ids into an item and hands it to the other overload. An owned uid wins over the meta
	/// id and level pair.
	/// </summary>
	public virtual void Init(int equipMID, int equipLevel, int equipUID, int scanior)
	{
		EquipmentMetaBase equipment = null;
		// A non-zero uid means an owned item; otherwise a meta id or level builds a display-only
		// item, and with all three zero nothing is shown.
		if (equipUID != 0) equipment = EquipmentGeneralLogic.FindById(equipUID);
		else if (equipMID != 0 || equipLevel != 0) equipment = new EquipmentMetaBase(equipMID, equipLevel);
		// The entry-point code is forwarded unchanged; all branching on it happens in the other
		// overload and in InitForScanior.
		Init(equipment, scanior);
	}

	/// <summary>
	/// Lays out every view in a fixed order. The title comes first because the panels and skill
	/// frames take their y from it. The general panel comes before the figure, and the figure
	/// before InitForScanior. Changing this order moves or breaks later placements.
	/// </summary>
	public virtual void Init(EquipmentMetaBase equipBase, int scanior)
	{
		// Both fields are stored before the null check, so the back button can still route by
		// _scanior on a page with no equipment.
		_scanior = scanior;
		_equipmentMeta = equipBase;
		// With no equipment the page keeps only its back button, and no function button is
		// created.
		if (equipBase == null) return;

		// Items shown from a machine are left marked; every other entry point clears the mark on
		// open.
		if (_scanior != FROM_MACHINE_LOW_LEVEL && _scanior != FROM_MACHINE_MID_LEVEL && _scanior != FROM_MACHINE_HIGH_LEVEL && _scanior != FROM_MACHINE_VIP_LEVEL) EquipmentGeneralLogic.UnmarkEquipment(equipBase);
		// The title's final position is the reference point for the y of both panels and every
		// skill frame below.
		_equipmentTitle = new EquipmentTitle(equipBase);
		_equipmentTitle.GetTransform().position = _backButton.GetButtonTransform().position;
		// The title starts on the back button and moves 460 right and 5 down; a back button at
		// (-500, 280) puts the title at (-40, 275).
		_equipmentTitle.GetTransform().position = _equipmentTitle.GetTransform().position + new Vector3(460f, -5f, 0f);

		// The specific panel depends on the equipment kind. Weapons and costumes always get one,
		// the Possive kind only with stars, and materials never. An unknown kind throws after the
		// title is already built.
		int kind = equipBase.GetTypeId();
		if (kind == EquipmentGeneralLogicData.WeaponKindId)
		{
			// A two-column panel sized for four lines. The weapon fills all four: its prop name,
			// then effect texts 1 to 3.
			_equipSpecificDataPanel = new BaseStaticPanel(BaseStaticPanel.TWO_COLUMN_PANEL, 4);
			// GetWeaponPropName indexes weaponPropPossives by the meta id, so the meta id must be
			// a valid index into that collection.
			CommonMenuUIData.SetTextWithFont(_equipSpecificDataPanel.NextLine(), GetWeaponPropName(equipBase.GetMetaId()), CommonMenuUIData.ColorOrange, true);
			CommonMenuUIData.SetTextWithFont(_equipSpecificDataPanel.NextLine(), equipBase.GetEffectText(1), CommonMenuUIData.ColorGrayMedium, true);
			CommonMenuUIData.SetTextWithFont(_equipSpecificDataPanel.NextLine(), equipBase.GetEffectText(2), CommonMenuUIData.ColorGrayMedium, true);
			CommonMenuUIData.SetTextWithFont(_equipSpecificDataPanel.NextLine(), equipBase.GetEffectText(3), CommonMenuUIData.ColorGrayMedium, true);
			// Stars only add an animated bonus beside one existing line. Without stars, _starText
			// stays null and Update skips its Tick.
			if (equipBase.GetStar() > 0)
			{
				int starLine;
				string propCharacter = WeaponGeneralLogicV2.GetWeaponPropCharacter(equipBase.GetGroupId());
				// Weapons with stars show their bonus on the damage line (1) or the ammo line (2);
				// any other prop character is treated as a broken state.
				if (propCharacter == "damage") starLine = 1;
				else if (propCharacter == "ammo") starLine = 2;
				else throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
				// The star text is first attached to the chosen label, then given the group's
				// bonus for this star count.
				_starText = new EquipmentStarText(_equipSpecificDataPanel.GetItemLabel(starLine), equipBase.GetStar());
				_starText.SetupFromContent(_equipSpecificDataPanel.GetItemLabel(starLine), WeaponGeneralLogicV2.GetWeaponStarAddition(equipBase.GetGroupId(), equipBase.GetStar()));
			}
		}
		else if (kind == EquipmentGeneralLogicData.CostumeKindId)
		{
			// Costumes use two lines: a star title, then the HP label followed by a space and the
			// costume bonus.
			_equipSpecificDataPanel = new BaseStaticPanel(BaseStaticPanel.TWO_COLUMN_PANEL, 4);
			CommonMenuUIData.SetTextWithFont(_equipSpecificDataPanel.NextLine(), LocalizationGeneralLogicData.GetText(COSTUME_STAR_TITLE_TEXT_ID), CommonMenuUIData.ColorGrayMedium, true);
			CommonMenuUIData.SetTextWithFont(_equipSpecificDataPanel.NextLine(), LocalizationGeneralLogicData.GetText(ADD_HP_TEXT_ID) + " " + equipBase.GetCostumeBonus(), CommonMenuUIData.ColorGrayMedium, true);
			if (equipBase.GetStar() > 0)
			{
				// For costumes the star bonus always goes beside label 1.
				_starText = new EquipmentStarText(_equipSpecificDataPanel.GetItemLabel(1), equipBase.GetStar());
				_starText.SetupFromContent(_equipSpecificDataPanel.GetItemLabel(1), CostumeGeneralLogicV2.GetCostumeStarAddition(equipBase.GetGroupId(), equipBase.GetStar()));
			}
		}
		else if (kind == EquipmentGeneralLogicData.PossiveKindId)
		{
			// A Possive item without stars gets no specific panel, so the placement block below is
			// skipped for it.
			if (equipBase.GetStar() > 0)
			{
				// The bonus is computed from the group id and star count before the panel is
				// built, then passed to SetLabels.
				float starAddition = PossiveGeneralLogicV2.GetPossiveStarAddition(equipBase.GetGroupId(), equipBase.GetStar());
				_equipSpecificDataPanel = new BaseStaticPanel(BaseStaticPanel.TWO_COLUMN_PANEL, 4);
				CommonMenuUIData.SetTextWithFont(_equipSpecificDataPanel.NextLine(), LocalizationGeneralLogicData.GetText(SKILL_STAR_TITLE_TEXT_ID), CommonMenuUIData.ColorGrayMedium, true);
				// The second line starts empty; SetLabels fills label 1 with the HP regen label
				// and the star bonus.
				CommonMenuUIData.SetTextWithFont(_equipSpecificDataPanel.NextLine(), string.Empty, CommonMenuUIData.ColorGrayMedium, true);
				_starText = new EquipmentStarText(_equipSpecificDataPanel.GetItemLabel(1), equipBase.GetStar());
				_starText.SetLabels(_equipSpecificDataPanel.GetItemLabel(1), LocalizationGeneralLogicData.GetText(HPREGEN_TEXT_ID), string.Empty, starAddition);
			}
		}
		else if (kind == EquipmentGeneralLogicData.MaterialKindId) {}
		else throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

		// Null for materials and starless Possive items; those pages show only the general panel.
		if (_equipSpecificDataPanel != null)
		{
			Vector3 specificPosition = _equipSpecificDataPanel.GetTransform().position;
			// The specific panel is right-aligned, its right edge sitting ItemHeight in from the
			// right screen edge.
			specificPosition.x = GlobalVars.GetScreenWidthForAspect() / 2 - EquipmentPageConstants.ItemHeight - _equipSpecificDataPanel.GetItemHalfWidth();
			// Both panels sit 38 units below the title, so their top lines line up.
			specificPosition.y = _equipmentTitle.GetTransform().position.y - 38;
			specificPosition.z = 150;
			_equipSpecificDataPanel.GetTransform().position = specificPosition;
		}

		// A single-column panel holding level, exp and, with stars, the star level.
		_equipGeneralDataPanel = new BaseStaticPanel(BaseStaticPanel.SINGLE_COLUMN_PANEL, 4);
		// The labels and numbers are joined with no separator after each label; only one space
		// divides the current-level part from the max-level part.
		CommonMenuUIData.SetTextWithFont(_equipGeneralDataPanel.NextLine(), LocalizationGeneralLogicData.GetText(CURRENT_LV_TEXT_ID) + equipBase.GetEffectiveLevel() + " " + LocalizationGeneralLogicData.GetText(MAX_LV_TEXT_ID) + equipBase.GetMaxLevel(), CommonMenuUIData.ColorGrayMedium, true);
		ExpProgressBar expBar = _equipGeneralDataPanel.GetExpProgressBar();
		// The exp ratio fills the bar, and a preview of 0 shows no pending gain on this read-only
		// page.
		expBar.SetBarValue(equipBase.GetExpRatio());
		expBar.SetPreview(0f);
		CommonMenuUIData.SetTextWithFont(_equipGeneralDataPanel.NextLine(), LocalizationGeneralLogicData.GetText(NEXT_EXP_TEXT_ID) + " " + equipBase.GetExpStillNeeded(), CommonMenuUIData.ColorGrayMedium, true);
		if (equipBase.GetStar() > 0)
		{
			// Only starred items get this third, orange line, so the four-line panel shows two or
			// three lines.
			CommonMenuUIData.SetTextWithFont(_equipGeneralDataPanel.NextLine(), LocalizationGeneralLogicData.GetText(STAR_LEVEL_TEXT_ID) + " +" + equipBase.GetStar(), CommonMenuUIData.ColorOrange, true);
		}
		Vector3 generalPosition = _equipGeneralDataPanel.GetTransform().position;
		// The right edge of the general panel sits ContentWidth in from the right screen edge.
		// With a width of 1136, ContentWidth 500 and a half width of 100, x is 568 - 500 - 100 =
		// -32.
		generalPosition.x = GlobalVars.GetScreenWidthForAspect() / 2 - EquipmentPageConstants.ContentWidth - _equipGeneralDataPanel.GetItemHalfWidth();
		generalPosition.y = _equipmentTitle.GetTransform().position.y - 38;
		generalPosition.z = 150;
		_equipGeneralDataPanel.GetTransform().position = generalPosition;

		// The loop stops at the lower of the skill count and 2. An item with no skills gets no
		// frames.
		int skillCount = equipBase.GetSkillCount();
		// At most two skills are shown, and unnamed skills are skipped without taking a slot
		// position.
		for (int skillIndex = 0; skillIndex < skillCount && skillIndex < 2; skillIndex++)
		{
			// A null or empty summary marks a skill slot with nothing to show.
			string skillName = equipBase.GetSkillSummary(skillIndex);
			if (string.IsNullOrEmpty(skillName)) continue;

			// Each frame is a new instance of the frame asset, filled by child name: TitleText,
			// DespText, PropLevels and ElementMark.
			Transform skillFrame = ((GameObject) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/SkillFrameV2"))).transform;
			CommonMenuUIData.SetTextWithFont(skillFrame.Find("TitleText"), skillName, CommonMenuUIData.ColorOrange, true);
			string description;
			// A skill with a level shows a coloured description and its level slots. A level of 0
			// or below shows plain text and leaves PropLevels as the asset has it.
			if (equipBase.GetSkillLevel(skillIndex) > 0)
			{
				description = equipBase.GetColoredSkillDescription(skillIndex, equipBase.GetSkillLevel(skillIndex), CommonMenuUIData.ColorGrayMedium, CommonMenuUIData.ColorSkyBlue);
				CommonMenuUIData.SetText(skillFrame.Find("DespText"), description);
				// The skill level is passed as propLevel and the skill bonus as maxLevel. A level
				// of 2 with a bonus of 5 therefore lights 2 of 5 visible slots blue.
				SetupSkillFramePropLevels(skillFrame, equipBase.GetSkillLevel(skillIndex), equipBase.GetSkillBonus(skillIndex));
			}
			else
			{
				description = equipBase.GetSkillDescription(skillIndex);
				CommonMenuUIData.SetTextWithFont(skillFrame.Find("DespText"), description, CommonMenuUIData.ColorGrayMedium, true);
			}
			// IsElementalSkill returns an int, and only the value 1 adds the element mark.
			if (equipBase.IsElementalSkill(skillIndex) == 1)
			{
				Transform elementMark = skillFrame.Find("ElementMark");
				elementMark.localScale = Vector3.one * _elementMarkScale;
				CommonMenuUIData.SetTextById(skillFrame.Find("ElementMark/ElementText"), _elementTextId, CommonMenuUIData.ColorWhite, true);
				Vector3 markPosition = elementMark.position;
				// The element mark is moved 195 units left within its frame.
				markPosition.x = markPosition.x - 195;
				elementMark.position = markPosition;
			}
			Vector3 framePosition = skillFrame.position;
			// Every skill frame shares one x, RightColumnX in from the right screen edge.
			framePosition.x = GlobalVars.GetScreenWidthForAspect() / 2 - EquipmentPageConstants.RightColumnX;
			// Each later skill frame is shifted down by LeftColumnX, for example the second frame
			// sits one LeftColumnX below the first.
			framePosition.y = _equipmentTitle.GetTransform().position.y - EquipmentPageConstants.ContentHeight - skillIndex * EquipmentPageConstants.LeftColumnX;
			framePosition.z = 150;
			skillFrame.position = framePosition;
			// Parenting to the page means removing the page's GameObject in Destroy also removes
			// the frame. The title, panels, back button, function button and _fg are not parented,
			// so Destroy removes each of them itself.
			skillFrame.parent = transform;
		}

		// The figure asset name is the tertiary stat padded with zeros to three digits, so 7
		// becomes "007" and 1234 stays "1234".
		string figureId = string.Empty + equipBase.GetTertiaryStat();
		while (figureId.Length < 3) figureId = "0" + figureId;
		// The figure asset comes from a fixed folder plus the padded id, so a missing asset for a
		// stat value fails here.
		BaseFigure figure = new BaseFigure("MenusV2/Equipment/AllEquipmentFigures/" + figureId);
		Vector3 figurePosition = figure.GetTransform().position;
		// The figure is centred between the left screen edge and the general panel, so this must
		// run after the general panel is placed.
		figurePosition.x = (-GlobalVars.GetScreenWidthForAspect() / 2 + _equipGeneralDataPanel.GetTransform().position.x) / 2;
		// The figure has a fixed y of -30 whatever the screen size; only x follows the screen
		// width.
		figurePosition.y = -30;
		figurePosition.z = 150;
		figure.GetTransform().position = figurePosition;
		figure.GetTransform().name = "Figure";
		// Transform.Find("Figure") in CreateFunctionButton searches direct children by name, so
		// both the name and this parenting are needed.
		figure.GetTransform().parent = transform;

		// The warning-text asset is used to show the equipment name. It is scaled up six times and
		// centred under the figure at y -190.
		Transform warningText = ((GameObject) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralWarningText"))).transform;
		warningText.position = new Vector3(figure.GetTransform().position.x, -190f, 150f);
		warningText.localScale = Vector3.one * 6f;
		CommonMenuUIData.SetTextWithFont(warningText, equipBase.GetName(), CommonMenuUIData.ColorOrange, true);
		warningText.parent = transform;

		Transform costText = ((GameObject) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSmallText"))).transform;
		// The cost line sits 150 left of and 20 below the general panel's centre and shows the
		// primary stat after the COST label.
		costText.position = _equipGeneralDataPanel.GetTransform().position - new Vector3(150f, 20f, 0f);
		CommonMenuUIData.SetTextWithFont(costText, LocalizationGeneralLogicData.GetText(COST_TEXT_ID) + " " + equipBase.GetPrimaryStat(), CommonMenuUIData.ColorGrayMedium, true);
		costText.parent = transform;
		// Runs last because CreateFunctionButton finds the "Figure" child to align the button
		// under it.
		InitForScanior();
	}

	/// <summary>
	/// Adds at most one function button, chosen by _scanior. Only the equip, power-up, evolve and
	/// box-view entry points can get one. For every other entry point _functionButton stays null,
	/// which Update and Destroy check for.
	/// </summary>
	public virtual void InitForScanior()
	{
		int textId;
		if (_scanior == FROM_SELECT_EQUIP_TO_EQUIP || _scanior == FROM_INSIDE_INFINITE_SELECT_EQUIP_TO_EQUIP || _scanior == FROM_INSIDE_INFINITE_SELECT_EQUIP_TO_EQUIP_VIA_MAP)
		{
			// The slot being edited is read from the edit-team page. The same call is made again
			// in FuncCallBack when the button is pressed.
			EquipmentMetaBase equipmentToChange = MonoEquipmentEditTeamPageManager.GetEquipmentToChange();
			// The button appears only if this item can go into the slot being changed.
			if (EquipmentGeneralLogic.CanMergeInto(_equipmentMeta, equipmentToChange))
			{
				CreateFunctionButton();
				// Picking the item that is already in the slot turns the button into unequip;
				// FuncCallBack then sends uid 0 for that same case.
				textId = equipmentToChange.GetUid() != _equipmentMeta.GetUid() ? EQUIP_TEXT_ID : UNEQUIP_TEXT_ID;
				// The label goes into the button's ButtonText child, the same way in every branch.
				CommonMenuUIData.SetTextById(_functionButton.GetTransform().Find("ButtonText"), textId, CommonMenuUIData.ColorWhite, true);
			}
		}
		else if (_scanior == FROM_SELECT_EQUIP_TO_POWER_UP)
		{
			// Power-up entry always gets a button, with no check on the item.
			CreateFunctionButton();
			CommonMenuUIData.SetTextById(_functionButton.GetTransform().Find("ButtonText"), POWER_UP_TEXT_ID, CommonMenuUIData.ColorWhite, true);
		}
		else if (_scanior == FROM_SELECT_EQUIP_TO_EVO_UP)
		{
			// Evolve is offered only when the item has sub items.
			if (EquipmentGeneralLogic.HasSubItems(_equipmentMeta))
			{
				CreateFunctionButton();
				CommonMenuUIData.SetTextById(_functionButton.GetTransform().Find("ButtonText"), EVO_UP_TEXT_ID, CommonMenuUIData.ColorWhite, true);
			}
		}
		else if (_scanior == FROM_BOX_ONLY_VIEW_DETAIL)
		{
			// The box-view button always appears, and its label depends on the current protection
			// flag.
			CreateFunctionButton();
			// The button toggles protection, so its label shows the opposite of the current state.
			if (_equipmentMeta != null && _equipmentMeta.IsProtected()) textId = UNPROTECT_TEXT_ID;
			else textId = PROTECT_TEXT_ID;
			CommonMenuUIData.SetTextById(_functionButton.GetTransform().Find("ButtonText"), textId, CommonMenuUIData.ColorWhite, true);
		}
		// This check stands apart from the chain above. FROM_HANDBOOK matches none of the button
		// cases, so a handbook page gets at most the foreground and never a button.
		if (_scanior == FROM_HANDBOOK)
		{
			// Acquisition is tested by meta id, so owning any copy of that meta id counts.
			HashSet<int> acquiredIds = EquipmentGeneralLogic.GetAcquiredIds();
			// Handbook entries the player has not acquired are covered with a white foreground.
			if (!acquiredIds.Contains(_equipmentMeta.GetMetaId()))
			{
				_fg = (GameObject) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/WhiteFG"));
				// Scaled to ScaleLarge so the white layer covers the page.
				_fg.transform.localScale = CommonMenuUIData.ScaleLarge;
			}
		}
	}

	/// <summary>
	/// For pages opened from a friend, community or rank view, the friend is stored before Init so
	/// that BackCallBack can reopen the friend detail page with it.
	/// </summary>
	public virtual void InitForFriendItemDetail(EquipmentMetaBase equipBase, FriendItemV2 friendBase, int scanior)
	{
		_friendBase = friendBase;
		Init(equipBase, scanior);
	}

	/// <summary>
	/// Instantiates the long function button and places it under the figure. Pressing it calls
	/// FuncCallBack. It must run after the Figure child exists, or the Find for it fails.
	/// </summary>
	private void CreateFunctionButton()
	{
		Transform button = ((GameObject) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralLongFunctionButton"))).transform;
		// The name and tag set here make this button findable by name or tag.
		button.name = "FunctionButton";
		Vector3 position = button.position;
		position.x = transform.Find("Figure").position.x;
		// The button uses a fixed y of -255 and depth 150, the same depth as the page content.
		position.y = -255;
		position.z = 150;
		button.position = position;
		button.tag = "GeneralLongFunctionButton";
		_functionButton = new GeneralLongFunctionButton(button, new CompilerGenerated.ButtonCallback(FuncCallBack));
	}

	/// <summary>
	/// Left empty; all setup happens in Awake and the Init methods.
	/// </summary>
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Input and ticking stop while a connection, error or exception dialog is open.
		if ((bool) GameObject.FindWithTag("ConnectionDialog") || ((bool) GameObject.FindWithTag("ErrorDialog") || ((bool) GameObject.FindWithTag("ExceptionAlertDialog")))) return;
		// The back button always gets input; the function button and star text only when they were
		// created.
		_backButton.ProcessInput();
		if (_functionButton != null) _functionButton.ProcessInput();
		// The star text is ticked once per frame while no blocking dialog is open.
		if (_starText != null) _starText.Tick();
	}

	/// <summary>
	/// Releases every view this page made, then counts page teardowns to unload unused assets now
	/// and then.
	/// </summary>
	public virtual void Destroy()
	{
		// The back button exists from Awake, so it is destroyed with no null check. The other
		// views may never have been built, so each is checked first.
		_backButton.DestroyButton();
		if (_functionButton != null) _functionButton.DestroyTransform();
		if ((bool) _fg) UnityEngine.Object.Destroy(_fg);
		if (_equipmentTitle != null) _equipmentTitle.DestroyView();
		if (_equipSpecificDataPanel != null) _equipSpecificDataPanel.Destroy();
		if (_equipGeneralDataPanel != null) _equipGeneralDataPanel.Destroy();
		// Removing the page's own GameObject also takes its parented children: the skill frames,
		// figure, name and cost text.
		UnityEngine.Object.Destroy(gameObject);
		int previousCount = _destroyCount;
		_destroyCount = previousCount + 1;
		// The check uses the count before this call, so assets unload on the tenth destroy after a
		// reset (previous count 9 > 8), then the counter restarts at 0.
		if (previousCount > UNLOAD_RESOURCES_THRESHOLD)
		{
			_destroyCount = 0;
			Resources.UnloadUnusedAssets();
		}
	}

	/// <summary>
	/// The function button only exists for the four entry groups handled here, so any other code
	/// reaches only Destroy and does nothing more.
	/// </summary>
	public virtual void FuncCallBack()
	{
		// Destroy runs first, so the page's own objects are gone before the next screen is built;
		// fields like _scanior and _equipmentMeta stay readable because only the GameObject is
		// scheduled for destruction.
		Destroy();
		if (_scanior == FROM_SELECT_EQUIP_TO_EQUIP || _scanior == FROM_INSIDE_INFINITE_SELECT_EQUIP_TO_EQUIP || _scanior == FROM_INSIDE_INFINITE_SELECT_EQUIP_TO_EQUIP_VIA_MAP)
		{
			// The slot is read again at press time and compared with this item's uid, as in
			// InitForScanior.
			EquipmentMetaBase equipmentToChange = MonoEquipmentEditTeamPageManager.GetEquipmentToChange();
			// Equipping with uid 0 clears the slot; any other uid puts this item into the slot of
			// equipmentToChange.
			if (equipmentToChange.GetUid() == _equipmentMeta.GetUid()) PlayerGeneralLogicV2.EquipItem(equipmentToChange, 0);
			else
			{
				PlayerGeneralLogicV2.EquipItem(equipmentToChange, _equipmentMeta.GetUid());
				// The sound needs an object tagged MainMenuTab and is played only when the slot's
				// type is the costume kind.
				if ((bool) GameObject.FindWithTag("MainMenuTab") && equipmentToChange.GetTypeId() == EquipmentGeneralLogicData.CostumeKindId)
				{
					MonoMainMenuTab mainMenuTab = (MonoMainMenuTab) GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab));
					// For costumes only, one of two sounds is picked at random with equal odds.
					if (UnityEngine.Random.value < 0.5f) mainMenuTab.GetUIAudioManager().PlaySound(AudioData.SoundIndex20);
					else mainMenuTab.GetUIAudioManager().PlaySound(AudioData.SoundIndex11);
				}
			}
			// Each return target is reused if a page of that name already exists, otherwise it is
			// created and renamed so the following Find succeeds.
			if (GameObject.Find("EquipmentEditTeamPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentEditTeamPageManager")).name = "EquipmentEditTeamPageManager";
			// FROM_SELECT_EQUIP_TO_EQUIP keeps the default FROM_TOP_TO_EDIT_TEAM; the two
			// inside-infinite entry points map to their own edit-team modes.
			int editTeamScanior = MonoEquipmentEditTeamPageManager.FROM_TOP_TO_EDIT_TEAM;
			if (_scanior == FROM_INSIDE_INFINITE_SELECT_EQUIP_TO_EQUIP) editTeamScanior = MonoEquipmentEditTeamPageManager.FROM_LEVEL_DETAIL_TO_EDIT_TEAM;
			else if (_scanior == FROM_INSIDE_INFINITE_SELECT_EQUIP_TO_EQUIP_VIA_MAP) editTeamScanior = MonoEquipmentEditTeamPageManager.FROM_INSIDE_PANEL_TO_EDIT_TEAM;
			((MonoEquipmentEditTeamPageManager) GameObject.Find("EquipmentEditTeamPageManager").GetComponent(typeof(MonoEquipmentEditTeamPageManager))).Init(editTeamScanior);
		}
		else if (_scanior == FROM_SELECT_EQUIP_TO_POWER_UP)
		{
			// Power-up is opened with this item's uid in box-to-power-up mode.
			if (GameObject.Find("EquipmentPowerUpPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentPowerUpPageManager")).name = "EquipmentPowerUpPageManager";
			((MonoEquipmentPowerUpPageManager) GameObject.Find("EquipmentPowerUpPageManager").GetComponent(typeof(MonoEquipmentPowerUpPageManager))).Init(_equipmentMeta.GetUid(), MonoEquipmentPowerUpPageManager.FROM_BOX_TO_POWER_UP);
		}
		else if (_scanior == FROM_SELECT_EQUIP_TO_EVO_UP)
		{
			// Evolve is opened with this item's uid, box-to-evolve mode and 0 as the third
			// argument.
			if (GameObject.Find("EquipmentEvoUpPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentEvoUpPageManager")).name = "EquipmentEvoUpPageManager";
			((MonoEquipmentEvoUpPageManager) GameObject.Find("EquipmentEvoUpPageManager").GetComponent(typeof(MonoEquipmentEvoUpPageManager))).Init(_equipmentMeta.GetUid(), MonoEquipmentEvoUpPageManager.FROM_BOX_TO_EVO_UP, 0);
		}
		else if (_scanior == FROM_BOX_ONLY_VIEW_DETAIL)
		{
			UpdatePackItemProtectionPacket packet;
			// The request sent flips protection; the box page is then reopened without waiting for
			// a reply.
			if (_equipmentMeta.IsProtected()) packet = new UpdatePackItemProtectionPacket(UpdatePackItemProtectionPacket.UNPROTECT_EQUIPMENT_ENDPOINT, _equipmentMeta.GetUid());
			else packet = new UpdatePackItemProtectionPacket(UpdatePackItemProtectionPacket.PROTECT_EQUIPMENT_ENDPOINT, _equipmentMeta.GetUid());
			// The packet is handed to the shared network manager instance and nothing here waits
			// for its result.
			MonoNetworkManagerV2.GetInstance().SendPack(packet);
			if (GameObject.Find("EquipmentBoxPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentBoxPageManager")).name = "EquipmentBoxPageManager";
			((MonoEquipmentBoxPageManager) GameObject.Find("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager))).Init(MonoEquipmentBoxPageManager.DIRECTLY_VIEW_BOX);
		}
	}

	/// <summary>
	/// Returns to the screen that opened this page, picked by _scanior; an entry point with no
	/// branch here throws.
	/// </summary>
	public virtual void BackCallBack()
	{
		// Destroy runs first, and the entry point is copied into a local before the long branch
		// chain reads it.
		Destroy();
		int scanior = _scanior;
		// Every FROM_ code from 1 to 39 has a branch below, so only a value outside these codes
		// reaches the throw at the end.
		if (scanior == FROM_BOX_ONLY_VIEW_DETAIL)
		{
			if (GameObject.Find("EquipmentBoxPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentBoxPageManager")).name = "EquipmentBoxPageManager";
			((MonoEquipmentBoxPageManager) GameObject.Find("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager))).Init(MonoEquipmentBoxPageManager.DIRECTLY_VIEW_BOX);
		}
		else if (scanior == FROM_SELECT_EQUIP_TO_POWER_UP)
		{
			// Each box-selection entry point returns to the box page in the matching selection
			// mode, so the player is back in the same picking task.
			if (GameObject.Find("EquipmentBoxPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentBoxPageManager")).name = "EquipmentBoxPageManager";
			((MonoEquipmentBoxPageManager) GameObject.Find("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager))).Init(MonoEquipmentBoxPageManager.SELECT_EQUIP_TO_POWER_UP);
		}
		else if (scanior == FROM_SELECT_EQUIP_TO_EVO_UP)
		{
			if (GameObject.Find("EquipmentBoxPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentBoxPageManager")).name = "EquipmentBoxPageManager";
			((MonoEquipmentBoxPageManager) GameObject.Find("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager))).Init(MonoEquipmentBoxPageManager.SELECT_EQUIP_TO_EVO_UP);
		}
		else if (scanior == FROM_MACHINE_LOW_LEVEL || scanior == FROM_MACHINE_MID_LEVEL || scanior == FROM_MACHINE_HIGH_LEVEL || scanior == FROM_MACHINE_VIP_LEVEL)
		{
			// Machine pages are rebuilt only when none is open; an existing one is left as it is.
			if (GameObject.FindWithTag("MachinePageManager") == null)
			{
				// The new machine page is found by tag, so the asset must carry the
				// MachinePageManager tag.
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Machine/MachinePageManager")).name = "MachinePageManager";
				((MonoMachinePageManager) GameObject.FindWithTag("MachinePageManager").GetComponent(typeof(MonoMachinePageManager))).Init();
			}
		}
		else if (scanior == FROM_SELECT_EQUIP_TO_SELL)
		{
			if (GameObject.Find("EquipmentBoxPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentBoxPageManager")).name = "EquipmentBoxPageManager";
			((MonoEquipmentBoxPageManager) GameObject.Find("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager))).Init(MonoEquipmentBoxPageManager.SELECT_EQUIP_TO_SELL);
		}
		else if (scanior == FROM_SELECT_EQUIP_TO_EQUIP)
		{
			if (GameObject.Find("EquipmentBoxPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentBoxPageManager")).name = "EquipmentBoxPageManager";
			((MonoEquipmentBoxPageManager) GameObject.Find("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager))).Init(MonoEquipmentBoxPageManager.SELECT_EQUIP_TO_EQUIP);
		}
		else if (scanior == FROM_INSIDE_INFINITE_SELECT_EQUIP_TO_EQUIP)
		{
			if (GameObject.Find("EquipmentBoxPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentBoxPageManager")).name = "EquipmentBoxPageManager";
			((MonoEquipmentBoxPageManager) GameObject.Find("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager))).Init(MonoEquipmentBoxPageManager.INSIDE_INFINITE_SELECT_EQUIP_TO_EQUIP);
		}
		else if (scanior == FROM_INSIDE_INFINITE_SELECT_EQUIP_TO_EQUIP_VIA_MAP)
		{
			if (GameObject.Find("EquipmentBoxPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentBoxPageManager")).name = "EquipmentBoxPageManager";
			((MonoEquipmentBoxPageManager) GameObject.Find("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager))).Init(MonoEquipmentBoxPageManager.INSIDE_INFINITE_MAP_SELECT_EQUIP_TO_EQUIP);
		}
		else if (scanior == FROM_HANDBOOK)
		{
			if (GameObject.Find("EquipmentBoxPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentBoxPageManager")).name = "EquipmentBoxPageManager";
			((MonoEquipmentBoxPageManager) GameObject.Find("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager))).Init(MonoEquipmentBoxPageManager.VIEW_HANDBOOK);
		}
		else if (scanior == FROM_SELECT_POWER_UP_MATERIAL)
		{
			if (GameObject.Find("EquipmentBoxPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentBoxPageManager")).name = "EquipmentBoxPageManager";
			((MonoEquipmentBoxPageManager) GameObject.Find("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager))).Init(MonoEquipmentBoxPageManager.SELECT_POWER_UP_MATERIAL);
		}
		else if (scanior == FROM_POWER_UP_VIEW_DETAIL)
		{
			// Power-up is reopened with uid 0 rather than this item's uid.
			if (GameObject.Find("EquipmentPowerUpPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentPowerUpPageManager")).name = "EquipmentPowerUpPageManager";
			((MonoEquipmentPowerUpPageManager) GameObject.Find("EquipmentPowerUpPageManager").GetComponent(typeof(MonoEquipmentPowerUpPageManager))).Init(0, MonoEquipmentPowerUpPageManager.FROM_BOX_TO_POWER_UP);
		}
		else if (scanior == FROM_EVO_UP_VIEW_DETAIL)
		{
			// Evolve is reopened with uid 0 and the evolve index held in a static field of
			// MonoEquipmentEvoUpAniPageManager.
			if (GameObject.Find("EquipmentEvoUpPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentEvoUpPageManager")).name = "EquipmentEvoUpPageManager";
			((MonoEquipmentEvoUpPageManager) GameObject.Find("EquipmentEvoUpPageManager").GetComponent(typeof(MonoEquipmentEvoUpPageManager))).Init(0, MonoEquipmentEvoUpPageManager.FROM_BOX_TO_EVO_UP, MonoEquipmentEvoUpAniPageManager._sourceEquipmentEvolveIndex);
		}
		else if (scanior == FROM_EDIT_TEAM_VIEW_DETAIL)
		{
			// Each edit-team return uses the mode that matches the entry point: top level, level
			// detail or inside panel.
			if (GameObject.Find("EquipmentEditTeamPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentEditTeamPageManager")).name = "EquipmentEditTeamPageManager";
			((MonoEquipmentEditTeamPageManager) GameObject.Find("EquipmentEditTeamPageManager").GetComponent(typeof(MonoEquipmentEditTeamPageManager))).Init(MonoEquipmentEditTeamPageManager.FROM_TOP_TO_EDIT_TEAM);
		}
		else if (scanior == FROM_INSIDE_INFINITE_EDIT_TEAM_VIEW_DETAIL)
		{
			if (GameObject.Find("EquipmentEditTeamPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentEditTeamPageManager")).name = "EquipmentEditTeamPageManager";
			((MonoEquipmentEditTeamPageManager) GameObject.Find("EquipmentEditTeamPageManager").GetComponent(typeof(MonoEquipmentEditTeamPageManager))).Init(MonoEquipmentEditTeamPageManager.FROM_LEVEL_DETAIL_TO_EDIT_TEAM);
		}
		else if (scanior == FROM_INSIDE_INFINITE_EDIT_TEAM_VIEW_DETAIL_VIA_MAP)
		{
			if (GameObject.Find("EquipmentEditTeamPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentEditTeamPageManager")).name = "EquipmentEditTeamPageManager";
			((MonoEquipmentEditTeamPageManager) GameObject.Find("EquipmentEditTeamPageManager").GetComponent(typeof(MonoEquipmentEditTeamPageManager))).Init(MonoEquipmentEditTeamPageManager.FROM_INSIDE_PANEL_TO_EDIT_TEAM);
		}
		else if (scanior == FROM_FRIEND_EQUIPS_VIEW_DETAIL)
		{
			// The check for an existing page is by name but the lookup is by tag, so the friend
			// page asset must carry the FriendDetailPageManager tag. _friendBase is passed as
			// stored, which may be null.
			if (GameObject.Find("FriendDetailPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendDetailPageManager")).name = "FriendDetailPageManager";
			((MonoFriendDetailPageManager) GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager))).Init(_friendBase, MonoFriendDetailPageManager.FROM_VIEW_FRIENDLIST_PAGE);
		}
		else if (scanior == FROM_COMMUNITY_EQUIPS_VIEW_DETAIL)
		{
			if (GameObject.Find("FriendDetailPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendDetailPageManager")).name = "FriendDetailPageManager";
			((MonoFriendDetailPageManager) GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager))).Init(_friendBase, MonoFriendDetailPageManager.FROM_MY_COMMUNITY);
		}
		else if (scanior == FROM_FRIEND_SEARCH_EQUIPS_VIEW_DETAIL)
		{
			if (GameObject.Find("FriendDetailPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendDetailPageManager")).name = "FriendDetailPageManager";
			((MonoFriendDetailPageManager) GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager))).Init(_friendBase, MonoFriendDetailPageManager.FROM_VIEW_SEARCH_FRIEND_PAGE);
		}
		else if (scanior == FROM_NOTIFICATION_EQUIPS_VIEW_DETAIL)
		{
			if (GameObject.Find("FriendDetailPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendDetailPageManager")).name = "FriendDetailPageManager";
			((MonoFriendDetailPageManager) GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager))).Init(_friendBase, MonoFriendDetailPageManager.FROM_NOTIFICATION);
		}
		else if (scanior == FROM_VIEW_FIGHT_EQUIPS_VIEW_DETAIL)
		{
			// Pages reached from a level first make sure the map page exists underneath.
			ShowMapPage();
			// Fight and PvP returns also pass the stored level, mode and stamina flag to the
			// friend page. SetLevel must have been called before Back is pressed.
			if (GameObject.Find("FriendDetailPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendDetailPageManager")).name = "FriendDetailPageManager";
			((MonoFriendDetailPageManager) GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager))).Init(_friendBase, MonoFriendDetailPageManager.FROM_VIEW_FIGHT_FRIEND_PAGE);
			((MonoFriendDetailPageManager) GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager))).SetLevel(_level, _levelMode, _useStaminaSaved);
		}
		else if (scanior == FROM_VIEW_PVP_FRIEND_EQUIPS_VIEW_DETAIL)
		{
			ShowMapPage();
			if (GameObject.Find("FriendDetailPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendDetailPageManager")).name = "FriendDetailPageManager";
			((MonoFriendDetailPageManager) GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager))).Init(_friendBase, MonoFriendDetailPageManager.FROM_VIEW_PVP_FRIEND_PAGE);
			((MonoFriendDetailPageManager) GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager))).SetLevel(_level, _levelMode, _useStaminaSaved);
		}
		else if (scanior == FROM_VIEW_PVP_COMMUNITY_EQUIPS_VIEW_DETAIL)
		{
			ShowMapPage();
			if (GameObject.Find("FriendDetailPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendDetailPageManager")).name = "FriendDetailPageManager";
			((MonoFriendDetailPageManager) GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager))).Init(_friendBase, MonoFriendDetailPageManager.FROM_VIEW_PVP_COMMUNITY_PAGE);
			((MonoFriendDetailPageManager) GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager))).SetLevel(_level, _levelMode, _useStaminaSaved);
		}
		else if (scanior == FROM_LEVEL_END_EQUIPS_VIEW_DETAIL)
		{
			ShowMapPage();
			// This level-end return rebuilds the map but passes no level data to the friend page.
			if (GameObject.Find("FriendDetailPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendDetailPageManager")).name = "FriendDetailPageManager";
			((MonoFriendDetailPageManager) GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager))).Init(_friendBase, MonoFriendDetailPageManager.FROM_LEVEL_END_ADD_FRIEND_PAGE);
		}
		else if (scanior == FROM_VIEW_TASK_PAGE)
		{
			// The task page is built and initialised only when absent; an existing one is left
			// unchanged.
			if (GameObject.Find("TaskAchiBoxPageMenuBar") == null)
			{
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Other/TaskAchiBoxPageMenuBar")).name = "TaskAchiBoxPageMenuBar";
				((MonoTaskAchiBoxPageMenuBar) GameObject.Find("TaskAchiBoxPageMenuBar").GetComponent(typeof(MonoTaskAchiBoxPageMenuBar))).Init();
			}
		}
		else if (scanior == FROM_VIP_DETAIL_PAGE)
		{
			if (GameObject.Find("VIPDetailPageManager") == null)
			{
				// The VIP page is reopened with the store code and selected level from
				// SetStoreScanior, and only when it is not already open.
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/VIP/VIPDetailPageManager")).name = "VIPDetailPageManager";
				((MonoVIPDetailPageManager) GameObject.Find("VIPDetailPageManager").GetComponent(typeof(MonoVIPDetailPageManager))).Init(_storeScanior, _selectedLevel);
			}
		}
		else if (scanior == FROM_LEVEL_BEGIN_DROPS_VIEW_DETAIL)
		{
			// This path reads _level, so SetLevel must have been called with a level before Back
			// is pressed.
			ShowMapPage();
			if (GameObject.Find("LevelDetailPageManager") == null)
			{
				// Maps below the minigame threshold use the mode layout; otherwise inside-world
				// levels use their own page.
				if (_level.GetMapArea() < MapGeneralLogicDataV2.MINIGAME_THRESHOLD_MAP) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/LevelDetailPageManagerForMode")).name = "LevelDetailPageManager";
				else if (_level.GetExtraCondition() == MapGeneralLogicDataV2.EXTRA_CONDITION_INSIDEWORLD) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/InsideWorld/InsideWorldLevelDetailManager")).name = "LevelDetailPageManager";
				else UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/LevelDetailPageManager")).name = "LevelDetailPageManager";
				// The level page mode follows the current map mode: special mode gives the special
				// level view. Inside-world mode gives the inside-world view only when the level
				// has the inside-world condition, and special otherwise. Any other mode gives the
				// normal view.
				int levelScanior = MonoLevelDetailPageManager.FROM_MAP_TO_NORMAL_LEVEL;
				if (MapGeneralLogicV2.IsSpecialMode()) levelScanior = MonoLevelDetailPageManager.FROM_MAP_TO_SPECIAL_LEVEL;
				else if (MapGeneralLogicV2.IsInsideWorldMode())
				{
					if (_level.GetExtraCondition() == MapGeneralLogicDataV2.EXTRA_CONDITION_INSIDEWORLD) levelScanior = MonoLevelDetailPageManager.FROM_MAP_TO_INSIDE_WORLD_LEVEL;
					else levelScanior = MonoLevelDetailPageManager.FROM_MAP_TO_SPECIAL_LEVEL;
				}
				((MonoLevelDetailPageManager) GameObject.FindWithTag("LevelDetailPageManager").GetComponent(typeof(MonoLevelDetailPageManager))).Init(levelScanior, _level, _levelMode, _useStaminaSaved);
			}
		}
		else if (scanior == FROM_LEVEL_END_DROPS_VIEW_DETAIL)
		{
			ShowMapPage();
			if (GameObject.Find("LevelEndPageManager") == null)
			{
				// The level-end page is only created and initialised when it is not already
				// present.
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/LevelEndPageManager")).name = "LevelEndPageManager";
				((MonoLevelEndPageManager) GameObject.FindWithTag("LevelEndPageManager").GetComponent(typeof(MonoLevelEndPageManager))).Init(MonoLevelEndPageManager.FROM_MAP_TO_LEVEL_END);
			}
		}
		else if (scanior == FROM_VIEW_COMMUNITY_RANK_BOX_PAGE_VIA_MAP)
		{
			if (GameObject.Find("FriendDetailPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendDetailPageManager")).name = "FriendDetailPageManager";
			((MonoFriendDetailPageManager) GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager))).Init(_friendBase, MonoFriendDetailPageManager.FROM_COMMUNITY_RANK_BOX_PAGE_VIA_MAP);
		}
		else if (scanior == FROM_VIEW_COMMUNITY_RANK_BOX_PAGE_VIA_MY_COMMUNITY)
		{
			if (GameObject.Find("FriendDetailPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendDetailPageManager")).name = "FriendDetailPageManager";
			((MonoFriendDetailPageManager) GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager))).Init(_friendBase, MonoFriendDetailPageManager.FROM_COMMUNITY_RANK_BOX_PAGE_VIA_MY_COMMUNITY);
		}
		else if (scanior == FROM_WORLDBOSS_LEVEL_BEGIN)
		{
			ShowMapPage();
			if (GameObject.Find("WorldBossLevelDetailManager") == null)
			{
				// The world boss page is initialised with the stored level, so SetLevel must have
				// run.
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/WorldBoss/WorldBossLevelDetailManager")).name = "WorldBossLevelDetailManager";
				((MonoWorldBossLevelDetailManager) GameObject.Find("WorldBossLevelDetailManager").GetComponent(typeof(MonoWorldBossLevelDetailManager))).InitForWorldBossLevelDetail(_level);
			}
		}
		else if (scanior == FROM_WORLDBOSS_RANK)
		{
			if (GameObject.Find("FriendDetailPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendDetailPageManager")).name = "FriendDetailPageManager";
			((MonoFriendDetailPageManager) GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager))).Init(_friendBase, MonoFriendDetailPageManager.FROM_WORLDBOSS_RANK);
		}
		else if (scanior == FROM_WORLDOBSS_EXCHANGE)
		{
			// The exchange page is instantiated when absent, and no Init call is made on it here.
			if (GameObject.Find("WorldBossExchangePageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/WorldBoss/WorldBossExchangePageManager")).name = "WorldBossExchangePageManager";
		}
		else if (scanior == FROM_MAP_MINIGAME_RESULT)
		{
			ShowMapPage();
		}
		else if (scanior == FROM_INSIDEWORLD_EXCHANGE)
		{
			if (GameObject.Find("InsideWorldExchangePageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/InsideWorld/InsideWorldExchangePageManager")).name = "InsideWorldExchangePageManager";
		}
		else if (scanior == FROM_INSIDEWORLD_RANKREWARD)
		{
			// The reward menu bar is created when absent and only renamed, with no Init call here.
			if (GameObject.Find("InsideWorldRewardMenuBar") == null)
			{
				GameObject rewardMenuBar = (GameObject) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/InsideWorld/InsideWorldRewardMenuBar"));
				rewardMenuBar.name = "InsideWorldRewardMenuBar";
			}
		}
		else if (scanior == FROM_INSIDEWORLD_RANK)
		{
			// Rank returns go to the friend detail page with the stored friend and the
			// inside-world rank mode.
			if (GameObject.Find("FriendDetailPageManager") == null) UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendDetailPageManager")).name = "FriendDetailPageManager";
			((MonoFriendDetailPageManager) GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager))).Init(_friendBase, MonoFriendDetailPageManager.FROM_INSIDEWORLD_RANK);
		}
		else throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	/// <summary>
	/// Looks up the prop for this index in weaponPropPossives and returns its localised skill-kind
	/// name.
	/// </summary>
	private string GetWeaponPropName(int index) => EquipmentGeneralLogicData.LocalizeSkillKind(WeaponGeneralLogicV2.weaponPropPossives[index]);

	/// <summary>
	/// Lights up to ten slots: slots above maxLevel are hidden, the top propLevel slots below that
	/// are blue, the rest grey. With maxLevel 5 and propLevel 2, slots 4 and 5 are blue, 1 to 3
	/// grey and 6 to 10 hidden.
	/// </summary>
	public static void SetupSkillFramePropLevels(Transform skillFrame, int propLevel, int maxLevel)
	{
		// The PropLevels child must hold slots named "1" to "10". Only those ten are touched, so a
		// maxLevel above 10 shows at most ten slots.
		Transform propLevels = skillFrame.Find("PropLevels");
		for (int level = 1; level <= 10; level++)
		{
			Transform slot = propLevels.Find("" + level);
			// Hidden slots are scaled to zero, but their inner parts are still reset.
			if (level > maxLevel)
			{
				slot.localScale = Vector3.zero;
				slot.Find("EquipmentPropBlue").localScale = Vector3.one;
				slot.Find("EquipmentPropGreyBk").localScale = Vector3.one;
				slot.Find("EquipmentPropBright").localScale = Vector3.zero;
			}
			else if (level > maxLevel - propLevel)
			{
				slot.localScale = Vector3.one;
				slot.Find("EquipmentPropBlue").localScale = Vector3.one;
				slot.Find("EquipmentPropGreyBk").localScale = Vector3.zero;
				slot.Find("EquipmentPropBright").localScale = Vector3.zero;
			}
			else
			{
				slot.localScale = Vector3.one;
				slot.Find("EquipmentPropBlue").localScale = Vector3.zero;
				slot.Find("EquipmentPropGreyBk").localScale = Vector3.one;
				slot.Find("EquipmentPropBright").localScale = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// Must be called before back navigation from level-related entry points, which read these
	/// fields.
	/// </summary>
	public virtual void SetLevel(LevelMetaDataV2 level, int mode, bool useStaminaSaved)
	{
		// Only stores the values; nothing is redrawn. They are read later by the BackCallBack
		// branches for level-related entry points.
		_level = level;
		_levelMode = mode;
		_useStaminaSaved = useStaminaSaved;
	}

	/// <summary>
	/// Used only when returning to the VIP detail page.
	/// </summary>
	public virtual void SetStoreScanior(int scanior, int selectedLevel)
	{
		// Stored for BackCallBack's VIP branch, which passes both values to the VIP detail page.
		_storeScanior = scanior;
		_selectedLevel = selectedLevel;
	}

	/// <summary>
	/// Rebuilds the map page for the current map mode only if none is open.
	/// </summary>
	private void ShowMapPage()
	{
		// The map page is found by tag after being instantiated, so its asset must carry the
		// MapPageManager tag.
		if (GameObject.FindWithTag("MapPageManager") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/MapPageManager")).name = "MapPageManager";
			MonoMapPageManager mapPageManager = (MonoMapPageManager) GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager));
			// The map entry mode follows the current map mode: normal, then special, and any other
			// mode is treated as inside-world.
			if (MapGeneralLogicV2.IsNormalMode()) mapPageManager.Init(MonoMapPageManager.FROM_TOP_TO_NORMAL_MAP);
			else if (MapGeneralLogicV2.IsSpecialMode()) mapPageManager.Init(MonoMapPageManager.FROM_TOP_TO_SPECIAL_MAP);
			else mapPageManager.Init(MonoMapPageManager.FROM_TOP_TO_INSIDE_WORLD_MAP);
		}
	}
}
