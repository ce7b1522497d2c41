/*
 * Toggle for the CV mute setting, drawn as two children of the given root: Down is shown while
 * muted and Up while not, and the hidden one is scaled to zero. The constructor syncs the scales
 * once from AudioGeneralLogicV2, and each click flips the stored setting and the scales together.
 */
using System;
using UnityEngine;

[Serializable]
public class CVSetupBox : SimpleRectButtonBase
{
    private Transform _buttonTransform;

    /// <summary>
    /// Width of the hit area passed to the base constructor. Because it is static, it is already
    /// set when base(...) runs.
    /// </summary>
    [NonSerialized]
    private static int ButtonWidth = 233;

    [NonSerialized]
    private static int ButtonHeight = 70;

    public CVSetupBox(Transform buttonRoot) : base(buttonRoot.Find("Up"), buttonRoot.Find("Down"), ButtonWidth, ButtonHeight)
    {
        // Kept so that OnClick can find the Up and Down children by name on every click.
        _buttonTransform = buttonRoot;
        if (AudioGeneralLogicV2.IsCvMuted())
        {
            _buttonTransform.Find("Down").localScale = Vector3.one;
            _buttonTransform.Find("Up").localScale = Vector3.zero;
        }
        else
        {
            _buttonTransform.Find("Down").localScale = Vector3.zero;
            _buttonTransform.Find("Up").localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Unmuting writes CvMuteDefault, so "not muted" is whatever that default represents.
    /// RefreshMuteState then refreshes the UI audio manager, which needs a "MainMenuTab"-tagged object
    /// present.
    /// </summary>
    public override void OnClick()
    {
        // Reads the stored flag instead of a cached copy, so the toggle starts from the real value
        // even if the setting was changed elsewhere after construction.
        if (AudioGeneralLogicV2.IsCvMuted())
        {
            AudioGeneralLogicV2.SetCvMute(AudioGeneralLogicV2.CvMuteDefault);
            _buttonTransform.Find("Down").localScale = Vector3.zero;
            _buttonTransform.Find("Up").localScale = Vector3.one;
        }
        else
        {
            AudioGeneralLogicV2.SetCvMute(AudioGeneralLogicV2.CvMuteEnabled);
            _buttonTransform.Find("Down").localScale = Vector3.one;
            _buttonTransform.Find("Up").localScale = Vector3.zero;
        }
        ((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().RefreshMuteState();
    }

    /// <summary>
    /// Needs an object tagged MainMenuTab. FindWithTag returns null without one, and the chained
    /// call then throws.
    /// </summary>
    public override void PlayClickSound()
    {
        ((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
    }

    protected override void ShowPressedVisual()
    {
    }

    protected override void ShowReleasedVisual()
    {
    }
}
