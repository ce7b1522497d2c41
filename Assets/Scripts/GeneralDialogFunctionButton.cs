/*
 * Dialog button at a fixed 185 by 70 size built on the parent's DialogButtonUp and
 * DialogButtonDown children. On click it runs a stored callback with no arguments when one is set.
 * It plays the main menu click sound when that tab exists and swaps the up frame to a lit shader
 * for highlighting.
 */
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class GeneralDialogFunctionButton : SimpleRectButtonBase
{
    private ICallable _callback;

    /// <summary>
    /// The children are found inside the base constructor call, so the parent must already contain
    /// them when this is built.
    /// </summary>
    public GeneralDialogFunctionButton(Transform parent, ICallable callback) : base(parent.Find("DialogButtonUp"), parent.Find("DialogButtonDown"), GeneralDialogFunctionButton.ButtonWidth, GeneralDialogFunctionButton.ButtonHeight)
    {
        this._callback = callback;
    }

    [System.NonSerialized]
    private static int ButtonWidth = 185;
    [System.NonSerialized]
    private static int ButtonHeight = 70;

    public override void OnClick()
    {
        // A null callback makes a click a no-op.
        if ((object)_callback != null)
        {
            _callback.Call(new object[0]);
        }
    }

    public override void PlayClickSound()
    {
        if ((bool)(UnityEngine.Object)GameObject.FindWithTag("MainMenuTab"))
            ((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
    }

    /// <summary>
    /// Only the highlight hook is overridden here. ApplyTransparentShader keeps the base behaviour.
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
