/*
 * Holds the static state of the inside-world mode and the two row types it builds from data
 * tables. Initialize must run before the other members: it loads InsideWorldConfigData, parses the
 * exchange and rank reward tables into exchangelist and rankRewardList, and allocates the rank
 * player slots that the rank methods index. Most other static members get and set shared fields,
 * or combine them with config branches looked up by the value stored through SetWorldLine.
 * CheckChallenge tests one InsideChallengeItem against the player's loadout and the running level.
 * The equipment limit methods compare per-item bonuses loaded by LoadEquipBonuses with the current
 * line's limits.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// One challenge condition row; the meaning of the two ints and the string depends on the sub type,
/// and the display text is built once at construction.
/// </summary>
[Serializable]
public class InsideChallengeItem{
    private int _challengeID;
    private int _subType;
    private int _propInt1;
    private int _propInt2;
    private string _propString;

    
    private string _despText;

    /// <summary>
    /// Sub type codes compared against _subType in generateChallengeInfoString and CheckChallenge;
    /// any other value gets no text substitution and never passes CheckChallenge.
    /// </summary>
    public static int SubTypeWeaponRestricted = 1;
    public static int SubTypeWeaponLimit = 2;
    public static int SubTypeSkillLimit = 3;
    public static int SubTypeEquipLevelLimit = 4;
    public static int SubTypeMaxRankLimit = 5;
    public static int SubTypeStageLimit = 6;
    public static int SubTypeNoRevive = 7;
    public static int SubTypeMonsterCountLimit = 8;
    public static int SubTypeWeaponTypeCount = 9;
    public static int SubTypeLevelTimeLimit = 10;
    public static int SubTypeHpPercentLimit = 11;
    public static int SubTypeMinLevelRequired = 12;

    public InsideChallengeItem(int ID, int Type, int PropInt1, int PropInt2, string PropString, int TextID)
    {
        _challengeID = ID;
        _subType = Type;
        _propInt1 = PropInt1;
        _propInt2 = PropInt2;
        _propString = PropString;

		// Must run after the fields above are assigned, since the text is built from _subType,
		// _propInt1 and _propString.
		_despText = generateChallengeInfoString(TextID);
    }

    public int GetChallengeId()
    {
        return _challengeID;
    }

    public int GetSubType()
    {
        return _subType;
    }


    public int GetPropInt1()
    {
        return _propInt1;
    }

    public int GetPropInt2()
    {
        return _propInt2;
    }

    public string GetPropString()
    {
        return _propString;
    }

	public string GetDespText()
	{
		return  _despText;
	}

    private string generateChallengeInfoString(int textID)
    {
        string text = LocalizationGeneralLogicData.GetText(textID);
        // Regex.Replace substitutes every occurrence of the placeholder; text without a
        // placeholder is returned unchanged.
        Regex variable = new Regex("#1");
		Regex variable2 = new Regex("#2");
        
        int worldLineSubType = this._subType;

        if(worldLineSubType == InsideChallengeItem.SubTypeWeaponRestricted)
        {
            // For this type the string property is a weapon kind key, shown by its localized name.
            string weaponName = EquipmentGeneralLogicData.LocalizeSkillKind(this._propString);
            if(variable.IsMatch(text))
                text = variable.Replace(text, weaponName);
        }

        else if(
            worldLineSubType == InsideChallengeItem.SubTypeWeaponLimit   ||
            worldLineSubType == InsideChallengeItem.SubTypeSkillLimit  ||
            worldLineSubType == InsideChallengeItem.SubTypeEquipLevelLimit  ||
            worldLineSubType == InsideChallengeItem.SubTypeMaxRankLimit   ||
            worldLineSubType == InsideChallengeItem.SubTypeStageLimit    ||
            worldLineSubType == InsideChallengeItem.SubTypeMonsterCountLimit   ||
            worldLineSubType == InsideChallengeItem.SubTypeLevelTimeLimit   ||
            worldLineSubType == InsideChallengeItem.SubTypeHpPercentLimit ||
            worldLineSubType == InsideChallengeItem.SubTypeMinLevelRequired
        )
        {
            // Limit-style types show their numeric limit, e.g. PropInt1 3 turns "#1" into "3".
            if(variable.IsMatch(text))
                text = variable.Replace(text, string.Empty + this._propInt1);
        }
        else if(worldLineSubType == InsideChallengeItem.SubTypeWeaponTypeCount)
        {
			// This type fills both placeholders: #1 with the required count and #2 with the
			// localized kind from the string property.
			if(variable.IsMatch(text))
				text = variable.Replace(text, string.Empty + this._propInt1);

			string monsterName = EquipmentGeneralLogicData.LocalizeSkillKind(this._propString);
			if(variable2.IsMatch(text))
				text = variable2.Replace(text, monsterName);
        }

    	// SubTypeNoRevive and unknown types return the localized text untouched.
    	return text;
    }
}

/// <summary>
/// Reward row for a rank range; the equipment tied to it is resolved from RewardGeneralData once,
/// at construction.
/// </summary>
[Serializable]
public class RankRewardItem
{
    private int _rankID;
    private int _type;
    private int _from;
    private int _to;

    private int _nameTextID;
    private int _despTextID;
    private int _rewardItemID;

    private EquipmentMetaBase _equipBase;
    private int _level;
    private int _star;
    private int _equipID;
    private int _awardType;

    /// <summary>
    /// Base text id for reward names that are not equipment; GetName offsets it by reward mode
    /// minus 2.
    /// </summary>
    private static int RESOURCE_EQUIP_NAME_START = 10900;

    public RankRewardItem(int rankID, int type, int from, int to, int nameTextID, int despTextID, int rewardItemID)
    {
        _rankID = rankID;
        _type = type;
        _from = from;
        _to = to;

        _nameTextID = nameTextID;
        _despTextID = despTextID;
        _rewardItemID = rewardItemID;

        // All four RewardGeneralData tables are read at the same reward item id: rarity becomes
        // the equip id, weight the level and min count the star.
        _equipID = RewardGeneralData.ItemRarities[_rewardItemID];
        _level = RewardGeneralData.ItemWeights[_rewardItemID];
        _star = RewardGeneralData.ItemMinCounts[_rewardItemID];
        _equipBase = new EquipmentMetaBase(_equipID, _level, _star);
    }


    public int GetRankId()
    {
        return _rankID;
    }
    public int GetRewardType()
    {
        return _type;
    }
    public int GetRangeFrom()
    {
        return _from;
    }
    public int GetRangeTo()
    {
        return _to;
    }
    public string GetName()//name text or item name
    {
        // Rows with name text id 0 take their name from the reward itself: mode 1 uses the
        // equipment's name, and any other mode maps to a fixed text, e.g. mode 3 gives id 10900 +
        // 3 - 2 = 10901.
        if(_nameTextID == 0)
        {
            if(GetRewardMode() != 1)
                return LocalizationGeneralLogicData.GetText(RankRewardItem.RESOURCE_EQUIP_NAME_START + GetRewardMode()-2);

            else
                return LocalizationGeneralLogicData.GetText(_equipBase.GetNameTextId());
        }
            
        else
            return LocalizationGeneralLogicData.GetText(_nameTextID);
    }
    /// <summary>
    /// A row with no name text (an equipment reward) has an empty description.
    /// </summary>
    public string GetDescription()//desp text
    {
        if(_nameTextID == 0)
            return string.Empty;

        else
            return LocalizationGeneralLogicData.GetText(_despTextID);
    }

	public int GetLevel()
	{
		return _level;
	}
	
	public int GetStar()
	{
		return _star;
	}

    public int GetEquipId()
    {
        return _equipID;
    }

    public EquipmentMetaBase GetEquipBase()
    {
        return _equipBase;
    }

    /// <summary>
    /// Reward mode and extra value are read from RewardGeneralData on each call rather than stored
    /// in the row.
    /// </summary>
    public int GetRewardMode()
    {
        return  RewardGeneralData.ItemIds[_rewardItemID];
    }

    public int GetRewardExtra()
    {
        return RewardGeneralData.ItemTypes[_rewardItemID];
    }
}

[Serializable]
public class InsideWorldGeneralLogic
{
	/// <summary>
	/// Gate flags read by IsChapterOpened, IsEnabled and the Can... checks; insideWorldUnlocked
	/// starts true, the other two false.
	/// </summary>
	static bool insideWorldOpen = false;
	static bool insideWorldMain = false;
	static bool insideWorldUnlocked = true;
    
    static int insideWorldMachineLevel;
    
    /// <summary>
    /// While this flag is set, IsChapterOpened reports false regardless of insideWorldOpen.
    /// </summary>
    static bool insidePurchaseServiceRechargeAlert = false;

    /// <summary>
    /// Starts at 999, but Initialize overwrites it with the config's MinLevel.
    /// </summary>
    public static SafeInt exchangeLimit = new SafeInt(999);
    static SafeInt prestigeCreditsOfStage = new SafeInt(0);
    static SafeInt prestigeFragmentsOfStage = new SafeInt(0);
    static SafeInt currentChallengeID = new SafeInt(0);

    static int lastBattleFinishedType;
    static int nextChallengeID;

    /// <summary>
    /// Filled by Initialize with one ExchangeItem per data row, written at that row's index.
    /// </summary>
    static SafeList<ExchangeItem> exchangelist;

    public static int LineOne = 1;
    public static int LineTwo = 2;
    public static int LineThree = 3;

    static List<RankRewardItem> rankRewardList;
    /// <summary>
    /// Rank player lists indexed by (realRankType - 1) * 3 + stageRankType; Initialize allocates
    /// MaxChapter + 1 = 7 slots.
    /// </summary>
    static List<RankPlayerItem>[] rankPlayerDataList;
    static int rankScrollingPercent = 0;

    public static int ModeOne = 1;
    public static int ModeTwo = 2;
    public static int MaxChapter = 6;
    

    /// <summary>
    /// SetRatio keeps the last two values: the older one here, the newer one in
    /// remainedPrestigeFragments.
    /// </summary>
    static float usedPrestigeFragments;
    static float remainedPrestigeFragments;

    static float usedPrestigeFragmentRatio;

    public static int TierOne = 1;
    public static int TierTwo = 2;

    private static int RESOURCE_INFINITE_DESP = 10926;

    static Dictionary<int, int> worldLineEquipLimitMap;
    
    public static void Initialize()
    {
        // Config loads first because the limits read just below and every FindBranch lookup depend
        // on it.
        InsideWorldConfigData.LoadConfig();
		exchangeLimit.value = InsideWorldConfigData.MinLevel;
		insideWorldMachineLevel = InsideWorldConfigData.CanSeeLevel;

        TextAsset infiniteExchangeItemTB = AssetBundleData.LoadAsset("Data/InsideWorldExchangeData") as TextAsset;
        // Rows are split on newline and columns on tab; row 0 is a header and is never parsed.
        string[] tempString = infiniteExchangeItemTB.text.Split(GlobalVars.NewlineToken[0]);
        exchangelist = new SafeList<ExchangeItem>(tempString.Length);
        int listCount;
        // Finds the first empty row; only rows before it are parsed, so a blank line ends the
        // table. E.g. rows [header, a, b, empty] stop at 3, giving i = 2, so rows 1 and 2 are
        // parsed.
        for(listCount = 0; listCount < tempString.Length; ++listCount)
        {
            if(tempString[listCount].Length < 1)
                break;
        }

        int i = listCount -1;


        string[] thisLine = null;

        for (listCount = 1; listCount <= i; ++listCount)
        {
            thisLine = tempString[listCount].Split(GlobalVars.TabToken[0]);

            int itemID = int.Parse(thisLine[0]);
            int quadTierItemID = int.Parse(thisLine[1]);
            int exchangeType = int.Parse(thisLine[2]);
            

            // Slot 0 is not written here. The second column is an index into the RewardGeneralData
            // tables, and the item's fields are copied from those tables at that index.
            exchangelist[listCount] = new ExchangeItem(itemID,
                                                       RewardGeneralData.ItemRarities[quadTierItemID],
                                                       RewardGeneralData.ItemWeights[quadTierItemID],
                                                       exchangeType,
                                                       RewardGeneralData.ItemTypes[quadTierItemID],
                                                       RewardGeneralData.ItemMinCounts[quadTierItemID],
                                                       RewardGeneralData.ItemIds[quadTierItemID]);
        }

        TextAsset rankRewardTB = AssetBundleData.LoadAsset("Data/RankRewardData") as TextAsset;
        tempString = rankRewardTB.text.Split(GlobalVars.NewlineToken[0]);
        // Uses the same header skip and stop-at-first-empty-row scheme as the exchange table, but
        // appends rows instead of writing at an index.
        rankRewardList = new List<RankRewardItem>(tempString.Length);
        for(listCount = 0; listCount < tempString.Length; ++listCount)
        {
            if(tempString[listCount].Length < 1)
                break;
        }

        i = listCount -1;

        for(listCount = 1; listCount <= i; ++listCount)
        {
            thisLine = tempString[listCount].Split(GlobalVars.TabToken[0]);

            int rankID = int.Parse(thisLine[0]);
            int type = int.Parse(thisLine[1]);
            int from = int.Parse(thisLine[2]);
            int to = int.Parse(thisLine[3]);

            // Columns are: 0 rank group id, 1 type, 2 and 3 the range, 4 reward item id, 5 name
            // text id, 6 description text id.
            int nameID = int.Parse(thisLine[5]);
            int despID = int.Parse(thisLine[6]);
            
            int groupRewardID = int.Parse(thisLine[4]);

            rankRewardList.Add(new RankRewardItem(rankID, type, from, to, nameID, despID, groupRewardID));
        }

        rankPlayerDataList = new List<RankPlayerItem>[MaxChapter + 1];
		// Clears the flag behind SetRankDirty and IsRankDirty.
		overrideCanDropInfiniteIntroTutorialItems = false;
    }
    
    public static void SetChapterOpened(bool open)
    {
        insideWorldOpen = open;
    }
    
    public static bool IsChapterOpened()
    {
        return insideWorldOpen && !insidePurchaseServiceRechargeAlert;
    }
    
    public static void SetDailyFlag(bool main)
    {
        insideWorldMain = main;
    }
    
    public static bool IsDailyFlag()
    {
        return insideWorldMain;
    }
    
    public static void SetEnabled(bool unlocked)
    {
        insideWorldUnlocked = unlocked;
    }
    
    public static bool IsEnabled()
    {
        return insideWorldUnlocked;
    }   

    public static void SetCompleted(bool showPurchasePrompt)
    {
        insidePurchaseServiceRechargeAlert = showPurchasePrompt;
    }
    
    public static bool IsCompleted()
    {
        return insidePurchaseServiceRechargeAlert;
    }
    public static void SetPendingCost(int l)
    {
    	prestigeCreditsOfStage.value = l;
    }
    

    
    public static int GetPendingCost()
    {
    	return prestigeCreditsOfStage.value;
    }

    public static void SetSelectedChapter(int f)
    {
        prestigeFragmentsOfStage.value = f;
    }

    public static int GetSelectedChapter()
    {
        return prestigeFragmentsOfStage.value;
    }

    public static void SetWorldLine(int id)
    {
        currentChallengeID.value = id;
    }

    public static int GetWorldLine()
    {
        return currentChallengeID.value;
    }
    
    public static void SetWorldTier(int type)
    {
        lastBattleFinishedType = type;
    }
    
    public static int GetWorldTier()
    {
        return lastBattleFinishedType;
    }

    //static functions
    public static int GetExchangeLimit()
    {
        return exchangeLimit.value;
    }
    
    public static int GetStageLimit()
    {
        return insideWorldMachineLevel;
    }


    public static void SetRatio(float value)
    {
        // The current value shifts to previous before the new one is stored: SetRatio(0.3) then
        // SetRatio(0.5) leaves previous 0.3 and current 0.5.
        usedPrestigeFragments = remainedPrestigeFragments;
        remainedPrestigeFragments = value;
    }
    
    public static float GetPreviousRatio()
    {
        return usedPrestigeFragments;
    }
    
    public static float GetCurrentRatio()
    {
        return remainedPrestigeFragments;
    }
    
    public static void SetInfiniteRatio(float value)
    {
        usedPrestigeFragmentRatio = value;
    }
    
    public static float GetInfiniteRatio()
    {
        return usedPrestigeFragmentRatio;
    }
    
    public static void SetCurrentStage(int id)
    {
        nextChallengeID = id;
    }
    
    public static int GetCurrentStage()
    {
        return nextChallengeID;
    }
    
    /// <summary>
    /// Also requires the player's experience level to reach the stage limit, which Initialize sets
    /// from the config's CanSeeLevel.
    /// </summary>
    public static bool CanEnterChallenge()
    {
        return IsChapterOpened() && !IsCompleted() && PlayerGeneralLogicV2.GetExpLevel() >= GetStageLimit();
    }
    
    /// <summary>
    /// True only with a positive value from SetSelectedChapter and a world line of 0.
    /// </summary>
    public static bool CanClaimReward()
    {
        return IsChapterOpened() && IsEnabled() && GetSelectedChapter() > 0 && GetWorldLine() == 0;
    }

    /// <summary>
    /// Returns 0 when the config has no branch for the id.
    /// </summary>
    public static int GetResetInfiniteCost(int id)
    {
        int cost = 0;
        if(InsideWorldConfigData.FindBranch(id) != null)
            cost = InsideWorldConfigData.FindBranch(id).RESET_INFINITE_COST;

        return cost;
    }
    
    /// <summary>
    /// Unknown sub types return false. The level-based types read MonoBasicLevel.levelManager, so
    /// they need a level to be running.
    /// </summary>
    public static bool CheckChallenge(InsideChallengeItem item)
    {
        bool bOk = false;
        
        int _type = item.GetSubType();

        // Every nonzero weapon entry must map to the required kind; a team with no weapons passes.
        if(_type == InsideChallengeItem.SubTypeWeaponRestricted)
        {
            bOk = true;
            int[] weaponsInTeam = PlayerGeneralLogicV2.GetWeaponLevels();

            for(int j = 0; j < weaponsInTeam.Length; ++j)
            {
                if(weaponsInTeam[j] > 0)
                {
                    if(WeaponGeneralLogicV2.WeaponKinds[weaponsInTeam[j]] != item.GetPropString())
                    {
                        bOk = false;
                        break;
                    }
                }
            }
        }
        
        else if(_type == InsideChallengeItem.SubTypeWeaponLimit)
        {
            // Counts nonzero entries, e.g. two weapons against a limit of 2 passes and three fail.
            int teamCount = 0;
            int[] weaponsInTeam = PlayerGeneralLogicV2.GetWeaponLevels();

            for(int j = 0; j < weaponsInTeam.Length; ++j)
            {
                if(weaponsInTeam[j] > 0)
                {
                    teamCount++;
                }
            }

            if(teamCount <= item.GetPropInt1())
                bOk = true;
        }
        
        else if(_type == InsideChallengeItem.SubTypeSkillLimit)
        {
            int teamCount = 0;
            // Same count as the weapon limit, over the passive skill levels instead.
            int[] weaponsInTeam = PlayerGeneralLogicV2.GetPossiveLevels();
            
            for(int j = 0; j < weaponsInTeam.Length; ++j)
            {
                if(weaponsInTeam[j] > 0)
                {
                    teamCount++;
                }
            }

            if(teamCount <= item.GetPropInt1())
                bOk = true;
        }
        
        else if(_type == InsideChallengeItem.SubTypeEquipLevelLimit)
        {
            bOk = true;
            EquipmentMetaBase tempBase;
            int[] weaponsInTeam = PlayerGeneralLogicV2.GetCurrentSuitUids();

            // Only the first EquipmentNum - 1 suit slots are checked; any piece whose GetStatFour
            // exceeds the limit fails.
            for(int j = 0; j < PlayerGeneralLogicDataV2.EquipmentNum-1; ++j)
            {
                if(weaponsInTeam[j] > 0)
                {
                    tempBase= EquipmentGeneralLogic.FindById(weaponsInTeam[j]);
                    if(tempBase.GetStatFour() > item.GetPropInt1())
                    {
                        bOk = false;
                        break;
                    }
                }   
            }
        }
        
        else if(_type == InsideChallengeItem.SubTypeMaxRankLimit)
        {
            int sLv = PlayerGeneralLogicV2.GetCostumeSubStat();
            // A sub stat of 0 fails even though it is under the limit.
            bOk = (sLv > 0 && sLv <= item.GetPropInt1());
        }
        
        else if(_type == InsideChallengeItem.SubTypeStageLimit)
        {
            bOk = PlayerGeneralLogicV2.GetSuitTotalScore() <= item.GetPropInt1();
        }
        
        else if(_type == InsideChallengeItem.SubTypeNoRevive)
        {
            bOk = (MonoBasicLevel.levelManager.GetLevelType() == 0);
        }
        
        else if(_type == InsideChallengeItem.SubTypeMonsterCountLimit)
        {
            bOk = (MonoBasicLevel.levelManager.GetNpcManager().CountNPCs() <= item.GetPropInt1());
        }
        else if(_type == InsideChallengeItem.SubTypeLevelTimeLimit)
        {
            // Passes while at least PropInt1 remains on the level's timer.
            bOk = (MonoBasicLevel.levelManager.GetRemainingTime() >= item.GetPropInt1());
        }
        else if(_type == InsideChallengeItem.SubTypeWeaponTypeCount)
        {
            int teamCount = 0;
            int[] weaponsInTeam = PlayerGeneralLogicV2.GetWeaponLevels();

            for(int j = 0; j < weaponsInTeam.Length; ++j)
            {
                if(weaponsInTeam[j] > 0)
                {
                    if(WeaponGeneralLogicV2.WeaponKinds[weaponsInTeam[j]] == item.GetPropString())
                        teamCount++;
                }
            }

            // Passes when the team holds at least PropInt1 weapons of the given kind.
            bOk = (teamCount >= item.GetPropInt1());
        }
        else if(_type == InsideChallengeItem.SubTypeHpPercentLimit)
        {
            // PropInt1 is a percentage, e.g. 40 means the HP fraction must be at least 0.4.
            bOk = !(MonoBasicLevel.levelManager.GetPlayer().GetHpFraction() < (item.GetPropInt1()*1f / 100));
        }
        else if(_type == InsideChallengeItem.SubTypeMinLevelRequired)
        {
            bOk = MonoBasicLevel.levelManager.GetLevelID() >= item.GetPropInt1();
        }

        return bOk;
    }

   
    
    public static SafeList<ExchangeItem> GetExchangeList()
    {
        return exchangelist;
    }

    /// <summary>
    /// Finds the reward group by scanning InsideRewardLogicData's parallel arrays: RewardItemIds
    /// must equal the selected chapter and RewardCounts the rank, and RewardChances gives the group
    /// id. The last match wins, and no match leaves group 0. Returns a new list of the reward rows
    /// in that group.
    /// </summary>
    public static List<RankRewardItem> GetRankRewards(int rank)
    {
        int rankGroupID = 0;

        for(int i = 0; i < InsideRewardLogicData.RewardChances.Length; ++i)
        {
            if(GetSelectedChapter() == InsideRewardLogicData.RewardItemIds[i])
            {
                if(rank == InsideRewardLogicData.RewardCounts[i])
                    rankGroupID = InsideRewardLogicData.RewardChances[i];
            }
        }

        List<RankRewardItem> tempList = new List<RankRewardItem>();

        for(int i = 0; i < rankRewardList.Count; ++i)
        {
            if(rankRewardList[i].GetRankId() == rankGroupID)
            {
                tempList.Add(rankRewardList[i]);
            }
        }

        return tempList;
    }

    public static void SetRankPlayers(int realRankType, int stageRankType, List<RankPlayerItem> rankDataList)
    {
        // E.g. realRankType 2 and stageRankType 1 use slot 4; the result must stay below 7.
        rankPlayerDataList[(realRankType - 1) * 3 + stageRankType] = rankDataList;
    }

    public static List<RankPlayerItem> GetRankPlayers(int realRankType, int stageRankType)
    {
        return rankPlayerDataList[(realRankType - 1) * 3 + stageRankType];
    }

    /// <summary>
    /// Also resets the scroll percentage to 0.
    /// </summary>
    public static void ResetRankPlayers()
    {
        rankScrollingPercent = 0;

        for(int i = 0; i < rankPlayerDataList.Length; i++)
            rankPlayerDataList[i] = null;
    }

    public static int GetLineBaseCost()//infinities stage
    {
        if(GetWorldLine() > 0 && GetWorldLine() <= 3)
            return 2000 + (GetWorldLine() * 50);
        else
            return 0;
    }
    
    /// <summary>
    /// Returns 136 plus the index of the first split threshold above chapterIndex. E.g. splits [3,
    /// 6] and chapter 4 give 137; a chapter past every split gives 136 plus the split count.
    /// </summary>
    public static int GetMapLevelIndex(int chapterIndex)
    {
        int startFromActivity = 136;

        int i;
        for(i=0; i< InsideWorldConfigData.InsideInfiniteIconSplit.Count; i++)
        {
            if(chapterIndex < InsideWorldConfigData.InsideInfiniteIconSplit[i])
                break;
        }

        return startFromActivity + i;
    }

    /// <summary>
    /// XX, YY and ZZ become the current line's costume, weapon and skill limits, and the text
    /// between #( and #) is wrapped in an orange color tag.
    /// </summary>
    public static string BuildSummaryText()
    {
        int lineID = GetWorldLine();
        string basicString = LocalizationGeneralLogicData.GetText(RESOURCE_INFINITE_DESP);

        basicString = basicString.Replace("XX", string.Empty + GetCostumeLimit(lineID));
        basicString = basicString.Replace("YY", string.Empty + GetWeaponLimit(lineID));
        basicString = basicString.Replace("ZZ", string.Empty + GetSkillLimit(lineID));
        basicString = basicString.Replace("#(", String.Format("<color=#{0}>", CommonMenuUIData.ColorToHex(CommonMenuUIData.ColorOrange)));
        basicString = basicString.Replace("#)", "</color>");

        return basicString;
    }
    
    /// <summary>
    /// Integer percent, truncated: 30 of 120 gives 25. A threshold of 0 throws
    /// DivideByZeroException.
    /// </summary>
    public static void SetProgress(int value, int threshold)
    {
        rankScrollingPercent = value * 100 / threshold;
    }
    
    public static int GetProgress()
    {
        return rankScrollingPercent;
    }

    /// <summary>
    /// Rebuilds the map from parallel key and value lists; duplicate keys keep the last value, and
    /// qv needs at least as many entries as qk.
    /// </summary>
    public static void LoadEquipBonuses(List<int> qk, List<int> qv)
    {
        if(worldLineEquipLimitMap == null)
            worldLineEquipLimitMap = new Dictionary<int, int>();

        else
            worldLineEquipLimitMap.Clear();

        int key;
        int value;
        for(int i = 0; i < qk.Count; ++i)
        {
            key = qk[i];
            value = qv[i];

            if(worldLineEquipLimitMap.ContainsKey(key))
                worldLineEquipLimitMap[key] = value;
            else
                worldLineEquipLimitMap.Add(key, value);
        }


    }

    /// <summary>
    /// Looks up by the item's meta id; returns 0 when no map is loaded or the id is absent.
    /// </summary>
    public static int GetEquipBonus(EquipmentMetaBase item)
    {
        int level = item.GetMetaId();
        int _maximumLimit = 0;

        if(worldLineEquipLimitMap != null)
            if(worldLineEquipLimitMap.ContainsKey(level))
                _maximumLimit = worldLineEquipLimitMap[level];

        return _maximumLimit;
    }

    /// <summary>
    /// Picks the current line's limit by equipment kind; any kind other than weapon, costume or
    /// passive throws.
    /// </summary>
    public static int GetEquipLimit(EquipmentMetaBase item)
    {
        int lineID = GetWorldLine();
        int _maximumLimit;
        int kind = item.GetTypeId();

        if(kind == EquipmentGeneralLogicData.WeaponKindId)
            _maximumLimit = GetWeaponLimit(lineID);

        else if(kind == EquipmentGeneralLogicData.CostumeKindId)
            _maximumLimit = GetCostumeLimit(lineID);

        else if(kind == EquipmentGeneralLogicData.PossiveKindId)
            _maximumLimit = GetSkillLimit(lineID);

        else
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);


        return _maximumLimit;
    }

    /// <summary>
    /// Over the limit means the bonus is at or above the limit. With no config branch the limit is
    /// 0, so even a bonus of 0 counts as over.
    /// </summary>
    public static bool IsEquipOverLimit(EquipmentMetaBase item)
    {
        return GetEquipBonus(item) >= GetEquipLimit(item);
    }

    public static bool HasOverLimitEquip()
    {
        // Scans every suit slot except the last, skipping empty (0) uids, and stops at the first
        // over-limit piece.
        int[] clm = PlayerGeneralLogicV2.GetCurrentSuitUids();
        bool found = false;
        for(int i=0; i< clm.Length - 1; i++)
        {
            if(clm[i] != 0)
            {
                var _item = EquipmentGeneralLogic.FindById(clm[i]);
                if(IsEquipOverLimit(_item))
                {
                    found = true;
                    break;
                }
            }
        }

        return found;
    }
    
    /// <summary>
    /// Each of the three limit getters returns 0 when the config has no branch for the line.
    /// </summary>
    public static int GetCostumeLimit(int lineID)
    {
        int _max = 0;
        if(InsideWorldConfigData.FindBranch(lineID) != null)
            _max = InsideWorldConfigData.FindBranch(lineID).WORLD_LINE_INFINITE_COSTUME_LIMIT;

        return _max;
    }

    public static int GetWeaponLimit(int lineID)
    {
        int _max = 0;
        if(InsideWorldConfigData.FindBranch(lineID) != null)
            _max = InsideWorldConfigData.FindBranch(lineID).WORLD_LINE_INFINITE_WEAPON_LIMIT;

        return _max;
    }
    
    public static int GetSkillLimit(int lineID)
    {
        int _max = 0;
        if(InsideWorldConfigData.FindBranch(lineID) != null)
            _max = InsideWorldConfigData.FindBranch(lineID).WORLD_LINE_INFINITE_SKILL_LIMIT;

        return _max;
    }

    /// <summary>
    /// Defaults to 1 when the current line has no branch.
    /// </summary>
    public static float GetInfinitePointRatio()
    {
        float _ratio = 1f;
        int lineID = GetWorldLine();
        if(InsideWorldConfigData.FindBranch(lineID) != null)
            _ratio = InsideWorldConfigData.FindBranch(lineID).WORLD_LINE_INFINITE_POINT_RATIO.value;

        return _ratio;
    }

    /// <summary>
    /// A stage whose id equals GetLineBaseCost takes its environment from the current line's
    /// INSIDE_INFINITE_ENV table, at the stage's environment param + 1. Every other stage must be
    /// an InsideWorldMetaData and reports its own environment.
    /// </summary>
    public static int GetStageEnvLimit(int stageID)
    {
        int _outcome;
        if (stageID == GetLineBaseCost())//对当前无限line做特殊处理 环境依每次当前无限挑战主题决定
        {
            int _index = MapGeneralLogicV2.FindLevelById((short)stageID).GetStageParam(MapGeneralLogicDataV2.EnvironmentParamId) + 1;
            _outcome = InsideWorldConfigData.FindBranch(GetWorldLine()).INSIDE_INFINITE_ENV[_index];
        }
        else
        {
            _outcome = (MapGeneralLogicV2.FindLevelById((short)stageID) as InsideWorldMetaData).GetEnvironment();
        }

        return _outcome;

    }
    
    /// <summary>
    /// The unlock table index is the stage's offset from InitialInsideStageId plus 1, e.g. initial
    /// id 500 and stage 502 read entry 3. Returns 0 when the line has no branch.
    /// </summary>
    public static int GetStageUnlockNum(int stageID)
    {
        int _initialStageID = MapGeneralLogicDataV2.InitialInsideStageId;

        int stageDure = stageID - _initialStageID + 1;
        int ssr_dure;

        int outcome = 0;

		int worldLineID = GetWorldLine();
        if(InsideWorldConfigData.FindBranch(worldLineID) != null)
		{
			ssr_dure = InsideWorldConfigData.FindBranch(worldLineID).INSIDE_STAGE_UNLOCK_SNUM[stageDure];
			outcome = ssr_dure;
		}
        return outcome;
    }
    
    public static int GetLineUnlockCost()
    {
        int _n;
        if(GetWorldLine() > 0 && GetWorldLine() <= 3)
            _n = 2000 + ((GetWorldLine() -1) * 50) + 1;
        else
            _n = 0;

        return _n;
    }

	/// <summary>
	/// Backs SetRankDirty and IsRankDirty and is cleared by Initialize; the next field backs the
	/// exchange dirty flag.
	/// </summary>
	private static bool overrideCanDropInfiniteIntroTutorialItems = false;
    
    private static bool rankJustFetchedServerDataBefore = false;
	public static void SetRankDirty(bool b)
    {
        overrideCanDropInfiniteIntroTutorialItems = b;
    }

    public static bool IsRankDirty()
    {
        return overrideCanDropInfiniteIntroTutorialItems;
    }

    public static void SetExchangeDirty(bool b)
    {
        rankJustFetchedServerDataBefore = b;
    }

    public static bool IsExchangeDirty()
    {
        return rankJustFetchedServerDataBefore;
    }
    
}
