/*
 * Builds and runs a page that shows another player's equipment. Awake creates the back button.
 * Init places an equipment frame group, a three-line stats panel and, when the friend has items in
 * slots 1 to 3, a player figure, all positioned relative to the back button. Update passes input
 * to the button and frames and updates the figure, but does nothing while any of five tagged
 * dialogs is open. The origin code `_scanior` given to Init decides where the two exits go:
 * tapping a frame opens the equipment detail page with a matching origin, and back rebuilds the
 * page the user came from. Both exits end by calling Destroy, which removes everything this page
 * built.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using CompilerGenerated;

[Serializable]
public class MonoFriendDetailPageManager : MonoBehaviour
{
	[NonSerialized]
	public static int EQUIPMENT_FRAME_WIDTH = 139;
	/// <summary>
	/// Text ids passed to LocalizationGeneralLogicData.GetText to build the prefixes of the cost,
	/// power and HP labels in Init.
	/// </summary>
	[NonSerialized]
	public static int COST_TEXT_ID = 10032;
	[NonSerialized]
	public static int POWER_TEXT_ID = 10033;
	[NonSerialized]
	public static int HP_TEXT_ID = 10034;
	/// <summary>
	/// Origin codes 1 to 12 stored in _scanior; Init, ShowEquipmentDetailCallback and BackCallBack
	/// branch on them, and both callbacks throw INVALID_STATE_EXCEPTION for any other value.
	/// </summary>
	[NonSerialized]
	public static int FROM_VIEW_FRIENDLIST_PAGE = 1;
	[NonSerialized]
	public static int FROM_VIEW_SEARCH_FRIEND_PAGE = 2;
	[NonSerialized]
	public static int FROM_VIEW_FIGHT_FRIEND_PAGE = 3;
	[NonSerialized]
	public static int FROM_LEVEL_END_ADD_FRIEND_PAGE = 4;
	[NonSerialized]
	public static int FROM_NOTIFICATION = 5;
	[NonSerialized]
	public static int FROM_MY_COMMUNITY = 6;
	[NonSerialized]
	public static int FROM_VIEW_PVP_FRIEND_PAGE = 7;
	[NonSerialized]
	public static int FROM_VIEW_PVP_COMMUNITY_PAGE = 8;
	[NonSerialized]
	public static int FROM_COMMUNITY_RANK_BOX_PAGE_VIA_MAP = 9;
	[NonSerialized]
	public static int FROM_COMMUNITY_RANK_BOX_PAGE_VIA_MY_COMMUNITY = 10;
	[NonSerialized]
	public static int FROM_WORLDBOSS_RANK = 11;
	[NonSerialized]
	public static int FROM_INSIDEWORLD_RANK = 12;
	/// <summary>
	/// Uniform local scale given to each stats label in Init, so Vector3.one * 5.4 gives (5.4, 5.4,
	/// 5.4).
	/// </summary>
	[NonSerialized]
	private static float LABEL_SCALE = 5.4f;
	/// <summary>
	/// Origin code set by Init; it stays 0 until Init runs with a non-null friend, and 0 matches no
	/// FROM_ constant, so both callbacks would throw before that.
	/// </summary>
	private int _scanior;
	private BackButton _backButton;
	private BaseStaticPanel _equipGeneralDataPanel;
	private GameObject _equipmentFrameGroupView;
	private PlayerFigureV2 _playerFigure;
	/// <summary>
	/// One frame per equipment slot, where an entry's index is the slot index it passes back to
	/// ShowEquipmentDetailCallback.
	/// </summary>
	private EquipmentFrame[] _equipFrameList;
	private FriendItemV2 _friendBase;
	/// <summary>
	/// This field, _levelMode and _useStaminaSaved are filled only by SetLevel and are read only on
	/// the fight and PvP paths of the two callbacks; until then they hold null, 0 and false.
	/// </summary>
	private LevelMetaDataV2 _level;
	private int _levelMode;
	private bool _useStaminaSaved;

	/// <summary>
	/// Runs on instantiation, before Init can be called, which matters because Init places the
	/// frame group at this button's transform position.
	/// </summary>
	public virtual void Awake()
	{
		var gameObject = (Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as GameObject);
		// The button's callback goes to BackCallBack, which fires from _backButton.ProcessInput
		// inside Update.
		_backButton = new BackButton(gameObject.transform, new ButtonCallback(delegate
		{
			BackCallBack();
		}));
	}

	/// <summary>
	/// Builds the page for one friend; a null friend returns at once with nothing built and
	/// _scanior left unchanged.
	/// </summary>
	public virtual void Init(FriendItemV2 friendBase, int scanior)
	{
		if (RuntimeServices.EqualityOperator(friendBase, null))
		{
			return;
		}
		_scanior = scanior;
		_friendBase = friendBase;
		FriendGeneralLogicV2.ClearFriendFlag(_friendBase);
		_equipmentFrameGroupView = (Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EditTeamFrameGroup")) as GameObject);
		// The frame group starts at the back button's position, then moves 90 units down and takes
		// x = half the screen width minus 550; a width of 1920 gives x = 410.
		_equipmentFrameGroupView.transform.position = _backButton.GetButtonTransform().position;
		float y = _equipmentFrameGroupView.transform.position.y - 90f;
		Vector3 position = _equipmentFrameGroupView.transform.position;
		position.y = y;
		_equipmentFrameGroupView.transform.position = position;
		var num = GlobalVars.GetScreenWidthForAspect() / 2 - 550;
		Vector3 position2 = _equipmentFrameGroupView.transform.position;
		position2.x = num;
		_equipmentFrameGroupView.transform.position = position2;
		// Panel with font size BASE_FONTSIZE + 10 and three labels, indices 0 to 2, filled with
		// cost, power and HP in that order.
		_equipGeneralDataPanel = new BaseStaticPanel(BaseStaticPanel.BASE_FONTSIZE + 10);
		_equipGeneralDataPanel.Init(3);
		// Label 0 reads the cost text, the sum of equipped items' power, a slash and the friend's
		// power, for example "… 35 / 50".
		CommonMenuUIData.SetTextWithFont(_equipGeneralDataPanel.GetItemLabel(0), LocalizationGeneralLogicData.GetText(COST_TEXT_ID) + " " + _friendBase.GetEquipedItemsPowerSum() + " / " + _friendBase.GetPower(), CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextWithFont(_equipGeneralDataPanel.GetItemLabel(1), LocalizationGeneralLogicData.GetText(POWER_TEXT_ID) + " " + _friendBase.GetEquipedItemsScore(), CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextWithFont(_equipGeneralDataPanel.GetItemLabel(2), LocalizationGeneralLogicData.GetText(HP_TEXT_ID) + " " + _friendBase.GetMaxHp(), CommonMenuUIData.ColorGrayMedium, true);
		_equipGeneralDataPanel.GetItemLabel(0).localScale = Vector3.one * LABEL_SCALE;
		_equipGeneralDataPanel.GetItemLabel(1).localScale = Vector3.one * LABEL_SCALE;
		_equipGeneralDataPanel.GetItemLabel(2).localScale = Vector3.one * LABEL_SCALE;
		// The panel is placed relative to the already moved frame group, 110 units left and 153
		// below it, with z fixed at 150, so these steps must follow the group's placement.
		var x = _equipmentFrameGroupView.transform.position.x - 110f;
		Vector3 position3 = _equipGeneralDataPanel.GetTransform().position;
		position3.x = x;
		_equipGeneralDataPanel.GetTransform().position = position3;
		var y2 = _equipmentFrameGroupView.transform.position.y - 153f;
		Vector3 position4 = _equipGeneralDataPanel.GetTransform().position;
		position4.y = y2;
		_equipGeneralDataPanel.GetTransform().position = position4;
		var num2 = 150;
		Vector3 position5 = _equipGeneralDataPanel.GetTransform().position;
		position5.z = num2;
		_equipGeneralDataPanel.GetTransform().position = position5;
		// A figure is built only when none exists yet and at least one of slots 1 to 3 has
		// non-zero power. Otherwise _playerFigure stays null, and Update, Destroy and the depth
		// step below all skip it.
		if (RuntimeServices.EqualityOperator(_playerFigure, null) && (_friendBase.GetEquipedItemPower(1) != 0 || _friendBase.GetEquipedItemPower(2) != 0 || _friendBase.GetEquipedItemPower(3) != 0))
		{
			// Arguments come from the friend's slots: slot 7 power first, then slots 1 to 3 as an
			// array, then slot 0 power.
			_playerFigure = new PlayerFigureV2(_friendBase.GetEquipedItemPower(7), new int[3]
			{
				_friendBase.GetEquipedItemPower(1),
				_friendBase.GetEquipedItemPower(2),
				_friendBase.GetEquipedItemPower(3)
			}, _friendBase.GetEquipedItemPower(0));
			var num3 = 200;
			Vector3 position6 = _playerFigure.GetTransform().position;
			position6.z = num3;
			_playerFigure.GetTransform().position = position6;
		}
		// Needs _friendBase and _equipmentFrameGroupView set above, since each frame reads slot
		// data and looks up a child of the group.
		InitEquipmentFrame();
		// For the fight, level-end and both PvP origins, the depths set above (150 and 200) are
		// overridden. The back button, frame group and panel move to z = 100, and the figure moves
		// to 100.5.
		if (_scanior == FROM_VIEW_FIGHT_FRIEND_PAGE
			|| _scanior == FROM_LEVEL_END_ADD_FRIEND_PAGE
			|| _scanior == FROM_VIEW_PVP_FRIEND_PAGE
			|| _scanior == FROM_VIEW_PVP_COMMUNITY_PAGE)
		{
			// GameObject.Find returns null when no object named GeneralFG exists, and then this
			// line throws.
			GameObject.Find("GeneralFG").transform.localScale = CommonMenuUIData.ScaleLarge;
			var num4 = 100;
			Vector3 position7 = _backButton.GetButtonTransform().position;
			position7.z = num4;
			_backButton.GetButtonTransform().position = position7;
			if (_playerFigure != null)
			{
				float z = 100.5f;
				Vector3 position8 = _playerFigure.GetTransform().position;
				position8.z = z;
				_playerFigure.GetTransform().position = position8;
			}
			var num5 = 100;
			Vector3 position9 = _equipmentFrameGroupView.transform.position;
			position9.z = num5;
			_equipmentFrameGroupView.transform.position = position9;
			var num6 = 100;
			Vector3 position10 = _equipGeneralDataPanel.GetTransform().position;
			position10.z = num6;
			_equipGeneralDataPanel.GetTransform().position = position10;
		}
	}

	/// <summary>
	/// Fills indices 0 to 6, so EquipmentNum - 1 must be at least 7. Any further entries stay null,
	/// and Update and Destroy skip them with their null checks.
	/// </summary>
	private void InitEquipmentFrame()
	{
		_equipFrameList = new EquipmentFrame[PlayerGeneralLogicDataV2.EquipmentNum - 1];
		// Slot 0 uses the CostumeFrame child, slots 1 to 3 the WeaponFrame children and slots 4 to
		// 6 the SkillFrame children; a missing child makes Find return null and .gameObject throw.
		_equipFrameList[0] = new EquipmentFrame(new IntCallback(ShowEquipmentDetailCallback), 0, _friendBase.GetEquipedItemId(0), _friendBase.GetEquipedItemLevel(0), _friendBase.GetEquipedItemStar(0), (_equipmentFrameGroupView.transform.Find("CostumeFrame")).gameObject);
		_equipFrameList[1] = new EquipmentFrame(new IntCallback(ShowEquipmentDetailCallback), 1, _friendBase.GetEquipedItemId(1), _friendBase.GetEquipedItemLevel(1), _friendBase.GetEquipedItemStar(1), (_equipmentFrameGroupView.transform.Find("WeaponFrame1")).gameObject);
		_equipFrameList[2] = new EquipmentFrame(new IntCallback(ShowEquipmentDetailCallback), 2, _friendBase.GetEquipedItemId(2), _friendBase.GetEquipedItemLevel(2), _friendBase.GetEquipedItemStar(2), (_equipmentFrameGroupView.transform.Find("WeaponFrame2")).gameObject);
		_equipFrameList[3] = new EquipmentFrame(new IntCallback(ShowEquipmentDetailCallback), 3, _friendBase.GetEquipedItemId(3), _friendBase.GetEquipedItemLevel(3), _friendBase.GetEquipedItemStar(3), (_equipmentFrameGroupView.transform.Find("WeaponFrame3")).gameObject);
		_equipFrameList[4] = new EquipmentFrame(new IntCallback(ShowEquipmentDetailCallback), 4, _friendBase.GetEquipedItemId(4), _friendBase.GetEquipedItemLevel(4), _friendBase.GetEquipedItemStar(4), (_equipmentFrameGroupView.transform.Find("SkillFrame1")).gameObject);
		_equipFrameList[5] = new EquipmentFrame(new IntCallback(ShowEquipmentDetailCallback), 5, _friendBase.GetEquipedItemId(5), _friendBase.GetEquipedItemLevel(5), _friendBase.GetEquipedItemStar(5), (_equipmentFrameGroupView.transform.Find("SkillFrame2")).gameObject);
		_equipFrameList[6] = new EquipmentFrame(new IntCallback(ShowEquipmentDetailCallback), 6, _friendBase.GetEquipedItemId(6), _friendBase.GetEquipedItemLevel(6), _friendBase.GetEquipedItemStar(6), (_equipmentFrameGroupView.transform.Find("SkillFrame3")).gameObject);
	}

	public virtual void Start()
	{
	}

	/// <summary>
	/// Runs each frame. It returns early while any of the five tagged dialogs exists, so during
	/// that time no input reaches the button or frames and the figure is not updated.
	/// </summary>
	public virtual void Update()
	{
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("QuitConfirmDialog") != null || GameObject.FindWithTag("ViewFriendDetailDialog") != null)
		{
			return;
		}
		if (_backButton != null)
		{
			_backButton.ProcessInput();
		}
		if (_equipFrameList != null)
		{
			// Null entries are skipped, so a partly filled array is fine here.
			for (var i = 0; i < _equipFrameList.Length; i++)
			{
				if (_equipFrameList[i] != null)
				{
					_equipFrameList[i].ProcessInput();
				}
			}
		}
		if (_playerFigure != null)
		{
			_playerFigure.Update();
		}
	}

	/// <summary>
	/// Tears down the frames, panel, frame group, back button, this game object and finally the
	/// figure. Destroy(x) with an argument resolves to Unity's Object.Destroy, not to this method.
	/// </summary>
	public virtual void Destroy()
	{
		if (_equipFrameList != null)
		{
			for (var i = 0; i < _equipFrameList.Length; i++)
			{
				if (_equipFrameList[i] != null)
				{
					_equipFrameList[i].Destroy();
				}
			}
		}
		if (_equipGeneralDataPanel != null)
		{
			_equipGeneralDataPanel.Destroy();
		}
		// The bool cast uses Unity's object test, which is false for both null and already
		// destroyed objects.
		if ((bool)_equipmentFrameGroupView)
		{
			Destroy(_equipmentFrameGroupView);
		}
		if (_backButton != null)
		{
			_backButton.DestroyButton();
		}
		// Unity defers the actual destruction until the end of the frame, so the lines after this
		// still run and the fields stay readable.
		Destroy(base.gameObject);
		if (_playerFigure != null)
		{
			// The figure is destroyed and the field dropped, so that Update skips it.
			_playerFigure.Destroy();
			_playerFigure = null;
		}
	}

	/// <summary>
	/// Called by a frame with its slot index. It returns without change when the slot's item id is
	/// 0, so empty slots open nothing.
	/// </summary>
	public virtual void ShowEquipmentDetailCallback(int equipIx)
	{
		var equipmentTypeId = _friendBase.GetEquipedItemId(equipIx);
		if (equipIx < 0 || equipmentTypeId == 0)
		{
			return;
		}
		// The detail page manager is created only if none with that name exists. The lookups below
		// go by tag, so they rely on the prefab carrying the EquipmentDetailPageManager tag.
		if (GameObject.Find("EquipmentDetailPageManager") == null)
		{
			var gameObject = (Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager")) as GameObject);
			gameObject.name = "EquipmentDetailPageManager";
		}
		// Metadata for the tapped slot: item id, level, star, skill count cast to byte, and the
		// slot's skill ids and skill levels.
		var metaData = new EquipmentMetaBase(_friendBase.GetEquipedItemId(equipIx), _friendBase.GetEquipedItemLevel(equipIx), _friendBase.GetEquipedItemStar(equipIx), (byte)_friendBase.GetEquipedItemSkillCount(equipIx), _friendBase.GetEquipedItemSkillIdsAt(equipIx), _friendBase.GetEquipedItemSkillLevelsAt(equipIx));
		var scanior = _scanior;
		// Each origin maps to its own origin code on MonoEquipmentDetailPageManager, which
		// presumably decides where that page returns to.
		if (scanior == FROM_VIEW_FRIENDLIST_PAGE)
		{
			(GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager)) as MonoEquipmentDetailPageManager).InitForFriendItemDetail(metaData, _friendBase, MonoEquipmentDetailPageManager.FROM_FRIEND_EQUIPS_VIEW_DETAIL);
		}
		else if (scanior == FROM_MY_COMMUNITY)
		{
			(GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager)) as MonoEquipmentDetailPageManager).InitForFriendItemDetail(metaData, _friendBase, MonoEquipmentDetailPageManager.FROM_COMMUNITY_EQUIPS_VIEW_DETAIL);
		}
		else if (scanior == FROM_VIEW_SEARCH_FRIEND_PAGE)
		{
			(GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager)) as MonoEquipmentDetailPageManager).InitForFriendItemDetail(metaData, _friendBase, MonoEquipmentDetailPageManager.FROM_FRIEND_SEARCH_EQUIPS_VIEW_DETAIL);
		}
		else if (scanior == FROM_NOTIFICATION)
		{
			(GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager)) as MonoEquipmentDetailPageManager).InitForFriendItemDetail(metaData, _friendBase, MonoEquipmentDetailPageManager.FROM_NOTIFICATION_EQUIPS_VIEW_DETAIL);
		}
		else if (scanior == FROM_VIEW_FIGHT_FRIEND_PAGE)
		{
			// On the fight, both PvP and level-end paths, an existing map page manager is
			// destroyed before the detail page opens; only the fight path also forwards the stored
			// level data through SetLevel.
			if ((bool)GameObject.FindWithTag("MapPageManager"))
			{
				(GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager)) as MonoMapPageManager).Destroy();
			}
			(GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager)) as MonoEquipmentDetailPageManager).InitForFriendItemDetail(metaData, _friendBase, MonoEquipmentDetailPageManager.FROM_VIEW_FIGHT_EQUIPS_VIEW_DETAIL);
			(GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager)) as MonoEquipmentDetailPageManager).SetLevel(_level, _levelMode, _useStaminaSaved);
		}
		else if (scanior == FROM_VIEW_PVP_FRIEND_PAGE)
		{
			if ((bool)GameObject.FindWithTag("MapPageManager"))
			{
				(GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager)) as MonoMapPageManager).Destroy();
			}
			(GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager)) as MonoEquipmentDetailPageManager).InitForFriendItemDetail(metaData, _friendBase, MonoEquipmentDetailPageManager.FROM_VIEW_PVP_FRIEND_EQUIPS_VIEW_DETAIL);
		}
		else if (scanior == FROM_VIEW_PVP_COMMUNITY_PAGE)
		{
			if ((bool)GameObject.FindWithTag("MapPageManager"))
			{
				(GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager)) as MonoMapPageManager).Destroy();
			}
			(GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager)) as MonoEquipmentDetailPageManager).InitForFriendItemDetail(metaData, _friendBase, MonoEquipmentDetailPageManager.FROM_VIEW_PVP_COMMUNITY_EQUIPS_VIEW_DETAIL);
		}
		else if (scanior == FROM_LEVEL_END_ADD_FRIEND_PAGE)
		{
			if ((bool)GameObject.FindWithTag("MapPageManager"))
			{
				(GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager)) as MonoMapPageManager).Destroy();
			}
			(GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager)) as MonoEquipmentDetailPageManager).InitForFriendItemDetail(metaData, _friendBase, MonoEquipmentDetailPageManager.FROM_LEVEL_END_EQUIPS_VIEW_DETAIL);
		}
		else if (scanior == FROM_COMMUNITY_RANK_BOX_PAGE_VIA_MAP)
		{
			(GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager)) as MonoEquipmentDetailPageManager).InitForFriendItemDetail(metaData, _friendBase, MonoEquipmentDetailPageManager.FROM_VIEW_COMMUNITY_RANK_BOX_PAGE_VIA_MAP);
		}
		else if (scanior == FROM_COMMUNITY_RANK_BOX_PAGE_VIA_MY_COMMUNITY)
		{
			(GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager)) as MonoEquipmentDetailPageManager).InitForFriendItemDetail(metaData, _friendBase, MonoEquipmentDetailPageManager.FROM_VIEW_COMMUNITY_RANK_BOX_PAGE_VIA_MY_COMMUNITY);
		}
		else if (scanior == FROM_WORLDBOSS_RANK)
		{
			(GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager)) as MonoEquipmentDetailPageManager).InitForFriendItemDetail(metaData, _friendBase, MonoEquipmentDetailPageManager.FROM_WORLDBOSS_RANK);
		}
		else if (scanior == FROM_INSIDEWORLD_RANK)
		{
			(GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager)) as MonoEquipmentDetailPageManager).InitForFriendItemDetail(metaData, _friendBase, MonoEquipmentDetailPageManager.FROM_INSIDEWORLD_RANK);
		}
		else
		{
			// An unknown origin throws before Destroy below, so this page stays on screen.
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		// Once the detail page is set up, this page removes itself.
		Destroy();
	}

	/// <summary>
	/// Checks the origin against all twelve codes and throws before anything is torn down. It then
	/// destroys this page and rebuilds the origin page, but only when that page is not already
	/// present.
	/// </summary>
	public virtual void BackCallBack()
	{
		var scanior = _scanior;
		if (scanior != FROM_VIEW_FRIENDLIST_PAGE
            && scanior != FROM_VIEW_SEARCH_FRIEND_PAGE
            && scanior != FROM_VIEW_FIGHT_FRIEND_PAGE
            && scanior != FROM_LEVEL_END_ADD_FRIEND_PAGE
            && scanior != FROM_NOTIFICATION
            && scanior != FROM_MY_COMMUNITY
            && scanior != FROM_VIEW_PVP_FRIEND_PAGE
            && scanior != FROM_VIEW_PVP_COMMUNITY_PAGE
            && scanior != FROM_COMMUNITY_RANK_BOX_PAGE_VIA_MAP
            && scanior != FROM_COMMUNITY_RANK_BOX_PAGE_VIA_MY_COMMUNITY
            && scanior != FROM_WORLDBOSS_RANK
            && scanior != FROM_INSIDEWORLD_RANK)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		Destroy();
		// Still readable after Destroy, because Destroy does not touch _scanior and the object's
		// removal is deferred.
		var scanior2 = _scanior;
		if (scanior2 == FROM_VIEW_FRIENDLIST_PAGE)
		{
			// An existing FriendBoxPageManager is left as it is; a new one is created, renamed and
			// set to DIRECTLY_VIEW_BOX.
			if (GameObject.Find("FriendBoxPageManager") == null)
			{
				var gameObject = (Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendBoxPageManager")) as GameObject);
				gameObject.name = "FriendBoxPageManager";
				(GameObject.Find("FriendBoxPageManager").GetComponent(typeof(MonoFriendBoxPageManager)) as MonoFriendBoxPageManager).Init(MonoFriendBoxPageManager.DIRECTLY_VIEW_BOX);
			}
		}
		else if (scanior2 == FROM_VIEW_SEARCH_FRIEND_PAGE)
		{
			// Search returns to two objects: the friend detail dialog with FROM_SEARCH_FRIEND, and
			// the search page initialised with FROM_TOP_TO_FRIEND_SEARCH and string.Empty.
			if (GameObject.Find("ViewFriendDetailDialog") == null)
			{
				var gameObject = (Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/ViewFriendDetailDialog")) as GameObject);
				gameObject.name = "ViewFriendDetailDialog";
				(GameObject.FindWithTag("ViewFriendDetailDialog").GetComponent(typeof(MonoViewFriendDetailDialog)) as MonoViewFriendDetailDialog).Init(0, _friendBase, MonoViewFriendDetailDialog.FROM_SEARCH_FRIEND);
			}
			if (GameObject.Find("FriendSearchPageManager") == null)
			{
				var gameObject = (Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendSearchPageManager")) as GameObject);
				gameObject.name = "FriendSearchPageManager";
				(GameObject.Find("FriendSearchPageManager").GetComponent(typeof(MonoFriendSearchPageManager)) as MonoFriendSearchPageManager).Init(MonoFriendSearchPageManager.FROM_TOP_TO_FRIEND_SEARCH, string.Empty);
			}
		}
		else if (scanior2 == FROM_VIEW_FIGHT_FRIEND_PAGE)
		{
			// The fight and PvP paths load the ForLevel dialog asset but rename it
			// ViewFriendDetailDialog, then forward the stored level data through SetLevel.
			if (GameObject.Find("ViewFriendDetailDialog") == null)
			{
				var gameObject = (Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/ViewFriendDetailDialogForLevel")) as GameObject);
				gameObject.name = "ViewFriendDetailDialog";
				(GameObject.FindWithTag("ViewFriendDetailDialog").GetComponent(typeof(MonoViewFriendDetailDialog)) as MonoViewFriendDetailDialog).Init(0, _friendBase, MonoViewFriendDetailDialog.FROM_BOX_FIGHT_VIEW_DETAIL);
				(GameObject.FindWithTag("ViewFriendDetailDialog").GetComponent(typeof(MonoViewFriendDetailDialog)) as MonoViewFriendDetailDialog).SetLevel(_level, _levelMode, _useStaminaSaved);
			}
		}
		else if (scanior2 == FROM_VIEW_PVP_FRIEND_PAGE)
		{
			if (GameObject.Find("ViewFriendDetailDialog") == null)
			{
				var gameObject = (Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/ViewFriendDetailDialogForLevel")) as GameObject);
				gameObject.name = "ViewFriendDetailDialog";
				(GameObject.FindWithTag("ViewFriendDetailDialog").GetComponent(typeof(MonoViewFriendDetailDialog)) as MonoViewFriendDetailDialog).Init(0, _friendBase, MonoViewFriendDetailDialog.PVP_FRIEND_VIEW_DETAIL);
				(GameObject.FindWithTag("ViewFriendDetailDialog").GetComponent(typeof(MonoViewFriendDetailDialog)) as MonoViewFriendDetailDialog).SetLevel(_level, _levelMode, _useStaminaSaved);
			}
		}
		else if (scanior2 == FROM_VIEW_PVP_COMMUNITY_PAGE)
		{
			if (GameObject.Find("ViewFriendDetailDialog") == null)
			{
				var gameObject = (Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/ViewFriendDetailDialogForLevel")) as GameObject);
				gameObject.name = "ViewFriendDetailDialog";
				(GameObject.FindWithTag("ViewFriendDetailDialog").GetComponent(typeof(MonoViewFriendDetailDialog)) as MonoViewFriendDetailDialog).Init(0, _friendBase, MonoViewFriendDetailDialog.PVP_COMMUNITY_VIEW_DETAIL);
				(GameObject.FindWithTag("ViewFriendDetailDialog").GetComponent(typeof(MonoViewFriendDetailDialog)) as MonoViewFriendDetailDialog).SetLevel(_level, _levelMode, _useStaminaSaved);
			}
		}
		else if (scanior2 == FROM_LEVEL_END_ADD_FRIEND_PAGE)
		{
			// Level end reopens the plain friend dialog with FROM_LEVEL_END_ADD_FRIEND and passes
			// no level data.
			if (GameObject.Find("ViewFriendDetailDialog") == null)
			{
				var gameObject = (Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/ViewFriendDetailDialog")) as GameObject);
				gameObject.name = "ViewFriendDetailDialog";
				(GameObject.FindWithTag("ViewFriendDetailDialog").GetComponent(typeof(MonoViewFriendDetailDialog)) as MonoViewFriendDetailDialog).Init(0, _friendBase, MonoViewFriendDetailDialog.FROM_LEVEL_END_ADD_FRIEND);
			}
		}
		else if (scanior2 == FROM_NOTIFICATION)
		{
			// The presence check goes by tag but the Init lookup goes by name, so the prefab needs
			// both that tag and the assigned name to match.
			if (GameObject.FindWithTag("NotificationBoxPageManager") == null)
			{
				var gameObject = (Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/NotificationBoxPageManager")) as GameObject);
				gameObject.name = "NotificationBoxPageManager";
				(GameObject.Find("NotificationBoxPageManager").GetComponent(typeof(MonoNotificationBoxPageManager)) as MonoNotificationBoxPageManager).Init();
			}
		}
		else if (scanior2 == FROM_MY_COMMUNITY)
		{
			if (GameObject.FindWithTag("MyCommunityPageManager") == null)
			{
				var gameObject = (Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/MyCommunityPageManager")) as GameObject);
				gameObject.name = "MyCommunityPageManager";
				(GameObject.Find("MyCommunityPageManager").GetComponent(typeof(MonoMyCommunityPageManager)) as MonoMyCommunityPageManager).Init();
			}
		}
		else if (scanior2 == FROM_COMMUNITY_RANK_BOX_PAGE_VIA_MAP)
		{
			// Both rank-box origins rebuild the same menu bar on its member progress page and
			// differ only in the origin passed: map or my community.
			if (GameObject.FindWithTag("CommunityRankBoxPageMenuBar") == null)
			{
				var gameObject = (Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/CommunityRankBoxPageMenuBar")) as GameObject);
				gameObject.name = "CommunityRankBoxPageMenuBar";
				(GameObject.FindWithTag("CommunityRankBoxPageMenuBar").GetComponent(typeof(MonoCommunityRankBoxPageMenuBar)) as MonoCommunityRankBoxPageMenuBar).Init(MonoCommunityRankBoxPageMenuBar.FROM_MAP_PAGE, MonoCommunityRankBoxPageMenuBar.MEMBER_PROGRESS_RANK_PAGE);
			}
		}
		else if (scanior2 == FROM_COMMUNITY_RANK_BOX_PAGE_VIA_MY_COMMUNITY)
		{
			if (GameObject.FindWithTag("CommunityRankBoxPageMenuBar") == null)
			{
				var gameObject = (Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/CommunityRankBoxPageMenuBar")) as GameObject);
				gameObject.name = "CommunityRankBoxPageMenuBar";
				(GameObject.FindWithTag("CommunityRankBoxPageMenuBar").GetComponent(typeof(MonoCommunityRankBoxPageMenuBar)) as MonoCommunityRankBoxPageMenuBar).Init(MonoCommunityRankBoxPageMenuBar.FROM_MY_COMMUNITY_PAGE, MonoCommunityRankBoxPageMenuBar.MEMBER_PROGRESS_RANK_PAGE);
			}
		}
		else if (scanior2 == FROM_WORLDBOSS_RANK)
		{
			// The world boss and inside world rank bars are only instantiated and renamed here; no
			// Init is called on them.
			if (GameObject.Find("WorldBossRankMenuBar") == null)
			{
				var gameObject = (Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/WorldBoss/WorldBossRankMenuBar")) as GameObject);
				gameObject.name = "WorldBossRankMenuBar";
			}
		}
		else if (scanior2 == FROM_INSIDEWORLD_RANK)
		{
			if (GameObject.Find("InsideWorldRankMenuBar") == null)
			{
				var gameObject = (Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/InsideWorld/InsideWorldRankMenuBar")) as GameObject);
				gameObject.name = "InsideWorldRankMenuBar";
			}
		}
		else
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}

	/// <summary>
	/// Unity calls this from the editor when it draws gizmos. It calls the figure's Destroy
	/// whenever one is set and leaves _playerFigure assigned.
	/// </summary>
	public virtual void OnDrawGizmos()
	{
		if (_playerFigure != null)
		{
			_playerFigure.Destroy();
		}
	}

	/// <summary>
	/// Only stores the level data. It may be called before or after Init, but it must run before a
	/// fight or PvP callback for that data to be forwarded.
	/// </summary>
	public virtual void SetLevel(LevelMetaDataV2 level, int mode, bool useStaminaSaved)
	{
		_level = level;
		_levelMode = mode;
		_useStaminaSaved = useStaminaSaved;
	}
}
