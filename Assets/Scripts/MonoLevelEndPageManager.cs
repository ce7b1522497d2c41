/// <summary>
/// Runs the results page shown after a level ends. Init must be called before the first Update,
/// because Update reads _frames and the drop arrays that Init creates, and Start caches the
/// experience bar geometry that Update's fill math uses. InitForLevelEnd reads the level, drop and
/// reward data from LevelGeneralLogicV2 and LevelScorer, fills the labels, and builds one icon
/// frame per drop, leaving almost all of it at zero scale. Update then treats zero scale as "not
/// shown yet" and uses one shared countdown, _textShowTimeLeft, to reveal the coins, the
/// experience, the level bar, a result panel chosen by level type, the equipment label and the
/// frames one at a time, while _increment advances the number count-ups. The bar animation writes
/// level and experience into LevelGeneralLogicV2 for a while and then restores the captured
/// originals; Destroy tears down the button, frames, count-ups and the game object, and both button
/// callbacks call it before opening the next dialog.
/// </summary>
[System.Serializable]
public class MonoLevelEndPageManager : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Left edge of the drop grid in world units. It has no initializer here, so it keeps the int
    /// default of 0 unless something assigns it, and the frame x positions are computed from that.
    /// </summary>
    [System.NonSerialized]
    public static int FRAME_X_START;
    /// <summary>
    /// Entry mode given to Init. BackCallBack checks it again, and FROM_MAP_TO_LEVEL_END is the
    /// only value either method handles.
    /// </summary>
    private int _scanior;
    /// <summary>
    /// Created in InitForLevelEnd and set back to null by Destroy, which is why Update,
    /// HideBehindFG and UnHideBehindFG check it before use.
    /// </summary>
    private BackButton _backButton;
    /// <summary>
    /// One frame per drop, at the same index as the entries in _dropID, _dropLevel, _dropStar and
    /// _dropHadAcquired.
    /// </summary>
    private System.Collections.Generic.List<EquipmentOnlyIconFrame> _frames;
    /// <summary>
    /// Shared driver for every number count-up on the page. Init creates it only when null, Destroy
    /// finishes it and sets it to null, and every AddText call is guarded against null.
    /// </summary>
    private TextNumIncrement _increment;
    /// <summary>
    /// Assigned 2 in the constructor. Every count-up and the experience bar animation run over this
    /// many seconds.
    /// </summary>
    private float DURATION;
    /// <summary>
    /// Experience bar countdown. It starts at 0 and is set to DURATION only when LvText is
    /// revealed, and Update animates the bar only while it is positive.
    /// </summary>
    private float _timeLeft;
    /// <summary>
    /// Width scale of InnerMiddle when the bar is full, read from the prefab in Start.
    /// </summary>
    private float _expBarFullScale;
    /// <summary>
    /// InnerRight's local x when the bar is full, read in Start.
    /// </summary>
    private float _expBarRightPositionMax;
    /// <summary>
    /// InnerRight's local x when the bar is empty: InnerLeft's x plus EXP_BAR_LEFT_OFFSET.
    /// </summary>
    private float _expBarRightPositionMin;
    /// <summary>
    /// Player level when the page opened, used as the fixed baseline for the stat gain rows shown
    /// on level-up.
    /// </summary>
    private int _expLevelBefore;
    /// <summary>
    /// Level-up pulse countdown. Each level-up sets it to LEVEL_UP_EFFECT_DURATION, and frames
    /// without a level-up run it down to 0.
    /// </summary>
    private float _levelUpEffectTimeLeft;
    /// <summary>
    /// Shared reveal countdown. Each reveal step waits until it reaches 0 or below, shows one
    /// element, and then reloads it, so the reveals come one after another.
    /// </summary>
    private float _textShowTimeLeft;
    /// <summary>
    /// Index of the next frame to reveal. It moves up by one per reveal and stops at _frames.Count.
    /// </summary>
    private int _equipmentIndexToShow;
    /// <summary>
    /// Level id from LevelGeneralLogicV2. It indexes both GetAllLevels() and
    /// MapGeneralLogicDataV2.mapMetaData.
    /// </summary>
    private int _levelID;
    /// <summary>
    /// Level mode from LevelGeneralLogicV2, passed to the map metadata title lookup.
    /// </summary>
    private int _levelMode;
    /// <summary>
    /// Drop ids, with any challenge rewards appended after them. Its length sets the number of
    /// frames and the grid layout.
    /// </summary>
    private int[] _dropID;
    /// <summary>
    /// Drop levels, parallel to _dropID and passed to each frame.
    /// </summary>
    private int[] _dropLevel;
    /// <summary>
    /// Drop star counts, parallel to _dropID. They are passed to each frame and read by
    /// HasStarEquipment.
    /// </summary>
    private int[] _dropStar;
    /// <summary>
    /// Whether each drop was already owned, parallel to _dropID. A false entry starts the show
    /// animation when that frame is revealed.
    /// </summary>
    private bool[] _dropHadAcquired;
    /// <summary>
    /// Back button z saved by HideBehindFG for UnHideBehindFG.
    /// </summary>
    private float _backButtonPosZ;
    /// <summary>
    /// Page z saved by HideBehindFG for UnHideBehindFG.
    /// </summary>
    private float _pagePosZ;
    /// <summary>
    /// Player level captured in InitForLevelEnd and written back once the bar animation is idle.
    /// </summary>
    private int _originalLevel;
    /// <summary>
    /// Experience captured in InitForLevelEnd and truncated to int by the cast there. It is written
    /// back as a float once the bar animation is idle.
    /// </summary>
    private int _originalExp;

    public MonoLevelEndPageManager() {
        // Set here rather than in a field initializer, so each instance starts with 2 seconds.
        this.DURATION = 2f;
    }


    /// <summary>
    /// The *_TEXT_ID values are ids given to LocalizationGeneralLogicData.GetText or
    /// CommonMenuUIData.SetTextById. This class uses them for nothing but that lookup.
    /// </summary>
    [System.NonSerialized]
    public static int LV_TEXT_ID = 10024;
    [System.NonSerialized]
    public static int SOFT_COIN_TEXT_ID = 10046;
    [System.NonSerialized]
    public static int HARD_COIN_TEXT_ID = 10047;
    [System.NonSerialized]
    public static int EXP_TEXT_ID = 10048;
    [System.NonSerialized]
    public static int LV_UP_TEXT_ID = 10049;
    [System.NonSerialized]
    public static int EQUIPMENT_TEXT_ID = 10050;
    [System.NonSerialized]
    public static int STAMINA_TEXT_ID = 10051;
    [System.NonSerialized]
    public static int WEIGHT_TEXT_ID = 10052;
    [System.NonSerialized]
    public static int HP_TEXT_ID = 10053;
    [System.NonSerialized]
    public static int FRIEND_TEXT_ID = 10292;
    [System.NonSerialized]
    public static int POINT_TEXT_ID = 10453;
    [System.NonSerialized]
    public static int BUFF_TEXT_ID = 10693;
    [System.NonSerialized]
    public static int COMMUNITY_LEVEL_PROGRESS_TEXT_ID = 10754;
    [System.NonSerialized]
    public static int COMMUNITY_LEVEL_CONTRIBUTION_TEXT_ID = 10779;
    [System.NonSerialized]
    public static int CHALLENGE_REWARD_DONE_TEXT_ID = 10944;
    /// <summary>
    /// Column spacing in world units. When there are eight drops or fewer it is also added once as
    /// the horizontal shift of the grid.
    /// </summary>
    [System.NonSerialized]
    public static int FRAME_X_DISTANCE = 100;
    /// <summary>
    /// Row spacing. It is negative, so each new row sits lower; row 1 starts 100 below frameStartY.
    /// </summary>
    [System.NonSerialized]
    public static int FRAME_Y_DISTANCE = -100;
    /// <summary>
    /// Default y of the first frame row. InitEquipmentFrames shifts it for most level types.
    /// </summary>
    [System.NonSerialized]
    public static int FRAME_Y_START = -5;
    /// <summary>
    /// The only scanior value that Init and BackCallBack accept.
    /// </summary>
    [System.NonSerialized]
    public static int FROM_MAP_TO_LEVEL_END = 1;
    /// <summary>
    /// Moves the empty-bar position of InnerRight 6 units left of InnerLeft.
    /// </summary>
    [System.NonSerialized]
    private static float EXP_BAR_LEFT_OFFSET = -6f;
    /// <summary>
    /// Length in seconds of one level-up pulse of the stat texts.
    /// </summary>
    [System.NonSerialized]
    private static float LEVEL_UP_EFFECT_DURATION = 0.1f;
    /// <summary>
    /// Peak scale of the level-up pulse, reached halfway through it.
    /// </summary>
    [System.NonSerialized]
    private static float LEVEL_UP_EFFECT_SCALE = 10f;
    /// <summary>
    /// Normal scale of every revealed text element. The pulse moves between this value and
    /// LEVEL_UP_EFFECT_SCALE.
    /// </summary>
    [System.NonSerialized]
    private static float TEXT_SCALE = 7.5f;
    /// <summary>
    /// Seconds between one reveal and the next, also used as the first delay after InitForLevelEnd.
    /// </summary>
    [System.NonSerialized]
    private static float TEXT_SHOW_INTERVAL = 0.3f;
    /// <summary>
    /// z given to the page and the back button by HideBehindFG.
    /// </summary>
    [System.NonSerialized]
    private static float HIDE_BEHIND_FG_Z = 150f;
    /// <summary>
    /// How far the equipment label and frames move down for izt levels.
    /// </summary>
    [System.NonSerialized]
    private static float WORLD_BOSS_EQUIPMENT_OFFSET_Y = 200f;
    [System.NonSerialized]
    private static int WORLD_BOSS_DAMAGE_TEXT_ID = 10826;
    [System.NonSerialized]
    private static int WORLD_BOSS_TIME_TEXT_ID = 10827;
    [System.NonSerialized]
    private static int WORLD_BOSS_POINTS_TEXT_ID = 10844;
    /// <summary>
    /// How far the equipment label and frames move down for izu levels.
    /// </summary>
    [System.NonSerialized]
    private static float INSIDE_WORLD_EQUIPMENT_OFFSET_Y = 150f;
    [System.NonSerialized]
    private static int INSIDE_POINT_LABEL_TEXT_ID = 10921;
    [System.NonSerialized]
    private static int CHALLENGE_RATIO_LABEL_TEXT_ID = 10922;
    [System.NonSerialized]
    private static int FINAL_POINT_LABEL_TEXT_ID = 10923;
    [System.NonSerialized]
    private static int COIN_LABEL_TEXT_ID = 10924;
    [System.NonSerialized]
    private static int CHALLENGE_LIST_LABEL_TEXT_ID = 10925;
    /// <summary>
    /// Seconds the izu challenge list stays up before the ratio and final points replace it.
    /// </summary>
    [System.NonSerialized]
    private static float CHALLENGE_LIST_SHOW_TIME = 3f;
    /// <summary>
    /// Seconds the izu final points stay up before the rank icon appears.
    /// </summary>
    [System.NonSerialized]
    private static float FINAL_POINT_SHOW_TIME = 2.5f;
    /// <summary>
    /// Seconds after the izu rank icon before the coin row appears.
    /// </summary>
    [System.NonSerialized]
    private static float RANK_SHOW_TIME = 1.5f;
    public virtual void Awake() {
    }
    /// <summary>
    /// Runs once before the first Update. It reads the bar geometry from the prefab's layout before
    /// any animation moves InnerRight or rescales InnerMiddle, so the cached full and empty values
    /// match the unmodified bar.
    /// </summary>
    public virtual void Start() {
        // Shows the shared GeneralFG object by giving it the large scale. Destroy zeroes it again.
        UnityEngine.GameObject.Find("GeneralFG").transform.localScale = CommonMenuUIData.ScaleLarge;
        this._expBarFullScale = this.transform.Find("EXPProgressBar/InnerMiddle").localScale.x;
        this._expBarRightPositionMax = this.transform.Find("EXPProgressBar/InnerRight").localPosition.x;
        // Example: InnerLeft at x 20 gives an empty position of 14, so a fill ratio of 0 puts
        // InnerRight at 14.
        this._expBarRightPositionMin = this.transform.Find("EXPProgressBar/InnerLeft").localPosition.x + MonoLevelEndPageManager.EXP_BAR_LEFT_OFFSET;
    }
    /// <summary>
    /// Only FROM_MAP_TO_LEVEL_END is accepted. Any other scanior throws. _frames is recreated on
    /// each call, but the existing _increment is reused.
    /// </summary>
    public virtual void Init(int scanior) {
        // Stored before the mode check, so the value is already set even when the check below
        // throws.
        this._scanior = scanior;
        if (this._increment == null) {
            this._increment = new TextNumIncrement();
        }
        // A new list is made on each call. Frames held by an earlier list are neither reused nor
        // destroyed here.
        this._frames = new System.Collections.Generic.List<EquipmentOnlyIconFrame>();
        int mode = this._scanior;
        // The mode is compared against the one accepted value. An unknown mode throws instead of
        // leaving the page half built.
        if (mode == MonoLevelEndPageManager.FROM_MAP_TO_LEVEL_END) {
            this.InitForLevelEnd();
        } else {
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }
    /// <summary>
    /// Reads the finished level's data and builds the page. The level id and mode must be read
    /// first, because InitTitleText and the metadata check use them, and BuildDropLists must run
    /// before InitEquipmentFrames, which sizes the grid from _dropID.
    /// </summary>
    public virtual void InitForLevelEnd() {
        this._levelID = LevelGeneralLogicV2.GetLevelId();
        this._levelMode = LevelGeneralLogicV2.GetLevelMode();
        // Fills the four parallel drop arrays that InitEquipmentFrames and Update index together.
        this.BuildDropLists();
        this._originalLevel = LevelGeneralLogicV2.GetLifeCount();
        // The real level and experience are captured before Update animates them. They are
        // restored after the bar animation.
        this._originalExp = (int)LevelGeneralLogicV2.GetTimeScale();
        // Holds the same value as _originalLevel here, but it has a different role: it is the
        // fixed baseline for stat differences, while _originalLevel is the value written back.
        this._expLevelBefore = LevelGeneralLogicV2.GetLifeCount();
        // The first reveal, the coin text, comes TEXT_SHOW_INTERVAL seconds after the page opens.
        this._textShowTimeLeft = MonoLevelEndPageManager.TEXT_SHOW_INTERVAL;
        // Frame reveals start at the first drop.
        this._equipmentIndexToShow = 0;
        // Once the level's stored value reaches jah, the weak guide kwt is marked off if it is
        // still pending.
        if (MapGeneralLogicDataV2.mapMetaData[this._levelID].GetLvStage() >= MapGeneralLogicDataV2.jah) {
            if (WeakGuideGeneralLogic.kww(WeakGuideGeneralLogic.kwt)) {
                WeakGuideGeneralLogic.rhx(WeakGuideGeneralLogic.kwt);
            }
        }
        // The back button is created as a separate root object, not a child of the page. Destroy
        // removes it through DestroyButton, and HideBehindFG moves it on its own.
        UnityEngine.GameObject backButtonObject = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as UnityEngine.GameObject;
        // Presses are delivered through _backButton.ProcessInput in Update and end in
        // BackCallBack.
        this._backButton = new BackButton(backButtonObject.transform, new CompilerGenerated.ButtonCallback(this.BackCallBack));
        UnityEngine.Vector3 backButtonPosition = backButtonObject.transform.position;
        // Pulls the back button slightly toward the camera so it draws in front of the page.
        backButtonPosition.z = -0.01f;
        backButtonObject.transform.position = backButtonPosition;
        // Each Init* method sets text content and zeroes the scale of what it builds, so nothing
        // shows until Update reveals it.
        this.InitTitleText();
        this.InitSoftCoinText();
        this.InitExpTexts();
        this.InitLevelUpTexts();
        this.InitEquipmentFrames();
    }
    /// <summary>
    /// Builds the parallel drop arrays (id, level, star, acquired flag). They must stay the same
    /// length because InitEquipmentFrames and Update index them together.
    /// </summary>
    private void BuildDropLists() {
        // The four LevelScorer arrays are read as parallel columns, so index i of each describes
        // the same drop. They are copied into lists so rewards can be appended.
        System.Collections.Generic.List<int> dropIds = new System.Collections.Generic.List<int>(LevelScorer.GetUnitIds());
        System.Collections.Generic.List<int> dropLevels = new System.Collections.Generic.List<int>(LevelScorer.GetSlotIds());
        System.Collections.Generic.List<int> dropStars = new System.Collections.Generic.List<int>(LevelScorer.GetKillCounts());
        System.Collections.Generic.List<bool> dropAcquired = new System.Collections.Generic.List<bool>(LevelScorer.GetSpecialFlags());
        // For izu and izv levels, challenge rewards are appended after the normal drops. Their
        // acquired flag comes from whether the player already owns the id.
        if (MapGeneralLogicDataV2.izu == LevelGeneralLogicV2.GetLevelType() || MapGeneralLogicDataV2.izv == LevelGeneralLogicV2.GetLevelType()) {
            // Reward ids, levels and stars come from three separate LevelGeneralLogicV2 getters
            // and are treated as parallel in the same way.
            System.Collections.Generic.List<int> rewardIds = new System.Collections.Generic.List<int>(LevelGeneralLogicV2.GetAllyOrder());
            System.Collections.Generic.List<int> rewardLevels = new System.Collections.Generic.List<int>(LevelGeneralLogicV2.GetEnemyOrder());
            System.Collections.Generic.List<int> rewardStars = new System.Collections.Generic.List<int>(LevelGeneralLogicV2.GetReserveOrder());
            System.Collections.Generic.List<bool> rewardAcquired = new System.Collections.Generic.List<bool>();
            // Read once before the loop. Each reward's flag reflects ownership at the moment the
            // page opens.
            System.Collections.Generic.HashSet<int> acquiredIds = EquipmentGeneralLogic.GetAcquiredIds();
            // Adds one flag per reward id, in the same order. A duplicated id gets the same flag
            // at both positions.
            foreach (int rewardId in rewardIds) {
                rewardAcquired.Add(acquiredIds.Contains(rewardId));
            }
            // Rewards go after the normal drops, so they fill the later grid slots and are
            // revealed last.
            dropIds.AddRange(rewardIds);
            dropLevels.AddRange(rewardLevels);
            dropStars.AddRange(rewardStars);
            dropAcquired.AddRange(rewardAcquired);
        }
        // Fixed-length copies. From here on, the frame count and every parallel index are set by
        // these arrays.
        this._dropID = dropIds.ToArray();
        this._dropLevel = dropLevels.ToArray();
        this._dropStar = dropStars.ToArray();
        this._dropHadAcquired = dropAcquired.ToArray();
    }
    private void InitSoftCoinText() {
        // Zero scale is the flag Update checks to decide that the coin text is still waiting for
        // its reveal.
        this.transform.Find("SoftCoinText").localScale = UnityEngine.Vector3.zero;
        // Only the buff label's text is set here. Update gives it TEXT_SCALE, and only in auto
        // battle.
        CommonMenuUIData.SetTextById(this.transform.Find("SoftCoinBuffText"), MonoLevelEndPageManager.BUFF_TEXT_ID, CommonMenuUIData.ColorOrange, true);
    }
    /// <summary>
    /// Sets and hides the level, experience and bar elements. LvText shows the level as it is
    /// before any animation.
    /// </summary>
    private void InitExpTexts() {
        // The level number is appended straight after the localized label, with no separator added
        // here.
        CommonMenuUIData.SetTextWithFont(this.transform.Find("LvText"), LocalizationGeneralLogicData.GetText(MonoLevelEndPageManager.LV_TEXT_ID) + LevelGeneralLogicV2.GetLifeCount(), CommonMenuUIData.ColorWhite, true);
        CommonMenuUIData.SetTextById(this.transform.Find("EXPBuffText"), MonoLevelEndPageManager.BUFF_TEXT_ID, CommonMenuUIData.ColorOrange, true);
        this.transform.Find("EXPText").localScale = UnityEngine.Vector3.zero;
        // LvText's zero scale is the gate Update uses to start the bar animation.
        this.transform.Find("LvText").localScale = UnityEngine.Vector3.zero;
        // The bar itself is revealed at scale one, not TEXT_SCALE, when LvText appears.
        this.transform.Find("EXPProgressBar").localScale = UnityEngine.Vector3.zero;
        this.transform.Find("EXPBuffText").localScale = UnityEngine.Vector3.zero;
    }
    /// <summary>
    /// Picks the title source by level type. izu reads the level list, izq and izv read map
    /// metadata and fill in a progress number, and every other type reads map metadata as it is.
    /// </summary>
    private void InitTitleText() {
        string title = string.Empty;
        if (MapGeneralLogicDataV2.izu == LevelGeneralLogicV2.GetLevelType()) {
            // The izu title comes from the GetAllLevels entry at _levelID.
            LevelMetaDataV2[] levels = MapGeneralLogicV2.GetAllLevels();
            // A null entry leaves the title as the empty string set above.
            if (levels[this._levelID] != null) {
                title = levels[this._levelID].__n3da5c199770b6698291ece54();
            }
        } else {
            if (MapGeneralLogicDataV2.izq == LevelGeneralLogicV2.GetLevelType() || MapGeneralLogicDataV2.izv == LevelGeneralLogicV2.GetLevelType()) {
                // The metadata method returns a string that ParseTextId turns into a text id, and
                // GetText then localizes it.
                title = MapGeneralLogicDataV2.mapMetaData[this._levelID].__ndf5a59a3fc11519aaa5e9566(this._levelMode);
                title = LocalizationGeneralLogicData.GetText(LocalizationGeneralLogicData.ParseTextId(title));
                // In izq and izv titles, "#1" is replaced with the 1-based progress. Example:
                // progress 4 shows 5.
                System.Text.RegularExpressions.Regex placeholder = new System.Text.RegularExpressions.Regex("#1");
                // A title without the placeholder is left unchanged.
                if (placeholder.IsMatch(title)) {
                    title = placeholder.Replace(title, string.Empty + (LevelGeneralLogicV2.GetProgress() + 1));
                }
            } else {
                title = MapGeneralLogicDataV2.mapMetaData[this._levelID].__ndf5a59a3fc11519aaa5e9566(this._levelMode);
                title = LocalizationGeneralLogicData.GetText(LocalizationGeneralLogicData.ParseTextId(title));
            }
        }
        CommonMenuUIData.SetTextWithFont(this.transform.Find("TitleText"), title, CommonMenuUIData.ColorWhite, true);
    }
    /// <summary>
    /// Sets the level-up labels without numbers and hides them. Update rewrites each one with the
    /// gain and reveals them on the first level-up.
    /// </summary>
    private void InitLevelUpTexts() {
        CommonMenuUIData.SetTextWithFont(this.transform.Find("LvUpText"), LocalizationGeneralLogicData.GetText(MonoLevelEndPageManager.LV_UP_TEXT_ID), CommonMenuUIData.ColorWhite, true);
        CommonMenuUIData.SetTextWithFont(this.transform.Find("StaminaText"), LocalizationGeneralLogicData.GetText(MonoLevelEndPageManager.STAMINA_TEXT_ID), CommonMenuUIData.ColorWhite, true);
        CommonMenuUIData.SetTextWithFont(this.transform.Find("WeightText"), LocalizationGeneralLogicData.GetText(MonoLevelEndPageManager.WEIGHT_TEXT_ID), CommonMenuUIData.ColorWhite, true);
        CommonMenuUIData.SetTextWithFont(this.transform.Find("FriendText"), LocalizationGeneralLogicData.GetText(MonoLevelEndPageManager.FRIEND_TEXT_ID), CommonMenuUIData.ColorWhite, true);
        CommonMenuUIData.SetTextWithFont(this.transform.Find("HPText"), LocalizationGeneralLogicData.GetText(MonoLevelEndPageManager.HP_TEXT_ID), CommonMenuUIData.ColorWhite, true);
        // These stay hidden for the whole visit if the bar never crosses a level.
        this.transform.Find("LvUpText").localScale = UnityEngine.Vector3.zero;
        this.transform.Find("StaminaText").localScale = UnityEngine.Vector3.zero;
        this.transform.Find("WeightText").localScale = UnityEngine.Vector3.zero;
        this.transform.Find("FriendText").localScale = UnityEngine.Vector3.zero;
        this.transform.Find("HPText").localScale = UnityEngine.Vector3.zero;
    }
    /// <summary>
    /// Chooses the label text, moves the label and the first frame row by level type, and then lays
    /// the frames out in a grid. Each frame starts hidden so Update can reveal it.
    /// </summary>
    private void InitEquipmentFrames() {
        int textId;
        // izu and izv show the challenge reward text because their arrays include the appended
        // rewards.
        if (MapGeneralLogicDataV2.izu == LevelGeneralLogicV2.GetLevelType() || MapGeneralLogicDataV2.izv == LevelGeneralLogicV2.GetLevelType()) {
            textId = MonoLevelEndPageManager.CHALLENGE_REWARD_DONE_TEXT_ID;
        } else {
            textId = MonoLevelEndPageManager.EQUIPMENT_TEXT_ID;
        }
        CommonMenuUIData.SetTextById(this.transform.Find("EquipmentText"), textId, CommonMenuUIData.ColorWhite, true);
        // Hidden until Update reveals it after the result panel.
        this.transform.Find("EquipmentText").localScale = UnityEngine.Vector3.zero;
        // Every branch below moves frameStartY and the label y by the same amount, so the frames
        // keep their spacing below the label.
        int frameStartY = MonoLevelEndPageManager.FRAME_Y_START;
        if (MapGeneralLogicDataV2.izq == LevelGeneralLogicV2.GetLevelType()) {
            // Moves the equipment label up to the EXP row and shifts the frame start Y by the same
            // amount, so the frames stay under the label.
            frameStartY = (int)(frameStartY - (this.transform.Find("EquipmentText").position.y - this.transform.Find("EXPText").position.y));
            UnityEngine.Vector3 equipmentTextPosition = this.transform.Find("EquipmentText").position;
            equipmentTextPosition.y = this.transform.Find("EXPText").position.y;
            this.transform.Find("EquipmentText").position = equipmentTextPosition;
        } else {
            if (MapGeneralLogicDataV2.izs == LevelGeneralLogicV2.GetLevelType()) {
                // GetRoundCounter is the same contribution value that ShowCommunityLevelResult
                // uses to show or hide its contribution row.
                if (LevelGeneralLogicV2.GetRoundCounter() > 0) {
                    // For izs with a contribution, the label and frames move up to the level row.
                    // Otherwise they move to the EXP row.
                    frameStartY = (int)(frameStartY - (this.transform.Find("EquipmentText").position.y - this.transform.Find("LvText").position.y));
                    UnityEngine.Vector3 equipmentTextPosition = this.transform.Find("EquipmentText").position;
                    equipmentTextPosition.y = this.transform.Find("LvText").position.y;
                    this.transform.Find("EquipmentText").position = equipmentTextPosition;
                } else {
                    frameStartY = (int)(frameStartY - (this.transform.Find("EquipmentText").position.y - this.transform.Find("EXPText").position.y));
                    UnityEngine.Vector3 equipmentTextPosition = this.transform.Find("EquipmentText").position;
                    equipmentTextPosition.y = this.transform.Find("EXPText").position.y;
                    this.transform.Find("EquipmentText").position = equipmentTextPosition;
                }
            } else {
                if (MapGeneralLogicDataV2.izt == LevelGeneralLogicV2.GetLevelType()) {
                    // Example: the default -5 becomes -205, and the label moves down 200 to match.
                    frameStartY = (int)(frameStartY - MonoLevelEndPageManager.WORLD_BOSS_EQUIPMENT_OFFSET_Y);
                    UnityEngine.Vector3 equipmentTextPosition = this.transform.Find("EquipmentText").position;
                    equipmentTextPosition.y = equipmentTextPosition.y - MonoLevelEndPageManager.WORLD_BOSS_EQUIPMENT_OFFSET_Y;
                    this.transform.Find("EquipmentText").position = equipmentTextPosition;
                } else {
                    if (MapGeneralLogicDataV2.izu == LevelGeneralLogicV2.GetLevelType()) {
                        // Example: the default -5 becomes -155, and the label moves down 150 to
                        // match.
                        frameStartY = (int)(frameStartY - MonoLevelEndPageManager.INSIDE_WORLD_EQUIPMENT_OFFSET_Y);
                        UnityEngine.Vector3 equipmentTextPosition = this.transform.Find("EquipmentText").position;
                        equipmentTextPosition.y = equipmentTextPosition.y - MonoLevelEndPageManager.INSIDE_WORLD_EQUIPMENT_OFFSET_Y;
                        this.transform.Find("EquipmentText").position = equipmentTextPosition;
                    } else {
                        if (MapGeneralLogicDataV2.izv == LevelGeneralLogicV2.GetLevelType()) {
                            // izv uses a fixed shift of 50. The default -5 becomes -55.
                            frameStartY -= 50;
                            UnityEngine.Vector3 equipmentTextPosition = this.transform.Find("EquipmentText").position;
                            equipmentTextPosition.y = equipmentTextPosition.y - 50f;
                            this.transform.Find("EquipmentText").position = equipmentTextPosition;
                        }
                    }
                }
            }
        }

        int dropCount = this._dropID.Length;
        // With up to 8 drops, the grid has 4 columns shifted right by one spacing. With more, it
        // has 5 columns starting at FRAME_X_START. Example: 10 drops give rows of 5 and 5, 100
        // units apart.
        int offsetX = dropCount <= 8 ? MonoLevelEndPageManager.FRAME_X_DISTANCE : 0;
        int columns = dropCount <= 8 ? 4 : 5;
        // Index i builds the frame for drop i, so frame, drop arrays and reveal order all share
        // one index.
        for (int index = 0; index < dropCount; index++) {
            int column = index % columns;
            int row = index / columns;
            // Each frame reports clicks through EquipmentFrameButtonCallBack and receives the
            // drop's id, level and star count.
            this._frames.Add(new EquipmentOnlyIconFrame(new CompilerGenerated.EquipmentCallback(this.EquipmentFrameButtonCallBack), this._dropID[index], this._dropLevel[index], this._dropStar[index]));
            // Example with six drops (four columns): index 5 gives column 1 and row 1, so x =
            // FRAME_X_START + 100 + 100 and y = frameStartY - 100. The frame's z is taken from the
            // equipment label.
            this._frames[index].GetTransform().position = new UnityEngine.Vector3(MonoLevelEndPageManager.FRAME_X_START + column * MonoLevelEndPageManager.FRAME_X_DISTANCE + offsetX, frameStartY + row * MonoLevelEndPageManager.FRAME_Y_DISTANCE, this.transform.Find("EquipmentText").position.z);
            // Setting the parent after placing the frame keeps the world position computed above,
            // because changing Transform.parent keeps world space.
            this._frames[index].GetTransform().parent = this.transform;
            // The icon is refreshed before the scale is zeroed, so the frame is ready when Update
            // reveals it.
            this._frames[index].RefreshIcon();
            // Frames start hidden at zero scale. Update reveals them one at a time.
            this._frames[index].GetTransform().localScale = UnityEngine.Vector3.zero;
        }
    }
    /// <summary>
    /// Per frame, it handles input, runs down the reveal timer, and reveals the coin, experience
    /// and level elements in order. It then either animates the bar or, once the bar is idle,
    /// restores the real values and reveals the type's result panel, the equipment label and the
    /// frames.
    /// </summary>
    public virtual void Update() {
        // While IsNetworkBusy reports true, or a quit dialog is open, the whole page freezes. No
        // timers advance and no input is handled.
        if (RequestStatusManager.IsNetworkBusy()) {
            return;
        }
        if (UnityEngine.GameObject.FindWithTag("QuitConfirmDialog") != null) {
            return;
        }
        // EquipmentFrameButtonCallBack can call Destroy from inside this loop. Destroy clears
        // _frames, so the Count check ends the loop.
        for (int index = 0; index < this._frames.Count; index++) {
            // Only frames that have already been revealed (non-zero scale) refresh their new mark.
            if (this._frames[index].GetTransform().localScale != UnityEngine.Vector3.zero) {
                this._frames[index].ProcessInput();
            }
        }
        // ProcessInput can reach BackCallBack and Destroy. Unity removes the object only at the
        // end of the frame, so the rest of this Update still runs, with _backButton and _increment
        // null and _frames empty.
        if (this._backButton != null) {
            this._backButton.ProcessInput();
        }
        if (UnityEngine.GameObject.FindWithTag("EquipmentShowAniPageManager") == null) {
            // The shared reveal timer only counts down while no equipment show animation is open,
            // so the reveal sequence pauses behind it.
            this._textShowTimeLeft -= UnityEngine.Time.deltaTime;
        }
        // Reveal order depends on zero scale meaning "not yet shown". Coin text comes first, then
        // EXP text, then the level and bar. Each one resets the shared interval, so at most one
        // appears per 0.3s.
        if (this.transform.Find("SoftCoinText").localScale == UnityEngine.Vector3.zero) {
            if (!(this._textShowTimeLeft > 0)) {
                // Raw coin count from GetThirdSlotCount. Example: 150 in auto battle is shown as
                // 300.
                int softCoins = LevelGeneralLogicV2.GetThirdSlotCount();
                if (LevelGeneralLogicV2.GetIsAutoBattle()) {
                    // In auto battle the shown coin amount is doubled, and the buff label appears
                    // beside it.
                    softCoins *= 2;
                }
                if (this._increment != null) {
                    // The count starts at 0 and ends at softCoins over DURATION. The localized
                    // label comes before the number in the format.
                    this._increment.AddText(this.transform.Find("SoftCoinText"), this.DURATION, 0, softCoins, LocalizationGeneralLogicData.GetText(MonoLevelEndPageManager.SOFT_COIN_TEXT_ID) + " %d", CommonMenuUIData.ColorWhite, true);
                }
                this.transform.Find("SoftCoinText").localScale = MonoLevelEndPageManager.TEXT_SCALE*UnityEngine.Vector3.one;
                if (LevelGeneralLogicV2.GetIsAutoBattle()) {
                    this.transform.Find("SoftCoinBuffText").localScale = MonoLevelEndPageManager.TEXT_SCALE*UnityEngine.Vector3.one;
                }
                // Reloading the timer before the next block keeps the experience text from
                // appearing in the same frame.
                this._textShowTimeLeft = MonoLevelEndPageManager.TEXT_SHOW_INTERVAL;
            }
        }
        if (this.transform.Find("EXPText").localScale == UnityEngine.Vector3.zero) {
            if (!(this._textShowTimeLeft > 0)) {
                // The same CalculateMaxSlots call is made again on every bar frame below, so the
                // text and the bar fill use one gained amount.
                int expGained = LevelGeneralLogicV2.CalculateMaxSlots(LevelGeneralLogicV2.GetIsAutoBattle());
                if (this._increment != null) {
                    this._increment.AddText(this.transform.Find("EXPText"), this.DURATION, 0, expGained, LocalizationGeneralLogicData.GetText(MonoLevelEndPageManager.EXP_TEXT_ID) + " %d", CommonMenuUIData.ColorWhite, true);
                }
                this.transform.Find("EXPText").localScale = MonoLevelEndPageManager.TEXT_SCALE*UnityEngine.Vector3.one;
                if (LevelGeneralLogicV2.GetIsAutoBattle()) {
                    this.transform.Find("EXPBuffText").localScale = MonoLevelEndPageManager.TEXT_SCALE*UnityEngine.Vector3.one;
                }
                // The level text and bar wait one more interval.
                this._textShowTimeLeft = MonoLevelEndPageManager.TEXT_SHOW_INTERVAL;
            }
        }
        if (this.transform.Find("LvText").localScale == UnityEngine.Vector3.zero) {
            if (!(this._textShowTimeLeft > 0)) {
                this.transform.Find("LvText").localScale = MonoLevelEndPageManager.TEXT_SCALE*UnityEngine.Vector3.one;
                // Showing the bar and starting _timeLeft in the same step makes the fill begin as
                // soon as the bar appears.
                this.transform.Find("EXPProgressBar").localScale = UnityEngine.Vector3.one;
                this._textShowTimeLeft = MonoLevelEndPageManager.TEXT_SHOW_INTERVAL;
                // Starting _timeLeft here begins the experience bar animation in the block below.
                this._timeLeft = this.DURATION;
            }
        }
        if (this._increment != null) {
            // Advances every registered count-up by one step each frame, including panel count-ups
            // added later.
            this._increment.UpdateTexts();
        }
        // Runs for DURATION seconds once LvText appears. Each frame fills the bar by
        // expGained*deltaTime/DURATION, so over the full 2 seconds the bar gains the whole
        // expGained. Example: expGained 200, deltaTime 0.02 gives a step of 2.
        if (!(this._timeLeft <= 0)) {
            this._timeLeft -= UnityEngine.Time.deltaTime;
            // The level is read back from LevelGeneralLogicV2 each frame, so it includes any
            // level-up written on an earlier frame.
            int level = LevelGeneralLogicV2.GetLifeCount();
            // Experience needed to fill the bar at the current level.
            int expForLevel = PlayerGeneralLogicDataV2.LevelExpTable[level];
            // Kept as a float, so fractional steps build up across frames instead of being lost.
            float currentExp = LevelGeneralLogicV2.GetTimeScale();
            int expGained = LevelGeneralLogicV2.CalculateMaxSlots(LevelGeneralLogicV2.GetIsAutoBattle());
            float expStep = expGained * UnityEngine.Time.deltaTime / this.DURATION;
            // At the level cap jej the bar is pinned to full (newExp = expForLevel) instead of
            // growing, so the cap is never passed and jek[level + 1] is never read there.
            float newExp = level != PlayerGeneralLogicDataV2.MaxLevel ? currentExp + expStep : expForLevel;
            // Crossing the threshold carries the overflow into the next level. Example: a level
            // needing 100, at 98 plus a step of 5, becomes level+1 with 3.
            if (!(newExp <= expForLevel)) {
                newExp -= expForLevel;
                // After the carry, the ratio below is measured against the next level's
                // requirement. At most one level is gained per frame, and any remainder still
                // above the new requirement carries again on the next frame.
                expForLevel = PlayerGeneralLogicDataV2.LevelExpTable[level + 1];
                // Level and experience are written back into LevelGeneralLogicV2 only to drive the
                // animation. They are restored from _originalLevel/_originalExp once the timer
                // ends.
                LevelGeneralLogicV2.SetLifeCount(level + 1);
                LevelGeneralLogicV2.SetTimeScale(newExp);
                // Restarts the pulse on every level-up. It then runs on the frames that follow
                // without a level-up.
                this._levelUpEffectTimeLeft = MonoLevelEndPageManager.LEVEL_UP_EFFECT_DURATION;
                // LvText is set to TEXT_SCALE here only as the starting size; the pulse animates
                // it on later frames.
                this.transform.Find("LvText").localScale = MonoLevelEndPageManager.TEXT_SCALE*UnityEngine.Vector3.one;
                this.transform.Find("LvUpText").localScale = MonoLevelEndPageManager.TEXT_SCALE*UnityEngine.Vector3.one;
                this.transform.Find("StaminaText").localScale = MonoLevelEndPageManager.TEXT_SCALE*UnityEngine.Vector3.one;
                this.transform.Find("WeightText").localScale = MonoLevelEndPageManager.TEXT_SCALE*UnityEngine.Vector3.one;
                this.transform.Find("FriendText").localScale = MonoLevelEndPageManager.TEXT_SCALE*UnityEngine.Vector3.one;
                this.transform.Find("HPText").localScale = MonoLevelEndPageManager.TEXT_SCALE*UnityEngine.Vector3.one;
                // Stat gains are measured from the level held when the page opened, not the
                // previous level. After two level-ups, each row shows the total gain across both.
                int staminaGain = PlayerGeneralLogicDataV2.InitialStaminaNum[level + 1] - PlayerGeneralLogicDataV2.InitialStaminaNum[this._expLevelBefore];
                int weightGain = PlayerGeneralLogicDataV2.jeo[level + 1] - PlayerGeneralLogicDataV2.jeo[this._expLevelBefore];
                int friendGain = PlayerGeneralLogicDataV2.jep[level + 1] - PlayerGeneralLogicDataV2.jep[this._expLevelBefore];
                int hpGain = PlayerGeneralLogicDataV2.LevelExpCapTable[level + 1] - PlayerGeneralLogicDataV2.LevelExpCapTable[this._expLevelBefore];
                // The new level number is appended to the localized label.
                CommonMenuUIData.SetTextWithFont(this.transform.Find("LvText"), LocalizationGeneralLogicData.GetText(MonoLevelEndPageManager.LV_TEXT_ID) + (level + 1), CommonMenuUIData.ColorWhite, true);
                CommonMenuUIData.SetTextWithFont(this.transform.Find("StaminaText"), LocalizationGeneralLogicData.GetText(MonoLevelEndPageManager.STAMINA_TEXT_ID) + staminaGain, CommonMenuUIData.ColorWhite, true);
                CommonMenuUIData.SetTextWithFont(this.transform.Find("WeightText"), LocalizationGeneralLogicData.GetText(MonoLevelEndPageManager.WEIGHT_TEXT_ID) + weightGain, CommonMenuUIData.ColorWhite, true);
                CommonMenuUIData.SetTextWithFont(this.transform.Find("FriendText"), LocalizationGeneralLogicData.GetText(MonoLevelEndPageManager.FRIEND_TEXT_ID) + friendGain, CommonMenuUIData.ColorWhite, true);
                CommonMenuUIData.SetTextWithFont(this.transform.Find("HPText"), LocalizationGeneralLogicData.GetText(MonoLevelEndPageManager.HP_TEXT_ID) + hpGain, CommonMenuUIData.ColorWhite, true);
                // One particle is spawned per level-up at the bar.
                UnityEngine.GameObject particle = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/ProgressBarAniParticle") as UnityEngine.GameObject);
                // Placed 100 units right of the bar's origin and slightly toward the camera.
                particle.transform.position = this.transform.Find("EXPProgressBar").position + new UnityEngine.Vector3(100f, 0f, -0.01f);
                particle.GetComponent<UnityEngine.Renderer>().materials[0].renderQueue = ParticleData.fim;
            } else {
                // No threshold was crossed, so only the experience is written back.
                LevelGeneralLogicV2.SetTimeScale(newExp);
                if (this._levelUpEffectTimeLeft > 0) {
                    // The remaining effect time is clamped at zero so the scale formulas below
                    // never see a negative time.
                    this._levelUpEffectTimeLeft = this._levelUpEffectTimeLeft - UnityEngine.Time.deltaTime >= 0 ? this._levelUpEffectTimeLeft - UnityEngine.Time.deltaTime : 0;
                    float effectScale = 0f;
                    // The pulse lasts LEVEL_UP_EFFECT_DURATION (0.1s). In the first half the scale
                    // grows from TEXT_SCALE 7.5 to 10. In the second half it shrinks back to 7.5.
                    // At 0.05s left it peaks at 10.
                    if (!(this._levelUpEffectTimeLeft <= MonoLevelEndPageManager.LEVEL_UP_EFFECT_DURATION / 2)) {
                        // Example: 0.08 s left gives (1 - 0.8) * 2 = 0.4, so the scale is 7.5 +
                        // 0.4 * 2.5 = 8.5.
                        effectScale = UnityEngine.Mathf.Lerp(MonoLevelEndPageManager.TEXT_SCALE, MonoLevelEndPageManager.LEVEL_UP_EFFECT_SCALE, (1 - this._levelUpEffectTimeLeft / MonoLevelEndPageManager.LEVEL_UP_EFFECT_DURATION) * 2);
                    } else {
                        // Example: 0.02 s left gives 1 - 0.4 = 0.6, so the scale is 10 - 0.6 * 2.5
                        // = 8.5. At 0 left it is back at 7.5.
                        effectScale = UnityEngine.Mathf.Lerp(MonoLevelEndPageManager.LEVEL_UP_EFFECT_SCALE, MonoLevelEndPageManager.TEXT_SCALE, 1f - 2 * this._levelUpEffectTimeLeft / MonoLevelEndPageManager.LEVEL_UP_EFFECT_DURATION);
                    }
                    this.transform.Find("LvText").localScale = effectScale*UnityEngine.Vector3.one;
                    this.transform.Find("LvUpText").localScale = effectScale*UnityEngine.Vector3.one;
                    this.transform.Find("StaminaText").localScale = effectScale*UnityEngine.Vector3.one;
                    this.transform.Find("WeightText").localScale = effectScale*UnityEngine.Vector3.one;
                    this.transform.Find("FriendText").localScale = effectScale*UnityEngine.Vector3.one;
                    this.transform.Find("HPText").localScale = effectScale*UnityEngine.Vector3.one;
                }
            }
            // Bar fill ratio, from 0 to 1. Example: 30 of 120 gives 0.25, so InnerRight sits a
            // quarter of the way from min to max and InnerMiddle is scaled to a quarter of its
            // full width.
            float ratio = newExp / expForLevel;
            // Linear from the empty position at ratio 0 to the full position at ratio 1.
            float rightPositionX = this._expBarRightPositionMin + (this._expBarRightPositionMax - this._expBarRightPositionMin) * ratio;
            UnityEngine.Vector3 rightPosition = this.transform.Find("EXPProgressBar/InnerRight").localPosition;
            rightPosition.x = rightPositionX;
            this.transform.Find("EXPProgressBar/InnerRight").localPosition = rightPosition;
            // InnerMiddle's width scales with the same ratio, so its right end meets InnerRight.
            float middleScaleX = this._expBarFullScale * ratio;
            UnityEngine.Vector3 middleScale = this.transform.Find("EXPProgressBar/InnerMiddle").localScale;
            middleScale.x = middleScaleX;
            this.transform.Find("EXPProgressBar/InnerMiddle").localScale = middleScale;
        } else {
            // Puts back the real level and experience that the bar animation changed.
            LevelGeneralLogicV2.SetLifeCount(this._originalLevel);
            LevelGeneralLogicV2.SetTimeScale((float)this._originalExp);
            // Each result panel is shown once: when its root is still at zero scale, the timer has
            // run out, and the level type matches.
            if (LevelGeneralLogicV2.GetLevelType() == MapGeneralLogicDataV2.izq) {
                if (!(this._textShowTimeLeft > 0)) {
                    if (this.transform.Find("InfiniteLevelResult").localScale == UnityEngine.Vector3.zero) {
                        this.ShowInfiniteLevelResult();
                        this._textShowTimeLeft = MonoLevelEndPageManager.TEXT_SHOW_INTERVAL;
                    }
                }
            }
            if (LevelGeneralLogicV2.GetLevelType() == MapGeneralLogicDataV2.izs) {
                if (!(this._textShowTimeLeft > 0)) {
                    if (this.transform.Find("CommunityLevelResult").localScale == UnityEngine.Vector3.zero) {
                        this.ShowCommunityLevelResult();
                        this._textShowTimeLeft = MonoLevelEndPageManager.TEXT_SHOW_INTERVAL;
                    }
                }
            }
            if (LevelGeneralLogicV2.GetLevelType() == MapGeneralLogicDataV2.izt) {
                if (!(this._textShowTimeLeft > 0)) {
                    if (this.transform.Find("WorldBossLevelResult").localScale == UnityEngine.Vector3.zero) {
                        this.ShowWorldBossLevelResult();
                        this._textShowTimeLeft = MonoLevelEndPageManager.TEXT_SHOW_INTERVAL;
                    }
                }
            }
            if (LevelGeneralLogicV2.GetLevelType() == MapGeneralLogicDataV2.izv) {
                if (!(this._textShowTimeLeft > 0)) {
                    if (this.transform.Find("InsideInfiniteLevelResult").localScale == UnityEngine.Vector3.zero) {
                        this.ShowInsideInfiniteLevelResult();
                        this._textShowTimeLeft = MonoLevelEndPageManager.TEXT_SHOW_INTERVAL;
                    }
                }
            }
            // izu's steps reload the timer themselves, and that reload holds back the equipment
            // label until the last izu step has started.
            if (LevelGeneralLogicV2.GetLevelType() == MapGeneralLogicDataV2.izu) {
                // The inside-world result keeps its own step chain and timers, so it is advanced
                // every frame rather than shown once.
                this.UpdateInsideWorldLevelResult();
            }
            // The equipment label follows the type's result panel, and it comes right after the
            // bar for types without a panel.
            if (!(this._textShowTimeLeft > 0)) {
                if (this.transform.Find("EquipmentText").localScale == UnityEngine.Vector3.zero) {
                    this.transform.Find("EquipmentText").localScale = MonoLevelEndPageManager.TEXT_SCALE*UnityEngine.Vector3.one;
                    this._textShowTimeLeft = MonoLevelEndPageManager.TEXT_SHOW_INTERVAL;
                }
            }
            // Reveals one drop frame per interval, in _dropID order. New items (not acquired
            // before) also start the show animation. The shared timer is paused while that
            // animation exists, so the next frame waits for it to close.
            if (!(this._textShowTimeLeft > 0)) {
                if (this._frames != null) {
                    if (this._equipmentIndexToShow < this._frames.Count) {
                        if (this._frames[this._equipmentIndexToShow] != null) {
                            // Scale 0.8 makes the frame visible. From now on Update also passes
                            // input to it, since only frames with a non-zero scale get
                            // ProcessInput.
                            this._frames[this._equipmentIndexToShow].GetTransform().localScale = 0.8f*UnityEngine.Vector3.one;
                            // _dropHadAcquired is indexed in parallel with _frames. BuildDropLists
                            // keeps every drop array the same length and order.
                            if (!this._dropHadAcquired[this._equipmentIndexToShow]) {
                                // Opening the show animation stops the timer at the earlier check
                                // until the animation object is gone.
                                this.ShowEquipmentAnimation(this._frames[this._equipmentIndexToShow].GetEquipmentId());
                            }
                            // Past the last frame the index equals _frames.Count, so no further
                            // frames are revealed.
                            this._equipmentIndexToShow++;
                            this._textShowTimeLeft = MonoLevelEndPageManager.TEXT_SHOW_INTERVAL;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Shows the izs panel. The progress text is set at once, and the contribution counts up or is
    /// hidden.
    /// </summary>
    private void ShowCommunityLevelResult() {
        this.transform.Find("CommunityLevelResult").localScale = UnityEngine.Vector3.one;
        int progress = LevelGeneralLogicV2.GetFifthSlotCount();
        // The progress value is in tenths of a percent. Example: 25 shows "+2.5%".
        string progressText = LocalizationGeneralLogicData.GetText(MonoLevelEndPageManager.COMMUNITY_LEVEL_PROGRESS_TEXT_ID) + " +" + (progress / 10f).ToString("0.0") + "%";
        CommonMenuUIData.SetTextWithFont(this.transform.Find("CommunityLevelResult/AddProgressText"), progressText, CommonMenuUIData.ColorWhite, true);
        // The same contribution value decided the equipment label's row in InitEquipmentFrames.
        int contribution = LevelGeneralLogicV2.GetRoundCounter();
        // When there is no contribution, its text is hidden and no count-up is started.
        if (contribution > 0) {
            if (this._increment != null) {
                this._increment.AddText(this.transform.Find("CommunityLevelResult/AddContributionText"), this.DURATION, 0, contribution, LocalizationGeneralLogicData.GetText(MonoLevelEndPageManager.COMMUNITY_LEVEL_CONTRIBUTION_TEXT_ID) + " %d", CommonMenuUIData.ColorWhite, true);
            }
        } else {
            this.transform.Find("CommunityLevelResult/AddContributionText").localScale = UnityEngine.Vector3.zero;
        }
    }
    /// <summary>
    /// Shows the izq panel with one points count-up from 0 to GetTurnCount.
    /// </summary>
    private void ShowInfiniteLevelResult() {
        this.transform.Find("InfiniteLevelResult").localScale = UnityEngine.Vector3.one;
        int points = LevelGeneralLogicV2.GetTurnCount();
        if (this._increment != null) {
            this._increment.AddText(this.transform.Find("InfiniteLevelResult/InfinitePtText"), this.DURATION, 0, points, LocalizationGeneralLogicData.GetText(MonoLevelEndPageManager.POINT_TEXT_ID) + " %d", CommonMenuUIData.ColorWhite, true);
        }
    }
    /// <summary>
    /// Shows the izv panel with a fixed label and a points count-up from 0 to GetRemainingTime.
    /// </summary>
    private void ShowInsideInfiniteLevelResult() {
        this.transform.Find("InsideInfiniteLevelResult").localScale = UnityEngine.Vector3.one;
        CommonMenuUIData.SetTextById(this.transform.Find("InsideInfiniteLevelResult/PointLabelText"), MonoLevelEndPageManager.INSIDE_POINT_LABEL_TEXT_ID, CommonMenuUIData.ColorWhite, true);
        int points = LevelGeneralLogicV2.GetRemainingTime();
        if (this._increment != null) {
            this._increment.AddText(this.transform.Find("InsideInfiniteLevelResult/PointNumText"), this.DURATION, 0, points, "%d", CommonMenuUIData.ColorOrange, true);
        }
    }
    /// <summary>
    /// Shows the izt panel. The three values are read first, and their count-ups run side by side
    /// over the same DURATION.
    /// </summary>
    private void ShowWorldBossLevelResult() {
        int damage = LevelGeneralLogicV2.GetReviveCount();
        int time = LevelGeneralLogicV2.GetAttackCount();
        int points = LevelGeneralLogicV2.GetDefenseCount();
        this.transform.Find("WorldBossLevelResult").localScale = UnityEngine.Vector3.one;
        CommonMenuUIData.SetTextById(this.transform.Find("WorldBossLevelResult/DamageText"), MonoLevelEndPageManager.WORLD_BOSS_DAMAGE_TEXT_ID, CommonMenuUIData.ColorWhite, true);
        CommonMenuUIData.SetTextById(this.transform.Find("WorldBossLevelResult/TimeText"), MonoLevelEndPageManager.WORLD_BOSS_TIME_TEXT_ID, CommonMenuUIData.ColorWhite, true);
        CommonMenuUIData.SetTextById(this.transform.Find("WorldBossLevelResult/PointsText"), MonoLevelEndPageManager.WORLD_BOSS_POINTS_TEXT_ID, CommonMenuUIData.ColorWhite, true);
        if (this._increment != null) {
            this._increment.AddText(this.transform.Find("WorldBossLevelResult/DamageValueText"), this.DURATION, 0, damage, "%d", CommonMenuUIData.ColorOrange, false);
            this._increment.AddText(this.transform.Find("WorldBossLevelResult/TimeValueText"), this.DURATION, 0, time, "%d", CommonMenuUIData.ColorOrange, false);
            this._increment.AddText(this.transform.Find("WorldBossLevelResult/PointsValueText"), this.DURATION, 0, points, "%d", CommonMenuUIData.ColorOrange, false);
        }
    }
    /// <summary>
    /// Runs every frame for izu once the bar is idle. Four steps are chained: the challenge list
    /// for 3 s, the ratio and final points for 2.5 s, the rank icon for 1.5 s, and the coin row.
    /// Each step fires once, when its own node is still at zero scale and the shared timer has run
    /// out.
    /// </summary>
    private void UpdateInsideWorldLevelResult() {
        if (!(this._textShowTimeLeft > 0)) {
            if (this.transform.Find("InsideWorldLevelResult").localScale == UnityEngine.Vector3.zero) {
                this.transform.Find("InsideWorldLevelResult").localScale = UnityEngine.Vector3.one;
                System.Collections.Generic.List<InsideChallengeItem> challenges = LevelGeneralLogicV2.GetChallengeItems();
                // The ratio is looked up by the number of challenges, so ChallengesCompleteRatios
                // needs an entry at every possible count. Base points are the final points divided
                // back by that ratio. Example: 300 at x1.5 gives 200.
                float challengeRatio = InsideWorldConfigData.ChallengesCompleteRatios[challenges.Count];
                // The int cast truncates. Example: 301 at x1.5 gives 200.67, shown as 200.
                int basePoints = (int)(LevelGeneralLogicV2.GetHealCount() / challengeRatio);
                CommonMenuUIData.SetTextById(this.transform.Find("InsideWorldLevelResult/PointLabelText"), MonoLevelEndPageManager.INSIDE_POINT_LABEL_TEXT_ID, CommonMenuUIData.ColorWhite, true);
                // One decimal place. Example: 1.5 shows "x1.5" and 2 shows "x2.0".
                CommonMenuUIData.SetTextWithFont(this.transform.Find("InsideWorldLevelResult/ChallengeRatioText"), string.Format("x{0:f1}", challengeRatio), CommonMenuUIData.ColorOrange, true);
                if (this._increment != null) {
                    // The base points count up while the challenge list is visible.
                    this._increment.AddText(this.transform.Find("InsideWorldLevelResult/PointNumText"), this.DURATION, 0, basePoints, "%d", CommonMenuUIData.ColorOrange, false);
                }
                this.transform.Find("InsideWorldLevelResult/ChallengeList").localScale = UnityEngine.Vector3.one;
                CommonMenuUIData.SetTextById(this.transform.Find("InsideWorldLevelResult/ChallengeList/LabelText"), MonoLevelEndPageManager.CHALLENGE_LIST_LABEL_TEXT_ID, CommonMenuUIData.ColorWhite, true);
                // Challenge text nodes are numbered from 1 in the prefab, so child
                // "ChallengeNText" must exist for each listed challenge.
                for (int challengeIndex = 1; challengeIndex <= challenges.Count; challengeIndex++) {
                    CommonMenuUIData.SetTextWithFont(this.transform.Find("InsideWorldLevelResult/ChallengeList/Challenge" + challengeIndex + "Text"), challengeIndex + ". " + challenges[challengeIndex - 1].GetDespText(), CommonMenuUIData.ColorOrange, true);
                    this.transform.Find("InsideWorldLevelResult/ChallengeList/Challenge" + challengeIndex + "Text").localScale = MonoLevelEndPageManager.TEXT_SCALE*UnityEngine.Vector3.one;
                }
                // The challenge list stays up for 3s before it is swapped for the ratio and final
                // points.
                this._textShowTimeLeft = MonoLevelEndPageManager.CHALLENGE_LIST_SHOW_TIME;
            }
        }
        // Second step. It is gated by the ratio label still being at zero scale, so it runs once.
        if (!(this._textShowTimeLeft > 0)) {
            if (this.transform.Find("InsideWorldLevelResult/ChallengeRatioLabelText").localScale == UnityEngine.Vector3.zero) {
                // Hides the challenge list so the ratio and final point rows can take its place.
                this.transform.Find("InsideWorldLevelResult/ChallengeList").localScale = UnityEngine.Vector3.zero;
                CommonMenuUIData.SetTextById(this.transform.Find("InsideWorldLevelResult/ChallengeRatioLabelText"), MonoLevelEndPageManager.CHALLENGE_RATIO_LABEL_TEXT_ID, CommonMenuUIData.ColorWhite, true);
                CommonMenuUIData.SetTextById(this.transform.Find("InsideWorldLevelResult/FinalPtLabelText"), MonoLevelEndPageManager.FINAL_POINT_LABEL_TEXT_ID, CommonMenuUIData.ColorWhite, true);
                this.transform.Find("InsideWorldLevelResult/ChallengeRatioLabelText").localScale = MonoLevelEndPageManager.TEXT_SCALE*UnityEngine.Vector3.one;
                this.transform.Find("InsideWorldLevelResult/ChallengeRatioText").localScale = MonoLevelEndPageManager.TEXT_SCALE*UnityEngine.Vector3.one;
                this.transform.Find("InsideWorldLevelResult/FinalPtLabelText").localScale = MonoLevelEndPageManager.TEXT_SCALE*UnityEngine.Vector3.one;
                this.transform.Find("InsideWorldLevelResult/FinalPtNumText").localScale = MonoLevelEndPageManager.TEXT_SCALE*UnityEngine.Vector3.one;
                // Final points are the undivided GetHealCount value, so they equal the base points
                // times the ratio, apart from the truncation above.
                int finalPoints = LevelGeneralLogicV2.GetHealCount();
                if (this._increment != null) {
                    this._increment.AddText(this.transform.Find("InsideWorldLevelResult/FinalPtNumText"), this.DURATION, 0, finalPoints, "%d", CommonMenuUIData.ColorOrange, false);
                }
                this._textShowTimeLeft = MonoLevelEndPageManager.FINAL_POINT_SHOW_TIME;
            }
        }
        if (!(this._textShowTimeLeft > 0)) {
            // Third step. RankIcon is shown whatever the rank, which also marks this step as done.
            if (this.transform.Find("InsideWorldLevelResult/RankIcon").localScale == UnityEngine.Vector3.zero) {
                this.transform.Find("InsideWorldLevelResult/RankIcon").localScale = UnityEngine.Vector3.one;
                bool rankShown = false;
                int rank = LevelGeneralLogicV2.GetSkillCount();
                // Only the four star ranks, first to fourth, show an icon and the particle. Any
                // other rank leaves an empty icon, but the sequence still moves on after
                // RANK_SHOW_TIME.
                if (rank == LevelFinishPacket.FirstStarIndex) {
                    this.transform.Find("InsideWorldLevelResult/RankIcon/C").localScale = UnityEngine.Vector3.one;
                    rankShown = true;
                } else {
                    if (rank == LevelFinishPacket.SecondStarIndex) {
                        this.transform.Find("InsideWorldLevelResult/RankIcon/B").localScale = UnityEngine.Vector3.one;
                        rankShown = true;
                    } else {
                        if (rank == LevelFinishPacket.ThirdStarIndex) {
                            this.transform.Find("InsideWorldLevelResult/RankIcon/A").localScale = UnityEngine.Vector3.one;
                            rankShown = true;
                        } else {
                            if (rank == LevelFinishPacket.FourthStarIndex) {
                                this.transform.Find("InsideWorldLevelResult/RankIcon/S").localScale = UnityEngine.Vector3.one;
                                rankShown = true;
                            }
                        }
                    }
                }
                if (rankShown) {
                    // The particle is placed slightly in front of the icon.
                    UnityEngine.GameObject particle = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/InfiniteScoreAniParticle") as UnityEngine.GameObject);
                    particle.transform.position = this.transform.Find("InsideWorldLevelResult/RankIcon").position + new UnityEngine.Vector3(0f, 0f, -0.1f);
                    particle.GetComponent<UnityEngine.Renderer>().materials[0].renderQueue = ParticleData.fim;
                }
                // The coin row waits RANK_SHOW_TIME after the rank.
                this._textShowTimeLeft = MonoLevelEndPageManager.RANK_SHOW_TIME;
            }
        }
        if (!(this._textShowTimeLeft > 0)) {
            // Last step. It reloads the shared timer with the normal interval, which then lets the
            // equipment label appear.
            if (this.transform.Find("InsideWorldLevelResult/CoinLabelText").localScale == UnityEngine.Vector3.zero) {
                CommonMenuUIData.SetTextById(this.transform.Find("InsideWorldLevelResult/CoinLabelText"), MonoLevelEndPageManager.COIN_LABEL_TEXT_ID, CommonMenuUIData.ColorWhite, true);
                this.transform.Find("InsideWorldLevelResult/CoinLabelText").localScale = MonoLevelEndPageManager.TEXT_SCALE*UnityEngine.Vector3.one;
                this.transform.Find("InsideWorldLevelResult/CoinIcon").localScale = UnityEngine.Vector3.one;
                this.transform.Find("InsideWorldLevelResult/CoinNumText").localScale = MonoLevelEndPageManager.TEXT_SCALE*UnityEngine.Vector3.one;
                int coins = LevelGeneralLogicV2.GetItemCount();
                if (this._increment != null) {
                    // Unlike the other izu counts, this format puts an "x" before the number.
                    this._increment.AddText(this.transform.Find("InsideWorldLevelResult/CoinNumText"), this.DURATION, 0, coins, "x%d", CommonMenuUIData.ColorOrange, false);
                }
                this._textShowTimeLeft = MonoLevelEndPageManager.TEXT_SHOW_INTERVAL;
            }
        }
    }
    public virtual void NullButtonCallBack() {
    }
    /// <summary>
    /// Called when a revealed frame is clicked. Emblem drops, which have the ExtraKindId type, open
    /// the emblem dialog, and all other drops open the equipment detail page.
    /// </summary>
    public virtual void EquipmentFrameButtonCallBack(EquipmentMetaBase equipBase) {
        // The page is destroyed before the detail view opens, so returning from the detail view
        // does not come back to this page.
        this.Destroy();
        // The type id decides which of the two views opens.
        if (equipBase.GetTypeId() == EquipmentGeneralLogicData.ExtraKindId) {
            if (UnityEngine.GameObject.FindWithTag("ViewEmblemDetailDialog") == null) {
                // The new instance is renamed and then looked up by tag, so the prefab must carry
                // the ViewEmblemDetailDialog tag for the lookup to find it.
                UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Emblem/ViewEmblemDetailDialog")).name = "ViewEmblemDetailDialog";
                MonoViewEmblemDetailDialog emblemDialog = (MonoViewEmblemDetailDialog)UnityEngine.GameObject.FindWithTag("ViewEmblemDetailDialog").GetComponent(typeof(MonoViewEmblemDetailDialog));
                emblemDialog.Init(equipBase.GetMetaId(), MonoViewEmblemDetailDialog.FROM_LEVEL_END);
            }
        } else {
            // For the equipment detail page, the map page is destroyed too.
            if ((bool)UnityEngine.GameObject.FindWithTag("MapPageManager")) {
                MonoMapPageManager mapPageManager = (MonoMapPageManager)UnityEngine.GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager));
                mapPageManager.Destroy();
            }
            // Checked by object name but fetched by tag. The renamed instance must match both.
            if (UnityEngine.GameObject.Find("EquipmentDetailPageManager") == null) {
                UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager")).name = "EquipmentDetailPageManager";
                ((MonoEquipmentDetailPageManager)UnityEngine.GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager))).Init(equipBase, MonoEquipmentDetailPageManager.FROM_LEVEL_END_DROPS_VIEW_DETAIL);
            }
        }
    }
    public virtual void BackCallBack() {
        this.Destroy();
        // The mode is checked after Destroy, so even an unknown mode has already torn the page
        // down when it throws.
        int mode = this._scanior;
        if (mode == MonoLevelEndPageManager.FROM_MAP_TO_LEVEL_END) {
        } else {
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        // If the helper is the player or already a friend, the page just closes. The exception is
        // level 1 with tutorial check kvu false, which still falls through to the friend dialog.
        if (PlayerGeneralLogicV2.GetUserId() == LevelGeneralLogicV2.GetTeamId() || FriendGeneralLogicV2.FindFriend(LevelGeneralLogicV2.GetTeamId()) != null) {
            if (LevelGeneralLogicV2.GetLevelId() != 1) {
                return;
            }
            if (TutorialGeneralLogic.kvu()) {
                return;
            }
        }
        // Destroy zeroed GeneralFG, so it is shown again for the friend dialog.
        UnityEngine.GameObject.Find("GeneralFG").transform.localScale = CommonMenuUIData.ScaleLarge;
        if (UnityEngine.GameObject.FindWithTag("ViewFriendDetailDialog") == null) {
            UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/ViewFriendDetailDialog")).name = "ViewFriendDetailDialog";
            // A helper who is already a friend is shown from the friend list entry.
            FriendItemV2 friend = FriendGeneralLogicV2.FindFriend(LevelGeneralLogicV2.GetTeamId());
            if (friend == null) {
                // A helper who is not a friend is rebuilt from the level's team data. Slot 0 is
                // costume, 1-3 are weapons, 4-6 are passives and 7 is role. The three weapon and
                // passive arrays are read at indices 0-2.
                friend = new FriendItemV2(LevelGeneralLogicV2.GetTeamId());
                // The helper's level comes from GetStageId.
                friend.SetLevel(LevelGeneralLogicV2.GetStageId());
                friend.SetEquipedItem(0, LevelGeneralLogicV2.GetCostumeId(), LevelGeneralLogicV2.GetCostumeLevel());
                friend.SetEquipedItem(1, LevelGeneralLogicV2.GetWeaponIds()[0], LevelGeneralLogicV2.GetWeaponLevels()[0]);
                friend.SetEquipedItem(2, LevelGeneralLogicV2.GetWeaponIds()[1], LevelGeneralLogicV2.GetWeaponLevels()[1]);
                friend.SetEquipedItem(3, LevelGeneralLogicV2.GetWeaponIds()[2], LevelGeneralLogicV2.GetWeaponLevels()[2]);
                friend.SetEquipedItem(4, LevelGeneralLogicV2.GetPossiveIds()[0], LevelGeneralLogicV2.GetPossiveLevels()[0]);
                friend.SetEquipedItem(5, LevelGeneralLogicV2.GetPossiveIds()[1], LevelGeneralLogicV2.GetPossiveLevels()[1]);
                friend.SetEquipedItem(6, LevelGeneralLogicV2.GetPossiveIds()[2], LevelGeneralLogicV2.GetPossiveLevels()[2]);
                // The role slot is always given level 1.
                friend.SetEquipedItem(7, LevelGeneralLogicV2.GetRoleId(), 1);
            }
            ((MonoViewFriendDetailDialog)UnityEngine.GameObject.FindWithTag("ViewFriendDetailDialog").GetComponent(typeof(MonoViewFriendDetailDialog))).Init(0, friend, MonoViewFriendDetailDialog.FROM_LEVEL_END_ADD_FRIEND);
        }
    }
    /// <summary>
    /// Tears down everything this page created. It needs _frames to be non-null, so Init must have
    /// run first.
    /// </summary>
    public virtual void Destroy() {
        // Hides the shared foreground. Callers that open a dialog afterwards, such as
        // BackCallBack, set its scale again.
        UnityEngine.GameObject.Find("GeneralFG").transform.localScale = UnityEngine.Vector3.zero;
        if (this._backButton != null) {
            this._backButton.DestroyButton();
            this._backButton = null;
        }
        // Each frame's view is destroyed before the list is emptied. The list itself stays, so
        // Count checks elsewhere see 0.
        for (int index = 0; index < this._frames.Count; index++) {
            this._frames[index].DestroyView();
        }
        this._frames.Clear();
        if (this._increment != null) {
            // Finishes running count-ups before the object goes away.
            this._increment.FinishAll();
            this._increment = null;
        }
        // Unity removes the page object at the end of the current frame.
        UnityEngine.Object.Destroy(this.gameObject);
    }
    /// <summary>
    /// Opens, or reuses, the single equipment show animation for a newly acquired drop.
    /// </summary>
    private void ShowEquipmentAnimation(int equipmentId) {
        // A new instance is created only when none is open. Init is called on whichever instance
        // the tag lookup finds.
        if (UnityEngine.GameObject.FindWithTag("EquipmentShowAniPageManager") == null) {
            UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentShowAniPageManager")).name = "EquipmentShowAniPageManager";
        }
        ((MonoEquipmentShowAniPageManager)UnityEngine.GameObject.FindWithTag("EquipmentShowAniPageManager").GetComponent(typeof(MonoEquipmentShowAniPageManager))).Init(equipmentId, MonoEquipmentShowAniPageManager.FROM_LEVEL_END);
    }
    public virtual void HideBehindFG() {
        // Saves the page and button depth so UnHideBehindFG can restore them. The two calls are
        // expected to come in pairs.
        this._pagePosZ = this.transform.position.z;
        UnityEngine.Vector3 pagePosition = this.transform.position;
        pagePosition.z = MonoLevelEndPageManager.HIDE_BEHIND_FG_Z;
        this.transform.position = pagePosition;
        if (this._backButton != null) {
            this._backButtonPosZ = this._backButton.GetButtonTransform().position.z;
            UnityEngine.Vector3 buttonPosition = this._backButton.GetButtonTransform().position;
            buttonPosition.z = MonoLevelEndPageManager.HIDE_BEHIND_FG_Z;
            this._backButton.GetButtonTransform().position = buttonPosition;
        }
    }
    /// <summary>
    /// Restores the z values saved by HideBehindFG. Without an earlier HideBehindFG the saved
    /// values are still 0, so the page and button would move to z 0.
    /// </summary>
    public virtual void UnHideBehindFG() {
        UnityEngine.Vector3 pagePosition = this.transform.position;
        pagePosition.z = this._pagePosZ;
        this.transform.position = pagePosition;
        if (this._backButton != null) {
            UnityEngine.Vector3 buttonPosition = this._backButton.GetButtonTransform().position;
            buttonPosition.z = this._backButtonPosZ;
            this._backButton.GetButtonTransform().position = buttonPosition;
        }
    }
    public virtual bool HasStarEquipment() {
        // Returns true if any drop, including appended challenge rewards, has at least one star.
        // Returns false when there are no drops.
        for (int index = 0; index < this._dropStar.Length; index++) {
            if (this._dropStar[index] > 0) {
                return true;
            }
        }
        return false;
    }
}
