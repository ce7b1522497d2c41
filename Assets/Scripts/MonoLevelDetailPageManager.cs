/*
 * Drives a level detail page. Init picks one of three layouts from the scanior value, caches the
 * stamina and soft-coin costs for the chosen level mode, and fills the title, description,
 * equipment frames, cost widgets and one action button from the level's state. Each frame, Update
 * first settles the stamina recharge request, then forwards input to tabs, frames and buttons
 * unless a blocking dialog is open or the network is busy. Button callbacks call Destroy and open
 * the next page, passing on the level, mode and saved-stamina flag. SetLevelMode reruns the
 * mode-dependent refreshes. The page shares GeneralFG's scale and the RechargeStaminaRequest
 * status with other pages.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Scene component for the level detail page. Most fields stay unset until one of the Init
/// overloads runs, and Update and Destroy both read _frames, so Init must be called before the
/// first Update.
/// </summary>
[Serializable]
public class MonoLevelDetailPageManager : MonoBehaviour
{
    /// <summary>
    /// Localization text ids passed to LocalizationGeneralLogicData.GetText or
    /// CommonMenuUIData.SetTextById; the numbers are keys into that text table and carry no meaning
    /// in this class.
    /// </summary>
    [NonSerialized]
    public static int FIGHT_TEXT_ID = 10114;

    [NonSerialized]
    public static int STAMINA_COST_TEXT_ID = 10043;

    [NonSerialized]
    public static int LEVEL_NUM_TEXT_ID = 10044;

    [NonSerialized]
    public static int CHARGE_STAMINA_TEXT_ID = 10140;

    [NonSerialized]
    public static int NO_STAMINA_TEXT_ID = 10141;

    [NonSerialized]
    public static int STAMINA_NOT_ENOUGH_TEXT_ID = 10122;

    [NonSerialized]
    public static int STAMINA_NOT_ENOUGH_CONTENT_TEXT_ID = 10123;

    [NonSerialized]
    public static int EQUIPMENT_TEXT_ID = 10144;

    [NonSerialized]
    public static int CHALLENGE_EQUIPMENT_TEXT_ID = 20226;

    [NonSerialized]
    public static int COMMUNITY_EQUIPMENT_TEXT_ID = 10756;

    [NonSerialized]
    public static int CHALLENGE_DONE_TEXT_ID = 20227;

    [NonSerialized]
    public static int CHALLENGE_REWARD_TEXT_ID = 10943;

    [NonSerialized]
    public static int EMERGENCY_EVENT_TEXT_ID = 10162;

    [NonSerialized]
    public static int WEEK_EVENT_TEXT_ID = 10163;

    [NonSerialized]
    public static int MIDDLE_LEVEL_TEXT_ID = 10156;

    [NonSerialized]
    public static int HIGH_LEVEL_TEXT_ID = 10157;

    [NonSerialized]
    public static int SUPER_LEVEL_TEXT_ID = 10158;

    [NonSerialized]
    public static int HELL_LEVEL_TEXT_ID = 10159;

    [NonSerialized]
    public static int RECOMMENDED_LV_TEXT_ID = 10385;

    [NonSerialized]
    public static int INFINITE_LEVEL_TEXT_ID = 10402;

    [NonSerialized]
    private static int NORMAL_LEVEL_TEXT_ID = 20217;

    [NonSerialized]
    private static int SURVIVE_LEVEL_TEXT_ID = 20218;

    [NonSerialized]
    private static int NORMAL_LEVEL_FULL_TEXT_ID = 20215;

    [NonSerialized]
    private static int SURVIVE_LEVEL_FULL_TEXT_ID = 20216;

    [NonSerialized]
    private static int REWARD_LEVEL_TEXT_ID = 20244;

    [NonSerialized]
    private static int REWARD_LEVEL_FULL_TEXT_ID = 20245;

    [NonSerialized]
    private static int DAY_TEXT_ID = 10451;

    [NonSerialized]
    private static int HOUR_TEXT_ID = 10452;

    [NonSerialized]
    public static int WARN_STAMINA_RETRIVE_ON_TITLE_TEXT_ID = 10470;

    [NonSerialized]
    public static int WARN_STAMINA_RETRIVE_ON_DESC_TEXT_ID = 10697;

    [NonSerialized]
    public static int STAMINA_SAVED_NOT_ENOUGH_TEXT_ID = 10736;

    [NonSerialized]
    public static int STAMINA_SAVED_UNVALIABLE_TEXT_ID = 10737;

    [NonSerialized]
    public static int COMMUNITY_LEVEL_DONE_TEXT_ID = 10772;

    [NonSerialized]
    public static int COMMUNITY_LEVEL_DOING_OTHER_TEXT_ID = 10773;

    [NonSerialized]
    public static int COMMUNITY_LEVEL_LEFT_TIME_TEXT_ID = 10784;

    [NonSerialized]
    public static int EMERGENCY_LEVEL_NOT_START_TEXT_ID = 10796;

    [NonSerialized]
    public static int SOFT_COIN_NOT_ENOUGH_TEXT_ID = 10909;

    /// <summary>
    /// Caps how many inside-world challenges RefreshInsideChallengeList writes, matching the
    /// ChallengeList/Challenge1Text to Challenge3Text children it looks up by number.
    /// </summary>
    [NonSerialized]
    public static int MAX_INSIDE_WORLD_CHALLENGE_NUM = 3;

    [NonSerialized]
    public static int POINT_TEXT_ID = 10453;

    [NonSerialized]
    public static int CHALLENGE_LABEL_TEXT_ID = 10710;

    [NonSerialized]
    public static int INSIDE_INFINITE_TIPS_TEXT_ID = 10931;

    [NonSerialized]
    public static int CHANGE_EQUIPMENT_TEXT_ID = 10932;

    [NonSerialized]
    public static int MODE_LABEL_TEXT_ID = 10885;

    [NonSerialized]
    public static int OK_TEXT_ID = 10006;

    [NonSerialized]
    public static int CANCEL_TEXT_ID = 10040;

    /// <summary>
    /// Allowed values of _scanior; Init, FightCallBack, ChargeCallBack and BackCallBack throw
    /// INVALID_STATE_EXCEPTION for any other value.
    /// </summary>
    [NonSerialized]
    public static int FROM_MAP_TO_NORMAL_LEVEL = 1;

    [NonSerialized]
    public static int FROM_MAP_TO_SPECIAL_LEVEL = 2;

    [NonSerialized]
    public static int FROM_MAP_TO_INSIDE_WORLD_LEVEL = 3;

    /// <summary>
    /// World z that HideBehindFG moves the page and the player figure to; UnHideBehindFG restores
    /// the saved values.
    /// </summary>
    [NonSerialized]
    private static float SHOW_BEHIND_FG_Z = 150;

    /// <summary>
    /// Tab size arguments passed unchanged to every LevelModeTab built in InitLevelModeTabs.
    /// </summary>
    [NonSerialized]
    private static int TAB_X = 90;

    [NonSerialized]
    private static int TAB_Y = 80;

    /// <summary>
    /// Entry route given to Init; it chooses the layout and FRAME_Y_START and is checked again in
    /// the callbacks.
    /// </summary>
    protected int _scanior;

    protected LevelMetaDataV2 _level;

    protected BackButton _backButton;

    protected GeneralCircleFunctionButton _storyButton;

    protected FightButton _fightButton;

    protected ChargeButton _chargeButton;

    /// <summary>
    /// Stamina recorded through SetStaminaBeforeCharge; PlayStaminaChargeAni subtracts it from max
    /// stamina to size the charge animation, so it stays 0 until that setter is called.
    /// </summary>
    private float _staminaBeforeCharge = 0.0f;

    protected GeneralLongFunctionButton _changeEquipButton;

    protected PlayerFigureV2 _playerFigure;

    /// <summary>
    /// Equipment frame layout in local units: frame i sits at x = FRAME_X_START + FRAME_X_DISTANCE
    /// * i, so frames 0, 1 and 2 land at x 50, 150 and 250.
    /// </summary>
    protected int FRAME_X_DISTANCE = 100;

    protected int FRAME_X_START = 50;

    /// <summary>
    /// Init overwrites this per route (-40 normal, -95 special, -145 inside world) before any
    /// frames are built.
    /// </summary>
    protected int FRAME_Y_START = -40;

    /// <summary>
    /// Frames built by RefreshEquipmentFrames; they are destroyed and replaced on each refresh, and
    /// emptied by Destroy.
    /// </summary>
    protected List<EquipmentOnlyIconFrame> _frames;

    /// <summary>
    /// Saved z positions that HideBehindFG records and UnHideBehindFG writes back; before any hide
    /// they are 0.
    /// </summary>
    private float _figurePosZ;

    private float _pagePosZ;

    /// <summary>
    /// Created only by InitLevelModeTabs, so it is null on special and inside-world pages and
    /// Update skips it.
    /// </summary>
    protected TabManagerBase _levelModeTabManager;

    protected int _levelMode;

    /// <summary>
    /// Cached by Init and SetLevelMode from MapGeneralLogicV2 for the current level and mode; every
    /// stamina and soft-coin check reads these copies.
    /// </summary>
    private int _staminaCost = 0;

    private int _softCoinCost = 0;

    /// <summary>
    /// Selects RefreshSavedStamina over RefreshNormalStamina, skips the stamina checks in
    /// FightCallBack, and is passed to the next page.
    /// </summary>
    protected bool _useSavedStamina = false;

    public virtual void Awake()
    {
    }

    /// <summary>
    /// Enlarges GeneralFG while this page is open; Destroy shrinks it to zero.
    /// </summary>
    public virtual void Start()
    {
        GameObject.Find("GeneralFG").transform.localScale = CommonMenuUIData.ScaleLarge;
    }

    /// <summary>
    /// Convenience overload: decides from the level and mode whether saved stamina applies, using
    /// the same rule as SetLevelMode, then runs the full Init.
    /// </summary>
    public virtual void Init(int scanior, LevelMetaDataV2 level, int levelMode)
    {
        bool canUseSaved = CanUseStaminaSaved(level, levelMode);
        Init(scanior, level, levelMode, canUseSaved);
    }

    /// <summary>
    /// Stores the arguments and caches costs. It builds the back button, then runs the
    /// route-specific setup, whose refresh methods all read these fields. A caller can force
    /// useSavedStamina here even when CanUseStaminaSaved would refuse it; RefreshSavedStamina then
    /// shows why it cannot be used.
    /// </summary>
    public virtual void Init(int scanior, LevelMetaDataV2 level, int levelMode, bool useSavedStamina)
    {
        _scanior = scanior;
        _level = level;
        _levelMode = levelMode;
        _useSavedStamina = useSavedStamina;

        // Costs must be cached before the route setup, since RefreshStaminaButtons and the
        // soft-coin check read them.
        _staminaCost = MapGeneralLogicV2.GetLevelCost(_level, _levelMode);
        _softCoinCost = MapGeneralLogicV2.GetLevelExtraCost(_level, _levelMode);

        // The back button is instantiated from the asset bundle rather than found under this page,
        // and its z is set to -0.01.
        GameObject backButtonObj = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as GameObject;
        _backButton = new BackButton(backButtonObj.transform, new CompilerGenerated.ButtonCallback(BackCallBack));
        Vector3 backPos = backButtonObj.transform.position;
        backPos.z = -0.01f;
        backButtonObj.transform.position = backPos;
        // FRAME_Y_START is set before the route's Init method because RefreshEquipmentFrames reads
        // it while placing frames.
        int scanior2 = _scanior;
        if (scanior2 == FROM_MAP_TO_NORMAL_LEVEL)
        {
            FRAME_Y_START = -40;
            InitForNormalLevel();
        }
        else
        {
            if (scanior2 == FROM_MAP_TO_SPECIAL_LEVEL)
            {
                FRAME_Y_START = -95;
                InitForSpecialLevel();
            }
            else
            {
                if (scanior2 == FROM_MAP_TO_INSIDE_WORLD_LEVEL)
                {
                    FRAME_Y_START = -145;
                    InitForInsideWorldLevel();
                }
                else
                {
                    // Any scanior other than the three FROM_MAP constants throws here, after the
                    // back button has already been created.
                    throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
                }
            }
        }
        // Runs after the page is fully built for every valid route.
        EquipmentGeneralLogic.ShowBoxFullDialog();
    }

    /// <summary>
    /// Normal route: the full set of refreshes plus the level-mode tabs, which only this route
    /// builds.
    /// </summary>
    protected virtual void InitForNormalLevel()
    {
        RefreshTitle();
        RefreshDesp();
        EnsurePlayerFigure();
        RefreshStaminaButtons();
        RefreshEquipmentFrames();
        RefreshEventMarks();
        // Soft-coin cost and recommended level share the same area; each refresh method hides the
        // other's widgets.
        if (_softCoinCost > 0)
        {
            RefreshSoftCoinCost();
        }
        else
        {
            RefreshRecommendedLevel();
        }
        InitLevelModeTabs();
    }

    /// <summary>
    /// Special route: like the normal route but without mode tabs. It adds remaining time, buff
    /// text, the inside-infinite view and the story button.
    /// </summary>
    protected virtual void InitForSpecialLevel()
    {
        RefreshTitle();
        RefreshDesp();
        EnsurePlayerFigure();
        RefreshStaminaButtons();
        RefreshEquipmentFrames();
        RefreshEventMarks();
        if (_softCoinCost > 0)
        {
            RefreshSoftCoinCost();
        }
        else
        {
            RefreshRecommendedLevel();
        }
        // RefreshLeftTime clones DespText, so it must run after RefreshDesp has set that text.
        RefreshLeftTime();
        RefreshBuffText();
        // For level type izp whose mode jbp has been passed, this drops the action button
        // references and hides both buttons. It runs after RefreshStaminaButtons so it overrides
        // whatever that chose.
        if (_level.GetLevelType() == MapGeneralLogicDataV2.izp && _level.IsModePassed(MapGeneralLogicDataV2.jbp))
        {
            _fightButton = null;
            _chargeButton = null;
            _changeEquipButton = null;
            transform.Find("FightButton").localScale = Vector3.zero;
            transform.Find("ChargeButton").localScale = Vector3.zero;
        }
        // Only izv levels show InsideInfiniteView; every other level type hides it.
        if (_level.GetLevelType() == MapGeneralLogicDataV2.izv)
        {
            RefreshInsideInfiniteView();
        }
        else
        {
            transform.Find("InsideInfiniteView").localScale = Vector3.zero;
        }
        // Placed last because it positions the story button relative to the back button created in
        // Init.
        RefreshStoryButton();
    }

    /// <summary>
    /// Inside-world route: skips the description and adds point, challenge-list and mode info,
    /// which all need _level to be an InsideWorldMetaData.
    /// </summary>
    protected virtual void InitForInsideWorldLevel()
    {
        RefreshTitle();
        EnsurePlayerFigure();
        RefreshStaminaButtons();
        RefreshEquipmentFrames();
        RefreshEventMarks();
        if (_softCoinCost > 0)
        {
            RefreshSoftCoinCost();
        }
        else
        {
            RefreshRecommendedLevel();
        }
        RefreshInsidePointInfo();
        RefreshInsideChallengeList();
        RefreshInsideMode();
    }

    /// <summary>
    /// Builds the title by level type. For izq and izv, the localized text's first "#1" is replaced
    /// by the progress value plus one, so progress 4 shows 5. For izu the raw string from
    /// __n3da5c199770b6698291ece54 is used without localization. Any other type uses the localized
    /// text unchanged.
    /// </summary>
    protected virtual void RefreshTitle()
    {
        Regex pattern = new Regex("#1");
        string title = string.Empty;
        if (_level.GetLevelType() == MapGeneralLogicDataV2.izq)
        {
            title = LocalizationGeneralLogicData.GetText(LocalizationGeneralLogicData.ParseTextId(_level.__ndf5a59a3fc11519aaa5e9566(_levelMode)));
            if (pattern.IsMatch(title))
            {
                title = pattern.Replace(title, RuntimeServices.op_Addition(string.Empty, _level.GetProgressValue(_levelMode) + 1));
            }
        }
        else
        {
            if (_level.GetLevelType() == MapGeneralLogicDataV2.izv)
            {
                title = LocalizationGeneralLogicData.GetText(LocalizationGeneralLogicData.ParseTextId(_level.__ndf5a59a3fc11519aaa5e9566(_levelMode)));
                if (pattern.IsMatch(title))
                {
                    title = pattern.Replace(title, RuntimeServices.op_Addition(string.Empty, _level.GetProgressValue(_levelMode) + 1));
                }
            }
            else
            {
                if (_level.GetLevelType() == MapGeneralLogicDataV2.izu)
                {
                    title = _level.__n3da5c199770b6698291ece54();
                }
                else
                {
                    title = LocalizationGeneralLogicData.GetText(LocalizationGeneralLogicData.ParseTextId(_level.__ndf5a59a3fc11519aaa5e9566(_levelMode)));
                }
            }
        }
        CommonMenuUIData.SetTextWithFont(transform.Find("TitleText"), title, CommonMenuUIData.ColorWhite, true);
    }

    /// <summary>
    /// Localizes the mode's description text. For izp levels, "#1" becomes either the done text or
    /// "progress+1/total", where the total comes from __nf9535535516e208e35e9c0e7. For example,
    /// progress 2 with that value 10 gives "3/10".
    /// </summary>
    protected virtual void RefreshDesp()
    {
        Regex pattern = new Regex("#1");
        string desp = LocalizationGeneralLogicData.GetText(LocalizationGeneralLogicData.ParseTextId(_level.__n7c2f2290b282a9630f38a244(_levelMode)));
        if (_level.GetLevelType() == MapGeneralLogicDataV2.izp)
        {
            string progress = !_level.IsModePassed(_levelMode) ? RuntimeServices.op_Addition(RuntimeServices.op_Addition(_level.GetProgressValue(_levelMode) + 1, "/"), _level.__nf9535535516e208e35e9c0e7(_levelMode)) : LocalizationGeneralLogicData.GetText(CHALLENGE_DONE_TEXT_ID);
            if (pattern.IsMatch(desp))
            {
                desp = pattern.Replace(desp, progress);
            }
        }
        CommonMenuUIData.SetTextWithFont(transform.Find("DespText"), desp, CommonMenuUIData.ColorWhite, true);
    }

    /// <summary>
    /// Builds the player figure only once, from the player's role, weapon and costume levels, so
    /// later refreshes and mode changes keep the same figure.
    /// </summary>
    protected virtual void EnsurePlayerFigure()
    {
        if (RuntimeServices.EqualityOperator(_playerFigure, null))
        {
            int roleId = EquipmentGeneralLogic.NormalizeRoleId(PlayerGeneralLogicV2.GetRoleLevel());
            int[] weaponIds = EquipmentGeneralLogic.NormalizeRoleIds(PlayerGeneralLogicV2.GetWeaponLevels());
            int costumeId = EquipmentGeneralLogic.NormalizeRoleId(PlayerGeneralLogicV2.GetCostumeLevel());
            _playerFigure = new PlayerFigureV2(roleId, weaponIds, costumeId);
            // The figure is placed at world z 100; HideBehindFG saves and moves this value.
            int figureZ = 100;
            Vector3 figurePos = _playerFigure.GetTransform().position;
            figurePos.z = figureZ;
            _playerFigure.GetTransform().position = figurePos;
        }
    }

    /// <summary>
    /// Resets the action area before choosing a button. It hides the warning text and both buttons
    /// and clears all three button references, so Update only drives the button the chosen refresh
    /// builds next.
    /// </summary>
    protected virtual void RefreshStaminaButtons()
    {
        transform.Find("StaminaNotEnough").localScale = Vector3.zero;
        transform.Find("ChargeButton").localScale = Vector3.zero;
        transform.Find("FightButton").localScale = Vector3.zero;
        _chargeButton = null;
        _fightButton = null;
        _changeEquipButton = null;
        if (_useSavedStamina)
        {
            RefreshSavedStamina();
        }
        else
        {
            RefreshNormalStamina();
        }
    }

    /// <summary>
    /// Picks exactly one outcome for the normal stamina pool; the else-if chain is in priority
    /// order and the first true test wins. Below it, the stamina label and cost number are drawn in
    /// white, or vermilion when stamina is short.
    /// </summary>
    protected virtual void RefreshNormalStamina()
    {
        transform.Find("StaminaIcon").localScale = Vector3.one * 0.6f;
        transform.Find("StaminaIconSaved").localScale = Vector3.zero;
        Transform notEnoughText = transform.Find("StaminaNotEnough");
        Color staminaColor = CommonMenuUIData.ColorWhite;
        Transform fightButton = transform.Find("FightButton");
        Transform changeEquipButton = transform.Find("InsideInfiniteView/ChangeEquipmentButton");
        // Missing soft coins outrank every other state: only the warning shows and no button is
        // built.
        if (_softCoinCost > 0 && PlayerGeneralLogicV2.GetSoftCoins() < _softCoinCost)
        {
            CommonMenuUIData.SetTextById(notEnoughText, SOFT_COIN_NOT_ENOUGH_TEXT_ID, CommonMenuUIData.ColorOrange, true);
            notEnoughText.localScale = Vector3.one * 7.5f;
        }
        else if (_level.GetLvStage() == MapGeneralLogicDataV2.jaj && _level.IsModeOpen(MapGeneralLogicDataV2.jbp) && (_level.GetNextUnlockTimeSpan() > TimeSpan.Zero || _level.GetNextUnlockStartDateTime() > DateTime.MinValue))
        {
            // For a jaj-stage level whose jbp mode is open but still waiting to unlock, the fight
            // button shows "not started" text with the highlight shader and a null callback.
            notEnoughText.localScale = Vector3.zero;
            fightButton.localScale = Vector3.one;
            CommonMenuUIData.SetTextById(fightButton.Find("ButtonText"), EMERGENCY_LEVEL_NOT_START_TEXT_ID, CommonMenuUIData.ColorWhite, true);
            _fightButton = new FightButton(fightButton, null);
            _fightButton.ApplyHighlightShader();
        }
        else if (_level.GetLvStage() == MapGeneralLogicDataV2.jao && (_level as CommunityLevelMetaData).GetState() == GetCommunityLevelReadPacket.mgr)
        {
            // Community level in the GetCommunityLevelReadPacket.mgr state: warning text only. The
            // cast assumes a jao-stage level is a CommunityLevelMetaData.
            CommonMenuUIData.SetTextById(notEnoughText, COMMUNITY_LEVEL_DOING_OTHER_TEXT_ID, CommonMenuUIData.ColorOrange, true);
            notEnoughText.localScale = Vector3.one * 7.5f;
        }
        else if (_level.GetLvStage() == MapGeneralLogicDataV2.jao && _level.IsModePassed(_levelMode))
        {
            // Community level already passed in the current mode: warning text only, no button.
            CommonMenuUIData.SetTextById(notEnoughText, COMMUNITY_LEVEL_DONE_TEXT_ID, CommonMenuUIData.ColorOrange, true);
            notEnoughText.localScale = Vector3.one * 7.5f;
        }
        else if (PlayerGeneralLogicV2.GetStamina() < _staminaCost && PlayerGeneralLogicV2.GetMaxStamina() < _staminaCost)
        {
            // The cost exceeds even max stamina, so recharging cannot help. For example, cost 30
            // with stamina 10 and max 20 lands here.
            staminaColor = CommonMenuUIData.ColorVermilion;
            CommonMenuUIData.SetTextById(notEnoughText, NO_STAMINA_TEXT_ID, CommonMenuUIData.ColorOrange, true);
            notEnoughText.localScale = Vector3.one * 7.5f;
        }
        else if (PlayerGeneralLogicV2.GetStamina() < _staminaCost && PlayerGeneralLogicV2.GetMaxStamina() >= _staminaCost)
        {
            // Stamina is short, but recharging to max would cover the cost, so the charge button
            // replaces the fight button. For example, cost 30 with stamina 10 and max 100 lands
            // here.
            staminaColor = CommonMenuUIData.ColorVermilion;
            notEnoughText.localScale = Vector3.zero;
            Transform chargeButton = transform.Find("ChargeButton");
            chargeButton.localScale = Vector3.one;
            CommonMenuUIData.SetTextById(chargeButton.Find("ButtonText"), CHARGE_STAMINA_TEXT_ID, CommonMenuUIData.ColorWhite, true);
            _chargeButton = new ChargeButton(chargeButton, new CompilerGenerated.ButtonCallback(ChargeCallBack));
        }
        else if (_level.GetLevelType() == MapGeneralLogicDataV2.izv && InsideWorldGeneralLogic.HasOverLimitEquip())
        {
            // For izv levels with over-limit equipment, the change-equipment button under
            // InsideInfiniteView is shown instead of the fight button.
            notEnoughText.localScale = Vector3.zero;
            changeEquipButton.localScale = Vector3.one;
            CommonMenuUIData.SetTextById(changeEquipButton.Find("ButtonText"), CHANGE_EQUIPMENT_TEXT_ID, CommonMenuUIData.ColorWhite, true);
            _changeEquipButton = new GeneralLongFunctionButton(changeEquipButton, new CompilerGenerated.ButtonCallback(ChangeEquipCallBack));
        }
        else
        {
            // No blocking condition matched, so the live fight button is built with FightCallBack.
            notEnoughText.localScale = Vector3.zero;
            fightButton.localScale = Vector3.one;
            CommonMenuUIData.SetTextById(fightButton.Find("ButtonText"), FIGHT_TEXT_ID, CommonMenuUIData.ColorWhite, true);
            _fightButton = new FightButton(fightButton, new CompilerGenerated.ButtonCallback(FightCallBack));
        }
        // staminaColor keeps the value set by whichever branch ran; it is vermilion only in the
        // two short-stamina cases.
        CommonMenuUIData.SetTextWithFont(transform.Find("StaminaText"), LocalizationGeneralLogicData.GetText(STAMINA_COST_TEXT_ID), staminaColor, true);
        CommonMenuUIData.SetTextWithFont(transform.Find("StaminaNumText"), RuntimeServices.op_Addition(string.Empty, _staminaCost), staminaColor, false);
    }

    /// <summary>
    /// Saved-stamina version of RefreshNormalStamina. It uses the smaller saved icon, has no charge
    /// option, and adds two checks that mirror CanUseStaminaSaved. Those checks fire only when
    /// useSavedStamina was forced true through the four-argument Init.
    /// </summary>
    protected virtual void RefreshSavedStamina()
    {
        // The saved icon shows at 0.4 scale while the normal icon hides; RefreshNormalStamina does
        // the reverse at 0.6.
        transform.Find("StaminaIconSaved").localScale = Vector3.one * 0.4f;
        transform.Find("StaminaIcon").localScale = Vector3.zero;
        Transform notEnoughText = transform.Find("StaminaNotEnough");
        Color staminaColor = CommonMenuUIData.ColorWhite;
        Transform fightButton = transform.Find("FightButton");
        Transform changeEquipButton = transform.Find("InsideInfiniteView/ChangeEquipmentButton");
        if (_softCoinCost > 0 && PlayerGeneralLogicV2.GetSoftCoins() < _softCoinCost)
        {
            CommonMenuUIData.SetTextById(notEnoughText, SOFT_COIN_NOT_ENOUGH_TEXT_ID, CommonMenuUIData.ColorOrange, true);
            notEnoughText.localScale = Vector3.one * 7.5f;
        }
        else if (_level.GetLvStage() == MapGeneralLogicDataV2.jaj && _level.IsModeOpen(MapGeneralLogicDataV2.jbp) && (_level.GetNextUnlockTimeSpan() > TimeSpan.Zero || _level.GetNextUnlockStartDateTime() > DateTime.MinValue))
        {
            notEnoughText.localScale = Vector3.zero;
            fightButton.localScale = Vector3.one;
            CommonMenuUIData.SetTextById(fightButton.Find("ButtonText"), EMERGENCY_LEVEL_NOT_START_TEXT_ID, CommonMenuUIData.ColorWhite, true);
            _fightButton = new FightButton(fightButton, null);
            _fightButton.ApplyHighlightShader();
        }
        else if (_level.GetLvStage() == MapGeneralLogicDataV2.jao && (_level as CommunityLevelMetaData).GetState() == GetCommunityLevelReadPacket.mgr)
        {
            CommonMenuUIData.SetTextById(notEnoughText, COMMUNITY_LEVEL_DOING_OTHER_TEXT_ID, CommonMenuUIData.ColorOrange, true);
            notEnoughText.localScale = Vector3.one * 7.5f;
        }
        else if (_level.GetLvStage() == MapGeneralLogicDataV2.jao && _level.IsModePassed(_levelMode))
        {
            CommonMenuUIData.SetTextById(notEnoughText, COMMUNITY_LEVEL_DONE_TEXT_ID, CommonMenuUIData.ColorOrange, true);
            notEnoughText.localScale = Vector3.one * 7.5f;
        }
        else if (_level.GetLvStage() >= MapGeneralLogicDataV2.jah || _levelMode == MapGeneralLogicDataV2.jbr)
        {
            // Saved stamina cannot be used from stage jah upward or in mode jbr, matching the
            // refusal in CanUseStaminaSaved.
            CommonMenuUIData.SetTextById(notEnoughText, STAMINA_SAVED_UNVALIABLE_TEXT_ID, CommonMenuUIData.ColorOrange, true);
            notEnoughText.localScale = Vector3.one * 7.5f;
        }
        else if (VIPGeneralLogic.kwr() < _staminaCost)
        {
            // VIPGeneralLogic.kwr() is compared against the cost, the same test CanUseStaminaSaved
            // makes.
            staminaColor = CommonMenuUIData.ColorVermilion;
            CommonMenuUIData.SetTextById(notEnoughText, STAMINA_SAVED_NOT_ENOUGH_TEXT_ID, CommonMenuUIData.ColorOrange, true);
            notEnoughText.localScale = Vector3.one * 7.5f;
        }
        else if (_level.GetLevelType() == MapGeneralLogicDataV2.izv && InsideWorldGeneralLogic.HasOverLimitEquip())
        {
            notEnoughText.localScale = Vector3.zero;
            changeEquipButton.localScale = Vector3.one;
            CommonMenuUIData.SetTextById(changeEquipButton.Find("ButtonText"), CHANGE_EQUIPMENT_TEXT_ID, CommonMenuUIData.ColorWhite, true);
            _changeEquipButton = new GeneralLongFunctionButton(changeEquipButton, new CompilerGenerated.ButtonCallback(ChangeEquipCallBack));
        }
        else
        {
            notEnoughText.localScale = Vector3.zero;
            fightButton.localScale = Vector3.one;
            CommonMenuUIData.SetTextById(fightButton.Find("ButtonText"), FIGHT_TEXT_ID, CommonMenuUIData.ColorWhite, true);
            _fightButton = new FightButton(fightButton, new CompilerGenerated.ButtonCallback(FightCallBack));
        }
        CommonMenuUIData.SetTextWithFont(transform.Find("StaminaText"), LocalizationGeneralLogicData.GetText(STAMINA_COST_TEXT_ID), staminaColor, true);
        CommonMenuUIData.SetTextWithFont(transform.Find("StaminaNumText"), RuntimeServices.op_Addition(string.Empty, _staminaCost), staminaColor, false);
    }

    /// <summary>
    /// Rebuilds the equipment icons from the current mode's id list, placing them in a row. Old
    /// frames are destroyed first because SetLevelMode calls this again on an existing page.
    /// </summary>
    protected virtual void RefreshEquipmentFrames()
    {
        int i;
        if (_frames != null)
        {
            for (i = 0; i < _frames.Count; i++)
            {
                _frames[i].DestroyView();
            }
        }
        // An empty list creates no frames and hides EquipmentText.
        List<int> equipIds = _level.__nee9040f65c341855e070ff43(_levelMode);
        int count = equipIds.Count;
        _frames = new List<EquipmentOnlyIconFrame>();
        for (i = 0; i < count; i++)
        {
            _frames.Add(new EquipmentOnlyIconFrame(new CompilerGenerated.EquipmentCallback(EquipmentFrameButtonCallBack), equipIds[i]));
            _frames[i].GetTransform().parent = transform;
            // Example: with FRAME_Y_START -95, the second frame (i = 1) sits at local (150, -95,
            // -0.1).
            _frames[i].GetTransform().localPosition = new Vector3(FRAME_X_START + FRAME_X_DISTANCE * i, FRAME_Y_START, -0.1f);
            _frames[i].GetTransform().localScale = Vector3.one * 0.8f;
            _frames[i].RefreshIcon();
        }
        // The label depends on level type: izp, izs, izu or izv each map to a specific caption,
        // and every other type gets the plain equipment text.
        if (count > 0)
        {
            int labelId;
            if (_level.GetLevelType() == MapGeneralLogicDataV2.izp)
            {
                labelId = CHALLENGE_EQUIPMENT_TEXT_ID;
            }
            else
            {
                if (_level.GetLevelType() == MapGeneralLogicDataV2.izs)
                {
                    labelId = COMMUNITY_EQUIPMENT_TEXT_ID;
                }
                else
                {
                    if (_level.GetLevelType() == MapGeneralLogicDataV2.izu || _level.GetLevelType() == MapGeneralLogicDataV2.izv)
                    {
                        labelId = CHALLENGE_REWARD_TEXT_ID;
                    }
                    else
                    {
                        labelId = EQUIPMENT_TEXT_ID;
                    }
                }
            }
            // Scale 7.5 is the visible size this page uses for its text objects; hiding is done by
            // scaling to zero.
            transform.Find("EquipmentText").localScale = Vector3.one * 7.5f;
            CommonMenuUIData.SetTextById(transform.Find("EquipmentText"), labelId, CommonMenuUIData.ColorWhite, true);
        }
        else
        {
            transform.Find("EquipmentText").localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Shows at most one event mark and one event caption, chosen by GetLevelKind.
    /// </summary>
    protected virtual void RefreshEventMarks()
    {
        // Slot 0 is left empty so that array indices 1 to 3 equal the level kinds compared in the
        // loop.
        Transform[] marks = new Transform[4];
        marks[1] = transform.Find("StaminaMark");
        marks[2] = transform.Find("CoinMark");
        marks[3] = transform.Find("DropMark");
        for (int i = 1; i <= 3; i++)
        {
            Transform mark = marks[i];
            Vector3 scale;
            if (i == _level.GetLevelKind())
            {
                scale = Vector3.one * 0.6f;
            }
            else
            {
                scale = Vector3.zero;
            }
            mark.localScale = scale;
        }
        // Kinds 1, 2 and 3 each set their own caption id. Any other kind, including 0, hides the
        // caption and, through the loop above, all marks.
        int eventType = _level.GetLevelKind();
        if (eventType == 1)
        {
            CommonMenuUIData.SetTextById(transform.Find("EventText"), 10276, CommonMenuUIData.ColorWhite, true);
        }
        else
        {
            if (eventType == 2)
            {
                CommonMenuUIData.SetTextById(transform.Find("EventText"), 10277, CommonMenuUIData.ColorWhite, true);
            }
            else
            {
                if (eventType == 3)
                {
                    CommonMenuUIData.SetTextById(transform.Find("EventText"), 10278, CommonMenuUIData.ColorWhite, true);
                }
                else
                {
                    transform.Find("EventText").localScale = Vector3.zero;
                }
            }
        }
    }

    /// <summary>
    /// Shows the recommended level from the map metadata for this mode, or hides it when that value
    /// is 0 or less. Either way it hides the soft-coin widgets.
    /// </summary>
    protected virtual void RefreshRecommendedLevel()
    {
        int recommendedLv = MapGeneralLogicDataV2.mapMetaData[_level.GetLvMetaId()].__nbd6e29718aa3b7dd0d1df56c(_levelMode);
        if (recommendedLv > 0)
        {
            transform.Find("RecommendedLvText").localScale = Vector3.one * 7;
            transform.Find("RecommendedLvNumText").localScale = Vector3.one * 7;
            CommonMenuUIData.SetTextById(transform.Find("RecommendedLvText"), RECOMMENDED_LV_TEXT_ID, CommonMenuUIData.ColorWhite, true);
            // The number turns amber only when the player is more than 3 levels below it. For
            // example, with recommended 20, player level 17 is white and 16 is amber.
            Color color = PlayerGeneralLogicV2.GetExpLevel() >= recommendedLv - 3 ? CommonMenuUIData.ColorWhite : CommonMenuUIData.ColorAmber;
            CommonMenuUIData.SetTextWithFont(transform.Find("RecommendedLvNumText"), RuntimeServices.op_Addition(string.Empty, recommendedLv), color, true);
        }
        else
        {
            transform.Find("RecommendedLvText").localScale = Vector3.zero;
            transform.Find("RecommendedLvNumText").localScale = Vector3.zero;
        }
        transform.Find("SoftCoinIcon").localScale = Vector3.zero;
        transform.Find("SoftCoinNumText").localScale = Vector3.zero;
    }

    /// <summary>
    /// Draws the cached soft-coin cost and hides the recommended-level widgets that share the area.
    /// </summary>
    protected virtual void RefreshSoftCoinCost()
    {
        CommonMenuUIData.SetTextWithFont(transform.Find("SoftCoinNumText"), RuntimeServices.op_Addition(string.Empty, _softCoinCost), CommonMenuUIData.ColorWhite, false);
        transform.Find("SoftCoinIcon").localScale = Vector3.one * 0.55f;
        transform.Find("SoftCoinNumText").localScale = Vector3.one * 7;
        transform.Find("RecommendedLvText").localScale = Vector3.zero;
        transform.Find("RecommendedLvNumText").localScale = Vector3.zero;
    }

    /// <summary>
    /// Builds the mode tabs: normal, survival and, when mode jbr is open, reward. The tab count is
    /// jbo or one less, so the branch below assumes that count is 2 or 3.
    /// </summary>
    protected virtual void InitLevelModeTabs()
    {
        int tabCount = !_level.IsModeOpen(MapGeneralLogicDataV2.jbr) ? MapGeneralLogicDataV2.jbo - 1 : MapGeneralLogicDataV2.jbo;
        _levelModeTabManager = new TabManagerBase(tabCount);
        LevelModeTab[] tabs = new LevelModeTab[tabCount];
        tabs[0] = new LevelModeTab(transform.Find("LevelModeTab/NormalLevelTab/NormalLevelTabUp"), transform.Find("LevelModeTab/NormalLevelTab/NormalLevelTabDown"), TAB_X, TAB_Y, 0, MapGeneralLogicDataV2.jbp, _levelModeTabManager);
        // With the reward tab present, survival uses the Mid variants and the standard survival
        // sprites are hidden. Otherwise the standard sprites are used and the whole reward tab is
        // hidden.
        if (tabCount > 2)
        {
            transform.Find("LevelModeTab/SurvivalLevelTab/SurvivalLevelTabUp").localScale = Vector3.zero;
            transform.Find("LevelModeTab/SurvivalLevelTab/SurvivalLevelTabDown").localScale = Vector3.zero;
            tabs[1] = new LevelModeTab(transform.Find("LevelModeTab/SurvivalLevelTab/SurvivalLevelTabUpMid"), transform.Find("LevelModeTab/SurvivalLevelTab/SurvivalLevelTabDownMid"), TAB_X, TAB_Y, 1, MapGeneralLogicDataV2.jbq, _levelModeTabManager);
            tabs[2] = new LevelModeTab(transform.Find("LevelModeTab/RewardLevelTab/RewardLevelTabUp"), transform.Find("LevelModeTab/RewardLevelTab/RewardLevelTabDown"), TAB_X, TAB_Y, 2, MapGeneralLogicDataV2.jbr, _levelModeTabManager);
            CommonMenuUIData.SetTextById(transform.Find("LevelModeTab/RewardLevelTab/RewardLevelTabText"), REWARD_LEVEL_TEXT_ID, CommonMenuUIData.ColorWhite, true);
        }
        else
        {
            transform.Find("LevelModeTab/SurvivalLevelTab/SurvivalLevelTabUpMid").localScale = Vector3.zero;
            transform.Find("LevelModeTab/SurvivalLevelTab/SurvivalLevelTabDownMid").localScale = Vector3.zero;
            tabs[1] = new LevelModeTab(transform.Find("LevelModeTab/SurvivalLevelTab/SurvivalLevelTabUp"), transform.Find("LevelModeTab/SurvivalLevelTab/SurvivalLevelTabDown"), TAB_X, TAB_Y, 1, MapGeneralLogicDataV2.jbq, _levelModeTabManager);
            transform.Find("LevelModeTab/RewardLevelTab").localScale = Vector3.zero;
        }
        // Tabs must be assigned before ChangeActiveTab. _levelMode is passed as the tab index, so
        // mode values are treated here as the same numbers as tab positions 0, 1 and 2.
        _levelModeTabManager.SetTabs(tabs);
        _levelModeTabManager.ChangeActiveTab(_levelMode);
        // Every tab is marked visited as soon as the page opens.
        for (int i = 0; i < tabs.Length; i++)
        {
            tabs[i].MarkVisited();
        }
        CommonMenuUIData.SetTextById(transform.Find("LevelModeTab/NormalLevelTab/NormalLevelTabText"), NORMAL_LEVEL_TEXT_ID, CommonMenuUIData.ColorWhite, true);
        // Survival is unlocked once mode jbp is passed. It shows its caption, removes the lock
        // mark, and adds a new mark if mode jbq is open. Otherwise the caption is hidden and the
        // tab forbidden.
        if (_level.IsModePassed(MapGeneralLogicDataV2.jbp))
        {
            CommonMenuUIData.SetTextById(transform.Find("LevelModeTab/SurvivalLevelTab/SurvivalLevelTabText"), SURVIVE_LEVEL_TEXT_ID, CommonMenuUIData.ColorWhite, true);
            if (_level.IsModeOpen(MapGeneralLogicDataV2.jbq))
            {
                transform.Find("LevelModeTab/SurvivalLevelTab/NewMark").localScale = Vector3.one;
            }
            transform.Find("LevelModeTab/SurvivalLevelTab/LockMark").localScale = Vector3.zero;
        }
        else
        {
            transform.Find("LevelModeTab/SurvivalLevelTab/SurvivalLevelTabText").localScale = Vector3.zero;
            tabs[1].Forbid();
        }
    }

    /// <summary>
    /// Adds a remaining-time line for izp and izs levels only; other types return at once.
    /// </summary>
    protected virtual void RefreshLeftTime()
    {
        if (_level.GetLevelType() != MapGeneralLogicDataV2.izp)
        {
            if (_level.GetLevelType() != MapGeneralLogicDataV2.izs)
            {
                return;
            }
        }
        Regex pattern = new Regex("#1");
        TimeSpan leftTime = _level.GetNextUnlockTimeSpan();
        // Uses the day text while at least one day remains, otherwise the hour text, and rounds up
        // by one. For example, 2 days 3 hours shows 3 (days), and 0 days 5 hours shows 6 (hours).
        string text = LocalizationGeneralLogicData.GetText(leftTime.Days <= 0 ? HOUR_TEXT_ID : DAY_TEXT_ID);
        if (pattern.IsMatch(text))
        {
            text = pattern.Replace(text, RuntimeServices.op_Addition(leftTime.Days <= 0 ? leftTime.Hours + 1 : leftTime.Days + 1, string.Empty));
        }
        // The line is a copy of DespText, so it inherits that object's font and current settings,
        // and is reparented under this page at DespText's local z.
        GameObject leftTimeText = (GameObject)UnityEngine.Object.Instantiate(transform.Find("DespText").gameObject);
        leftTimeText.name = "LeftTImeText";
        leftTimeText.transform.parent = transform;
        float despZ = transform.Find("DespText").localPosition.z;
        Vector3 textPos = leftTimeText.transform.localPosition;
        textPos.z = despZ;
        leftTimeText.transform.localPosition = textPos;
        // izp levels shift the copy 183 units right. izs levels instead prefix the community label
        // plus " : " and shift it 46 units down.
        if (_level.GetLevelType() == MapGeneralLogicDataV2.izp)
        {
            Vector3 shiftedPos = leftTimeText.transform.localPosition;
            shiftedPos.x = leftTimeText.transform.localPosition.x + 183;
            leftTimeText.transform.localPosition = shiftedPos;
        }
        else
        {
            text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(LocalizationGeneralLogicData.GetText(COMMUNITY_LEVEL_LEFT_TIME_TEXT_ID), " : "), text);
            Vector3 shiftedPos = leftTimeText.transform.localPosition;
            shiftedPos.y = leftTimeText.transform.localPosition.y - 46;
            leftTimeText.transform.localPosition = shiftedPos;
        }
        // Looked up again by the name set above, so the two spellings must match. The text turns
        // orange when fewer than one whole day remains.
        CommonMenuUIData.SetTextWithFont(transform.Find("LeftTImeText"), text, leftTime.Days != 0 ? CommonMenuUIData.ColorWhite : CommonMenuUIData.ColorOrange, true);
    }

    /// <summary>
    /// Shows the buff for the current progress step, or hides BuffText when the buff id is 0 or
    /// less.
    /// </summary>
    protected virtual void RefreshBuffText()
    {
        // Both the id and the ratio are keyed by level meta id and raw progress value, with no +1
        // as in the titles.
        int buffId = LevelDesignGlobalScript.GetLevelBuffID(_level.GetLvMetaId(), _level.GetProgressValue(_levelMode));
        float buffRatio = LevelDesignGlobalScript.GetLevelBuffRatio(_level.GetLvMetaId(), _level.GetProgressValue(_levelMode));
        if (buffId > 0)
        {
            Regex pattern = new Regex("#1");
            string text = LocalizationGeneralLogicData.GetText(PossiveGeneralLogicDataV2.ItemIdTable[buffId]);
            if (pattern.IsMatch(text))
            {
                // The ratio is shown as a percentage, so 0.25 puts 25 in place of "#1".
                text = pattern.Replace(text, RuntimeServices.op_Addition(string.Empty, buffRatio * 100));
            }
            CommonMenuUIData.SetTextWithFont(transform.Find("BuffText"), text, CommonMenuUIData.ColorOrange, true);
            transform.Find("BuffText").localScale = Vector3.one * 7.5f;
        }
        else
        {
            transform.Find("BuffText").localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Shows a story button when a story entry lists this level as an unlock level and its unlock
    /// test passes. If several pass, the highest story index wins.
    /// </summary>
    protected virtual void RefreshStoryButton()
    {
        bool unlocked = false;
        List<int> storyIds = new List<int>();
        // Index 0 of StoryExtItems is never checked; the loop covers 1 up to Length - 1.
        for (int i = 1; i <= StoryGeneralLogicData.StoryExtItems.Length - 1; i++)
        {
            if (StoryGeneralLogicData.StoryExtItems[i]._unlockLevelIDs.Contains(_level.GetLvMetaId()))
            {
                int levelId = _level.GetLvMetaId();
                int unlockType = StoryGeneralLogicData.StoryExtItems[i]._unlockType;
                // Kinds One and Four count as unlocked while the level flag for jbp is not set.
                // Kinds Two and Three count once the level status for jbp is set.
                if (unlockType == StoryGeneralLogicData.StoryKindOne || unlockType == StoryGeneralLogicData.StoryKindFour)
                {
                    unlocked = !MapGeneralLogicV2.IsLevelFlagSet(levelId, MapGeneralLogicDataV2.jbp);
                }
                else
                {
                    if (unlockType == StoryGeneralLogicData.StoryKindTwo || unlockType == StoryGeneralLogicData.StoryKindThree)
                    {
                        unlocked = MapGeneralLogicV2.IsLevelStatusSet(levelId, MapGeneralLogicDataV2.jbp);
                    }
                }
                if (unlocked)
                {
                    storyIds.Add(i);
                }
            }
        }
        if (storyIds.Count > 0)
        {
            StoryUnlockCapture capture = new StoryUnlockCapture();
            // The last collected index is the largest, because indices were added in ascending
            // order.
            capture.StoryIndex = storyIds[storyIds.Count - 1];
            Vector3 storyPos = transform.Find("StoryButton").position;
            // The button sits 51 units in from half the aspect screen width and 15 units below the
            // back button, which Init must already have created.
            storyPos.x = GlobalVars.GetScreenWidthForAspect() / 2 - 51;
            transform.Find("StoryButton").position = storyPos;
            storyPos = transform.Find("StoryButton").position;
            storyPos.y = _backButton.GetButtonTransform().position.y - 15;
            transform.Find("StoryButton").position = storyPos;
            transform.Find("StoryButton").localScale = Vector3.one;
            // The closure captures this page and the story index so the click handler can reach
            // both later.
            _storyButton = new GeneralCircleFunctionButton(transform.Find("StoryButton"), new CompilerGenerated.ButtonCallback(new StoryButtonClosure(capture, this).OnStoryClicked));
        }
        else
        {
            transform.Find("StoryButton").localScale = Vector3.zero;
            _storyButton = null;
        }
    }

    /// <summary>
    /// The point label is always written; the number is filled only when _level is an
    /// InsideWorldMetaData.
    /// </summary>
    private void RefreshInsidePointInfo()
    {
        CommonMenuUIData.SetTextWithFont(transform.Find("PointLabelText"), RuntimeServices.op_Addition(LocalizationGeneralLogicData.GetText(POINT_TEXT_ID), ": "), CommonMenuUIData.ColorWhite, true);
        InsideWorldMetaData insideLevel = _level as InsideWorldMetaData;
        if (!RuntimeServices.EqualityOperator(insideLevel, null))
        {
            CommonMenuUIData.SetTextWithFont(transform.Find("PointNumText"), RuntimeServices.op_Addition(insideLevel.__ne52d9c508c502347344d8c07(), string.Empty), CommonMenuUIData.ColorOrange, false);
        }
    }

    /// <summary>
    /// Lists up to MAX_INSIDE_WORLD_CHALLENGE_NUM challenges as "1. text", "2. text" and so on.
    /// Extra challenges are skipped, and an empty list hides the whole block.
    /// </summary>
    private void RefreshInsideChallengeList()
    {
        CommonMenuUIData.SetTextWithFont(transform.Find("ChallengeList/LabelText"), RuntimeServices.op_Addition(LocalizationGeneralLogicData.GetText(CHALLENGE_LABEL_TEXT_ID), ": "), CommonMenuUIData.ColorWhite, true);
        InsideWorldMetaData insideLevel = _level as InsideWorldMetaData;
        if (!RuntimeServices.EqualityOperator(insideLevel, null))
        {
            List<InsideChallengeItem> challenges = insideLevel.__nffe679bb831c95b67dc17819();
            // i runs from 1 to match the child names Challenge1Text and onward, while the list is
            // read at i - 1.
            for (int i = 1; i <= challenges.Count; i++)
            {
                if (i <= MAX_INSIDE_WORLD_CHALLENGE_NUM)
                {
                    CommonMenuUIData.SetTextWithFont(transform.Find(RuntimeServices.op_Addition(RuntimeServices.op_Addition("ChallengeList/Challenge", i), "Text")), RuntimeServices.op_Addition(RuntimeServices.op_Addition(i, ". "), challenges[i - 1].GetDespText()), CommonMenuUIData.ColorOrange, true);
                    transform.Find(RuntimeServices.op_Addition(RuntimeServices.op_Addition("ChallengeList/Challenge", i), "Text")).localScale = Vector3.one * 7;
                }
            }
            if (challenges.Count == 0)
            {
                transform.Find("ChallengeList").localScale = Vector3.zero;
            }
        }
    }

    private void RefreshInsideMode()
    {
        CommonMenuUIData.SetTextWithFont(transform.Find("ModeLabelText"), RuntimeServices.op_Addition(LocalizationGeneralLogicData.GetText(MODE_LABEL_TEXT_ID), ": "), CommonMenuUIData.ColorWhite, true);
        InsideWorldMetaData insideLevel = _level as InsideWorldMetaData;
        if (!RuntimeServices.EqualityOperator(insideLevel, null))
        {
            int mode = insideLevel.__n77adfc95029e73b173f60e55();
            // A mode of 0 or less hides both the mode label and the mode text.
            if (mode > 0)
            {
                int textId = LDV3Data.lpb[mode];
                CommonMenuUIData.SetTextWithFont(transform.Find("ModeText"), LocalizationGeneralLogicData.GetText(textId), CommonMenuUIData.ColorOrange, true);
            }
            else
            {
                transform.Find("ModeLabelText").localScale = Vector3.zero;
                transform.Find("ModeText").localScale = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Shows the inside-infinite panel in place of DespText and fills its mode from the current
    /// world line's branch settings.
    /// </summary>
    private void RefreshInsideInfiniteView()
    {
        transform.Find("InsideInfiniteView").localScale = Vector3.one;
        transform.Find("DespText").localScale = Vector3.zero;
        CommonMenuUIData.SetTextById(transform.Find("InsideInfiniteView/TipsText"), INSIDE_INFINITE_TIPS_TEXT_ID, CommonMenuUIData.ColorOrange, true);
        CommonMenuUIData.SetTextWithFont(transform.Find("InsideInfiniteView/ModeLabelText"), RuntimeServices.op_Addition(LocalizationGeneralLogicData.GetText(MODE_LABEL_TEXT_ID), ": "), CommonMenuUIData.ColorWhite, true);
        int worldLine = InsideWorldGeneralLogic.GetWorldLine();
        InsideWorldConfigDataBranch branch = InsideWorldConfigData.FindBranch(worldLine);
        // The mode table is read at progress plus one, so progress 0 reads
        // INSIDE_INFINITE_MODE[1].
        int index = _level.GetProgressValue(_levelMode) + 1;
        int mode = branch.INSIDE_INFINITE_MODE[index];
        if (mode > 0)
        {
            int textId = LDV3Data.lpb[mode];
            CommonMenuUIData.SetTextWithFont(transform.Find("InsideInfiniteView/ModeText"), LocalizationGeneralLogicData.GetText(textId), CommonMenuUIData.ColorOrange, true);
        }
        else
        {
            transform.Find("InsideInfiniteView/ModeLabelText").localScale = Vector3.zero;
            transform.Find("InsideInfiniteView/ModeText").localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Clears the three button references and rebuilds the stamina area, so the button choice
    /// reflects the stamina after a recharge.
    /// </summary>
    protected virtual void RefreshAfterCharge()
    {
        if (_fightButton != null)
        {
            _fightButton = null;
        }
        if (_chargeButton != null)
        {
            _chargeButton = null;
        }
        if (_changeEquipButton != null)
        {
            _changeEquipButton = null;
        }
        RefreshStaminaButtons();
    }

    public virtual void Update()
    {
        // When the recharge request is done, the page plays the charge animation and rebuilds the
        // buttons, then returns the request to idle.
        if (RequestStatusManager.IsDone(RequestStatusManager.RechargeStaminaRequest))
        {
            RequestStatusManager.SetIdle(RequestStatusManager.RechargeStaminaRequest);
            PlayStaminaChargeAni();
            RefreshAfterCharge();
        }
        else
        {
            // A refused recharge only resets the request; the page is left as it is.
            if (RequestStatusManager.IsRefused(RequestStatusManager.RechargeStaminaRequest))
            {
                RequestStatusManager.SetIdle(RequestStatusManager.RechargeStaminaRequest);
            }
        }
        // While any of these dialogs or pages is present, or the network is busy, input handling
        // stops for this frame. The recharge check above still runs first, so a finished charge is
        // applied even with the charge page open.
        if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("QuitConfirmDialog") != null || GameObject.FindWithTag("ChargeStaminaPageManager") != null || GameObject.FindWithTag("EquipmentBoxFullDialog") != null || GameObject.FindWithTag("ExpandPackPageManager") != null || GameObject.FindWithTag("GeneralSingleButtonDialog") != null || GameObject.FindWithTag("GeneralDoubleButtonDialog") != null || RequestStatusManager.IsNetworkBusy())
        {
            return;
        }

        if (_levelModeTabManager != null)
        {
            _levelModeTabManager.UpdateTabs();
        }
        // Frames are processed before the buttons; this loop relies on Init having created
        // _frames.
        for (int i = 0; i < _frames.Count; i++)
        {
            _frames[i].ProcessInput();
        }
        if (_backButton != null)
        {
            _backButton.ProcessInput();
        }
        if (_fightButton != null)
        {
            _fightButton.ProcessInput();
        }
        if (_chargeButton != null)
        {
            _chargeButton.ProcessInput();
        }
        if (_changeEquipButton != null)
        {
            _changeEquipButton.ProcessInput();
        }
        if (_playerFigure != null)
        {
            _playerFigure.Update();
        }
        if (_storyButton != null)
        {
            _storyButton.ProcessInput();
        }
    }

    /// <summary>
    /// Empty handler for callers that need a callback which does nothing.
    /// </summary>
    public virtual void NullButtonCallBack()
    {
    }

    /// <summary>
    /// Before leaving the page, checks the normal stamina pool unless saved stamina is used. It can
    /// stop at a confirmation dialog or a stamina warning. Otherwise it destroys this page and
    /// opens the friend box page with the level, mode and saved-stamina flag.
    /// </summary>
    public virtual void FightCallBack()
    {
        if (!_useSavedStamina)
        {
            // When VIPGeneralLogic.kwo() equals SyncVIPReadPacket.moq and the level costs stamina,
            // a two-button dialog is shown whose OK runs ChangeToStaminaRetriveDialog. The page
            // stays open.
            if (VIPGeneralLogic.kwo() == SyncVIPReadPacket.moq && _staminaCost > 0)
            {
                if (GameObject.FindWithTag("GeneralDoubleButtonDialog") == null)
                {
                    UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralDoubleButtonDialog")).name = "GeneralDoubleButtonDialog";
                    ((MonoGeneralDoubleButtonDialog)GameObject.FindWithTag("GeneralDoubleButtonDialog").GetComponent(typeof(MonoGeneralDoubleButtonDialog))).Init(WARN_STAMINA_RETRIVE_ON_TITLE_TEXT_ID, WARN_STAMINA_RETRIVE_ON_DESC_TEXT_ID, 0, 0, OK_TEXT_ID, CANCEL_TEXT_ID, new CompilerGenerated.ButtonCallback(ChangeToStaminaRetriveDialog));
                }
                return;
            }
            else
            {
                // With too little stamina, a single-button warning is shown, at most once, and the
                // page stays open.
                if (PlayerGeneralLogicV2.GetStamina() < _staminaCost)
                {
                    int titleId, contentId;
                    titleId = STAMINA_NOT_ENOUGH_TEXT_ID;
                    contentId = STAMINA_NOT_ENOUGH_CONTENT_TEXT_ID;
                    if (GameObject.FindWithTag("GeneralSingleButtonDialog") == null)
                    {
                        UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name = "GeneralSingleButtonDialog";
                        ((MonoGeneralSingleButtonDialog)GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog))).Init(titleId, contentId, null);
                    }
                    return;
                }
            }
        }
        // Destroy runs before the scanior check, so an invalid scanior throws after the page is
        // already gone.
        Destroy();
        int scanior = _scanior;
        if (scanior != FROM_MAP_TO_NORMAL_LEVEL && scanior != FROM_MAP_TO_SPECIAL_LEVEL && scanior != FROM_MAP_TO_INSIDE_WORLD_LEVEL)
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        if (GameObject.Find("FriendBoxPageManager") == null)
        {
            MonoFriendBoxPageManager.ClearCachedMemberFriends();
            UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendBoxPageManager")).name = "FriendBoxPageManager";
            int chooseType;
            // Level type izs picks the community choice and izt the world-boss choice; every other
            // type uses the friend box choice.
            int levelType = _level.GetLevelType();
            if (levelType == MapGeneralLogicDataV2.izs)
            {
                chooseType = MonoFriendBoxPageManager.CHOOSE_FIGHT_COMMUNITY_BOX;
            }
            else
            {
                if (levelType == MapGeneralLogicDataV2.izt)
                {
                    chooseType = MonoFriendBoxPageManager.CHOOSE_FIGHT_WORLDBOSS;
                }
                else
                {
                    chooseType = MonoFriendBoxPageManager.CHOOSE_FIGHT_FRIEND_BOX;
                }
            }
            ((MonoFriendBoxPageManager)GameObject.Find("FriendBoxPageManager").GetComponent(typeof(MonoFriendBoxPageManager))).Init(chooseType);
            ((MonoFriendBoxPageManager)GameObject.Find("FriendBoxPageManager").GetComponent(typeof(MonoFriendBoxPageManager))).SetLevel(_level, _levelMode, _useSavedStamina);
        }
        // Destroy set GeneralFG to zero scale; this restores it for the friend box page.
        GameObject.Find("GeneralFG").transform.localScale = CommonMenuUIData.ScaleLarge;
    }

    /// <summary>
    /// Opens the charge stamina page, at most once, without closing this page. Update picks up the
    /// result through RechargeStaminaRequest.
    /// </summary>
    public virtual void ChargeCallBack()
    {
        int scanior = _scanior;
        if (scanior != FROM_MAP_TO_NORMAL_LEVEL && scanior != FROM_MAP_TO_SPECIAL_LEVEL && scanior != FROM_MAP_TO_INSIDE_WORLD_LEVEL)
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        if (GameObject.FindWithTag("ChargeStaminaPageManager") == null)
        {
            ((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/ChargeStaminaPageManager") as GameObject)).name = "ChargeStaminaPageManager";
            ((MonoChargeStaminaPageManager)GameObject.FindWithTag("ChargeStaminaPageManager").GetComponent(typeof(MonoChargeStaminaPageManager))).Init(MonoChargeStaminaPageManager.FROM_LEVEL_DETAIL);
        }
    }

    /// <summary>
    /// Closes this page and the map page, then opens team editing tagged as coming from the level
    /// detail page.
    /// </summary>
    public virtual void ChangeEquipCallBack()
    {
        Destroy();
        if (GameObject.FindWithTag("MapPageManager"))
        {
            ((MonoMapPageManager)GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager))).Destroy();
        }
        if (GameObject.Find("EquipmentEditTeamPageManager") == null)
        {
            UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentEditTeamPageManager")).name = "EquipmentEditTeamPageManager";
            ((MonoEquipmentEditTeamPageManager)GameObject.Find("EquipmentEditTeamPageManager").GetComponent(typeof(MonoEquipmentEditTeamPageManager))).Init(MonoEquipmentEditTeamPageManager.FROM_LEVEL_DETAIL_TO_EDIT_TEAM);
        }
    }

    /// <summary>
    /// Closes this page and opens a detail view for the tapped equipment, passing the level context
    /// along. Items of EquipmentGeneralLogicData.ExtraKindId open the emblem dialog and leave the
    /// map page in place; all others also destroy the map page.
    /// </summary>
    public virtual void EquipmentFrameButtonCallBack(EquipmentMetaBase equipBase)
    {
        Destroy();
        if (equipBase.GetTypeId() == EquipmentGeneralLogicData.ExtraKindId)
        {
            if (GameObject.FindWithTag("ViewEmblemDetailDialog") == null)
            {
                UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Emblem/ViewEmblemDetailDialog")).name = "ViewEmblemDetailDialog";
                ((MonoViewEmblemDetailDialog)GameObject.FindWithTag("ViewEmblemDetailDialog").GetComponent(typeof(MonoViewEmblemDetailDialog))).Init(equipBase.GetMetaId(), MonoViewEmblemDetailDialog.FROM_LEVEL_DETAIL);
                ((MonoViewEmblemDetailDialog)GameObject.FindWithTag("ViewEmblemDetailDialog").GetComponent(typeof(MonoViewEmblemDetailDialog))).SetLevel(_level, _levelMode, _useSavedStamina);
            }
            return;
        }
        if (GameObject.FindWithTag("MapPageManager"))
        {
            ((MonoMapPageManager)GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager))).Destroy();
        }
        if (GameObject.Find("EquipmentDetailPageManager") == null)
        {
            UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentDetailPageManager")).name = "EquipmentDetailPageManager";
            ((MonoEquipmentDetailPageManager)GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager))).Init(equipBase, MonoEquipmentDetailPageManager.FROM_LEVEL_BEGIN_DROPS_VIEW_DETAIL);
            ((MonoEquipmentDetailPageManager)GameObject.FindWithTag("EquipmentDetailPageManager").GetComponent(typeof(MonoEquipmentDetailPageManager))).SetLevel(_level, _levelMode, _useSavedStamina);
        }
    }

    public virtual void BackCallBack()
    {
        Destroy();
        int scanior = _scanior;
        if (scanior != FROM_MAP_TO_NORMAL_LEVEL && scanior != FROM_MAP_TO_SPECIAL_LEVEL && scanior != FROM_MAP_TO_INSIDE_WORLD_LEVEL)
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }

    /// <summary>
    /// Animates the gain from the recorded pre-charge stamina up to max stamina. For example, max
    /// 120 after a charge from 45.0 passes 75; fractions are truncated by the int cast.
    /// </summary>
    public virtual void PlayStaminaChargeAni()
    {
        ((MonoPlayerProps)GameObject.FindWithTag("PlayerProps").GetComponent(typeof(MonoPlayerProps))).PlayStaminaCharge((int)(PlayerGeneralLogicV2.GetMaxStamina() - _staminaBeforeCharge));
    }

    /// <summary>
    /// Tears down every view this page built, drops the references, destroys the page object and
    /// resets the recharge request. Callbacks that open a next page call this first.
    /// </summary>
    public virtual void Destroy()
    {
        // Shrinks GeneralFG; callers that want it visible afterwards, such as FightCallBack, set
        // it again.
        GameObject.Find("GeneralFG").transform.localScale = Vector3.zero;
        for (int i = 0; i < _frames.Count; i++)
        {
            _frames[i].DestroyView();
        }
        _frames.Clear();
        if (_backButton != null)
        {
            _backButton.DestroyButton();
            _backButton = null;
        }
        if (_fightButton != null)
        {
            _fightButton.DestroyView();
            _fightButton = null;
        }
        if (_chargeButton != null)
        {
            _chargeButton.DestroyButton();
            _chargeButton = null;
        }
        if (_changeEquipButton != null)
        {
            _changeEquipButton.DestroyTransform();
            _changeEquipButton = null;
        }
        if (_playerFigure != null)
        {
            _playerFigure.Destroy();
            _playerFigure = null;
        }
        UnityEngine.Object.Destroy(gameObject);
        // Resetting the request means a recharge that finishes after the page is gone is not left
        // in the done state.
        RequestStatusManager.SetIdle(RequestStatusManager.RechargeStaminaRequest);
    }

    /// <summary>
    /// Records stamina before a recharge so PlayStaminaChargeAni can compute the gain.
    /// </summary>
    public virtual void SetStaminaBeforeCharge(float stamina)
    {
        _staminaBeforeCharge = stamina;
    }

    /// <summary>
    /// Saves the page and figure z, then moves both to SHOW_BEHIND_FG_Z. UnHideBehindFG should
    /// follow to restore them, since it writes back whatever was last saved.
    /// </summary>
    public virtual void HideBehindFG()
    {
        _pagePosZ = transform.position.z;
        Vector3 pagePos = transform.position;
        pagePos.z = SHOW_BEHIND_FG_Z;
        transform.position = pagePos;
        if (_playerFigure != null)
        {
            _figurePosZ = _playerFigure.GetTransform().position.z;
            Vector3 figurePos = _playerFigure.GetTransform().position;
            figurePos.z = SHOW_BEHIND_FG_Z;
            _playerFigure.GetTransform().position = figurePos;
        }
    }

    /// <summary>
    /// Restores the z values saved by HideBehindFG. Called without a prior hide, it moves the page
    /// and figure to z 0.
    /// </summary>
    public virtual void UnHideBehindFG()
    {
        Vector3 pagePos = transform.position;
        pagePos.z = _pagePosZ;
        transform.position = pagePos;
        if (_playerFigure != null)
        {
            Vector3 figurePos = _playerFigure.GetTransform().position;
            figurePos.z = _figurePosZ;
            _playerFigure.GetTransform().position = figurePos;
        }
    }

    /// <summary>
    /// Switches the page to another mode. It sets the full mode caption for jbp, jbq or jbr; other
    /// values leave the caption unchanged. Then it recomputes the saved flag and costs and reruns
    /// the mode-dependent refreshes. Tabs, event marks, remaining time and the figure are not
    /// rebuilt.
    /// </summary>
    public virtual void SetLevelMode(int mode)
    {
        _levelMode = mode;
        if (_levelMode == MapGeneralLogicDataV2.jbp)
        {
            CommonMenuUIData.SetTextById(transform.Find("LevelModeText"), NORMAL_LEVEL_FULL_TEXT_ID, CommonMenuUIData.ColorWhite, true);
        }
        else
        {
            if (_levelMode == MapGeneralLogicDataV2.jbq)
            {
                CommonMenuUIData.SetTextById(transform.Find("LevelModeText"), SURVIVE_LEVEL_FULL_TEXT_ID, CommonMenuUIData.ColorWhite, true);
            }
            else
            {
                if (_levelMode == MapGeneralLogicDataV2.jbr)
                {
                    CommonMenuUIData.SetTextById(transform.Find("LevelModeText"), REWARD_LEVEL_FULL_TEXT_ID, CommonMenuUIData.ColorWhite, true);
                }
            }
        }
        // Saved flag and costs must be updated before the refreshes below, which read the cached
        // fields.
        _useSavedStamina = CanUseStaminaSaved(_level, _levelMode);
        _staminaCost = MapGeneralLogicV2.GetLevelCost(_level, _levelMode);
        _softCoinCost = MapGeneralLogicV2.GetLevelExtraCost(_level, _levelMode);
        RefreshTitle();
        RefreshDesp();
        RefreshEquipmentFrames();
        RefreshStaminaButtons();
        if (_softCoinCost > 0)
        {
            RefreshSoftCoinCost();
        }
        else
        {
            RefreshRecommendedLevel();
        }
    }

    /// <summary>
    /// Deactivates the main menu tabs, if present, and sends a GetStaminaToSavePacket to the
    /// network manager. This is the OK action of the dialog built in FightCallBack.
    /// </summary>
    public virtual void ChangeToStaminaRetriveDialog()
    {
        if (GameObject.FindWithTag("MainMenuTab"))
        {
            ((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).SetAllInActive();
        }
        GetStaminaToSavePacket packet = new GetStaminaToSavePacket();
        MonoNetworkManagerV2.GetInstance().SendPack(packet);
    }

    /// <summary>
    /// Saved stamina applies only when VIPGeneralLogic.kwr() covers the level cost, the level stage
    /// is below jah, and the mode is not jbr. For example, kwr 30 with cost 20 on a low stage in
    /// mode jbp gives true; cost 40 gives false.
    /// </summary>
    public virtual bool CanUseStaminaSaved(LevelMetaDataV2 level, int levelMode)
    {
        int cost = MapGeneralLogicV2.GetLevelCost(level, levelMode);
        bool canUse;
        if (VIPGeneralLogic.kwr() >= cost)
        {
            if (level.GetLvStage() < MapGeneralLogicDataV2.jah && levelMode != MapGeneralLogicDataV2.jbr)
            {
                canUse = true;
            }
            else
            {
                canUse = false;
            }
        }
        else
        {
            canUse = false;
        }
        return canUse;
    }

    /// <summary>
    /// True when the level reports mode jbq as open.
    /// </summary>
    public virtual bool IsSurviveModeAvailable()
    {
        return _level.IsModeOpen(MapGeneralLogicDataV2.jbq);
    }

    /// <summary>
    /// Reopens a detail page for the same level on the special route in mode jbp, unless one
    /// already exists. The story closure uses it as the return callback after Destroy has removed
    /// this page.
    /// </summary>
    internal void OpenLevelDetailPage()
    {
        if (GameObject.FindWithTag("LevelDetailPageManager") == null)
        {
            UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/LevelDetailPageManager")).name = "LevelDetailPageManager";
            ((MonoLevelDetailPageManager)GameObject.FindWithTag("LevelDetailPageManager").GetComponent(typeof(MonoLevelDetailPageManager))).Init(FROM_MAP_TO_SPECIAL_LEVEL, _level, MapGeneralLogicDataV2.jbp);
        }
    }

    /// <summary>
    /// Holds the story index that the story button's closure reads when clicked.
    /// </summary>
    [Serializable]
    internal sealed class StoryUnlockCapture
    {
        internal int StoryIndex;
    }

    /// <summary>
    /// Binds the story button's click to a page and a story index chosen in RefreshStoryButton.
    /// </summary>
    [Serializable]
    internal sealed class StoryButtonClosure
    {
        internal StoryUnlockCapture Capture;

        internal MonoLevelDetailPageManager Page;

        public StoryButtonClosure(StoryUnlockCapture capture, MonoLevelDetailPageManager page)
        {
            Capture = capture;
            Page = page;
        }

        /// <summary>
        /// Closes the page first, then shows the story dialog. Its callback reopens a detail page
        /// through the destroyed page's OpenLevelDetailPage, which still holds its _level
        /// reference.
        /// </summary>
        public void OnStoryClicked()
        {
            Page.Destroy();
            StoryGeneralLogic.ShowStoryDialogWithCallback(Capture.StoryIndex, MonoStoryDialog.STORY_IN_MAP, new CompilerGenerated.ButtonCallback(Page.OpenLevelDetailPage));
        }
    }
}
