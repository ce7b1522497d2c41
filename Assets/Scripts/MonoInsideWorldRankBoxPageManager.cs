/*
 * Shows inside-world ranking lists in a vertical scroller, with three world-line tabs. Static
 * fields keep state across page instances: the mode (normal or infinite), the current page and
 * world line packed into one index, and a scroll offset saved per index. Start unpacks the saved
 * index, updates the tabs and requests data. RequestRankData shows cached ranks at once or sends a
 * sync request. ShowRankList rebuilds the frames in a two-column grid and restores or computes the
 * scroll position, centring the player's own row on the ModeTwo page.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using CompilerGenerated;
using UnityEngine;

[Serializable]
public class MonoInsideWorldRankBoxPageManager : MonoBehaviour
{
	private List<TabbedShortFunctionButton> _worldLineButtonList;
	
	private VerticalScrollerBase _scroller;
	
	/// <summary>
	/// Frames currently placed in the scroller; the list order decides each frame's grid cell.
	/// </summary>
	private List<RankPlayerFrame> _frameList;
	
	public MonoInsideWorldRankBoxPageManager()
	{
	}
	
	[NonSerialized]
	private static int ALL_RANK_TITLE_TEXT_ID = 10886;
	
	[NonSerialized]
	private static int RANK_TITLE_TEXT_ID = 10845;
	
	[NonSerialized]
	private static int NOT_READY_TEXT_ID = 10858;
	
	[NonSerialized]
	private static int RANK_NICK_TEXT_ID = 10825;
	
	[NonSerialized]
	private static int ALL_RANK_NICK_TEXT_ID = 10930;
	
	/// <summary>
	/// Number of columns in the rank grid.
	/// </summary>
	[NonSerialized]
	private static int ROW = 2;
	
	[NonSerialized]
	private static int INTERNAL_X = 410;
	
	/// <summary>
	/// Row pitch of 135, which is also the scroll step per row in ShowRankList.
	/// </summary>
	[NonSerialized]
	private static int INTERNAL_Y = 280 - 140 - 5;
	
	[NonSerialized]
	private static int INTERNAL_INIT_X = -200;
	
	[NonSerialized]
	private static int INTERNAL_INIT_Y = 150 - 40 - 50;
	
	[NonSerialized]
	private static int WINDOW_TOP = 200;
	
	[NonSerialized]
	public static int TOP_RESTRICT = 290;
	
	[NonSerialized]
	private static int WINDOW_TOP2 = -40;
	
	[NonSerialized]
	public static int TOP_RESTRICT_IPAD = 290;
	
	[NonSerialized]
	private static int WINDOW_TOP_IPHONE5 = 200;
	
	[NonSerialized]
	public static int TOP_RESTRICT_IPHONE_5 = 290;
	
	[NonSerialized]
	public static float MOVE_RATIO = 1f;
	
	[NonSerialized]
	private static int WINDOW_TOP_IPAD = 208;
	
	[NonSerialized]
	private static int PADDING_IPAD = 20;
	
	[NonSerialized]
	private static int PADDING_IPHONE5 = 20;
	
	[NonSerialized]
	private static int PADDING = 20;
	
	/// <summary>
	/// Page and world line packed into one index as (page - 1) * 3 + line; it is static, so it
	/// outlives the page object.
	/// </summary>
	[NonSerialized]
	private static int saveCurWorldLine = InsideWorldGeneralLogic.LineOne;
	
	[NonSerialized]
	private static int allRankWorldLineID = InsideWorldGeneralLogic.LineOne;
	
	/// <summary>
	/// Saved scroll offset for each packed index; a value of 0 means nothing was saved, so the
	/// scroller keeps its default position.
	/// </summary>
	[NonSerialized]
	private static float[] ScrollPosition = new float[InsideWorldGeneralLogic.MaxChapter + 1];
	
	/// <summary>
	/// Chooses between infinite and normal ranking, which changes the nickname text and the id sent
	/// in sync requests.
	/// </summary>
	[NonSerialized]
	private static bool _isInfinite;
	
	public static void ClearScrollPositions()
	{
		// Resets every saved offset to 0, so later lists open at the scroller's default position.
		for (int i = 0; i < ScrollPosition.Length; i++)
		{
			ScrollPosition[i] = 0;
		}
	}
	
	public virtual void Awake()
	{
		// Scroller bounds come from the screen size minus per-aspect top and padding constants;
		// all three branches use the same move ratio.
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			_scroller = new VerticalScrollerBase(transform, GlobalVars.GetScreenHeightForAspect() / 2 - TOP_RESTRICT_IPAD, -GlobalVars.GetScreenWidthForAspect() / 2, GlobalVars.GetScreenWidthForAspect() / 2, GlobalVars.GetScreenHeightForAspect() / 2 - WINDOW_TOP_IPAD, -GlobalVars.GetScreenHeightForAspect() / 2 + PADDING_IPAD, MOVE_RATIO);
		}
		else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
		{
			_scroller = new VerticalScrollerBase(transform, GlobalVars.GetScreenHeightForAspect() / 2 - TOP_RESTRICT_IPHONE_5, -GlobalVars.GetScreenWidthForAspect() / 2, GlobalVars.GetScreenWidthForAspect() / 2, GlobalVars.GetScreenHeightForAspect() / 2 - WINDOW_TOP_IPHONE5, -GlobalVars.GetScreenHeightForAspect() / 2 + PADDING_IPHONE5, MOVE_RATIO);
		}
		else
		{
			_scroller = new VerticalScrollerBase(transform, GlobalVars.GetScreenHeightForAspect() / 2 - TOP_RESTRICT, -GlobalVars.GetScreenWidthForAspect() / 2, GlobalVars.GetScreenWidthForAspect() / 2, GlobalVars.GetScreenHeightForAspect() / 2 - WINDOW_TOP, -GlobalVars.GetScreenHeightForAspect() / 2 + PADDING, MOVE_RATIO);
		}
		_frameList = new List<RankPlayerFrame>();
		_worldLineButtonList = new List<TabbedShortFunctionButton>();
		// Tab callbacks are bound in the same order as the list, so index i handles world line i +
		// 1.
		_worldLineButtonList.Add(new TabbedShortFunctionButton(transform.Find("WorldLine01"), new ButtonCallback(WorldLine01CallBack)));
		_worldLineButtonList.Add(new TabbedShortFunctionButton(transform.Find("WorldLine02"), new ButtonCallback(WorldLine02CallBack)));
		_worldLineButtonList.Add(new TabbedShortFunctionButton(transform.Find("WorldLine03"), new ButtonCallback(WorldLine03CallBack)));
		CommonMenuUIData.SetTextById(transform.Find("WorldLine01/ButtonText"), ALL_RANK_TITLE_TEXT_ID, CommonMenuUIData.ColorWhite, true);
		CommonMenuUIData.SetTextById(transform.Find("WorldLine02/ButtonText"), ALL_RANK_TITLE_TEXT_ID + 1, CommonMenuUIData.ColorWhite, true);
		CommonMenuUIData.SetTextById(transform.Find("WorldLine03/ButtonText"), ALL_RANK_TITLE_TEXT_ID + 2, CommonMenuUIData.ColorWhite, true);
	}
	
	public virtual void Start()
	{
		// Unpacks the saved index; for example, 5 gives page (4 / 3) + 1 = 2 and world line (4 %
		// 3) + 1 = 2.
		int page = (saveCurWorldLine - 1) / 3 + 1;
		int worldLine = (saveCurWorldLine - 1) % 3 + 1;
		UpdateDisplay(worldLine);
		RequestRankData(page, worldLine);
	}
	
	public static void InitForInfinite()
	{
		// Both initializers reset the saved index and the cached rank players, so the next Start
		// reads the current world line and fetches fresh data.
		_isInfinite = true;
		saveCurWorldLine = InsideWorldGeneralLogic.GetWorldLine();
		InsideWorldGeneralLogic.ResetRankPlayers();
	}
	
	public static void InitForNormal()
	{
		_isInfinite = false;
		saveCurWorldLine = InsideWorldGeneralLogic.GetWorldLine();
		InsideWorldGeneralLogic.ResetRankPlayers();
	}
	
	public virtual void Update()
	{
		// Input freezes while a rank sync is pending or any of these dialogs is open.
		if (RequestStatusManager.IsPending(RequestStatusManager.SyncInsideWorldRankRequest) || GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("QuitConfirmDialog") != null || GameObject.FindWithTag("GeneralSingleButtonDialog") != null || GameObject.FindWithTag("GeneralDoubleButtonDialog") != null || GameObject.FindWithTag("ViewPlayerDetailDialog") != null)
		{
			return;
		}
		// Frames take input only while the scroller is settled and within range, so a drag is not
		// read as a tap.
		if (!RuntimeServices.EqualityOperator(_scroller, null))
		{
			_scroller.UpdateScroll();
			if (!_scroller.IsBusy() && _scroller.IsInRange())
			{
				for (int i = 0; i < _frameList.Count; i++)
				{
					_frameList[i].ProcessInput();
				}
			}
		}
		// Tabs stay responsive even while the scroller is moving.
		for (int j = 0; j < _worldLineButtonList.Count; j++)
		{
			_worldLineButtonList[j].ProcessInput();
		}
	}
	
	public virtual void ShowRankList(int page, int worldLineID, List<RankPlayerItem> rankPlayerItems)
	{
		// The current offset is stored under the old index before saveCurWorldLine changes below.
		ScrollPosition[saveCurWorldLine] = _scroller.GetScrollY();
		int i = 0;
		while (i < _frameList.Count)
		{
			_frameList[i].DestroyView();
			i++;
		}
		_frameList.Clear();
		_scroller.ClearFrames();
		i = 0;
		while (i < rankPlayerItems.Count)
		{
			CreateRankPlayerFrame(rankPlayerItems[i]);
			i++;
		}
		// The new packed index is what later saves and restores use.
		saveCurWorldLine = (page - 1) * 3 + worldLineID;
		if (ScrollPosition[saveCurWorldLine] != 0f)
		{
			_scroller.setPosition(ScrollPosition[saveCurWorldLine]);
		}
		// On the ModeTwo page, the view scrolls so the player's own row is near the top, and this
		// overrides any restored offset.
		if (page == InsideWorldGeneralLogic.ModeTwo)
		{
			int myRow = 0;
			i = 0;
			while (i < rankPlayerItems.Count)
			{
				if (rankPlayerItems[i].GetPlayerId() == PlayerGeneralLogicV2.GetUserId())
				{
					// Two frames per row, so the index divided by 2 gives the row; if the player
					// is absent, the row stays 0.
					myRow = i / 2;
					break;
				}
				i++;
			}
			int topRow;
			// The first row stays at the top; a row equal to Count / 2 (for example, the last
			// entry of 7) backs up two rows; any other row shows one row above it.
			if (myRow == 0)
			{
				topRow = 0;
			}
			else if (myRow == rankPlayerItems.Count / 2)
			{
				topRow = rankPlayerItems.Count / 2 - 2;
			}
			else
			{
				topRow = myRow - 1;
			}
			topRow = Mathf.Max(0, topRow);
			// Rows after the first add the 40-unit window offset; for example, topRow 3 gives 3 *
			// 135 + 40 = 445.
			ScrollPosition[saveCurWorldLine] = topRow * INTERNAL_Y + ((topRow != 0) ? Mathf.Abs(WINDOW_TOP2) : 0);
			_scroller.setPosition(ScrollPosition[saveCurWorldLine]);
		}
		// An empty list shows the hint text: a title on the ModeOne page, and the not-ready text
		// on other pages.
		if (RuntimeServices.EqualityOperator(rankPlayerItems, null) || rankPlayerItems.Count == 0)
		{
			SetNotReadyText(true);
			if (page == InsideWorldGeneralLogic.ModeOne)
			{
				CommonMenuUIData.SetTextById(transform.Find("HintText"), RANK_TITLE_TEXT_ID, CommonMenuUIData.ColorGrayLight, true);
			}
			else
			{
				CommonMenuUIData.SetTextById(transform.Find("HintText"), NOT_READY_TEXT_ID, CommonMenuUIData.ColorGrayLight, true);
			}
		}
		else
		{
			SetNotReadyText(false);
		}
	}
	
	private void CreateRankPlayerFrame(RankPlayerItem rankPlayerItem)
	{
		RankPlayerFrame rankPlayerFrame = null;
		// Infinite mode labels nicknames with a different text id from normal mode.
		if (_isInfinite)
		{
			rankPlayerFrame = new RankPlayerFrame(new RankPlayerFrameCallback(RankPlayerFrameCallBack), rankPlayerItem, ALL_RANK_NICK_TEXT_ID);
		}
		else
		{
			rankPlayerFrame = new RankPlayerFrame(new RankPlayerFrameCallback(RankPlayerFrameCallBack), rankPlayerItem, RANK_NICK_TEXT_ID);
		}
		// A frame whose name already exists in the scroller is dropped; it is never added to
		// _frameList, so later grid cells are not shifted.
		if (_scroller.HasFrame(rankPlayerFrame.GetName()))
		{
			return;
		}
		_frameList.Add(rankPlayerFrame);
		// Frames fill left to right in rows of two; for example, the third frame gets column 0 and
		// row 1, giving (-200, 195).
		int num = (_frameList.Count - 1) % ROW;
		int num2 = (_frameList.Count - 1) / ROW;
		Vector3 initPosition = new Vector3(INTERNAL_INIT_X + num * INTERNAL_X, INTERNAL_INIT_Y + num2 * INTERNAL_Y, 0f);
		_scroller.AddFrameAtPosition(rankPlayerFrame, initPosition);
	}
	
	public virtual void RankPlayerFrameCallBack(RankPlayerItem rankPlayerItem)
	{
		// The tag check keeps only one player detail dialog open at a time.
		if (GameObject.FindWithTag("ViewPlayerDetailDialog") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/WorldBoss/ViewPlayerDetailDialog")).name = "ViewPlayerDetailDialog";
			((MonoViewPlayerDetailDialog)GameObject.FindWithTag("ViewPlayerDetailDialog").GetComponent(typeof(MonoViewPlayerDetailDialog))).InitWithRankPlayerItem(rankPlayerItem);
		}
	}
	
	public virtual void Destroy()
	{
		// The offset is saved before teardown, so the next page instance can restore it.
		ScrollPosition[saveCurWorldLine] = _scroller.GetScrollY();
		for (int i = 0; i < _frameList.Count; i++)
		{
			_frameList[i].DestroyView();
		}
		for (int j = 0; j < _worldLineButtonList.Count; j++)
		{
			_worldLineButtonList[j].DestroyTransform();
		}
		_frameList.Clear();
		UnityEngine.Object.Destroy(gameObject);
	}
	
	public virtual void WorldLine01CallBack()
	{
		// Each tab refreshes the tab display first, then loads ranks for the menu bar's current
		// page and that world line.
		UpdateDisplay(InsideWorldGeneralLogic.LineOne);
		RequestRankData(MonoInsideWorldRankMenuBar.GetPage(), InsideWorldGeneralLogic.LineOne);
	}
	
	public virtual void WorldLine02CallBack()
	{
		UpdateDisplay(InsideWorldGeneralLogic.LineTwo);
		RequestRankData(MonoInsideWorldRankMenuBar.GetPage(), InsideWorldGeneralLogic.LineTwo);
	}
	
	public virtual void WorldLine03CallBack()
	{
		UpdateDisplay(InsideWorldGeneralLogic.LineThree);
		RequestRankData(MonoInsideWorldRankMenuBar.GetPage(), InsideWorldGeneralLogic.LineThree);
	}
	
	public virtual void RequestRankData(int rankType, int worldLineID)
	{
		List<RankPlayerItem> rankFromLocal = InsideWorldGeneralLogic.GetRankPlayers(rankType, worldLineID);
		int insideWorldID = 0;
		// Normal mode sends 0 as the inside-world id, and infinite mode sends the line base cost.
		if (_isInfinite)
		{
			insideWorldID = InsideWorldGeneralLogic.GetLineBaseCost();
		}
		// A cached list is shown right away; otherwise only a sync request is sent, and nothing is
		// redrawn here.
		if (!RuntimeServices.EqualityOperator(rankFromLocal, null))
		{
			ShowRankList(rankType, worldLineID, rankFromLocal);
		}
		else
		{
			RequestStatusManager.SendInsideWorldRankSync(rankType, insideWorldID, worldLineID);
		}
	}
	
	public virtual void UpdateDisplay(int curPage)
	{
		int i = 0;
		while (i < _worldLineButtonList.Count)
		{
			// Every tab and the current-line label are hidden first; the branch below then shows
			// only what the page needs.
			transform.Find(RuntimeServices.op_Addition("WorldLine0", i + 1)).gameObject.SetActive(false);
			_worldLineButtonList[i].ApplyHighlightShader();
			i++;
		}
		transform.Find("CurWorldLine").gameObject.SetActive(false);
		int page = MonoInsideWorldRankMenuBar.GetPage();
		// Only the ModeOne page shows the tabs: the selected tab is highlighted with white text,
		// and the others are transparent with gray text.
		if (page == InsideWorldGeneralLogic.ModeOne)
		{
			for (i = 0; i < _worldLineButtonList.Count; i++)
			{
				transform.Find(RuntimeServices.op_Addition("WorldLine0", i + 1)).gameObject.SetActive(true);
				_worldLineButtonList[i].ApplyTransparentShader();
				if (curPage == i + 1)
				{
					_worldLineButtonList[i].ApplyHighlightShader();
					transform.Find(RuntimeServices.op_Addition(RuntimeServices.op_Addition("WorldLine0", i + 1), "/ButtonText")).renderer.material.SetColor("_Color", CommonMenuUIData.ColorWhite);
					continue;
				}
				_worldLineButtonList[i].ApplyTransparentShader();
				transform.Find(RuntimeServices.op_Addition(RuntimeServices.op_Addition("WorldLine0", i + 1), "/ButtonText")).renderer.material.SetColor("_Color", CommonMenuUIData.ColorGrayMedium);
			}
			// Records the tab chosen on the ModeOne page, read back through GetAllRankWorldLineID.
			allRankWorldLineID = curPage;
			return;
		}
		transform.Find("CurWorldLine").gameObject.SetActive(true);
		// Other pages show a single label that uses the same text id as the tab for curPage.
		CommonMenuUIData.SetTextById(transform.Find("CurWorldLine"), ALL_RANK_TITLE_TEXT_ID + (curPage - 1), CommonMenuUIData.ColorGrayMedium, true);
	}
	
	public virtual void SetNotReadyText(bool show)
	{
		Transform transform = this.transform.Find("HintText");
		Vector3 localScale;
		if (show)
		{
			// The hint is shown at a fixed scale of 8 and hidden at zero scale.
			localScale = Vector3.one * 8f;
		}
		else
		{
			localScale = Vector3.zero;
		}
		transform.localScale = localScale;
	}
	
	public static bool IsInfiniteRank()
	{
		return _isInfinite;
	}
	
	public static int GetAllRankWorldLineID()
	{
		// Returns the last tab chosen on the ModeOne page, starting from line one.
		return allRankWorldLineID;
	}
}
