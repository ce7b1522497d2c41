/*
 * Builds and caches a ranking of friends and the player, and defines a separate two-state button.
 * FriendRankDataLogic takes friends with a positive score plus the player and sorts them by point,
 * highest first. It gives tied points a shared rank and keeps the first 20 rows, plus the player's
 * row when it ranks lower. GetRanks builds the static cache on first use, ClearCache drops it so
 * the next call rebuilds it, and GetPlayerRank reads that cache, so it needs it built first.
 * FightButton runs a callback on click and sits near the screen's bottom edge.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FightButton : SimpleRectButtonBase
{
	private Boo.Lang.ICallable _callBack;

	private Transform _transform;
	
	[NonSerialized]
	private static int SHARE_BTN_WIDTH = 280;
	[NonSerialized]
	private static int SHARE_BTN_HEIGHT = 70;
	
	/// <summary>
	/// Uses the frame's ButtonUp and ButtonDown children as the two states at 280 by 70, then sets
	/// only the frame's y to 50 above the bottom edge. With a screen height of 960 from
	/// GetScreenHeightForAspect, y becomes -480 + 50 = -430, while x and z keep their values.
	/// </summary>
	public FightButton(Transform frame, Boo.Lang.ICallable callBack) : base(frame.Find("ButtonUp"), frame.Find("ButtonDown"), SHARE_BTN_WIDTH, SHARE_BTN_HEIGHT)
	{
		_callBack = callBack;
		_transform = frame;
		
		int positionY = -GlobalVars.GetScreenHeightForAspect() / 2 + 50;
		Vector3 position = frame.position;
		position.y = positionY;
		frame.position = position;
	}

	public override void OnClick()
	{
		// The callback gets no arguments and its return value is ignored.
		object o = _callBack.Call(new object[0]);
	}

	
	public override void PlayClickSound()
	{
		// The sound plays only while an object tagged MainMenuTab exists; otherwise the click is
		// silent.
		if (GameObject.FindWithTag("MainMenuTab"))
		{
			((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
		}
	}

	
	public override void ApplyTransparentShader()
	{
		base.ApplyTransparentShader();

		((MeshRenderer)_buttonUp.GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find("Unlit/Transparent");
	}

	
	/// <summary>
	/// Only the released frame is changed: it gets an emissive shader with a dim gray emission of
	/// 50/255 per channel.
	/// </summary>
	public override void ApplyHighlightShader()
	{
		base.ApplyHighlightShader();

		((MeshRenderer)_buttonUp.GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
		((MeshRenderer)_buttonUp.GetComponent(typeof(MeshRenderer))).material.SetColor("_Emission", new Color(50.0f / 255.0f, 50.0f / 255.0f, 50.0f / 255.0f, 0));
	}
	public virtual void DestroyView()
	{
		// Destroys the whole frame object with both states; the check skips a frame Unity has
		// already destroyed.
		if (_transform) UnityEngine.Object.Destroy(_transform.gameObject);
	}
}


[Serializable]
public class RankItem
{
	private int _rank;
	private int _uid;
	private int _point;
	public RankItem(int uid, int point)
	{
		this._uid = uid;
		this._point = point;
		// The rank stays 0 until InitRankList assigns it after sorting.
		this._rank = 0;
	}
	public virtual int GetRank()
	{
		return this._rank;
	}

	
	public virtual void SetRank(int value)
	{
		this._rank = value;
	}

	
	public virtual int GetUid()
	{
		return this._uid;
	}

	
	public virtual int GetPoint()
	{
		return this._point;
	}
}

[Serializable]
public class FriendRankDataLogic
{
	[NonSerialized]
	private static List<RankItem> _rankList;
	/// <summary>
	/// Number of top rows kept; beyond it only the player's own row is kept.
	/// </summary>
	[NonSerialized]
	private static int EMPTY_RANK = 20;
	
	public static List<RankItem> GetRanks()
	{
		if (_rankList == null) InitRankList();
		return _rankList;
	}
	
	public static void ClearCache()
	{
		if (_rankList != null)
		{
			// Setting the list to null makes the next GetRanks call rebuild it from current friend
			// and player data.
			_rankList.Clear();
			_rankList = null;
		}
	}

	private static void  InitRankList()
	{
		if (_rankList == null)
			_rankList = new List<RankItem>();
		else
			_rankList.Clear();
		
		List<FriendItemV2> friends = FriendGeneralLogicV2.GetFriends();
		
		List<RankItem> rankList;
		
		rankList = new List<RankItem>();
		
		friends.ForEach(
		delegate(FriendItemV2 friend)
		{
			// Friends without a positive score are left out, but the player's row below is added
			// even at zero.
			if (friend.GetMaxInfiniteLevelPoint() > 0)
				rankList.Add(new RankItem(friend.GetPlayerId(), friend.GetMaxInfiniteLevelPoint()));
		});
		
		int myBestRecordScore = PlayerGeneralLogicV2.GetCurrentInfiniteLevelPoint();
		int myBravePointRecordsDatalist = PlayerGeneralLogicV2.GetWeekMaxInfiniteLevelPoint();
		
		// The player's point is the larger of the current and weekly best, so 300 and 450 gives
		// 450.
		rankList.Add(new RankItem(PlayerGeneralLogicV2.GetUserId(), myBestRecordScore <= myBravePointRecordsDatalist ?
			myBravePointRecordsDatalist : myBestRecordScore));
		
		rankList.Sort(SortByPoint);

		int rankCount = 1;
		bool AddedMe = false;
		for (int i = 0; i < rankList.Count; i++)
		{
			// Tied points share the earlier rank and the next distinct point takes its position,
			// so points 90, 80, 80, 70 get ranks 1, 2, 2, 4.
			rankCount = i > 0 && rankList[i].GetPoint() == rankList[i-1].GetPoint() ? rankCount : i + 1;
			rankList[i].SetRank(rankCount);
			// The first 20 sorted rows are kept; past them only the player's row is added, and the
			// loop stops once that row is in.
			if (i < EMPTY_RANK || rankList[i].GetUid() == PlayerGeneralLogicV2.GetUserId())
			{
				_rankList.Add(rankList[i]);
				AddedMe = rankList[i].GetUid() == PlayerGeneralLogicV2.GetUserId();
			}
			if (i >= EMPTY_RANK && AddedMe != false) break;
		}
	}

	
	/// <summary>
	/// Sorts highest point first: obj1 higher returns -1, equal returns 0, lower returns 1.
	/// List.Sort is not stable, so the order among tied rows is not fixed.
	/// </summary>
	static int SortByPoint(RankItem obj1, RankItem obj2)
	{
		return obj1.GetPoint() >= obj2.GetPoint() ?
			(obj1.GetPoint() <= obj2.GetPoint() ? 0 : -1) : 1;
	}
	
	/// <summary>
	/// Reads _rankList directly, so GetRanks must have built it. It uses only the weekly best,
	/// while the cached player row used the larger of current and weekly; a weekly best of zero
	/// returns 10000.
	/// </summary>
	public static int GetPlayerRank()
	{
		int point = PlayerGeneralLogicV2.GetWeekMaxInfiniteLevelPoint();
		if (point == 0)
			return 10000;

		// Rows are sorted highest first, so the first row at or below the player's point gives the
		// rank. With 90(1), 80(2), 80(2), 70(4), a point of 85 returns 2, while 60 falls through
		// to 4 + 1 = 5.
		for (int i = 0; i < _rankList.Count; ++i)
		{
			if (point == _rankList[i].GetPoint())
			{
				return _rankList[i].GetRank();
			}
			else if (point > _rankList[i].GetPoint())
			{
				return _rankList[i].GetRank();
			}
		}

		return _rankList[_rankList.Count - 1].GetRank() + 1;
	}
}
