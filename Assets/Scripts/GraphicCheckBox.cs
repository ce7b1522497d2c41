/*
 * Toggle for the graphic-high setting, with the usual mapping inverted: Down is shown while the
 * setting is not high and Up while it is. Construction syncs the scales to
 * AudioGeneralLogicV2.IsGraphicHigh, and each click flips the setting and swaps the scales.
 */
using System;
using UnityEngine;

[Serializable]
public class GraphicCheckBox : SimpleRectButtonBase
{
    private Transform _buttonTransform;

    [NonSerialized]
    private static int ButtonWidth = 233;

    [NonSerialized]
    private static int ButtonHeight = 70;

    public GraphicCheckBox(Transform buttonRoot) : base(buttonRoot.Find("Up"), buttonRoot.Find("Down"), ButtonWidth, ButtonHeight)
    {
        _buttonTransform = buttonRoot;
        if (!AudioGeneralLogicV2.IsGraphicHigh())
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
        // Tests the negation. A click from not-high sets true and shows Up, and a click from high
        // sets false and shows Down.
        if (!AudioGeneralLogicV2.IsGraphicHigh())
        {
            AudioGeneralLogicV2.SetGraphicHigh(true);
            _buttonTransform.Find("Down").localScale = Vector3.zero;
            _buttonTransform.Find("Up").localScale = Vector3.one;
        }
        else
        {
            AudioGeneralLogicV2.SetGraphicHigh(false);
            _buttonTransform.Find("Down").localScale = Vector3.one;
            _buttonTransform.Find("Up").localScale = Vector3.zero;
        }
    }

    public override void PlayClickSound()
    {
        ((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
    }

    /// <summary>
    /// Empty, so pressing draws nothing extra, and the Up/Down scales follow only the stored
    /// setting.
    /// </summary>
    protected override void ShowPressedVisual()
    {
    }

    protected override void ShowReleasedVisual()
    {
    }
}
