/*
 * Shows a world boss level on the map: a frame and icon for the current boss form, lit when the
 * level can be joined and dim otherwise, an HP bar, and either a countdown to the boss's end or a
 * low-HP percentage message. SetBossData takes panel, level and boss data, decides whether the
 * level is available, and fills in titles and HP. It then applies the form sprites at once or,
 * when the form has changed, runs PlaySwitchEffect as a coroutine on the panel. ProcessInput calls
 * UpdateLevelState unless _updateLock is set; that method reacts to availability changes and
 * refreshes the countdown. PlaySwitchEffect holds the lock while it animates, so SetBossData and
 * UpdateLevelState do nothing until the effect ends.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class WorldBossLevelButton : SpecialLevelButtonBase
{
    Boo.Lang.ICallable _callBack;
    GameObject _buttonView;
    Transform _hpBarInnerTrans;
    SpriteRenderer _hpBarInnerSpriteRenderer;
    /// <summary>
    /// Whether the lit sprites are showing; UpdateLevelState compares it with current availability
    /// to spot changes.
    /// </summary>
    bool _levelActive;

    /// <summary>
    /// The world boss stage button on buttonView; callBack enters the level. SetBossData fills it.
    /// </summary>
    public WorldBossLevelButton(GameObject buttonView, Boo.Lang.ICallable callBack) : base(buttonView.transform, buttonView.transform.Find("MapIcons"), FrameWidth, FrameHeight)
    {
        _buttonView = buttonView;
        _callBack = callBack;
        // The inner HP bar sprite is clipped by _SetHP.
        _hpBarInnerTrans = buttonView.transform.Find("BossHPBar/Inner");
        _hpBarInnerSpriteRenderer = (SpriteRenderer)_hpBarInnerTrans.GetComponent(typeof(SpriteRenderer));
        _leftTimeTrans = buttonView.transform.Find("LeftTimeText");
        _leftTimeBkTrans = buttonView.transform.Find("LeftTimeTextBk");
        _frameActiveSprite = AssetBundleDataV2.LoadAsset("MenusV2/Map/WorldBoss/BossFrameActive") as Sprite;
        _frameInactiveSprite = AssetBundleDataV2.LoadAsset("MenusV2/Map/WorldBoss/BossFrameInactive") as Sprite;
        // One icon per boss form, lit and dim.
        _iconActiveSprites = new Sprite[4];
        _iconInactiveSprites = new Sprite[4];
        // _ApplyBossForm indexes these arrays with _bossForm, so every form must fall between 0
        // and 3.
        for (int i = 0; i < 4; i++)
        {
            _iconActiveSprites[i] = AssetBundleDataV2.LoadAsset("MenusV2/Map/WorldBoss/BossIconActive" + i) as Sprite;
            _iconInactiveSprites[i] = AssetBundleDataV2.LoadAsset("MenusV2/Map/WorldBoss/BossIconInactive" + i) as Sprite;
        }
        _levelActive = false;
        // Starts unlocked so the first frames can run UpdateLevelState.
        _updateLock = false;
    }
    [NonSerialized]
    protected static int FrameWidth = 240;
    [NonSerialized]
    protected static int FrameHeight = 240;
    [NonSerialized]
    static float _HP_VISIBLE_THRESH = 0.21f;
    [NonSerialized]
    static int _LEVEL_JOIN_UNAVAILABLE_STRING_ID = 10859;
    LevelMetaDataV2 _levelMeta;
    DateTime _levelEndTime;
    Transform _leftTimeTrans;
    Transform _leftTimeBkTrans;
    /// <summary>
    /// Starts at 0, so a first SetBossData with any other form plays the switch effect.
    /// </summary>
    int _bossForm;
    Sprite _frameInactiveSprite;
    Sprite _frameActiveSprite;
    Sprite[] _iconActiveSprites;
    Sprite[] _iconInactiveSprites;
    /// <summary>
    /// True while the HP message holds the time text, which stops UpdateLevelState from overwriting
    /// it.
    /// </summary>
    bool _showHPRatio;
    [NonSerialized]
    static int _BOSS_FLASH_FADING_FRAMES = 30;
    [NonSerialized]
    static float _BOSS_FLASH_FADING_TARGET_ALPHA = 0.3f;

    bool _updateLock;

    public override void ProcessInput()
    {
        base.ProcessInput();

        // Skipped while the switch effect is running.
        if (!_updateLock)
        {
            UpdateLevelState();
        }
    }

    public override void OnClick()
    {
        if (!RuntimeServices.EqualityOperator(_callBack, null))
        {
            // Clicks do nothing until SetBossData has supplied level data; the callback receives
            // that data as its only argument.
            if (!RuntimeServices.EqualityOperator(_levelMeta, null))
            {
                _callBack.Call(new object[] { _levelMeta });
            }
        }
    }
    public override void PlayClickSound()
    {
        if (!RuntimeServices.EqualityOperator(_callBack, null))
        {
            // The sound plays only for a button that has a callback.
            if ((bool)GameObject.FindWithTag("MainMenuTab"))
                ((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
        }
    }

    /// <summary>
    /// Empty, so pressing never rescales the view or the MapIcons transforms given to the base as
    /// its two frames.
    /// </summary>
    protected override void ShowPressedVisual()
    {
    }
    protected override void ShowReleasedVisual()
    {
    }

    public override void Release()
    {
        // Destroys the whole view; the Unity null test skips a view that is already gone.
        if ((bool)_buttonView)
            UnityEngine.Object.Destroy(_buttonView);
    }

    public virtual Transform GetButtonTransform()
    {
        return _buttonView.transform;
    }

    public virtual void SetBossData(MonoWorldBossPanel panel, LevelMetaDataV2 lvlMeta, BossItem item)
    {
        WorldBossLevelButton othis = this;
        // Data passed in during the switch effect is dropped, not queued.
        if (_updateLock)
            return;

        string levelName = null;

        // The form before this call, kept so the code below can decide whether to play the switch
        // effect.
        int currBossForm = _bossForm;
        _levelMeta = lvlMeta;
        if (!othis._CheckLevelAvailable())
        {
            //not active
            _levelActive = false;
            // An unavailable level shows form 1 unless item supplies a form.
            _bossForm = 1;

            CommonMenuUIData.SetTextWithFont(_leftTimeTrans, String.Empty, CommonMenuUIData.ColorVermilion, false);
            CommonMenuUIData.SetTextWithFont(_leftTimeBkTrans, String.Empty, CommonMenuUIData.ColorGrayMedium, false);
            _buttonView.transform.Find("BossHPBar").localScale = Vector3.zero;

            // In this branch lvlMeta can be null, so the title is set only when it exists.
            if (!RuntimeServices.EqualityOperator(_levelMeta, null))
            {
                levelName = LocalizationGeneralLogicData.GetText(LocalizationGeneralLogicData.ParseTextId(lvlMeta.GetData(MapGeneralLogicDataV2.kDataKeyMapSN)));

                CommonMenuUIData.SetTextWithFont(_buttonView.transform.Find("TitleText"), levelName, CommonMenuUIData.ColorOrange, true);
                CommonMenuUIData.SetTextWithFont(_buttonView.transform.Find("TitleTextBk"), levelName, CommonMenuUIData.ColorGrayMedium, true);
            }

            if (!RuntimeServices.EqualityOperator(item, null))
                _bossForm = item.GetForm();
        }
        else
        {
            //active
            _levelActive = true;
            // In this branch item is used without a null check, so callers must pass one whenever
            // the level is available.
            _levelEndTime = item.GetMeetTime();
            _bossForm = item.GetForm();

            levelName = LocalizationGeneralLogicData.GetText(LocalizationGeneralLogicData.ParseTextId(lvlMeta.GetData(MapGeneralLogicDataV2.kDataKeyMapSN)));

            CommonMenuUIData.SetTextWithFont(_buttonView.transform.Find("TitleText"), levelName, CommonMenuUIData.ColorOrange, true);
            CommonMenuUIData.SetTextWithFont(_buttonView.transform.Find("TitleTextBk"), levelName, CommonMenuUIData.ColorGrayMedium, true);

            othis._SetHP(item.GetCurHP(), item.GetMaxHP());

            _buttonView.transform.Find("BossHPBar").localScale = Vector3.one;

            // The 0.001 stops a zero HP from giving exactly 0. For example, 2000 of 10000 gives
            // 0.2001, which is below 0.21, so the message shows "20".
            float hpRemainingRatio = (item.GetCurHP() + 0.001f) / item.GetMaxHP();
            if (!(hpRemainingRatio >= _HP_VISIBLE_THRESH))
            {
                _showHPRatio = true;

                // The format "0" rounds the percentage to a whole number.
                float percentage = Mathf.Clamp(hpRemainingRatio * 100, 0, 100);

                string contents = LocalizationGeneralLogicData.GetText(_LEVEL_JOIN_UNAVAILABLE_STRING_ID).Replace("#1", percentage.ToString("0"));
                CommonMenuUIData.SetTextWithFont(_leftTimeTrans, contents, CommonMenuUIData.ColorVermilion, true);
                CommonMenuUIData.SetTextWithFont(_leftTimeBkTrans, contents, CommonMenuUIData.ColorGrayMedium, true);
            }
            else
            {
                _showHPRatio = false;
            }
        }

        if (currBossForm != _bossForm)
        {
            // For example, a form going from 0 to 2 plays the effect, which applies the new
            // sprites only when it ends; the coroutine runs on the panel.
            panel.StartCoroutine(PlaySwitchEffect());
        }
        else
            othis._ApplyBossForm();

        // The final form is stored whichever branch set it.
        WorldBossGeneralLogic.SetLastWorldBossForm(_bossForm);
    }

    void _SetHP(int hp, int max)
    {
        // For example, 5000 of 10000 gives a clip ratio of about 0.5; the result is clamped to the
        // range 0 to 1.
        float percentage = Mathf.Clamp01((hp + 0.001f) / max);
        ((Renderer)_hpBarInnerSpriteRenderer).material.SetFloat("_ClipRatio", percentage);
    }

    void _ApplyBossForm()
    {
        // The active sprite set is used for an available level, the inactive set otherwise.
        if (_levelActive)
        {
            ((SpriteRenderer)((Component)_buttonView.transform.Find("MapIcons")).GetComponent(typeof(SpriteRenderer))).sprite = _iconActiveSprites[_bossForm];
            ((SpriteRenderer)((Component)_buttonView.transform.Find("MapIconFrame")).GetComponent(typeof(SpriteRenderer))).sprite = _frameActiveSprite;
        }
        else
        {
            ((SpriteRenderer)((Component)_buttonView.transform.Find("MapIcons")).GetComponent(typeof(SpriteRenderer))).sprite = _iconInactiveSprites[_bossForm];
            ((SpriteRenderer)((Component)_buttonView.transform.Find("MapIconFrame")).GetComponent(typeof(SpriteRenderer))).sprite = _frameInactiveSprite;
        }
    }

    void _OnBossFormActive()
    {
        WorldBossLevelButton othis = this;
        othis._ApplyBossForm();
    }

    void _OnBossFormInactive()
    {
        WorldBossLevelButton othis = this;
        othis._ApplyBossForm();

        // Switching to the inactive look also sends a world boss sync packet through the network
        // manager.
        SyncWorldBossWritePacket pack = new SyncWorldBossWritePacket();
        MonoNetworkManagerV2.GetInstance().SendPack(pack);
    }

    /// <summary>
    /// Available means level data exists, the level's boss mode is not closed and the player has
    /// not yet joined.
    /// </summary>
    bool _CheckLevelAvailable()
    {
        bool isAvailable = !RuntimeServices.EqualityOperator(_levelMeta, null);
        if (isAvailable)
        {
            isAvailable = !_levelMeta.IsClosed(MapGeneralLogicDataV2.SpecialLevelMode);
        }

        //if also not already joined
        if (isAvailable)
        {
            // A player who has already joined sees the level as unavailable.
            isAvailable = !_levelMeta.IsAlreadyJoinedWorldBossLevel(MapGeneralLogicDataV2.kDataKeyMapSN);
        }
        return isAvailable;
    }

    public virtual void UpdateLevelState()
    {
        bool bCh = true;
        WorldBossLevelButton othis = this;
        // Without level data the button counts as inactive, and no sprites change.
        if (RuntimeServices.EqualityOperator(_levelMeta, null))
        {
            _levelActive = false;
            return;
        }
        //not available
        if (!othis._CheckLevelAvailable())
        {
            // Only a change from active to unavailable sends the sync packet; a level that stays
            // unavailable sends nothing more.
            if (_levelActive == bCh)
            {
                othis._OnBossFormInactive();
            }
            _levelActive = false;
        }
        else
        {
            // A change from inactive to available swaps in the lit sprites once.
            if (!_levelActive)
                othis._OnBossFormActive();

            _levelActive = true;
        }

        if (!_levelActive)
            return;

        // While the HP message is shown, the countdown is not written.
        if (!_showHPRatio)
        {
            // This is the time left until _levelEndTime; it is negative once that time has passed.
            TimeSpan timePassed = _levelEndTime - DateTime.Now;
            if (!_levelActive || timePassed < TimeSpan.Zero)
            {
                CommonMenuUIData.SetTextWithFont(_leftTimeTrans, String.Empty, CommonMenuUIData.ColorVermilion, false);
                CommonMenuUIData.SetTextWithFont(_leftTimeBkTrans, String.Empty, CommonMenuUIData.ColorGrayMedium, false);
            }
            else
            {
                string content = CommonMenuUIData.FormatRemainingTime(timePassed);
                // The countdown is orange while the time left is at or above the warning threshold
                // and vermilion below it.
                Color color = (timePassed.TotalSeconds >= MapGeneralLogicDataV2.kWarnEventEndRemainingThreshold) ? CommonMenuUIData.ColorOrange : CommonMenuUIData.ColorVermilion;
                CommonMenuUIData.SetTextWithFont(_leftTimeTrans, content, color, true);
                CommonMenuUIData.SetTextWithFont(_leftTimeBkTrans, content, color, true);
            }
        }
    }

    public virtual IEnumerator PlaySwitchEffect()
    {
        WorldBossLevelButton othis = this;
        // Set before anything else, so ProcessInput and SetBossData pause for the whole effect.
        othis._updateLock = true;
        if ((bool)GameObject.FindWithTag("MainMenuTab"))
            ((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.SoundIndex15);

        Transform effectTransform = othis._buttonView.transform.Find("SwitchEffects");
        ParticleSystem particle = ((Component)effectTransform).particleSystem;
        ParticleSystem bkParticle = ((Component)effectTransform.Find("Smoke")).particleSystem;

        particle.Play(true);

        Color startColor = bkParticle.startColor;
        // The smoke starts fully transparent and fades in over the loop.
        startColor.a = 0;
        bkParticle.startColor = startColor;

        for (int alpha = 1; alpha <= _BOSS_FLASH_FADING_FRAMES; alpha++)
        {
            Color newColor = bkParticle.startColor;
            // With 30 frames, frame 15 gives 15.01 / 30 × 0.3, about 0.15; on frame 30 the
            // fraction is just over 1, and Lerp clamps the alpha to 0.3.
            newColor.a = Mathf.Lerp(0, _BOSS_FLASH_FADING_TARGET_ALPHA, (alpha + 0.01f) / _BOSS_FLASH_FADING_FRAMES);
            bkParticle.startColor = newColor;
            // Each pass waits one frame.
            yield return null;
        }

        // The new form's sprites appear only after the fade, then the lock is released.
        othis._ApplyBossForm();
        particle.Stop(true);
        othis._updateLock = false;
    }
}
