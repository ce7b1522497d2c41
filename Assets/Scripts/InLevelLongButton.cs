/*
 * A 280 by 70 level button whose up and down visuals are the ButtonUp and ButtonDown children of
 * the given transform. A click runs the supplied callable with no arguments and discards its
 * result. Both shader overrides call the base first, then restyle the up visual's material.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class InLevelLongButton : SimpleRectButtonBase
{
    private Boo.Lang.ICallable _callBack;

    private static int ButtonWidth = 280;

    private static int ButtonHeight = 70;

    public InLevelLongButton(Transform trI, ICallable cbI) : base(trI.Find("ButtonUp"), trI.Find("ButtonDown"), ButtonWidth, ButtonHeight)
    {
        _callBack = cbI;
    }

    public override void OnClick()
    {
        object obj = _callBack.Call(new object[0]);
    }

    public override void PlayClickSound()
    {
        MonoBasicLevel.levelManager.GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
    }

    public override void ApplyTransparentShader()
    {
        base.ApplyTransparentShader();
        ((MeshRenderer)((Component)_buttonUp).GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find("Unlit/Transparent");
    }

    /// <summary>
    /// The grey emission with zero alpha is set after the shader swap, on the same material, so the
    /// new shader's _Emission property carries it.
    /// </summary>
    public override void ApplyHighlightShader()
    {
        base.ApplyHighlightShader();
        ((MeshRenderer)((Component)_buttonUp).GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
        ((MeshRenderer)((Component)_buttonUp).GetComponent(typeof(MeshRenderer))).material.SetColor("_Emission", new Color(0.19607843f, 0.19607843f, 0.19607843f, 0f));
    }
}
