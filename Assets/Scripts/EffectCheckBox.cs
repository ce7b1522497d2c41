/*
 * Toggle for the blood-off setting stored in AudioGeneralLogicV2. The Down child is shown while
 * blood is off and the Up child while it is on, with the other scaled to zero. The constructor
 * matches the scales to the stored flag, and each click inverts the flag and swaps the scales.
 */
using System;
using UnityEngine;

[Serializable]
public class EffectCheckBox : SimpleRectButtonBase
{
    private Transform _buttonTransform;

    [NonSerialized]
    private static int ButtonWidth = 233;

    [NonSerialized]
    private static int ButtonHeight = 70;

    public EffectCheckBox(Transform buttonRoot) : base(buttonRoot.Find("Up"), buttonRoot.Find("Down"), ButtonWidth, ButtonHeight)
    {
        _buttonTransform = buttonRoot;
        if (AudioGeneralLogicV2.IsBloodOff())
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
        // Unlike the music and sound toggles, no RefreshMuteState call follows, so only the flag
        // and the two scales change.
        if (AudioGeneralLogicV2.IsBloodOff())
        {
            AudioGeneralLogicV2.SetBloodOff(false);
            _buttonTransform.Find("Down").localScale = Vector3.zero;
            _buttonTransform.Find("Up").localScale = Vector3.one;
        }
        else
        {
            AudioGeneralLogicV2.SetBloodOff(true);
            _buttonTransform.Find("Down").localScale = Vector3.one;
            _buttonTransform.Find("Up").localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Needs an object tagged MainMenuTab. FindWithTag returns null without one, and the chained
    /// call throws.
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
