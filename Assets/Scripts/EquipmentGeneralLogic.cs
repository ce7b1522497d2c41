/*
 * Keeps a static, process-wide inventory of EquipmentMetaBase entries, stores it, and answers
 * queries about it. Initialize must run first: it rebuilds the list, the acquired meta-id set and
 * the capacity. Its LoadData step then restores the saved uid/flag pairs and seeds _dataForSync,
 * which AddEquipment later reads to give each uid back its new flag. ApplySortMode refreshes the
 * uid set that CompareDefault reads, then sorts the shared list in place with one of the
 * comparers. AddEquipment, RemoveEquipmentById and ClearEquipments change only memory, while
 * SaveStoredState writes the list, the acquired ids and the sync map back. The remaining members
 * are lookups and craft and merge checks over the same list, plus pure helpers that normalize ids.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EquipmentGeneralLogic
{
    /// <summary>
    /// Type ids kept by GetFilteredEquipments; entries of any other type are left out of the
    /// filtered count that drives the box-full check.
    /// </summary>
    [System.NonSerialized]
    static int[] mFilterKindIds = {
        EquipmentGeneralLogicData.WeaponKindId,
        EquipmentGeneralLogicData.CostumeKindId,
        EquipmentGeneralLogicData.PossiveKindId,
        EquipmentGeneralLogicData.MaterialKindId
    };
    /// <summary>
    /// Capacity set through SetCapacity; Initialize resets it to 0, so until it is set any filtered
    /// count reaches the limit in ShowBoxFullDialog.
    /// </summary>
    [System.NonSerialized]
    static SafeInt mThresHold;

    /// <summary>
    /// The shared inventory; GetEquipments hands out this same list, so callers that change it
    /// change the state that SaveStoredState writes.
    /// </summary>
    [System.NonSerialized]
    static List<EquipmentMetaBase> mEquipmentList;

    [System.NonSerialized]
    public static bool IsReady;

    /// <summary>
    /// Meta ids recorded by AddEquipment or SetAcquiredIds; being a set, each id is held once.
    /// </summary>
    [System.NonSerialized]
    static HashSet<int> mAcquiredEquipIDs;

    /// <summary>
    /// Chooses the comparer in ApplySortMode by matching the EquipmentGeneralLogicData slot
    /// constants; unmatched values fall back to CompareDefault.
    /// </summary>
    [System.NonSerialized]
    public static int SortMode;

    /// <summary>
    /// Refilled by ApplySortMode right before sorting; it is null until then, so calling
    /// CompareDefault or CompareLockedFirst earlier throws.
    /// </summary>
    [System.NonSerialized]
    static HashSet<int> _blackListUnavailableEquipID;

    /// <summary>
    /// Key order stored by SetPackKeys; the caller's list is kept by reference.
    /// </summary>
    [System.NonSerialized]
    static List<string> _currentEquipmentsOrderBySorting;

    /// <summary>
    /// Last known new flag per uid, built by LoadData and refreshed by SaveStoredState; entries are
    /// added or updated but never removed, so a uid removed and added again gets its earlier flag
    /// back in AddEquipment.
    /// </summary>
    [System.NonSerialized]
    static Dictionary<int, bool> _dataForSync;

    /// <summary>
    /// Store keys by index: 0 holds the list as uid/flag pairs, 1 the acquired meta ids, and 2
    /// marks that pack data has been synced.
    /// </summary>
    [System.NonSerialized]
    static string[] mDataKeys = {
        "EquipmentList",
        "AcquiredEquip",
        "HasSyncedPackData"
    };

    /// <summary>
    /// Must run before any other member; LoadAllData comes first, then every static collection is
    /// recreated before LoadData fills them.
    /// </summary>
    public static void Initialize()
    {
        EquipmentGeneralLogicData.LoadAllData();
        mThresHold = new SafeInt(0);
        mEquipmentList = new List<EquipmentMetaBase>();
        IsReady = false;
        mAcquiredEquipIDs = new HashSet<int>();
        // This starting mode maps to CompareLockedFirst in ApplySortMode.
        SortMode = EquipmentGeneralLogicData.EquipSlotWeapon;

        LoadData();
    }

    /// <summary>
    /// Each key is checked before it is read; a missing key leaves the matching collection empty.
    /// </summary>
    static void LoadData()
    {
        if (GameDataStore.GetInstance().HasKey(mDataKeys[0]))
        {
            // Every entry read back starts not-new, because FromIntegerArray takes only the uid
            // from each pair.
            mEquipmentList = FromIntegerArray(PlayerPrefsX.GetIntArray(mDataKeys[0]));
        }
        else
        {
            mEquipmentList.Clear();
        }

        if (GameDataStore.GetInstance().HasKey(mDataKeys[1]))
        {
            // Adds into the set Initialize just emptied, so repeated ids in the stored array
            // collapse into one.
            FromIntegerArrayToDictionary(PlayerPrefsX.GetIntArray(mDataKeys[1]));
        }
        else
        {
            mAcquiredEquipIDs.Clear();
        }

        // Rebuilt from the loaded list; Dictionary.Add throws if two stored entries share a uid.
        _dataForSync = new Dictionary<int, bool>();

        for (int loop = 0; loop < mEquipmentList.Count; loop++)
            _dataForSync.Add(mEquipmentList[loop].GetUid(), mEquipmentList[loop].IsNew());
    }

    public static void SaveStoredState()
    {
        // An empty collection deletes its key instead of writing an empty array, so LoadData later
        // takes its missing-key branch for it.
        if (mEquipmentList.Count == 0)
        {
            GameDataStore.GetInstance().DeleteKey(mDataKeys[0]);
        }
        else
        {
            PlayerPrefsX.SetIntArray(mDataKeys[0], ToIntegerArray(mEquipmentList));
        }

        if (mAcquiredEquipIDs.Count == 0)
        {
            GameDataStore.GetInstance().DeleteKey(mDataKeys[1]);
        }
        else
        {
            PlayerPrefsX.SetIntArray(mDataKeys[1], ToIntegerArrayFromDictionary(mAcquiredEquipIDs));
        }

        // Copies every current new flag into _dataForSync so that a later remove-and-add of the
        // same uid keeps its flag.
        for (int loop = 0; loop < mEquipmentList.Count; loop++)
        {
            if (_dataForSync.ContainsKey(mEquipmentList[loop].GetUid()))
                _dataForSync[mEquipmentList[loop].GetUid()] = mEquipmentList[loop].IsNew();
            else
                _dataForSync.Add(mEquipmentList[loop].GetUid(), mEquipmentList[loop].IsNew());
        }

        GameDataStore.GetInstance().Save();
    }

    /// <summary>
    /// Ordering for List.Sort: entries whose uid is in _blackListUnavailableEquipID go first, then
    /// type id ascending, then GetStatFour, meta id and effective level each descending, with 0
    /// only when all of them match. For example, two unlisted entries of type 2 with stat four 30
    /// and 50 sort the 50 one first.
    /// </summary>
    public static int CompareDefault(EquipmentMetaBase a, EquipmentMetaBase b)
    {
        bool aInBlackList = _blackListUnavailableEquipID.Contains(a.GetUid());
        bool bInBlackList = _blackListUnavailableEquipID.Contains(b.GetUid());

        // Returning 1 when only b is listed places b ahead of a.
        if (!aInBlackList && bInBlackList)
        {
            return 1;
        }
        else if (!bInBlackList && aInBlackList)
        {
            return -1;
        }
        else
        {
            int aType = a.GetTypeId();
            int bType = b.GetTypeId();

            if (aType > bType)
            {
                return 1;
            }
            else if (aType < bType)
            {
                return -1;
            }
            else
            {
                int aStat = a.GetStatFour();
                int bStat = b.GetStatFour();

                if (aStat > bStat)
                {
                    return -1;
                }
                else if (aStat < bStat)
                {
                    return 1;
                }
                else
                {
                    int aMetaId = a.GetMetaId();
                    int bMetaId = b.GetMetaId();

                    if (aMetaId > bMetaId)
                    {
                        return -1;
                    }
                    else if (aMetaId < bMetaId)
                    {
                        return 1;
                    }
                    else
                    {
                        int aLevel = a.GetEffectiveLevel();
                        int bLevel = b.GetEffectiveLevel();

                        if (aLevel > bLevel)
                        {
                            return -1;
                        }
                        else if (aLevel < bLevel)
                        {
                            return 1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Plain ascending uid order; for example, uids 7, 3 and 9 sort to 3, 7, 9.
    /// </summary>
    public static int CompareById(EquipmentMetaBase a, EquipmentMetaBase b)
    {
        int aUid = a.GetUid();
        int bUid = b.GetUid();

        if (aUid > bUid)
        {
            return 1;
        }
        else if (aUid < bUid)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Same tie-breakers as CompareDefault, but GetStatFour descending leads and the uid set is not
    /// read, so it works before ApplySortMode has run.
    /// </summary>
    public static int CompareByStatDesc(EquipmentMetaBase a, EquipmentMetaBase b)
    {
        int aStat = a.GetStatFour();
        int bStat = b.GetStatFour();

        if (aStat > bStat)
        {
            return -1;
        }
        else if (aStat < bStat)
        {
            return 1;
        }
        else
        {
            int aType = a.GetTypeId();
            int bType = b.GetTypeId();

            if (aType > bType)
            {
                return 1;
            }
            else if (aType < bType)
            {
                return -1;
            }
            else
            {
                int aMetaId = a.GetMetaId();
                int bMetaId = b.GetMetaId();

                if (aMetaId > bMetaId)
                {
                    return -1;
                }
                else if (aMetaId < bMetaId)
                {
                    return 1;
                }
                else
                {
                    int aLevel = a.GetEffectiveLevel();
                    int bLevel = b.GetEffectiveLevel();

                    if (aLevel > bLevel)
                    {
                        return -1;
                    }
                    else if (aLevel < bLevel)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Orders by GetPrimaryStat descending, then type id ascending, then meta id and effective
    /// level descending.
    /// </summary>
    public static int CompareByPower(EquipmentMetaBase a, EquipmentMetaBase b)
    {
        int aPower = a.GetPrimaryStat();
        int bPower = b.GetPrimaryStat();

        if (aPower > bPower)
        {
            return -1;
        }
        else if (aPower < bPower)
        {
            return 1;
        }
        else
        {
            int aType = a.GetTypeId();
            int bType = b.GetTypeId();

            if (aType > bType)
            {
                return 1;
            }
            else if (aType < bType)
            {
                return -1;
            }
            else
            {
                int aMetaId = a.GetMetaId();
                int bMetaId = b.GetMetaId();

                if (aMetaId > bMetaId)
                {
                    return -1;
                }
                else if (aMetaId < bMetaId)
                {
                    return 1;
                }
                else
                {
                    int aLevel = a.GetEffectiveLevel();
                    int bLevel = b.GetEffectiveLevel();

                    if (aLevel > bLevel)
                    {
                        return -1;
                    }
                    else if (aLevel < bLevel)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Type id ascending comes first. Only within the weapon kind is meta id compared ascending
    /// before stat four, so weapons group by meta id while other kinds go straight to stat four
    /// descending, then meta id descending, then level descending.
    /// </summary>
    public static int CompareByEquipThenRank(EquipmentMetaBase a, EquipmentMetaBase b)
    {
        int aType = a.GetTypeId();
        int bType = b.GetTypeId();

        if (aType > bType)
        {
            return 1;
        }
        else if (aType < bType)
        {
            return -1;
        }
        else
        {
            if (aType == EquipmentGeneralLogicData.WeaponKindId && bType == EquipmentGeneralLogicData.WeaponKindId)
            {
                int aEquipmentID = a.GetMetaId();
                int bEquipmentID = b.GetMetaId();

                if (aEquipmentID > bEquipmentID)
                {
                    return 1;
                }
                else if (aEquipmentID < bEquipmentID)
                {
                    return -1;
                }
            }

            int aStat = a.GetStatFour();
            int bStat = b.GetStatFour();

            if (aStat > bStat)
            {
                return -1;
            }
            else if (aStat < bStat)
            {
                return 1;
            }
            else
            {
                // For weapons the meta ids are already equal here, so this step only separates
                // non-weapon entries.
                int aMetaId = a.GetMetaId();
                int bMetaId = b.GetMetaId();

                if (aMetaId > bMetaId)
                {
                    return -1;
                }
                else if (aMetaId < bMetaId)
                {
                    return 1;
                }
                else
                {
                    int aLevel = a.GetEffectiveLevel();
                    int bLevel = b.GetEffectiveLevel();

                    if (aLevel > bLevel)
                    {
                        return -1;
                    }
                    else if (aLevel < bLevel)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Protected entries sort ahead of unprotected ones; ties fall through to CompareDefault, so
    /// this comparer also needs the uid set to be filled.
    /// </summary>
    public static int CompareLockedFirst(EquipmentMetaBase a, EquipmentMetaBase b)
    {
        if (!a.IsProtected() && b.IsProtected())
        {
            return 1;
        }
        else if (a.IsProtected() && !b.IsProtected())
        {
            return -1;
        }
        else
        {
            return CompareDefault(a, b);
        }
    }

    public static int CompareByCountThenDefault(EquipmentMetaBase a, EquipmentMetaBase b)
    {
        // This is b's star minus a's, so higher stars come first: stars 5 and 3 give -2 and a
        // sorts ahead, while equal stars defer to CompareByEquipThenRank.
        int e = -(a.GetStar() - b.GetStar());
        return e == 0 ? CompareByEquipThenRank(a, b) : e;
    }

    /// <summary>
    /// Sorts at once, so setting the mode reorders the shared list in place.
    /// </summary>
    public static void SetSortMode(int order)
    {
        SortMode = order;
        ApplySortMode();
    }

    /// <summary>
    /// Each SortMode value is routed to one comparer; the slot constants serve only as mode keys
    /// here.
    /// </summary>
    public static void ApplySortMode()
    {
        System.Comparison<EquipmentMetaBase> comparison = null;

        if (SortMode == EquipmentGeneralLogicData.EquipSlotHead)
            comparison = (EquipmentMetaBase a, EquipmentMetaBase b) => { return CompareDefault(a, b); };
        else if (SortMode == EquipmentGeneralLogicData.EquipSlotBody)
            comparison = (EquipmentMetaBase a, EquipmentMetaBase b) => { return CompareById(a, b); };
        else if (SortMode == EquipmentGeneralLogicData.EquipSlotArm)
            comparison = (EquipmentMetaBase a, EquipmentMetaBase b) => { return CompareByStatDesc(a, b); };
        else if (SortMode == EquipmentGeneralLogicData.EquipSlotLeg)
            comparison = (EquipmentMetaBase a, EquipmentMetaBase b) => { return CompareByPower(a, b); };
        else if (SortMode == EquipmentGeneralLogicData.EquipSlotAccessory)
            comparison = (EquipmentMetaBase a, EquipmentMetaBase b) => { return CompareByEquipThenRank(a, b); };
        else if (SortMode == EquipmentGeneralLogicData.EquipSlotWeapon)
            comparison = (EquipmentMetaBase a, EquipmentMetaBase b) => { return CompareLockedFirst(a, b); };
        else if (SortMode == EquipmentGeneralLogicData.EquipSlotCore)
            comparison = (EquipmentMetaBase a, EquipmentMetaBase b) => { return CompareByCountThenDefault(a, b); };
        else
            comparison = (EquipmentMetaBase a, EquipmentMetaBase b) => { return CompareDefault(a, b); };

        // Refreshed before sorting because CompareDefault, also reached through
        // CompareLockedFirst, reads it during every comparison.
        _blackListUnavailableEquipID = PlayerGeneralLogicV2.GetOwnedEquipmentUids();
        // List.Sort is not stable, so entries that a comparer treats as equal may end up in either
        // order.
        mEquipmentList.Sort(comparison);
    }

    public static List<EquipmentMetaBase> GetEquipments()
    {
        return mEquipmentList;
    }

    /// <summary>
    /// Returns a new list, in the shared list's current order, holding only entries whose type is
    /// one of mFilterKindIds.
    /// </summary>
    public static List<EquipmentMetaBase> GetFilteredEquipments()
    {
        List<EquipmentMetaBase> result = new List<EquipmentMetaBase>();

        for (int outerLoop = 0; outerLoop < mEquipmentList.Count; outerLoop++)
        {
            for (int innerLoop = 0; innerLoop < mFilterKindIds.Length; innerLoop++)
            {
                if (mEquipmentList[outerLoop].GetTypeId() == mFilterKindIds[innerLoop])
                {
                    result.Add(mEquipmentList[outerLoop]);
                    // Stops at the first matching kind, so an entry is added at most once.
                    break;
                }
            }
        }

        return result;
    }

    public static void SetCapacity(int threShold)
    {
        mThresHold.value = threShold;
    }

    /// <summary>
    /// Replaces any existing entry with the same uid and appends the new one at the end, without
    /// re-sorting or saving.
    /// </summary>
    public static void AddEquipment(EquipmentMetaBase equipMeta)
    {
        RemoveEquipmentById(equipMeta.GetUid());

        // Before pack data is marked synced, every added entry starts not-new; afterwards a uid
        // seen before keeps its recorded flag and an unseen uid is flagged new.
        if (IsPackDataSynced())
        {
            if (_dataForSync.ContainsKey(equipMeta.GetUid()))
                equipMeta.SetNew(_dataForSync[equipMeta.GetUid()]);
            else
                equipMeta.SetNew(true);
        }
        else
        {
            equipMeta.SetNew(false);
        }

        mEquipmentList.Add(equipMeta);
        // Records the meta id as acquired; adding an id already held changes nothing.
        bool success = mAcquiredEquipIDs.Add(equipMeta.GetMetaId());
    }

    public static int GetCapacity()
    {
        return mThresHold.value;
    }

    public static int GetEquipmentCount()
    {
        return GetEquipments().Count;
    }

    /// <summary>
    /// Counts only the kinds in mFilterKindIds, which is the count ShowBoxFullDialog checks against
    /// capacity.
    /// </summary>
    public static int GetFilteredCount()
    {
        return GetFilteredEquipments().Count;
    }

    /// <summary>
    /// Empties only the list; the acquired ids and _dataForSync keep their contents, and nothing is
    /// saved.
    /// </summary>
    public static void ClearEquipments()
    {
        mEquipmentList.Clear();
    }

    /// <summary>
    /// Removes only the first entry with that uid; a uid that is not present leaves the list
    /// unchanged.
    /// </summary>
    public static void RemoveEquipmentById(int equipID)
    {
        EquipmentMetaBase equipMeta = FindById(equipID);

        if (equipMeta != null)
        {
            bool succeed = mEquipmentList.Remove(equipMeta);
        }
    }

    /// <summary>
    /// Linear scan that returns the first entry with the uid, or null.
    /// </summary>
    public static EquipmentMetaBase FindById(int equipID)
    {
        for (int index = 0; index < mEquipmentList.Count; index++)
        {
            if (mEquipmentList[index].GetUid() == equipID)
            {
                return mEquipmentList[index];
            }
        }
        return null;
    }

    /// <summary>
    /// Linear scan that returns the first entry whose meta id equals metaID, or null.
    /// </summary>
    public static EquipmentMetaBase FindByEquipLevel(int metaID)
    {
        for (int index = 0; index < mEquipmentList.Count; index++)
        {
            if (mEquipmentList[index].GetMetaId() == metaID)
            {
                return mEquipmentList[index];
            }
        }
        return null;
    }

    /// <summary>
    /// Looks for an entry of the given meta id that is not already a material for
    /// uniquedEquipmentIDInRole in MonoEquipmentEvoUpPageManager and is not in use. The first
    /// unprotected match is returned at once; otherwise the first protected match found is
    /// returned, and null when none qualify.
    /// </summary>
    public static EquipmentMetaBase FindFreeByLevel(int metaID, int uniquedEquipmentIDInRole)
    {
        List<EquipmentMetaBase> equipedUpperQuality = new List<EquipmentMetaBase>();

        for (int loop = 0; loop < mEquipmentList.Count; loop++)
        {
            if (mEquipmentList[loop].GetMetaId() == metaID)
            {
                if (!MonoEquipmentEvoUpPageManager.IsExistMaterial(mEquipmentList[loop].GetUid(), uniquedEquipmentIDInRole))
                {
                    if (!PlayerGeneralLogicV2.IsEquipmentInUse(mEquipmentList[loop].GetUid()))
                    {
                        if (!mEquipmentList[loop].IsProtected())
                        {
                            return mEquipmentList[loop];
                        }
                        else
                        {
                            equipedUpperQuality.Add(mEquipmentList[loop]);
                        }
                    }
                }
            }
        }
        
        return equipedUpperQuality.Count > 0 ? equipedUpperQuality[0] : null;
    }

    /// <summary>
    /// Sums GetPrimaryStat of the equipment in each slot 1..EquipmentSlotCount; index 0 is never
    /// written and stays 0. Uids of 0 or below, and uids not in the list, add nothing. For example,
    /// a slot holding uids 4 and 0, where uid 4 has primary stat 120, totals 120.
    /// </summary>
    public static int[] GetPowerTotalsByType()
    {
        int[] result = new int[PlayerGeneralLogicV2.EquipmentSlotCount + 1];

        for (int outerLoop = 1; outerLoop <= PlayerGeneralLogicV2.EquipmentSlotCount; outerLoop++)
        {
            int[] equipUniqueID = PlayerGeneralLogicV2.GetEquipmentUidsAt(outerLoop);
            int value = 0;

            for (int eachEquipIndex = 0; eachEquipIndex < equipUniqueID.Length; eachEquipIndex++)
            {
                if (equipUniqueID[eachEquipIndex] > 0)
                {
                    EquipmentMetaBase metaBase = FindById(equipUniqueID[eachEquipIndex]);

                    if (metaBase != null)
                    {
                        value += metaBase.GetPrimaryStat();
                    }
                }
            }

            result[outerLoop] = value;
        }

        return result;
    }

    /// <summary>
    /// Returns true as soon as one max-level entry has an attachment recipe that passes the coin
    /// check and whose required meta ids can all be covered by free entries. The entry must also be
    /// unequipped, or swapping in the result must keep every slot holding it within the role combat
    /// power.
    /// </summary>
    public static bool HasCraftableRecipe()
    {
        // These three are built lazily on first need and reused for every later entry and recipe.
        HashSet<int> equippedInAnyRole = null;
        Dictionary<int, int> eachDicID2Num = null;
        int[] mainAttrSumWithEnhanceLevel = null;

        for (int eachEMB = 0; eachEMB < mEquipmentList.Count; eachEMB++)
        {
            if (mEquipmentList[eachEMB].IsMaxLevel())
            {
                for (int SingleComposeIndex = 0; SingleComposeIndex < mEquipmentList[eachEMB].GetAttachmentIds().Count; SingleComposeIndex++)
                {
                    // The value at this index of GetAttachmentSlots is compared with GetSoftCoins;
                    // recipes whose value is larger are skipped.
                    if (mEquipmentList[eachEMB].GetAttachmentSlots()[SingleComposeIndex] <= PlayerGeneralLogicV2.GetSoftCoins())
                    {
                        List<int> singleCompose = mEquipmentList[eachEMB].GetAttachmentGroups()[SingleComposeIndex];

                        if (eachDicID2Num == null)
                        {
                            equippedInAnyRole = PlayerGeneralLogicV2.GetOwnedEquipmentUids();
                            eachDicID2Num = new Dictionary<int, int>();
                            for (int outLoop = 0; outLoop < mEquipmentList.Count; outLoop++)
                            {
                                if (!equippedInAnyRole.Contains(mEquipmentList[outLoop].GetUid()))
                                {
                                    if (!mEquipmentList[outLoop].IsProtected())
                                    {
                                        int compMedID = mEquipmentList[outLoop].GetMetaId();
                                        
                                        if (!eachDicID2Num.ContainsKey(compMedID))
                                        {
                                            eachDicID2Num[compMedID] = 1;
                                        }
                                        else
                                        {
                                            eachDicID2Num[compMedID] = eachDicID2Num[compMedID] + 1;
                                        }
                                    }
                                }
                            }
                        }

                        int singleComposeIndex;
                        // Consumes one count per required meta id; a missing or used-up id breaks
                        // out early and leaves singleComposeIndex at the failing position.
                        for (singleComposeIndex = 0; singleComposeIndex < singleCompose.Count; singleComposeIndex++)
                        {
                            if (eachDicID2Num.ContainsKey(singleCompose[singleComposeIndex]))
                            {
                                if (eachDicID2Num[singleCompose[singleComposeIndex]] > 0)
                                {
                                    eachDicID2Num[singleCompose[singleComposeIndex]] = eachDicID2Num[singleCompose[singleComposeIndex]] - 1;
                                    continue;
                                }
                            }

                            break;
                        }

                        // Reaching the end means every requirement was met; for example,
                        // requirements [7, 7, 9] with counts {7: 2, 9: 1} pass and leave all three
                        // counts at 0 until they are restored below.
                        if (singleComposeIndex == singleCompose.Count)
                        {
                            if (!equippedInAnyRole.Contains(mEquipmentList[eachEMB].GetUid()))
                            {
                                return true;
                            }
                            else
                            {
                                int currentPL = PlayerGeneralLogicV2.GetRoleCombatPower();
                                // A temporary entry for the attachment id at this index, used only
                                // to read its primary stat.
                                EquipmentMetaBase candidate = new EquipmentMetaBase(mEquipmentList[eachEMB].GetAttachmentIds()[SingleComposeIndex], 1);
                                bool skip = false;

                                if (mainAttrSumWithEnhanceLevel == null)
                                {
                                    mainAttrSumWithEnhanceLevel = GetPowerTotalsByType();
                                }

                                // The slot indices returned here index
                                // mainAttrSumWithEnhanceLevel, so they must lie in
                                // 1..EquipmentSlotCount.
                                List<int> rolesHoldByEMB = PlayerGeneralLogicV2.FindEquipmentSlots(mEquipmentList[eachEMB].GetUid());

                                if (rolesHoldByEMB != null)
                                {
                                    foreach(int ID in rolesHoldByEMB)
                                    {
                                        // Projected slot total is the current total minus this
                                        // entry's primary stat plus the candidate's; for example,
                                        // 300 - 80 + 120 = 340 exceeds a combat power of 320, so
                                        // this recipe is skipped.
                                        if (mainAttrSumWithEnhanceLevel[ID] - mEquipmentList[eachEMB].GetPrimaryStat() + candidate.GetPrimaryStat() > currentPL)
                                        {
                                            skip = true;
                                            break;
                                        }
                                    }
                                }

                                // A null slot list leaves skip false, which counts as craftable.
                                if (skip == false)
                                {
                                    return true;
                                }
                            }
                        }

                        // Gives back exactly the counts taken above, so the next recipe or entry
                        // sees the original free counts; for example, failing on the second 7 of
                        // [7, 7, 9] with one 7 free restores only the first.
                        for (int id = 0; id < singleComposeIndex; id++)
                        {
                            eachDicID2Num[singleCompose[id]] = eachDicID2Num[singleCompose[id]] + 1;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Opens the box-full dialog when the filtered count has reached capacity, unless a tagged
    /// dialog is already active.
    /// </summary>
    public static void ShowBoxFullDialog()
    {
        int acquiredEquip = GetFilteredCount();
        int limit = GetCapacity();

        if (acquiredEquip >= limit)
        {
            if (GameObject.FindWithTag("EquipmentBoxFullDialog") != null)
            {
                if (GameObject.FindWithTag("EquipmentBoxFullDialog").GetComponent<MonoEquipmentBoxFullDialog>().IsActive())
                {
                    return;
                }
            }

            // Loads and instantiates the prefab each time this point is reached, then replaces the
            // name Unity gives the clone.
            Object equipFullObject = Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/EquipmentBoxFullDialog"));
            equipFullObject.name = "EquipmentBoxFullDialog";
        }
    }

    /// <summary>
    /// With the same uid, merging is refused only for costumes, or for weapons while at most one
    /// weapon is equipped. With different uids, it is refused when the suit total score minus the
    /// old primary stat plus the new one exceeds the role combat power; for example, 500 - 80 + 120
    /// = 540 against a limit of 520 is refused.
    /// </summary>
    public static bool CanMergeInto(EquipmentMetaBase newEquipment, EquipmentMetaBase oriEquipment)
    {
        if (oriEquipment.GetUid() == newEquipment.GetUid())
        {
            if (oriEquipment.GetTypeId() == EquipmentGeneralLogicData.CostumeKindId || (oriEquipment.GetTypeId() == EquipmentGeneralLogicData.WeaponKindId && PlayerGeneralLogicV2.CountEquippedWeapons() <= 1))
            {
                return false;
            }
        }
        else
        {
            int currentPackLevel = PlayerGeneralLogicV2.GetSuitTotalScore();
            int packLevelLimit = PlayerGeneralLogicV2.GetRoleCombatPower();
            int mainAttrOfOneInBase = oriEquipment.GetPrimaryStat();
            int mainAttrNewInBase = newEquipment.GetPrimaryStat();

            if (currentPackLevel - mainAttrOfOneInBase + mainAttrNewInBase > packLevelLimit)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// True when the entry has at least one attachment id.
    /// </summary>
    public static bool HasSubItems(EquipmentMetaBase equipment)
    {
        if (equipment.GetAttachmentIds().Count == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Merges the array into mAcquiredEquipIDs without clearing it first; repeated ids are ignored.
    /// </summary>
    static void FromIntegerArrayToDictionary(int[] acquired)
    { 
        for (int loop = 0; loop < acquired.Length; loop++)
        {
            bool success = mAcquiredEquipIDs.Add(acquired[loop]);
        }
    }

    /// <summary>
    /// Copies mAcquiredEquipIDs, in set enumeration order, into an array of exactly its size.
    /// </summary>
    static int[] ToIntegerArrayFromDictionary(HashSet<int> acquired)
    {
        int[] result = new int[mAcquiredEquipIDs.Count];
        mAcquiredEquipIDs.CopyTo(result);
        return result;
    }

    /// <summary>
    /// Merges instead of replacing, then saves the whole state, list included.
    /// </summary>
    public static void SetAcquiredIds(int[] acquired)
    {
        FromIntegerArrayToDictionary(acquired);
        SaveStoredState();
    }

    public static HashSet<int> GetAcquiredIds()
    {
        return mAcquiredEquipIDs;
    }

    /// <summary>
    /// Counts entries flagged new among the filtered kinds only, skipping null slots.
    /// </summary>
    public static int CountFlagged()
    {
        List<EquipmentMetaBase> EMBListAfterCleanUnenhance = GetFilteredEquipments();
        int num = 0;

        for (int loop = 0; loop < EMBListAfterCleanUnenhance.Count; loop++)
        {
            if (EMBListAfterCleanUnenhance[loop] != null)
            {
                if (EMBListAfterCleanUnenhance[loop].IsNew())
                {
                    num++;
                }
            }
        }
        return num;
    }

    /// <summary>
    /// Clears the flag on every entry with that uid, then saves, which also stores false for the
    /// uid in _dataForSync.
    /// </summary>
    public static void UnmarkEquipment(EquipmentMetaBase newEquipment)
    {
        for (int loop = 0; loop < mEquipmentList.Count; loop++)
        {
            if (mEquipmentList[loop].GetUid() == newEquipment.GetUid())
            {
                mEquipmentList[loop].SetNew(false);
            }
        }

        SaveStoredState();
    }

    /// <summary>
    /// Reads uid/flag pairs: each pair's first value becomes the third constructor argument of a
    /// new entry, and the second value is not read. An odd trailing value is dropped; for example,
    /// 5 values yield 2 entries.
    /// </summary>
    static List<EquipmentMetaBase> FromIntegerArray(int[] input)
    {
        List<EquipmentMetaBase> result = new List<EquipmentMetaBase>();

        for (int loop = 0; loop < (input.Length / 2); loop++)
        {
            EquipmentMetaBase emb = new EquipmentMetaBase(0, 0, input[loop * 2 + 0], 0, 0, 0, 0, 0, null, null);
            emb.SetNew(false);
            result.Add(emb);
        }

        return result;
    }

    /// <summary>
    /// Writes each entry as a uid/flag pair, with flag 1 for new and 0 otherwise; for example, uid
    /// 12 new and uid 15 not new give [12, 1, 15, 0].
    /// </summary>
    static int[] ToIntegerArray(List<EquipmentMetaBase> input)
    {
        List<EquipmentMetaBase> updated = new List<EquipmentMetaBase>();

        for (int loop = 0; loop < input.Count; loop++)
        {
            updated.Add(input[loop]);
        }

        int[] result = new int[updated.Count * 2];

        for (int loop = 0; loop < updated.Count; loop++)
        {
            result[loop * 2 + 0] = updated[loop].GetUid();
            result[loop * 2 + 1] = updated[loop].IsNew() ? 1 : 0;
        }

        return result;
    }

    /// <summary>
    /// Returns the uid of the entry of that type with the lowest primary stat. The strict less-than
    /// keeps the earliest entry on ties, and 0 is returned when no entry has the type.
    /// </summary>
    public static int FindWeakestIdByType(int equipType)
    {
        int metaLevel = 999999;
        int equipID = 0;

        for (int loop = 0; loop < mEquipmentList.Count; loop++)
        {
            if (mEquipmentList[loop].GetTypeId() == equipType)
            {
                if (mEquipmentList[loop].GetPrimaryStat() < metaLevel)
                {
                    metaLevel = mEquipmentList[loop].GetPrimaryStat();
                    equipID = mEquipmentList[loop].GetUid();
                }
            }
        }

        return equipID;
    }

    public static void SetPackKeys(List<string> order)
    {
        _currentEquipmentsOrderBySorting = order;
    }

    /// <summary>
    /// When no order has been set, each call returns a fresh empty list, which is not stored.
    /// </summary>
    public static List<string> GetPackKeys()
    {
        if (_currentEquipmentsOrderBySorting == null)
        {
            return new List<string>();
        }
        else
        {
            return _currentEquipmentsOrderBySorting;
        }
    }

    /// <summary>
    /// Only the key's presence matters; its stored value is not read.
    /// </summary>
    public static bool IsPackDataSynced()
    {
        return GameDataStore.GetInstance().HasKey(mDataKeys[2]);
    }

    public static void MarkPackDataSynced()
    {
        GameDataStore.GetInstance().SetInt(mDataKeys[2], 1);
    }

    public static bool IsAllSuitsSynced()
    {
        return GameDataStore.GetInstance().HasKey("Have_Synced_All_Suits");
    }

    /// <summary>
    /// Sets the marker key and always returns false.
    /// </summary>
    public static bool MarkAllSuitsSynced()
    {
        GameDataStore.GetInstance().SetInt("Have_Synced_All_Suits", 1);
        return false;
    }

    /// <summary>
    /// Strips the thousands band from a raw id. Below 1000 the value is unchanged; 1000 to 3999
    /// lose their band base; 4000 to 4999 lose 4000 but are raised to at least
    /// RoleGeneralLogicData.RoleKindOne; above 10000 they lose 10000. Values 5000 through 10000 and
    /// negatives give 0, since id stays 0 or Max with 0 wins. For example, 1005 gives 5 and 10003
    /// gives 3.
    /// </summary>
    public static int NormalizeRoleId(int rawid)
    {
        int id = 0;
        int idb = 0;

        if (rawid < 1000)
        {
            id = rawid;
        }
        else if(rawid < 2000)
        {
            id = rawid - 1000;
        }
        else if (rawid < 3000)
        {
            id = rawid - 2000;
        }
        else if (rawid < 4000)
        {
            id = rawid - 3000;
        }
        else if (rawid < 5000)
        {
            id = rawid - 4000;
            idb = RoleGeneralLogicData.RoleKindOne;
        }
        else if (rawid > 10000)
        {
            id = rawid - 10000;
        }

        return Mathf.Max(id, idb);
    }
    /// <summary>
    /// Applies NormalizeRoleId to each element, writing into a new array of the same length.
    /// </summary>
    public static int[] NormalizeRoleIds(int[] input)
    {
        int[] output = new int[input.Length];

        for (int i = 0; i < input.Length; i++)
            output[i] = EquipmentGeneralLogic.NormalizeRoleId(input[i]);

        return output;
    }

    /// <summary>
    /// Keeps ids 4001 through 4000 + RoleCount; anything else becomes 4001.
    /// </summary>
    public static int ClampRoleId(int partIdx)
    {
        if (partIdx > 4000 && partIdx <= 4000 + RoleGeneralLogicData.RoleCount)
            return partIdx;

        return 4001;
    }
    /// <summary>
    /// Keeps ids 1001 through 1000 + CostumeCount; anything else becomes 1001.
    /// </summary>
    public static int ClampCostumeId(int partIdx)
    {
        if (partIdx > 1000 && partIdx <= 1000 + CostumeGeneralLogicV2.CostumeCount)
            return partIdx;

        return 1001;
    }
    /// <summary>
    /// 0 maps to NormalizeRoleId(0), which is 0; 1 through WeaponCount are kept; negatives and
    /// larger values map to NormalizeRoleId(1), which is 1.
    /// </summary>
    public static int ClampWeaponId(int partIdx)
    {
        if (partIdx == 0)
            return NormalizeRoleId(0);

        if (partIdx >= 0 && partIdx <= WeaponGeneralLogicV2.WeaponCount)
            return partIdx;

        return NormalizeRoleId(1);
    }
    /// <summary>
    /// 0 maps to 0; 2001 through 2000 + PossiveCount are kept; any other value becomes 2001.
    /// </summary>
    public static int ClampPossiveId(int partIdx)
    {
        if (partIdx == 0)
            return NormalizeRoleId(0);

        if (partIdx > 2000 && partIdx <= 2000 + PossiveGeneralLogicV2.PossiveCount)
            return partIdx;

        return 2001;
    }

    /// <summary>
    /// Routes by category: 0 goes to ClampCostumeId, 1 to 3 to ClampWeaponId, 4 to 6 to
    /// ClampPossiveId and 7 to ClampRoleId; any other category returns 0.
    /// </summary>
    public static int NormalizeByCategory(int partIdx, int catType)
    {
        int id = 0;
        int idb = catType;
        switch (idb)
        {
            case 0:
                id = EquipmentGeneralLogic.ClampCostumeId(partIdx);
                break;
            case 1:
            case 2:
            case 3:
                id = EquipmentGeneralLogic.ClampWeaponId(partIdx);
                break;
            case 4:
            case 5:
            case 6:
                id = EquipmentGeneralLogic.ClampPossiveId(partIdx);
                break;
            case 7:
                id = EquipmentGeneralLogic.ClampRoleId(partIdx);
                break;
        }

        return id;
    }
}
