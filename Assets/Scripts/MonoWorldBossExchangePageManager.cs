/*
 * Builds the world boss exchange page: Awake makes a back button and one row per exchange offer,
 * each with an item icon frame, a cost line and an exchange button that sends that offer's index,
 * then shows the current coin count. Update passes input to the back button and to every row's
 * frame and button, but only while no dialog with one of the listed tags is present. Leaving by
 * the back button or by tapping an item destroys the page and its rows first, then opens the map
 * or the item's detail page if none exists yet. SetCoinDisplay is public so the coin line can be
 * refreshed after Awake.
 */
using System;
using System.Collections.Generic;
using CompilerGenerated;
using UnityEngine;

/// <summary>
/// The world boss exchange: the coins the player has won from bosses, and one row per offer of
/// WorldBossGeneralLogicData with its item, price and exchange button.
/// </summary>
[Serializable]
public class MonoWorldBossExchangePageManager : MonoBehaviour
{
	[NonSerialized]
	private static int COIN_TEXT_ID = 10814;

	[NonSerialized]
	private static int COST_TEXT_ID = 10817;

	[NonSerialized]
	private static int EXCHANGE_BUTTON_TEXT_ID = 10819;

	/// <summary>
	/// Rows stack downward from FIRST_ROW_Y in steps of ROW_HEIGHT: offer 0 sits at y 150, offer 1
	/// at 15 and offer 2 at -120.
	/// </summary>
	[NonSerialized]
	private static int ROW_HEIGHT = 135;

	[NonSerialized]
	private static int FIRST_ROW_Y = 150;

	private BackButton _backButton;

	/// <summary>
	/// AddRow fills this list, _itemFrames and _rows together, so index i in each belongs to offer
	/// i. Update depends on the lists staying the same length.
	/// </summary>
	private List<GeneralShortFunctionButton> _exchangeButtons;

	private List<EquipmentOnlyIconFrame> _itemFrames;

	private List<GameObject> _rows;

	public virtual void Awake()
	{
		GameObject backButton = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton"));
		backButton.transform.parent = transform;
		_backButton = new BackButton(backButton.transform, new ButtonCallback(BackCallBack));
		_exchangeButtons = new List<GeneralShortFunctionButton>();
		_itemFrames = new List<EquipmentOnlyIconFrame>();
		_rows = new List<GameObject>();
		// Offer ids run from 0 to ExchangeCount - 1. Each id indexes ExchangeItemId,
		// ExchangeRewardCount and ExchangeCost.
		for (int i = 0; i < WorldBossGeneralLogicData.ExchangeCount; i++)
			AddRow(i);
		SetCoinDisplay(WorldBossGeneralLogic.GetCoin());
	}

	private void AddRow(int exchangeId)
	{
		GameObject row = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/WorldBoss/ExchangeRow"));
		row.transform.parent = transform;
		row.transform.localPosition = new Vector3(0, FIRST_ROW_Y - exchangeId * ROW_HEIGHT, -1);
		_rows.Add(row);
		EquipmentOnlyIconFrame itemFrame = new EquipmentOnlyIconFrame(new EquipmentCallback(OpenEquipmentDetail), WorldBossGeneralLogicData.ExchangeItemId[exchangeId], WorldBossGeneralLogicData.ExchangeRewardCount[exchangeId]);
		itemFrame.GetTransform().parent = row.transform;
		// The frame is parented to the row first, so the Icon child's local position puts the
		// frame in the Icon's place.
		itemFrame.GetTransform().localPosition = row.transform.Find("Icon").localPosition;
		_itemFrames.Add(itemFrame);
		CommonMenuUIData.SetTextWithFont(row.transform.Find("CostText"), LocalizationGeneralLogicData.GetText(COST_TEXT_ID) + WorldBossGeneralLogicData.ExchangeCost[exchangeId], CommonMenuUIData.ColorGrayMedium, true);
		// Each button sends the exchange of its own row.
		int id = exchangeId;
		_exchangeButtons.Add(new GeneralShortFunctionButton(row.transform.Find("ExchangeButton"), new ButtonCallback(delegate { RequestStatusManager.SendWorldBossExchangeSync(id); })));
		CommonMenuUIData.SetTextById(row.transform.Find("ExchangeButton/ButtonText"), EXCHANGE_BUTTON_TEXT_ID, CommonMenuUIData.ColorWhite, true);
	}

	/// <summary>
	/// An offer's item in detail, in the page's place: the detail's back makes the page again.
	/// </summary>
	private void OpenEquipmentDetail(EquipmentMetaBase equipBase)
	{
		// The page is gone before the detail opens. The detail is told it came from the exchange
		// through FROM_WORLDOBSS_EXCHANGE.
		Destroy();
		if (GameObject.FindWithTag("EquipmentDetailPageManager") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager")).name = "EquipmentDetailPageManager";
			((MonoEquipmentDetailPageManager)GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager))).Init(equipBase, MonoEquipmentDetailPageManager.FROM_WORLDOBSS_EXCHANGE);
		}
	}

	/// <summary>
	/// Back to the special map, made again only where it is gone.
	/// </summary>
	public virtual void BackCallBack()
	{
		Destroy();
		// The map is found by name here but by tag on the next line.
		if (GameObject.Find("MapPageManager") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/MapPageManager")).name = "MapPageManager";
			((MonoMapPageManager)GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager))).Init(MonoMapPageManager.FROM_TOP_TO_SPECIAL_MAP);
		}
	}

	/// <summary>
	/// Shows the boss coins the player has left.
	/// </summary>
	public virtual void SetCoinDisplay(int coin)
	{
		CommonMenuUIData.SetTextWithFont(transform.Find("CoinText"), LocalizationGeneralLogicData.GetText(COIN_TEXT_ID) + coin, CommonMenuUIData.ColorOrange, true);
	}

	public virtual void Update()
	{
		// Input stops while any connection, error, exception or single-button dialog is open.
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("GeneralSingleButtonDialog") != null)
			return;
		_backButton.ProcessInput();
		// The count comes from _exchangeButtons, and _itemFrames is read with the same index.
		for (int i = 0; i < _exchangeButtons.Count; i++)
		{
			_itemFrames[i].ProcessInput();
			_exchangeButtons[i].ProcessInput();
		}
	}

	public virtual void Destroy()
	{
		_backButton.DestroyButton();
		// Each row is destroyed on its own before the page object.
		for (int i = 0; i < _rows.Count; i++)
			UnityEngine.Object.Destroy(_rows[i]);
		UnityEngine.Object.Destroy(gameObject);
	}
}
