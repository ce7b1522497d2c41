/*
 * Pause control for the level screen: releasing Escape calls OnClick before the base input
 * handling runs, OnClick pauses the shared level manager, and the click sound plays a reserved
 * audio id through the level's audio manager.
 */
using System;
using UnityEngine;

// the pause button shown in level, escape key works as well

[Serializable]
public class LevelPauseButton : SimpleRectButtonBase
{

    private bool _joyStickIsDown;

    public LevelPauseButton(Transform root, Transform button)
        : base(root, button, (int)InLevelUIData.IconSize.x, (int)InLevelUIData.IconSize.y)
    {
    }

    public override void ProcessInput()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
            OnClick();

        base.ProcessInput();
    }

    public override void OnClick()
    {
        MonoBasicLevel.levelManager.Pause();
    }

    public override void PlayClickSound()
    {
        MonoBasicLevel.levelManager.GetAudioManager().PlaySound(AudioData.ReservedIdB);
    }
}
