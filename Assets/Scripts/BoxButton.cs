/*
 * Makes a square box button whose released frame pulses, with each box starting a little later
 * than the box before it. ProcessInput counts down a delay worked out from the box id. When the
 * delay runs out, it swaps the released frame to the color-effect shader and starts a Flasher,
 * then only advances that flasher on later calls. OnClick stops the pulse, puts back the
 * transparent unlit shader and drops the flasher. Because the delay is already at or below zero,
 * the next ProcessInput call builds a new flasher and the pulse starts again.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class BoxButton : SimpleRectButtonBase
{
    [NonSerialized]
    static int _ButtonWidth = 120;
    [NonSerialized]
    static int _ButtonHeight = 120;

    int _boxID;

    Flasher _bgFlasher;
    [NonSerialized]
    public static Color FlashColor = new Color(1, 1, 1, 1);
    [NonSerialized]
    public static float FlashStartValue = 0.7f;
    [NonSerialized]
    public static float FlashEndValue = 0.1f;
    [NonSerialized]
    public static float FlashPeriod = 0.7f;
    /// <summary>
    /// Pulse count handed to Flasher.Start; 9999 keeps the pulse going for as long as the box is on
    /// screen.
    /// </summary>
    [NonSerialized]
    public static int FlashPulseCount = 9999;
    /// <summary>
    /// Extra wait in seconds for each step up in box id.
    /// </summary>
    [NonSerialized]
    static float kBoxButtonPeriodDelay = 0.25f;
    /// <summary>
    /// Seconds left before this box starts flashing; it keeps falling below zero while no flasher
    /// exists.
    /// </summary>
    float _flashDealyTime;

    public BoxButton(Transform button, int boxid)
        :base(button.Find("DialogButtonUp"), button.Find("DialogButtonDown"), _ButtonWidth, _ButtonHeight)
    {
        _boxID = boxid;
        // Box 1 waits 0 seconds, box 3 waits 2 × 0.25 = 0.5 seconds, and box 0 gets −0.25, so it
        // starts on its first call.
        _flashDealyTime = (boxid - 1) * kBoxButtonPeriodDelay;
    }

    public override void ProcessInput()
    {
        base.ProcessInput();

        if (!RuntimeServices.EqualityOperator(_bgFlasher, null))
        {
            // Once the flasher exists and the delay has passed, each call only advances the pulse.
            if (_flashDealyTime <= 0)
            {
                _bgFlasher.Update();
                return;
            }
        }
        _flashDealyTime -= Time.deltaTime;

        // Reached on the first frame after the delay, and again after any click has cleared the
        // flasher.
        if (_flashDealyTime <= 0)
        {
            _buttonUp.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
            _bgFlasher = new Flasher(_buttonUp.renderer, FlashColor, FlashStartValue, FlashEndValue, FlashPeriod, Flasher.EmissionFlag);
            _bgFlasher.Start(FlashPulseCount);
        }
    }

    public override void OnClick()
    {
        if (!RuntimeServices.EqualityOperator(_bgFlasher, null))
        {
            _bgFlasher.Reset();
            // Undoes the shader swap made when flashing began.
            _buttonUp.renderer.material.shader = Shader.Find("Unlit/Transparent");
        }
        _bgFlasher = null;
    }

    public override void PlayClickSound()
    {
        // The sound plays only when an object tagged MainMenuTab exists.
        if((bool)GameObject.FindWithTag("MainMenuTab"))
            ((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
    }

    private void DirectToAdHelper()
    {
        if (GameObject.Find("ImmobPlugin") == null)
            UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("AdPlugins/ImmobPlugin") as GameObject);

        if (GameObject.Find("ImmobPlugin") != null)
            ((MonoImmobPlugin)GameObject.Find("ImmobPlugin").GetComponent(typeof(MonoImmobPlugin))).RequestAdWall();
    }

    private void DirectToDianRuHelper()
    {
        if (GameObject.Find("DianruPlugin") == null)
        {
            UnityEngine.Object obj = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("AdPlugins/DianruPlugin") as GameObject);
        }

        if (GameObject.Find("DianruPlugin") != null)
            ((MonoDianruPlugin)GameObject.Find("DianruPlugin").GetComponent(typeof(MonoDianruPlugin))).RequestAdWall();
    }

    private void DirectToDomobHelper()
    {
        if (GameObject.Find("DomobPlugin") == null)
        {
            UnityEngine.Object obj = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("AdPlugins/DomobPlugin") as GameObject);
        }

        if (GameObject.Find("DomobPlugin") != null)
            ((MonoDomobPlugin)GameObject.Find("DomobPlugin").GetComponent(typeof(MonoDomobPlugin))).RequestAdWallDomob();
    }
}
