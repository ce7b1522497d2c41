/*
 * Places a map-switch button at a fixed spot relative to the screen and forwards clicks to a
 * supplied callback. The constructor sets x from the screen width for the current aspect, picks
 * one of two heights by aspect category and fixes z. The shader overrides change both the frame
 * and its sibling Icon, so the two always look alike.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class SwitchMapButton : SimpleRectButtonBase
{
    [NonSerialized]
    static int _buttonWidth = 280;
    [NonSerialized]
    static int _buttonHeight = 90;

    [NonSerialized]
    static int _topDistance = 130;
    /// <summary>
    /// Height used on the standard aspect category; _topDistance is used on every other category.
    /// </summary>
    [NonSerialized]
    static int _topDistanceLocalNoti = 184;

    Boo.Lang.ICallable _callBack;

    public SwitchMapButton(Transform switchMapButton, Boo.Lang.ICallable onClick)
        :base(switchMapButton.Find("ButtonUp"), switchMapButton.Find("ButtonDown"), _buttonWidth, _buttonHeight)
    {
        _callBack = onClick;

        // Integer math: a width of 1136 gives 568 − 130 = 438.
        int horOffsetWidth = GlobalVars.GetScreenWidthForAspect() / 2 - 130;

        // Transform.position returns a copy, so each axis is changed on a local vector and then
        // written back.
        Vector3 switchMapPos = switchMapButton.position;
        switchMapPos.x = horOffsetWidth;
        switchMapButton.position = switchMapPos;

        // Standard aspect gets y = 184; any other category gets y = 130.
        if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
        {
            switchMapPos = switchMapButton.position;
            switchMapPos.y = _topDistanceLocalNoti;
            switchMapButton.position = switchMapPos;
        }
        else
        {
            switchMapPos = switchMapButton.position;
            switchMapPos.y = _topDistance;
            switchMapButton.position = switchMapPos;
        }
        switchMapPos = switchMapButton.position;
        // Depth is fixed at 498.5 whatever the aspect.
        switchMapPos.z = 498.5f;
        switchMapButton.position = switchMapPos;
    }

    public override void OnClick()
    {
        // The callback gets an empty argument array and is not null-checked, so the onClick passed
        // to the constructor must not be null.
        _callBack.Call(new object[0]);
    }

    public override void PlayClickSound()
    {
        if((bool)GameObject.FindWithTag("MainMenuTab"))
            ((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
    }

    public override void ApplyTransparentShader()
    {
        // The base runs first, then the frame and the Icon found next to ButtonUp get the plain
        // transparent shader.
        base.ApplyTransparentShader();

        ((MeshRenderer)_buttonUp.GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find("Unlit/Transparent");
        ((MeshRenderer)_buttonUp.parent.Find("Icon").GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find("Unlit/Transparent");
    }

    public override void ApplyHighlightShader()
    {
        // Along with the color-effect shader, the frame gets a dim gray emission so it shows as
        // lit; the Icon only has its shader changed.
        base.ApplyHighlightShader();

        ((MeshRenderer)_buttonUp.GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
        ((MeshRenderer)_buttonUp.GetComponent(typeof(MeshRenderer))).material.SetColor("_Emission", new Color(0.19607843f, 0.19607843f, 0.19607843f, 0));
        ((MeshRenderer)_buttonUp.parent.Find("Icon").GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
    }
}
