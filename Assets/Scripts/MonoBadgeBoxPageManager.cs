using System;
using System.Collections.Generic;
using CompilerGenerated;
using UnityEngine;

/// <summary>
/// The box of the guild's badges. Opened from the guild page a badge can be upgraded or chosen;
/// opened while setting up a guild it can only be chosen for the edited settings. The badge the
/// settings use carries the selected mark.
/// </summary>
[Serializable]
public class MonoBadgeBoxPageManager : MonoBehaviour
{
	[NonSerialized]
	public static int FROM_MY_COMMUNITY_VIEW_BADGE = 0x0010;

	[NonSerialized]
	private static int NUM_IN_ROW = 4;

	[NonSerialized]
	private static int FRAME_SPACING_X = 160;

	[NonSerialized]
	private static int TOP_RESTRICT = 230;

	[NonSerialized]
	private static int WINDOW_TOP = 140;

	[NonSerialized]
	private static int PADDING = 20;

	[NonSerialized]
	private static float MOVE_RATIO = 1f;

	private int _scanior;

	private CommunityItem _community;

	private CommunityEditItem _communityEdit;

	private BackButton _backButton;

	private VerticalScrollerBase _scroller;

	private List<BadgeFrame> _frameList;

	public virtual void Awake()
	{
		GameObject backButton = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton"));
		backButton.transform.parent = transform;
		_backButton = new BackButton(backButton.transform, new ButtonCallback(BackCallBack));
		_scroller = new VerticalScrollerBase(transform, GlobalVars.GetScreenHeightForAspect() / 2 - TOP_RESTRICT, -GlobalVars.GetScreenWidthForAspect() / 2, GlobalVars.GetScreenWidthForAspect() / 2, GlobalVars.GetScreenHeightForAspect() / 2 - WINDOW_TOP, -GlobalVars.GetScreenHeightForAspect() / 2 + PADDING, MOVE_RATIO);
		_frameList = new List<BadgeFrame>();
	}

	/// <summary>
	/// Opens the box for community, editing communityEdit (null when only viewing), and asks the
	/// server for the badges.
	/// </summary>
	public virtual void Init(int scanior, CommunityItem community, CommunityEditItem communityEdit)
	{
		_scanior = scanior;
		_community = community;
		_communityEdit = communityEdit != null ? communityEdit : new CommunityEditItem(community);
		MonoNetworkManagerV2.GetInstance().SendPack(new GetBadgeListWritePacket());
		ReloadDisplay();
	}

	/// <summary>
	/// Builds the badge frames again from the badges the server sent last.
	/// </summary>
	public virtual void ReloadDisplay()
	{
		ClearFrames();
		List<BadgeItem> badges = CommunityGeneralLogic.GetBadges();
		if (badges == null)
			return;
		int detailScanior = _scanior == FROM_MY_COMMUNITY_VIEW_BADGE ? MonoViewBadgeDetailDialog.FROM_BADGE_BOX : MonoViewBadgeDetailDialog.FROM_CREATE_COMMUNITY;
		for (int i = 0; i < badges.Count; i++)
		{
			BadgeFrame frame = new BadgeFrame(badges[i], _community, _communityEdit, detailScanior);
			if (_scroller.HasFrame(frame.GetName()))
			{
				frame.DestroyView();
				continue;
			}
			_frameList.Add(frame);
			int column = (_frameList.Count - 1) % NUM_IN_ROW;
			int row = (_frameList.Count - 1) / NUM_IN_ROW;
			_scroller.AddFrameAtPosition(frame, new Vector3(FRAME_SPACING_X * column - FRAME_SPACING_X * (NUM_IN_ROW - 1) / 2, row * frame.GetId(), 0f));
		}
		RefreshSelected();
	}

	/// <summary>
	/// Marks the badge the edited settings use.
	/// </summary>
	public virtual void RefreshSelected()
	{
		for (int i = 0; i < _frameList.Count; i++)
		{
			if (_frameList[i].GetBadgeId() == _communityEdit.GetBadgeId())
				_frameList[i].ShowSelectedMark();
			else
				_frameList[i].HideSelectedMark();
		}
	}

	private void ClearFrames()
	{
		for (int i = 0; i < _frameList.Count; i++)
			_frameList[i].DestroyView();
		_frameList.Clear();
		_scroller.ClearFrames();
	}

	public virtual void Update()
	{
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("ViewBadgeDetailDialog") != null)
			return;
		_backButton.ProcessInput();
		_scroller.UpdateScroll();
		// A drag must not also tap a badge.
		if (!_scroller.IsBusy() && _scroller.IsInRange())
		{
			for (int i = 0; i < _frameList.Count; i++)
				_frameList[i].ProcessInput();
		}
	}

	/// <summary>
	/// Makes again the page the box replaced: my community page, or the create (or edit) page
	/// with the edit item it handed over.
	/// </summary>
	public virtual void BackCallBack()
	{
		Destroy();
		if (_scanior == FROM_MY_COMMUNITY_VIEW_BADGE)
		{
			if (GameObject.FindWithTag("MyCommunityPageManager") == null)
			{
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/MyCommunityPageManager")).name = "MyCommunityPageManager";
				((MonoMyCommunityPageManager)GameObject.FindWithTag("MyCommunityPageManager").GetComponent(typeof(MonoMyCommunityPageManager))).Init();
			}
		}
		else if (GameObject.FindWithTag("SetupCommunityPageManger") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/SetupCommunityPageManger")).name = "SetupCommunityPageManger";
			((MonoSetupCommunityPageManger)GameObject.FindWithTag("SetupCommunityPageManger").GetComponent(typeof(MonoSetupCommunityPageManger))).Init(_scanior, _community, _communityEdit);
		}
	}

	public virtual void Destroy()
	{
		ClearFrames();
		_backButton.DestroyButton();
		UnityEngine.Object.Destroy(gameObject);
	}
}
