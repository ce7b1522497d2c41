/*
 * Drives the level's friend button, where a use counter picks which of two stacked icons shows.
 * OnRelease returns early unless the level objects exist and pass their state checks. It then
 * either repeats the assistant steps that UpdateHold runs or spends a use through ReleaseUse.
 * UpdateHold runs those steps with a frame delta, adds a use back and restores the normal icon.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class InLevelFriendButton : SimpleRectButtonBase
{
    private static int FrameWidth = 128;

    private static int FrameHeight = 128;

    [NonSerialized]
    private const int UseCountStep = 1;

    private GameObject _frameView;

    private int _iconImageID;

    private BaseFigure _normalIconImg;

    private BaseFigure _greyIconImg;

    /// <summary>
    /// Starts at UseCountStep (1). ReleaseUse takes one and UpdateHold adds one, so 1 → 0 turns the
    /// icon grey and 0 → 1 turns it back.
    /// </summary>
    private int _leftUseTime;

    private bool _joyStickIsDown;

    /// <summary>
    /// The friend button of the level UI. It starts with one use: the friend's normal icon shows,
    /// and the grey one takes its place once the use is spent.
    /// </summary>
    public InLevelFriendButton(Transform buttonUp, Transform buttonDown, int width, int height) : base(buttonUp, buttonDown, width, height)
    {
        // The frame is the up button's parent, and both icons are parented to it below, so
        // DestroyFrame removes them along with it.
        _frameView = buttonUp.parent.gameObject;
        _leftUseTime = UseCountStep;
        _joyStickIsDown = false;
        _normalIconImg = new BaseFigure("InLevelUI/FriendIcon");
        _greyIconImg = new BaseFigure("InLevelUI/FriendIconGrey");
        _normalIconImg.GetTransform().parent = _frameView.transform;
        _greyIconImg.GetTransform().parent = _frameView.transform;
        _normalIconImg.GetTransform().localPosition = Vector3.zero;
        _greyIconImg.GetTransform().localPosition = Vector3.zero;
        _normalIconImg.GetTransform().localScale = Vector3.one * 0.8f;
        // Both icons sit at the frame's origin, so scale alone decides which one is seen: 0.8
        // shows an icon and zero hides it.
        _greyIconImg.GetTransform().localScale = Vector3.zero;
    }

    public virtual void UpdateHold(float deltaTimeI)
    {
        // Nothing happens unless the player manager's __nbeead77994cf573341ec17b5 is true and
        // __n2f0fd1e89b8de1d57292742e is false.
        if (!MonoBasicLevel.levelManager.GetPlayerManager().__nbeead77994cf573341ec17b5() || MonoBasicLevel.levelManager.GetPlayerManager().__n2f0fd1e89b8de1d57292742e())
        {
        }
        else
        {
            MonoBasicLevel.levelManager.GetPlayerManager().__n4bf5122f344554c53bde2ebb(deltaTimeI);
            MonoBasicLevel.levelManager.GetLevelScorer().AddAssistantTimes(1);
            if (MonoBasicLevel.levelManager.GetPlayer().__n681cb22cc02adb99fd6f5eab())
            {
                MonoBasicLevel.levelManager.GetPlayer().__n4c989e7b0bdd8d9c81d6e18d();
            }
            else
            {
                MonoBasicLevel.levelManager.GetPlayer().__n53bd9133146631a2a2a89188();
                MonoBasicLevel.levelManager.GetPlayer().__n4b3ad3a092aaa00fb3f57db4();
            }
            // Each call that passes the check adds one use, so a hold lasting several calls adds
            // several. The normal icon returns even when the counter was already above zero.
            _leftUseTime++;
            ApplyTransparentShader();
            _normalIconImg.GetTransform().localScale = Vector3.one * 0.8f;
            _greyIconImg.GetTransform().localScale = Vector3.zero;
        }
    }

    public override void OnRelease()
    {
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonoBasicLevel.levelManager, null) || (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonoBasicLevel.levelManager.GetPlayer(), null) || (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonoBasicLevel.levelManager.GetPlayerManager(), null) || !MonoBasicLevel.levelManager.GetPlayerManager().__nbeead77994cf573341ec17b5() || MonoBasicLevel.levelManager.GetPlayer().__n681cb22cc02adb99fd6f5eab()))) return;
        // This runs with a zero delta before the branch below reads __n2f0fd1e89b8de1d57292742e.
        MonoBasicLevel.levelManager.GetPlayerManager().__n4bf5122f344554c53bde2ebb(0f);
        // When true, the assistant steps run as in UpdateHold, but no use is spent or restored.
        // Otherwise ReleaseUse spends one.
        if (MonoBasicLevel.levelManager.GetPlayerManager().__n2f0fd1e89b8de1d57292742e())
        {
            MonoBasicLevel.levelManager.GetLevelScorer().AddAssistantTimes(1);
            if (MonoBasicLevel.levelManager.GetPlayer().__n681cb22cc02adb99fd6f5eab())
            {
                MonoBasicLevel.levelManager.GetPlayer().__n4c989e7b0bdd8d9c81d6e18d();
            }
            else
            {
                MonoBasicLevel.levelManager.GetPlayer().__n53bd9133146631a2a2a89188();
                MonoBasicLevel.levelManager.GetPlayer().__n4b3ad3a092aaa00fb3f57db4();
            }
        }
        else ReleaseUse();
    }

    public override void PlayClickSound()
    {
        MonoBasicLevel.levelManager.GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
    }

    public override void Deactivate()
    {
        base.Deactivate();
    }

    public virtual void DestroyFrame()
    {
        UnityEngine.Object.Destroy(_frameView);
    }

    public virtual Transform GetFrameTransform()
    {
        return _frameView.transform;
    }

    /// <summary>
    /// Both visual overrides are empty, so the base class's version of either never runs for this
    /// button.
    /// </summary>
    protected override void ShowPressedVisual()
    {
    }

    protected override void ShowReleasedVisual()
    {
    }

    public virtual void ReleaseUse()
    {
        _leftUseTime--;
        if (_leftUseTime <= 0)
        {
            ApplyHighlightShader();
            _normalIconImg.GetTransform().localScale = Vector3.zero;
            _greyIconImg.GetTransform().localScale = Vector3.one * 0.8f;
        }
    }
}
