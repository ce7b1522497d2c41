/*
 * Toggle for the music mute flag: Down is shown while muted and Up while not, with the hidden
 * child scaled to zero. The constructor matches the scales to the stored flag. Each click flips
 * the flag, swaps the scales and asks the main menu's UI audio manager to apply the mute state
 * again.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicCheckBox : SimpleRectButtonBase
{
    private Transform _buttonTransform;

    [NonSerialized]
    private static int ButtonWidth = 233;

    [NonSerialized]
    private static int ButtonHeight = 70;

    /// <summary>
    /// Up and Down must both exist under buttonRoot. Find returns null without them, and the scale
    /// writes then throw.
    /// </summary>
    public MusicCheckBox(Transform buttonRoot) : base(buttonRoot.Find("Up"), buttonRoot.Find("Down"), ButtonWidth, ButtonHeight)
    {
        _buttonTransform = buttonRoot;
        if (AudioGeneralLogicV2.IsMusicMuted())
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
        // The flag is written before RefreshMuteState runs, so the refresh sees the new value.
        // That lookup needs an object tagged MainMenuTab.
        if (AudioGeneralLogicV2.IsMusicMuted())
        {
            AudioGeneralLogicV2.SetMusicMute(false);
            _buttonTransform.Find("Down").localScale = Vector3.zero;
            _buttonTransform.Find("Up").localScale = Vector3.one;
        }
        else
        {
            AudioGeneralLogicV2.SetMusicMute(true);
            _buttonTransform.Find("Down").localScale = Vector3.one;
            _buttonTransform.Find("Up").localScale = Vector3.zero;
        }
        ((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().RefreshMuteState();
    }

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
