using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The store: the products of BankGeneralLogicData with the prices the server lists, opening the
/// store page, and a purchase that waits for the store to come back on screen.
/// </summary>
[Serializable]
public class BankGeneralLogicV2
{
	[NonSerialized]
	public static string StorePagePath = "MenusV2/Store/StoreItemBoxPageManager";

	/// <summary>Receipt result of a purchase the server accepted.</summary>
	[NonSerialized]
	public static byte ReceiptAccepted = 1;

	[NonSerialized]
	private static List<StoreItem> _storeItems;

	/// <summary>The products the server listed, in its order.</summary>
	[NonSerialized]
	private static List<StoreItem> _remoteItems;

	[NonSerialized]
	private static string _keepBuyProductId;

	public static void Init()
	{
		_storeItems = BankGeneralLogicData.GetStoreItems();
		_remoteItems = new List<StoreItem>();
		_keepBuyProductId = null;
	}

	public static List<StoreItem> getStoreItemList() => _storeItems;

	/// <summary>The server's product list: each listed product gets the server's price.</summary>
	public static void SetProductList(string[] productIds, int[] prices)
	{
		_remoteItems = new List<StoreItem>();
		for (int i = 0; i < productIds.Length; i++)
		{
			for (int k = 0; k < _storeItems.Count; k++)
			{
				if (_storeItems[k].GetProductId() == productIds[i])
				{
					if (i < prices.Length) _storeItems[k].SetFormattedPrice(string.Empty + prices[i]);
					_remoteItems.Add(_storeItems[k]);
					break;
				}
			}
		}
	}

	/// <summary>The listed subscription products (the monthly card).</summary>
	public static List<StoreItem> GetMembershipRemoteStoreItems()
	{
		List<StoreItem> items = new List<StoreItem>();
		for (int i = 0; i < _remoteItems.Count; i++)
		{
			if (_remoteItems[i].IsSubscription()) items.Add(_remoteItems[i]);
		}
		return items;
	}

	public static bool IsMembership() => GetMembershipRemoteStoreItems().Count > 0;

	/// <summary>Opens the store page from the given page, or sets up the one already open.</summary>
	public static void OpenStore(int fromPage)
	{
		GameObject page = GameObject.Find("StoreItemBoxPageManager");
		if (page == null)
		{
			page = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(StorePagePath) as GameObject) as GameObject;
			page.name = "StoreItemBoxPageManager";
		}
		((MonoStoreItemBoxPageManager)page.GetComponent(typeof(MonoStoreItemBoxPageManager))).Init(fromPage);
	}

	public static void ChangePage(int fromPage) => OpenStore(fromPage);
	public static void jue(int fromPage) => OpenStore(fromPage);

	/// <summary>The store can be refreshed once its products are read.</summary>
	public static bool qwm() => _storeItems != null;

	/// <summary>Asks the server for its product list again.</summary>
	public static void juh() => MonoNetworkManagerV2.GetInstance().SendPack(new GetStoreProductIDListWritePacket());

	/// <summary>
	/// A purchase left unfinished is taken up again: the product list is asked for, and the
	/// purchase resumes when the store is shown.
	/// </summary>
	public static void RestorePurchases(int fromPage)
	{
		juh();
		if (_keepBuyProductId != null && GameObject.Find("StoreItemBoxPageManager") != null)
		{
			continueRunBuyIAPItemProcess();
		}
	}

	public static string getKeepBuyProductID() => _keepBuyProductId;

	/// <summary>Hands the waiting purchase to the account's payment.</summary>
	public static void continueRunBuyIAPItemProcess()
	{
		string productId = _keepBuyProductId;
		_keepBuyProductId = null;
		for (int i = 0; i < _storeItems.Count; i++)
		{
			if (_storeItems[i].GetProductId() == productId)
			{
				TheBaseAccountManager.GetInstance().SubmitPayment(productId, _storeItems[i].GetProductName(), _storeItems[i].GetNumericPrice(), string.Empty + PlayerGeneralLogicV2.GetUserId());
				return;
			}
		}
	}

	/// <summary>
	/// The server checked the receipts: a purchase is no longer waiting once one is accepted; a
	/// refused one waits for the next restore.
	/// </summary>
	public static void ApplyReceiptResults(byte[] results)
	{
		for (int i = 0; i < results.Length; i++)
		{
			if (results[i] == ReceiptAccepted)
			{
				_keepBuyProductId = null;
				return;
			}
		}
	}
}
