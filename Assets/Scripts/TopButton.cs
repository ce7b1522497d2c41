/*
 * Builds a menu top button from a prefab with an icon material, a localized label and an optional
 * flashing effect, and runs a callback when tapped. MonoTopButtonScroller uses GetName to reject
 * duplicate buttons and GetId as the row spacing. The scroller calls UpdateHeaderFlash every
 * frame, which advances whichever flasher is current. ShowHeaderText and HideHeaderText show or
 * hide a flashing header label, replacing or clearing that same flasher.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using Combat;

[Serializable]
public class TopButton : SimpleRectButtonBase, IPlayerRef
{
  private GameObject _frameView;
  
  private ICallable _callBack;
  
  private string _iconResPath;
  
  private string _frameID;
  
  [NonSerialized]
  private static int TOP_BUTTON_SIZE_X = 160;
  
  [NonSerialized]
  private static int TOP_BUTTON_SIZE_Y = 160;
  
  [NonSerialized]
  public static int FlashRepeatCount;
  
  [NonSerialized]
  private static int TOP_BUTTON_ROW_HEIGHT = 200;
  
  [NonSerialized]
  public static int HeaderFlashOnce = 1;
    
  [NonSerialized]
  public static int HeaderFlashLoop = 2;
  
  /// <summary>
  /// Color subtraction works per component, so only the alpha changes: this is ColorOrange with its
  /// alpha lowered by one.
  /// </summary>
  [NonSerialized]
  private static Color DEFAULT_COLOR = (CommonMenuUIData.ColorOrange - new Color(0f, 0f, 0f, 1f));
  
  [NonSerialized]
  private static Color NEW_COLOR = CommonMenuUIData.ColorOrange;
  
  private bool _showHeaderText;
  
  private Flasher _headerFlasher;

  /// <summary>
  /// Builds the button view named frameID, with the icon material at iconResPath and the label
  /// textId. headerFlash is FlashRepeatCount (no flash), HeaderFlashOnce or HeaderFlashLoop.
  /// </summary>
  public TopButton(ICallable callBack, string iconResPath, int textId, string frameID, int headerFlash) : base(null, null, TOP_BUTTON_SIZE_X, TOP_BUTTON_SIZE_Y)
  {
    _callBack = callBack;
    _iconResPath = iconResPath;
    _frameID = frameID;
    _frameView = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/TopButton"));
    _frameView.name = frameID;
    _frameView.transform.Find("Icon").renderer.material = AssetBundleDataV2.LoadAsset(_iconResPath) as Material;
    CommonMenuUIData.SetTextById(_frameView.transform.Find("Text"), textId, DEFAULT_COLOR, true);
    // The header label starts hidden at zero scale until ShowHeaderText is called.
    _frameView.transform.Find("HeaderText").localScale = Vector3.zero;
    _showHeaderText = false;
    SetButtons(_frameView.transform.Find("ButtonUp"), _frameView.transform.Find("ButtonDown"));
    // A flashing button draws the eye with its icon; once, or until the button is destroyed.
    if (headerFlash == HeaderFlashOnce || headerFlash == HeaderFlashLoop)
    {
      // Any other headerFlash value, such as FlashRepeatCount, which is left at 0, leaves
      // _headerFlasher null. UpdateHeaderFlash then does nothing and the icon keeps its plain
      // look.
      _headerFlasher = new Flasher(_frameView.transform.Find("Icon").renderer, NEW_COLOR, 0.3f, 1.2f, 0.3f, Flasher.ColorFlag, Color.white);
      _headerFlasher.Start(headerFlash == HeaderFlashOnce ? 1 : Flasher.InfiniteTimes);
    }
  }
  [NonSerialized]
  private static Vector2[] ICON_UVS = new Vector2[]{new Vector2(0.00390625f, 0.5078125f), new Vector2(0.24609375f, 0.9921875f), new Vector2(0.24609375f, 0.5078125f), new Vector2(0.00390625f, 0.9921875f), new Vector2(0.25f, 0.5078125f), new Vector2(0.4921875f, 0.9921875f), new Vector2(0.4921875f, 0.5078125f), new Vector2(0.25f, 0.9921875f), new Vector2(0.49609375f, 0.5078125f), new Vector2(0.73828125f, 0.9921875f), new Vector2(0.73828125f, 0.5078125f), new Vector2(0.49609375f, 0.9921875f), new Vector2(0.7421875f, 0.5078125f), new Vector2(0.984375f, 0.9921875f), new Vector2(0.984375f, 0.5078125f), new Vector2(0.7421875f, 0.9921875f), new Vector2(0.00390625f, 0.015625f), new Vector2(0.24609375f, 0.5f), new Vector2(0.24609375f, 0.015625f), new Vector2(0.00390625f, 0.5f), new Vector2(0.25f, 0.015625f), new Vector2(0.4921875f, 0.5f), new Vector2(0.4921875f, 0.015625f), new Vector2(0.25f, 0.5f)};

	public override void OnClick()
	{
		// The callback runs first. After that, any object tagged BoardCast is destroyed, on every
		// tap, whether or not a callback was given.
		if (!RuntimeServices.EqualityOperator(_callBack, null))
		{
			_callBack.Call(new object[0]);
		}
		if (GameObject.FindWithTag("BoardCast"))
		{
			UnityEngine.Object.Destroy(GameObject.FindWithTag("BoardCast"));
		}
	}

	public override void PlayClickSound()
	{
		if (GameObject.FindWithTag("MainMenuTab"))
		{
			((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
		}
	}

	public override void ProcessInput()
	{
		base.ProcessInput();
	}

	public virtual void UpdateHeaderFlash()
	{
		if (_headerFlasher != null)
		{
			_headerFlasher.Update();
		}
	}

  public virtual void  DestroyView()
	{
		UnityEngine.Object.Destroy(_frameView);
	}

  public virtual Transform GetTransform()
	{
    return _frameView.transform;
  }

  /// <summary>
  /// Returns the fixed row height 200, which the scroller multiplies by the row index.
  /// </summary>
  public virtual int GetId()
	{
		return TOP_BUTTON_ROW_HEIGHT;
	}

	public virtual string GetName()
	{
    return _frameID;
	}

	public virtual void ShowHeaderText(string text)
	{
		Transform thisTransform = _frameView.transform.Find("HeaderText");
		// A scale of 5 makes the hidden label visible again.
		thisTransform.localScale = (Vector3.one * 5);
		CommonMenuUIData.SetTextWithFont(thisTransform, text, DEFAULT_COLOR, true);
		// This replaces any icon flasher started by the constructor. The old flasher is no longer
		// updated, so the header label becomes the only part that flashes.
		_headerFlasher = new Flasher(thisTransform.renderer, NEW_COLOR, 0.3f, 1.2f, 0.3f, Flasher.ColorFlag, DEFAULT_COLOR);
		_headerFlasher.Start(Flasher.InfiniteTimes);
		_showHeaderText = true;
	}

	public virtual void HideHeaderText()
	{
		Transform thisTransform = _frameView.transform.Find("HeaderText");
		thisTransform.localScale = Vector3.zero;
		// Requires a current flasher, from ShowHeaderText or from the constructor. Clearing it
		// also stops the icon flash if that flasher was the current one.
		_headerFlasher.Reset();
		_headerFlasher = null;
		_showHeaderText = false;
	}

	public virtual bool IsHeaderTextShown()
	{
		return _showHeaderText;
	}
}
