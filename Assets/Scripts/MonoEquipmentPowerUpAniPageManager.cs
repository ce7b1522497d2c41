/*
 * Plays a timed power-up animation for one equipment and then hands over to the result page. Awake
 * creates the back button and the ring, and Init, which needs both, builds the title, the figure
 * and one frame for each nonzero material ID set earlier through the static SetMaterialMIDList.
 * Start resets the timers. Each Update then shrinks and spins the material frames into the ring,
 * pulses the figure, and shows a text effect picked by _expAddRatio. Once _aniTimeLeft runs out,
 * Destroy tears everything down and initializes MonoEquipmentPowerUpResultPageManager with the
 * experience multiplier.
 */
using System.Runtime.CompilerServices;
using Boo.Lang;

[System.Serializable]
public class MonoEquipmentPowerUpAniPageManager : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Code compared against _expAddRatio: 0 here, then expRatioBig 1, expRatioSuper 2 and
    /// expRatioHuge 3 below. Any other value makes Update throw when the text effect is due.
    /// </summary>
    [System.NonSerialized]
    private static int expRatioNormal = 0;

    /// <summary>
    /// Seconds left in the whole animation, counted down from aniDuration. At zero or below, Update
    /// calls Destroy.
    /// </summary>
    private float _aniTimeLeft;
    /// <summary>
    /// Seconds left in the ring phase. While it is zero or more, the ring and frames shrink and
    /// spin; afterwards they stay at zero scale.
    /// </summary>
    private float _ringTimeLeft;
    /// <summary>
    /// Pulse state: time left in the current half-pulse, pulses still to play, and whether the
    /// current half grows (true) or shrinks (false) the figure.
    /// </summary>
    private float _popTimeLeft;
    private int _popTimesLeft;
    private bool _isPopUp;
    private int _scanior;
    private BackButton _backButton;
    private int _equipmentID;
    private EquipmentTitle _equipmentTitle;
    private BaseFigure _equipFigure;
    /// <summary>
    /// Ratio code from Init, widened from byte. It selects the text child, the text prefab and the
    /// multiplier.
    /// </summary>
    private int _expAddRatio;
    private int _costSoftCoins;
    private int _addExp;
    private UnityEngine.Transform _ringTrans;
    /// <summary>
    /// Live orbit radius, angular speed in radians per second, and accumulated angle, used to place
    /// the material frames around _ringTrans.
    /// </summary>
    private float _ringRadius;
    private float _ringRadianSpeed;
    private float _ringRadian;
    private UnityEngine.Transform _textAniTrans;
    /// <summary>
    /// Frames created from materialIDs in slot order, with empty slots left out.
    /// </summary>
    private System.Collections.Generic.List<EquipmentFrame> _equipFrameList;

    /// <summary>
    /// Timeline in seconds from Start: 4.5 in total, 1.75 for the ring phase. Pulses begin when 2.8
    /// remain (1.7 s in) and the text appears when 2 remain (2.5 s in).
    /// </summary>
    [System.NonSerialized]
    private static float aniDuration = (float) 4.5;

    [System.NonSerialized]
    private static float ringDuration = (float) 1.75;

    [System.NonSerialized]
    private static float popStartTime = 2.8f;

    /// <summary>
    /// Each half-pulse lasts popInterval, so popTimes pulses take 3 × 2 × 0.15 = 0.9 s. popScale is
    /// the peak size of the first pulse.
    /// </summary>
    [System.NonSerialized]
    private static float popInterval = 0.15f;

    [System.NonSerialized]
    private static int popTimes = 3;

    [System.NonSerialized]
    private static float popScale = 1.3f;

    [System.NonSerialized]
    private static float textAniStartTime = (float) 2;

    [System.NonSerialized]
    private static int expRatioBig = 1;

    [System.NonSerialized]
    private static int expRatioSuper = 2;

    [System.NonSerialized]
    private static int expRatioHuge = 3;

    [System.NonSerialized]
    public static int FROM_POWER_UP_TO_POWER_UP_ANI = 1;

    /// <summary>
    /// Material IDs shared across instances; a zero entry marks an empty slot. SetMaterialMIDList
    /// replaces the array and CreateMaterialFrames reads it during Init.
    /// </summary>
    [System.NonSerialized]
    private static int[] materialIDs = new int[MonoEquipmentPowerUpPageManager.MAX_EQUIPMENT_NUM];

    /// <summary>
    /// Starting orbit radius for the frames. Update lerps the live radius from here down to 0.
    /// </summary>
    [System.NonSerialized]
    private static float ringRadius = 200f;

    /// <summary>
    /// Top spin speed, 3π rad/s (1.5 turns per second), that the ring eases toward.
    /// </summary>
    [System.NonSerialized]
    private static float ringMaxRadianSpeed = 9.424778f;

    [System.NonSerialized]
    private static UnityEngine.Vector3 ringScale = UnityEngine.Vector3.one;

    [System.NonSerialized]
    private static UnityEngine.Vector3 frameScale = UnityEngine.Vector3.one * 0.7f;

    /// <summary>
    /// Init positions the title from _backButton and the ring from _ringTrans, so both must exist
    /// before Init is called. The back button gets a null callback.
    /// </summary>
    public virtual void Awake()
    {
        UnityEngine.GameObject backButtonObject = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/BackButton")) as UnityEngine.GameObject;
        _backButton = new BackButton(backButtonObject.transform, null);
        ((SimpleRectButtonBase) _backButton).ApplyHighlightShader();
        _ringTrans = (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/PowerEvoUpRing")) as UnityEngine.GameObject).transform;
    }

    /// <summary>
    /// Passing equipID 0 keeps the previously stored _equipmentID. If no equipment matches, the
    /// method returns before any view is built, so title, figure and frames stay unset.
    /// </summary>
    public virtual void Init(int equipID, int scanior, byte expAddRatio, int cost, int exp)
    {
        if (equipID != 0)
            _equipmentID = equipID;
        EquipmentMetaBase equipmentMetaBase = EquipmentGeneralLogic.FindById(_equipmentID);
        if (equipmentMetaBase == null)
            return;
        _scanior = scanior;
        _expAddRatio = expAddRatio;
        _costSoftCoins = cost;
        _addExp = exp;
        _equipmentTitle = new EquipmentTitle(EquipmentGeneralLogic.FindById(_equipmentID));
        // The title is anchored to the back button, then moved 460 right and 5 down.
        _equipmentTitle.GetTransform().position = _backButton.GetButtonTransform().position;
        _equipmentTitle.GetTransform().position = _equipmentTitle.GetTransform().position + new UnityEngine.Vector3((float) 460, (float) (-5), (float) 0);
        // The figure path uses the tertiary stat as text, left-padded with zeros to at least three
        // characters: 7 becomes "007", 45 becomes "045", and 1234 stays as it is.
        string equipName = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, (object) equipmentMetaBase.GetTertiaryStat());
        while (equipName.Length < 3)
            equipName = Boo.Lang.Runtime.RuntimeServices.op_Addition("0", equipName);
        _equipFigure = new BaseFigure(Boo.Lang.Runtime.RuntimeServices.op_Addition("MenusV2/Equipment/AllEquipmentFigures/", equipName));
        // The figure sits at x 0, 200 below the title. It is parented to this object, so it is
        // removed with it.
        _equipFigure.GetTransform().position = new UnityEngine.Vector3(0, _equipmentTitle.GetTransform().position.y - 200, (float) 0);
        _equipFigure.GetTransform().parent = ((UnityEngine.Component) this).transform;
        // GeneralFG is enlarged here and set back to zero scale in Destroy.
        UnityEngine.GameObject.Find("GeneralFG").transform.localScale = CommonMenuUIData.ScaleLarge;
        // The ring is centred on the figure, one unit nearer the camera on z.
        _ringTrans.position = _equipFigure.GetTransform().position + new UnityEngine.Vector3((float) 0, (float) 0, (float) (-1));
        // This must run after the ring is positioned, because frames are placed relative to
        // _ringTrans.
        this.CreateMaterialFrames();
        // The sound plays only when an object tagged MainMenuTab exists.
        if (UnityEngine.GameObject.FindWithTag("MainMenuTab"))
            ((MonoMainMenuTab) (UnityEngine.GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)))).GetUIAudioManager().PlaySound(AudioData.SoundIndex11);
    }

    /// <summary>
    /// Walks all MAX_EQUIPMENT_NUM slots and creates a frame for each nonzero ID. With every slot
    /// zero, the list stays empty and Update moves nothing.
    /// </summary>
    private void CreateMaterialFrames()
    {
        _equipFrameList = new System.Collections.Generic.List<EquipmentFrame>();
        for (int i = 0; i < MonoEquipmentPowerUpPageManager.MAX_EQUIPMENT_NUM; i++)
            if (materialIDs[i] != 0)
            {
                EquipmentFrame frame = new EquipmentFrame((Boo.Lang.ICallable) null, materialIDs[i], 1, 0, true, (UnityEngine.GameObject) null);
                frame.SetParent(frame.CreateItem().transform);
                this.PlaceMaterialFrame(frame, i);
            }
    }

    private void PlaceMaterialFrame(EquipmentFrame frame, int index)
    {
        _equipFrameList.Add(frame);
        // Slots are spaced 1.2566371 rad (72°) apart: slot 0 at the ring's right, slot 1 at 72°,
        // slot 2 at 144°. Update takes the angle from list position instead, which matches the
        // slot while no earlier slot is empty.
        float radian = 1.2566371f * index;
        // At radius 200, slot 1 lands about (62, 190) from the ring centre, 0.01 in front of the
        // ring on z.
        frame.GetTransform().position = new UnityEngine.Vector3(MonoEquipmentPowerUpAniPageManager.ringRadius * UnityEngine.Mathf.Cos(radian) + _ringTrans.position.x, MonoEquipmentPowerUpAniPageManager.ringRadius * UnityEngine.Mathf.Sin(radian) + _ringTrans.position.y, _ringTrans.position.z - 0.01f);
        frame.GetTransform().localScale = MonoEquipmentPowerUpAniPageManager.frameScale;
        frame.ProcessInput();
    }

    /// <summary>
    /// Copies the first MAX_EQUIPMENT_NUM entries of mid into a fresh array, so mid must hold at
    /// least that many. Later changes to mid do not reach this class. Call this before Init, which
    /// reads the array.
    /// </summary>
    public static void SetMaterialMIDList(int[] mid)
    {
        MonoEquipmentPowerUpAniPageManager.materialIDs = new int[MonoEquipmentPowerUpPageManager.MAX_EQUIPMENT_NUM];
        for (int i = 0; i < MonoEquipmentPowerUpPageManager.MAX_EQUIPMENT_NUM; i++)
            MonoEquipmentPowerUpAniPageManager.materialIDs[i] = mid[i];
    }

    /// <summary>
    /// Resets timers and ring state for a fresh run. The spin starts at π/2 rad/s, a quarter turn
    /// per second, and the first half-pulse grows the figure.
    /// </summary>
    public virtual void Start()
    {
        _aniTimeLeft = MonoEquipmentPowerUpAniPageManager.aniDuration;
        _ringTimeLeft = MonoEquipmentPowerUpAniPageManager.ringDuration;
        _ringRadius = MonoEquipmentPowerUpAniPageManager.ringRadius;
        _ringRadian = 0;
        _ringRadianSpeed = 1.5707964f;
        _popTimesLeft = MonoEquipmentPowerUpAniPageManager.popTimes;
        _popTimeLeft = MonoEquipmentPowerUpAniPageManager.popInterval;
        _isPopUp = true;
    }

    public virtual void Update()
    {
        // While a connection, error or exception dialog exists, the whole update is skipped, so
        // timers pause and no input is handled.
        if (((UnityEngine.GameObject.FindWithTag("ConnectionDialog") != null) || (UnityEngine.GameObject.FindWithTag("ErrorDialog") != null)) || (UnityEngine.GameObject.FindWithTag("ExceptionAlertDialog") != null))
            return;
        ((SimpleRectButtonBase) _backButton).ProcessInput();
        _aniTimeLeft -= UnityEngine.Time.deltaTime;
        // Destroy does not return from Update, so the rest of this frame's update still runs.
        if (_aniTimeLeft <= 0)
            Destroy();
        _ringTimeLeft -= UnityEngine.Time.deltaTime;
        if (_ringTimeLeft >= 0)
        {
            // Eased progress: the elapsed fraction cubed, so motion starts slowly and speeds up.
            // At 0.875 s elapsed, fade is 0.5³ = 0.125, which puts the radius at 175.
            float fade = (float) UnityEngine.Mathf.Pow((MonoEquipmentPowerUpAniPageManager.ringDuration - _ringTimeLeft) / MonoEquipmentPowerUpAniPageManager.ringDuration, (float) 3);
            _ringTrans.localScale = UnityEngine.Vector3.Lerp(MonoEquipmentPowerUpAniPageManager.ringScale, UnityEngine.Vector3.zero, fade);
            _ringRadius = UnityEngine.Mathf.Lerp(MonoEquipmentPowerUpAniPageManager.ringRadius, (float) 0, fade);
            // Speed lerps from its own current value, so each step compounds toward
            // ringMaxRadianSpeed rather than following fade directly.
            _ringRadianSpeed = UnityEngine.Mathf.Lerp(_ringRadianSpeed, MonoEquipmentPowerUpAniPageManager.ringMaxRadianSpeed, fade);
            _ringRadian += _ringRadianSpeed * UnityEngine.Time.deltaTime;
            for (int i = 0; i < _equipFrameList.Count; i++)
            {
                // Uses the same 72° spacing as PlaceMaterialFrame, rotated by the accumulated
                // spin. z keeps the value from the initial placement.
                float radian = 1.2566371f * i + _ringRadian;
                _equipFrameList[i].GetTransform().position = new UnityEngine.Vector3(_ringRadius * UnityEngine.Mathf.Cos(radian) + _ringTrans.position.x, _ringRadius * UnityEngine.Mathf.Sin(radian) + _ringTrans.position.y, _equipFrameList[i].GetTransform().position.z);
                _equipFrameList[i].GetTransform().localScale = UnityEngine.Vector3.Lerp(MonoEquipmentPowerUpAniPageManager.frameScale, UnityEngine.Vector3.one * (float) 0, fade);
            }
        }
        else
        {
            // After the ring phase, frames and ring are pinned at zero scale on every frame.
            for (int i = 0; i < _equipFrameList.Count; i++)
                _equipFrameList[i].GetTransform().localScale = UnityEngine.Vector3.zero;
            _ringTrans.localScale = UnityEngine.Vector3.zero;
        }
        if (_aniTimeLeft <= MonoEquipmentPowerUpAniPageManager.popStartTime && _popTimesLeft > 0)
        {
            _popTimeLeft -= UnityEngine.Time.deltaTime;
            if (_popTimeLeft > 0)
            {
                // The growing half targets a scale that drops with each pulse: (1.3 − 1) × left /
                // 3 + 1 gives 1.3, then 1.2, then 1.1. Lerping from the current scale, with t
                // rising to 1 over popInterval, eases toward that target.
                if (_isPopUp)
                    _equipFigure.GetTransform().localScale = UnityEngine.Vector3.Lerp(_equipFigure.GetTransform().localScale, UnityEngine.Vector3.one * ((MonoEquipmentPowerUpAniPageManager.popScale - 1f) * _popTimesLeft / MonoEquipmentPowerUpAniPageManager.popTimes + 1f), (MonoEquipmentPowerUpAniPageManager.popInterval - _popTimeLeft) / MonoEquipmentPowerUpAniPageManager.popInterval);
                else
                    _equipFigure.GetTransform().localScale = UnityEngine.Vector3.Lerp(_equipFigure.GetTransform().localScale, UnityEngine.Vector3.one, (MonoEquipmentPowerUpAniPageManager.popInterval - _popTimeLeft) / MonoEquipmentPowerUpAniPageManager.popInterval);
            }
            else
            {
                // A finished shrinking half uses up one pulse. The end of the very first growing
                // half, while _popTimesLeft still equals popTimes, spawns the particle once at the
                // figure.
                if (!_isPopUp)
                    _popTimesLeft--;
                else if (_popTimesLeft == MonoEquipmentPowerUpAniPageManager.popTimes)
                {
                    UnityEngine.GameObject particle = (UnityEngine.GameObject) (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/PowerEvoAniParticle") as UnityEngine.GameObject));
                    particle.transform.position = _equipFigure.GetTransform().position + new UnityEngine.Vector3((float) 0, (float) 0, -0.01f);
                    particle.renderer.materials[0].renderQueue = ParticleData.EffectRenderQueue;
                }
                _isPopUp = !_isPopUp;
                _popTimeLeft = MonoEquipmentPowerUpAniPageManager.popInterval;
            }
        }
        // The text effect is built once, when 2 s or less remain. The null check on _textAniTrans
        // keeps later frames from rebuilding it.
        if (_aniTimeLeft <= MonoEquipmentPowerUpAniPageManager.textAniStartTime && (_textAniTrans == null))
        {
            UnityEngine.GameObject textAni = this.CreateTextAni();
            textAni.name = "PowerUpTextAni";
            _textAniTrans = textAni.transform;
            // All four variants start hidden, then only the child matching _expAddRatio is shown.
            _textAniTrans.Find("Inner/P001").localScale = UnityEngine.Vector3.zero;
            _textAniTrans.Find("Inner/P002").localScale = UnityEngine.Vector3.zero;
            _textAniTrans.Find("Inner/P003").localScale = UnityEngine.Vector3.zero;
            _textAniTrans.Find("Inner/P004").localScale = UnityEngine.Vector3.zero;
            int ratio = _expAddRatio;
            if (ratio == MonoEquipmentPowerUpAniPageManager.expRatioNormal)
                _textAniTrans.Find("Inner/P001").localScale = UnityEngine.Vector3.one;
            else if (ratio == MonoEquipmentPowerUpAniPageManager.expRatioBig)
                _textAniTrans.Find("Inner/P002").localScale = UnityEngine.Vector3.one;
            else if (ratio == MonoEquipmentPowerUpAniPageManager.expRatioSuper)
                _textAniTrans.Find("Inner/P003").localScale = UnityEngine.Vector3.one;
            else if (ratio == MonoEquipmentPowerUpAniPageManager.expRatioHuge)
                _textAniTrans.Find("Inner/P004").localScale = UnityEngine.Vector3.one;
            else
                throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
            _textAniTrans.position = _ringTrans.position + new UnityEngine.Vector3((float) 0, (float) (-100), -0.01f);
        }
    }

    /// <summary>
    /// Tears down the frames, back button, title, text effect, ring and this object, hides
    /// GeneralFG again and opens the result page.
    /// </summary>
    public virtual void Destroy()
    {
        for (int i = 0; i < _equipFrameList.Count; i++)
            _equipFrameList[i].Destroy();
        _backButton.DestroyButton();
        _equipmentTitle.DestroyView();
        UnityEngine.Object.Destroy(_textAniTrans.gameObject);
        UnityEngine.Object.Destroy(_ringTrans.gameObject);
        UnityEngine.Object.Destroy(((UnityEngine.Component) this).gameObject);
        UnityEngine.GameObject.Find("GeneralFG").transform.localScale = UnityEngine.Vector3.zero;
        // The result page is instantiated only if none by that name exists. It is then found by
        // name and given the equipment, the multiplier and FROM_POWER_UP_ANI_TO_POWER_UP_RESULT.
        if (UnityEngine.GameObject.Find("EquipmentPowerUpResultPageManager") == null)
            UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentPowerUpResultPageManager")).name = "EquipmentPowerUpResultPageManager";
        ((MonoEquipmentPowerUpResultPageManager) (UnityEngine.GameObject.Find("EquipmentPowerUpResultPageManager").GetComponent(typeof(MonoEquipmentPowerUpResultPageManager)))).Init(_equipmentID, this.GetExpMultiplier(), MonoEquipmentPowerUpResultPageManager.FROM_POWER_UP_ANI_TO_POWER_UP_RESULT);
    }

    /// <summary>
    /// Normal gives 1. Big, super and huge take the rate for the player's VIP level from
    /// Bonus16Rates, Bonus17Rates or Bonus18Rates, falling back to 1.5, 2 or 3 when that rate is
    /// zero or below. Any other ratio yields 1.
    /// </summary>
    private float GetExpMultiplier()
    {
        float multiplier = 1;
        int ratio = _expAddRatio;
        if (ratio == MonoEquipmentPowerUpAniPageManager.expRatioNormal)
            multiplier = 1;
        else if (ratio == MonoEquipmentPowerUpAniPageManager.expRatioBig)
            multiplier = (VIPGeneralLogicData.Bonus16Rates[VIPGeneralLogic.GetVIPLevel()] <= 0) ? 1.5f : VIPGeneralLogicData.Bonus16Rates[VIPGeneralLogic.GetVIPLevel()];
        else if (ratio == MonoEquipmentPowerUpAniPageManager.expRatioSuper)
            multiplier = (VIPGeneralLogicData.Bonus17Rates[VIPGeneralLogic.GetVIPLevel()] <= 0) ? (float) 2 : VIPGeneralLogicData.Bonus17Rates[VIPGeneralLogic.GetVIPLevel()];
        else if (ratio == MonoEquipmentPowerUpAniPageManager.expRatioHuge)
            multiplier = (VIPGeneralLogicData.Bonus18Rates[VIPGeneralLogic.GetVIPLevel()] <= 0) ? (float) 3 : VIPGeneralLogicData.Bonus18Rates[VIPGeneralLogic.GetVIPLevel()];
        return multiplier;
    }

    /// <summary>
    /// Big and super use the VIP prefab only when their VIP-level rate is above zero, the same case
    /// in which GetExpMultiplier uses that rate. Huge always uses it, even when the multiplier
    /// falls back to 3. Normal and unknown ratios get the plain prefab.
    /// </summary>
    private UnityEngine.GameObject CreateTextAni()
    {
        bool isVip = false;
        int ratio = _expAddRatio;
        if (ratio == MonoEquipmentPowerUpAniPageManager.expRatioNormal)
            isVip = false;
        else if (ratio == MonoEquipmentPowerUpAniPageManager.expRatioBig)
            isVip = VIPGeneralLogicData.Bonus16Rates[VIPGeneralLogic.GetVIPLevel()] > 0;
        else if (ratio == MonoEquipmentPowerUpAniPageManager.expRatioSuper)
            isVip = VIPGeneralLogicData.Bonus17Rates[VIPGeneralLogic.GetVIPLevel()] > 0;
        else if (ratio == MonoEquipmentPowerUpAniPageManager.expRatioHuge)
            isVip = true;
        return !isVip ? (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/PowerUpTextAni")) as UnityEngine.GameObject) : (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/VIPPowerUpTextAni")) as UnityEngine.GameObject);
    }
}
