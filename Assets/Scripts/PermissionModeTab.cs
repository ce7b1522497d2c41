using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using Boo.Lang;


[Serializable]
public class PermissionModeTab : SingleTabBase
{
    /// <summary>
    /// Mode value handed to the community setup page manager each time this tab is shown.
    /// </summary>
    private int _permissionMode;
    
    /// <summary>
    /// Starts true and is cleared only by MarkNotFirstTime, so the first OnShow stays silent and
    /// later ones play the tab sound.
    /// </summary>
    private bool _firstTime;
    
    public PermissionModeTab(Transform tabTransform, Transform contentTransform, int tabIndex, int textId, int iconId, int permissionMode, TabManagerBase tabManager) : base(tabTransform, contentTransform, tabIndex, textId, iconId, tabManager)
{
        _firstTime = true;
        _permissionMode = permissionMode;
}
    
    /// <summary>
    /// The sound and the mode update are separate steps: the sound needs the main menu tab object
    /// and the mode needs the page manager, and either can be missing without affecting the other.
    /// </summary>
    protected override void OnShow()
{
        if (GameObject.FindWithTag("MainMenuTab") != null)
{
            if (!_firstTime)
((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
}
        // With no manager tagged in the scene the mode is not applied at all; nothing retries it
        // later.
        if (GameObject.FindWithTag("SetupCommunityPageManger") == null)
{
            return ;
}
((MonoSetupCommunityPageManger)GameObject.FindWithTag("SetupCommunityPageManger").GetComponent(typeof(MonoSetupCommunityPageManger))).SetPermissionMode(_permissionMode);
}
    
    protected override void OnHide()
{
}
    
    protected override void OnClose()
{
}
    
    /// <summary>
    /// Call this after the initial automatic show so that later switches to this tab give audible
    /// feedback.
    /// </summary>
    public virtual void MarkNotFirstTime()
{
        _firstTime = false;
}
}

[Serializable]
public partial class DailyBonusItem : SimpleRectButtonBase
{
    /// <summary>
    /// Instantiated prefab owned by this item; it stays in the scene until DestroyView destroys it.
    /// </summary>
    private GameObject _frameView;
    
    private string _title;
    
    /// <summary>
    /// Text for the info popup: the title followed by the amount, or the equipment name for
    /// equipment rewards.
    /// </summary>
    private string _desp;
    
    /// <summary>
    /// Zero-based day index; OnClick uses it to find the item's grid column.
    /// </summary>
    private int _dayID;
    
    private int _type;
    
    /// <summary>
    /// Amount for coin and point rewards, but read as an equipment id by SetEquipmentIcon.
    /// </summary>
    private int _num;
    
    /// <summary>
    /// Button hit size in local units, passed to the base class together with FrameHeight.
    /// </summary>
    [NonSerialized]
    private static int FrameWidth = 62;
    
    [NonSerialized]
    private static int FrameHeight = 62;
    
    /// <summary>
    /// Title text ids by reward type; the type-four id is also the fallback for any type value that
    /// matches none of the other three.
    /// </summary>
    [NonSerialized]
    private static int RewardTypeFourTextId = 10265;
    
    [NonSerialized]
    private static int RewardTypeThreeTextId = 10267;
    
    [NonSerialized]
    private static int RewardTypeOneTextId = 10266;
    
    [NonSerialized]
    private static int RewardTypeTwoTextId = 10264;

    /// <summary>
    /// The reward slot of sign-in day dayID: type is one of the DailyBonusGeneralLogicData reward
    /// types, num the amount, or the equipment id for an equipment reward.
    /// </summary>
    public DailyBonusItem(int dayID, int type, int num) : base(null, null, FrameWidth, FrameHeight)
    {
        _dayID = dayID;
        _type = type;
        _num = num;
        _frameView = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/DailyBonus/DailyBonusItem"));
        // The collected mark is hidden by zero scale until ShowGettedMark enlarges it.
        _frameView.transform.Find("GettedMark").localScale = Vector3.zero;
        int titleTextId = type == DailyBonusGeneralLogicData.RewardTypeOne ? RewardTypeOneTextId : (type == DailyBonusGeneralLogicData.RewardTypeTwo ? RewardTypeTwoTextId : (type == DailyBonusGeneralLogicData.RewardTypeThree ? RewardTypeThreeTextId : RewardTypeFourTextId));
        _title = LocalizationGeneralLogicData.GetText(titleTextId);
        // Only type four takes the icon path. Any other value, including an unknown one, shows the
        // amount even though its title fell back to the type-four text.
        if (type == DailyBonusGeneralLogicData.RewardTypeFour)
        {
            SetEquipmentIcon();
        }
        else
        {
            // Coins and points show their amount; the equipment icon slot stays empty.
            _frameView.transform.Find("EquipmentIcon").localScale = Vector3.zero;
            // With num 50 the description becomes the title followed by " x50", and the number
            // label reads "x50".
            _desp = _title + " x" + num;
            CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("NumText"), "x" + num, CommonMenuUIData.ColorOrange, true);
        }
        // The frame transform serves as both button transforms, so the whole prefab acts as the
        // clickable area.
        SetButtons(_frameView.transform, _frameView.transform);
    }
    
    public virtual void SetEquipmentIcon()
{
        // The stored amount is used as the equipment id, at level 1, to get the icon index and the
        // display name.
        EquipmentMetaBase equipment = new EquipmentMetaBase(_num, 1);
        int iconIndex = equipment.GetTertiaryStat();
        // Icons are split across atlas sheets; the index is one-based, so subtracting 1 before
        // dividing keeps the last icon of a sheet on that sheet. If IconsPerAtlas were 100, index
        // 205 would give sheet 2 and index 100 sheet 0.
        int sheetIndex = (iconIndex - 1) / EquipmentFrame.IconsPerAtlas;
        // A negative sheet keeps the prefab's own material and leaves the index unchanged.
        if (sheetIndex >= 0)
{
            // The cache is a static dictionary shared by all equipment frames, so each sheet
            // material is loaded once. Sheet 0 uses the bare path and later sheets append their
            // number.
            if (!EquipmentFrame.IconMaterials.ContainsKey(sheetIndex))
EquipmentFrame.IconMaterials.Add(sheetIndex, AssetBundleDataV2.LoadAsset(RuntimeServices.op_Addition("MenusV2/Equipment/AllEquipmentIcons/AllEquipmentIcons", sheetIndex <= 0 ? string.Empty : (object)sheetIndex)) as Material);
            ((_frameView.transform.Find("EquipmentIcon")).renderer).material = EquipmentFrame.IconMaterials[sheetIndex];
            // Turns the global icon index into one local to the chosen sheet; continuing the
            // example, 205 becomes 5.
            iconIndex -= sheetIndex * EquipmentFrame.IconsPerAtlas;
}
        // The texture size is read after the material swap so the UVs are computed for the sheet
        // actually shown.
        int width = ((int)(((((_frameView.transform.Find("EquipmentIcon")).renderer).material).mainTexture).width));
        int height = ((int)(((((_frameView.transform.Find("EquipmentIcon")).renderer).material).mainTexture).height));
        ((MeshFilter)((_frameView.transform.Find("EquipmentIcon")).GetComponent(typeof(MeshFilter)))).mesh.uv = EquipmentGeneralLogicData.GetIconUvs(iconIndex, width, height);
        _desp = equipment.GetName();
}

    /// <summary>
    /// Clicking the same item twice toggles its popup. Clicking another item first removes any
    /// popup that is still open elsewhere, so at most one is shown at a time.
    /// </summary>
    public override void OnClick()
    {
        // Finds the child by name, which only works because the popup is renamed to BonusInfo when
        // it is created.
        if (null != (_frameView.transform.Find("BonusInfo")))
        {
            UnityEngine.Object.Destroy((_frameView.transform.Find("BonusInfo")).gameObject);
            return;
        }
        if (null != GameObject.FindWithTag("BonusInfo"))
            UnityEngine.Object.Destroy(GameObject.FindWithTag("BonusInfo"));
        GameObject bonusInfo = ((GameObject)(UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/DailyBonus/BonusInfo") as GameObject)));
        bonusInfo.name = "BonusInfo";
        // Parenting to the frame makes the popup move with the item and get destroyed along with
        // it.
        bonusInfo.transform.parent = _frameView.transform;
        // The grid places column 0 at the right, so columns 0 to 3 (3 is NUM_IN_ROW / 2 under
        // integer division) open the popup to the left at -190 and columns 4 to 6 open it to the
        // right at +190. Day 10 is column 3 and goes left.
        bonusInfo.transform.localPosition = new Vector3((((_dayID % MonoDailyBonusDialog.NUM_IN_ROW) <= (MonoDailyBonusDialog.NUM_IN_ROW / 2)) ? -190 : 190), 100, 0.05f);
        CommonMenuUIData.SetTextWithFont(bonusInfo.transform.Find("TitleText"), _title, CommonMenuUIData.ColorGrayMedium, true);
        CommonMenuUIData.SetTextWithFont(bonusInfo.transform.Find("DespText"), _desp, CommonMenuUIData.ColorGrayMedium, true);
    }

    public override void PlayClickSound()
{
        if (GameObject.FindWithTag("MainMenuTab") == null)
{
            return ;
}
((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
}
    
    public override void ProcessInput()
{
        base.ProcessInput();
}
    
    public virtual void DestroyView()
{
        UnityEngine.Object.Destroy(_frameView);
}
    
    public virtual Transform GetTransform()
{
        return _frameView.transform;
}
    
    /// <summary>
    /// The 1.5 scale undoes the zero scale set in the constructor and makes the mark visible.
    /// </summary>
    public virtual void ShowGettedMark()
{
        (_frameView.transform.Find("GettedMark")).localScale = Vector3.one * 1.5f;
}
    
    /// <summary>
    /// Left empty, so pressing an item changes nothing on screen; together with ShowReleasedVisual
    /// this keeps the frame static.
    /// </summary>
    protected override void ShowPressedVisual()
{
}
    
    protected override void ShowReleasedVisual()
{
}
}

[Serializable]
public class MonoDailyBonusDialog : MonoDialogBase
{
    /// <summary>
    /// One item per sign-in day, in day order, so the list index equals the zero-based day.
    /// </summary>
    private System.Collections.Generic.List<DailyBonusItem> _dailyBonusList;
    
    private GeneralLongFunctionButton _getButton;
    
    /// <summary>
    /// Seconds left in the collect animation; counted down by UpdateAni.
    /// </summary>
    private float _aniTime;
    
    /// <summary>
    /// Set once the collect animation has started; together with a zero _aniTime it marks the
    /// dialog as finished.
    /// </summary>
    private bool _aniPlayed;
    
    private float ANI_TIME;
    
    /// <summary>
    /// Run with no arguments when the dialog's closing tween ends; it stays null unless Init is
    /// called.
    /// </summary>
    private ICallable _exitCallBack;
    
    /// <summary>
    /// Number of days already collected, which is also the index of the day that can be collected
    /// next.
    /// </summary>
    private int _currentID;
    
    [NonSerialized]
    private static int TitleTextId = 10262;
    
    [NonSerialized]
    private static int BonusPrefixTextId = 10263;
    
    [NonSerialized]
    private static int GetButtonTextId = 10197;
    
    [NonSerialized]
    private static int RewardTypeThreeTextId = 10267;
    
    [NonSerialized]
    private static int RewardTypeOneTextId = 10266;
    
    [NonSerialized]
    private static int RewardTypeTwoTextId = 10264;
    
    [NonSerialized]
    private static float ItemSpacingX = 85;
    
    [NonSerialized]
    private static float ItemSpacingY = 85;
    
    [NonSerialized]
    private static Vector3 GridOffset = new Vector3(0, 30, 0.1f);
    
    /// <summary>
    /// Seven items per row and four rows; both are used to center the grid, and NUM_IN_ROW also
    /// sets each item's column.
    /// </summary>
    [NonSerialized]
    public static int NUM_IN_ROW = 7;
    
    [NonSerialized]
    public static int NUM_IN_COL = 4;
    
    public MonoDailyBonusDialog() : base()
{
        ANI_TIME = 1;
}
    public virtual void Init(ICallable callBack)
{
        _exitCallBack = callBack;
}
    
    public override void Awake()
{
        base.Awake();
        // The "#1" placeholder in the title is replaced by the current local month number; Replace
        // substitutes every occurrence.
        DateTime now = DateTime.Now;
        Regex placeholder = new Regex("#1");
        string title = LocalizationGeneralLogicData.GetText(TitleTextId);
        if (placeholder.IsMatch(title))
title = placeholder.Replace(title, RuntimeServices.op_Addition(now.Month, string.Empty));
        CommonMenuUIData.SetTextWithFont(((transform.Find("TitleText"))), title, CommonMenuUIData.ColorGrayMedium, true);
        _currentID = DailyBonusGeneralLogic.GetSignInCount();
        string bonusText = null;
        // Both tables are indexed by one-based day, hence the + 1. Values from SignInItemCounts
        // are compared with the reward type constants, and SignInRewardTypes supplies the amount
        // or the equipment id, the same pairing the grid loop passes to DailyBonusItem.
        int rewardType = DailyBonusGeneralLogicData.SignInItemCounts[(_currentID + 1)];
        if (rewardType == DailyBonusGeneralLogicData.RewardTypeOne)
{
            bonusText = LocalizationGeneralLogicData.GetText(RewardTypeOneTextId);
            if (placeholder.IsMatch(bonusText))
bonusText = placeholder.Replace(bonusText, RuntimeServices.op_Addition(DailyBonusGeneralLogicData.SignInRewardTypes[(_currentID + 1)], string.Empty));
}
        else         if (rewardType == DailyBonusGeneralLogicData.RewardTypeThree)
{
            bonusText = LocalizationGeneralLogicData.GetText(RewardTypeThreeTextId);
            if (placeholder.IsMatch(bonusText))
bonusText = placeholder.Replace(bonusText, RuntimeServices.op_Addition(DailyBonusGeneralLogicData.SignInRewardTypes[(_currentID + 1)], string.Empty));
}
        else         if (rewardType == DailyBonusGeneralLogicData.RewardTypeTwo)
{
            bonusText = LocalizationGeneralLogicData.GetText(RewardTypeTwoTextId);
            if (placeholder.IsMatch(bonusText))
bonusText = placeholder.Replace(bonusText, RuntimeServices.op_Addition(DailyBonusGeneralLogicData.SignInRewardTypes[(_currentID + 1)], string.Empty));
}
        else         if (rewardType == DailyBonusGeneralLogicData.RewardTypeFour)
{
            EquipmentMetaBase equipment = new EquipmentMetaBase(DailyBonusGeneralLogicData.SignInRewardTypes[(_currentID + 1)], 1);
            bonusText = equipment.GetName();
}
        else
{
            // A type value matching none of the four reward types stops Awake with an exception.
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
}
        CommonMenuUIData.SetTextWithFont(((transform.Find("BonusText"))), RuntimeServices.op_Addition(LocalizationGeneralLogicData.GetText(BonusPrefixTextId), bonusText), CommonMenuUIData.ColorGrayMedium, true);
        _dailyBonusList = new System.Collections.Generic.List<DailyBonusItem>();
        for (int index = 0; index < DailyBonusGeneralLogicData.SignInDayCount; index += 1)
{
            int row = index / NUM_IN_ROW;
            int column = index % NUM_IN_ROW;
            // Offset that centers the grid: (7 - 1) / 2 * 85 = 255 on x, and (4 - 1) / 2 * 85 + 30
            // = 157.5 on y.
            float originX = ((NUM_IN_ROW - 1.0f) / 2.0f) * ItemSpacingX + GridOffset.x;
            float originY = ((NUM_IN_COL - 1.0f) / 2.0f) * ItemSpacingY + GridOffset.y;
            _dailyBonusList.Add(new DailyBonusItem(index, DailyBonusGeneralLogicData.SignInItemCounts[(index + 1)], DailyBonusGeneralLogicData.SignInRewardTypes[(index + 1)]));
            _dailyBonusList[index].GetTransform().parent = transform;
            // Column 0 lands at x 255 and column 6 at -255; row 0 lands at y 157.5 and row 3 at
            // -97.5.
            _dailyBonusList[index].GetTransform().localPosition = new Vector3((originX - column * ItemSpacingX), (originY - row * ItemSpacingY), GridOffset.z);
            // Only earlier days are marked; with a count of 3, days 0 to 2 show the mark and day 3
            // is the one still to collect.
            if (index < _currentID)
_dailyBonusList[index].ShowGettedMark();
}
        _getButton = new GeneralLongFunctionButton((transform.Find("GetButton")), new CompilerGenerated.ButtonCallback(((MonoDailyBonusDialog)this).GetBonusCallBack));
        CommonMenuUIData.SetTextById(((transform.Find("GetButton/ButtonText"))), GetButtonTextId, CommonMenuUIData.ColorWhite, true);
}
    
    public override void Start()
{
        base.Start();
}
    
    /// <summary>
    /// The order matters: while the animation runs nothing else is handled, and once it has
    /// finished the dialog only closes, so no further input or request result is processed.
    /// </summary>
    public override void Update()
{
        base.Update();
        if (IsGetBonusAniPlaying())
{
            UpdateAni();
            return ;
}
        if (IsGetBonusAniFinished())
{
            if (IsActive())
Destroy();
            return ;
}
        // When the network is busy sending or another connection, error or alert dialog is showing,
        // request results are not handled on this frame.
        if (RequestStatusManager.IsNetworkBusy() || GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null)
{
            return ;
}
        // A request in the done state triggers the collect sound and effect, and the state is
        // reset to idle so this runs only once.
        if (RequestStatusManager.IsDone(RequestStatusManager.DailyBonusRequest))
{
            // Resetting to idle first keeps a later frame from starting the animation a second
            // time for the same reply.
            RequestStatusManager.SetIdle(RequestStatusManager.DailyBonusRequest);
            if (GameObject.FindWithTag("MainMenuTab") != null)
((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.SoundIndex2);
            PlayGetBonusAni();
        }
        else         if (RequestStatusManager.IsRefused(RequestStatusManager.DailyBonusRequest))
RequestStatusManager.SetIdle(RequestStatusManager.DailyBonusRequest);
        if (_getButton != null)
((SimpleRectButtonBase)_getButton).ProcessInput();
        for (int index = 0; index < _dailyBonusList.Count; index += 1)
{
            _dailyBonusList[index].ProcessInput();
}
}
    
    public override void Destroy()
{
        base.Destroy();
}
    
    protected override void OutTweenFinished()
{
        base.OutTweenFinished();
        if (_exitCallBack != null)
_exitCallBack.Call(new object[0]);
}

    /// <summary>
    /// Closes any open info popup and sends the request; Update later reads the reply from
    /// RequestStatusManager.
    /// </summary>
    public virtual void GetBonusCallBack()
    {
        if (null != GameObject.FindWithTag("BonusInfo"))
            UnityEngine.Object.Destroy(GameObject.FindWithTag("BonusInfo"));
        RequestStatusManager.SendDailyBonus();
    }

    public virtual void UpdateAni()
{
        // Once the time goes below zero it is clamped to exactly 0, so IsGetBonusAniPlaying turns
        // false and IsGetBonusAniFinished turns true.
        _aniTime -= Time.deltaTime;
        if (_aniTime >= 0)
{
            return ;
}
        _aniTime = 0;
}

    public virtual void PlayGetBonusAni()
    {
        // Starts the one-second countdown and marks the item of the day now being collected.
        _aniTime = ANI_TIME;
        _aniPlayed = true;
        _dailyBonusList[_currentID].ShowGettedMark();
        GameObject bonusParticle = ((GameObject)(UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/DailyBonusAniParticle") as GameObject)));
        // The particle is placed slightly toward the camera so it draws in front of the item.
        bonusParticle.transform.position = _dailyBonusList[_currentID].GetTransform().position + new Vector3(0, 0, -0.01f);
        ((bonusParticle.renderer).materials[0]).renderQueue = ParticleData.EffectRenderQueue;
    }

    /// <summary>
    /// Before any collect, _aniTime is also 0, but _aniPlayed is still false, so the dialog is not
    /// closed on its first frames.
    /// </summary>
    public virtual bool IsGetBonusAniFinished()
    {
        bool ani = _aniPlayed;
        if (ani)
        {
            ani = _aniTime <= 0;
        }
        
        return ani;
    }

    public virtual bool IsGetBonusAniPlaying()
{
        return _aniTime > 0;
}
}

[Serializable]
public class EmblemFrame : SimpleRectButtonBase, Combat.IPlayerRef
{
    private GameObject _frameView;
    
    private ICallable _callBack;
    
    /// <summary>
    /// Emblem id handed to the callback and used as the frame's object name.
    /// </summary>
    private int _emblemMID;
    
    /// <summary>
    /// May be null when EmblemGeneralLogic has no item for the id; ProcessInput then keeps the new
    /// mark hidden.
    /// </summary>
    private EmblemItem _emblemBase;
    
    [NonSerialized]
    private static int FirstLabelTextId = 10024;
    
    [NonSerialized]
    private static int SecondLabelTextId = 10035;
    
    [NonSerialized]
    private static int SelectedTextId = 10883;
    
    [NonSerialized]
    private static int FrameWidth = 375;
    
    [NonSerialized]
    private static int FrameHeight = 120;
    
    [NonSerialized]
    private static int RowSpacing = 135;

    /// <summary>
    /// Builds the entry of one emblem as a player of vipLevel sees it: the player's own icon, name
    /// and level, with the emblem's mark and title. callBack gets the emblem id when it is chosen.
    /// </summary>
    public EmblemFrame(ICallable callBack, int emblemMID, int vipLevel) : base(null, null, FrameWidth, FrameHeight)
    {
        _callBack = callBack;
        _emblemMID = emblemMID;
        _emblemBase = EmblemGeneralLogic.FindItemById(emblemMID);
        _frameView = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Emblem/EmblemFrame"));
        // Names the instance after the emblem id, for example "12" for id 12.
        _frameView.name = GetName();
        // The icon comes from the player's own global level index, not from the emblem.
        SetFriendIcon(PlayerGeneralLogicV2.GetGlobalLevelIndex());
        SetEmblemMark(EmblemGeneralLogicData.GetEmblemLevel(emblemMID, vipLevel));
        CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("TitleText"), EmblemGeneralLogicData.GetEmblemName(emblemMID, vipLevel), CommonMenuUIData.ColorOrange, true);
        CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("NameText"), PlayerGeneralLogicV2.GetDisplayName(), CommonMenuUIData.ColorGrayMedium, true);
        CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("LevelText"), LocalizationGeneralLogicData.GetText(FirstLabelTextId) + PlayerGeneralLogicV2.GetExpLevel(), CommonMenuUIData.ColorGrayMedium, true);
        CommonMenuUIData.SetTextById(_frameView.transform.Find("InfoText"), SecondLabelTextId, CommonMenuUIData.ColorGrayMedium, true);
        SetButtons(_frameView.transform, _frameView.transform);
    }
    
    public virtual void SetFriendIcon(int iconId)
{
        // Sheets here start at 1: sheet 0 keeps the prefab material and its index unchanged,
        // unlike the equipment icons, which also load sheet 0.
        int sheetIndex = (iconId - 1) / CostumeGeneralLogicV2.IconsPerSheet;
        if (sheetIndex > 0)
{
            // Uses the static cache shared with FriendFrame, so a sheet loaded by either class is
            // reused by the other.
            if (!FriendFrame.MaterialCache.ContainsKey(sheetIndex))
FriendFrame.MaterialCache.Add(sheetIndex, (AssetBundleDataV2.LoadAsset(RuntimeServices.op_Addition("MenusV2/Friend/AllFriendIConsAdditional/AllFriendIcons", (object)sheetIndex))) as Material);
            ((_frameView.transform.Find("Icon")).renderer).material = FriendFrame.MaterialCache[sheetIndex];
            // Makes the index local to the sheet; if IconsPerSheet were 50, icon 120 would map to
            // sheet 2 and local index 20.
            iconId -= sheetIndex * CostumeGeneralLogicV2.IconsPerSheet;
}
        int width = ((int)(((((_frameView.transform.Find("Icon")).renderer).material).mainTexture).width));
        int height = ((int)(((((_frameView.transform.Find("Icon")).renderer).material).mainTexture).height));
        ((MeshFilter)((_frameView.transform.Find("Icon")).GetComponent(typeof(MeshFilter)))).mesh.uv = FriendGeneralLogicDataV2.GetFriendIconUvs(iconId, width, height);
}
    
    public virtual void SetEmblemMark(int emblemId)
{
        // The UVs are computed from the prefab's own mark texture size; the material is never
        // swapped.
        int width = ((int)(((((_frameView.transform.Find("EmblemMark")).renderer).material).mainTexture).width));
        int height = ((int)(((((_frameView.transform.Find("EmblemMark")).renderer).material).mainTexture).height));
        ((MeshFilter)((_frameView.transform.Find("EmblemMark")).GetComponent(typeof(MeshFilter)))).mesh.uv = EmblemGeneralLogicData.GetEmblemIconUVs(emblemId, width, height);
}

    public virtual void ShowSelectedText()
    {
        CommonMenuUIData.SetTextById(_frameView.transform.Find("SelectedText"), SelectedTextId, CommonMenuUIData.ColorOrange, true);
    }

    public override void OnClick()
{
        // Without a callback a click does nothing, and PlayClickSound stays silent to match.
        if (_callBack != null)
{
            _callBack.Call(new object[]
{
(object)_emblemMID
});
}
}

    public override void PlayClickSound()
    {
        if (_callBack == null)
        {
            return;
        }
        if (GameObject.FindWithTag("MainMenuTab") != null)
        {
            MonoMainMenuTab component = ((MonoMainMenuTab)(GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))));
            component.GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
        }
    }

    public override void ProcessInput()
    {
        base.ProcessInput();
        // The new mark is shown only while the item exists and still reports ToBeSeen; because
        // this runs on every input pass, it hides as soon as that changes.
        if ((_emblemBase == null || !_emblemBase.ToBeSeen()))
        {
            _frameView.transform.Find("NewMark").localScale = Vector3.zero;
        }
        else
            _frameView.transform.Find("NewMark").localScale = Vector3.one;
    }
    
    public virtual void DestroyView()
{
        UnityEngine.Object.Destroy(_frameView);
}
    
    public virtual Transform GetTransform()
{
        return _frameView.transform;
}
    
    public virtual int GetId()
{
        return RowSpacing;
}
    
    public virtual string GetName()
{
        // The id converted to text by concatenating it with an empty string.
        return RuntimeServices.op_Addition(string.Empty, (object)_emblemMID);
}
    
    protected override void ShowPressedVisual()
{
}
    
    protected override void ShowReleasedVisual()
{
}
}
