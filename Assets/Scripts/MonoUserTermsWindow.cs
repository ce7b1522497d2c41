/*
 * Builds and runs a terms-agreement window in the NGUI interface. Awake caches the panel and gives
 * every label and UIFont the default font, and Init must be called after it, because Init uses
 * that panel to choose a layout and fill it with loaded text and localized captions. Update runs
 * every frame and turns the confirm button on or off. The button handlers then record agreement
 * and invoke the stored callback, or quit the application. When the closing tween ends,
 * HandleTweenEnd removes the window.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

/// <summary>
/// Terms window. Either two texts, each with a checkbox and one confirm button, or a single middle
/// text with agree and disagree buttons.
/// </summary>
[Serializable]
public class MonoUserTermsWindow : MonoBehaviour
{
	/// <summary>
	/// Numeric ids passed to LocalizationGeneralLogicData.GetText for captions; the strings
	/// themselves come from localization data.
	/// </summary>
	static int UserTermsTitleTextId = 10587;
	
	/// <summary>
	/// Asset-bundle paths loaded as TextAsset; the middle layout and the left window both read the
	/// same path.
	/// </summary>
	static string UserTermsAssetPath = "Data/UserTerms";
	
	static int UserTermsAgreeTextId = 10590;
	
	static int UserInfoTitleTextId = 10588;
	
	static string UserInfoAssetPath = "Data/UserInfoCollection";
	
	static int UserInfoAgreeTextId = 10591;
	
	static int ConfirmTextId = 10006;
	
	static int MiddleTitleTextId = 10589;
	
	static string MiddleTermsAssetPath = "Data/UserTerms";
	
	static int AgreeTextId = 10094;
	
	static int DisagreeTextId = 10095;
	
	/// <summary>
	/// Never assigned here, so it holds the int default of 0 and differs from FROM_SETUP_PAGE.
	/// </summary>
	public static int FROM_INDEX;
	
	public static int FROM_SETUP_PAGE = 1;
	
	/// <summary>
	/// Static, so it is shared by every instance; a later Init call changes the mode seen by Update
	/// and AgreeCallBack of any window already open.
	/// </summary>
	static int openedFrom;
	
	/// <summary>
	/// Set in Awake and dereferenced by every other method, so Init, Update or HandleTweenEnd
	/// before Awake would throw.
	/// </summary>
	private Transform _panel;
	
	/// <summary>
	/// Stored by Init and invoked with no arguments after agreement; null is allowed and simply
	/// skipped.
	/// </summary>
	private Boo.Lang.ICallable _callBack;
	
	public virtual void Awake()
	{
		_panel = transform.Find("UI Root (2D)/Camera/Anchor/Panel");
		// Font applied below to every UILabel and UIFont found under this window, including
		// inactive children is not requested, so only active ones are collected.
		UnityEngine.Font localFont1 = CommonMenuUIData.GetDefaultFont();
		Component[] components = ((Transform)transform).GetComponentsInChildren(typeof(UILabel));
		Component[] componentArray1 = ((Transform)transform).GetComponentsInChildren(typeof(UIFont));
		int num = 0;
		Component[] componentArray = components;
		for (int num1 = ((System.Array)componentArray).Length; num < num1; num = num + 1)
		{
			(componentArray[num] as UILabel).trueTypeFont = localFont1;
		}
		int num2 = 0;
		Component[] componentArray2 = componentArray1;
		for (int num3 = ((System.Array)componentArray2).Length; num2 < num3; num2 = num2 + 1)
		{
			(componentArray2[num2] as UIFont).dynamicFont = localFont1;
		}
	}
	
	public virtual void Init(int scanior, Boo.Lang.ICallable callBack)
	{
		openedFrom = scanior;
		_callBack = callBack;
		// Chooses between the single middle window and the left/right pair with checkboxes.
		if (GlobalVars.DefaultRetryCount != GlobalVars.StateIndex10)
		{
			// A zero scale hides a window without deactivating it, so its components keep running
			// and stay findable.
			_panel.Find("LeftTextWindow").localScale = Vector3.zero;
			_panel.Find("RightTextWindow").localScale = Vector3.zero;
			_panel.Find("MiddleTextWindow").localScale = Vector3.one;
			// The text is added once per Init, so calling Init twice on one window appends the
			// terms a second time.
			TextAsset textAsset = AssetBundleData.LoadAsset(MiddleTermsAssetPath) as TextAsset;
			((UITextList)(object)((Transform)_panel.Find("MiddleTextWindow")).GetComponent(typeof(UITextList))).Add(RuntimeServices.op_Addition(RuntimeServices.op_Addition(ChatMsg.SystemColor, textAsset.text), ChatMsg.ColorReset));
			((UILabel)(object)((Transform)_panel.Find("MiddleTextWindow/WindowName")).GetComponent(typeof(UILabel))).text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(ChatMsg.NoticeColor, LocalizationGeneralLogicData.GetText(MiddleTitleTextId)), ChatMsg.ColorReset);
			// Hidden in the middle layout because the agree and disagree buttons replace it.
			_panel.Find("ConfirmButton").localScale = Vector3.zero;
			((UILabel)(object)((Transform)_panel.Find("MiddleTextWindow/AgreeButton/ButtonText")).GetComponent(typeof(UILabel))).text = LocalizationGeneralLogicData.GetText(AgreeTextId);
			((UILabel)(object)((Transform)_panel.Find("MiddleTextWindow/DisAgreeButton/ButtonText")).GetComponent(typeof(UILabel))).text = LocalizationGeneralLogicData.GetText(DisagreeTextId);
			((UIImageButton)(object)((Transform)_panel.Find("MiddleTextWindow/AgreeButton")).GetComponent(typeof(UIImageButton))).isEnabled = true;
			((UIImageButton)(object)((Transform)_panel.Find("MiddleTextWindow/DisAgreeButton")).GetComponent(typeof(UIImageButton))).isEnabled = true;
		}
		else
		{
			_panel.Find("MiddleTextWindow").localScale = Vector3.zero;
			_panel.Find("LeftTextWindow").localScale = Vector3.one;
			_panel.Find("RightTextWindow").localScale = Vector3.one;
			TextAsset textAsset1 = AssetBundleData.LoadAsset(UserTermsAssetPath) as TextAsset;
			((UITextList)(object)((Transform)_panel.Find("LeftTextWindow")).GetComponent(typeof(UITextList))).Add(RuntimeServices.op_Addition(RuntimeServices.op_Addition(ChatMsg.SystemColor, textAsset1.text), ChatMsg.ColorReset));
			((UILabel)(object)((Transform)_panel.Find("LeftTextWindow/WindowName")).GetComponent(typeof(UILabel))).text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(ChatMsg.NoticeColor, LocalizationGeneralLogicData.GetText(UserTermsTitleTextId)), ChatMsg.ColorReset);
			((UILabel)(object)((Transform)_panel.Find("LeftTextWindow/CheckBox/IAgreeText")).GetComponent(typeof(UILabel))).text = LocalizationGeneralLogicData.GetText(UserTermsAgreeTextId);
			TextAsset textAsset2 = AssetBundleData.LoadAsset(UserInfoAssetPath) as TextAsset;
			((UITextList)(object)((Transform)_panel.Find("RightTextWindow")).GetComponent(typeof(UITextList))).Add(RuntimeServices.op_Addition(RuntimeServices.op_Addition(ChatMsg.SystemColor, textAsset2.text), ChatMsg.ColorReset));
			((UILabel)(object)((Transform)_panel.Find("RightTextWindow/WindowName")).GetComponent(typeof(UILabel))).text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(ChatMsg.NoticeColor, LocalizationGeneralLogicData.GetText(UserInfoTitleTextId)), ChatMsg.ColorReset);
			((UILabel)(object)((Transform)_panel.Find("RightTextWindow/CheckBox/IAgreeText")).GetComponent(typeof(UILabel))).text = LocalizationGeneralLogicData.GetText(UserInfoAgreeTextId);
			((UILabel)(object)((Transform)_panel.Find("ConfirmButton/ButtonText")).GetComponent(typeof(UILabel))).text = LocalizationGeneralLogicData.GetText(ConfirmTextId);
		}
		// Opened from the index the choices stay active; from the setup page the window is
		// read-only with a confirm button only.
		int num = openedFrom;
		// From the index nothing else changes: checkboxes or agree/disagree buttons stay visible
		// for the user to act on.
		if (num == FROM_INDEX)
		{
			return;
		}
		if (num == FROM_SETUP_PAGE)
		{
			// Hides both choice sets at once because only one layout is visible; hiding the absent
			// one does nothing visible.
			_panel.Find("LeftTextWindow/CheckBox").localScale = Vector3.zero;
			_panel.Find("RightTextWindow/CheckBox").localScale = Vector3.zero;
			_panel.Find("MiddleTextWindow/AgreeButton").localScale = Vector3.zero;
			_panel.Find("MiddleTextWindow/DisAgreeButton").localScale = Vector3.zero;
			// Re-shows confirm even in the middle layout, where Init had hidden it, so the setup
			// page always offers a way out.
			_panel.Find("ConfirmButton").localScale = Vector3.one;
			((UILabel)(object)((Transform)_panel.Find("ConfirmButton/ButtonText")).GetComponent(typeof(UILabel))).text = LocalizationGeneralLogicData.GetText(ConfirmTextId);
		}
	}
	
	/// <summary>
	/// Polls every frame instead of reacting to toggle events, so the button tracks checkbox
	/// changes with at most a frame of delay.
	/// </summary>
	public virtual void Update()
	{
		// In the two-window layout, confirm needs both the usage-terms and the data-collection
		// boxes ticked.
		bool flag = ((bool)((UIToggle)(object)((Transform)_panel.Find("LeftTextWindow/CheckBox")).GetComponent(typeof(UIToggle))).value) && ((bool)((UIToggle)(object)((Transform)_panel.Find("RightTextWindow/CheckBox")).GetComponent(typeof(UIToggle))).value);
		// Worked cases: openedFrom 0 sets isEnabled to the checkbox AND, 1 forces it on, and any
		// other value leaves the button untouched.
		int num = openedFrom;
		if (num != FROM_INDEX)
		{
			if (num != FROM_SETUP_PAGE)
			{
				return;
			}
			((UIImageButton)(object)((Transform)_panel.Find("ConfirmButton")).GetComponent(typeof(UIImageButton))).isEnabled = true;
		}
		else
		{
			((UIImageButton)(object)((Transform)_panel.Find("ConfirmButton")).GetComponent(typeof(UIImageButton))).isEnabled = flag;
		}
	}
	
	/// <summary>
	/// Agreement is recorded only when opened from the index; the callback runs in every case.
	/// </summary>
	public virtual void AgreeCallBack()
	{
		// Only mode 0 records agreement; from the setup page the user is just closing a read-only
		// view.
		int num = openedFrom;
		if (num == FROM_INDEX)
		{
			PlayerGeneralLogicV2.MarkUserTermsAgreed();
		}
		if (_callBack != null)
		{
			// Called with an empty argument array; the returned object is ignored.
			object obj = _callBack.Call(new object[0]);
		}
	}
	
	public virtual void DisAgreeCallBack()
	{
		// Declining the terms ends the game; there is no way to proceed without agreeing.
		GeneralLogicManagerV2.QuitApplication();
	}
	
	/// <summary>
	/// Intended as a tween-finished handler, so it runs after any tween on the panel, opening ones
	/// included.
	/// </summary>
	public virtual void HandleTweenEnd()
	{
		// Destroys the window only when the closing tween has moved the panel fully down to -600;
		// other tween ends leave it in place.
		if (_panel.localPosition.y == -600)
		{
			// Destroys the whole window object, not just the panel, ending this component too.
			Destroy(gameObject);
		}
	}
	
	public virtual void PlaySound()
	{
		// Without an object tagged MainMenuTab no sound plays and nothing fails.
		if (GameObject.FindWithTag("MainMenuTab"))
		{
			((MonoMainMenuTab)((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
		}
	}
}
