/*
 * Shows the player's VIP level, the coins still needed for the next level and a progress bar.
 * Awake places the bar by screen aspect, caches the bar's geometry and creates a hidden detail
 * panel, then calls RefreshVIPInfo to draw the current state. The bar is drawn by scaling its
 * middle segment and moving its right cap between cached bounds. A tap on the bar toggles the
 * detail panel through a TouchEventListener. Init stores the value passed on to the detail page
 * and decides whether the detail button exists. DetailCallback tears the bar down and opens the
 * VIP detail page.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MonoVIPInfoBar : MonoBehaviour
{
	/// <summary>
	/// Localization text ids passed to SetTextById or LocalizationGeneralLogicData.GetText.
	/// </summary>
	public static int DETAIL_BUTTON_TEXT_ID = 10655;

	public static int CURRENT_LEVEL_TEXT_ID = 10651;

	public static int LEVEL_UP_LABEL_1_TEXT_ID = 10652;

	public static int LEVEL_UP_LABEL_2_TEXT_ID = 10653;

	public static int LEVEL_MAX_TEXT_ID = 10654;

	public static int HCOIN_NUM_TEXT_ID = 10267;

	public static int NEXT_NUM_TEXT_ID = 10738;

	/// <summary>
	/// Geometry read at Awake: the middle segment's full x scale, the right cap's x at full
	/// progress, and its x at zero progress.
	/// </summary>
	private float _lvProgressBarFullScale;

	private float _lvProgressBarRightPositionMax;

	private float _lvProgressBarRightPositionMin;

	/// <summary>
	/// Added to the left cap's x to give the right cap's zero-progress position.
	/// </summary>
	private static float MAX_DIST = -6f;

	private static Vector3 EN_POSITION = new Vector3(138, -260, 160);

	private static Vector3 IND_POSITION = new Vector3(138, -260, 160);

	private static Vector3 RU_POSITION = new Vector3(138, -200, 160);

	/// <summary>
	/// Stored by Init and handed to MonoVIPDetailPageManager.Init when the detail page opens.
	/// </summary>
	private int _scanior;

	private GeneralShortFunctionButton _detailButton;

	private TouchEventListener _touchEventListener;

	private GameObject _VIPDetailPanel;

	public virtual void Awake()
	{
		// Standard aspect uses RU_POSITION, UltraWide uses IND_POSITION, and any other uses
		// EN_POSITION.
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			((Component)this).transform.position = RU_POSITION;
		}
		else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
		{
			((Component)this).transform.position = IND_POSITION;
		}
		else
		{
			((Component)this).transform.position = EN_POSITION;
		}
		CommonMenuUIData.SetTextById(((Component)this).transform.Find("DetailButton/ButtonText"), DETAIL_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true);
		CommonMenuUIData.SetTextWithFont(((Component)this).transform.Find("LevelLabelText"), RuntimeServices.op_Addition(LocalizationGeneralLogicData.GetText(CURRENT_LEVEL_TEXT_ID), " : "), CommonMenuUIData.ColorOrchid, true);
		CommonMenuUIData.SetTextById(((Component)this).transform.Find("NextLevelLabel1Text"), LEVEL_UP_LABEL_1_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextById(((Component)this).transform.Find("NextLevelLabel2Text"), LEVEL_UP_LABEL_2_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
		// These reads must come before RefreshVIPInfo, which moves and scales these parts; the
		// prefab's layout is taken as the full bar.
		_lvProgressBarFullScale = ((Component)this).transform.Find("LevelProgressBar/InnerMiddle").localScale.x;
		_lvProgressBarRightPositionMax = ((Component)this).transform.Find("LevelProgressBar/InnerRight").localPosition.x;
		_lvProgressBarRightPositionMin = ((Component)this).transform.Find("LevelProgressBar/InnerLeft").localPosition.x + MAX_DIST;
		// Routes touches on the progress bar to the OnVIPInfoBarTouchCallback overload that
		// matches ProgressCallback.
		_touchEventListener = new TouchEventListener(((Component)this).transform.Find("LevelProgressBar"), 350, 50, null, new CompilerGenerated.ProgressCallback(OnVIPInfoBarTouchCallback));
		// The panel starts at zero scale, 20 units below NextLevelLabel1Text; zero scale is the
		// hidden state the tap handler tests.
		_VIPDetailPanel = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset("MenusV2/VIP/VIPDetailPanel") as GameObject));
		_VIPDetailPanel.transform.position = new Vector3(((Component)this).transform.Find("NextLevelLabel1Text").position.x, ((Component)this).transform.Find("NextLevelLabel1Text").position.y - 20, ((Component)this).transform.Find("NextLevelLabel1Text").position.z);
		_VIPDetailPanel.transform.localScale = Vector3.zero;
		RefreshVIPInfo();
	}

	/// <summary>
	/// Destroys this bar and its panel, then any store page, and creates the VIP detail page only
	/// when none exists. It is named so that Find can locate it.
	/// </summary>
	public virtual void DetailCallback()
	{
		Destroy();
		if (GameObject.Find("StoreItemBoxPageManager") != null)
		{
			((MonoStoreItemBoxPageManager)GameObject.Find("StoreItemBoxPageManager").GetComponent(typeof(MonoStoreItemBoxPageManager))).Destroy();
		}
		if (GameObject.Find("VIPDetailPageManager") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/VIP/VIPDetailPageManager")).name = "VIPDetailPageManager";
			((MonoVIPDetailPageManager)GameObject.Find("VIPDetailPageManager").GetComponent(typeof(MonoVIPDetailPageManager))).Init(_scanior);
		}
	}

	/// <summary>
	/// Without a detail button, _detailButton stays null and Update skips it; the button's
	/// transform is hidden by zero scale.
	/// </summary>
	public virtual void Init(int scanior, bool has_detail_button)
	{
		_scanior = scanior;
		if (has_detail_button)
		{
			_detailButton = new GeneralShortFunctionButton(((Component)this).transform.Find("DetailButton"), new CompilerGenerated.ButtonCallback(DetailCallback));
		}
		else
		{
			((Component)this).transform.Find("DetailButton").localScale = Vector3.zero;
		}
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// While any of these tagged overlays exists, neither the button nor the bar responds.
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("GeneralSingleButtonDialog") != null || GameObject.FindWithTag("IAPLoadingWheel") != null || GameObject.FindWithTag("FreeHardCoinDialog") != null)
		{
			return;
		}
		if (!RuntimeServices.EqualityOperator(_detailButton, null))
		{
			((SimpleRectButtonBase)_detailButton).ProcessInput();
		}
		if (_touchEventListener != null)
		{
			_touchEventListener.Update();
		}
	}

	public virtual void Destroy()
	{
		// The panel was created separately in Awake, so it is destroyed here along with this
		// object.
		if ((bool)(UnityEngine.Object)_VIPDetailPanel)
		{
			UnityEngine.Object.Destroy(_VIPDetailPanel);
		}
		UnityEngine.Object.Destroy(((Component)this).gameObject);
	}

	public virtual void OnDrawGizmos()
	{
		if (_touchEventListener != null && GlobalVars.IsSignatureLogEnabled)
		{
			_touchEventListener.DrawTouchEventListenerGizmos();
		}
	}

	public virtual void RefreshVIPInfo()
	{
		CommonMenuUIData.SetTextWithFont(((Component)this).transform.Find("LevelText"), RuntimeServices.op_Addition("Lv.", VIPGeneralLogic.GetCurrentDisplayLevel()), CommonMenuUIData.ColorOrchid, false);
		// At the top level the max-level text replaces the labels, the other label and coin text
		// are hidden, and the progress bar is left as it is.
		if (VIPGeneralLogic.GetCurrentDisplayLevel() == VIPGeneralLogicData.LevelCount)
		{
			CommonMenuUIData.SetTextById(((Component)this).transform.Find("NextLevelLabel1Text"), LEVEL_MAX_TEXT_ID, CommonMenuUIData.ColorGrayMedium, true);
			((Component)this).transform.Find("NextLevelLabel2Text").localScale = Vector3.zero;
			((Component)this).transform.Find("HCoinText").localScale = Vector3.zero;
			return;
		}
		string text = LocalizationGeneralLogicData.GetText(HCOIN_NUM_TEXT_ID);
		// Replaces the "#1" marker in the localized text with the coins still needed; text without
		// the marker is shown as is.
		System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("#1");
		if (regex.IsMatch(text))
		{
			text = regex.Replace(text, RuntimeServices.op_Addition(string.Empty, VIPGeneralLogic.GetHcoinNeed()));
		}
		CommonMenuUIData.SetTextWithFont(((Component)this).transform.Find("HCoinText"), text, CommonMenuUIData.ColorOrchid, false);
		// Reuses the float overload to draw the bar from the current progress.
		OnVIPInfoBarTouchCallback(VIPGeneralLogic.GetVIPLVProgress());
	}

	private void OnVIPInfoBarTouchCallback(float progress)
	{
		// Progress is capped at 1 but not raised below 0. With min -100, max 100 and progress
		// 0.25, the right cap goes to -50 and the middle scale to a quarter of its full value.
		progress = Mathf.Min(1, progress);
		float rightX = _lvProgressBarRightPositionMin + (_lvProgressBarRightPositionMax - _lvProgressBarRightPositionMin) * progress;
		Vector3 rightPosition = ((Component)this).transform.Find("LevelProgressBar/InnerRight").localPosition;
		rightPosition.x = rightX;
		((Component)this).transform.Find("LevelProgressBar/InnerRight").localPosition = rightPosition;
		Vector3 middleScale = ((Component)this).transform.Find("LevelProgressBar/InnerMiddle").localScale;
		middleScale.x = _lvProgressBarFullScale * progress;
		((Component)this).transform.Find("LevelProgressBar/InnerMiddle").localScale = middleScale;
	}

	private void OnVIPInfoBarTouchCallback(bool click, TouchEventListener e)
	{
		if (!click)
		{
			return;
		}
		if (_VIPDetailPanel.transform.localScale == Vector3.zero)
		{
			// Shown as the current amount: the level's total from TotalLevelExp minus the coins
			// still needed, for example 500 - 120 = 380.
			int next = VIPGeneralLogicData.TotalLevelExp[VIPGeneralLogic.GetCurrentDisplayLevel()] - VIPGeneralLogic.GetHcoinNeed();
			CommonMenuUIData.SetTextWithFont(_VIPDetailPanel.transform.Find("CurrentNumText"), RuntimeServices.op_Addition(RuntimeServices.op_Addition(LocalizationGeneralLogicData.GetText(CURRENT_LEVEL_TEXT_ID), ": "), next), CommonMenuUIData.ColorGrayMedium, true);
			CommonMenuUIData.SetTextWithFont(_VIPDetailPanel.transform.Find("NextNumText"), RuntimeServices.op_Addition(RuntimeServices.op_Addition(LocalizationGeneralLogicData.GetText(NEXT_NUM_TEXT_ID), ": "), VIPGeneralLogic.GetHcoinNeed()), CommonMenuUIData.ColorGrayMedium, true);
			_VIPDetailPanel.transform.localScale = Vector3.one;
		}
		else
		{
			// A second tap hides the panel again by zero scale.
			_VIPDetailPanel.transform.localScale = Vector3.zero;
		}
	}
}
