/*
 * A purchasable store product built from a product ID, an icon ID, a count of remaining days and
 * two localization text IDs. The name and the formatted price start empty and are filled in later
 * through their setters. An item counts as a subscription when its icon ID equals
 * BankGeneralLogicData.StartDiscountCount. That check decides which description text GetExpiryText
 * picks and whether CanRenew limits renewal by days left.
 */
using System;
using System.Text.RegularExpressions;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class StoreItem
{
	private string _productID;

	private string _productName;

	private string _formattedPrice;

	private int _iconID;

	private int _leftDays;

	private int _notBuyDespTextID;

	private int _alreadyBuyDespTextID;

	public StoreItem(string productID, int iconID, int leftDays, int notBuyDespTextID, int alreadyBuyDespTextID)
	{
		_productID = productID;
		_productName = string.Empty;
		_formattedPrice = string.Empty;
		_iconID = iconID;
		_leftDays = leftDays;
		_notBuyDespTextID = notBuyDespTextID;
		_alreadyBuyDespTextID = alreadyBuyDespTextID;
	}

	public virtual void SetProductName(string d)
	{
		_productName = d;
	}

	public virtual void SetFormattedPrice(string p)
	{
		_formattedPrice = p;
	}

	public virtual string GetProductId()
	{
		return _productID;
	}

	public virtual string GetProductName()
	{
		return _productName;
	}

	/// <summary>
	/// A subscription with days left uses the already-bought text, with each "#1" replaced by the
	/// day count. For example, 12 days left turns "#1 days" into "12 days". Expired subscriptions
	/// and non-subscriptions use the not-bought text. A text ID of 0 yields an empty string.
	/// </summary>
	public virtual string GetExpiryText()
	{
		string result = string.Empty;
		if (IsSubscription())
		{
			SuperDebug.Log(7, RuntimeServices.op_Addition("~~ Subscription left days: ", _leftDays));
			if (_leftDays <= 0)
			{
				result = ((_notBuyDespTextID != 0) ? LocalizationGeneralLogicData.GetText(_notBuyDespTextID) : string.Empty);
			}
			else
			{
				result = ((_alreadyBuyDespTextID != 0) ? LocalizationGeneralLogicData.GetText(_alreadyBuyDespTextID) : string.Empty);
				Regex regex = new Regex("#1");
				if (regex.IsMatch(result))
				{
					result = regex.Replace(result, RuntimeServices.op_Addition(_leftDays, string.Empty));
				}
			}
		}
		else
		{
			result = ((_notBuyDespTextID != 0) ? LocalizationGeneralLogicData.GetText(_notBuyDespTextID) : string.Empty);
		}
		return result;
	}

	public virtual string GetFormattedPrice()
	{
		return _formattedPrice;
	}

	/// <summary>
	/// Keeps only the digits and '.' characters, in their original order. For example, "$1,299.00"
	/// becomes "1299.00". A price that has not been set yields an empty string.
	/// </summary>
	public virtual string GetNumericPrice()
	{
		string text = string.Empty;
		int num = 0;
		while (num < _formattedPrice.Length)
		{
			if ((_formattedPrice[num] >= "0"[0] && _formattedPrice[num] <= "9"[0]) || _formattedPrice[num] == "."[0])
			{
				text = RuntimeServices.op_Addition(text, _formattedPrice[num]);
			}
			num++;
		}
		return text;
	}

	public virtual int GetIconId()
	{
		return _iconID;
	}

	/// <summary>
	/// Non-subscriptions can always be renewed. A subscription can be renewed only once its
	/// remaining days fall to BankGeneralLogicData.YearlyCardDays or below.
	/// </summary>
	public virtual bool CanRenew()
	{
		bool result = !IsSubscription();
		if (!result)
		{
			result = _leftDays <= BankGeneralLogicData.YearlyCardDays;
		}
		return result;
	}

	public virtual int GetLeftDays()
	{
		return _leftDays;
	}

	public virtual bool IsSubscription()
	{
		return _iconID == BankGeneralLogicData.StartDiscountCount;
	}
}
