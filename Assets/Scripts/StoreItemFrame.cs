/*
 * Shows one store product as a button frame with its own buy button. The public constructor
 * instantiates the frame prefab, wires the buy button and fills the texts and icon from a
 * StoreItem through SetStoreItem. The protected constructor leaves the view and button to a
 * subclass. ProcessInput forwards input to the buy button, and the frame's own press and release
 * do nothing. OnBuyClicked gates buying on a static flag shared by every frame: once set, later
 * clicks on any frame return early until ClearPurchasePending resets it.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class StoreItemFrame : SimpleRectButtonBase, Combat.IPlayerRef
{
	protected GameObject _frameView;

	/// <summary>
	/// Passed to the base button as the frame's width and height.
	/// </summary>
	[NonSerialized]
	protected static int PanelWidth = 138;

	[NonSerialized]
	protected static int PanelHeight = 160;

	/// <summary>
	/// Value returned by GetId.
	/// </summary>
	[NonSerialized]
	protected static int IconSlotId = 135;

	[NonSerialized]
	protected static int TitleTextId = 10070;

	[NonSerialized]
	protected static int PriceLabelTextId = 10039;

	[NonSerialized]
	protected static int HintTextId = 10642;

	private StoreItem _storeItem;

	protected GeneralShortFunctionButton _buyButton;

	/// <summary>
	/// Static, so one pending purchase blocks buy clicks on all frames until ClearPurchasePending
	/// runs.
	/// </summary>
	private static bool HAS_BUY_SUBSCRIPTION = false;

	/// <summary>
	/// Title and text ids for the dialog shown when the item cannot be renewed.
	/// </summary>
	private int SUBSCRIPTION_MAX_DAYS_TITLE_TEXT_ID = 10545;

	private int SUBSCRIPTION_MAX_DAYS_DESP_TEXT_ID = 10546;

	private bool SHOW_PRICE = true;

	/// <summary>
	/// For frames that build their own view and buy button.
	/// </summary>
	protected StoreItemFrame() : base(null, null, PanelWidth, PanelHeight)
	{
		_storeItem = null;
	}

	/// <summary>
	/// Builds the frame of one store product, with the button that buys it.
	/// </summary>
	public StoreItemFrame(StoreItem storeItem) : base(null, null, PanelWidth, PanelHeight)
	{
		_frameView = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Other/StoreItemFrameButton")) as GameObject;
		_buyButton = new GeneralShortFunctionButton(_frameView.transform.Find("BuyButton"), new CompilerGenerated.ButtonCallback(OnBuyClicked));
		CommonMenuUIData.SetTextById(_frameView.transform.Find("BuyButton/ButtonText"), TitleTextId, CommonMenuUIData.ColorWhite, true);
		SetStoreItem(storeItem);
		// SetStoreItem must run first, since GetName reads the product id from _storeItem.
		_frameView.name = GetName();
	}

	protected virtual void ShowStoreIcon(int bundle_idx)
	{
		// Pads the index to at least two digits: 7 becomes "StoreICon07", while 123 stays
		// "StoreICon123".
		string text = RuntimeServices.op_Addition(string.Empty, bundle_idx);
		while (text.Length < 2)
		{
			text = RuntimeServices.op_Addition("0", text);
		}
		text = RuntimeServices.op_Addition("StoreICon", text);
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(RuntimeServices.op_Addition("MenusV2/Other/StoreICons/", text)));
		Transform transform = gameObject.transform;
		// The icon sits at a fixed offset from the frame and is parented to it, so it moves with
		// the frame and goes when the frame is destroyed.
		transform.position = _frameView.transform.position + new Vector3(-338, 1, 1);
		transform.parent = _frameView.transform;
	}

	/// <summary>
	/// Empty, so the frame itself has no click action; only the buy button forwarded in
	/// ProcessInput acts.
	/// </summary>
	public override void OnClick()
	{
	}

	public override void OnRelease()
	{
	}

	public override void ProcessInput()
	{
		base.ProcessInput();
		if (!RuntimeServices.EqualityOperator(_buyButton, null))
		{
			((SimpleRectButtonBase)_buyButton).ProcessInput();
		}
	}

	public virtual void DestroyFrame()
	{
		UnityEngine.Object.Destroy(_frameView);
	}

	/// <summary>
	/// The product id also names the frame's GameObject.
	/// </summary>
	public virtual string GetName()
	{
		return _storeItem.GetProductId();
	}

	public virtual Transform GetTransform()
	{
		return _frameView.transform;
	}

	public virtual int GetId()
	{
		return IconSlotId;
	}

	protected override void ShowPressedVisual()
	{
	}

	protected override void ShowReleasedVisual()
	{
	}

	public virtual void HideBackground()
	{
		_frameView.transform.Find("BG").localScale = Vector3.zero;
	}

	public virtual void OnBuyClicked()
	{
		// The pending check comes first, so while a purchase is pending even the renew dialog is
		// not shown.
		if (IsPurchasePending())
		{
			return;
		}
		if (!_storeItem.CanRenew())
		{
			// Opens the single-button dialog only when none exists, so repeated clicks do not
			// stack dialogs.
			if (GameObject.FindWithTag("GeneralSingleButtonDialog") == null)
			{
				UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name = "GeneralSingleButtonDialog";
				((MonoGeneralSingleButtonDialog)GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog))).Init(SUBSCRIPTION_MAX_DAYS_TITLE_TEXT_ID, SUBSCRIPTION_MAX_DAYS_DESP_TEXT_ID, null);
			}
			return;
		}
		HAS_BUY_SUBSCRIPTION = true;
		float result = 0f;
		// The report is sent only when the numeric price parses as a float; the flags below are
		// set either way.
		if (float.TryParse(_storeItem.GetNumericPrice(), out result))
		{
			TheBaseAccountManager.GetInstance().ReportLevelUp(_storeItem.GetProductId(), _storeItem.GetProductName(), result);
		}
		MonoStoreItemBoxPageManager.HAS_CLICK_BUY = true;
	}

	public static bool IsPurchasePending()
	{
		return HAS_BUY_SUBSCRIPTION;
	}

	public static void ClearPurchasePending()
	{
		HAS_BUY_SUBSCRIPTION = false;
	}

	public virtual void SetStoreItem(StoreItem storeItem)
	{
		_storeItem = storeItem;
		// A null item is stored but leaves the view's texts and icon as they were.
		if (_storeItem != null)
		{
			string fullName = _storeItem.GetProductName();
			string title = string.Empty;
			string bonus = string.Empty;
			// A name without a space is used whole as the title, with empty bonus text.
			if (!fullName.Contains(" "))
			{
				title = fullName;
				bonus = string.Empty;
			}
			else
			{
				// The first group is greedy, so the split is at the last space: "Gem Pack +10%"
				// gives title "Gem Pack" and bonus "+10%".
				System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("(.+)\\ (.+)");
				title = regex.Match(fullName).Groups[1].Value.Trim();
				bonus = regex.Match(fullName).Groups[2].Value.Trim();
			}
			CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("NameText"), title, CommonMenuUIData.ColorGrayMedium, true);
			CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("NameBonusText"), bonus, CommonMenuUIData.ColorOrange, true);
			CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("DespText"), _storeItem.GetExpiryText(), CommonMenuUIData.ColorOrange, true);
			string priceText = RuntimeServices.op_Addition(RuntimeServices.op_Addition(LocalizationGeneralLogicData.GetText(PriceLabelTextId), ":"), _storeItem.GetFormattedPrice());
			CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("PriceText"), priceText, CommonMenuUIData.ColorGrayMedium, true);
			// The hint text is shown only when DefaultTimeoutSeconds equals SequenceStep17;
			// otherwise the hint is empty.
			string hintText = ((GlobalVars.DefaultTimeoutSeconds != GlobalVars.SequenceStep17) ? string.Empty : LocalizationGeneralLogicData.GetText(HintTextId));
			CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("HintText"), hintText, CommonMenuUIData.ColorGrayMedium, true);
			ShowStoreIcon(_storeItem.GetIconId());
		}
	}
}
