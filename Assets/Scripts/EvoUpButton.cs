/*
 * Turns the ButtonUp and ButtonDown children of a root transform into a rectangular button that
 * calls a stored callback with no arguments when clicked. The click sound goes through the audio
 * manager on the MainMenuTab-tagged object, when one exists. The shader overrides extend the base
 * class's swaps to ButtonUp's renderer and to an Icon sibling of ButtonUp.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EvoUpButton : SimpleRectButtonBase
{
    [NonSerialized]
    static System.Int32 ButtonWidth = 280;
    [NonSerialized]
    static System.Int32 ButtonHeight = 90;
    /// <summary>
    /// Called with an empty argument array, so the callback receives nothing about the button.
    /// </summary>
    private Boo.Lang.ICallable _callBack;

    /// <summary>
    /// root must contain ButtonUp and ButtonDown children. The hit area is 280 by 90.
    /// </summary>
    public EvoUpButton(UnityEngine.Transform root, Boo.Lang.ICallable callBack) : base((root.Find("ButtonUp") as Transform), (root.Find("ButtonDown") as Transform), ButtonWidth, ButtonHeight)
    {
        this._callBack = callBack;
    }

    public override void OnClick()
    {
        // The callback is not null-checked, so a null callback throws on click.
        this._callBack.Call((new System.Object[] {  }));
    }

    public override void PlayClickSound()
    {
        // With no MainMenuTab-tagged object in the scene the click plays no sound; the tag is
        // searched again for the actual call.
        if (((UnityEngine.Object)UnityEngine.GameObject.FindWithTag("MainMenuTab")))
        {
            ((UnityEngine.GameObject.FindWithTag("MainMenuTab") as GameObject).GetComponent(typeof(MonoMainMenuTab)) as MonoMainMenuTab).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
        }
    }

    public override void ApplyTransparentShader()
    {
        // The base swap runs first, then this sets ButtonUp's renderer and the Icon found under
        // ButtonUp's parent; a parent without an Icon child throws here.
        base.ApplyTransparentShader();
        ((this._buttonUp.GetComponent(typeof(UnityEngine.MeshRenderer)) as UnityEngine.MeshRenderer) as UnityEngine.Renderer).material.shader = UnityEngine.Shader.Find("Unlit/Transparent");
        (((this._buttonUp.parent.Find("Icon") as Transform).GetComponent(typeof(UnityEngine.MeshRenderer)) as UnityEngine.MeshRenderer) as UnityEngine.Renderer).material.shader = UnityEngine.Shader.Find("Unlit/Transparent");
    }

    public override void ApplyHighlightShader()
    {
        // After the base swap, only ButtonUp gets a dim gray emission of about 0.196 per channel
        // with alpha 0; the Icon gets the same shader but keeps its material's own emission.
        base.ApplyHighlightShader();
        ((this._buttonUp.GetComponent(typeof(UnityEngine.MeshRenderer)) as UnityEngine.MeshRenderer) as UnityEngine.Renderer).material.shader = UnityEngine.Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
        ((this._buttonUp.GetComponent(typeof(UnityEngine.MeshRenderer)) as UnityEngine.MeshRenderer) as UnityEngine.Renderer).material.SetColor("_Emission", new UnityEngine.Color(0.19607843f, 0.19607843f, 0.19607843f, System.Convert.ToInt32(0)));
        (((this._buttonUp.parent.Find("Icon") as Transform).GetComponent(typeof(UnityEngine.MeshRenderer)) as UnityEngine.MeshRenderer) as UnityEngine.Renderer).material.shader = UnityEngine.Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
    }
}
