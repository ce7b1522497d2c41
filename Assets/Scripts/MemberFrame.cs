using System;
using Boo.Lang;
using Combat;
using UnityEngine;

/// <summary>
/// Card of one guild member: icon, name, level and title. The guild page marks a member whose
/// title changed with an effect that follows the card; the ranking page shows the member's
/// progress through the guild levels instead of the title.
/// </summary>
[Serializable]
public class MemberFrame : SimpleRectButtonBase, IPlayerRef
{
	[NonSerialized]
	private static int FrameWidth = 240;

	[NonSerialized]
	private static int FrameHeight = 240;

	[NonSerialized]
	private static int RowHeight = 260;

	[NonSerialized]
	private static int LevelTextId = 10024;

	private GameObject _frameView;

	private ICallable _callBack;

	private MemberItem _member;

	private int _initPosition;

	private GameObject _changeEffect;

	public MemberFrame(ICallable callBack, MemberItem member) : base(null, null, FrameWidth, FrameHeight)
	{
		_callBack = callBack;
		_member = member;
		_frameView = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/MemberFrame"));
		_frameView.name = GetName();
		SetIcon(member.GetIconId());
		CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("NameText"), member.GetNickName(), CommonMenuUIData.ColorOrange, true);
		CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("LevelText"), LocalizationGeneralLogicData.GetText(LevelTextId) + member.GetLevel(), CommonMenuUIData.ColorGrayMedium, true);
		SetButtons(_frameView.transform, _frameView.transform);
	}

	private void SetIcon(int iconId)
	{
		// Icons are 1-based on sheets shared with the friend frames.
		int sheetIndex = (iconId - 1) / CostumeGeneralLogicV2.IconsPerSheet;
		if (sheetIndex > 0)
		{
			if (!FriendFrame.MaterialCache.ContainsKey(sheetIndex))
				FriendFrame.MaterialCache.Add(sheetIndex, AssetBundleDataV2.LoadAsset("MenusV2/Friend/AllFriendIConsAdditional/AllFriendIcons" + sheetIndex) as Material);
			_frameView.transform.Find("Icon").renderer.material = FriendFrame.MaterialCache[sheetIndex];
			iconId -= sheetIndex * CostumeGeneralLogicV2.IconsPerSheet;
		}
		int width = _frameView.transform.Find("Icon").renderer.material.mainTexture.width;
		int height = _frameView.transform.Find("Icon").renderer.material.mainTexture.height;
		((MeshFilter)_frameView.transform.Find("Icon").GetComponent(typeof(MeshFilter))).mesh.uv = FriendGeneralLogicDataV2.GetFriendIconUvs(iconId, width, height);
	}

	/// <summary>
	/// The title the member had when the page was built.
	/// </summary>
	public virtual void SetInitPosition(int position)
	{
		_initPosition = position;
		CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("TitleText"), _member.GetTitle(), CommonMenuUIData.ColorOrange, true);
	}

	/// <summary>
	/// The member's title now; a title other than the first is marked with the change effect.
	/// </summary>
	public virtual void SetCurrentPosition(int position)
	{
		if (position != _initPosition && _changeEffect == null)
		{
			_changeEffect = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/MemberChangeEffect"));
			OnScreenEffectLocationUpdate();
		}
	}

	/// <summary>
	/// Keeps the change effect on the card while the scroller moves it.
	/// </summary>
	public virtual void OnScreenEffectLocationUpdate()
	{
		if (_changeEffect != null)
			_changeEffect.transform.position = _frameView.transform.position + new Vector3(0, 0, -1);
	}

	/// <summary>
	/// Shows how many guild levels the member has cleared.
	/// </summary>
	public virtual void ChangeStarBackground(int progressNum)
	{
		CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("StarText"), string.Empty + progressNum, CommonMenuUIData.ColorOrange, true);
	}

	public virtual void ChangeLevelId(int levelId)
	{
		CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("LevelIdText"), string.Empty + levelId, CommonMenuUIData.ColorGrayMedium, true);
	}

	/// <summary>
	/// In the ranking the progress replaces the title.
	/// </summary>
	public virtual void UpdateCommunityRankMultipleComponents()
	{
		_frameView.transform.Find("TitleText").localScale = Vector3.zero;
		_frameView.transform.Find("StarText").localScale = Vector3.one;
		_frameView.transform.Find("LevelIdText").localScale = Vector3.one;
	}

	public override void OnClick()
	{
		if (_callBack != null)
			_callBack.Call(new object[] { _member });
	}

	public virtual void Destroy()
	{
		UnityEngine.Object.Destroy(_frameView);
		if (_changeEffect != null)
			UnityEngine.Object.Destroy(_changeEffect);
	}

	public virtual string GetName()
	{
		return string.Empty + _member.GetPlayerId();
	}

	public virtual Transform GetTransform()
	{
		return _frameView.transform;
	}

	public virtual int GetId()
	{
		return RowHeight;
	}

	protected override void ShowPressedVisual()
	{
		_frameView.transform.localScale = Vector3.one * 0.95f;
	}

	protected override void ShowReleasedVisual()
	{
		_frameView.transform.localScale = Vector3.one;
	}
}
