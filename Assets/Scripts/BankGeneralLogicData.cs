/*
 * Supplies store catalogue data chosen by GlobalVars.DefaultPortNumber, along with a fixed
 * coin-price table. GetProductIds, GetProductNames, GetFormattedPrices and GetCoinAmounts each
 * return one hard-coded array per group of mode values, and each throws when the mode falls in
 * none of its groups. GetStoreItems pairs the first three arrays by position into StoreItem
 * objects. GetItemNameById searches those items and FindAmountIndex searches the coin amounts. The
 * price-key, coin-price and bonus arrays set up by the static constructor are parallel.
 * FindPriceIndex finds a key's position, and GetCoinPrice and GetBonusAmount read the other two
 * arrays there, giving 0 for an unknown key.
 */
using System;
using System.Collections.Generic;
using UnityScript.Lang;

[Serializable]
public class BankGeneralLogicData
{
	/// <summary>
	/// Lookup keys for GetCoinPrice and GetBonusAmount. Position i here pairs with position i of
	/// CoinPrices and BonusAmounts, so the three arrays must keep the same length and order.
	/// </summary>
	[NonSerialized]
	private static int[] PriceKeys;

	[NonSerialized]
	private static int[] CoinPrices;

	[NonSerialized]
	private static int[] BonusAmounts;

	[NonSerialized]
	public static int StartDiscountCount;

	[NonSerialized]
	public static int MonthlyCardDays;

	[NonSerialized]
	public static int YearlyCardDays;

	public BankGeneralLogicData()
	{
	}

	/// <summary>
	/// Builds one StoreItem per product id, taking the name and formatted price at the same
	/// position. Only the id array's length bounds the loop, so the name and price arrays for the
	/// current mode must have at least as many entries. The four numeric constructor arguments are
	/// zero for every item. For ModeIndex25 all three arrays are empty, giving an empty list.
	/// </summary>
	public static List<StoreItem> GetStoreItems()
	{
		string[] array = BankGeneralLogicData.GetProductIds();
		string[] array2 = BankGeneralLogicData.GetProductNames();
		string[] array3 = BankGeneralLogicData.GetFormattedPrices();
		List<StoreItem> list = new List<StoreItem>();
		int num = 0;
		while (num < Extensions.get_length(array))
		{
			StoreItem storeItem = new StoreItem(array[num], 0, 0, 0, 0);
			storeItem.SetProductName(array2[num]);
			storeItem.SetFormattedPrice(array3[num]);
			list.Add(storeItem);
			num++;
		}
		return list;
	}

	/// <summary>
	/// Builds a new array on each call by comparing GlobalVars.DefaultPortNumber with the ModeIndex
	/// constants branch by branch. The first matching branch wins.
	/// </summary>
	public static string[] GetProductIds()
	{
		string[] result = null;
		int mode = GlobalVars.DefaultPortNumber;
		if (mode == GlobalVars.ModeIndex1)
		{
			// This list starts and ends with empty ids. Since it has only 7 entries, its positions
			// do not line up with the 10-entry name list used for the same mode.
			result = new string[]
			{
				string.Empty,
				"100270-20131114-110808830-40",
				"100270-20131125-223200310-70",
				"100270-20131125-223627681-54",
				"100270-20131125-223905632-90",
				"100270-20131125-224055725-53",
				string.Empty
			};
		}
		else if (mode == GlobalVars.ModeIndex0 || mode == GlobalVars.ModeIndex2 || mode == GlobalVars.ModeIndex4 ||
			mode == GlobalVars.ModeIndex3 || mode == GlobalVars.ModeIndex5 || mode == GlobalVars.ModeIndex7 ||
			mode == GlobalVars.ModeIndex8 || mode == GlobalVars.ModeIndex9 || mode == GlobalVars.ModeIndex10 ||
			mode == GlobalVars.ModeIndex11 || mode == GlobalVars.ModeIndex14 || mode == GlobalVars.ModeIndex15 ||
			mode == GlobalVars.ModeIndex17 || mode == GlobalVars.ModeIndex18 || mode == GlobalVars.ModeIndex19 ||
			mode == GlobalVars.ModeIndex20 || mode == GlobalVars.ModeIndex21 || mode == GlobalVars.ModeIndex22 ||
			mode == GlobalVars.ModeIndex23 || mode == GlobalVars.ModeIndex24 || mode == GlobalVars.ModeIndex30)
		{
			// In this list, entries 0 to 3 are the purchase-once first-buy packs and entry 9 is
			// the monthly-card gift. GetProductNames, GetFormattedPrices and GetCoinAmounts rely
			// on the same order.
			result = new string[]
			{
				"FirstHardCoin330",
				"FirstHardCoin2560",
				"FirstHardCoin6560",
				"FirstHardCoin12960",
				"HardCoin60",
				"HardCoin330",
				"HardCoin1430",
				"HardCoin3860",
				"HardCoin8088",
				"GiftHardCoin300"
			};
		}
		else if (mode == GlobalVars.ModeIndex16)
		{
			// This list begins with an empty id. Its positions are therefore shifted by one
			// against the names and amounts for this mode, which begin with a one-time pack.
			result = new string[]
			{
				string.Empty,
				"com.almevan.bhxy.2usd",
				"com.almevan.bhxy.4usd",
				"com.almevan.bhxy.10usd",
				"com.almevan.bhxy.20usd",
				"com.almevan.bhxy.40usd",
				"com.almevan.bhxy.60usd",
				"com.almevan.bhxy.80usd",
				"com.almevan.bhxy.100usd",
				"bhxymonthlycard"
			};
		}
		else if (mode == GlobalVars.ModeIndex25)
		{
			// An empty array here means GetStoreItems returns no items for this mode.
			result = new string[0];
		}
		else if (mode == GlobalVars.ModeIndex26 || mode == GlobalVars.ModeIndex28)
		{
			// For ModeIndex26 and ModeIndex28 the ids, names, prices and amounts all have nine
			// entries, so their positions line up.
			result = new string[]
			{
				"crystal590_once",
				"crystal110_ios",
				"crystal208",
				"crystal595",
				"crystal1212",
				"crystal2385",
				"crystal3779",
				"crystal4780",
				"crystal6151"
			};
		}
		else if (mode == GlobalVars.ModeIndex12 || mode == GlobalVars.ModeIndex13)
		{
			// Entry 6 is the monthly pass; GetCoinAmounts has only six entries for this mode.
			result = new string[]
			{
				"enfirsthardcoin330",
				"enhardcoin60",
				"enhardcoin330",
				"enhardcoin1430",
				"enhardcoin3860",
				"enhardcoin8088",
				"mpass3300"
			};
		}
		else if (mode == GlobalVars.ModeIndex29 || mode == GlobalVars.ModeIndex27)
		{
			result = new string[]
			{
				"usfirsthardcoin330",
				"ushardcoin60",
				"ushardcoin330",
				"ushardcoin1430",
				"ushardcoin3860",
				"ushardcoin8088",
				"usmpass3300"
			};
		}
		else
		{
			// Only ModeIndex31 and ModeIndex32 reach the final list, and any other mode not
			// matched above throws. A new mode value therefore needs a branch in each of the four
			// list methods.
			if (mode != GlobalVars.ModeIndex32 && mode != GlobalVars.ModeIndex31)
			{
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			}
			// For this pair the ids, names, prices and amounts all have eight entries, with the
			// monthly pass last.
			result = new string[]
			{
				"jpfirsthardcoin330",
				"jphardcoin60",
				"jphardcoin350",
				"jphardcoin720",
				"jphardcoin1100",
				"jphardcoin2400",
				"jphardcoin4200",
				"jpmpass3300"
			};
		}
		return result;
	}

	/// <summary>
	/// Display names that GetStoreItems pairs with GetProductIds purely by position, so each list
	/// must keep the same order as the ids for its mode.
	/// </summary>
	private static string[] GetProductNames()
	{
		string[] result = null;
		int mode = GlobalVars.DefaultPortNumber;
		// ModeIndex14 and ModeIndex15 are absent from this group. They must stay in their own
		// branches below, or this first branch would take them.
		if (mode == GlobalVars.ModeIndex1 || (mode == GlobalVars.ModeIndex0 || mode == GlobalVars.ModeIndex2 ||
			mode == GlobalVars.ModeIndex4 || mode == GlobalVars.ModeIndex3 || mode == GlobalVars.ModeIndex5 ||
			mode == GlobalVars.ModeIndex7 || mode == GlobalVars.ModeIndex8 || mode == GlobalVars.ModeIndex9 ||
			mode == GlobalVars.ModeIndex10 || mode == GlobalVars.ModeIndex11 || mode == GlobalVars.ModeIndex17 ||
			mode == GlobalVars.ModeIndex18 || mode == GlobalVars.ModeIndex19 || mode == GlobalVars.ModeIndex20 ||
			mode == GlobalVars.ModeIndex21 || mode == GlobalVars.ModeIndex22 || mode == GlobalVars.ModeIndex23 ||
			mode == GlobalVars.ModeIndex24 || mode == GlobalVars.ModeIndex30))
		{
			result = new string[]
			{
				"60水晶 另赠270水晶（限购买一次）",
				"1280水晶 另赠1280水晶（限购买一次）",
				"3280水晶 另赠3280水晶（限购买一次）",
				"6480水晶 另赠6480水晶（限购买一次）",
				"60水晶",
				"300水晶 另赠30水晶",
				"1280水晶 另赠150水晶",
				"3280水晶 另赠580水晶",
				"6480水晶 另赠1608水晶",
				"300水晶（月卡礼包）"
			};
		}
		else if (mode == GlobalVars.ModeIndex15)
		{
			result = new string[]
			{
				"60水晶另赠270水晶（限购买一次）",
				"1280水晶另赠1280水晶（限购买一次）",
				"3280水晶另赠3280水晶（限购买一次）",
				"6480水晶另赠6480水晶（限购买一次）",
				"60水晶",
				"300水晶另赠30水晶",
				"1280水晶另赠150水晶",
				"3280水晶另赠580水晶",
				"6480水晶另赠1608水晶",
				"300水晶（月卡礼包）"
			};
		}
		else if (mode == GlobalVars.ModeIndex16)
		{
			result = new string[]
			{
				"666水晶（限購買一次）",
				"12水晶",
				"24水晶",
				"60水晶",
				"118水晶",
				"238水晶",
				"358水晶",
				"478水晶",
				"598水晶",
				"30水晶（月卡礼包）"
			};
		}
		else if (mode == GlobalVars.ModeIndex14)
		{
			result = new string[]
			{
				"330큐브(1회한정구매)",
				"900큐브(보너스900)(1회한정구매)",
				"1500큐브(보너스1500)(1회한정구매)",
				"3000큐브(보너스3000)(1회한정구매)",
				"30큐브",
				"165큐브",
				"990큐브",
				"1725큐브",
				"3600큐브",
				"월정액(150큐브)"
			};
		}
		else if (mode == GlobalVars.ModeIndex25)
		{
			result = new string[0];
		}
		else if (mode == GlobalVars.ModeIndex26 || mode == GlobalVars.ModeIndex28)
		{
			result = new string[]
			{
				"水晶x590 (限購一次)",
				"水晶x110",
				"水晶x208",
				"水晶x595",
				"水晶x1212",
				"水晶x2385",
				"水晶x3779",
				"水晶x4780",
				"水晶x6151"
			};
		}
		else if (mode == GlobalVars.ModeIndex12 || (mode == GlobalVars.ModeIndex13 || mode == GlobalVars.ModeIndex29 ||
			mode == GlobalVars.ModeIndex27))
		{
			// ModeIndex12, 13, 27 and 29 share these seven names, although the first two and the
			// last two take different id lists.
			result = new string[]
			{
				"330 Crystals(once)",
				"60 Crystals",
				"330 Crystals",
				"1430 Crystals",
				"3860 Crystals",
				"8088 Crystals",
				"300 crystals(Mpass)"
			};
		}
		else
		{
			if (mode != GlobalVars.ModeIndex32 && mode != GlobalVars.ModeIndex31)
			{
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			}
			result = new string[]
			{
				"60水晶 +おまけの270水晶（初回のみ）",
				"60水晶",
				"300水晶 +おまけの50水晶",
				"600水晶 +おまけの120水晶",
				"900水晶 +おまけの200水晶",
				"1800水晶 +おまけの600水晶",
				"3000水晶 +おまけの1200水晶",
				"300水晶（月パス）"
			};
		}
		return result;
	}

	/// <summary>
	/// Price labels that GetStoreItems reads by position. The mode grouping here differs from the
	/// other list methods: ModeIndex0 and ModeIndex1 each have a branch of their own, while
	/// ModeIndex15 joins the shared group.
	/// </summary>
	private static string[] GetFormattedPrices()
	{
		string[] result = null;
		int mode = GlobalVars.DefaultPortNumber;
		if (mode == GlobalVars.ModeIndex0)
		{
			// Same ten positions and figures as the shared group below, written with a different
			// currency label.
			result = new string[]
			{
				"$6",
				"$128",
				"$328",
				"$648",
				"$6",
				"$30",
				"$128",
				"$328",
				"$648",
				"$30"
			};
		}
		else if (mode == GlobalVars.ModeIndex1)
		{
			// Seven entries, which matches the length of this mode's id list.
			result = new string[]
			{
				"6个91豆",
				"6个91豆",
				"30个91豆",
				"128个91豆",
				"328个91豆",
				"648个91豆",
				"30个91豆"
			};
		}
		else if (mode == GlobalVars.ModeIndex2 || (mode == GlobalVars.ModeIndex4 || mode == GlobalVars.ModeIndex3 ||
			mode == GlobalVars.ModeIndex5 || mode == GlobalVars.ModeIndex7 || mode == GlobalVars.ModeIndex8 ||
			mode == GlobalVars.ModeIndex9 || mode == GlobalVars.ModeIndex10 || mode == GlobalVars.ModeIndex11 ||
			mode == GlobalVars.ModeIndex15 || mode == GlobalVars.ModeIndex17 || mode == GlobalVars.ModeIndex18 ||
			mode == GlobalVars.ModeIndex19 || mode == GlobalVars.ModeIndex20 || mode == GlobalVars.ModeIndex21 ||
			mode == GlobalVars.ModeIndex22 || mode == GlobalVars.ModeIndex23 || mode == GlobalVars.ModeIndex24 ||
			mode == GlobalVars.ModeIndex30))
		{
			result = new string[]
			{
				"6元",
				"128元",
				"328元",
				"648元",
				"6元",
				"30元",
				"128元",
				"328元",
				"648元",
				"30元"
			};
		}
		else if (mode == GlobalVars.ModeIndex16)
		{
			result = new string[]
			{
				"$39.99",
				"$1.99",
				"$3.99",
				"$9.99",
				"$19.99",
				"$39.99",
				"$59.99",
				"$79.99",
				"$99.99",
				"$4.99"
			};
		}
		else if (mode == GlobalVars.ModeIndex14)
		{
			result = new string[]
			{
				"1000원",
				"30000원",
				"50000원",
				"100000원",
				"1000원",
				"5000원",
				"30000원",
				"50000원",
				"100000원",
				"10000원"
			};
		}
		else if (mode == GlobalVars.ModeIndex25)
		{
			result = new string[0];
		}
		else if (mode == GlobalVars.ModeIndex26 || mode == GlobalVars.ModeIndex28)
		{
			result = new string[]
			{
				"$15",
				"$15",
				"$28",
				"$78",
				"$158",
				"$308",
				"$488",
				"$618",
				"$788"
			};
		}
		else if (mode == GlobalVars.ModeIndex12 || (mode == GlobalVars.ModeIndex13 || mode == GlobalVars.ModeIndex29 ||
			mode == GlobalVars.ModeIndex27))
		{
			result = new string[]
			{
				"$0.99",
				"$0.99",
				"$4.99",
				"$19.99",
				"$49.99",
				"$99.99",
				"$4.99"
			};
		}
		else
		{
			if (mode != GlobalVars.ModeIndex32 && mode != GlobalVars.ModeIndex31)
			{
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			}
			result = new string[]
			{
				"100円",
				"100円",
				"500円",
				"1000円",
				"1500円",
				"3000円",
				"5000円",
				"500円"
			};
		}
		return result;
	}

	/// <summary>
	/// Coin amount for each product, in the same order as the id list for the mode. FindAmountIndex
	/// searches it, but GetStoreItems does not read it.
	/// </summary>
	public static int[] GetCoinAmounts()
	{
		int[] result = null;
		int mode = GlobalVars.DefaultPortNumber;
		if (mode == GlobalVars.ModeIndex1 || (mode == GlobalVars.ModeIndex0 || mode == GlobalVars.ModeIndex2 ||
			mode == GlobalVars.ModeIndex4 || mode == GlobalVars.ModeIndex3 || mode == GlobalVars.ModeIndex5 ||
			mode == GlobalVars.ModeIndex7 || mode == GlobalVars.ModeIndex8 || mode == GlobalVars.ModeIndex9 ||
			mode == GlobalVars.ModeIndex10 || mode == GlobalVars.ModeIndex11 || mode == GlobalVars.ModeIndex15 ||
			mode == GlobalVars.ModeIndex17 || mode == GlobalVars.ModeIndex18 || mode == GlobalVars.ModeIndex19 ||
			mode == GlobalVars.ModeIndex20 || mode == GlobalVars.ModeIndex21 || mode == GlobalVars.ModeIndex22 ||
			mode == GlobalVars.ModeIndex23 || mode == GlobalVars.ModeIndex24 || mode == GlobalVars.ModeIndex30))
		{
			result = new int[]
			{
				330,
				2560,
				6560,
				12960,
				60,
				330,
				1430,
				3860,
				8088,
				300
			};
		}
		else if (mode == GlobalVars.ModeIndex16)
		{
			result = new int[]
			{
				666,
				12,
				24,
				60,
				118,
				238,
				358,
				478,
				598,
				30
			};
		}
		else if (mode == GlobalVars.ModeIndex14)
		{
			// Nine entries: there is no amount for the tenth product, the monthly card, in this
			// mode.
			result = new int[]
			{
				330,
				1800,
				3000,
				6000,
				30,
				165,
				990,
				1725,
				3600
			};
		}
		else if (mode == GlobalVars.ModeIndex25)
		{
			result = new int[0];
		}
		else if (mode == GlobalVars.ModeIndex26 || mode == GlobalVars.ModeIndex28)
		{
			result = new int[]
			{
				590,
				110,
				208,
				595,
				1212,
				2385,
				3779,
				4780,
				6151
			};
		}
		else if (mode == GlobalVars.ModeIndex12 || (mode == GlobalVars.ModeIndex13 || mode == GlobalVars.ModeIndex29 ||
			mode == GlobalVars.ModeIndex27))
		{
			result = new int[]
			{
				330,
				60,
				330,
				1430,
				3860,
				8088
			};
		}
		else
		{
			if (mode != GlobalVars.ModeIndex32 && mode != GlobalVars.ModeIndex31)
			{
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			}
			result = new int[]
			{
				330,
				60,
				350,
				720,
				1100,
				2400,
				4200,
				300
			};
		}
		return result;
	}

	/// <summary>
	/// Rebuilds the whole store list on every call and returns the name of the first item whose id
	/// equals productId, or an empty string when none does. In ModeIndex1 the id at position 0 is
	/// empty, so an empty productId returns the first name.
	/// </summary>
	public static string GetItemNameById(string productId)
	{
		List<StoreItem> list = BankGeneralLogicData.GetStoreItems();
		int num = 0;
		while (num < (int)list.Count)
		{
			if (list[num].GetProductId() == productId)
			{
				return list[num].GetProductName();
			}
			num++;
		}
		return string.Empty;
	}

	/// <summary>
	/// Example: priceKey 52 sits at position 9 of PriceKeys, so the result is CoinPrices[9] = 388.
	/// A key not in the table gives 0.
	/// </summary>
	public static int GetCoinPrice(int priceKey)
	{
		int num = BankGeneralLogicData.FindPriceIndex(priceKey);
		return (num < 0) ? 0 : BankGeneralLogicData.CoinPrices[num];
	}

	/// <summary>
	/// The stored bonus is multiplied by 100. For example, priceKey 10 is at position 4 and
	/// BonusAmounts[4] is 10, so the result is 1000. An unknown key gives 0.
	/// </summary>
	public static int GetBonusAmount(int priceKey)
	{
		int num = BankGeneralLogicData.FindPriceIndex(priceKey);
		return (num < 0) ? 0 : (BankGeneralLogicData.BonusAmounts[num] * 100);
	}

	/// <summary>
	/// Linear search that returns the position of the first equal key, or -1. Callers treat any
	/// negative result as not found.
	/// </summary>
	private static int FindPriceIndex(int priceKey)
	{
		int num = 0;
		while (num < Extensions.get_length(BankGeneralLogicData.PriceKeys))
		{
			int num2 = priceKey;
			if (num2 == BankGeneralLogicData.PriceKeys[num])
			{
				return num;
			}
			num++;
		}
		return -1;
	}

	public static string GetSpecialOfferText(int itemId)
	{
		string result = string.Empty;
		int num = itemId;
		// Items 6901 to 6903 show localized text 10622; every other item gets an empty string.
		if (num == 6901 || (num == 6902 || num == 6903))
		{
			result = LocalizationGeneralLogicData.GetText(10622);
		}
		return result;
	}

	/// <summary>
	/// Returns the first position whose amount equals the argument, or -1. Amounts can repeat: in
	/// the largest mode group 330 appears at positions 0 and 5, so 330 maps to 0. It goes through
	/// GetCoinAmounts, so it throws for a mode that method does not handle.
	/// </summary>
	public static int FindAmountIndex(int amount)
	{
		int[] array = BankGeneralLogicData.GetCoinAmounts();
		int num = 0;
		while (num < Extensions.get_length(array))
		{
			int num2 = array[num];
			if (num2 == amount)
			{
				return num;
			}
			num++;
		}
		return -1;
	}

	/// <summary>
	/// Runs once before the class is first used and fills the three parallel price arrays, twelve
	/// entries each, plus the discount and card-day constants.
	/// </summary>
	static BankGeneralLogicData()
	{
		// BonusAmounts matches PriceKeys for the first nine positions and then differs. As a
		// result, GetBonusAmount(60) reads position 11 and gives 98 * 100 = 9800, not 6000.
		BankGeneralLogicData.PriceKeys = new int[]
		{
			1,
			3,
			5,
			6,
			10,
			15,
			20,
			30,
			50,
			52,
			56,
			60
		};
		BankGeneralLogicData.CoinPrices = new int[]
		{
			6,
			18,
			30,
			40,
			68,
			98,
			128,
			198,
			328,
			388,
			518,
			648
		};
		BankGeneralLogicData.BonusAmounts = new int[]
		{
			1,
			3,
			5,
			6,
			10,
			15,
			20,
			30,
			50,
			58,
			78,
			98
		};
		BankGeneralLogicData.StartDiscountCount = 4;
		BankGeneralLogicData.MonthlyCardDays = 30;
		BankGeneralLogicData.YearlyCardDays = 180;
	}
}
