/*
 * Builds the detail page for the world boss special level on top of the shared level detail page.
 * InitForWorldBossLevelDetail opens the page in special-level mode, and InitForSpecialLevel then
 * fills in the title, stamina buttons, event marks, fight count, boss form, group, drop icons,
 * level buff text and a 3D boss figure. RefreshBossInfo stores the boss item and a new frame list,
 * and RefreshEquipmentFrames and CreateBossFigure read both, so it has to run before them. When
 * the level is locked or closed, the page shows the open time and deactivates the fight button. A
 * fight attempt at or over the fight limit shows a dialog instead of starting.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using UnityEngine;

using Boo.Lang.Runtime;
using CompilerGenerated;

[Serializable]
public class MonoWorldBossLevelDetailManager : MonoLevelDetailPageManager
{
	/// <summary>
	/// Y position of the first row of drop icons. Each further row sits FRAME_X_DISTANCE lower. It
	/// is static, so every instance shares it.
	/// </summary>
	[NonSerialized]
	private static int _frameYOffset = 0;

	private BossItem _bossItem;

	[NonSerialized]
	public static int LEFT_TIME_TEXT_ID = 10821;

	[NonSerialized]
	public static int FIGHT_COUNT_TEXT_ID = 10822;

	[NonSerialized]
	public static int HEADER_TEXT_ID = 10823;

	[NonSerialized]
	public static int NOT_OPEN_YET_TEXT_ID = 10175;

	[NonSerialized]
	public static int TOP_TEXT_ID = 10840;

	[NonSerialized]
	public static int FIGHT_COUNT_LIMIT_TEXT_ID = 10848;

	[NonSerialized]
	public static int FIGHT_TITLE_TEXT_ID = 10042;

	[NonSerialized]
	public static int PROGRESS_TEXT_ID = 10856;

	[NonSerialized]
	public static int WORLDBOSS_EQUIPMENT_TEXT_ID = 10860;

	/// <summary>
	/// Indexed by the boss form from GetForm, so forms 1 to 3 select entries 1 to 3.
	/// </summary>
	[NonSerialized]
	public static int[] FORM_TEXT_IDS = new int[]
	{
		0,
		10853,
		10854,
		10855
	};

	public virtual void InitForWorldBossLevelDetail(LevelMetaDataV2 level)
	{
		Init(MonoLevelDetailPageManager.FROM_MAP_TO_SPECIAL_LEVEL, level, MapGeneralLogicDataV2.SpecialLevelMode, false);
	}

	protected override void InitForNormalLevel()
	{
		// This page only runs on the special-level path, so the normal-level init throws.
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	protected override void InitForSpecialLevel()
	{
		// Order matters here: RefreshBossInfo sets _bossItem and _frames, which
		// RefreshEquipmentFrames and CreateBossFigure both use.
		MonoWorldBossLevelDetailManager monoWorldBossLevelDetailManager = this;
		RefreshTitle();
		RefreshStaminaButtons();
		RefreshEventMarks();
		monoWorldBossLevelDetailManager.RefreshBossInfo();
		RefreshEquipmentFrames();
		RefreshBuffText();
		monoWorldBossLevelDetailManager.CreateBossFigure();
	}

	private void RefreshBossInfo()
	{
		// Starts a new empty list, which RefreshEquipmentFrames then fills so that list indexes
		// match the drop indexes.
		_frames = new List<EquipmentOnlyIconFrame>();
		_bossItem = WorldBossGeneralLogic.GetBossItem();
		// The live stats are shown only when the level is neither locked nor closed. Every other
		// case falls through to the not-open text below.
		if (!_level.IsLocked(MapGeneralLogicDataV2.SpecialLevelMode))
		{
			if (!_level.IsClosed(MapGeneralLogicDataV2.SpecialLevelMode))
			{
				// Produces "label: count/limit", for example "label: 2/5" with two fights used out
				// of a limit of five.
				CommonMenuUIData.SetTextWithFont(base.transform.Find("FightCountText"), string.Format("{0}: {1}/{2}", LocalizationGeneralLogicData.GetText(FIGHT_COUNT_TEXT_ID), _bossItem.GetFightCount(), WorldBossGeneralLogicData.PerformFightLimit), CommonMenuUIData.ColorWhite, true);
				CommonMenuUIData.SetTextWithFont(base.transform.Find("LeftTimeText"), string.Format("{0}: {1}", LocalizationGeneralLogicData.GetText(PROGRESS_TEXT_ID), LocalizationGeneralLogicData.GetText(FORM_TEXT_IDS[_bossItem.GetForm()])), CommonMenuUIData.ColorWhite, true);
				CommonMenuUIData.SetTextWithFont(base.transform.Find("GroupText"), RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", WorldBossGeneralLogicData.GetGroupDescription(_bossItem.GetGroup())), ")"), CommonMenuUIData.ColorWhite, true);
				return;
			}
		}
		CommonMenuUIData.SetTextById(base.transform.Find("FightCountText"), NOT_OPEN_YET_TEXT_ID, CommonMenuUIData.ColorWhite, true);
		CommonMenuUIData.SetTextWithFont(base.transform.Find("LeftTimeText"), RuntimeServices.op_Addition(RuntimeServices.op_Addition(LocalizationGeneralLogicData.GetText(MonoWorldBossPanel.OPEN_TIME_TEXT_ID), ": "), _bossItem.GetOpenTimeText()), CommonMenuUIData.ColorWhite, true);
		// A zero scale hides the group label while leaving its object active.
		base.transform.Find("GroupText").localScale = Vector3.zero;
		if (!RuntimeServices.EqualityOperator(_fightButton, null))
		{
			_fightButton.Deactivate();
		}
	}

	protected override void RefreshEquipmentFrames()
	{
		int i = default(int);
		if (!RuntimeServices.EqualityOperator(_frames, null))
		{
			if (_frames.Count > 0)
			{
				for (i = 0; i < _frames.Count; i++)
				{
					_frames[i].DestroyView();
				}
			}
		}
		int[] equipmentIds = WorldBossGeneralLogicData.GetDropIds(_bossItem.GetForm(), _bossItem.GetGroup());
		if (equipmentIds.Length > 0)
		{
			for (i = 0; i < equipmentIds.Length; i++)
			{
				_frames.Add(new EquipmentOnlyIconFrame(new EquipmentCallback(EquipmentFrameButtonCallBack), equipmentIds[i]));
				_frames[i].GetTransform().parent = base.transform;
				// Lays out icons four per row. For example, i = 5 gives column 1 and row 1, so x =
				// FRAME_X_START + FRAME_X_DISTANCE and y = _frameYOffset - FRAME_X_DISTANCE. The
				// same spacing is used on both axes, and z = -0.1 draws the icons in front.
				_frames[i].GetTransform().localPosition = new Vector3(FRAME_X_START + FRAME_X_DISTANCE * (i % 4), _frameYOffset - FRAME_X_DISTANCE * (i / 4), -0.1f);
				_frames[i].GetTransform().localScale = Vector3.one * 0.8f;
				_frames[i].RefreshIcon();
			}
			// The heading is set only when there is at least one drop. With no drops, it is hidden
			// by zero scale.
			CommonMenuUIData.SetTextById(base.transform.Find("EquipmentText"), WORLDBOSS_EQUIPMENT_TEXT_ID, CommonMenuUIData.ColorWhite, true);
		}
		else
		{
			base.transform.Find("EquipmentText").localScale = Vector3.zero;
		}
	}

	private void CreateBossFigure()
	{
		int form = _bossItem.GetForm();
		Transform transform = base.transform.Find("FigureAnchor");
		Transform transform2 = null;
		// Forms 1, 2 and 3 each load their own NPC asset with their own scale and offset. Any
		// other form creates no figure, and the rendering setup below is skipped.
		if (form == 1)
		{
			transform2 = ((UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("NPC/NPC_370Fox0")) as GameObject).transform as Transform);
			transform2.parent = transform;
			(transform2.GetComponent(typeof(Animator)) as Animator).SetInteger("State", -1);
			transform2.localScale = Vector3.one * 1.6f;
			transform2.localPosition = new Vector3(-8, -89.89f, 0);
			transform2.localRotation = default(Quaternion);
		}
		else if (form == 2)
		{
			transform2 = ((UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("NPC/NPC_370")) as GameObject).transform as Transform);
			transform2.parent = transform;
			(transform2.GetComponent(typeof(Animator)) as Animator).SetInteger("State", -1);
			transform2.localScale = Vector3.one * 1.8f;
			transform2.localPosition = new Vector3(-122, -119f, 0);
			transform2.localRotation = default(Quaternion);
		}
		else if (form == 3)
		{
			transform2 = ((UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("NPC/NPC_370Fox2")) as GameObject).transform as Transform);
			transform2.parent = transform;
			(transform2.GetComponent(typeof(Animator)) as Animator).SetInteger("State", -1);
			transform2.localScale = Vector3.one;
			transform2.localPosition = new Vector3(-33, -62.48f, 0);
			transform2.localRotation = default(Quaternion);
		}
		// Swaps the mesh shader and moves the figure onto the HUD layer. Unity does not pass a
		// layer down to children, so every child transform is set in the loop as well.
		if (transform2 != null)
		{
			(transform2.GetComponentInChildren(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).material.shader = Shader.Find("Unlit/Transparent Colored");
			transform2.gameObject.layer = LayerMask.NameToLayer("HUDLayer");
			Component[] componentsInChildren = transform2.GetComponentsInChildren(typeof(Transform));
			int i = 0;
			Component[] array = componentsInChildren;
			for (int length = array.Length; i < length; i++)
			{
				Component val = array[i];
				(val as Transform).gameObject.layer = LayerMask.NameToLayer("HUDLayer");
			}
		}
	}

	protected override void RefreshBuffText()
	{
		// Both the buff id and its ratio are looked up by the level's meta id and its difficulty
		// in the current mode. An id of 0 or less means no buff.
		int levelBuffID = LevelDesignGlobalScript.GetLevelBuffID(_level.GetLvMetaId(), _level.GetDifficulty(_levelMode));
		float levelBuffRatio = LevelDesignGlobalScript.GetLevelBuffRatio(_level.GetLvMetaId(), _level.GetDifficulty(_levelMode));
		if (levelBuffID > 0)
		{
			Regex regex = new Regex("#1");
			string text = LocalizationGeneralLogicData.GetText(PossiveGeneralLogicDataV2.ItemIdTable[levelBuffID]);
			if (regex.IsMatch(text))
			{
				// Replaces the "#1" placeholder with the ratio as a percentage, so a ratio of 0.25
				// becomes "25".
				text = regex.Replace(text, RuntimeServices.op_Addition(string.Empty, levelBuffRatio * 100f));
			}
			// Keeps only the text after the first newline. If there is no newline, IndexOf returns
			// -1, the start becomes 0 and the whole text is kept.
			text = text.Substring(text.IndexOf("\n") + 1);
			CommonMenuUIData.SetTextWithFont(base.transform.Find("BuffText"), text, CommonMenuUIData.ColorVermilion, true);
			base.transform.Find("BuffText").localScale = Vector3.one * 7.5f;
		}
		else
		{
			base.transform.Find("BuffText").localScale = Vector3.zero;
		}
	}

	public override void FightCallBack()
	{
		// Blocks the fight once the count reaches the limit. The tag lookup stops a second dialog
		// from opening while one already exists.
		if (_bossItem.GetFightCount() >= WorldBossGeneralLogicData.PerformFightLimit)
		{
			if (!(GameObject.FindWithTag("GeneralSingleButtonDialog") != null))
			{
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name = "GeneralSingleButtonDialog";
				(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(FIGHT_TITLE_TEXT_ID, FIGHT_COUNT_LIMIT_TEXT_ID, CommonMenuUIData.TextId10006, null);
			}
		}
		else
		{
			base.FightCallBack();
		}
	}

	public override bool CanUseStaminaSaved(LevelMetaDataV2 level, int levelMode)
	{
		// Saved stamina is never offered for this level.
		return false;
	}

	protected override void RefreshAfterCharge()
	{
		base.RefreshAfterCharge();
		// After the base refresh, the fight button is deactivated again when the level is locked
		// or closed, matching RefreshBossInfo.
		if (!_level.IsLocked(MapGeneralLogicDataV2.SpecialLevelMode))
		{
			if (!_level.IsClosed(MapGeneralLogicDataV2.SpecialLevelMode))
			{
				return;
			}
		}
		if (!RuntimeServices.EqualityOperator(_fightButton, null))
		{
			_fightButton.Deactivate();
		}
	}

	public override void EquipmentFrameButtonCallBack(EquipmentMetaBase equipBase)
	{
		// Tapping a drop icon closes this page and the map page, then opens the equipment detail
		// page, unless one already exists. The level, the mode and the saved-stamina flag are
		// passed on to that page.
		Destroy();
		if ((bool)GameObject.FindWithTag("MapPageManager"))
		{
			(GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager)) as MonoMapPageManager).Destroy();
		}
		if (!(GameObject.Find("EquipmentDetailPageManager") != null))
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager")).name = "EquipmentDetailPageManager";
			(GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager)) as MonoEquipmentDetailPageManager).Init(equipBase, MonoEquipmentDetailPageManager.FROM_WORLDBOSS_LEVEL_BEGIN);
			(GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager)) as MonoEquipmentDetailPageManager).SetLevel(_level, _levelMode, _useSavedStamina);
		}
	}
}
