/*
 * Shared base for function buttons whose parent holds ButtonUp/ButtonDown frames and optional
 * IconUp/IconDown icons. The constructor collects these children, and SetButtons hands the frames
 * to SimpleRectButtonBase. The pressed and released visuals swap each pair by scale, skipping a
 * pair when either half is missing. ApplyNormalState and ApplyDisabledState change the up frame's
 * shader and are virtual, so GeneralFunctionSpriteButton can replace them with sprite tinting.
 */
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class GeneralFunctionButtonBase : SimpleRectButtonBase
{
    protected ICallable _callBack;

    protected Transform _iconUp;
    protected Transform _iconDown;
    /// <summary>
    /// Set only when IconUp exists and otherwise left at the zero vector. The icon swap is skipped
    /// in that case anyway.
    /// </summary>
    protected Vector3 _iconOriginalScale;
    protected Transform _transform;

    public GeneralFunctionButtonBase(Transform parent, ICallable callback, int width, int height)
        : base(null, null, width, height)
    {
        this._transform = parent;
        this._callBack = callback;
        // Icons are optional; without both, only the frames swap. They are found before the
        // frames are set, since setting the frames shows the released look.
        this._iconUp = parent.Find("IconUp");
        this._iconDown = parent.Find("IconDown");
        if ((Object)this._iconUp != (Object)null)
            this._iconOriginalScale = this._iconUp.localScale;
        this.SetButtons(parent.Find("ButtonUp"), parent.Find("ButtonDown"));
    }

    /// <summary>
    /// The callback is called without a null check, so it must be set for clicks to work.
    /// </summary>
    public override void OnClick() => this._callBack.Call(new object[0]);

    public override void PlayClickSound()
    {
        if ((bool)(Object)GameObject.FindWithTag("MainMenuTab"))
            ((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)))
              .GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
    }

    /// <summary>
    /// Destroys the parent's game object, including its frames and icons.
    /// </summary>
    public virtual void DestroyTransform() => Object.Destroy((Object)((Component)this._transform).gameObject);

    public virtual Transform GetTransform() => this._transform;

    /// <summary>
    /// Normal state puts Unlit/Transparent back on the up frame only. The down frame's material is
    /// left as it is.
    /// </summary>
    public virtual void ApplyNormalState() =>
      ((MeshRenderer)((Component)this._buttonUp).GetComponent(typeof(MeshRenderer))).material.shader =
        Shader.Find("Unlit/Transparent");

    /// <summary>
    /// Disabled state gives the up frame the lit shader and a fixed _Emission color with zero
    /// alpha.
    /// </summary>
    public virtual void ApplyDisabledState()
    {
        ((MeshRenderer)((Component)this._buttonUp).GetComponent(typeof(MeshRenderer))).material.shader =
          Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
        ((MeshRenderer)((Component)this._buttonUp).GetComponent(typeof(MeshRenderer))).material.SetColor("_Emission",
          new Color(0.19607843f, 0.19607843f, 0.19607843f, 0.0f));
    }

    /// <summary>
    /// Each pair is swapped only when both halves exist, so a button that has frames but no icons
    /// still shows a press.
    /// </summary>
    protected override void ShowPressedVisual()
    {
        if ((Object)this._buttonUp != (Object)null)
            if ((Object)this._buttonDown != (Object)null)
            {
                this._buttonDown.localScale = this._originalScale;
                this._buttonUp.localScale = Vector3.zero;
            }
        if ((Object)this._iconUp != (Object)null)
            if ((Object)this._iconDown != (Object)null)
            {
                this._iconDown.localScale = this._iconOriginalScale;
                this._iconUp.localScale = Vector3.zero;
            }
    }

    /// <summary>
    /// Mirror of ShowPressedVisual: the up halves return to their stored scales and the down halves
    /// go to zero, under the same per-pair null checks.
    /// </summary>
    protected override void ShowReleasedVisual()
    {
        if ((Object)this._buttonUp != (Object)null)
            if ((Object)this._buttonDown != (Object)null)
            {
                this._buttonUp.localScale = this._originalScale;
                this._buttonDown.localScale = Vector3.zero;
            }
        if ((Object)this._iconUp != (Object)null)
            if ((Object)this._iconDown != (Object)null)
            {
                this._iconUp.localScale = this._iconOriginalScale;
                this._iconDown.localScale = Vector3.zero;
            }
    }
}
