/*
 * Round 100 by 100 button whose parent holds ButtonUp/ButtonDown frames and IconUp/IconDown icons.
 * Pressing swaps both the frame pair and the icon pair by scale, and a click runs the stored
 * callback with no arguments. SimpleRectButtonBase is first built without frames, and SetButtons
 * attaches them once the icons are known.
 */
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class GeneralCircleFunctionButton : SimpleRectButtonBase
{
    /// <summary>
    /// May be null, in which case OnClick does nothing.
    /// </summary>
    private ICallable _callBack;
    private Transform _transform;

    protected Transform _iconUp;
    protected Transform _iconDown;
    /// <summary>
    /// The scale IconUp had at construction. Whichever icon is visible is restored to this scale,
    /// and the other is set to zero.
    /// </summary>
    protected Vector3 _iconOriginalScale;

    [System.NonSerialized]
    private static int ButtonWidth = 100;
    [System.NonSerialized]
    private static int ButtonHeight = 100;

    public GeneralCircleFunctionButton(Transform parent, ICallable callback) : base(null, null, ButtonWidth, ButtonHeight)
    {
        this._transform = parent;
        this._callBack = callback;
        // The icons are needed before the frames are set, since setting them shows the released look.
        this._iconUp = parent.Find("IconUp");
        this._iconDown = parent.Find("IconDown");
        // Requires an IconUp child, because reading its scale fails if Find returned null.
        this._iconOriginalScale = this._iconUp.localScale;
        this.SetButtons(parent.Find("ButtonUp"), parent.Find("ButtonDown"));
    }

    public override void OnClick()
    {
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator((object)_callBack, (object)null))
        {
            object obj = (object)this._callBack.Call(new object[0]);
        }
    }

    public override void PlayClickSound()
    {
        // No sound plays when no object tagged MainMenuTab exists.
        if ((bool)(Object)GameObject.FindWithTag("MainMenuTab"))
            ((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)))
              .GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
    }

    /// <summary>
    /// After the base call, the up frame's MeshRenderer is switched to Unlit/Transparent.
    /// </summary>
    public override void ApplyTransparentShader()
    {
        base.ApplyTransparentShader();
        ((MeshRenderer)((Component)this._buttonUp).GetComponent(typeof(MeshRenderer))).material.shader =
          Shader.Find("Unlit/Transparent");
    }

    /// <summary>
    /// The highlight swaps the up frame to the lit shader and sets its _Emission color, which has
    /// zero alpha.
    /// </summary>
    public override void ApplyHighlightShader()
    {
        base.ApplyHighlightShader();
        ((MeshRenderer)((Component)this._buttonUp).GetComponent(typeof(MeshRenderer))).material.shader =
          Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
        ((MeshRenderer)((Component)this._buttonUp).GetComponent(typeof(MeshRenderer))).material.SetColor("_Emission",
          new Color(0.19607843f, 0.19607843f, 0.19607843f, 0.0f));
    }

    /// <summary>
    /// Pressed shows the down frame and down icon at their stored scales and hides both up parts at
    /// zero scale. ShowReleasedVisual is the exact reverse.
    /// </summary>
    protected override void ShowPressedVisual()
    {
        this._buttonDown.localScale = this._originalScale;
        this._buttonUp.localScale = Vector3.zero;
        this._iconDown.localScale = this._iconOriginalScale;
        this._iconUp.localScale = Vector3.zero;
    }

    protected override void ShowReleasedVisual()
    {
        this._buttonUp.localScale = this._originalScale;
        this._buttonDown.localScale = Vector3.zero;
        this._iconDown.localScale = Vector3.zero;
        this._iconUp.localScale = this._iconOriginalScale;
    }

    /// <summary>
    /// Destroys the parent's whole game object, taking the frames and icons with it.
    /// </summary>
    public virtual void DestroyTransform() => Object.Destroy((Object)((Component)this._transform).gameObject);

    public virtual Transform GetTransform() => this._transform;
}
