/*
 * Toggle for the stamina-full notification setting in NotificationGeneralLogic: Down is shown
 * while it is disabled and Up while it is enabled, with the other child scaled to zero.
 * Construction syncs the scales once. Each click writes StaminaNotifyOn or StaminaNotifyOff and
 * swaps the scales to match.
 */
using System;
using UnityEngine;

[Serializable]
public class StaminaFullNotifySetupBox : SimpleRectButtonBase
{
    private Transform _buttonTransform;

    [NonSerialized]
    private static int ButtonWidth = 233;

    [NonSerialized]
    private static int ButtonHeight = 70;

    public StaminaFullNotifySetupBox(Transform buttonRoot) : base(buttonRoot.Find("Up"), buttonRoot.Find("Down"), ButtonWidth, ButtonHeight)
    {
        _buttonTransform = buttonRoot;
        if (!NotificationGeneralLogic.IsStaminaFullNotifyEnabled())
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
        // Passes the named On/Off constants rather than a bool. A click from disabled writes
        // StaminaNotifyOn and shows Up, and a click from enabled writes StaminaNotifyOff and shows
        // Down.
        if (!NotificationGeneralLogic.IsStaminaFullNotifyEnabled())
        {
            NotificationGeneralLogic.SetStaminaFullNotify(NotificationGeneralLogic.StaminaNotifyOn);
            _buttonTransform.Find("Down").localScale = Vector3.zero;
            _buttonTransform.Find("Up").localScale = Vector3.one;
        }
        else
        {
            NotificationGeneralLogic.SetStaminaFullNotify(NotificationGeneralLogic.StaminaNotifyOff);
            _buttonTransform.Find("Down").localScale = Vector3.one;
            _buttonTransform.Find("Up").localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Plays AudioData.ReservedIdB through the main menu tab's UI audio manager, which is looked up
    /// by tag on every call.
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
