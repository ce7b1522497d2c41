/*
 * Builds and runs a scrolling, two-column page of friend and community-member frames whose
 * contents, tap behaviour and back navigation depend on one of seven scenario codes. Awake creates
 * the scroller and back button for the screen's aspect category; Init stores the scenario, fills
 * the page through one scenario-specific builder, then restores that scenario's last scroll
 * offset. Every builder routes new frames through AddFriendFrame or AddMemberFrame, which share
 * one running count to place frames on a grid. Update forwards input to the buttons and, when
 * nothing overlays the page, to the scroller and frames. Scroll offsets and a cache of viewed
 * members are static, so they outlast a page instance, which Destroy tears down before a follow-up
 * dialog or page is opened.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CompilerGenerated;

#pragma warning disable 219

[Serializable]
public class MonoFriendBoxPageManager : MonoBehaviour
{
    /// <summary>
    /// Ids of localized strings: FRIEND_TEXT_ID heads the friend-count line in the direct view, and
    /// the four SORT_ ids label the sort panel's four choices in SortCallBack.
    /// </summary>
    public static int FRIEND_TEXT_ID = 10084;
    public static int SORT_DEFAULT_TEXT_ID = 10147;
    public static int SORT_TIME_TEXT_ID = 10148;
    public static int SORT_POWER_TEXT_ID = 10033;
    public static int SORT_LEVEL_TEXT_ID = 10777;

    /// <summary>
    /// Scenario codes passed to Init and kept in _scanior; Init, FriendFrameButtonCallBack,
    /// BackCallBack, saveCurScrollPos and loadCurScrollPos each branch on them, and any other value
    /// makes those methods throw.
    /// </summary>
    public static int DIRECTLY_VIEW_BOX = 1;       //the box directly 
    public static int SEND_MSG_BOX = 2;            //the box sending messages
    public static int CHOOSE_FIGHT_FRIEND_BOX = 3; //the box choosing the fight friend from the FriendBox
    public static int PVP_FRIEND_VIEW_BOX = 4;     //the box viewing the fight friend from the FriendBox
    public static int PVP_COMMUNITY_VIEW_BOX = 5;  //the box viewing the fight friend from the CommunityBox
    public static int CHOOSE_FIGHT_COMMUNITY_BOX = 6; //the box choosing the fight friend from the CommunityBox
    public static int CHOOSE_FIGHT_WORLDBOSS = 7;//the box choosing the fight friend from the WorldBossBox

    /// <summary>
    /// Current scenario code; set by Init and reused by Refresh, the tap callbacks and the
    /// scroll-position save and restore.
    /// </summary>
    private int _scanior;

    /// <summary>
    /// No method here assigns it, so frame rows are computed from a base y of 0.
    /// </summary>
    private static int _initYPos; //the YPos of the first row

    /// <summary>
    /// Grid spacing: columns are 410 units apart and rows 135, starting at x -170, so the two
    /// columns sit at x -170 and 240.
    /// </summary>
    private static int _disFrameX = 410;
    private static int _disFrameY = 135;
    private static int _firstFrameXPos = -170;

    /// <summary>
    /// Subtracted from half the aspect-corrected screen height to form the scroller's first
    /// vertical argument in Awake; all three variants hold 230, so this value does not change with
    /// aspect category.
    /// </summary>
    public static int TOP_RESTRICT = 230;
    public static int TOP_RESTRICT_IPAD = 230;
    public static int TOP_RESTRICT_IPHONE_5 = 230;

    /// <summary>
    /// Passed unchanged to VerticalScrollerBase as its movement ratio.
    /// </summary>
    public static float MOVE_RATIO = 1.0f;

    /// <summary>
    /// Column count; AddFriendFrame and AddMemberFrame take the combined frame index modulo and
    /// divided by it to get column and row.
    /// </summary>
    private static int _frameNum = 2;
    /// <summary>
    /// Created in Awake; Init, Refresh and the save and restore helpers all use it, so they depend
    /// on Awake having run.
    /// </summary>
    private VerticalScrollerBase _scroller;
    /// <summary>
    /// Friend frames and member frames are kept in separate lists but share one grid, so layout,
    /// input, activation and teardown walk both lists.
    /// </summary>
    private List<FriendFrame> _friendFrameList;
    private List<FriendMemberFrame> _friendMemberFrameList;

    /// <summary>
    /// Created in Awake for every scenario; _sortButton is assigned only by initSortButton, which
    /// runs for the direct view and the choose-fight scenarios, so Update and Destroy check it for
    /// null.
    /// </summary>
    private BackButton _backButton;
    private SortButton _sortButton;

    //record the cur scroll pos
    private static float _curScrollPosYFightBox ;
    private static float _curScrollPosYFriendBox ;
    private static float _curScrollPosYMessageBox ;
    private static float _curScrollPosYPvPFriendBox ;
    private static float _curScrollPosYPvPCommunityBox ;

    /// <summary>
    /// One static slot per scenario; each survives Destroy, so a new page of the same scenario
    /// resumes at the saved offset. Only the friend-fight slot has a public reset.
    /// </summary>
    private static float _curScrollPosYFightCommunityBox;
    private static float _curScrollPosYFightWorldBossBox;

    //not serialized
    [NonSerialized]
    private static int _initYMargin = 140;
    /// <summary>
    /// Margins fed to the scroller in Awake: the standard category uses 148 from the top edge and
    /// the other categories 140, while every category uses 20 from the bottom edge.
    /// </summary>
    [NonSerialized]
    private static int _initYMarginIpad = 148;
    [NonSerialized]
    private static int _initYMarginIphone5 = 140;
    [NonSerialized]
    private static int _marginY = 20;
    [NonSerialized]
    private static int _marginYIpad = 20;
    [NonSerialized]
    private static int _marginYIphone5 = 20;

    /// <summary>
    /// Static cache of member items already shown through ShowFriendMemberDetail;
    /// FriendMemberFrameButtonCallBack checks it before the friend list or a network request, and
    /// only ClearCachedMemberFriends empties it.
    /// </summary>
    [NonSerialized]
    private static List<FriendItemV2> _memberFriendsList = new List<FriendItemV2>();

    /// <summary>
    /// Level context supplied by SetLevel and handed to the level detail dialogs and to
    /// BackCallBack; the choose-fight back path dereferences _level when it has to rebuild the
    /// level detail page, so SetLevel must have been called for those scenarios.
    /// </summary>
    LevelMetaDataV2 _level = null;
    int _levelMode = 0;
    bool _useStaminaSaved = false;

    /// <summary>
    /// Picks one of three scroller set-ups by aspect category, then creates the empty frame lists
    /// and the back button. Each set-up passes the same argument shape: half the height less the
    /// top restriction, the left and right screen edges, half the height less the top margin, minus
    /// half the height plus the bottom margin, the move ratio, and the scroll start and end
    /// callbacks. Example: with an aspect height of 960 in the default branch, the first value is
    /// 480 - 230 = 250 and the fourth is 480 - 140 = 340.
    /// </summary>
    public virtual void Awake()
    {
        if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
        {
            _scroller = new VerticalScrollerBase(transform, GlobalVars.GetScreenHeightForAspect() / 2 - TOP_RESTRICT_IPAD,
                                                           -GlobalVars.GetScreenWidthForAspect() / 2,
                                                           GlobalVars.GetScreenWidthForAspect() / 2,
                                                           GlobalVars.GetScreenHeightForAspect() / 2 - _initYMarginIpad,
                                                           -GlobalVars.GetScreenHeightForAspect() / 2 + _marginYIpad,
                                                           MOVE_RATIO,
                                                           (Boo.Lang.ICallable)new ButtonCallback(OnScrollingStart),
                                                           (Boo.Lang.ICallable)new ButtonCallback(OnScrollingEnd));
        }
        else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
        {
            _scroller = new VerticalScrollerBase(transform, GlobalVars.GetScreenHeightForAspect() / 2 - TOP_RESTRICT_IPHONE_5,
                                                            -GlobalVars.GetScreenWidthForAspect() / 2,
                                                            GlobalVars.GetScreenWidthForAspect() / 2,
                                                            GlobalVars.GetScreenHeightForAspect() / 2 - _initYMarginIphone5,
                                                            -GlobalVars.GetScreenHeightForAspect() / 2 + _marginYIphone5,
                                                            MOVE_RATIO,
                                                            (Boo.Lang.ICallable)new ButtonCallback(OnScrollingStart),
                                                            (Boo.Lang.ICallable)new ButtonCallback(OnScrollingEnd));
        }
        else
        {
            _scroller = new VerticalScrollerBase(transform, GlobalVars.GetScreenHeightForAspect() / 2 - TOP_RESTRICT, 
                                                            -GlobalVars.GetScreenWidthForAspect() / 2,
                                                            GlobalVars.GetScreenWidthForAspect() / 2,
                                                            GlobalVars.GetScreenHeightForAspect() / 2 - _initYMargin,
                                                            -GlobalVars.GetScreenHeightForAspect() / 2 + _marginY,  MOVE_RATIO, 
                                                            (Boo.Lang.ICallable)new ButtonCallback(OnScrollingStart),
                                                            (Boo.Lang.ICallable)new ButtonCallback(OnScrollingEnd));
        }
        

        // Lists are created once here; Refresh and each later Init clear and refill them.
        _friendFrameList = new List<FriendFrame>();
        _friendMemberFrameList = new List<FriendMemberFrame>();

        // The back button is built for every scenario from the shared prefab; its callback,
        // BackCallBack, tears the page down before navigating.
        GameObject curGameObj = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as GameObject;

        _backButton = new BackButton(curGameObj.transform, new ButtonCallback(BackCallBack));
    }

    /// <summary>
    /// Stores the scenario code and fills the page. The direct view and both friend-fight scenarios
    /// get the sort button before their frames are built, and the world-boss scenario shares the
    /// friend-fight builder. An unknown code throws before any scroll position is restored. The
    /// saved offset is applied last, after every frame has been added to the scroller.
    /// </summary>
    public virtual void Init(int scanior)
    {
        _scanior = scanior;

        if (_scanior == DIRECTLY_VIEW_BOX)
        {
            initSortButton();
            initForDirectlyViewBox();
        }
        else if (_scanior == SEND_MSG_BOX)
            initForSendMessageBox();
        else if (_scanior == CHOOSE_FIGHT_FRIEND_BOX || _scanior == CHOOSE_FIGHT_WORLDBOSS)
        {
            initSortButton();
            initForBattleFriendBox();
        }           
        else if (_scanior == PVP_FRIEND_VIEW_BOX)
            initForPvPFriendBox();
        else if (_scanior == PVP_COMMUNITY_VIEW_BOX)
            initForPvPCommunityBox();
        else if (_scanior == CHOOSE_FIGHT_COMMUNITY_BOX)
            initForCommunityBattleFriendBox();
        else 
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

        loadCurScrollPos();
    }

    /// <summary>
    /// Rebuilds the page in place for the same scenario, as the sort callbacks do after changing
    /// the mode. The offset is saved first while the scroller still holds its frames; then every
    /// frame view is destroyed, both lists and the scroller are emptied so the builders' duplicate
    /// checks start fresh, and Init runs again and restores the saved offset. The sort button is
    /// not destroyed; initSortButton finds it by name and leaves it in place.
    /// </summary>
    public virtual void Refresh()
    {
        saveCurScrollPos();

        int index = 0;
        for (index = 0; index < _friendFrameList.Count; index++)
            _friendFrameList[index].DestroyView();
        for (index = 0; index < _friendMemberFrameList.Count; index++)
            _friendMemberFrameList[index].DestroyView();

        _friendFrameList.Clear();
        _friendMemberFrameList.Clear();
        _scroller.ClearFrames();

        Init(_scanior);
    }

    /// <summary>
    /// One frame per friend in GetFriends order, keyed by player id; a friend whose id is already a
    /// frame in the scroller is skipped, so a repeated id yields one frame. Icon and VIP mark come
    /// from the item's level-point value and emblem rank.
    /// </summary>
    private void initForSendMessageBox()
    {
        //add all the frame by friendbox
        List<FriendItemV2> friendItemList = FriendGeneralLogicV2.GetFriends();

        for (int i = 0; i < friendItemList.Count; i++)
        {
            if (_scroller.HasFrame(string.Empty + friendItemList[i].GetPlayerId()) == true)
                continue;

            FriendFrame curFrame = new FriendFrame((Boo.Lang.ICallable)new IntCallback(FriendFrameButtonCallBack), friendItemList[i].GetPlayerId());
            curFrame.SetIconFrame(friendItemList[i].GetInfiniteLevelPointValue());
            curFrame.SetVipMarkFrame(friendItemList[i].GetEmblemRank());

            AddFriendFrame(curFrame);
        }
    }

    /// <summary>
    /// Same frames as the send-message box, plus a header showing the friend count against the
    /// maximum. The header object is found by name and created only when missing, placed at (half
    /// width, minus half height, 150). Example: 12 friends and a maximum of 50 give the localized
    /// label followed by " 12 / 50".
    /// </summary>
    private void initForDirectlyViewBox()
    {
        //add all the frame by friendbox
        List<FriendItemV2> friendItemList = FriendGeneralLogicV2.GetFriends();

        for (int i = 0; i < friendItemList.Count; i++)
        {
            if (_scroller.HasFrame(string.Empty + friendItemList[i].GetPlayerId()) == true)
                continue;

            FriendFrame curFrame = new FriendFrame((Boo.Lang.ICallable)new IntCallback(FriendFrameButtonCallBack), friendItemList[i].GetPlayerId());
            curFrame.SetIconFrame(friendItemList[i].GetInfiniteLevelPointValue());
            curFrame.SetVipMarkFrame(friendItemList[i].GetEmblemRank());

            AddFriendFrame(curFrame);
        }

        GameObject contentObj = GameObject.Find("FriendListContent");
        if (contentObj == null)
        {
            contentObj = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendListContent")) as GameObject;
            contentObj.name = "FriendListContent";
            contentObj.transform.position = new Vector3(GlobalVars.GetScreenWidthForAspect() / 2, -GlobalVars.GetScreenHeightForAspect() / 2, 150);
        }

        // The count is the full friend-list length, including friends skipped above as duplicates.
        CommonMenuUIData.SetTextWithFont(contentObj.transform.Find("DespText"), LocalizationGeneralLogicData.GetText(FRIEND_TEXT_ID) + " " + friendItemList.Count + " / " + FriendGeneralLogicV2.GetMaxFriends(), CommonMenuUIData.ColorGrayMedium, true);

    }

    /// <summary>
    /// Builds the fight candidate list in a fixed order, so earlier groups take the first grid
    /// cells: the first flagged friend when ready items exist; up to three sorted players who are
    /// neither friends nor community members; friends whose last fight is over an hour (3600
    /// seconds) old and who lack the established flag; then community members inactive for over an
    /// hour, excluding the player. If no ready items exist and nothing was added, the flagged
    /// friend is added as a fallback. Frames keep z 0, the buttons go to z 100 and the page root to
    /// 100.5.
    /// </summary>
    private void initForBattleFriendBox()
    {
        int index = 0;

        FriendFrame curFrame = null;
        // False means the opponent frame gets RefreshStatusTexts(false), the same status mode as
        // the other frames in this box.
        bool ifOpponent = false;

        //add the opponent first
        if (FriendGeneralLogicV2.HasReadyItems())
        {
            // Added through AddFriendFrameByFriendItem before any loop, so it takes the first cell
            // when the scroller does not already hold that id.
            FriendItemV2 curOpponent = FriendGeneralLogicV2.FindFirstFlaggedFriend();
            if (curOpponent != null)
            {
                if (_scroller.HasFrame(string.Empty + curOpponent.GetPlayerId()) == false)
                    AddFriendFrameByFriendItem(curOpponent, ifOpponent);
            }
                
        }

        // Counts only frames actually added from the sorted list; duplicates and removed entries
        // do not count towards the limit of three.
        int memberCount = 0;

        //add up to three players who are neither friends nor community members
        List<FriendItemV2> friendItemList = FriendGeneralLogicV2.GetSortedFriends();

        for (index = 0; index < friendItemList.Count; index++)
        {
            if (memberCount >= 3)
                break;

            //if the curFrameID in the friend list
            if (FriendGeneralLogicV2.FindFriend(friendItemList[index].GetPlayerId()) != null ||
                CommunityGeneralLogic.FindMember(friendItemList[index].GetPlayerId()) != null)
            {
                // Removing the entry shifts the rest down, so index steps back to examine the
                // element that moved into this slot. Example: removing index 2 of 5 leaves 4
                // items, index becomes 1, and the loop's increment brings it back to 2.
                friendItemList.RemoveAt(index);
                index--;
            }
            else
            {
                // A duplicate skip does not raise memberCount, so a later player can still fill
                // the slot.
                if (_scroller.HasFrame(string.Empty + friendItemList[index].GetPlayerId()) == true)
                    continue;

                curFrame = new FriendFrame((Boo.Lang.ICallable)new IntCallback(FriendFrameButtonCallBack), friendItemList[index].GetPlayerId());
                curFrame.SetIconFrame(friendItemList[index].GetInfiniteLevelPointValue());
                curFrame.SetVipMarkFrame(friendItemList[index].GetEmblemRank());

                curFrame.RefreshStatusTexts(false);

                AddFriendFrame(curFrame);

                //set the frame on the top
                float zPos = 0.0f;
                // After placement, only z is forced to 0 on the local position; the x and y from
                // placement are kept.
                Vector3 tempPos = curFrame.GetTransform().localPosition;
                tempPos.z = zPos;
                curFrame.GetTransform().localPosition = tempPos;

                memberCount++;
            }
        }

        // Second pass over the unsorted friend list; each friend needs both a gap of more than an
        // hour since its last fight and a cleared established flag.
        friendItemList = FriendGeneralLogicV2.GetFriends();

        for (index = 0; index < friendItemList.Count; index++)
        {
            // Example: a friend last fought 3000 seconds ago is left out, one at 4000 seconds is
            // shown.
            if (GlobalVars.GetUnixTimeNow() - friendItemList[index].GetLastFightTime() > 3600)
            {
                if (!friendItemList[index].IsEstablishedFlagSet())
                {
                    if (_scroller.HasFrame(string.Empty + friendItemList[index].GetPlayerId()) == true)
                        continue;

                    curFrame = new FriendFrame((Boo.Lang.ICallable)new IntCallback(FriendFrameButtonCallBack), friendItemList[index].GetPlayerId());
                    curFrame.SetIconFrame(friendItemList[index].GetInfiniteLevelPointValue());
                    curFrame.SetVipMarkFrame(friendItemList[index].GetEmblemRank());

                    curFrame.RefreshStatusTexts(false);

                    AddFriendFrame(curFrame);

                    //set the frame on the top
                    float zPos = 0.0f;
                    Vector3 tempPos = curFrame.GetTransform().localPosition;
                    tempPos.z = zPos;
                    curFrame.GetTransform().localPosition = tempPos;

                }
            }
        }

        //add the members

        List<MemberItem> memberFrameList = CommunityGeneralLogic.getCommunityMembers(CommunityGeneralLogic.defaultPlanetID);

        FriendMemberFrame memberCurFrame = null;
        for (index = 0; index < memberFrameList.Count; index++)
        {
            // Only members whose last activity is over an hour old are offered; the player's own
            // entry is skipped before the duplicate check.
            if (GlobalVars.GetUnixTimeNow() - memberFrameList[index].GetLastActiveTime() > 3600) //inactive member
            {
                if (memberFrameList[index].GetPlayerId() == PlayerGeneralLogicV2.GetUserId())
                    continue;

                if (_scroller.HasFrame(string.Empty + memberFrameList[index].GetPlayerId()) == true)
                    continue;

                // Member frames receive the scenario code; taps arrive at
                // FriendMemberFrameButtonCallBack with the member's id.
                memberCurFrame = new FriendMemberFrame(new IntCallback(FriendMemberFrameButtonCallBack), memberFrameList[index], _scanior);
                memberCurFrame.SetIconFrame(memberFrameList[index].GetIconId());
                memberCurFrame.SetVipMarkFrame(memberFrameList[index].GetVipLevel());

                AddMemberFrame(memberCurFrame);

                //set the frame on the top
                float zPos = 0.0f;
                Vector3 tempPos = memberCurFrame.GetTransform().localPosition;
                tempPos.z = zPos;
                memberCurFrame.GetTransform().localPosition = tempPos;
                
            }
        }

        // Fallback for an empty box: only when no ready items exist and neither list has a frame
        // is the flagged friend added, so a box with no other candidates still shows it when there
        // is one.
        if (FriendGeneralLogicV2.HasReadyItems() == false && _friendFrameList.Count == 0)
        {
            if (_friendMemberFrameList.Count == 0)
            {
                FriendItemV2 curOpponent = FriendGeneralLogicV2.FindFirstFlaggedFriend();
                if (curOpponent != null)
                {
                    if (_scroller.HasFrame(string.Empty + curOpponent.GetPlayerId()) == false)
                        AddFriendFrameByFriendItem(curOpponent, ifOpponent);
                }
            }
        }

        //set the back button to the top
        float tempzPos = 100.0f;
        // Lifts the back button and sort button to z 100 and the page root to 100.5 in world
        // space, while the frames stay at z 0.
        Vector3 tempbpos = _backButton.GetButtonTransform().position;
        tempbpos.z = tempzPos;
        _backButton.GetButtonTransform().position = tempbpos;

        tempzPos = 100.0f;
        Vector3 tempspos = _sortButton.GetFrameTransform().position;
        tempspos.z = tempzPos;
        _sortButton.GetFrameTransform().position = tempspos;

        tempzPos = 100.5f;
        Vector3 temppos = transform.position;
        temppos.z = tempzPos;
        transform.position = temppos;
    
    }

    /// <summary>
    /// Shows only friends at or above PvPGeneralLogic._LISTEN_POWER_LIMIT. When CanClaimCostumePvP
    /// holds, the first flagged friend is placed first; then every non-established friend meeting
    /// the power limit follows. If the costume claim is unavailable and nothing was added, the
    /// flagged friend is tried as a fallback under the same power rule. Frames here use
    /// RefreshStatusTexts(true), and no sort button is created for this scenario.
    /// </summary>
    private void initForPvPFriendBox()
    {

        int index = 0;

        FriendFrame curFrame = null;
        // True makes AddFriendFrameByFriendItem call RefreshStatusTexts(true), matching the frames
        // built in the loop below.
        bool ifOpponent = true;

        //add the opponent first
        if (FriendGeneralLogicV2.CanClaimCostumePvP())
        {
            FriendItemV2 curOpponent = FriendGeneralLogicV2.FindFirstFlaggedFriend();
            if (curOpponent != null)
            {
                if (_scroller.HasFrame(string.Empty + curOpponent.GetPlayerId()) == false)
                {
                    if (curOpponent.GetPower() >= PvPGeneralLogic._LISTEN_POWER_LIMIT)
                        AddFriendFrameByFriendItem(curOpponent, ifOpponent);
                }
            }
        }

        //add all the frame by friendbox
        List<FriendItemV2> friendItemList = FriendGeneralLogicV2.GetFriends();

        for (index = 0; index < friendItemList.Count; index++)
        {
            if (!friendItemList[index].IsEstablishedFlagSet())
            {
                if (friendItemList[index].GetPower() >= PvPGeneralLogic._LISTEN_POWER_LIMIT)
                {
                    if (_scroller.HasFrame(string.Empty + friendItemList[index].GetPlayerId()) == true)
                        continue;

                    curFrame = new FriendFrame((Boo.Lang.ICallable)new IntCallback(FriendFrameButtonCallBack), friendItemList[index].GetPlayerId());
                    curFrame.SetIconFrame(friendItemList[index].GetInfiniteLevelPointValue());
                    curFrame.SetVipMarkFrame(friendItemList[index].GetEmblemRank());

                    //set the frame on the top
                    float zPos = 0.0f;
                    // Unlike the fight box, z is reset on the world position, and before
                    // AddFriendFrame places the frame.
                    Vector3 tempPos = curFrame.GetTransform().position;
                    tempPos.z = zPos;
                    curFrame.GetTransform().position = tempPos;

                    curFrame.RefreshStatusTexts(true);

                    AddFriendFrame(curFrame);
                }
            }
        }

        // If the flagged friend is under the power limit, this fallback adds nothing and the box
        // stays empty.
        if (FriendGeneralLogicV2.CanClaimCostumePvP() == false && _friendFrameList.Count == 0)
        {
            FriendItemV2 curOpponent = FriendGeneralLogicV2.FindFirstFlaggedFriend();
            if (curOpponent != null)
            {
                if (_scroller.HasFrame(string.Empty + curOpponent.GetPlayerId()) == false)
                {
                    if (curOpponent.GetPower() >= PvPGeneralLogic._LISTEN_POWER_LIMIT)
                        AddFriendFrameByFriendItem(curOpponent, ifOpponent);
                }
            }
        }

        //set the back button to the top
        float tempzPos = 100.0f;
        Vector3 tempbpos = _backButton.GetButtonTransform().position;
        tempbpos.z = tempzPos;
        _backButton.GetButtonTransform().position = tempbpos;

        tempzPos = 100.5f;
        Vector3 temppos = transform.position;
        temppos.z = tempzPos;
        transform.position = temppos;
    }

    /// <summary>
    /// Every community member at or above the power limit, except the player, becomes a frame with
    /// its friend-point text hidden. There is no duplicate-id check here, so each qualifying entry
    /// in the member list yields its own frame. Only the back button and page root are raised; this
    /// scenario never creates a sort button.
    /// </summary>
    private void initForPvPCommunityBox()
    {
        int index = 0;
        int zPos = 0;

        //add the members

        List<MemberItem> memberFrameList = CommunityGeneralLogic.getCommunityMembers(CommunityGeneralLogic.defaultPlanetID);

        FriendMemberFrame memberCurFrame = null;
        Vector3 curFramePos ;
        
        for (index = 0; index < memberFrameList.Count; index++)
        {
            if (memberFrameList[index].getPower() >= PvPGeneralLogic._LISTEN_POWER_LIMIT)
            {
                if (memberFrameList[index].GetPlayerId() != PlayerGeneralLogicV2.GetUserId())
                {
                    memberCurFrame = new FriendMemberFrame(new IntCallback(FriendMemberFrameButtonCallBack), memberFrameList[index], _scanior);
                    memberCurFrame.SetIconFrame(memberFrameList[index].GetIconId());
                    memberCurFrame.SetVipMarkFrame(memberFrameList[index].GetVipLevel());

                    zPos = 0;
                    curFramePos = memberCurFrame.GetTransform().position;
                    curFramePos.z = zPos;
                    memberCurFrame.GetTransform().position = curFramePos;

                    memberCurFrame.HideFriendPointText();

                    AddMemberFrame(memberCurFrame);
                }
            }
        }

        //set the back button to the top
        int tempzPos = 100;
        Vector3 tempbpos = _backButton.GetButtonTransform().position;
        tempbpos.z = tempzPos;
        _backButton.GetButtonTransform().position = tempbpos;

        float tempzPos1 = 100.5f;
        Vector3 temppos = transform.position;
        temppos.z = tempzPos1;
        transform.position = temppos;
    }

    /// <summary>
    /// Builds the community fight list from members other than the player whose last reward time is
    /// more than an hour old. When none qualify, reward times are reset to 0 so members become
    /// eligible again: with a single member, that member is added without the self check; otherwise
    /// every member is reset and all but the player are added. Example: four members who all
    /// claimed ten minutes ago give an empty first pass, then all four are reset and the three
    /// others are shown.
    /// </summary>
    private void initForCommunityBattleFriendBox()
    {
        int index = 0;
        int zPos = 0;

        List<MemberItem> allMemberFrameList = CommunityGeneralLogic.getCommunityMembers(CommunityGeneralLogic.defaultPlanetID);

        List<MemberItem> memberFrameList = new List<MemberItem>();

        for (index = 0; index < allMemberFrameList.Count; index++)
            if (allMemberFrameList[index].GetPlayerId() != PlayerGeneralLogicV2.GetUserId() && GlobalVars.GetUnixTimeNow() - allMemberFrameList[index].GetLatestGetRewardTime() > 3600)
                memberFrameList.Add(allMemberFrameList[index]);

        if (memberFrameList.Count == 0)
            if (allMemberFrameList.Count == 1)
            {
                allMemberFrameList[0].SetLatestGetRewardTime(0);
                memberFrameList.Add(allMemberFrameList[0]);
            }
            else
            {
                for (index = 0; index < allMemberFrameList.Count; index++)
                {//force every one to click
                    allMemberFrameList[index].SetLatestGetRewardTime(0);
                    if (allMemberFrameList[index].GetPlayerId() != PlayerGeneralLogicV2.GetUserId())
                        memberFrameList.Add(allMemberFrameList[index]);
                }
            }

        FriendMemberFrame memberCurFrame = null;
        Vector3 curFramePos;
        // No duplicate check here either; frames are placed in the filtered order, with z forced
        // to 0 on the world position.
        for (index = 0; index < memberFrameList.Count; index++)
        {
            memberCurFrame = new FriendMemberFrame(new IntCallback(FriendMemberFrameButtonCallBack), memberFrameList[index], _scanior);
            memberCurFrame.SetIconFrame(memberFrameList[index].GetIconId());
            memberCurFrame.SetVipMarkFrame(memberFrameList[index].GetVipLevel());

            zPos = 0;
            curFramePos = memberCurFrame.GetTransform().position;
            curFramePos.z = zPos;
            memberCurFrame.GetTransform().position = curFramePos;
            AddMemberFrame(memberCurFrame);
        }

        //set the back button to the top
        int tempzPos = 100;
        Vector3 tempbpos = _backButton.GetButtonTransform().position;
        tempbpos.z = tempzPos;
        _backButton.GetButtonTransform().position = tempbpos;

        float tempzPos1 = 100.5f;
        Vector3 temppos = transform.position;
        temppos.z = tempzPos1;
        transform.position = temppos;
    }

    /// <summary>
    /// Creates and wraps the sort button only when no object named SortButton exists; if one is
    /// found, nothing is created and _sortButton keeps its current value. Naming the object lets
    /// the Init that Refresh runs again reuse the existing button instead of adding another.
    /// </summary>
    private void initSortButton()
    {
        GameObject curGameObj = GameObject.Find("SortButton");
        if (curGameObj == null)
        {
            curGameObj = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/SortButton")) as GameObject;
            curGameObj.name = "SortButton";
            _sortButton = new SortButton(curGameObj.transform, new ButtonCallback(SortCallBack));
        }
    }

    /// <summary>
    /// Left empty; all set-up happens in Awake and Init.
    /// </summary>
    public virtual void Start()
    {

    }

    /// <summary>
    /// Runs the page's input each frame. While any of the listed dialog tags is present, the page
    /// takes no input at all. Otherwise the back and sort buttons process input first; when the
    /// sort button reports IsInRange, the method stops there, leaving the scroller and frames
    /// untouched this frame. The scroller updates only while no sort panel is open, and frames
    /// receive input only when the scroller is not busy and reports IsInRange.
    /// </summary>
    public virtual void Update()
    {
        if (GameObject.FindWithTag("ConnectionDialog") != null ||
            GameObject.FindWithTag("ErrorDialog") != null ||
            GameObject.FindWithTag("ExceptionAlertDialog") != null ||
            GameObject.FindWithTag("QuitConfirmDialog") != null ||
            GameObject.FindWithTag("ViewFriendDetailDialog") != null ||
            GameObject.FindWithTag("GeneralSingleButtonDialog") != null ||
            GameObject.FindWithTag("GeneralDoubleButtonDialog") != null)
            return;

        _backButton.ProcessInput();
        if (_sortButton != null)
            _sortButton.ProcessInput();

        if (_sortButton != null)
            if (_sortButton.IsInRange())
                return;

        //if the sortpage showed, don't move the scroller, or disable FriendBox
        if (GameObject.FindWithTag("SortPanel") == null)
        {
            if (_scroller != null)
            {

                _scroller.UpdateScroll();

                if (!_scroller.IsBusy())
                {
                    if (_scroller.IsInRange())
                    {
                        int index = 0;
                        for (index = 0; index < _friendFrameList.Count; index++)
                            _friendFrameList[index].ProcessInput();
                        for (index = 0; index < _friendMemberFrameList.Count; index++)
                            _friendMemberFrameList[index].ProcessInput();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scroller callback set in Awake: deactivates every friend and member frame when scrolling
    /// begins; OnScrollingEnd reactivates them.
    /// </summary>
    public virtual void OnScrollingStart()
    {
        int index = 0;
        for (index = 0; index < _friendFrameList.Count; index++)
            _friendFrameList[index].Deactivate();
        for (index = 0; index < _friendMemberFrameList.Count; index++)
            _friendMemberFrameList[index].Deactivate();
    }

    /// <summary>
    /// Scroller callback set in Awake: reactivates every frame in both lists once scrolling stops.
    /// </summary>
    public virtual void OnScrollingEnd()
    {
        int index = 0;
        for (index = 0; index < _friendFrameList.Count; index++)
            _friendFrameList[index].Activate();
        for (index = 0; index < _friendMemberFrameList.Count; index++)
            _friendMemberFrameList[index].Activate();
    }

    //called only in the editor
    public virtual void OnDrawGizmos()
    {
        // The null check covers calls that come before Awake has created the scroller.
        if (_scroller != null)
            _scroller.DrawGizmos();
    }

    /// <summary>
    /// Tears down the page: saves this scenario's scroll offset, destroys every frame view, the
    /// sort button if any and the back button, then the page object, the friend-count header and
    /// any open sort panel. The parameterless Destroy is this method; Destroy(gameObject) is
    /// Unity's object destruction, which takes effect at the end of the frame, so code after a
    /// Destroy() call in the callbacks still runs this frame. The static offsets and member cache
    /// are left intact.
    /// </summary>
    public virtual void Destroy()
    {
        saveCurScrollPos();

        int index = 0;
        for (index = 0; index < _friendFrameList.Count; index++)
            _friendFrameList[index].DestroyView();
        for (index = 0; index < _friendMemberFrameList.Count; index++)
            _friendMemberFrameList[index].DestroyView();

        if (_sortButton != null)
            _sortButton.DestroyView();

        _backButton.DestroyButton();

        Destroy(gameObject);

        if (GameObject.Find("FriendListContent"))
            Destroy(GameObject.Find("FriendListContent"));
        if (GameObject.FindWithTag("SortPanel"))
            ((MonoSortPanel)GameObject.FindWithTag("SortPanel").GetComponent(typeof(MonoSortPanel))).Destroy();
    }

    /// <summary>
    /// Appends the frame and places it by the combined count of friend and member frames, filling
    /// two columns row by row. Example: with two friend frames and one member frame present, adding
    /// a friend gives index 3, column 3 % 2 = 1 and row 3 / 2 = 1, so x = -170 + 410 = 240 and y =
    /// 0 + 135 = 135.
    /// </summary>
    private void AddFriendFrame(FriendFrame frame)
    {
        _friendFrameList.Add(frame);

        int curXIndex = (_friendFrameList.Count + _friendMemberFrameList.Count - 1) % (_frameNum);
        int curYIndex = (_friendFrameList.Count + _friendMemberFrameList.Count - 1) / (_frameNum);

        Vector3 curFrameVec = new Vector3(_firstFrameXPos + curXIndex * _disFrameX, _initYPos + curYIndex * _disFrameY, 0);

        _scroller.AddFrameAtPosition(frame, curFrameVec);
    }

    /// <summary>
    /// Builds a frame for one friend item, sets z to 0 on its local position before placement,
    /// applies the status mode given by ifOpponent and adds it to the grid; a null item adds
    /// nothing. Callers do the duplicate-id check themselves.
    /// </summary>
    private void AddFriendFrameByFriendItem(FriendItemV2 _friendBase, bool ifOpponent )
    {
        if (_friendBase == null)
            return;
        
        FriendFrame curFrame = new FriendFrame((Boo.Lang.ICallable)new IntCallback(FriendFrameButtonCallBack), _friendBase.GetPlayerId());
        curFrame.SetIconFrame(_friendBase.GetInfiniteLevelPointValue());
        curFrame.SetVipMarkFrame(_friendBase.GetEmblemRank());

        //set the frame on the top
        float zPos = 0.0f;
        Vector3 tempPos = curFrame.GetTransform().localPosition;
        tempPos.z = zPos;
        curFrame.GetTransform().localPosition = tempPos;

        curFrame.RefreshStatusTexts(ifOpponent);

        AddFriendFrame(curFrame);
    }

    /// <summary>
    /// Same placement rule as AddFriendFrame; because both use the combined count, member frames
    /// continue the grid after friend frames instead of restarting at the first cell.
    /// </summary>
    private void AddMemberFrame(FriendMemberFrame frame)
    {
        _friendMemberFrameList.Add(frame);

        int curXIndex = (_friendFrameList.Count + _friendMemberFrameList.Count - 1) % (_frameNum);
        int curYIndex = (_friendFrameList.Count + _friendMemberFrameList.Count - 1) / (_frameNum);

        Vector3 curFrameVec = new Vector3(_firstFrameXPos + curXIndex * _disFrameX, _initYPos + curYIndex * _disFrameY, 0);

        _scroller.AddFrameAtPosition(frame, curFrameVec);
    }

    /// <summary>
    /// Resolves a tapped member id to a friend item: first the static cache of members viewed
    /// before, then the friend list. A hit opens the detail dialog through ShowFriendMemberDetail;
    /// a miss sends a GetPlayerMetaWritePacket for that id and opens nothing here.
    /// </summary>
    public virtual void FriendMemberFrameButtonCallBack(int memberID)
    {
        FriendItemV2 friendBase = null;
        //first search in the cached member friends
        for (int i = 0; i < _memberFriendsList.Count; i++)
            if (memberID == _memberFriendsList[i].GetPlayerId())
            {
                friendBase = _memberFriendsList[i];
                break;
            }

        if (friendBase == null)
            friendBase = FriendGeneralLogicV2.FindFriend(memberID);

        //if still not exist create a friend for viewing be not added
        if (friendBase != null)
            ShowFriendMemberDetail(friendBase);
        else
        {
            //request
            GetPlayerMetaWritePacket curPack = new GetPlayerMetaWritePacket(memberID); ;
            bool ifSucceed = MonoNetworkManagerV2.GetInstance().SendPack(curPack);
        }
    }

    /// <summary>
    /// Opens the level detail dialog for a member. The PvP community box uses its own detail mode;
    /// every other scenario uses the fight detail mode. The item is added to the static cache once,
    /// so later taps on the same id skip the lookup. The page is destroyed and the dialog created
    /// only when no dialog tagged ViewFriendDetailDialog exists; the new dialog is found again by
    /// that tag, so the prefab must carry it, and it receives the stored level context.
    /// </summary>
    public virtual void ShowFriendMemberDetail(FriendItemV2 friendBase)
    {
        int detailMode;
        //1. show the member frame detail at the pvpcommunitybox
        if (_scanior == PVP_COMMUNITY_VIEW_BOX)
            detailMode = MonoViewFriendDetailDialog.PVP_COMMUNITY_VIEW_DETAIL;
        else
            detailMode = MonoViewFriendDetailDialog.FROM_BOX_FIGHT_VIEW_DETAIL;

        //2. show the detail
        if (!_memberFriendsList.Contains(friendBase))
            _memberFriendsList.Add(friendBase);

        if (GameObject.FindWithTag("ViewFriendDetailDialog") == null)
        {
            Destroy();      //clear the friendbox or communitybox before create new dialog

            GameObject curGameObj = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/ViewFriendDetailDialogForLevel")) as GameObject;
            curGameObj.name = "ViewFriendDetailDialog";
            ((MonoViewFriendDetailDialog)GameObject.FindWithTag("ViewFriendDetailDialog").GetComponent(typeof(MonoViewFriendDetailDialog))).Init(0, friendBase, detailMode);
			((MonoViewFriendDetailDialog)GameObject.FindWithTag("ViewFriendDetailDialog").GetComponent(typeof(MonoViewFriendDetailDialog))).SetLevel(_level, _levelMode, _useStaminaSaved);
        }
    }

    /// <summary>
    /// Acts on a tapped friend frame by scenario. The direct view opens a view-only detail dialog
    /// without destroying the page. The send-message box opens the message page for the friend,
    /// only when none exists and the id is a known friend. The fight and PvP boxes destroy the page
    /// and open the level detail dialog; the id is looked up among friends and then among sorted
    /// players, since the fight list also shows non-friends. Only the fight scenarios pass the
    /// level context on. Unknown scenarios throw.
    /// </summary>
    public virtual void FriendFrameButtonCallBack(int friendID)
    {
        //implementation the frame behavior
        if (_scanior == DIRECTLY_VIEW_BOX)
        {
            GameObject dialogObj = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/ViewFriendDetailDialog")) as GameObject;
            dialogObj.name = "ViewFriendDetailDialog";

            ((MonoViewFriendDetailDialog)GameObject.FindWithTag("ViewFriendDetailDialog").GetComponent(typeof(MonoViewFriendDetailDialog))).Init(friendID, null, MonoViewFriendDetailDialog.FROM_BOX_ONLY_VIEW_DETAIL);
        }
        else if (_scanior == SEND_MSG_BOX)
        {
            FriendItemV2 friendBase = FriendGeneralLogicV2.FindFriend(friendID);

            if (GameObject.Find("MessageDetailPageManager") == null)
            {
                if (friendBase != null)
                {
                    Destroy();   //clear the friendbox before load new page
                    GameObject curGameObj = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/MessageDetailPageManager")) as GameObject;
                    curGameObj.name = "MessageDetailPageManager";
                    ((MonoMessageDetailPageManager)GameObject.Find("MessageDetailPageManager").GetComponent(typeof(MonoMessageDetailPageManager))).Init(MonoMessageDetailPageManager.SEND_MSG_DIRECTLY, 0, friendID, ((FriendItemV2)friendBase).GetDisplayName(), string.Empty);
                }
            }
        }
        else if (_scanior == CHOOSE_FIGHT_FRIEND_BOX || _scanior == CHOOSE_FIGHT_WORLDBOSS || _scanior == CHOOSE_FIGHT_COMMUNITY_BOX)
        {
            Destroy();   //clear the fightfriendbox before create new dialog

            GameObject curGameObj = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/ViewFriendDetailDialogForLevel")) as GameObject;
            curGameObj.name = "ViewFriendDetailDialog";
            FriendItemV2 friendBase = FriendGeneralLogicV2.FindFriend(friendID);
            if (friendBase == null)
                friendBase = FriendGeneralLogicV2.FindSortedFriend(friendID);

            ((MonoViewFriendDetailDialog)GameObject.FindWithTag("ViewFriendDetailDialog").GetComponent(typeof(MonoViewFriendDetailDialog))).Init(0, friendBase, MonoViewFriendDetailDialog.FROM_BOX_FIGHT_VIEW_DETAIL);
            ((MonoViewFriendDetailDialog)GameObject.FindWithTag("ViewFriendDetailDialog").GetComponent(typeof(MonoViewFriendDetailDialog))).SetLevel(_level, _levelMode, _useStaminaSaved);
        }
        else if (_scanior == PVP_FRIEND_VIEW_BOX)
        {
            Destroy();   //clear the friendbox before create new dialog

            GameObject curGameObj = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/ViewFriendDetailDialogForLevel")) as GameObject;
            curGameObj.name = "ViewFriendDetailDialog";
            FriendItemV2 friendBase = FriendGeneralLogicV2.FindFriend(friendID);
            if (friendBase == null)
                friendBase = FriendGeneralLogicV2.FindSortedFriend(friendID);

            ((MonoViewFriendDetailDialog)GameObject.FindWithTag("ViewFriendDetailDialog").GetComponent(typeof(MonoViewFriendDetailDialog))).Init(0, friendBase, MonoViewFriendDetailDialog.PVP_FRIEND_VIEW_DETAIL);
        }
        else if (_scanior == PVP_COMMUNITY_VIEW_BOX)
        {
            Destroy();   //clear the communitybox before create new dialog

            GameObject curGameObj = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/ViewFriendDetailDialogForLevel")) as GameObject;
            curGameObj.name = "ViewFriendDetailDialog";
            FriendItemV2 friendBase = FriendGeneralLogicV2.FindFriend(friendID);
            if (friendBase == null)
                friendBase = FriendGeneralLogicV2.FindSortedFriend(friendID);

            ((MonoViewFriendDetailDialog)GameObject.FindWithTag("ViewFriendDetailDialog").GetComponent(typeof(MonoViewFriendDetailDialog))).Init(0, friendBase, MonoViewFriendDetailDialog.PVP_COMMUNITY_VIEW_DETAIL);
        }
        else
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

    }

    /// <summary>
    /// Destroys the page, then restores the screen the scenario came from. Friend boxes bring back
    /// the friend top bar if missing. Choose-fight boxes rebuild the level detail page when none
    /// exists, choosing a prefab by level type and world index and a show mode by map mode, and
    /// pass the level context back. PvP boxes collapse the GeneralFG object to zero scale. The
    /// world-boss box recreates its detail manager with the stored level. Other codes throw.
    /// </summary>
    public virtual void BackCallBack()
    {
        Destroy();
        if (_scanior == DIRECTLY_VIEW_BOX || _scanior == SEND_MSG_BOX)
        {
            if (GameObject.Find("FriendTopBtnManager") == null)
                UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendTopBtnManager")).name = "FriendTopBtnManager";
        }
        else if (_scanior == CHOOSE_FIGHT_FRIEND_BOX || _scanior == CHOOSE_FIGHT_COMMUNITY_BOX)
        {
            //1. reset the LevelDetailPageMannager of the Map sence
            if (GameObject.Find("LevelDetailPageManager") != null) ;
            else
            {
                // Levels below LEVEL_TYPE_ORIGINAL_BOX_OPENED use the mode-specific page, levels
                // in the current inside world use the inside-world page, and all others the
                // standard page; every variant is named LevelDetailPageManager so the name check
                // above finds it next time.
                if (_level.GetLevelType() < MapGeneralLogicDataV2.LEVEL_TYPE_ORIGINAL_BOX_OPENED)
                    UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/LevelDetailPageManagerForMode")).name = "LevelDetailPageManager";
                else if(_level.getLevelWorldIndex() == MapGeneralLogicDataV2.CURRENT_INSIDE_WORLD_INDEX)
                    UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/InSideWorld/InsideWorldLevelDetailManager")).name = "LevelDetailPageManager";
                else
                    UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/LevelDetailPageManager")).name = "LevelDetailPageManager";

                // Show mode defaults to normal; special mode overrides it, and inside-world mode
                // picks special for the current world index and inside-world otherwise.
                int showMode = MonoLevelDetailPageManager.FROM_MAP_TO_NORMAL_LEVEL;
                
                if (MapGeneralLogicV2.IsSpecialMode())
                    showMode = MonoLevelDetailPageManager.FROM_MAP_TO_SPECIAL_LEVEL;
                else if (MapGeneralLogicV2.IsInsideWorldMode())
                    if (_level.getLevelWorldIndex() == MapGeneralLogicDataV2.CURRENT_WORLD_INDEX)
                        showMode = MonoLevelDetailPageManager.FROM_MAP_TO_SPECIAL_LEVEL;
                    else
                        showMode = MonoLevelDetailPageManager.FROM_MAP_TO_INSIDE_WORLD_LEVEL;

                ((MonoLevelDetailPageManager)GameObject.FindWithTag("LevelDetailPageManager").GetComponent(typeof(MonoLevelDetailPageManager))).Init(showMode, _level, _levelMode, _useStaminaSaved);
            }
        }
        else if (_scanior == PVP_FRIEND_VIEW_BOX || _scanior == PVP_COMMUNITY_VIEW_BOX)
        {
            // Hides the shared foreground object by scaling it to zero rather than destroying it.
            GameObject.Find("GeneralFG").transform.localScale = Vector3.zero;
        }
        else if (_scanior == CHOOSE_FIGHT_WORLDBOSS)
        {
            if (GameObject.Find("WorldBossLevelDetailManager") == null)
            {
                UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/WorldBoss/WorldBossLevelDetailManager")).name = "WorldBossLevelDetailManager";
                ((MonoWorldBossLevelDetailManager)GameObject.Find("WorldBossLevelDetailManager").GetComponent(typeof(MonoWorldBossLevelDetailManager))).InitForWorldBossLevelDetail(_level);
            }
        }
        else
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }

    /// <summary>
    /// Toggles the sort panel: creates it when absent, otherwise destroys it. Each of the four
    /// entries is labelled from its text id, coloured orange when it matches the current
    /// FriendGeneralLogicV2.SortMode and medium gray otherwise, then registered with a callback
    /// that sets that mode and refreshes. Example: with SortMode equal to FriendStateBusy, only
    /// SortType3 is orange.
    /// </summary>
    public virtual void SortCallBack()
    {
        if (GameObject.FindWithTag("SortPanel") == null)
        {
            GameObject curGameObj = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/ShortSortPanel")) as GameObject;

            curGameObj.name = "SortPanel";

            CommonMenuUIData.SetTextById(curGameObj.transform.Find("SortType1"), SORT_DEFAULT_TEXT_ID, (FriendGeneralLogicV2.SortMode != FriendGeneralLogicDataV2.FriendStateOnline) ? CommonMenuUIData.ColorGrayMedium : CommonMenuUIData.ColorOrange, true);
            CommonMenuUIData.SetTextById(curGameObj.transform.Find("SortType2"), SORT_TIME_TEXT_ID, (FriendGeneralLogicV2.SortMode != FriendGeneralLogicDataV2.FriendStateAway) ? CommonMenuUIData.ColorGrayMedium : CommonMenuUIData.ColorOrange, true);
            CommonMenuUIData.SetTextById(curGameObj.transform.Find("SortType3"), SORT_POWER_TEXT_ID, (FriendGeneralLogicV2.SortMode != FriendGeneralLogicDataV2.FriendStateBusy) ? CommonMenuUIData.ColorGrayMedium : CommonMenuUIData.ColorOrange, true);
            CommonMenuUIData.SetTextById(curGameObj.transform.Find("SortType4"), SORT_LEVEL_TEXT_ID, (FriendGeneralLogicV2.SortMode != FriendGeneralLogicDataV2.FriendStateOffline) ? CommonMenuUIData.ColorGrayMedium : CommonMenuUIData.ColorOrange, true);

            ((MonoSortPanel)curGameObj.GetComponent(typeof(MonoSortPanel))).AddSortPanelButton(curGameObj.transform.Find("SortType1"), (Boo.Lang.ICallable)new ButtonCallback(SortButton1CallBack));
            ((MonoSortPanel)curGameObj.GetComponent(typeof(MonoSortPanel))).AddSortPanelButton(curGameObj.transform.Find("SortType2"), (Boo.Lang.ICallable)new ButtonCallback(SortButton2CallBack));
            ((MonoSortPanel)curGameObj.GetComponent(typeof(MonoSortPanel))).AddSortPanelButton(curGameObj.transform.Find("SortType3"), (Boo.Lang.ICallable)new ButtonCallback(SortButton3CallBack));
            ((MonoSortPanel)curGameObj.GetComponent(typeof(MonoSortPanel))).AddSortPanelButton(curGameObj.transform.Find("SortType4"), (Boo.Lang.ICallable)new ButtonCallback(SortButton4CallBack));
        }
        else
            ((MonoSortPanel)GameObject.FindWithTag("SortPanel").GetComponent(typeof(MonoSortPanel))).Destroy();

    }

    /// <summary>
    /// Stores one sort mode and calls Refresh, which rebuilds the page from data under the new mode
    /// while keeping the scroll offset; the other three callbacks differ only in the mode stored.
    /// </summary>
    public virtual void SortButton1CallBack()
    {
        FriendGeneralLogicV2.SetSortMode(FriendGeneralLogicDataV2.FriendStateOnline);
        Refresh();
    }

    public virtual void SortButton2CallBack()
    {
        FriendGeneralLogicV2.SetSortMode(FriendGeneralLogicDataV2.FriendStateAway);
        Refresh();
    }
    public virtual void SortButton3CallBack()
    {
        FriendGeneralLogicV2.SetSortMode(FriendGeneralLogicDataV2.FriendStateBusy);
        Refresh();
    }

    public virtual void SortButton4CallBack()
    {
        FriendGeneralLogicV2.SetSortMode(FriendGeneralLogicDataV2.FriendStateOffline);
        Refresh();
    }

    /// <summary>
    /// Copies the scroller's current offset into this scenario's static slot; an unknown scenario
    /// throws, which also aborts Refresh and Destroy.
    /// </summary>
    private void saveCurScrollPos()
    {
        if (_scanior == DIRECTLY_VIEW_BOX)
            _curScrollPosYFriendBox = _scroller.GetScrollY();
        else if (_scanior == SEND_MSG_BOX)
            _curScrollPosYMessageBox = _scroller.GetScrollY();
        else if (_scanior == CHOOSE_FIGHT_FRIEND_BOX)
            _curScrollPosYFightBox = _scroller.GetScrollY();
        else if (_scanior == PVP_FRIEND_VIEW_BOX)
            _curScrollPosYPvPFriendBox = _scroller.GetScrollY();
        else if (_scanior == PVP_COMMUNITY_VIEW_BOX)
            _curScrollPosYPvPCommunityBox = _scroller.GetScrollY();
        else if (_scanior == CHOOSE_FIGHT_COMMUNITY_BOX)
            _curScrollPosYFightCommunityBox = _scroller.GetScrollY();
        else if (_scanior == CHOOSE_FIGHT_WORLDBOSS)
            _curScrollPosYFightWorldBossBox = _scroller.GetScrollY();
        else
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }

    /// <summary>
    /// Applies this scenario's saved offset only when it is non-zero, so a fresh or reset slot
    /// leaves the scroller at its starting position. The slot is then overwritten with whatever
    /// setPosition returns.
    /// </summary>
    private void loadCurScrollPos()
    {
        if (_scanior == DIRECTLY_VIEW_BOX)
        {
            if (_curScrollPosYFriendBox != 0)
                _curScrollPosYFriendBox = _scroller.setPosition(_curScrollPosYFriendBox);
        }
        else if (_scanior == SEND_MSG_BOX)
        {
            if (_curScrollPosYMessageBox != 0)
                _curScrollPosYMessageBox = _scroller.setPosition(_curScrollPosYMessageBox);
        }
        else if (_scanior == CHOOSE_FIGHT_FRIEND_BOX)
        {
            if (_curScrollPosYFightBox != 0)
                _curScrollPosYFightBox = _scroller.setPosition(_curScrollPosYFightBox);
        }
        else if (_scanior == PVP_FRIEND_VIEW_BOX)
        {
            if (_curScrollPosYPvPFriendBox != 0)
                _curScrollPosYPvPFriendBox = _scroller.setPosition(_curScrollPosYPvPFriendBox);
        }
        else if (_scanior == PVP_COMMUNITY_VIEW_BOX)
        {
            if (_curScrollPosYPvPCommunityBox != 0)
                _curScrollPosYPvPCommunityBox = _scroller.setPosition(_curScrollPosYPvPCommunityBox);
        }
        else if (_scanior == CHOOSE_FIGHT_COMMUNITY_BOX)
        {
            if (_curScrollPosYFightCommunityBox != 0)
                _curScrollPosYFightCommunityBox = _scroller.setPosition(_curScrollPosYFightCommunityBox);
        }
        else if (_scanior == CHOOSE_FIGHT_WORLDBOSS)
        {
            if (_curScrollPosYFightWorldBossBox != 0)
                _curScrollPosYFightWorldBossBox = _scroller.setPosition(_curScrollPosYFightWorldBossBox);
        }
        else
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }

    //the only way to reset the scroll position is through this func
    public static void ResetFightCurScrollerPos()
    {
        // Zeroing the slot makes loadCurScrollPos skip the friend-fight restore, so the next such
        // page opens at its start unless an offset is saved again first. The world-boss and
        // community fight slots have no such reset.
        _curScrollPosYFightBox = 0;
    }

    public static void ClearCachedMemberFriends()
    {
        // Empties the static member cache, so the next member tap looks up the friend list or
        // requests the player data again.
        _memberFriendsList.Clear();
    }

    /// <summary>
    /// Stores the level, its mode and the saved-stamina flag for the detail dialogs and
    /// BackCallBack; it does not rebuild the page.
    /// </summary>
    public virtual void SetLevel(LevelMetaDataV2 level, int mode, bool useStaminaSaved)
    {
        _level = level;
        _levelMode = mode;
        _useStaminaSaved = useStaminaSaved;
    }
}
