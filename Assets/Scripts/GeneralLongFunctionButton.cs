/*
 * Wide 280 by 70 function button. It adds transparent and highlight shader changes on the up frame
 * to everything inherited from GeneralFunctionButtonBase.
 */
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class GeneralLongFunctionButton : GeneralFunctionButtonBase
{
    /// <summary>
    /// The size comes from the static fields below, which are initialised before any instance is
    /// constructed.
    /// </summary>
    public GeneralLongFunctionButton(Transform parent, ICallable callback) : base(parent, callback, GeneralLongFunctionButton.ButtonWidth, GeneralLongFunctionButton.ButtonHeight) { }
    [System.NonSerialized]
    private static int ButtonWidth = 280;
    [System.NonSerialized]
    private static int ButtonHeight = 70;

    public override void ApplyTransparentShader()
    {
        // The base runs first, so the Unlit/Transparent shader set here is the one that remains.
        base.ApplyTransparentShader();
        ((MeshRenderer)((Component)this._buttonUp).GetComponent(typeof(MeshRenderer))).material.shader =
          Shader.Find("Unlit/Transparent");
    }

    /// <summary>
    /// Applies the same shader and emission as ApplyDisabledState, but through the highlight hook
    /// and after the base call.
    /// </summary>
    public override void ApplyHighlightShader()
    {
        base.ApplyHighlightShader();
        ((MeshRenderer)((Component)this._buttonUp).GetComponent(typeof(MeshRenderer))).material.shader =
          Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
        ((MeshRenderer)((Component)this._buttonUp).GetComponent(typeof(MeshRenderer))).material.SetColor("_Emission",
          new Color(0.19607843f, 0.19607843f, 0.19607843f, 0.0f));
    }
}
