using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using CompilerGenerated;
using UnityEngine;

/// <summary>
/// The list of the world boss rankings: today's or the last round's top players, or the rows
/// around the player. Each list keeps its scroll position until the rankings are left.
/// </summary>
[Serializable]
public class MonoWorldBossRankBoxPageManager : MonoBehaviour
{
	private VerticalScrollerBase _scroller;

	private List<RankPlayerFrame> _frameList;

	private int _currentRankType;

	[NonSerialized]
	private static int RANK_NICK_TEXT_ID = 10825;

	[NonSerialized]
	private static int NOT_READY_TEXT_ID = 10858;

	[NonSerialized]
	private static int ROW = 2;

	[NonSerialized]
	private static int INTERNAL_X = 410;

	[NonSerialized]
	private static int INTERNAL_Y = 135;

	[NonSerialized]
	private static int INTERNAL_INIT_X = -200;

	[NonSerialized]
	private static int INTERNAL_INIT_Y = 60;

	[NonSerialized]
	private static int WINDOW_TOP = 200;

	[NonSerialized]
	private static int TOP_RESTRICT = 290;

	[NonSerialized]
	private static int PADDING = 20;

	[NonSerialized]
	private static float MOVE_RATIO = 1f;

	/// <summary>
	/// Scroll positions by rank type, kept while the rankings are shown.
	/// </summary>
	[NonSerialized]
	private static float[] ScrollPositions = new float[4];

	public static void ClearScrollPositions()
	{
		for (int i = 0; i < ScrollPositions.Length; i++)
			ScrollPositions[i] = 0f;
	}

	public virtual void Awake()
	{
		_scroller = new VerticalScrollerBase(transform, GlobalVars.GetScreenHeightForAspect() / 2 - TOP_RESTRICT, -GlobalVars.GetScreenWidthForAspect() / 2, GlobalVars.GetScreenWidthForAspect() / 2, GlobalVars.GetScreenHeightForAspect() / 2 - WINDOW_TOP, -GlobalVars.GetScreenHeightForAspect() / 2 + PADDING, MOVE_RATIO);
		_frameList = new List<RankPlayerFrame>();
		_currentRankType = 0;
	}

	public virtual void Update()
	{
		// Input freezes while a dialog or the detail of a player is open.
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("ViewPlayerDetailDialog") != null)
			return;
		_scroller.UpdateScroll();
		// A drag must not also tap a row.
		if (!_scroller.IsBusy() && _scroller.IsInRange())
		{
			for (int i = 0; i < _frameList.Count; i++)
				_frameList[i].ProcessInput();
		}
	}

	/// <summary>
	/// Shows the players of ranking rankType, where the player's own rank is myRank.
	/// </summary>
	public virtual void ShowRankList(int rankType, int myRank, List<RankPlayerItem> rankPlayerItems)
	{
		ScrollPositions[_currentRankType] = _scroller.GetScrollY();
		ClearFrames();
		for (int i = 0; i < rankPlayerItems.Count; i++)
			CreateRankPlayerFrame(rankPlayerItems[i]);
		_currentRankType = rankType;
		if (ScrollPositions[rankType] != 0f)
		{
			_scroller.setPosition(ScrollPositions[rankType]);
		}
		else if (myRank > 0)
		{
			// The player's own row starts second from the top, two players a row.
			int myRow = Mathf.Max(0, (myRank - 1) / ROW - 1);
			ScrollPositions[rankType] = _scroller.setPosition(myRow * INTERNAL_Y);
		}
		if (rankPlayerItems.Count == 0)
		{
			transform.Find("HintText").localScale = Vector3.one;
			CommonMenuUIData.SetTextById(transform.Find("HintText"), NOT_READY_TEXT_ID, CommonMenuUIData.ColorGrayLight, true);
		}
		else
		{
			transform.Find("HintText").localScale = Vector3.zero;
		}
	}

	private void CreateRankPlayerFrame(RankPlayerItem rankPlayerItem)
	{
		RankPlayerFrame rankPlayerFrame = new RankPlayerFrame(new RankPlayerFrameCallback(RankPlayerFrameCallBack), rankPlayerItem, RANK_NICK_TEXT_ID);
		if (_scroller.HasFrame(rankPlayerFrame.GetName()))
		{
			rankPlayerFrame.DestroyView();
			return;
		}
		_frameList.Add(rankPlayerFrame);
		int column = (_frameList.Count - 1) % ROW;
		int row = (_frameList.Count - 1) / ROW;
		_scroller.AddFrameAtPosition(rankPlayerFrame, new Vector3(INTERNAL_INIT_X + column * INTERNAL_X, INTERNAL_INIT_Y + row * INTERNAL_Y, 0f));
	}

	private void ClearFrames()
	{
		for (int i = 0; i < _frameList.Count; i++)
			_frameList[i].DestroyView();
		_frameList.Clear();
		_scroller.ClearFrames();
	}

	public virtual void RankPlayerFrameCallBack(RankPlayerItem rankPlayerItem)
	{
		if (GameObject.FindWithTag("ViewPlayerDetailDialog") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/WorldBoss/ViewPlayerDetailDialog")).name = "ViewPlayerDetailDialog";
			((MonoViewPlayerDetailDialog)GameObject.FindWithTag("ViewPlayerDetailDialog").GetComponent(typeof(MonoViewPlayerDetailDialog))).InitWithRankPlayerItem(rankPlayerItem);
		}
	}

	public virtual void Destroy()
	{
		ScrollPositions[_currentRankType] = _scroller.GetScrollY();
		ClearFrames();
		UnityEngine.Object.Destroy(gameObject);
	}
}
