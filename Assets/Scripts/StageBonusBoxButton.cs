/*
 * Makes a map bonus box button for one stage: it pulses once StartFlashing is called and opens the
 * stage bonus page when clicked. StartFlashing swaps the released frame's shader and creates a
 * Flasher, ProcessInput advances it each call, and RestartFlashIfStopped starts it again only when
 * no flasher exists. CleanUp stops the pulse, restores the transparent shader and destroys the
 * whole button view. A click creates the bonus page manager only when no object with that tag is
 * found, then initializes it with this button's stage id.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class StageBonusBoxButton : SimpleRectButtonBase
{
    [NonSerialized]
    static int _ButtonWidth = 72;
    [NonSerialized]
    static int _ButtonHeight = 72;
    [NonSerialized]
    static int _BgFlasherCnt = 3;

    Transform _buttonView;
    int _stageID;

    /// <summary>
    /// The bonus box of stage stageID on the map, on buttonView's ButtonUp and ButtonDown frames.
    /// </summary>
    public StageBonusBoxButton(Transform buttonView, int stageID) : base(buttonView.Find("ButtonUp"), buttonView.Find("ButtonDown"), _ButtonWidth, _ButtonHeight)
    {
        _buttonView = buttonView;
        _stageID = stageID;
    }

    Flasher _bgFlasher;
    [NonSerialized]
    public static Color FlashColor = new Color(1, 1, 1, 1);
    [NonSerialized]
    public static float FlashStartValue = 0.7f;
    [NonSerialized]
    public static float FlashEndValue = 0.1f;
    [NonSerialized]
    public static float FlashPeriod = 0.7f;
    [NonSerialized]
    public static int FlashPulseCount = 9999;

    public virtual void StartFlashing()
    {
        // The color-effect shader is needed for the Flasher's emission pulse; CleanUp swaps it
        // back.
        _buttonUp.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
        _bgFlasher = new Flasher(_buttonUp.renderer, FlashColor, FlashStartValue, FlashEndValue, FlashPeriod, Flasher.EmissionFlag);
        _bgFlasher.Start(FlashPulseCount);
    }

    public override void ProcessInput()
    {
        base.ProcessInput();

        // Nothing pulses until StartFlashing has run.
        if (!RuntimeServices.EqualityOperator(_bgFlasher, null))
            _bgFlasher.Update();
    }

    public override void OnClick()
    {
        // Prevents a second page manager while one is already open.
        if (GameObject.FindWithTag("StageBonusPageManager") == null)
        {
            UnityEngine.Object _pageManager = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/StageBonusPageManager"));
            // The tag lookup on the next line must find the new instance, so the loaded asset has
            // to carry the StageBonusPageManager tag.
            _pageManager.name = "StageBonusPageManager";
            ((MonoStageBonusPageManager)GameObject.FindWithTag("StageBonusPageManager").GetComponent(typeof(MonoStageBonusPageManager))).Init(MonoStageBonusPageManager.FROM_MAP_TO_STAGE_BONUS, _stageID);
        }
    }

    public override void PlayClickSound()
    {
        if((bool)GameObject.FindWithTag("MainMenuTab"))
            ((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
    }

    public virtual void CleanUp()
    {
        if (!RuntimeServices.EqualityOperator(_bgFlasher, null))
        {
            // Stops the pulse before the shader is restored.
            _bgFlasher.Reset();
            _buttonUp.renderer.material.shader = Shader.Find("Unlit/Transparent");
        }
        _bgFlasher = null;

        // The Unity null test skips a view that has already been destroyed.
        if ((bool)_buttonView)
            UnityEngine.Object.Destroy(_buttonView.gameObject);
    }

    public virtual void RestartFlashIfStopped()
    {
        // Checking for null avoids stacking a second flasher on top of one that is still running.
        if (RuntimeServices.EqualityOperator(_bgFlasher, null))
            StartFlashing();
    }
}
