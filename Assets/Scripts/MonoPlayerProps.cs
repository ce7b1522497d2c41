/*
 * Drives the player status strip: the coin, level, EXP and stamina readouts, plus a detail panel
 * that opens and closes when the strip is tapped. Awake finds the child TextMeshes, caches each
 * bar's full middle scale and the travel range of its right cap, and instantiates the detail panel
 * hidden at zero scale. Update then polls the player logic classes every frame and redraws. The
 * Play* methods only set a total and a timer; the Update* view methods count the timer down with
 * Time.deltaTime and call the stored callback when it runs out. Visibility is switched by setting
 * localScale to zero or non-zero, not by activating objects.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class MonoPlayerProps : MonoBehaviour
{
    private TextMesh _hardCoinText;
    private TextMesh _softCoinText;
    private TextMesh _levelText;
    private TextMesh _staminaText;
    private TextMesh _staminaDetailText;
    private TextMesh _staminaBuffText;
    /// <summary>
    /// Middle-segment scale and right-cap x range of the EXP bar. Ratio 0 puts the right cap at the
    /// min and ratio 1 puts it at the max.
    /// </summary>
    private float _expBarFullScale;
    private float _expBarRightPositionMax;
    private float _expBarRightPositionMin;
    /// <summary>
    /// Last EXP ratio drawn. Update redraws the bar only when the player's ratio differs from this.
    /// </summary>
    private float _currentEXPRatio;
    /// <summary>
    /// Stamina bar extents are taken from StaminaNormal and reused by UpdateStaminaBuffBar for the
    /// StaminaBuff bar.
    /// </summary>
    private float _staminaBarFullScale;
    private float _staminaBarRightPositionMax;
    private float _staminaBarRightPositionMin;
    private float _currentStaminaRatio;
    /// <summary>
    /// Stamina cost animation state: the total to drain, the seconds left (positive while playing),
    /// and a callback invoked once when the timer ends.
    /// </summary>
    private float _staminaTotalCost;
    private float _staminaCostLeftTime;
    private Boo.Lang.ICallable _callBack;
    /// <summary>
    /// The same trio for the saved-stamina cost animation shown on the StaminaBuff bar.
    /// </summary>
    private float _staminaSavedTotalCost;
    private float _staminaSavedCostLeftTime;
    private Boo.Lang.ICallable _playStaminaSavedCostCallBack;
    /// <summary>
    /// Charge animation state: the amount added over ChargeAnimationDuration and the seconds left.
    /// </summary>
    private float _staminaTotalCharge;
    private float _staminaChargeLeftTime;
    /// <summary>
    /// Soft coin cost animation state, counted down by UpdateSoftCoinView.
    /// </summary>
    private int _softCoinTotalCost;
    private float _softCoinCostLeftTime;
    /// <summary>
    /// Coin count shown instead of the live value while _softCoinWaitForAdd is set. It is -1 after
    /// Awake until HoldSoftCoinForGacha stores a value.
    /// </summary>
    private int _softCoinBeforeGacha;
    private bool _softCoinWaitForAdd;
    private Gesture _gesture;
    private GameObject _playerDetailPanel;
    private GeneralShortFunctionButton _staminaRetriveButton;
    /// <summary>
    /// Suppresses the stamina recovery countdown. SetHideStaminaDetailText sets it, and it is
    /// cleared when a cost or charge animation ends.
    /// </summary>
    private bool _hideStaminaDetail;
    /// <summary>
    /// Created on the first frame the saved-stamina group is shown and set back to null whenever
    /// that group is hidden, so the cross-fade starts fresh on the next showing.
    /// </summary>
    private LoopFlasher _loopFlasher;

    public virtual void Awake()
    {
        this._hardCoinText = this.transform.Find("HardCoinText").GetComponent("TextMesh") as TextMesh;
        this._softCoinText = this.transform.Find("SoftCoinText").GetComponent("TextMesh") as TextMesh;
        this._levelText = this.transform.Find("LVText").GetComponent("TextMesh") as TextMesh;
        this._staminaText = this.transform.Find("StaminaNormal/StaminaText").GetComponent("TextMesh") as TextMesh;
        this._staminaDetailText = this.transform.Find("StaminaNormal/StaminaDetailText").GetComponent("TextMesh") as TextMesh;
        this.SetNickName(PlayerGeneralLogicV2.GetDisplayName());
        // Bar extents are read here, before UpdateEXPBar or UpdateStaminaBar start moving the
        // right caps and scaling the middles. Read later, they would give a shrunken range.
        this._expBarFullScale = this.transform.Find("EXPProgressBar/InnerMiddle").localScale.x;
        this._expBarRightPositionMax = this.transform.Find("EXPProgressBar/InnerRight").localPosition.x;
        // The right cap's lowest position sits BarLeftOffset (-6) units past the left cap. For
        // example, a left cap at x = -100 gives a min of -106.
        this._expBarRightPositionMin = this.transform.Find("EXPProgressBar/InnerLeft").localPosition.x + MonoPlayerProps.BarLeftOffset;
        // -1 makes the first Update differ from any ratio in 0..1, so the bar is drawn on the
        // first frame.
        this._currentEXPRatio = -1;
        this._staminaBarFullScale = this.transform.Find("StaminaNormal/StaminaProgressBar/InnerMiddle").localScale.x;
        this._staminaBarRightPositionMax = this.transform.Find("StaminaNormal/StaminaProgressBar/InnerRight").localPosition.x;
        this._staminaBarRightPositionMin = this.transform.Find("StaminaNormal/StaminaProgressBar/InnerLeft").localPosition.x + MonoPlayerProps.BarLeftOffset;
        this._currentStaminaRatio = -1;
        this._staminaCostLeftTime = 0;
        this._staminaChargeLeftTime = 0;
        this._softCoinBeforeGacha = -1;
        this._gesture = new Gesture();
        this._gesture.SetTouchCallback(new CompilerGenerated.ButtonCallback(this.OnPropsTouched));
        // The panel is a separate instantiated object hidden by zero scale. OnPropsTouched and
        // StaminaRetriveCallback show or hide it by scale, and Update only routes input to its
        // button while it is visible.
        this._playerDetailPanel = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)(AssetBundleDataV2.LoadAsset("MenusV2/General/PlayerDetailPanel") as GameObject));
        this._staminaRetriveButton = new GeneralShortFunctionButton(this._playerDetailPanel.transform.Find("StaminaRetriveButton"), new CompilerGenerated.ButtonCallback(this.StaminaRetriveCallback));
        CommonMenuUIData.SetTextById(this._playerDetailPanel.transform.Find("StaminaRetriveButton/ButtonText"), MonoPlayerProps.StaminaRetriveButtonTextId, CommonMenuUIData.ColorWhite, true);
        this._playerDetailPanel.transform.localScale = UnityEngine.Vector3.zero;
        // Outside the standard edition, both stamina icons get another material and the
        // Unlit/Transparent With Main Color shader.
        if (!SPGeneralLogic.IsStandardEdition())
        {
            this.transform.Find("StaminaBuff/StaminaBuffIcon").renderer.material = AssetBundleDataV2.LoadAsset("MenusV2/General/PlayerProps_Review_M/PlayerProps_Review") as Material;
            (this.transform.Find("StaminaBuff/StaminaBuffIcon").GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.shader = Shader.Find("Unlit/Transparent With Main Color");
            this.transform.Find("StaminaNormal/StaminaNormalIcon").renderer.material = AssetBundleDataV2.LoadAsset("MenusV2/General/PlayerProps_Review_M/PlayerProps_Review") as Material;
            (this.transform.Find("StaminaNormal/StaminaNormalIcon").GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.shader = Shader.Find("Unlit/Transparent With Main Color");
        }
        CommonMenuUIData.SetTextById(this.transform.Find("StaminaNormal/StaminaRetriveText"), MonoPlayerProps.StaminaRetriveTextId, CommonMenuUIData.ColorGrayLight, true);
        this._staminaBuffText = this.transform.Find("StaminaBuff/StaminaText").GetComponent("TextMesh") as TextMesh;
    }

    public virtual void Start()
    {
        // Sets which of the retrieve text and the stamina bar starts out visible.
        this.RefreshForStaminaRetrive();
    }

    public virtual void Update()
    {
        // The hard coin text stays frozen while any object tagged HardCoinMark exists.
        if (object.ReferenceEquals(GameObject.FindWithTag("HardCoinMark"), null))
        {
            this._hardCoinText.text = RuntimeServices.op_Addition(string.Empty, PlayerGeneralLogicV2.GetHardCoins());
        }
        // While a gacha hold is active, the held count is shown instead of the live soft coins.
        // UpdateSoftCoinView, called below, overwrites this text while a soft coin cost animation
        // runs, so the call order decides which value is shown.
        this._softCoinText.text = RuntimeServices.op_Addition(string.Empty, !this._softCoinWaitForAdd ? PlayerGeneralLogicV2.GetSoftCoins() : this._softCoinBeforeGacha);
        this._levelText.text = RuntimeServices.op_Addition("LV.", PlayerGeneralLogicV2.GetExpLevel());
        if (this._currentEXPRatio != PlayerGeneralLogicV2.GetExpProgressRatio())
        {
            this._currentEXPRatio = PlayerGeneralLogicV2.GetExpProgressRatio();
            this.UpdateEXPBar(this._currentEXPRatio);
        }
        this.UpdateSoftCoinView();
        this.UpdateStaminaView();
        this.UpdateStaminaBuffView();
        // The retrieve button processes input only when both the detail panel and the button
        // itself have non-zero scale.
        if (!RuntimeServices.EqualityOperator(this._staminaRetriveButton, (object)null))
        {
            if (this._playerDetailPanel.transform.localScale != UnityEngine.Vector3.zero)
            {
                if (this._playerDetailPanel.transform.Find("StaminaRetriveButton").localScale != UnityEngine.Vector3.zero)
                {
                    this._staminaRetriveButton.ProcessInput();
                }
            }
        }
        // Gesture.Process delivers touches to OnPropsTouched, which was registered in Awake.
        if (this._gesture != null)
        {
            this._gesture.Process();
        }
    }

    public virtual void SetNickName(string name)
    {
        CommonMenuUIData.SetTextWithFont(this.transform.Find("UserNameText"), name, CommonMenuUIData.ColorGrayMedium, true);
    }

    /// <summary>
    /// Arms the cost animation. UpdateStaminaView drains the bar over CostAnimationDuration (0.5 s)
    /// and then invokes callBack. Calling this again restarts the timer and replaces the callback.
    /// </summary>
    public virtual void PlayStaminaCost(int cost, Boo.Lang.ICallable callBack)
    {
        this._staminaTotalCost = (float)cost;
        this._callBack = callBack;
        this._staminaCostLeftTime = MonoPlayerProps.CostAnimationDuration;
    }

    /// <summary>
    /// Arms a 0.5 s window during which UpdateSoftCoinView shows GetKillCount() minus cost. No
    /// callback is involved.
    /// </summary>
    public virtual void PlaySoftCoinCost(int cost)
    {
        this._softCoinTotalCost = cost;
        this._softCoinCostLeftTime = MonoPlayerProps.CostAnimationDuration;
    }

    public virtual bool IsStaminaCostPlaying()
    {
        return this._staminaCostLeftTime > 0;
    }

    /// <summary>
    /// Arms the saved-stamina drain on the StaminaBuff bar. UpdateStaminaBuffView advances this
    /// timer only while the player is VIP with BonusTypeTen.
    /// </summary>
    public virtual void PlayStaminaSavedCost(int cost, Boo.Lang.ICallable callBack)
    {
        this._staminaSavedTotalCost = (float)cost;
        this._playStaminaSavedCostCallBack = callBack;
        this._staminaSavedCostLeftTime = MonoPlayerProps.CostAnimationDuration;
    }

    public virtual bool IsStaminaSavedCostPlaying()
    {
        return this._staminaSavedCostLeftTime > 0;
    }

    /// <summary>
    /// Fills the bar over ChargeAnimationDuration. UpdateStaminaView checks the cost timer first,
    /// so a charge only animates while no cost animation is playing.
    /// </summary>
    public virtual void PlayStaminaCharge(int charge)
    {
        this._staminaTotalCharge = (float)charge;
        this._staminaChargeLeftTime = MonoPlayerProps.ChargeAnimationDuration;
    }

    /// <summary>
    /// The ratio is capped at 1 here. For example, with min -106, max 100 and ratio 0.5, the right
    /// cap x is -106 + 206 * 0.5 = -3 and the middle scale is half the full scale.
    /// </summary>
    public virtual void UpdateEXPBar(float ratio)
    {
        ratio = Mathf.Min((float)1, ratio);
        float rightX = this._expBarRightPositionMin + (this._expBarRightPositionMax - this._expBarRightPositionMin) * ratio;
        this.transform.Find("EXPProgressBar/InnerRight").localPosition = new Vector3(rightX, this.transform.Find("EXPProgressBar/InnerRight").localPosition.y, this.transform.Find("EXPProgressBar/InnerRight").localPosition.z);
        float middleScale = this._expBarFullScale * ratio;
        this.transform.Find("EXPProgressBar/InnerMiddle").localScale = new Vector3(middleScale, this.transform.Find("EXPProgressBar/InnerMiddle").localScale.y, this.transform.Find("EXPProgressBar/InnerMiddle").localScale.z);
    }

    /// <summary>
    /// Uses the same mapping as UpdateEXPBar but clamps to 0..1, so a drain past zero during a cost
    /// animation stops at an empty bar.
    /// </summary>
    public virtual void UpdateStaminaBar(float ratio)
    {
        ratio = Mathf.Clamp01(ratio);
        float rightX = this._staminaBarRightPositionMin + (this._staminaBarRightPositionMax - this._staminaBarRightPositionMin) * ratio;
        this.transform.Find("StaminaNormal/StaminaProgressBar/InnerRight").localPosition = new Vector3(rightX, this.transform.Find("StaminaNormal/StaminaProgressBar/InnerRight").localPosition.y, this.transform.Find("StaminaNormal/StaminaProgressBar/InnerRight").localPosition.z);
        float middleScale = this._staminaBarFullScale * ratio;
        this.transform.Find("StaminaNormal/StaminaProgressBar/InnerMiddle").localScale = new Vector3(middleScale, this.transform.Find("StaminaNormal/StaminaProgressBar/InnerMiddle").localScale.y, this.transform.Find("StaminaNormal/StaminaProgressBar/InnerMiddle").localScale.z);
    }

    /// <summary>
    /// Positions the StaminaBuff bar with the StaminaNormal bar's cached scale and range.
    /// </summary>
    public virtual void UpdateStaminaBuffBar(float ratio)
    {
        ratio = Mathf.Clamp01(ratio);
        float rightX = this._staminaBarRightPositionMin + (this._staminaBarRightPositionMax - this._staminaBarRightPositionMin) * ratio;
        this.transform.Find("StaminaBuff/StaminaProgressBar/InnerRight").localPosition = new Vector3(rightX, this.transform.Find("StaminaBuff/StaminaProgressBar/InnerRight").localPosition.y, this.transform.Find("StaminaBuff/StaminaProgressBar/InnerRight").localPosition.z);
        float middleScale = this._staminaBarFullScale * ratio;
        this.transform.Find("StaminaBuff/StaminaProgressBar/InnerMiddle").localScale = new Vector3(middleScale, this.transform.Find("StaminaBuff/StaminaProgressBar/InnerMiddle").localScale.y, this.transform.Find("StaminaBuff/StaminaProgressBar/InnerMiddle").localScale.z);
    }

    private void OnPropsTouched()
    {
        // Ignores the touch while any of the listed tagged overlays exists, the network is busy,
        // MapMiniGameGeneralLogic.IsEnabled2() is true, or a WebViewNotice object named
        // ModifyWebView, RegisterWebView or RemindPwdWebView exists. Because && binds tighter than
        // ||, the name checks apply only to the WebViewNotice test.
        if (!object.ReferenceEquals(GameObject.FindWithTag("ConnectionDialog"), null) || (!object.ReferenceEquals(GameObject.FindWithTag("ErrorDialog"), null) || (!object.ReferenceEquals(GameObject.FindWithTag("ExceptionAlertDialog"), null) || (!object.ReferenceEquals(GameObject.FindWithTag("EquipmentPowerUpAniManager"), null) || (!object.ReferenceEquals(GameObject.FindWithTag("EquipmentEvoUpAniManager"), null) || (!object.ReferenceEquals(GameObject.FindWithTag("IAPLoadingWheel"), null) || (!object.ReferenceEquals(GameObject.FindWithTag("StoryDialog"), null) || (!object.ReferenceEquals(GameObject.FindWithTag("EggMachineAniPageManager"), null) || (!object.ReferenceEquals(GameObject.FindWithTag("HardCoinMark"), null) || (!object.ReferenceEquals(GameObject.FindWithTag("EquipmentShowAniPageManager"), null) || (!object.ReferenceEquals(GameObject.FindWithTag("InviteCodeInputDialog"), null) || (!object.ReferenceEquals(GameObject.FindWithTag("RegisterRealNameDialog"), null) || (!object.ReferenceEquals(GameObject.FindWithTag("DailyBonusDialog"), null) || (!object.ReferenceEquals(GameObject.FindWithTag("SharePhotoDialog"), null) || (!object.ReferenceEquals(GameObject.FindWithTag("UserTermsWindow"), null) || (!object.ReferenceEquals(GameObject.FindWithTag("ViewEmblemDetailDialog"), null) || (RequestStatusManager.IsNetworkBusy() || (MapMiniGameGeneralLogic.IsEnabled2() || !object.ReferenceEquals(GameObject.FindWithTag("WebViewNotice"), null) && (RuntimeServices.EqualityOperator(GameObject.FindWithTag("WebViewNotice").name, (object)"ModifyWebView") || (RuntimeServices.EqualityOperator(GameObject.FindWithTag("WebViewNotice").name, (object)"RegisterWebView") || RuntimeServices.EqualityOperator(GameObject.FindWithTag("WebViewNotice").name, (object)"RemindPwdWebView")))))))))))))))))))))
        {
            return;
        }
        // A tap inside the 440 by 126 area around Vector2.zero opens the panel if it is hidden.
        // Every other touch, including a second tap on the strip, falls through and hides the
        // panel.
        if (this._gesture.IsTapInArea(Vector2.zero, (float)MonoPlayerProps.TapAreaWidth, (float)MonoPlayerProps.TapAreaHeight))
        {
            if (this._playerDetailPanel.transform.localScale == UnityEngine.Vector3.zero)
            {
                // Panel contents are rebuilt each time it opens; they are not kept live while it
                // is shown.
                this.RefreshDetailPanel();
                this._playerDetailPanel.transform.localScale = UnityEngine.Vector3.one;
                return;
            }
        }
        this._playerDetailPanel.transform.localScale = UnityEngine.Vector3.zero;
    }

    private void RefreshDetailPanel()
    {
        // At or above MaxLevel, the remaining EXP shows "-".
        string staiminaUpExp = PlayerGeneralLogicV2.GetExpLevel() >= PlayerGeneralLogicDataV2.MaxLevel ? "-" : RuntimeServices.op_Addition(PlayerGeneralLogicV2.GetRemainingExp(), "");
        CommonMenuUIData.SetTextWithFont(this._playerDetailPanel.transform.Find("LvText"), RuntimeServices.op_Addition(RuntimeServices.op_Addition(LocalizationGeneralLogicData.GetText(MonoPlayerProps.LevelTextId), ": "), PlayerGeneralLogicV2.GetExpLevel()), CommonMenuUIData.ColorGrayMedium, true);
        CommonMenuUIData.SetTextWithFont(this._playerDetailPanel.transform.Find("IdText"), RuntimeServices.op_Addition("ID: ", PlayerGeneralLogicV2.GetUserId()), CommonMenuUIData.ColorGrayMedium, true);
        CommonMenuUIData.SetTextWithFont(this._playerDetailPanel.transform.Find("LvUpExpText"), RuntimeServices.op_Addition(RuntimeServices.op_Addition(LocalizationGeneralLogicData.GetText(MonoPlayerProps.LevelUpExpTextId), ": "), staiminaUpExp), CommonMenuUIData.ColorGrayMedium, true);
        // A VIP with BonusTypeTen gets the retrieve button, the large background and a
        // "saved/limit" line such as 35/100, where the limit is Bonus14Values indexed by VIP
        // level. Everyone else gets the small background, with those three hidden.
        if (VIPGeneralLogic.IsVip() && VIPGeneralLogic.HasBonus(VIPGeneralLogicData.BonusTypeTen))
        {
            this._playerDetailPanel.transform.Find("StaminaRetriveButton").localScale = UnityEngine.Vector3.one;
            this._playerDetailPanel.transform.Find("BGSmall").localScale = UnityEngine.Vector3.zero;
            this._playerDetailPanel.transform.Find("BGLarge").localScale = new Vector3((float)0.75, (float)0.75, (float)0.75);
            string limit = RuntimeServices.op_Addition(RuntimeServices.op_Addition(VIPGeneralLogic.GetSavedStamina(), "/"), VIPGeneralLogicData.Bonus14Values[VIPGeneralLogic.GetVipLevel()]);
            CommonMenuUIData.SetTextWithFont(this._playerDetailPanel.transform.Find("StaminaBuffText"), RuntimeServices.op_Addition(RuntimeServices.op_Addition(LocalizationGeneralLogicData.GetText(MonoPlayerProps.StaminaBuffTextId), ": "), limit), CommonMenuUIData.ColorOrchid, true);
            // Copies the EXP line's scale so the two lines show at the same size.
            this._playerDetailPanel.transform.Find("StaminaBuffText").localScale = this._playerDetailPanel.transform.Find("LvUpExpText").localScale;
        }
        else
        {
            this._playerDetailPanel.transform.Find("StaminaRetriveButton").localScale = UnityEngine.Vector3.zero;
            this._playerDetailPanel.transform.Find("BGLarge").localScale = UnityEngine.Vector3.zero;
            this._playerDetailPanel.transform.Find("BGSmall").localScale = new Vector3((float)0.75, (float)0.75, (float)0.75);
            this._playerDetailPanel.transform.Find("StaminaBuffText").localScale = UnityEngine.Vector3.zero;
        }
        int currentEmblemID = EmblemGeneralLogic.GetEquippedEmblemRank();
        Transform vipMark = this._playerDetailPanel.transform.transform.Find("VIPMark");
        // The emblem icon shows only for a VIP whose equipped emblem rank is above 0. Its mesh UVs
        // come from GetEmblemIconUVs for that rank and the material texture's width and height.
        if (VIPGeneralLogic.IsVip() && currentEmblemID > 0)
        {
            int textureWidth = (int)vipMark.renderer.material.mainTexture.width;
            int textureHeight = vipMark.renderer.material.mainTexture.height;
            (vipMark.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.uv = EmblemGeneralLogicData.GetEmblemIconUVs(currentEmblemID, textureWidth, textureHeight);
            vipMark.localScale = UnityEngine.Vector3.one;
        }
        else
        {
            vipMark.localScale = UnityEngine.Vector3.zero;
        }
        // Aligns the panel's local x and y with this strip's local position and keeps the panel's
        // own z.
        UnityEngine.Vector3 panelPosition = this._playerDetailPanel.transform.localPosition;
        panelPosition.x = this.transform.localPosition.x;
        this._playerDetailPanel.transform.localPosition = panelPosition;
        panelPosition = this._playerDetailPanel.transform.localPosition;
        panelPosition.y = this.transform.localPosition.y;
        this._playerDetailPanel.transform.localPosition = panelPosition;
    }

    /// <summary>
    /// Hides the recovery countdown until the next stamina cost or charge animation finishes.
    /// </summary>
    public virtual void SetHideStaminaDetailText()
    {
        this._hideStaminaDetail = true;
    }

    /// <summary>
    /// Takes effect only when DefaultServerIndex equals ChannelIndex1. Otherwise the displayed soft
    /// coins stay live and IsHoldSoftCoinForGacha keeps returning false.
    /// </summary>
    public virtual void HoldSoftCoinForGacha(int softCoin)
    {
        if (GlobalVars.DefaultServerIndex == GlobalVars.ChannelIndex1)
        {
            this._softCoinWaitForAdd = true;
            this._softCoinBeforeGacha = softCoin;
        }
    }

    /// <summary>
    /// Clears the hold and returns the last held value. That value is not reset, and it is -1 if
    /// nothing has been held since Awake.
    /// </summary>
    public virtual int UnHoldSoftCoinForGacha()
    {
        this._softCoinWaitForAdd = false;
        return this._softCoinBeforeGacha;
    }

    public virtual bool IsHoldSoftCoinForGacha()
    {
        return this._softCoinWaitForAdd;
    }

    /// <summary>
    /// Calls SetAllInActive on the main menu tab if one exists, hides the panel, then sends
    /// GetStaminaToSavePacket through the network manager.
    /// </summary>
    public virtual void StaminaRetriveCallback()
    {
        if (GameObject.FindWithTag("MainMenuTab"))
        {
            (GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)) as MonoMainMenuTab).SetAllInActive();
        }
        if (this._playerDetailPanel)
        {
            this._playerDetailPanel.transform.localScale = UnityEngine.Vector3.zero;
        }
        GetStaminaToSavePacket pack = new GetStaminaToSavePacket();
        global::MonoNetworkManagerV2.GetInstance().SendPack(pack);
    }

    public virtual void RefreshForStaminaRetrive()
    {
        // When the save state is SaveStateFull, the retrieve text replaces the stamina bar (text
        // at 6.5 scale, bar at zero); otherwise the bar shows and the text is hidden. Start calls
        // this once.
        if (VIPGeneralLogic.GetSaveState() == SyncVIPReadPacket.SaveStateFull)
        {
            this.transform.Find("StaminaNormal/StaminaRetriveText").localScale = new Vector3((float)6.5, (float)6.5, (float)6.5);
            this.transform.Find("StaminaNormal/StaminaProgressBar").localScale = UnityEngine.Vector3.zero;
        }
        else
        {
            this.transform.Find("StaminaNormal/StaminaRetriveText").localScale = UnityEngine.Vector3.zero;
            this.transform.Find("StaminaNormal/StaminaProgressBar").localScale = UnityEngine.Vector3.one;
        }
    }

    /// <summary>
    /// Has three exclusive modes, checked in order: the cost animation, the charge animation, then
    /// the steady display of live stamina with a recovery countdown.
    /// </summary>
    public virtual void UpdateStaminaView()
    {
        int maxStamina;
        maxStamina = default(int);
        float costStamina;
        costStamina = default(float);
        float staminaCostRatio;
        staminaCostRatio = default(float);
        float fullStamina;
        fullStamina = default(float);
        float chargeStamina;
        chargeStamina = default(float);
        int currentStamina;
        currentStamina = default(int);
        int savedDisplay;
        savedDisplay = default(int);
        if (this._staminaCostLeftTime > 0)
        {
            // On the frame the timer reaches 0 or below, the callback runs once and the bar is not
            // redrawn here. Later frames fall through to the other branches.
            this._staminaCostLeftTime -= UnityEngine.Time.deltaTime;
            if (!(this._staminaCostLeftTime > 0))
            {
                this._hideStaminaDetail = false;
                if (this._callBack != null)
                {
                    this._callBack.Call(new object[0]);
                }
            }
            else
            {
                maxStamina = PlayerGeneralLogicV2.GetMaxStamina();
                // The drained amount grows linearly. For example, a total of 10 with 0.25 s of 0.5
                // s left gives 10 * (1 - 0.5) = 5, which is subtracted from
                // LevelGeneralLogicV2.GetWaveNumber() to form the ratio.
                costStamina = this._staminaTotalCost * (1 - (this._staminaCostLeftTime / MonoPlayerProps.CostAnimationDuration));
                staminaCostRatio = (LevelGeneralLogicV2.GetWaveNumber() - costStamina) / maxStamina;
                this.UpdateStaminaBar(staminaCostRatio);
                // The text never drops below GetWaveNumber() minus the full total. With a base of
                // 30 and a total of 10, it shows 25 halfway through and never less than 20.
                currentStamina = (int)UnityEngine.Mathf.Max(LevelGeneralLogicV2.GetWaveNumber() - this._staminaTotalCost, staminaCostRatio * maxStamina);
                this._staminaText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(currentStamina, "/"), maxStamina);
                this._staminaDetailText.text = string.Empty;
            }
        }
        else if (this._staminaChargeLeftTime > 0)
        {
            this._staminaChargeLeftTime -= UnityEngine.Time.deltaTime;
            if (!(this._staminaChargeLeftTime > 0))
            {
                this._hideStaminaDetail = false;
                // When the charge ends, the bar snaps to the live stamina ratio.
                this.UpdateStaminaBar(PlayerGeneralLogicV2.GetStaminaRatio());
            }
            else
            {
                maxStamina = PlayerGeneralLogicV2.GetMaxStamina();
                fullStamina = this._staminaTotalCharge * (1 - (this._staminaChargeLeftTime / MonoPlayerProps.ChargeAnimationDuration));
                // For example, a total of 20 with 0.1 s left adds 20 * 0.8 = 16 to the
                // GetWaveNumber() base before dividing by max stamina.
                chargeStamina = (LevelGeneralLogicV2.GetWaveNumber() + fullStamina) / maxStamina;
                this.UpdateStaminaBar(chargeStamina);
                currentStamina = (int)(chargeStamina * maxStamina);
                this._staminaText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(currentStamina, "/"), maxStamina);
                this._staminaDetailText.text = string.Empty;
            }
        }
        else
        {
            // In steady mode, the bar is redrawn only when the live ratio changes.
            if (this._currentStaminaRatio != PlayerGeneralLogicV2.GetStaminaRatio())
            {
                this._currentStaminaRatio = PlayerGeneralLogicV2.GetStaminaRatio();
                this.UpdateStaminaBar(this._currentStaminaRatio);
            }
            currentStamina = PlayerGeneralLogicV2.GetStamina();
            maxStamina = PlayerGeneralLogicV2.GetMaxStamina();
            this._staminaText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(currentStamina, "/"), maxStamina);
            if (currentStamina < maxStamina && !this._hideStaminaDetail)
            {
                // The countdown is StaminaRecoverSeconds minus the seconds since the last stamina
                // time, floored at 0. For example, 125 seconds left shows "2:05", with the extra
                // "0" padding seconds below 10.
                savedDisplay = (int)(DateTime.Now - PlayerGeneralLogicV2.GetLastStaminaTime()).TotalSeconds;
                int remainSeconds = UnityEngine.Mathf.Max(PlayerGeneralLogicDataV2.StaminaRecoverSeconds - savedDisplay, 0);
                int remainMin = remainSeconds / 60;
                int remainSec = remainSeconds % 60;
                if (remainSec < 10)
                {
                    this._staminaDetailText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(remainMin, ":0"), remainSec);
                }
                else
                {
                    this._staminaDetailText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(remainMin, ":"), remainSec);
                }
            }
            else
            {
                this._staminaDetailText.text = string.Empty;
            }
        }
    }

    public virtual void UpdateStaminaBuffView()
    {
        int buffMaxStamina;
        buffMaxStamina = default(int);
        float costBuff;
        costBuff = default(float);
        float costRatio;
        costRatio = default(float);
        int currentBuff;
        currentBuff = default(int);
        // Without VIP BonusTypeTen, the StaminaBuff group is hidden, the flasher is dropped, and
        // the saved-cost timer is not advanced.
        if (!VIPGeneralLogic.IsVip() || !VIPGeneralLogic.HasBonus(VIPGeneralLogicData.BonusTypeTen))
        {
            this._loopFlasher = null;
            this.transform.Find("StaminaBuff").localScale = UnityEngine.Vector3.zero;
            return;
        }
        // The saved-cost drain starts from LevelGeneralLogicV2.GetComboCount() and uses
        // Bonus14Values at the VIP level as the bar's full value. The callback runs once when the
        // timer ends.
        if (this._staminaSavedCostLeftTime > 0)
        {
            this._staminaSavedCostLeftTime -= UnityEngine.Time.deltaTime;
            if (!(this._staminaSavedCostLeftTime > 0))
            {
                if (this._playStaminaSavedCostCallBack != null)
                {
                    this._playStaminaSavedCostCallBack.Call(new object[0]);
                }
            }
            else
            {
                buffMaxStamina = VIPGeneralLogicData.Bonus14Values[VIPGeneralLogic.GetVipLevel()];
                costBuff = this._staminaSavedTotalCost * (1 - (this._staminaSavedCostLeftTime / MonoPlayerProps.CostAnimationDuration));
                costRatio = (LevelGeneralLogicV2.GetComboCount() - costBuff) / buffMaxStamina;
                this.UpdateStaminaBuffBar(costRatio);
                currentBuff = (int)(costRatio * buffMaxStamina);
                this._staminaBuffText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(currentBuff, "/"), buffMaxStamina);
            }
        }
        else if (VIPGeneralLogic.GetSavedStamina() >= MonoPlayerProps.MinSavedStaminaToShow)
        {
            // This branch runs only when at least MinSavedStaminaToShow (10) is saved. Text and
            // bar are redrawn only when the formatted "saved/max" string changes.
            float buff = VIPGeneralLogic.GetSavedStamina();
            float max = VIPGeneralLogicData.Bonus14Values[VIPGeneralLogic.GetVipLevel()];
            string display = this._staminaBuffText.text;
            string newDisplay = RuntimeServices.op_Addition(RuntimeServices.op_Addition(buff, "/"), max);
            if (display != newDisplay)
            {
                this._staminaBuffText.text = newDisplay;
                this.UpdateStaminaBuffBar(buff / max);
            }
            this.transform.Find("StaminaBuff").localScale = UnityEngine.Vector3.one;
            if (RuntimeServices.EqualityOperator(this._loopFlasher, (object)null))
            {
                // The first visible frame builds a LoopFlasher over the normal and buff stamina
                // groups and starts cross-fading them. Each later frame ticks it.
                this._loopFlasher = new LoopFlasher(MonoPlayerProps.FlashInterval, MonoPlayerProps.FlashCount);
                this._loopFlasher.AddTarget(this.transform.Find("StaminaNormal").gameObject);
                this._loopFlasher.AddTarget(this.transform.Find("StaminaBuff").gameObject);
                this._loopFlasher.StartCrossFade();
            }
            else
            {
                this._loopFlasher.Tick();
            }
        }
        else
        {
            this._loopFlasher = null;
            this.transform.Find("StaminaBuff").localScale = UnityEngine.Vector3.zero;
        }
    }

    public virtual void UpdateSoftCoinView()
    {
        // During the 0.5 s window, the text shows GetKillCount() minus the cost. After the window,
        // the value Update sets earlier in the same frame stays.
        if (this._softCoinCostLeftTime > 0)
        {
            this._softCoinCostLeftTime -= UnityEngine.Time.deltaTime;
            this._softCoinText.text = RuntimeServices.op_Addition(string.Empty, LevelGeneralLogicV2.GetKillCount() - this._softCoinTotalCost);
        }
    }
    /// <summary>
    /// Offset added to each bar's left cap x to get the right cap's lowest position.
    /// </summary>
    [NonSerialized]
    private static float BarLeftOffset = -6f;
    [NonSerialized]
    private static float CostAnimationDuration = 0.5f;
    [NonSerialized]
    private static float ChargeAnimationDuration = 0.5f;
    /// <summary>
    /// Tap area size passed to Gesture.IsTapInArea around Vector2.zero.
    /// </summary>
    [NonSerialized]
    private static int TapAreaWidth = 440;
    [NonSerialized]
    private static int TapAreaHeight = 126;
    [NonSerialized]
    private static int LevelTextId = 10444;
    [NonSerialized]
    private static int ExpTextId = 10445;
    [NonSerialized]
    private static int LevelUpExpTextId = 10446;
    [NonSerialized]
    private static int StaminaRetriveTextId = 10682;
    [NonSerialized]
    private static int StaminaRetriveButtonTextId = 10680;
    [NonSerialized]
    private static int StaminaBuffTextId = 10735;
    /// <summary>
    /// Interval and count for the LoopFlasher. The int cast truncates 2.5 to 2.
    /// </summary>
    [NonSerialized]
    private static int FlashInterval = (int)2.5f;
    [NonSerialized]
    private static int FlashCount = 3;
    /// <summary>
    /// Amount of saved stamina needed before the StaminaBuff group appears.
    /// </summary>
    [NonSerialized]
    private static int MinSavedStaminaToShow = 10;
}
