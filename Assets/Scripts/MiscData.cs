using System;
using System.Collections.Generic;

/// <summary>
/// Odd game settings: the voices of each role, the community level rewards, the invite and
/// guide levels, the handbook entries already viewed and a purchase left unfinished.
/// </summary>
[Serializable]
public class MiscData
{
    [NonSerialized] private static string ViewedHandbookKey = "ViewedHandbook";
    [NonSerialized] private static string PendingPurchaseKey = "PendingPurchase";
    [NonSerialized] private static int QuitHintTextId = 10269;
    [NonSerialized] private static int InviteEnableLevel = 10;
    [NonSerialized] private static int MiscGuideLevel = 6;
    [NonSerialized] private static int AssistPvPTimeLimit = 5;
    [NonSerialized] private static int MenuAudioId = 2;
    [NonSerialized] private static float StarScoreRatio = 0.1f;
    [NonSerialized] private static float SkillScoreRatio = 0.05f;
    // Voice text ids and default voice of each role (index 0 unused).
    [NonSerialized] private static int[][] CVStringIIDs = new int[][] { new int[0], new int[] { 10970, 10971, 10972 }, new int[] { 10973, 10974 }, new int[] { 10975, 10976, 10977 } };
    [NonSerialized] private static int[] CVDefaultIndex = new int[] { 0, 1, 0, 2 };

    private static List<int> _viewedHandbook = new List<int>();

    public static void Init()
    {
        _viewedHandbook.Clear();
        foreach (string id in GameDataStore.GetInstance().GetString(ViewedHandbookKey).Split(','))
        {
            int value;
            if (int.TryParse(id, out value)) _viewedHandbook.Add(value);
        }
    }

    public static List<int> GetViewedHandbook()
    {
        return _viewedHandbook;
    }

    public static bool HasPendingPurchase()
    {
        return GameDataStore.GetInstance().GetInt(PendingPurchaseKey) == 1;
    }

    public static bool IsCVEnabled()
    {
        return CVStringIIDs.Length > 1;
    }

    public static int[] GetCVStringIIDsByRoleIID(int roleIID)
    {
        return CVStringIIDs[roleIID];
    }

    public static int GetCVCountByRoleIID(int roleIID)
    {
        return CVStringIIDs[roleIID].Length;
    }

    public static int GetSingleCACV(int roleIID)
    {
        return CVDefaultIndex[roleIID];
    }

    // Folder of a role's voice, e.g. role 2 voice 1 is "Role02_CV1".
    public static string doLevelName(int roleId, int cvIndex)
    {
        return "Role" + roleId.ToString("00") + "_CV" + cvIndex;
    }

    public static int GetAudioConfig()
    {
        return MenuAudioId;
    }

    public static int GetInviteEnableLevel()
    {
        return InviteEnableLevel;
    }

    public static bool IsMiscGuideAvailable()
    {
        return PlayerGeneralLogicV2.GetExpLevel() >= MiscGuideLevel;
    }

    public static int GetQueryAssistPvPTimeLimit()
    {
        return AssistPvPTimeLimit;
    }

    public static int qus()
    {
        return QuitHintTextId;
    }

    public static float qut()
    {
        return StarScoreRatio;
    }

    public static float quv()
    {
        return SkillScoreRatio;
    }

    // Community level rewards grow with the community level: the full reward, the part paid by
    // kills and the part paid by the boss HP taken, then the same three for progress.
    public static int jdz(int communityLevel)
    {
        return 100 + communityLevel * 20;
    }

    public static int jdx(int communityLevel)
    {
        return 60 + communityLevel * 12;
    }

    public static int jdy(int communityLevel)
    {
        return 40 + communityLevel * 8;
    }

    public static int jdw(int communityLevel)
    {
        return 10 + communityLevel * 2;
    }

    public static int jdu(int communityLevel)
    {
        return 6 + communityLevel;
    }

    public static int jdv(int communityLevel)
    {
        return 4 + communityLevel;
    }
}
