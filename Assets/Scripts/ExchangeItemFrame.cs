using System;
using Combat;
using UnityEngine;

/// <summary>
/// One offer of the inside-world exchange: the item, its price in coins, how many are left, and
/// the button that asks the server for the trade. Tapping the item opens its detail page in the
/// exchange's place.
/// </summary>
[Serializable]
public class ExchangeItemFrame : IPlayerRef
{
	[NonSerialized]
	public static int ExchangeTitleTextId = 10816;

	[NonSerialized]
	private static int CostTextId = 10817;

	[NonSerialized]
	private static int LeftTextId = 10818;

	[NonSerialized]
	private static int ExchangeButtonTextId = 10819;

	[NonSerialized]
	private static int RowHeight = 135;

	private GameObject _frameView;

	private int _exchangeId;

	private int _detailScanior;

	private EquipmentOnlyIconFrame _iconButton;

	private ExchangeButton _exchangeButton;

	/// <summary>
	/// Builds offer exchangeId of item equipId at equipLevel and star for coin coins, num left.
	/// The title is textId; the item's detail page opens as detailScanior.
	/// </summary>
	public ExchangeItemFrame(int exchangeId, int equipId, int equipLevel, int coin, int num, int star, int awardType, int textId, int detailScanior)
	{
		_exchangeId = exchangeId;
		_detailScanior = detailScanior;
		_frameView = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/InsideWorld/ExchangeItemFrame"));
		_frameView.name = GetName();
		CommonMenuUIData.SetTextById(_frameView.transform.Find("TitleText"), textId, CommonMenuUIData.ColorOrange, true);
		CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("CostText"), LocalizationGeneralLogicData.GetText(CostTextId) + coin, CommonMenuUIData.ColorGrayMedium, true);
		CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("LeftText"), LocalizationGeneralLogicData.GetText(LeftTextId) + num, CommonMenuUIData.ColorGrayMedium, true);
		_iconButton = new EquipmentOnlyIconFrame(new CompilerGenerated.EquipmentCallback(OpenEquipmentDetail), equipId, star, equipLevel);
		_iconButton.GetTransform().parent = _frameView.transform;
		_iconButton.GetTransform().localPosition = _frameView.transform.Find("Icon").localPosition;
		_exchangeButton = new ExchangeButton(_frameView.transform.Find("ExchangeButton"), new CompilerGenerated.ButtonCallback(RequestExchange));
		CommonMenuUIData.SetTextById(_frameView.transform.Find("ExchangeButton/ButtonText"), ExchangeButtonTextId, CommonMenuUIData.ColorWhite, true);
		// Nothing left to trade: the button stays but no longer reacts.
		if (num <= 0)
		{
			_exchangeButton.Deactivate();
			_exchangeButton.ApplyHighlightShader();
		}
	}

	private void OpenEquipmentDetail(EquipmentMetaBase equipBase)
	{
		if (GameObject.Find("InsideWorldExchangePageManager") != null)
			((MonoInsideWorldExchangePageManager)GameObject.Find("InsideWorldExchangePageManager").GetComponent(typeof(MonoInsideWorldExchangePageManager))).Destroy();
		if (GameObject.FindWithTag("EquipmentDetailPageManager") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager")).name = "EquipmentDetailPageManager";
			((MonoEquipmentDetailPageManager)GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager))).Init(equipBase, _detailScanior);
		}
	}

	private void RequestExchange()
	{
		RequestStatusManager.SendInsideWorldExchangeSync(_exchangeId);
	}

	public virtual void UpdateButtons()
	{
		_iconButton.ProcessInput();
		_exchangeButton.ProcessInput();
	}

	public virtual void DestroyFrame()
	{
		UnityEngine.Object.Destroy(_frameView);
	}

	public virtual int GetLevelButtonOffsetY()
	{
		return -RowHeight;
	}

	public virtual string GetName()
	{
		return string.Empty + _exchangeId;
	}

	public virtual Transform GetTransform()
	{
		return _frameView.transform;
	}

	public virtual int GetId()
	{
		return RowHeight;
	}
}
