/*
 * Square 70 by 70 world map button. It passes the parent's ButtonUp and ButtonDown children
 * straight to the base constructor as its frames and has no icons. On click it runs an optional
 * no-argument callback, plays the main menu click sound when that tab exists, and swaps the up
 * frame between transparent and highlight shaders.
 */
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class InsideWorldMapFunctionButton : SimpleRectButtonBase
{
    private ICallable _callBack;

    /// <summary>
    /// The frames are handed to the base directly. Unlike GeneralFunctionButtonBase, there is no
    /// SetButtons step and no icon lookup.
    /// </summary>
    public InsideWorldMapFunctionButton(Transform parent, ICallable callback) : base(parent.Find("ButtonUp"), parent.Find("ButtonDown"), InsideWorldMapFunctionButton.ButtonWidth, InsideWorldMapFunctionButton.ButtonHeight)
    {
        this._callBack = callback;
    }

    [System.NonSerialized]
    private static int ButtonWidth = 70;
    [System.NonSerialized]
    private static int ButtonHeight = 70;

    public override void OnClick()
    {
        // A null callback makes a click a no-op.
        if ((object)_callBack != null)
        {
            _callBack.Call(new object[0]);
        }
    }

    public override void PlayClickSound()
    {
        if ((bool)(UnityEngine.Object)GameObject.FindWithTag("MainMenuTab"))
            ((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
    }

    public override void ApplyTransparentShader()
    {
        // The base call comes first, so Unlit/Transparent on the up frame is the final shader.
        base.ApplyTransparentShader();
        ((MeshRenderer)((Component)this._buttonUp).GetComponent(typeof(MeshRenderer))).material.shader =
          Shader.Find("Unlit/Transparent");
    }

    public override void ApplyHighlightShader()
    {
        // The highlight sets the lit shader and a zero-alpha _Emission color on the up frame's
        // material.
        base.ApplyHighlightShader();
        ((MeshRenderer)((Component)this._buttonUp).GetComponent(typeof(MeshRenderer))).material.shader =
          Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
        ((MeshRenderer)((Component)this._buttonUp).GetComponent(typeof(MeshRenderer))).material.SetColor("_Emission",
          new Color(0.19607843f, 0.19607843f, 0.19607843f, 0.0f));
    }
}
