/*
 * Turns a badge icon view into a tappable button that passes taps to a callback supplied by the
 * caller. The caller either supplies the view or it is instantiated from the bundle. The view is
 * named after the badge id and takes its icon UVs from the icon id that GetSkillTarget maps the
 * badge id to.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using Combat;

[Serializable]
public class BadgeOnlyIconFrame : SimpleRectButtonBase, IPlayerRef
{
  private GameObject _frameView;
  
  private ICallable _callBack;
  
  private int _badgeMID;
  
  [NonSerialized]
  private static int BADGE_FRAME_SIZE_X = 118;
  
  [NonSerialized]
  private static int BADGE_FRAME_SIZE_Y = 118;
  
  [NonSerialized]
  private static int BADGE_FRAME_ROW_HEIGHT = 200;

  /// <summary>
  /// Shows badge badgeMID on frameView, or on a new badge icon view when frameView is null.
  /// callBack runs when the icon is tapped.
  /// </summary>
  public BadgeOnlyIconFrame(GameObject frameView, ICallable callBack, int badgeMID) : base(null, null, BADGE_FRAME_SIZE_X, BADGE_FRAME_SIZE_Y)
  {
    _callBack = callBack;
    _badgeMID = badgeMID;
    // Unity's overloaded comparison also treats a destroyed frameView as null, so a new view is
    // instantiated in that case too.
    _frameView = frameView != null ? frameView : (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/BadgeOnlyIconFrame"));
    _frameView.name = string.Empty + badgeMID;
    ApplyIconUv();
    SetButtons(_frameView.transform, _frameView.transform);
  }

  public virtual void ApplyIconUv()
  {
    // Reads the texture's pixel size so that GetIconUVs can compute the UVs for that texture.
    int width = _frameView.transform.Find("Icon").renderer.material.mainTexture.width;
    int height = _frameView.transform.Find("Icon").renderer.material.mainTexture.height;
    ((MeshFilter)_frameView.transform.Find("Icon").GetComponent(typeof(MeshFilter))).mesh.uv = CommunityGeneralLogicData.GetIconUVs(CommunityGeneralLogicData.GetSkillTarget(_badgeMID), width, height);
  }

  protected override void ShowPressedVisual()
  {
  }

  protected override void ShowReleasedVisual()
  {
  }

  public virtual void DestroyView()
	{
		UnityEngine.Object.Destroy(_frameView);
	}

  public override void ProcessInput()
  {
    base.ProcessInput();
  }

  /// <summary>
  /// A tap with no callback does nothing, and the callback receives an empty argument list.
  /// </summary>
  public override void OnClick()
	{
		if (_callBack != null)
		{
			_callBack.Call(new object[0]);
		}
	}

	public override void PlayClickSound()
	{
		if (GameObject.FindWithTag("MainMenuTab"))
		{
			((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
		}
	}

	public virtual Transform GetTransform()
	{
    return _frameView.transform;
  }

	public virtual string GetName()
	{
    return RuntimeServices.op_Addition(string.Empty, (object)_badgeMID);
	}

	/// <summary>
	/// Returns the fixed row height 200 for every instance.
	/// </summary>
	public virtual int GetId()
	{
    return BADGE_FRAME_ROW_HEIGHT;
	}
}
