using System;
using UnityEngine;

/// <summary>
/// The monthly sign-in: how many days the player signed in this month and whether today's bonus
/// was taken, kept in PlayerPrefs; the rewards come from DailyBonusGeneralLogicData.
/// </summary>
[Serializable]
public class DailyBonusGeneralLogic
{
	[NonSerialized]
	public static string SignInCountKey = "Sign_In_Count";

	/// <summary>The day of the last sign-in as year * 10000 + month * 100 + day.</summary>
	[NonSerialized]
	public static string LastSignInDayKey = "Last_Sign_In_Day";

	public static void Init()
	{
		DailyBonusGeneralLogicData.LoadSignInBonus();
		// A new month starts the count over.
		int last = PlayerPrefs.GetInt(LastSignInDayKey, 0);
		if (last / 100 != Today() / 100)
		{
			PlayerPrefs.SetInt(SignInCountKey, 0);
		}
	}

	private static int Today()
	{
		DateTime now = DateTime.Now;
		return now.Year * 10000 + now.Month * 100 + now.Day;
	}

	/// <summary>Days signed in this month, which is also the index of the next day to collect.</summary>
	public static int GetSignInCount() => PlayerPrefs.GetInt(SignInCountKey, 0);

	public static int GetLoginCount() => GetSignInCount();

	public static bool IsDailyBonusReceived() => PlayerPrefs.GetInt(LastSignInDayKey, 0) == Today();

	/// <summary>Today's bonus taken: one more day signed in this month, and today is the last.</summary>
	public static void SetDailyBonusReceived()
	{
		PlayerPrefs.SetInt(SignInCountKey, GetSignInCount() + 1);
		PlayerPrefs.SetInt(LastSignInDayKey, Today());
	}
}
