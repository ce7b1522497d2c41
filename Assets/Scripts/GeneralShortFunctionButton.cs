/*
 * Compact function button, 175 by 65 by default. Like GeneralLongFunctionButton, it inherits
 * frames, icons and callback from GeneralFunctionButtonBase and sets the up frame's shader for the
 * transparent and highlight states.
 */
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class GeneralShortFunctionButton : GeneralFunctionButtonBase
{
    public GeneralShortFunctionButton(Transform parent, ICallable callback) : base(parent, callback, GeneralShortFunctionButton.ButtonWidth, GeneralShortFunctionButton.ButtonHeight) { }
    /// <summary>
    /// Lets the caller choose the size, in which case the static defaults are not used.
    /// </summary>
    public GeneralShortFunctionButton(Transform parent, ICallable callback, int width, int height) : base(parent, callback, width, height) { }

    [System.NonSerialized]
    private static int ButtonWidth = 175;
    [System.NonSerialized]
    private static int ButtonHeight = 65;

    public override void ApplyTransparentShader()
    {
        // The base runs first, and the up frame then gets Unlit/Transparent, overriding whatever
        // the base set.
        base.ApplyTransparentShader();
        ((MeshRenderer)((Component)this._buttonUp).GetComponent(typeof(MeshRenderer))).material.shader =
          Shader.Find("Unlit/Transparent");
    }

    public override void ApplyHighlightShader()
    {
        // The base runs first, and the lit shader and emission set afterwards are what stay on the
        // up frame.
        base.ApplyHighlightShader();
        ((MeshRenderer)((Component)this._buttonUp).GetComponent(typeof(MeshRenderer))).material.shader =
          Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
        ((MeshRenderer)((Component)this._buttonUp).GetComponent(typeof(MeshRenderer))).material.SetColor("_Emission",
          new Color(0.19607843f, 0.19607843f, 0.19607843f, 0.0f));
    }
}
