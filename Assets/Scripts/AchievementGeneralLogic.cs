/*
 * Builds a static list of achievement items from AchievementGeneralLogicData, applies batches of
 * status and progress updates to it, and keeps a separate dictionary of per-type action counters.
 * BuildAchievementList must run before ApplyUpdates, FindItem or CountCompleted, which use
 * achievementList without a null check. The isInitialized flag is cleared by each build and set at
 * the end of the first ApplyUpdates call, so the first batch after a build raises no popup or
 * sound. ResetCounters must run before SetCounter or AddToCounter, which use actionCountDict
 * without a null check.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using MiniJSON;
using UnityEngine;

[System.Serializable]
public class AchievementGeneralLogic {

    /// <summary>
    /// Holds the items in SortOrders rank order; null until BuildAchievementList runs.
    /// </summary>
    [NonSerialized ()]
    static List<AchievementItem> achievementList;
    /// <summary>
    /// Maps a counter type to its SafeInt; null until ResetCounters runs.
    /// </summary>
    [NonSerialized ()]
    static Dictionary<int, SafeInt> actionCountDict;
    [NonSerialized ()]
    static bool isInitialized;

    /// <summary>
    /// Data arrays are read at indices 1 to AchievementCount. For each rank i it takes the first j
    /// with SortOrders[j] == i. Example: SortOrders[1] = 2 and SortOrders[2] = 1 add the item at
    /// index 2 first, then the one at index 1. A rank with no match adds nothing, and a repeated
    /// rank adds only its first index.
    /// </summary>
    public static void BuildAchievementList () {
        AchievementGeneralLogicData.LoadAchievements ();
        achievementList = new List<AchievementItem> ();

        SuperDebug.Log (11, "order list:" + Json.Serialize (AchievementGeneralLogicData.SortOrders));

        for ( int i = 1 ; i <= AchievementGeneralLogicData.AchievementCount ; i++ )
            for ( int j = 1 ; j <= AchievementGeneralLogicData.AchievementCount ; j++ )
                if ( AchievementGeneralLogicData.SortOrders[j] == i ) {
                    achievementList.Add ( new AchievementItem (AchievementGeneralLogicData.AchievementIds[j], 0, AchievementGeneralLogicData.Categories[j], AchievementGeneralLogicData.LoadedCount, AchievementGeneralLogicData.Thresholds[j], AchievementGeneralLogicData.Goals[j], AchievementGeneralLogicData.RewardCoins[j], AchievementGeneralLogicData.TitleTextIds[j], AchievementGeneralLogicData.IconIndices[j], AchievementGeneralLogicData.SortOrders[j] ) );
                    break;
                }

        // Clearing the flag makes the next ApplyUpdates batch count as the first one, so reloaded
        // statuses are not treated as fresh transitions.
        isInitialized = false;
    }

    /// <summary>
    /// idList, statusNo and actionCount are parallel arrays read at the same index, so the last two
    /// must be at least as long as idList. Each id is matched by linear search, and ids with no
    /// item are skipped.
    /// </summary>
    public static void ApplyUpdates (short[] idList, byte[] statusNo, int[] actionCount) {
        for ( int i = 0 ; i < idList.Length ; i++ )
            for ( int j = 0 ; j < achievementList.Count ; j++ )
                if ( achievementList[j].GetId () == idList[i] ) {
                    // The old status is read before it is overwritten so the transition can be
                    // checked below.
                    int prevStatusNo = achievementList[j].GetStatus ();

                    achievementList[j].SetStatus ( statusNo[i] );
                    achievementList[j].SetProgress ( actionCount[i] );

                    // Transitions only trigger feedback after the first batch. One status change
                    // shows the popup. The other plays a sound, and only while an award request
                    // is pending.
                    if ( isInitialized )
                        if ( prevStatusNo == AchievementGeneralLogicData.LoadedCount && statusNo[i] == AchievementGeneralLogicData.AchievementId1 )
                            ShowPopup ( achievementList[j] );
                        else if ( prevStatusNo == AchievementGeneralLogicData.AchievementId1 && statusNo[i] == AchievementGeneralLogicData.AchievementId2 )
                            if ( RequestStatusManager.IsPending ( RequestStatusManager.AwardRequest ) ) {
                                // The request is reset to idle so the same award cannot trigger
                                // the sound twice.
                                RequestStatusManager.SetIdle ( RequestStatusManager.AwardRequest );

                                if ( GameObject.FindWithTag ( "MainMenuTab" ) )
                                    GameObject.FindWithTag ( "MainMenuTab" ).GetComponent<MonoMainMenuTab> ().GetUIAudioManager ().PlaySound ( AudioData.SoundIndex2 );
                            }

                    // Only the first item with a matching id is updated.
                    break;
                }

        // The page is refreshed once per batch, and only if an object with that tag exists.
        if ( GameObject.FindWithTag ( "AchievementBoxPageManager" ) )
            GameObject.FindWithTag ( "AchievementBoxPageManager" ).GetComponent<MonoAchievementBoxPageManager> ().Refresh ();
        // This is set even after an empty batch.
        if ( isInitialized == false )
            isInitialized = true;
    }

    /// <summary>
    /// Returns the shared list itself, so changes made by callers alter the stored state. Returns
    /// null before a build.
    /// </summary>
    public static List<AchievementItem> GetAchievementItems () {
        return achievementList;
    }

    public static List<AchievementItem> GetSortedItems () {
        if ( achievementList == null )
            return new List<AchievementItem> ();

        // Sorting a copy keeps the shared list in rank order for FindItem and ApplyUpdates.
        List<AchievementItem> sortedAchievementList = new List<AchievementItem> ( achievementList );

        sortedAchievementList.Sort ( delegate ( AchievementItem item1, AchievementItem item2 ){ return SortSortedAchievementList ( item1, item2 ); } );

        return sortedAchievementList;
    }

    /// <summary>
    /// Orders items by status group and breaks ties by order id. Example: two group-2 items with
    /// order ids 3 and 5 give 3 - 5 = -2, so the first item sorts earlier. Any group-1 item comes
    /// before every group-2 item.
    /// </summary>
    static int SortSortedAchievementList ( AchievementItem item1, AchievementItem item2 ) {
        int status1 = SortSortedAchievementListStatus ( item1 );
        int status2 = SortSortedAchievementListStatus ( item2 );

        int groupDifference = status1 - status2;

        return ( groupDifference == 0 ) ? ( item1.GetOrderId () - item2.GetOrderId () ) : groupDifference;
    }

    /// <summary>
    /// Status AchievementId1 maps to group 1, and LoadedCount or AchievementId2 maps to group 2.
    /// Any other status throws, which aborts the whole sort in GetSortedItems.
    /// </summary>
    static int SortSortedAchievementListStatus ( AchievementItem item ) {
        int status = 0;

        int itemStatusNo = item.GetStatus ();

        if ( itemStatusNo == AchievementGeneralLogicData.AchievementId1 )
            status = 1;
        else if ( itemStatusNo == AchievementGeneralLogicData.LoadedCount || itemStatusNo == AchievementGeneralLogicData.AchievementId2 )
            status = 2;
        else
            throw new Exception ( MoleExceptions.INVALID_STATE_EXCEPTION );

        return status;
    }

    /// <summary>
    /// Returns null when no item has the id.
    /// </summary>
    public static AchievementItem FindItem ( int id ) {
        for ( int i = 0 ; i < achievementList.Count ; i++ )
            if ( achievementList[i].GetId () == id )
                return achievementList[i];

        return null;
    }

    /// <summary>
    /// Counts items whose status is AchievementId1. This is the status that triggers the popup in
    /// ApplyUpdates and sorts first in GetSortedItems.
    /// </summary>
    public static int CountCompleted () {
        int achievementFinCount = 0;

        for ( int i = 0 ; i < achievementList.Count ; i++ )
            if ( achievementList[i].GetStatus () == AchievementGeneralLogicData.AchievementId1 )
                achievementFinCount++;

        return achievementFinCount;
    }

    public static void ShowPopup ( AchievementItem activatedAchievementItem ) {
        MonoAchievementPop.Add ( activatedAchievementItem );
    }

    public static void ResetCounters () {
        actionCountDict = new Dictionary<int, SafeInt> ();
    }

    /// <summary>
    /// Arguments are (value, type). A missing type is first created with SafeInt(0, 0f). The read
    /// on the next lines is discarded, so the stored value becomes value. Example: SetCounter(5, 2)
    /// leaves counter 2 at 5.
    /// </summary>
    public static void SetCounter ( int value, int type ) {
        if ( actionCountDict.ContainsKey ( type ) == false )
            actionCountDict.Add ( type, new SafeInt ( 0, 0f ) );

        int actionCount;

        actionCount = actionCountDict[type].value;
        actionCount = value;
        actionCountDict[type].value = actionCount;

        SuperDebug.Log ( 11, actionCount + " " + AchievementGeneralLogicData.GetAchievementName ( type ) );
    }

    /// <summary>
    /// Example: counter 2 holds 5, and AddToCounter(3, 2) stores 8. The addition is unchecked, so
    /// it wraps past int.MaxValue.
    /// </summary>
    public static void AddToCounter ( int value, int type ) {
        if ( actionCountDict.ContainsKey ( type ) == false )
            actionCountDict.Add ( type, new SafeInt ( 0, 0f ) );

        int actionCount;

        actionCount = actionCountDict[type].value;
        actionCount += value;
        actionCountDict[type].value = actionCount;

        SuperDebug.Log ( 11, actionCount + " " + AchievementGeneralLogicData.GetAchievementName ( type ) );
    }

    /// <summary>
    /// Returns the shared dictionary, or null before ResetCounters.
    /// </summary>
    public static Dictionary<int, SafeInt> GetCounters () {
        return actionCountDict;
    }

}
