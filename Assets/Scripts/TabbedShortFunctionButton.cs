/*
 * A short function button whose transparent shader call marks it active and shows the released
 * look, while its highlight call marks it inactive and shows the pressed look.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class TabbedShortFunctionButton : GeneralShortFunctionButton
{
  public TabbedShortFunctionButton(Transform frame, ICallable callBack) : base(frame, callBack)
	{
	}

  public TabbedShortFunctionButton(Transform frame, ICallable callBack, int width, int height) : base(frame, callBack, width, height)
	{
	}

  public override void  ApplyTransparentShader()
  {
    _isActive = true;
    ShowReleasedVisual();
  }

  public override void  ApplyHighlightShader()
  {
    _isActive = false;
    ShowPressedVisual();
  }
}
