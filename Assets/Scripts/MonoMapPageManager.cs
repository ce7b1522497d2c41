using System;
using System.Collections.Generic;
using CompilerGenerated;
using UnityEngine;

/// <summary>
/// The map: one button per level of the current map (the normal, the special or the inside-world
/// map), the mini games of the map, the switch between the maps, the normal stages' arrows, bonus
/// box and endless tower, the special map's world boss and PvP, the inside world's tower, rank,
/// exchange and helper, and the task button. Tapping a level opens its detail page.
/// </summary>
[Serializable]
public class MonoMapPageManager : MonoBehaviour
{
	[NonSerialized]
	public static int FROM_TOP_TO_NORMAL_MAP = 1;

	[NonSerialized]
	public static int FROM_TOP_TO_SPECIAL_MAP = 2;

	[NonSerialized]
	public static int FROM_TOP_TO_INSIDE_WORLD_MAP = 3;

	/// <summary>
	/// 1 once the player has rated the game, as the server reports it.
	/// </summary>
	[NonSerialized]
	public static int USER_COMMENT_STATUS;

	[NonSerialized]
	private static float INSIDE_WORLD_CHANGE_UNTOUCH_TIME = 0.5f;

	[NonSerialized]
	private static int RANK_BUTTON_TEXT_ID = 10845;

	/// <summary>
	/// Seconds left in which the map ignores taps after the inside-world line changed.
	/// </summary>
	public float _insideworldChangeUnTouchTime;

	private int _mapState;

	private List<LevelButtonV2> _levelButtons;

	private MiniGameManager _miniGameManager;

	private Transform _miniGameParent;

	private TabbedShortFunctionButton _insideWorldRankButton;

	private SwitchMapButton _switchMapButton;

	private InSideWorldPortButton _insideWorldPortButton;

	private MonoWorldBossPanel _worldBossPanel;

	private MonoFriendRankBoxManager _friendRankBox;

	private MonoInsideWorldInfinitePanel _insideWorldInfinitePanel;

	private InsideWorldInfiniteLevelButton _insideWorldInfiniteButton;

	private InsideWorldMapFunctionButton _insideWorldExchangeButton;

	private InsideWorldMapFunctionButton _insideWorldHelperButton;

	private StageBonusBoxButton _stageBonusBox;

	private PvPLevelButton _pvpButton;

	private TabbedShortFunctionButton _pvpLogButton;

	private MonoPvPLogBoxManager _pvpLogBox;

	private TaskButton _taskButton;

	private GeneralArrowFunctionButton _previousStageArrow;

	private GeneralArrowFunctionButton _nextStageArrow;

	[NonSerialized]
	private static int INSIDE_WORLD_INFINITE_BUTTON_SIZE = 96;

	[NonSerialized]
	private static int PVP_ICON_ID = 1;

	public virtual void Awake()
	{
		_levelButtons = new List<LevelButtonV2>();
		_miniGameManager = new MiniGameManager(this);
		_insideworldChangeUnTouchTime = 0f;
	}

	/// <summary>
	/// Shows the map mapState: one of the FROM_TOP_TO_ values.
	/// </summary>
	public virtual void Init(int mapState)
	{
		_mapState = mapState;
		ClearLevelButtons();
		List<LevelMetaDataV2> levels = mapState == FROM_TOP_TO_INSIDE_WORLD_MAP ? MapGeneralLogicV2.GetInsideWorldLevels() : MapGeneralLogicV2.GetCurrentLevels();
		if (_insideWorldInfinitePanel != null)
			UnityEngine.Object.Destroy(_insideWorldInfinitePanel.gameObject);
		_insideWorldInfinitePanel = null;
		_insideWorldInfiniteButton = null;
		for (int i = 0; i < levels.Count; i++)
		{
			LevelMetaDataV2 level = levels[i];
			// The inside world's endless level is its panel's button.
			if (level.IsInsideInfinitePage())
			{
				MakeInsideWorldInfinitePanel(level);
				continue;
			}
			Transform view = ((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/MapLevelButton"))).transform;
			view.parent = transform;
			// Each level stands at its place on the map.
			view.localPosition = transform.Find("LevelPlaces/" + level.GetLvMetaId()).localPosition;
			// An endless level is the tower, whose friends' ranking sits beside it.
			if (level.GetLevelType() == MapGeneralLogicDataV2.RND_LEVEL_ENDLESS)
				_levelButtons.Add(new InfiniteLevelButton(new ButtonCallback(delegate { OpenLevelDetail(level); }), level, view));
			else
				_levelButtons.Add(new LevelButtonV2(new ButtonCallback(delegate { OpenLevelDetail(level); }), level, view));
		}
		if (_friendRankBox != null)
			_friendRankBox.Destroy();
		_friendRankBox = null;
		if (_levelButtons.Exists(b => b is InfiniteLevelButton))
		{
			GameObject rankBox = new GameObject("FriendRankBoxManager");
			rankBox.transform.parent = transform;
			_friendRankBox = (MonoFriendRankBoxManager)rankBox.AddComponent(typeof(MonoFriendRankBoxManager));
		}
		// Every map offers the tasks and achievements, whose bar's back comes to the map again. The
		// button starts hidden and highlights itself while a task is done.
		_taskButton = new TaskButton(transform.Find("TaskButton"), new ButtonCallback(OpenTasks));
		// The normal map's arrows go to the stage before and to the stage a level of this one leads
		// to.
		_previousStageArrow = null;
		_nextStageArrow = null;
		int nextStage = mapState == FROM_TOP_TO_NORMAL_MAP ? GetNextStage(levels) : 0;
		transform.Find("PreviousStageArrow").localScale = mapState == FROM_TOP_TO_NORMAL_MAP && MapGeneralLogicV2.GetNormalStageIndex() > 1 ? Vector3.one : Vector3.zero;
		transform.Find("NextStageArrow").localScale = nextStage > 0 ? Vector3.one : Vector3.zero;
		if (mapState == FROM_TOP_TO_NORMAL_MAP && MapGeneralLogicV2.GetNormalStageIndex() > 1)
			_previousStageArrow = new GeneralArrowFunctionButton(transform.Find("PreviousStageArrow"), new ButtonCallback(delegate { GoToStage(MapGeneralLogicV2.GetNormalStageIndex() - 1); }));
		if (nextStage > 0)
			_nextStageArrow = new GeneralArrowFunctionButton(transform.Find("NextStageArrow"), new ButtonCallback(delegate { GoToStage(nextStage); }));
		// The switch goes between the normal and the special map (from the inside world, back to
		// the normal one); the port enters the inside world.
		_switchMapButton = new SwitchMapButton(transform.Find("SwitchMapButton"), new ButtonCallback(SwitchMap));
		_insideWorldPortButton = null;
		transform.Find("InSideWorldPortButton").localScale = mapState == FROM_TOP_TO_INSIDE_WORLD_MAP ? Vector3.zero : Vector3.one;
		if (mapState != FROM_TOP_TO_INSIDE_WORLD_MAP)
			_insideWorldPortButton = new InSideWorldPortButton(transform.Find("InSideWorldPortButton"), new ButtonCallback(EnterInsideWorld));
		// The inside world's exchange and its helper, whose change of line opens the line picker.
		_insideWorldExchangeButton = null;
		_insideWorldHelperButton = null;
		transform.Find("InsideWorldExchangeButton").localScale = mapState == FROM_TOP_TO_INSIDE_WORLD_MAP ? Vector3.one : Vector3.zero;
		transform.Find("InsideWorldHelperButton").localScale = transform.Find("InsideWorldExchangeButton").localScale;
		if (mapState == FROM_TOP_TO_INSIDE_WORLD_MAP)
		{
			_insideWorldExchangeButton = new InsideWorldMapFunctionButton(transform.Find("InsideWorldExchangeButton"), new ButtonCallback(OpenInsideWorldExchange));
			_insideWorldHelperButton = new InsideWorldMapFunctionButton(transform.Find("InsideWorldHelperButton"), new ButtonCallback(OpenInsideWorldHelper));
			_insideWorldRankButton = new TabbedShortFunctionButton(transform.Find("InsideWorldRankButton"), new ButtonCallback(OpenInsideWorldRank));
			CommonMenuUIData.SetTextById(transform.Find("InsideWorldRankButton/ButtonText"), RANK_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true);
			_insideWorldRankButton.ApplyTransparentShader();
		}
		else
		{
			_insideWorldRankButton = null;
			transform.Find("InsideWorldRankButton").localScale = Vector3.zero;
		}
		// The special map holds the world boss's panel.
		if (_worldBossPanel != null)
			_worldBossPanel.Destroy();
		_worldBossPanel = null;
		if (mapState == FROM_TOP_TO_SPECIAL_MAP)
		{
			GameObject panel = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/WorldBoss/WorldBossPanel"));
			panel.name = "WorldBossPanel";
			panel.transform.parent = transform;
			_worldBossPanel = (MonoWorldBossPanel)panel.GetComponent(typeof(MonoWorldBossPanel));
		}
		// A normal stage with a bonus has its box, flashing while the bonus is open.
		_stageBonusBox = null;
		transform.Find("StageBonusBox").localScale = Vector3.zero;
		if (mapState == FROM_TOP_TO_NORMAL_MAP && MapGeneralLogicV2.GetNormalStageIndex() <= StageBonusGeneralLogicData.LastStageIndex)
		{
			transform.Find("StageBonusBox").localScale = Vector3.one;
			_stageBonusBox = new StageBonusBoxButton(transform.Find("StageBonusBox"), MapGeneralLogicV2.GetNormalStageIndex());
		}
		// The special map's PvP: its fight, which opens the friends to fight, and its log.
		_pvpButton = null;
		_pvpLogButton = null;
		if (_pvpLogBox != null)
			_pvpLogBox.Destroy();
		_pvpLogBox = null;
		transform.Find("PvPLevelButton").localScale = mapState == FROM_TOP_TO_SPECIAL_MAP ? Vector3.one : Vector3.zero;
		transform.Find("PvPLogButton").localScale = transform.Find("PvPLevelButton").localScale;
		if (mapState == FROM_TOP_TO_SPECIAL_MAP)
		{
			_pvpButton = new PvPLevelButton(transform.Find("PvPLevelButton").gameObject, new ButtonCallback(OpenPvPFriendBox), PvPLevelButton.ButtonTypeNormal, PVP_ICON_ID, true);
			_pvpLogButton = new TabbedShortFunctionButton(transform.Find("PvPLogButton"), new ButtonCallback(OpenPvPLog));
		}
		// The bottom-left chat button, as the top bars make it: one left behind goes first, and a
		// new one comes while chat is enabled.
		if (GameObject.FindWithTag("ChatButton") != null)
			UnityEngine.Object.Destroy(GameObject.FindWithTag("ChatButton"));
		if (SPGeneralLogic.IsChatEnabled())
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/ChatButton"));
		// A stage's mini game carries its number (the shake game on stage 2...): shown, it starts
		// or resumes there. Its views go under a parent of the stage's own, which goes with them
		// (the game stopped) when the map leaves the stage.
		_miniGameManager.StopCurrentGame();
		if (_miniGameParent != null)
			UnityEngine.Object.Destroy(_miniGameParent.gameObject);
		_miniGameParent = new GameObject("MiniGameParent").transform;
		_miniGameParent.parent = transform;
		_miniGameParent.localPosition = Vector3.zero;
		if (mapState == FROM_TOP_TO_NORMAL_MAP)
			_miniGameManager.TryStartGame(MapGeneralLogicV2.GetNormalStageIndex(), transform, MapGeneralLogicV2.GetNormalStageIndex(), _miniGameParent);
	}

	private void OpenLevelDetail(LevelMetaDataV2 level)
	{
		if (GameObject.FindWithTag("LevelDetailPageManager") != null)
			return;
		UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/LevelDetailPageManager")).name = "LevelDetailPageManager";
		int scanior = _mapState == FROM_TOP_TO_INSIDE_WORLD_MAP ? MonoLevelDetailPageManager.FROM_MAP_TO_INSIDE_WORLD_LEVEL : (_mapState == FROM_TOP_TO_SPECIAL_MAP ? MonoLevelDetailPageManager.FROM_MAP_TO_SPECIAL_LEVEL : MonoLevelDetailPageManager.FROM_MAP_TO_NORMAL_LEVEL);
		// A special stage's own level is played in the normal mode, as its page opens again after its story.
		int levelMode = _mapState == FROM_TOP_TO_INSIDE_WORLD_MAP ? MapGeneralLogicDataV2.InsideWorld : (_mapState == FROM_TOP_TO_SPECIAL_MAP && level.GetLvStage() < MapGeneralLogicDataV2.LV_STAGE_SPECIAL ? MapGeneralLogicDataV2.SpecialLevelMode : MapGeneralLogicDataV2.mLevelModeNormal);
		((MonoLevelDetailPageManager)GameObject.FindWithTag("LevelDetailPageManager").GetComponent(typeof(MonoLevelDetailPageManager))).Init(scanior, level, levelMode);
	}

	private void MakeInsideWorldInfinitePanel(LevelMetaDataV2 level)
	{
		GameObject panel = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/InsideWorld/InsideWorldInfinitePanel"));
		panel.name = "InsideWorldInfinitePanel";
		panel.transform.parent = transform;
		_insideWorldInfinitePanel = (MonoInsideWorldInfinitePanel)panel.GetComponent(typeof(MonoInsideWorldInfinitePanel));
		GameObject view = panel.transform.Find("InfiniteLevelButton").gameObject;
		_insideWorldInfiniteButton = new InsideWorldInfiniteLevelButton(view, level, new ButtonCallback(delegate { OpenLevelDetail(level); }), INSIDE_WORLD_INFINITE_BUTTON_SIZE, INSIDE_WORLD_INFINITE_BUTTON_SIZE);
		((MonoInsideWorldInfiniteButtonScript)view.GetComponent(typeof(MonoInsideWorldInfiniteButtonScript))).Init(_insideWorldInfiniteButton);
		_insideWorldInfinitePanel.SetLevelButton(_insideWorldInfiniteButton);
	}

	/// <summary>
	/// The exchange takes the map's place; its back makes the inside world's map again.
	/// </summary>
	private void OpenInsideWorldExchange()
	{
		Destroy();
		if (GameObject.Find("InsideWorldExchangePageManager") == null)
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/InsideWorld/InsideWorldExchangePageManager")).name = "InsideWorldExchangePageManager";
	}

	private void OpenInsideWorldHelper()
	{
		if (GameObject.FindWithTag("InsideWorldHelperDialog") == null)
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/InsideWorld/InsideWorldHelperDialog")).name = "InsideWorldHelperDialog";
	}

	/// <summary>
	/// The friends to fight in PvP, over the map.
	/// </summary>
	private void OpenPvPFriendBox()
	{
		if (GameObject.Find("FriendBoxPageManager") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendBoxPageManager")).name = "FriendBoxPageManager";
			((MonoFriendBoxPageManager)GameObject.Find("FriendBoxPageManager").GetComponent(typeof(MonoFriendBoxPageManager))).Init(MonoFriendBoxPageManager.PVP_FRIEND_VIEW_BOX);
		}
		GameObject.Find("GeneralFG").transform.localScale = CommonMenuUIData.ScaleLarge;
	}

	/// <summary>
	/// The PvP log over the map, as the server last sent it.
	/// </summary>
	private void OpenPvPLog()
	{
		if (_pvpLogBox == null)
		{
			GameObject logBox = new GameObject("PvPLogBoxManager");
			logBox.transform.parent = transform;
			_pvpLogBox = (MonoPvPLogBoxManager)logBox.AddComponent(typeof(MonoPvPLogBoxManager));
		}
		_pvpLogBox.Init();
	}

	/// <summary>
	/// The later normal stage that a shown level of this stage leads to, 0 where there is none.
	/// </summary>
	private static int GetNextStage(List<LevelMetaDataV2> levels)
	{
		for (int i = 0; i < levels.Count; i++)
		{
			LevelMetaDataV2 next = levels[i].GetNextLevelMetaId() > 0 ? MapGeneralLogicV2.FindLevelById((short)levels[i].GetNextLevelMetaId()) : null;
			if (next != null && next.GetLvStage() > levels[i].GetLvStage() && next.GetLvStage() < MapGeneralLogicDataV2.LV_STAGE_SPECIAL && next.GetIntervalType(MapGeneralLogicDataV2.IDX_NORMAL_LEVEL) != MapGeneralLogicDataV2.INT_WOR_TYPE_HIDDEN)
				return next.GetLvStage();
		}
		return 0;
	}

	private void GoToStage(int stage)
	{
		MapGeneralLogicV2.SetNormalStage(stage);
		Init(FROM_TOP_TO_NORMAL_MAP);
	}

	private void OpenTasks()
	{
		Destroy();
		if (GameObject.Find("TaskAchiBoxPageMenuBar") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Other/TaskAchiBoxPageMenuBar")).name = "TaskAchiBoxPageMenuBar";
			((MonoTaskAchiBoxPageMenuBar)GameObject.Find("TaskAchiBoxPageMenuBar").GetComponent(typeof(MonoTaskAchiBoxPageMenuBar))).Init();
		}
	}

	private void SwitchMap()
	{
		if (_mapState == FROM_TOP_TO_NORMAL_MAP)
		{
			MapGeneralLogicV2.UseSpecialMode();
			Init(FROM_TOP_TO_SPECIAL_MAP);
		}
		else
		{
			MapGeneralLogicV2.UseNormalMode();
			Init(FROM_TOP_TO_NORMAL_MAP);
		}
	}

	private void EnterInsideWorld()
	{
		MapGeneralLogicV2.UseInsideWorldMode();
		Init(FROM_TOP_TO_INSIDE_WORLD_MAP);
	}

	private void OpenInsideWorldRank()
	{
		if (GameObject.Find("SelectRankRewardManager") == null)
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/InsideWorld/SelectRankRewardManager")).name = "SelectRankRewardManager";
	}

	/// <summary>
	/// Opens the choice of inside-world line; taps on the map pause while the line changes.
	/// </summary>
	public virtual void LoadSelectInsideWorldLineManager()
	{
		if (GameObject.FindWithTag("SelectWorldLineManager") == null)
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/InsideWorld/SelectWorldLineManager")).name = "SelectWorldLineManager";
		_insideworldChangeUnTouchTime = INSIDE_WORLD_CHANGE_UNTOUCH_TIME;
	}

	public virtual TabbedShortFunctionButton GetInsideWorldRankButton()
	{
		return _insideWorldRankButton;
	}

	public virtual MiniGameManager GetMiniGameManager()
	{
		return _miniGameManager;
	}

	/// <summary>
	/// True while the map shows the normal stages, where mini games run.
	/// </summary>
	public virtual bool IsCurrentStageActive()
	{
		return _mapState == FROM_TOP_TO_NORMAL_MAP;
	}

	/// <summary>
	/// True while a level's detail page covers the map.
	/// </summary>
	public virtual bool IsShowDetailPanel()
	{
		return GameObject.FindWithTag("LevelDetailPageManager") != null;
	}

	/// <summary>
	/// True while a dialog, or a page that covers the map, is open: the map, its world boss panel
	/// and its friends' ranking take no taps then.
	/// </summary>
	public virtual bool IsCovered()
	{
		return GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null || IsShowDetailPanel() ||
			GameObject.FindWithTag("FriendBoxPageManager") != null || GameObject.FindWithTag("ViewFriendDetailDialog") != null || GameObject.FindWithTag("FriendDetailPageManager") != null ||
			GameObject.FindWithTag("LevelEndPageManager") != null || GameObject.FindWithTag("GeneralSingleButtonDialog") != null || GameObject.FindWithTag("StoryDialog") != null ||
			GameObject.FindWithTag("ChatWindow") != null || GameObject.FindWithTag("InviteCodeInputDialog") != null || GameObject.FindWithTag("SharePhotoDialog") != null ||
			GameObject.FindWithTag("CommentGuideDialog") != null || GameObject.FindWithTag("StageBonusPageManager") != null || GameObject.FindWithTag("InfiniteLevelFailedDialog") != null ||
			GameObject.FindWithTag("EquipmentDetailPageManager") != null || GameObject.FindWithTag("ViewEmblemDetailDialog") != null;
	}

	/// <summary>
	/// Redraws the buttons of the guild levels, whose state follows the guild's progress.
	/// </summary>
	public virtual void RefreshCommunityLevelButtons()
	{
		for (int i = 0; i < _levelButtons.Count; i++)
		{
			if (_levelButtons[i].GetLevelMeta().GetMapType() == MapGeneralLogicDataV2.CommunityMap)
				_levelButtons[i].UpdateMapFrameworks();
		}
	}

	/// <summary>
	/// Redraws the guild level buttons' texts after the guild's hard mode changed.
	/// </summary>
	public virtual void RefreshCommunityLevelHardButtonText()
	{
		RefreshCommunityLevelButtons();
	}

	/// <summary>
	/// Redraws the foreground whose holes show the unlocked parts of the map.
	/// </summary>
	public virtual void RefreshFGWithHoles()
	{
		if (transform.Find("FGWithHoles") != null)
			transform.Find("FGWithHoles").gameObject.SendMessage("OnDraw");
	}

	/// <summary>
	/// Redraws the buttons and the friends' ranking of the endless tower.
	/// </summary>
	public virtual void RefreshInfiniteRankInfo()
	{
		if (_friendRankBox != null)
			_friendRankBox.Init();
		for (int i = 0; i < _levelButtons.Count; i++)
			_levelButtons[i].UpdateMapFrameworks();
	}

	public virtual void Update()
	{
		if (_insideworldChangeUnTouchTime > 0)
		{
			_insideworldChangeUnTouchTime -= Time.deltaTime;
			return;
		}
		// The server's answer to the finish of the level just played opens its end page over the
		// map, as the drop detail pages reopen it; a PvP fight, finished without one, has its log.
		if (RequestStatusManager.IsDone(RequestStatusManager.LevelFinishRequest))
		{
			RequestStatusManager.SetIdle(RequestStatusManager.LevelFinishRequest);
			if (!LevelGeneralLogicV2.GetIsSpecialLevel())
			{
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/LevelEndPageManager")).name = "LevelEndPageManager";
				((MonoLevelEndPageManager)GameObject.FindWithTag("LevelEndPageManager").GetComponent(typeof(MonoLevelEndPageManager))).Init(MonoLevelEndPageManager.FROM_MAP_TO_LEVEL_END);
			}
		}
		if (IsCovered())
			return;
		// The mini game of the map runs first; a touch it takes does not reach the levels.
		_miniGameManager.UpdateGame();
		if (_miniGameManager.IsBlocking())
			return;
		for (int i = 0; i < _levelButtons.Count; i++)
			_levelButtons[i].ProcessInput();
		if (_insideWorldRankButton != null)
			_insideWorldRankButton.ProcessInput();
		if (_insideWorldPortButton != null)
			_insideWorldPortButton.ProcessInput();
		if (_insideWorldInfiniteButton != null)
			_insideWorldInfiniteButton.ProcessInput();
		if (_pvpButton != null)
		{
			_pvpButton.ProcessInput();
			_pvpLogButton.ProcessInput();
		}
		if (_stageBonusBox != null)
		{
			if (StageBonusGeneralLogic.IsOpen(MapGeneralLogicV2.GetNormalStageIndex()))
				_stageBonusBox.RestartFlashIfStopped();
			_stageBonusBox.ProcessInput();
		}
		if (_insideWorldExchangeButton != null)
		{
			_insideWorldExchangeButton.ProcessInput();
			_insideWorldHelperButton.ProcessInput();
		}
		_switchMapButton.ProcessInput();
		_taskButton.ProcessInput();
		if (_previousStageArrow != null)
			_previousStageArrow.ProcessInput();
		if (_nextStageArrow != null)
			_nextStageArrow.ProcessInput();
	}

	private void ClearLevelButtons()
	{
		for (int i = 0; i < _levelButtons.Count; i++)
			_levelButtons[i].SelfClear();
		_levelButtons.Clear();
	}

	public virtual void Destroy()
	{
		ClearLevelButtons();
		if (_insideWorldRankButton != null)
			_insideWorldRankButton.DestroyTransform();
		if (_stageBonusBox != null)
			_stageBonusBox.CleanUp();
		if (GameObject.FindWithTag("ChatButton") != null)
			UnityEngine.Object.Destroy(GameObject.FindWithTag("ChatButton"));
		UnityEngine.Object.Destroy(gameObject);
	}
}
