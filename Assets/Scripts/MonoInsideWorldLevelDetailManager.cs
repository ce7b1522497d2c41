/*
 * Builds the level detail page for an inside-world boss level. The page subclasses the shared
 * level detail page, and InitForSpecialLevel is its only supported entry. LevelInfoRefresh must
 * run first, because it fetches the player's boss item and starts a fresh frame list; the
 * equipment frames, the buff text and the boss figure all read that state afterwards. Whether the
 * mode is open decides what the page shows: either fight count, boss form and group, or a not-open
 * notice with the open time. Fight and equipment callbacks check the fight limit or hand off to
 * the equipment detail page.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Boo.Lang.Runtime;
using CompilerGenerated;
using UnityEngine;

[Serializable]
public class MonoInsideWorldLevelDetailManager : MonoLevelDetailPageManager
{
	[NonSerialized]
	private static int _frameRowTop;
	
	public MonoInsideWorldLevelDetailManager()
	{
	}
	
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
	public static int[] FORM_TEXT_IDS = new int[4]
	{
		0,
		10853,
		10854,
		10855
	};
	
	[NonSerialized]
	public static int PROGRESS_TEXT_ID = 10856;
	
	[NonSerialized]
	public static int WORLDBOSS_EQUIPMENT_TEXT_ID = 10860;
	
	/// <summary>
	/// Boss data shared by every refresh step and callback; it is set only in LevelInfoRefresh, so
	/// nothing may read it before that runs.
	/// </summary>
	private BossItem _bossItem;
	
	/// <summary>
	/// Opens the page in inside-world mode; the final false argument is passed through to the base
	/// Init unchanged.
	/// </summary>
	public virtual void InitForInsideWorldLevelDetail(LevelMetaDataV2 level)
	{
		Init(FROM_MAP_TO_INSIDE_WORLD_LEVEL, level, MapGeneralLogicDataV2.InsideWorld, false);
	}
	
	protected override void InitForNormalLevel()
	{
		// Reaching the normal-level path is treated as an invalid state, since this page only
		// handles inside-world levels.
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	protected override void InitForSpecialLevel()
	{
		// LevelInfoRefresh must stay ahead of RefreshEquipmentFrames and CreateShowCharacter,
		// because both read _bossItem and _frames, which it sets.
		base.RefreshTitle();
		base.RefreshStaminaButtons();
		base.RefreshEventMarks();
		LevelInfoRefresh();
		RefreshEquipmentFrames();
		RefreshBuffText();
		CreateShowCharacter();
	}
	
	private void LevelInfoRefresh()
	{
		// A new empty list is what RefreshEquipmentFrames expects, because it indexes each newly
		// added frame by the loop counter.
		_frames = new List<EquipmentOnlyIconFrame>();
		_bossItem = WorldBossGeneralLogic.GetMyBossItemForFight();
		// Only when the level is open and not the last dummy level does the page show fight
		// count, boss form and group; otherwise it shows the not-open text and the open time.
		if (_level.IsModeOpen(MapGeneralLogicDataV2.InsideWorld) && !_level.ThisIsTheLastDummyLevelForPlayer(MapGeneralLogicDataV2.InsideWorld))
		{
			// Count and limit form a "label: count/limit" string; for example, 2 fights against a
			// limit of 5 reads "label: 2/5".
			CommonMenuUIData.SetTextWithFont(transform.Find("FightCountText"), string.Format("{0}: {1}/{2}", LocalizationGeneralLogicData.GetText(FIGHT_COUNT_TEXT_ID), _bossItem.GetFightCount(), WorldBossGeneralLogicData.PerformFightLimit), CommonMenuUIData.ColorWhite, true);
			// The form number indexes FORM_TEXT_IDS directly, so forms 1 to 3 get their own text,
			// and form 0 maps to text id 0.
			CommonMenuUIData.SetTextWithFont(transform.Find("LeftTimeText"), $"{LocalizationGeneralLogicData.GetText(PROGRESS_TEXT_ID)}: {LocalizationGeneralLogicData.GetText(FORM_TEXT_IDS[_bossItem.GetForm()])}", CommonMenuUIData.ColorWhite, true);
			// The group description is wrapped in parentheses, giving "(group)".
			CommonMenuUIData.SetTextWithFont(transform.Find("GroupText"), RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", WorldBossGeneralLogicData.GetGroupDescription(_bossItem.GetGroup())), ")"), CommonMenuUIData.ColorWhite, true);
		}
		else
		{
			CommonMenuUIData.SetTextById(transform.Find("FightCountText"), NOT_OPEN_YET_TEXT_ID, CommonMenuUIData.ColorWhite, true);
			CommonMenuUIData.SetTextWithFont(transform.Find("LeftTimeText"), RuntimeServices.op_Addition(RuntimeServices.op_Addition(LocalizationGeneralLogicData.GetText(MonoWorldBossPanel.OPEN_TIME_TEXT_ID), ": "), _bossItem.GetOpenTimeText()), CommonMenuUIData.ColorWhite, true);
			// Zero scale hides the group label without deactivating its object.
			transform.Find("GroupText").localScale = Vector3.zero;
			if (!RuntimeServices.EqualityOperator(_fightButton, null))
			{
				_fightButton.ApplyHighlightShader();
			}
		}
	}
	
	protected override void RefreshEquipmentFrames()
	{
		int i;
		// Views from an earlier frame list are destroyed before new frames are built.
		if (!RuntimeServices.EqualityOperator(_frames, null) && _frames.Count > 0)
		{
			i = 0;
			while (i < _frames.Count)
			{
				_frames[i].DestroyView();
				i++;
			}
		}
		// Drop ids depend on both the boss form and the group, and each id gets one icon frame.
		int[] array = WorldBossGeneralLogicData.GetDropIds(_bossItem.GetForm(), _bossItem.GetGroup());
		if (array.Length > 0)
		{
			i = 0;
			while (i < array.Length)
			{
				// _frames[i] addresses the frame just added only while the list started empty,
				// which LevelInfoRefresh guarantees.
				_frames.Add(new EquipmentOnlyIconFrame(new EquipmentCallback(EquipmentFrameButtonCallBack), array[i]));
				_frames[i].GetTransform().parent = transform;
				// Four icons fill each row, and later rows step down by the same distance used
				// between columns; for example, i = 5 gives column 1 and row 1.
				_frames[i].GetTransform().localPosition = new Vector3(FRAME_X_START + FRAME_X_DISTANCE * (i % 4), _frameRowTop - FRAME_X_DISTANCE * (i / 4), -0.1f);
				_frames[i].GetTransform().localScale = Vector3.one * 0.8f;
				_frames[i].RefreshIcon();
				i++;
			}
			CommonMenuUIData.SetTextById(transform.Find("EquipmentText"), WORLDBOSS_EQUIPMENT_TEXT_ID, CommonMenuUIData.ColorWhite, true);
		}
		else
		{
			// With no drops, the equipment heading is hidden by scaling it to zero.
			transform.Find("EquipmentText").localScale = Vector3.zero;
		}
	}
	
	private void CreateShowCharacter()
	{
		// The form number selects the figure prefab; forms other than 1, 2 and 3 create no figure,
		// and the layer setup below is skipped.
		int bossType = _bossItem.GetForm();
		Transform transform = this.transform.Find("FigureAnchor");
		Transform transform2 = null;
		if (bossType == 1)
		{
			transform2 = (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("NPC/NPC_370Fox0")) as GameObject).transform;
			transform2.parent = transform;
			((Animator)transform2.GetComponent(typeof(Animator))).SetInteger("State", -1);
			transform2.localScale = Vector3.one * 1.6f;
			transform2.localPosition = new Vector3(-8f, -89.89f, 0f);
			transform2.localRotation = new Quaternion(0f, 0f, 0f, 0f);
		}
		else if (bossType == 2)
		{
			transform2 = (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("NPC/NPC_370")) as GameObject).transform;
			transform2.parent = transform;
			((Animator)transform2.GetComponent(typeof(Animator))).SetInteger("State", -1);
			transform2.localScale = Vector3.one * 1.8f;
			transform2.localPosition = new Vector3(-122f, -119f, 0f);
			transform2.localRotation = new Quaternion(0f, 0f, 0f, 0f);
		}
		else if (bossType == 3)
		{
			transform2 = (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("NPC/NPC_370Fox2")) as GameObject).transform;
			transform2.parent = transform;
			((Animator)transform2.GetComponent(typeof(Animator))).SetInteger("State", -1);
			transform2.localScale = Vector3.one;
			transform2.localPosition = new Vector3(-33f, -62.48f, 0f);
			transform2.localRotation = new Quaternion(0f, 0f, 0f, 0f);
		}
		if (transform2 != null)
		{
			((SkinnedMeshRenderer)transform2.GetComponentInChildren(typeof(SkinnedMeshRenderer))).material.shader = Shader.Find("Unlit/Transparent Colored");
			transform2.gameObject.layer = LayerMask.NameToLayer("HUDLayer");
			// GetComponentsInChildren includes the root transform, so the loop also covers the
			// figure's own object.
			Component[] componentsInChildren = transform2.GetComponentsInChildren(typeof(Transform));
			int num = 0;
			Component[] array = componentsInChildren;
			for (int length = array.Length; num < length; num++)
			{
				(array[num] as Transform).gameObject.layer = LayerMask.NameToLayer("HUDLayer");
			}
		}
	}
	
	protected override void RefreshBuffText()
	{
		// Buff id and ratio are both looked up from the level's meta id and its progress in the
		// current mode; an id of 0 or less means no buff.
		int levelBuffID = LevelDesignGlobalScript.GetLevelBuffID(_level.GetLvMetaId(), _level.GetProgressValue(_levelMode));
		float levelBuffRatio = LevelDesignGlobalScript.GetLevelBuffRatio(_level.GetLvMetaId(), _level.GetProgressValue(_levelMode));
		if (levelBuffID > 0)
		{
			Regex regex = new Regex("#1");
			string text = LocalizationGeneralLogicData.GetText(PossiveGeneralLogicDataV2.ItemIdTable[levelBuffID]);
			if (regex.IsMatch(text))
			{
				// "#1" is replaced by the ratio as a percentage; for example, a ratio of 0.5
				// inserts "50".
				text = regex.Replace(text, RuntimeServices.op_Addition(string.Empty, levelBuffRatio * 100f));
			}
			// Everything up to and including the first newline is dropped; with no newline,
			// IndexOf returns -1, so Substring(0) keeps the whole text.
			text = text.Substring(text.IndexOf("\n") + 1);
			CommonMenuUIData.SetTextWithFont(transform.Find("BuffText"), text, CommonMenuUIData.ColorVermilion, true);
			// The label is shown at a fixed scale of 7.5, and zero scale hides it when there is no
			// buff.
			transform.Find("BuffText").localScale = Vector3.one * 7.5f;
		}
		else
		{
			transform.Find("BuffText").localScale = Vector3.zero;
		}
	}
	
	public override void FightCallBack()
	{
		// Once the fight count reaches the limit, a notice replaces the fight.
		if (_bossItem.GetFightCount() >= WorldBossGeneralLogicData.PerformFightLimit)
		{
			// The tag check keeps a second limit dialog from opening while one is already up.
			if (GameObject.FindWithTag("GeneralSingleButtonDialog") == null)
			{
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name = "GeneralSingleButtonDialog";
				((MonoGeneralSingleButtonDialog)GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog))).Init(FIGHT_TITLE_TEXT_ID, FIGHT_COUNT_LIMIT_TEXT_ID, CommonMenuUIData.TextId10006, null);
			}
		}
		else
		{
			// Below the limit, the shared fight flow from the base page runs.
			base.FightCallBack();
		}
	}
	
	public override bool CanUseStaminaSaved(LevelMetaDataV2 level, int levelMode)
	{
		// Saved stamina can never be used on these levels, whatever level or mode is passed.
		return false;
	}
	
	protected override void RefreshAfterCharge()
	{
		base.RefreshAfterCharge();
		// The early return mirrors the open branch of LevelInfoRefresh: the highlight is
		// applied only when the level is not open.
		if (_level.IsModeOpen(MapGeneralLogicDataV2.InsideWorld) && !_level.ThisIsTheLastDummyLevelForPlayer(MapGeneralLogicDataV2.InsideWorld))
		{
			return;
		}
		if (!RuntimeServices.EqualityOperator(_fightButton, null))
		{
			_fightButton.ApplyHighlightShader();
		}
	}

	public override void EquipmentFrameButtonCallBack(EquipmentMetaBase equipBase)
	{
		// This page, and the map page if one exists, are torn down before the equipment detail
		// page opens.
		Destroy();
		if ((bool)GameObject.FindWithTag("MapPageManager"))
		{
			((MonoMapPageManager)GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager))).Destroy();
		}
		if (GameObject.Find("EquipmentDetailPageManager") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager")).name = "EquipmentDetailPageManager";
			((MonoEquipmentDetailPageManager)GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager))).Init(equipBase, MonoEquipmentDetailPageManager.FROM_WORLDBOSS_LEVEL_BEGIN);
			((MonoEquipmentDetailPageManager)GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager))).SetLevel(_level, _levelMode, _useSavedStamina);
		}
	}
}
