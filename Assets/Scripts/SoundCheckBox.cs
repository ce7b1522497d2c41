/*
 * Toggle for the sound mute flag: Down is shown while muted and Up while not, with the other child
 * scaled to zero. Construction syncs the scales to the stored flag once. Each click flips the
 * flag, swaps the scales, then has the main menu's UI audio manager refresh its mute state.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundCheckBox : SimpleRectButtonBase
{
    private Transform _buttonTransform;

    [NonSerialized]
    private static int ButtonWidth = 233;

    [NonSerialized]
    private static int ButtonHeight = 70;

    /// <summary>
    /// Sizes come from the static fields, which already hold their values when this base(...) call
    /// runs.
    /// </summary>
    public SoundCheckBox(Transform buttonRoot) : base(buttonRoot.Find("Up"), buttonRoot.Find("Down"), ButtonWidth, ButtonHeight)
    {
        _buttonTransform = buttonRoot;
        if (AudioGeneralLogicV2.IsSoundMuted())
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

    public override void OnClick()
    {
        // Reads the stored flag on every click rather than a cached copy, so a change made
        // elsewhere is toggled from its real value.
        if (AudioGeneralLogicV2.IsSoundMuted())
        {
            AudioGeneralLogicV2.SetSoundMute(false);
            _buttonTransform.Find("Down").localScale = Vector3.zero;
            _buttonTransform.Find("Up").localScale = Vector3.one;
        }
        else
        {
            AudioGeneralLogicV2.SetSoundMute(true);
            _buttonTransform.Find("Down").localScale = Vector3.one;
            _buttonTransform.Find("Up").localScale = Vector3.zero;
        }
        ((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().RefreshMuteState();
    }

    public override void PlayClickSound()
    {
        ((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
    }

    /// <summary>
    /// No press visual is drawn, so only the stored flag decides whether Up or Down is shown.
    /// </summary>
    protected override void ShowPressedVisual()
    {
    }

    protected override void ShowReleasedVisual()
    {
    }
}
