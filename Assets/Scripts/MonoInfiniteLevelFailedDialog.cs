/*
 * Shows the failed-run dialog for infinite mode. Awake fills in the fixed texts and wires the OK
 * button to CallBack. Init must then supply the score and a callable; it displays the score and,
 * when the weekly maximum was updated, starts the bonus animation. Each Update passes input to the
 * button while the dialog is active and counts the animation timer down; pressing OK runs the
 * callable and destroys the dialog.
 */
using System;
using Boo.Lang;
using CompilerGenerated;
using UnityEngine;
using Object = UnityEngine.Object;
using RuntimeServices = Boo.Lang.Runtime.RuntimeServices;

[Serializable]
public class MonoInfiniteLevelFailedDialog : MonoDialogBase
{
    private GeneralDialogFunctionButton _okButton;
    private ICallable _callBackFunction;
    private int _point;
    /// <summary>
    /// Seconds left in the bonus animation, counted down from ANI_TIME; any value above zero means
    /// it is still playing.
    /// </summary>
    private float _aniTime = 0;
    /// <summary>
    /// Set once PlayGetBonusAni runs, so an animation that never started is not reported as
    /// finished.
    /// </summary>
    private bool _aniPlayed = false;
    private float ANI_TIME = 1;

    [NonSerialized]
    private static int _CloseStrId = 10006;
    [NonSerialized]
    private static int _InfiniteDimensionNotAvailableStrId = 10414;
    [NonSerialized]
    private static int _InfiniteDimensionNotAvailableDescStrId = 10415;

    public MonoInfiniteLevelFailedDialog()
    {
        this.ANI_TIME = 1;
    }

    public override void Awake()
    {
        CommonMenuUIData.SetTextById(transform.Find("TitleText"),
                                     _InfiniteDimensionNotAvailableStrId,
                                     CommonMenuUIData.ColorGrayMedium,
                                     true);
        CommonMenuUIData.SetTextById(transform.Find("DespText"),
                                     _InfiniteDimensionNotAvailableDescStrId,
                                     CommonMenuUIData.ColorGrayMedium,
                                     true);
        _okButton = new GeneralDialogFunctionButton(transform.Find("OkButton"), new ButtonCallback(this.CallBack));
        CommonMenuUIData.SetTextById(transform.Find("OkButton/DialogButtonText"),
                                     _CloseStrId,
                                     CommonMenuUIData.ColorWhite,
                                     true);

        base.Awake();
    }

    public override void Start()
    {
        base.Start();
    }

    public virtual void Init(int point, ICallable callBack)
    {
        _callBackFunction = callBack;
        _point = point;
        CommonMenuUIData.SetTextWithFont(transform.Find("PointNumText"),
                                         RuntimeServices.op_Addition(string.Empty, (object)_point),
                                         CommonMenuUIData.ColorOrange,
                                         false);
        // Without an updated weekly maximum, the timer stays at zero and no animation or particle
        // is created.
        if (PlayerGeneralLogicV2.IsWeekMaxInfiniteUpdated()) PlayGetBonusAni();
    }

    public override void Update()
    {
        base.Update();
        if (IsActive()) _okButton.ProcessInput();
        if (IsMaxUpdatedAniPlaying()) UpdateAni();
    }

    public override void Destroy()
    {
        base.Destroy();
    }

    public virtual void CallBack()
    {
        // A null callable is skipped, but the dialog is still destroyed.
        if (!RuntimeServices.EqualityOperator(_callBackFunction, null)) _callBackFunction.Call(new object[] { });
        Destroy();
    }

    public virtual void UpdateAni()
    {
        _aniTime -= Time.deltaTime;
        // Clamps an overshoot to zero, e.g. 0.1 left with a 0.3 frame gives zero rather than -0.2.
        if (!(_aniTime >= 0)) _aniTime = 0;
    }

    public virtual void PlayGetBonusAni()
    {
        _aniTime = ANI_TIME;
        _aniPlayed = true;
        transform.Find("MaxUpdatedMark").localScale = Vector3.one;
        var AniParticle = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/DailyBonusAniParticle") as GameObject);
        AniParticle.transform.position = transform.Find("MaxUpdatedMark").position +
                                         new Vector3(((float)(0)), ((float)(0)), ((float)(-0.01f)));
        // Uses the shared effect render queue so the particle is ordered with other effect
        // particles.
        AniParticle.renderer.materials[0].renderQueue = ParticleData.MonoEffectParticleRenderQueue;
    }

    public virtual bool IsMaxUpdatedAniFinished()
    {
        bool a = _aniPlayed;
        if (a)
        {
            // True only after the animation was started and its timer has reached zero.
            a = !(_aniTime > 0);
        }

        return a;
    }

    public virtual bool IsMaxUpdatedAniPlaying()
    {
        return _aniTime > 0;
    }
}
