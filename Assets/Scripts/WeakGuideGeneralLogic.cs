using System;
using UnityEngine;

/// <summary>
/// The state of each weak guide (the optional hints of WeakGuideGeneralLogicData), by guide id in
/// PlayerPrefs: 0 not shown yet, 1 shown and waiting for its action, 2 completed.
/// </summary>
[Serializable]
public class WeakGuideGeneralLogic
{
	// Guide ids of the guides that are completed by an action.
	[NonSerialized]
	public static int EquipmentEvoGuide = 3;

	[NonSerialized]
	public static int CommunityGuide = 5;

	[NonSerialized]
	public static int kwt = 7;

	[NonSerialized]
	public static string StateKeyPrefix = "WeakGuide_";

	[NonSerialized]
	private static int StateShown = 1;

	[NonSerialized]
	private static int StateCompleted = 2;

	public static void Init()
	{
		WeakGuideGeneralLogicData.LoadGuides();
	}

	private static int GetState(int guideId) => PlayerPrefs.GetInt(StateKeyPrefix + guideId, 0);

	/// <summary>Whether the guide at this row was shown; row 0 (no prerequisite) counts as shown.</summary>
	public static bool IsGuideDone(int guide) => guide <= 0 || GetState(WeakGuideGeneralLogicData.GuideIds[guide]) >= StateShown;

	/// <summary>Whether the guide with this tag was shown; an empty or unknown tag counts as shown.</summary>
	public static bool IsGuideDone(string tag)
	{
		for (int guide = 1; guide <= WeakGuideGeneralLogicData.GuideCount; guide++)
		{
			if (!string.IsNullOrEmpty(tag) && WeakGuideGeneralLogicData.GuideTitles[guide] == tag)
			{
				return IsGuideDone(guide);
			}
		}
		return true;
	}

	public static void MarkGuideDone(int guide)
	{
		int id = WeakGuideGeneralLogicData.GuideIds[guide];
		if (GetState(id) < StateShown)
		{
			PlayerPrefs.SetInt(StateKeyPrefix + id, StateShown);
		}
	}

	public static bool IsGuidePending(int guideId) => GetState(guideId) == StateShown;
	public static bool kww(int guideId) => IsGuidePending(guideId);

	public static void CompleteGuide(int guideId) => PlayerPrefs.SetInt(StateKeyPrefix + guideId, StateCompleted);
	public static void rhx(int guideId) => CompleteGuide(guideId);
}
