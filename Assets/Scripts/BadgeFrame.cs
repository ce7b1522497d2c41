/*
 * Wraps one instantiated badge frame prefab as a tappable grid cell that shows a badge icon, a
 * level label and a selected mark, and opens the badge detail dialog when tapped. The constructor
 * builds the view and fills it through SetBadgeItem and ApplyBadgeIconUv. Later calls to
 * ShowSelectedMark, HideSelectedMark or HideBackground toggle child objects by scale. The view
 * belongs to this object and is removed only by DestroyView.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using Combat;

[Serializable]
public class BadgeFrame : SimpleRectButtonBase, IPlayerRef
{
  private GameObject _frameView;
  
  private int _iconImageID;
  
  private BadgeItem _badgeItem;
  
  private CommunityItem _community;
  
  private CommunityEditItem _communityEdit;
  
  private bool _isSelected;
	private int _badgeDetailScanior;
  
  [NonSerialized]
  private static int ALTERNATIVE_BADGE_FRAME_SIZE_X = 138;
  
  [NonSerialized]
  private static int BADGE_FRAME_SIZE_X = 160;
  
  [NonSerialized]
  private static int BADGE_FRAME_ROW_HEIGHT = 200;
  
  [NonSerialized]
  private static int BADGE_FRAME_BIG_PROMINENCE = 10024;

  /// <summary>
  /// Builds the grid entry of badge badgeItem of community; tapping it opens the badge detail
  /// dialog as badgeDetailScanior, editing communityEdit.
  /// </summary>
  public BadgeFrame(BadgeItem badgeItem, CommunityItem community, CommunityEditItem communityEdit, int badgeDetailScanior) : base(null, null, BADGE_FRAME_SIZE_X, ALTERNATIVE_BADGE_FRAME_SIZE_X)
  {
    _community = community;
    _communityEdit = communityEdit;
    _badgeDetailScanior = badgeDetailScanior;
    // The view must exist before SetBadgeItem runs, because SetBadgeItem writes the level label
    // into it. _badgeItem must be set before GetName, which names the view after the badge id.
    _frameView = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/BadgeFrame"));
    SetBadgeItem(badgeItem);
    _frameView.name = GetName();
    _iconImageID = badgeItem.GetDisplayIcon();
    ApplyBadgeIconUv(_iconImageID);
    HideSelectedMark();
    SetButtons(_frameView.transform, _frameView.transform);
  }

  public override void OnClick()
	{
		// A dialog is created only when none tagged ViewBadgeDetailDialog exists, so repeated taps
		// never stack dialogs. The new dialog is then found again by its tag to reach its
		// component.
		if (RuntimeServices.EqualityOperator(GameObject.FindWithTag("ViewBadgeDetailDialog"), null))
		{
			((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/ViewBadgeDetailDialog") as GameObject)).name = "ViewBadgeDetailDialog";
			((MonoViewBadgeDetailDialog)GameObject.FindWithTag("ViewBadgeDetailDialog").GetComponent(typeof(MonoViewBadgeDetailDialog))).Init(_badgeItem, _community, _communityEdit, _badgeDetailScanior);
		}
	}

	public override void PlayClickSound()
	{
		if (GameObject.FindWithTag("MainMenuTab"))
		{
			((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
		}
	}

	public override void Deactivate()
	{
		base.Deactivate();
	}

	public virtual void DestroyView()
	{
		UnityEngine.Object.Destroy(_frameView);
	}

	public virtual Transform GetTransform()
	{
    return _frameView.transform;
	}

	/// <summary>
	/// Reads the pixel size of the Icon texture and replaces the Icon mesh UVs with those
	/// GetIconUVs returns for iconMID at that size. A new icon id therefore takes effect without
	/// changing the material.
	/// </summary>
	public virtual void ApplyBadgeIconUv(int iconMID)
	{
		int width = _frameView.transform.Find("Icon").renderer.material.mainTexture.width;
		int height = _frameView.transform.Find("Icon").renderer.material.mainTexture.height;
		((MeshFilter)_frameView.transform.Find("Icon").GetComponent(typeof(MeshFilter))).mesh.uv = CommunityGeneralLogicData.GetIconUVs(iconMID, width, height);
	}

	/// <summary>
	/// Returns the fixed row height 200, which is the same for every badge and is not a badge id.
	/// </summary>
	public virtual int GetId()
	{
		return BADGE_FRAME_ROW_HEIGHT;
	}

  protected override void ShowPressedVisual()
  {
  }

  protected override void ShowReleasedVisual()
  {
  }

  /// <summary>
  /// The mark is shown or hidden by scaling the SelectedMark child to one or zero, and _isSelected
  /// records which state is current.
  /// </summary>
  public virtual void ShowSelectedMark()
  {
    _isSelected = true;
    _frameView.transform.Find("SelectedMark").localScale = Vector3.one;
  }

  public virtual void HideSelectedMark()
  {
    _isSelected = false;
    _frameView.transform.Find("SelectedMark").localScale = Vector3.zero;
  }

  public virtual void HideBackground()
  {
		_frameView.transform.Find("BG").localScale = Vector3.zero;
	}

  public virtual int GetBadgeId()
	{
    return _badgeItem.GetBadgeId();
	}

  public virtual void SetBadgeItem(BadgeItem badgeItem)
	{
    _badgeItem = badgeItem;
    // The label is the localized text for id BADGE_FRAME_BIG_PROMINENCE followed by the badge
    // level, drawn in medium gray.
    CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("LVText"), RuntimeServices.op_Addition(LocalizationGeneralLogicData.GetText(BADGE_FRAME_BIG_PROMINENCE), (object)_badgeItem.GetLevel()), CommonMenuUIData.ColorGrayMedium, false);
  }

	public virtual string GetName()
	{
    return RuntimeServices.op_Addition(string.Empty, (object)_badgeItem.GetBadgeId());
	}
}
