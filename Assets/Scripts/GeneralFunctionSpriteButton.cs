/*
 * Sprite-framed function button. It keeps the base class's layout and click handling but shows
 * normal and disabled states by tinting the up frame's SpriteRenderer color instead of changing a
 * MeshRenderer shader.
 */
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class GeneralFunctionSpriteButton : GeneralFunctionButtonBase
{
  public GeneralFunctionSpriteButton(Transform parent, ICallable callback, int width, int height) : base(parent, callback, width, height)
  {
  }

  public override void ApplyNormalState() =>
    ((SpriteRenderer) ((Component) this._buttonUp).GetComponent(typeof (SpriteRenderer))).color = new Color(1f, 1f, 1f,
      1f);

  /// <summary>
  /// The disabled tint lowers red, green and blue equally with full alpha, while the normal state
  /// is plain white.
  /// </summary>
  public override void ApplyDisabledState() =>
    ((SpriteRenderer) ((Component) this._buttonUp).GetComponent(typeof (SpriteRenderer))).color = new Color(0.39215687f,
      0.39215687f, 0.39215687f, 1f);
}
